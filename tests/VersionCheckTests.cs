/*
 * The update check is tested against a local HTTP listener that answers one request with a CSV
 * line of download link, product and version. FENVALOR_LOGSERVER points the program at the
 * listener, and CheckVersion runs the static checkversion while FormDriver answers any New Version
 * dialog by reading its link and pressing Close. The tests cover a newer version, the same version
 * and no server. The dialog's link handler is called directly to see how it treats a file address
 * and a web address.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FenvaLor.Tests
{
    public class VersionCheckTests : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        string requested;
        string dialogLink;

        public void Dispose()
        {
            listener.Close();
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free loopback port. The port is released right away
            // so the listener or an unreachable address can use it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // Answers one request on loopback with the given body and points the program at it.
        void ServeOnce(string body)
        {
            string server = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(server);
            listener.Start();
            // Only one BeginGetContext is posted, so a single request is answered. The test keeps
            // its path and query for checking.
            listener.BeginGetContext(ar =>
            {
                var context = listener.EndGetContext(ar);
                requested = context.Request.Url.PathAndQuery;
                byte[] data = Encoding.ASCII.GetBytes(body);
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }, null);
            Environment.SetEnvironmentVariable("FENVALOR_LOGSERVER", server);
        }

        // Runs checkversion as Load does; a New Version dialog that opens is read and closed with
        // its own Close button.
        bool CheckVersion()
        {
            bool newer = false;
            // The dialog is modal, so checkversion does not return until the answering timer has
            // closed it. The result of checkversion is caught in newer.
            FormDriver.Answering(() => newer = NewVersion.checkversion(), dialog =>
            {
                dialogLink = dialog.Field<LinkLabel>("lnklblDownload").Text;
                dialog.Field<Button>("btnClose").PerformClick();
            });
            return newer;
        }

        [Fact]
        public void HigherServerVersionShowsDialogWithDownloadLink()
        {
            ServeOnce("http://127.0.0.1/FenvaLor-1.1.zip,FenvaLor,1.1.0.0\n");
            Assert.True(CheckVersion());
            Assert.Equal("/software/?csv=1&product=FenvaLor", requested);
            Assert.Equal("http://127.0.0.1/FenvaLor-1.1.zip", dialogLink);
            // Pressing Close must dispose the dialog, not just hide it.
            Assert.Empty(Application.OpenForms.OfType<NewVersion>());
        }

        [Fact]
        public void SameServerVersionShowsNoDialog()
        {
            ServeOnce("http://127.0.0.1/FenvaLor-1.0.zip,FenvaLor,1.0.0.0\n");
            Assert.False(CheckVersion());
            // The server is still asked; only equal versions keep the dialog from opening.
            Assert.NotNull(requested);
            Assert.Null(dialogLink);
        }

        [Fact]
        public void NoServerAnsweringShowsNoDialog()
        {
            // Nothing listens on the free port, so the request fails, and checkversion must return
            // false without showing a dialog.
            Environment.SetEnvironmentVariable("FENVALOR_LOGSERVER", "http://127.0.0.1:" + FreePort() + "/");
            Assert.False(CheckVersion());
            Assert.Null(dialogLink);
        }

        [Fact]
        public void DialogLinkOpensOnlyWebAddresses()
        {
            var local = new NewVersion("file:///bin/sh");
            local.Show();
            local.Call("lnklblDownload_LinkClicked", null, null);
            // A file: address closes the dialog without an exception.
            Assert.True(local.IsDisposed);
            // Mono 6.8 cannot hand an address to a browser: Process.Start throws for every one, so
            // the attempt to open the web address shows as that exception.
            var web = new NewVersion("https://127.0.0.1/FenvaLor-1.1.zip");
            web.Show();
            Assert.IsType<Win32Exception>(Record.Exception(() => web.Call("lnklblDownload_LinkClicked", null, null)));
            web.Dispose();
        }
    }
}
