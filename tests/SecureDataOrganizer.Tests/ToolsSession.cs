using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// The main window as the program builds it (once per process), users made and logged on the
    /// way the logon screen does it, and the clicks a user makes.
    /// </summary>
    static class ToolsSession
    {
        public static frmMain MainWindow
        {
            get
            {
                if (GeneralUtilities.MainForm == null)
                {
                    Assert.NotNull(TestEnvironment.Home);
                    new frmMain();
                }
                return GeneralUtilities.MainForm;
            }
        }

        public static Control ActiveView
        {
            get { return (Control)SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelView; }
        }

        /// <summary>
        /// Logs out whoever is logged on, creates a user through the New User dialog, logs the
        /// user on and adds the records, each with a user name and a password as secret data.
        /// </summary>
        public static SecureDataOrganizerUser LogOnNewUser(string masterPassword, params string[] recordNames)
        {
            frmMain mainWindow = MainWindow;
            LogOut();
            SecureDataOrganizerUser user;
            using (frmNewUser newUserForm = new frmNewUser(out user))
            {
                newUserForm.Show();
                // The dialog's fields have no control names, so they are reached by their field names.
                Func<string, Control> field = name => (Control)typeof(frmNewUser).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(newUserForm);
                field("txtDisplayName").Text = "User " + Guid.NewGuid().ToString("N").Substring(0, 6);
                field("txtMasterPassword").Text = masterPassword;
                field("txtConfirmMasterPassword").Text = masterPassword;
                field("txtMasterPasswordHint").Text = "the hint";
                ((Button)field("btnCreate")).PerformClick();
            }
            mainWindow.handleUserLogin(user);
            foreach (string recordName in recordNames)
            {
                SecureDataRecord record = new SecureDataRecord();
                record.Name = recordName;
                record.Description = string.Empty;
                record.Type = SecureDataRecordTypeManager.RECORD_TYPES.rt__USERNAME_AND_PASSWORD;
                EncryptionCompleteEventArgs encrypted = MasterPasswordManagementUtilities.doEncryptDecryptedDataItems(
                    new List<byte[]> { bytes("user of " + recordName), bytes("password of " + recordName) }, bytes(masterPassword), true);
                record.EncryptedDataItems = encrypted.EncryptedDataItems;
                record.RandomSaltBytesUsedForKeyDerivation = encrypted.RandomSaltBytesUsedForKeyDerivation;
                record.UpdateSearchIndexValue();
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().addNewSecureDataRecord(record);
            }
            return user;
        }

        /// <summary>
        /// The logged-on user's record of that name.
        /// </summary>
        public static SecureDataRecord Record(string name)
        {
            List<SecureDataRecord>.Enumerator recordEnumerator = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getAllSecureDataRecordsEnumerator();
            while (recordEnumerator.MoveNext())
            {
                if (recordEnumerator.Current.Name == name)
                {
                    return recordEnumerator.Current;
                }
            }
            return null;
        }

        public static void LogOut()
        {
            if (UserManager.ActiveUser != null)
            {
                ClickMenu("mnuFileLogout");
            }
        }

        /// <summary>
        /// The records of the records file, read as Import reads a file; null when it is no valid
        /// records file.
        /// </summary>
        public static List<SecureDataRecord> ReadRecordsFile(string recordsFile, out SecureDataRecordsDataInterface header)
        {
            header = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForImport(recordsFile);
            if (header == null)
            {
                return null;
            }
            List<SecureDataRecord> records = new List<SecureDataRecord>();
            int count;
            List<SecureDataRecord>.Enumerator recordEnumerator = header.getAllSecureDataRecordsEnumerator(out count);
            while (recordEnumerator.MoveNext())
            {
                records.Add(recordEnumerator.Current);
            }
            return records;
        }

        /// <summary>
        /// The record's secret data as text, or null when it does not decrypt under the password.
        /// </summary>
        public static string Decrypt(SecureDataRecord record, string masterPassword)
        {
            if (MasterPasswordManagementUtilities.doDecryptSecureDataRecord(record, bytes(masterPassword), true).Exception != null)
            {
                return null;
            }
            string secretData = string.Join("|", record.DecryptedDataItemsBytes.ConvertAll(StringBytesConversionManager.convertByteArrayToString));
            record.clearDecryptedData();
            return secretData;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Clicks a menu item of the main window's menu bar, opening its menu first as the user
        /// does.
        /// </summary>
        public static void ClickMenu(string itemName)
        {
            MenuStrip menuStrip = Find<MenuStrip>(MainWindow, "menuStrip1");
            foreach (ToolStripMenuItem menu in menuStrip.Items)
            {
                ToolStripItem[] items = menu.DropDownItems.Find(itemName, true);
                if (items.Length > 0)
                {
                    menu.ShowDropDown();
                    menu.HideDropDown();
                    items[0].PerformClick();
                    return;
                }
            }
            throw new ArgumentException("No menu item " + itemName);
        }

        /// <summary>
        /// Mono's link labels ignore PerformClick, so the click is raised as a mouse click raises it.
        /// </summary>
        public static void ClickLink(LinkLabel linkLabel)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(linkLabel, new object[] { new LinkLabelLinkClickedEventArgs(linkLabel.Links[0], MouseButtons.Left) });
        }

        /// <summary>
        /// Runs the action, answering every message box it shows with the named button and
        /// closing any other dialog; returns the captions of the message boxes and the names of the
        /// other dialogs.
        /// </summary>
        public static List<string> Answering(string buttonText, Action action)
        {
            List<string> dialogs = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in new ArrayList(Application.OpenForms))
                    {
                        if (form.GetType().Name == "MessageBoxForm")
                        {
                            dialogs.Add(form.Text);
                            foreach (Control control in form.Controls)
                            {
                                if (control is Button && control.Text.Replace("&", "") == buttonText)
                                {
                                    ((Button)control).PerformClick();
                                }
                            }
                        }
                        else if (form.Modal)
                        {
                            dialogs.Add(form.GetType().Name);
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return dialogs;
        }

        private static byte[] bytes(string text)
        {
            return StringBytesConversionManager.convertStringToByteArray(text);
        }
    }

    /// <summary>
    /// The tools tests share the one main window.
    /// </summary>
    [CollectionDefinition("Tools")]
    public class ToolsCollection : ICollectionFixture<ToolsSessionEnd>
    {
    }

    /// <summary>
    /// At the end the last user is logged out, which stops the window pollers, and the saved
    /// password's monitor thread is stopped, so that the test process can end.
    /// </summary>
    public class ToolsSessionEnd : IDisposable
    {
        public void Dispose()
        {
            ToolsSession.LogOut();
            SavedPasswordManager.Close();
        }
    }
}
