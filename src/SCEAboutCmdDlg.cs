/*
 * A fixed-size dialog that shows whether the service accepts the saved registration and lets the
 * user send a new name and e-mail. The status line is filled during construction and again after
 * each registration attempt, each time through a fresh service call in
 * LicenseManager.CheckLicense. The text boxes start from the saved settings, which Register
 * overwrites only when the answer is an acceptance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SCExplode.Properties;

namespace SCExplode
{
    /// <summary>
    /// About and licence dialog: shows the licence status and registers a name and e-mail with
    /// the evaluation service.
    /// </summary>
    public class SCEAboutCmdDlg : Form
    {
        private Label lblStatus;
        private TextBox txtName;
        private TextBox txtEmail;
        private Button cmdRegister;

        public SCEAboutCmdDlg()
        {
            this.Text = "SCExplode - About";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(330, 130);
            lblStatus = new Label { Bounds = new Rectangle(10, 10, 310, 20) };
            txtName = new TextBox { Bounds = new Rectangle(80, 40, 240, 20), Text = Settings.Default.RegisteredName };
            txtEmail = new TextBox { Bounds = new Rectangle(80, 70, 240, 20), Text = Settings.Default.RegisteredEmail };
            cmdRegister = new Button { Bounds = new Rectangle(245, 100, 75, 23), Text = "Register" };
            cmdRegister.Click += new EventHandler(cmdRegister_Click);
            this.Controls.AddRange(new Control[] { lblStatus, txtName, txtEmail, cmdRegister,
                new Label { Bounds = new Rectangle(10, 43, 70, 20), Text = "Name" },
                new Label { Bounds = new Rectangle(10, 73, 70, 20), Text = "E-mail" } });
            // This runs inside the constructor, so the dialog waits on the service call before it
            // can be shown, and any failure there reads as not licensed.
            ShowLicenseStatus();
        }

        private void ShowLicenseStatus()
        {
            lblStatus.Text = LicenseManager.CheckLicense()
                ? "Licensed to " + Settings.Default.RegisteredName : "Not licensed: register to use SCExplode";
        }

        private void cmdRegister_Click(object sender, EventArgs e)
        {
            // Blank or whitespace-only fields stop here without contacting the service; otherwise
            // the trimmed values are sent.
            if (txtName.Text.Trim() == "" || txtEmail.Text.Trim() == "")
            {
                MessageBox.Show("Enter your name and e-mail to register");
                return;
            }
            string answer;
            try
            {
                answer = LicenseManager.Register(txtName.Text.Trim(), txtEmail.Text.Trim());
            }
            catch (Exception ex)
            {
                // A service failure is shown in the same message box as a real answer instead of
                // escaping the click handler.
                answer = "The evaluation service could not be reached: " + ex.Message;
            }
            MessageBox.Show(answer);
            ShowLicenseStatus();
        }
    }
}
