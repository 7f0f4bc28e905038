using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SecureDataOrganizerApp;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// For the tools tests: users logged on with records, the open side panel, the clicks a user
    /// makes on the main window, and records files read back. Each test ends logged out.
    /// </summary>
    public abstract class ToolsSession : IDisposable
    {
        public void Dispose()
        {
            TestProgram.LogOut();
        }

        internal static Control ActiveView
        {
            get { return (Control)SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelView; }
        }

        /// <summary>
        /// A new user, logged on through the logon screen, with records added as the program adds
        /// them; each record holds "user of" and "password of" its name as secret data.
        /// </summary>
        internal static SecureDataOrganizerUser LogOnNewUser(params string[] recordNames)
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("User " + Guid.NewGuid().ToString("N").Substring(0, 6), UserRecords.MasterPassword);
            foreach (string recordName in recordNames)
            {
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().addNewSecureDataRecord(
                    UserRecords.NewRecord(recordName, "user of " + recordName, "password of " + recordName));
            }
            return user;
        }

        /// <summary>
        /// The logged-on user's record of that name.
        /// </summary>
        internal static SecureDataRecord Record(string name)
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

        /// <summary>
        /// The records of a records file that is not open, read as Import reads one; the header
        /// instance is closed by the caller.
        /// </summary>
        internal static List<SecureDataRecord> ReadRecordsFile(string recordsFile, out SecureDataRecordsDataInterface header)
        {
            header = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForImport(recordsFile);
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
        internal static string Decrypt(SecureDataRecord record, string masterPassword)
        {
            if (MasterPasswordManagementUtilities.doDecryptSecureDataRecord(record, StringBytesConversionManager.convertStringToByteArray(masterPassword), true).Exception != null)
            {
                return null;
            }
            string secretData = string.Join("|", record.DecryptedDataItemsBytes.ConvertAll(StringBytesConversionManager.convertByteArrayToString));
            record.clearDecryptedData();
            return secretData;
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Opens the menu of the main window's menu bar that holds the item, then clicks the item.
        /// </summary>
        internal static void ClickMenu(string itemName)
        {
            foreach (ToolStripMenuItem menu in Find<MenuStrip>(TestProgram.MainForm, "menuStrip1").Items)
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
        internal static void ClickLink(LinkLabel linkLabel)
        {
            TestProgram.Invoke(linkLabel, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(linkLabel.Links[0], MouseButtons.Left));
        }
    }
}
