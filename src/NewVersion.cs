/*
 * Checks a server's CSV reply for a newer release of the running product and, if one is found,
 * shows a modal dialog with a download link. checkversion fetches the reply through
 * emitWEB.hent_fra_web and reads the first line: its third field is a dotted version, compared
 * with Application.ProductVersion, and its first field becomes the link text. The dialog is kept
 * in a static field so the Close handler can dispose it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

namespace FenvaLor
{
    public class NewVersion : Form
    {
        private static NewVersion instance;

        private System.ComponentModel.IContainer components = null;
        private Label lblText;
        private LinkLabel lnklblDownload;
        private Button btnClose;

        public NewVersion(string url)
        {
            InitializeComponent();
            lnklblDownload.Text = url;
            Version v = new Version(Application.ProductVersion);
            this.Text = Application.ProductName + " - v." + v.Major + "." + v.Minor + "   build: " + v.Build + "." + v.Revision;
        }

        public static bool checkversion()
        {
            Version v = new Version(Application.ProductVersion);
            StringBuilder csv = emitWEB.hent_fra_web("software/?csv=1&product=" + Application.ProductName);
            string[] lines = csv.ToString().Split('\n');
            if (lines.Length != 0) {
                string[] vers_str = lines[0].Split(','); 
                // An empty reply gives a single empty field, so no dialog is shown and false is
                // returned.
                if (vers_str.Length >= 3) {
                    string[] ver_tab = vers_str[2].Split('.');
                    int[] act_ver = { v.Major, v.Minor, v.Build, v.Revision };
                    for (int i = 0; i < System.Math.Min(act_ver.Length, ver_tab.Length); i++) {
                        int i_ver = Convert.ToInt32(ver_tab[i]);
                        if (act_ver[i] < i_ver) break;
                        if ((i == System.Math.Min(act_ver.Length, ver_tab.Length) - 1) && (act_ver[i] >= i_ver)) return false;
                        if (act_ver[i] > i_ver) return false;
                    }
                    instance = new NewVersion(vers_str[0]);
                    instance.ShowDialog();
                    return true;
                }
            }
            return false;
        }
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
            instance.Dispose();
        }

        private void lnklblDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Uri link;
            // Only absolute http or https links are opened; any other text just closes the dialog.
            if (lnklblDownload.Text.Length > 0
                && Uri.TryCreate(lnklblDownload.Text.Trim(), UriKind.Absolute, out link)
                && (link.Scheme == Uri.UriSchemeHttp || link.Scheme == Uri.UriSchemeHttps)) {
                Process.Start(link.AbsoluteUri);
            }
            Close();
            Dispose();
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.lnklblDownload = new LinkLabel();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(12, 9);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(333, 13);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "A newer version of " + Application.ProductName + " is avaiable.";
            // 
            // lnklblDownload
            // 
            this.lnklblDownload.AutoSize = true;
            this.lnklblDownload.Location = new System.Drawing.Point(12, 32);
            this.lnklblDownload.Name = "lnklblDownload";
            this.lnklblDownload.Size = new System.Drawing.Size(164, 13);
            this.lnklblDownload.TabIndex = 1;
            this.lnklblDownload.TabStop = true;
            this.lnklblDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnklblDownload_LinkClicked);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(176, 66);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // NewVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 111);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lnklblDownload);
            this.Controls.Add(this.lblText);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "New version";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "New Version avaiable";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
