using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// Starts stubs/client-interface on a free port of this machine and points the program's
    /// client interface setting at it.
    /// </summary>
    sealed class ClientInterfaceStandIn : IDisposable
    {
        static readonly string Script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "client-interface", "client_interface.py");

        readonly Process m_process;
        public readonly string FeedbackFile = Path.Combine(TestEnvironment.NewFolder(), "feedback.jsonl");

        public ClientInterfaceStandIn(string latestVersion)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("python3", "\"" + Script + "\" --port 0 --latest-version " + latestVersion + " --feedback-file \"" + FeedbackFile + "\"");
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            m_process = Process.Start(startInfo);
            // "listening on 127.0.0.1:PORT"
            string address = m_process.StandardOutput.ReadLine().Split(' ')[2];
            RegistryManager.writeRegistryKeyString(RegistryManager.KEY__CLIENT_INTERFACE_URL, "http://" + address + "/");
        }

        public void Dispose()
        {
            m_process.Kill();
            m_process.WaitForExit();
        }
    }

    [Collection("Program")]
    public class ClientInterfaceTests : IDisposable
    {
        /// <summary>
        /// Under Mono the registry stays under the HOME the process started with, so the stored
        /// registration values are removed again (the client interface setting stays on this machine).
        /// </summary>
        public void Dispose()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Secure Data Organizer"))
            {
                foreach (string name in new string[] { RegistryManager.KEY__LICENSEDTOUSER, RegistryManager.KEY__LICENSEDTOCOMPANY,
                    RegistryManager.KEY__REGISTRATIONCODE, RegistryManager.KEY__REGISTRATIONDATE })
                {
                    key.DeleteValue(name, false);
                }
            }
            Registry.CurrentUser.Flush();
        }

        [Fact]
        public void RegistrationIsRefusedAndStoredValuesDoNotPassTheCheck()
        {
            using (new ClientInterfaceStandIn("1.0.0.0"))
            {
                using (frmRegister form = new frmRegister())
                {
                    form.Show(TestProgram.MainForm);
                    TestProgram.Set(form, "txtName", "Ann Smith");
                    TestProgram.Set(form, "txtCompany", "Smith Ltd");
                    TestProgram.Set(form, "txtEmail", "ann@example.org");
                    TestProgram.TakeMessages();
                    ((Button)TestProgram.Field(form, "btnRegister")).PerformClick();
                    Assert.StartsWith("The registration was not confirmed.", TestProgram.TakeMessages().Single());
                    Assert.Equal(DialogResult.Cancel, form.DialogResult);
                }
                Assert.Equal("", RegistryManager.readRegistryKeyString(RegistryManager.KEY__LICENSEDTOUSER, RegistryManager.DEFAULT__LICENSEDTOUSER));

                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__LICENSEDTOUSER, "Ann Smith");
                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__LICENSEDTOCOMPANY, "Smith Ltd");
                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__REGISTRATIONCODE, "ABCD-1234");
                RegistryManager.writeRegistryKeyString(RegistryManager.KEY__REGISTRATIONDATE, "2020-01-01");
                Assert.False(GeneralUtilities.IsProductRegistered());
            }
        }

        [Fact]
        public void NewerVersionIsReportedOnlyWhenTheServerHasOne()
        {
            string details;
            using (new ClientInterfaceStandIn("99.0.0.0"))
            {
                Assert.Equal(UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE, UpdateManager.CheckForUpdatedVersion(out details));
                Assert.Equal("99.0.0.0", details);
            }
            using (new ClientInterfaceStandIn(GeneralUtilities.GetSecureDataOrganizerVersionString()))
            {
                Assert.Equal(UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NONEWVERSIONAVAILABLE, UpdateManager.CheckForUpdatedVersion(out details));
            }
        }

        [Fact]
        public void CheckForNewerVersionFailsWhenTheServerIsDown()
        {
            // Leaves the setting pointing at the port the stopped server had.
            new ClientInterfaceStandIn("99.0.0.0").Dispose();
            string details;
            Assert.Equal(UpdateManager.UPDATE_RESULT_TYPES.urt__FAILED_WITH_EXCEPTION, UpdateManager.CheckForUpdatedVersion(out details));
        }

        [Fact]
        public void FeedbackIsKeptByTheServer()
        {
            using (ClientInterfaceStandIn standIn = new ClientInterfaceStandIn("1.0.0.0"))
            using (frmFeedback3 form = new frmFeedback3())
            {
                form.Show(TestProgram.MainForm);
                TestProgram.Set(form, "txtMessage", "Export & import: ~slow~ `today`");
                TestProgram.Set(form, "txtEmail", "ann@example.org");
                TestProgram.TakeMessages();
                ((Button)TestProgram.Field(form, "btnSend")).PerformClick();

                Assert.StartsWith("Your feedback was sent.", TestProgram.TakeMessages().Single());
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Contains("Export & import: ~slow~ `today`", File.ReadAllText(standIn.FeedbackFile));
            }
        }

        [Fact]
        public void PostsToOneServerDoNotWaitForEarlierAnswers()
        {
            using (new ClientInterfaceStandIn("99.0.0.0"))
            {
                string details;
                for (int ii = 0; ii < 3; ii++)
                {
                    Assert.Equal(UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE, UpdateManager.CheckForUpdatedVersion(out details));
                }
            }
        }
    }
}
