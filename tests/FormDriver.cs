using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenvaLor.Tests
{
    /// <summary>
    /// Opens the program's main form as Program.Main would and reaches its handlers and parts by
    /// name. No update server answers unless a test starts one.
    /// </summary>
    static class FormDriver
    {
        const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        public static global::FenvaLor.FenvaLor Open()
        {
            Environment.SetEnvironmentVariable("FENVALOR_LOGSERVER", "http://127.0.0.1:9/");
            var form = new global::FenvaLor.FenvaLor();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Field<T>(this object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Members).GetValue(owner);
        }

        public static object Call(this object owner, string name, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(name, Members).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }
    }
}
