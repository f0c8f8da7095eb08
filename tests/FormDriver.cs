using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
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

        // Runs action; each modal window it opens (a dialog or a message box) is handed to answer,
        // which must close it.
        public static void Answering(Action action, Action<Form> answer)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form modal in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        answer(modal);
                };
                timer.Start();
                action();
            }
        }

        // The texts of the message boxes that action shows, each dismissed.
        public static List<string> MessagesDuring(Action action)
        {
            var texts = new List<string>();
            Answering(action, box =>
            {
                texts.Add(box.Field<string>("msgbox_text"));
                box.Close();
            });
            return texts;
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
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
