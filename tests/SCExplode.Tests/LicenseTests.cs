/*
 * Exercises the licence path both directly through LicenseManager and through the About dialog
 * opened by InfoCommand. The evaluation listener is started on the configured address only for the
 * span of a test and closed in finally, so later tests see no service.
 */
using System;
using System.Net;
using System.Windows.Forms;
using SCExplode.Properties;
using Xunit;

namespace SCExplode.Tests
{
    // The licence check and registration against the evaluation service's stand-in, which refuses.
    public class LicenseTests
    {
        static Action<Form> Register(string name, string email)
        {
            return form =>
            {
                // The two text boxes are told apart only by their Top of 40 and 70, so moving
                // either field on the form breaks this lookup.
                Harness.Find<TextBox>(form, t => t.Top == 40).Text = name;
                Harness.Find<TextBox>(form, t => t.Top == 70).Text = email;
                Harness.Find<Button>(form, b => b.Text == "Register").PerformClick();
            };
        }

        [Fact]
        public void CheckLicenseFailsWithNoServiceAndWithTheRefusingService()
        {
            // Before any listener is started, the check must fail rather than throw.
            Assert.False(LicenseManager.CheckLicense());
            HttpListener service = EvalService.Program.Start(Settings.Default.SCExplode_Eval_Evaluation);
            try
            {
                Assert.Equal(EvalService.Program.Refusal, LicenseManager.Register("Ada", "ada@example.org"));
                Assert.False(LicenseManager.CheckLicense());
            }
            finally { service.Close(); }
        }

        [Fact]
        public void InfoRegistersThroughTheAboutDialogAndShowsTheServicesAnswer()
        {
            Harness.Open();
            HttpListener service = EvalService.Program.Start(Settings.Default.SCExplode_Eval_Evaluation);
            try
            {
                Assert.Equal(new[] { "SCExplode - About", EvalService.Program.Refusal, "SCExplode - About" },
                    Harness.Dialogs(() => Harness.Run("InfoCommand"), Register("Ada", "ada@example.org")));
            }
            finally { service.Close(); }
            // A refused registration must leave the stored name empty.
            Assert.Equal("", Settings.Default.RegisteredName);
        }

        [Fact]
        public void RegisterWithAnEmptyFieldAsksForBoth()
        {
            Harness.Open();
            // A blank e-mail is answered with this message by the add-in itself, so this test
            // starts no listener.
            Assert.Equal(new[] { "SCExplode - About", "Enter your name and e-mail to register", "SCExplode - About" },
                Harness.Dialogs(() => Harness.Run("InfoCommand"), Register("Ada", " ")));
        }
    }
}
