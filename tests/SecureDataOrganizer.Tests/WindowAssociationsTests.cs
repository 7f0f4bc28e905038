using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// Associations made in the associations form, the popup that a matching window opens beside
    /// it (the browser stand-in plays the window), the tray and a second instance's message.
    /// </summary>
    [Collection("Program")]
    public class WindowAssociationsTests : ToolsSession
    {
        static AssociationsDataInterface Associations
        {
            get { return AssociationsDataInterface.GetAssociationsDataInterface(); }
        }

        /// <summary>
        /// Pumps the program's events until the condition holds or the time is up.
        /// </summary>
        static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (!condition() && stopwatch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return condition();
        }

        static List<SideViewPopupWindow> Popups()
        {
            return Application.OpenForms.OfType<SideViewPopupWindow>().Where(popup => popup.Visible).ToList();
        }

        static void Stop(Process process)
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
        }

        /// <summary>
        /// Runs the action with errors written out only, not shown on the modal error screen,
        /// and returns what was written.
        /// </summary>
        internal static string ErrorsWrittenBy(Action action)
        {
            System.Reflection.FieldInfo isErrorShown = typeof(ErrorManager).GetField("m_isErrorShown", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            TextWriter standardError = Console.Error;
            StringWriter errors = new StringWriter();
            isErrorShown.SetValue(null, true);
            Console.SetError(errors);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(standardError);
                isErrorShown.SetValue(null, false);
            }
            return errors.ToString();
        }

        static void Click(Form form, string buttonName)
        {
            TestProgram.Invoke(form, buttonName + "_Click", null, EventArgs.Empty);
        }

        static ComboBox Combo(Form form, string name)
        {
            return (ComboBox)TestProgram.Field(form, name);
        }

        /// <summary>
        /// Adds a website association for the record through the associations form: the page
        /// title (key 1) or the URL (key 2) contains the text.
        /// </summary>
        static void AddWebsiteAssociation(SecureDataRecord record, int key, string text)
        {
            using (frmAssociations form = new frmAssociations(record))
            {
                Click(form, "btnAddWebsite");
                ((CheckBox)TestProgram.Field(form, "chkKey1")).Checked = (key == 1);
                ((CheckBox)TestProgram.Field(form, "chkKey2")).Checked = (key == 2);
                Combo(form, "cmbKey" + key + "SearchString").Text = text;
                Click(form, "btnSave");
            }
        }

        [Fact]
        public void AssociationsFormAddsEditsAndDeletesAndRefusesOneWithNothingToMatch()
        {
            LogOnNewUser("Bank", "Mail");
            TestProgram.TakeMessages();
            using (frmAssociations form = new frmAssociations(null))
            {
                form.Show();
                Click(form, "btnAddPasswordWindow");
                Combo(form, "cmbRecord").SelectedIndex = 0;
                Combo(form, "cmbKey2SearchString").Text = "   ";
                Click(form, "btnSave");
                ((CheckBox)TestProgram.Field(form, "chkKey2")).Checked = false;
                Click(form, "btnSave");
                Assert.Empty(Associations.GetAllActionCriterion());
                Assert.Equal(2, TestProgram.TakeMessages().Count(message => message.StartsWith("Please check what this association matches")));

                ((CheckBox)TestProgram.Field(form, "chkKey2")).Checked = true;
                Combo(form, "cmbKey2SearchString").Text = "files.example";
                Click(form, "btnSave");
                DialogActionCriterion added = (DialogActionCriterion)Associations.GetAllActionCriterion().Single();
                Assert.Equal("Bank", SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getSecureDataRecordById(added.SecureDataRecordID).Name);
                Assert.Equal("", added.DialogCaptionSearchString);

                Combo(form, "cmbAction").SelectedIndex = 1;
                Combo(form, "cmbKey2SearchType").SelectedIndex = 0;
                Click(form, "btnSave");
                string backupFolder = TestEnvironment.NewFolder();
                Associations.makeBackupCopy(Path.Combine(backupFolder, "x"));
                string saved = File.ReadAllText(Directory.GetFiles(backupFolder).Single());
                Assert.Contains("<DomainItemSearchString>files.example</DomainItemSearchString>", saved);
                Assert.Contains("<DomainItemSearchType>1</DomainItemSearchType>", saved);
                Assert.Contains("<Action>1</Action>", saved);

                Click(form, "btnDelete");
                Assert.Empty(Associations.GetAllActionCriterion());
                Assert.Empty(((ListView)TestProgram.Field(form, "lvAssociations")).Items);
            }
        }

        [Fact]
        public void MatchingPageOpensThePopupBesideItAndAnotherPageNone()
        {
            LogOnNewUser("Bank");
            AddWebsiteAssociation(Record("Bank"), 2, "mybank.example");
            Process other = TestProgram.StartBrowserStandIn("page", "News", "https://news.example/");
            Process bank = null;
            string errors = ErrorsWrittenBy(delegate
            {
                Assert.False(PumpUntil(() => Popups().Count > 0, 2500));

                bank = TestProgram.StartBrowserStandIn("page", "My Bank - Sign In", "https://www.mybank.example/login");
                Assert.True(PumpUntil(() => Popups().Count > 0, 5000));
                SideViewPopupWindow popup = Popups().Single();
                BrowserWindowInfo page = BrowserWindowPoller.GetBrowserWindowInfoFromHandleAndType((IntPtr)TestProgram.Field(popup, "m_targetWindowHandle"), BrowserWindowPoller.BROWSER_TYPES.bt__INTERNET_EXPLORER);
                Assert.Equal("My Bank - Sign In", page.ProcessedCaption);

                Stop(bank);
                Assert.True(PumpUntil(() => Popups().Count == 0, 3000));
            });
            Stop(other);
            Assert.Equal("", errors);
        }

        [Fact]
        public void PasswordDialogGetsTheUserNameAndPasswordFilledAndSubmitted()
        {
            LogOnNewUser("Files");
            using (frmAssociations form = new frmAssociations(Record("Files")))
            {
                Click(form, "btnAddPasswordWindow");
                Combo(form, "cmbKey2SearchString").Text = "files.example";
                Click(form, "btnSave");
            }
            // A website association does not act on a password window.
            AddWebsiteAssociation(Record("Files"), 2, "files.example");
            // Auto Submit as ticked on an earlier master password request, which remembers it.
            RegistryManager.writeRegistryKeyBoolForActiveUser(RegistryManager.KEY__DOAUTOSUBMIT, true);
            Process dialog = TestProgram.StartBrowserStandIn("password", "files.example");
            string errors = ErrorsWrittenBy(delegate
            {
                Assert.True(PumpUntil(() => Popups().Count > 0, 5000));
                MasterPasswordRequests.Answer(UserRecords.MasterPassword);
                TestProgram.Invoke(TestProgram.Field(Popups().Single(), "m_sidePanelView"), "btnShowHideSecretData_Click", null, EventArgs.Empty);
                Assert.True(dialog.WaitForExit(5000));
                Assert.True(PumpUntil(() => Popups().Count == 0, 3000));
            });
            Assert.Equal("", errors);
            Assert.Equal(0, dialog.ExitCode);
            Assert.Equal("user name: user of Files\npassword: password of Files\n", dialog.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void TrayHidesAndRestoresTheWindowAndLogsOut()
        {
            LogOnNewUser();
            frmMain mainForm = TestProgram.MainForm;
            ContextMenuStrip trayMenu = (ContextMenuStrip)TestProgram.Field(mainForm, "ctxmnuSystemTray");

            TestProgram.Invoke(mainForm, "mnuFileMinimizeToSystemTrayToolStrip_Click", null, EventArgs.Empty);
            Assert.False(mainForm.Visible);
            TestProgram.Invoke(mainForm, "ctxmnuSystemTray_Opening", trayMenu, new System.ComponentModel.CancelEventArgs());
            Assert.False(((ToolStripMenuItem)TestProgram.Field(mainForm, "mnuSystrayContextMenuMinimizeToSystemTray")).Enabled);
            Assert.True(((ToolStripMenuItem)TestProgram.Field(mainForm, "mnuSystrayContextMenuLogout")).Enabled);

            TestProgram.Invoke(mainForm, "notifyIcon1_DoubleClick", null, EventArgs.Empty);
            Assert.True(mainForm.Visible);

            FormClosingEventArgs closeBox = new FormClosingEventArgs(CloseReason.UserClosing, false);
            TestProgram.Invoke(mainForm, "frmMain_FormClosing", mainForm, closeBox);
            Assert.True(closeBox.Cancel);
            Assert.False(mainForm.Visible);

            TestProgram.Invoke(mainForm, "mnuSystrayContextMenuLogout_Click", null, EventArgs.Empty);
            Assert.Null(UserManager.ActiveUser);
            Assert.True(mainForm.Visible);
        }

        /// <summary>
        /// What Program.Main does when it is not the first instance. Under Mono windows carry no
        /// process id, so this process's own message window stands for the first instance's.
        /// </summary>
        [Fact]
        public void SecondInstanceMessageRestoresTheWindowFromTheTray()
        {
            LogOnNewUser();
            TestProgram.Invoke(TestProgram.MainForm, "handleMinimizeToSystemTray");
            Assert.False(TestProgram.MainForm.Visible);

            IntPtr ipcUserControlWindowHandle = GeneralUtilities.getPreviousInstanceIPCUserControlHandle();
            Assert.NotEqual(IntPtr.Zero, ipcUserControlWindowHandle);
            IPCManagerUserControl.SendSecureDataOrganizerMessage(ipcUserControlWindowHandle,
                IPCManagerUserControl.SECURE_DATA_MANAGER_IPC_MESSAGES.sdmim__ACTIVATE_APPLICATION_FROM_SECOND_INSTANCE, -1, -1, -1, null, null, null);

            Assert.True(PumpUntil(() => TestProgram.MainForm.Visible, 3000));
        }
    }
}
