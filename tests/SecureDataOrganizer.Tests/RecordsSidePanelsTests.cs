using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;

using RECORD_TYPES = SecureDataOrganizerApp.SecureDataRecordTypeManager.RECORD_TYPES;
using Timer = System.Windows.Forms.Timer;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// Answers the next master password requests the program shows, in turn: each answer is
    /// typed and accepted, null cancels, and a request with no answer left is cancelled. Without
    /// a window manager a request never gets the activation that starts its fade-in, so it is
    /// activated here.
    /// </summary>
    static class MasterPasswordRequests
    {
        static readonly Queue<string> s_answers = new Queue<string>();
        static Timer s_timer;

        public static int UnusedAnswers
        {
            get { return s_answers.Count; }
        }

        public static void Answer(params string[] answers)
        {
            s_answers.Clear();
            foreach (string answer in answers)
            {
                s_answers.Enqueue(answer);
            }
            if (s_timer == null)
            {
                s_timer = new Timer();
                s_timer.Interval = 50;
                s_timer.Tick += delegate
                {
                    foreach (frmEnhancedMasterPasswordRequest request in Application.OpenForms.OfType<frmEnhancedMasterPasswordRequest>().ToList())
                    {
                        answerIfReady(request);
                    }
                };
                s_timer.Start();
            }
        }

        static void answerIfReady(frmEnhancedMasterPasswordRequest request)
        {
            if (!request.Visible || (bool)TestProgram.Field(request, "m_isFadingOut"))
            {
                return;
            }
            if ((bool)TestProgram.Field(request, "m_isFadingIn"))
            {
                if (!((Timer)TestProgram.Field(request, "timerFadeIn")).Enabled)
                {
                    TestProgram.Invoke(request, "OnActivated", EventArgs.Empty);
                }
            }
            else if (((TextBox)TestProgram.Field(request, "txtMasterPassword")).Enabled)
            {
                string answer = (s_answers.Count > 0) ? s_answers.Dequeue() : null;
                if (answer == null)
                {
                    TestProgram.Invoke(request, "handleCancel");
                }
                else
                {
                    TestProgram.Set(request, "txtMasterPassword", answer);
                    TestProgram.Invoke(request, "handleMasterPasswordAccept");
                }
            }
        }
    }

    /// <summary>
    /// The record jobs as the main window starts them: the side panels, rename, delete, find and
    /// the list's views, each on a new user logged on through the logon screen.
    /// </summary>
    [Collection("Program")]
    public class RecordsSidePanelsTests : IDisposable
    {
        const string MasterPassword = "records' secret";

        public void Dispose()
        {
            // An edit panel left with changes asks before it lets the user log out.
            TestProgram.MessageBoxAnswer = DialogResult.Yes;
            TestProgram.LogOut();
            TestProgram.MessageBoxAnswer = DialogResult.OK;
        }

        static ISidePanel activePanel
        {
            get { return SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelView; }
        }

        static ListView recordList
        {
            get { return TestProgram.MainForm.lvSecureDataRecords; }
        }

        static List<TextBox> itemBoxes(ISidePanel panel)
        {
            return (List<TextBox>)TestProgram.Field(panel, "m_secretDataItemTextBoxes");
        }

        static void click(object panel, string buttonHandler)
        {
            TestProgram.Invoke(panel, buttonHandler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Fills in a new record's panel, opened with New, and saves it.
        /// </summary>
        static SecureDataRecord addRecord(string name, RECORD_TYPES type, string description, params string[] items)
        {
            click(TestProgram.MainForm, "mnuFileNew_Click");
            ISidePanel panel = activePanel;
            TestProgram.Set(panel, "txtName", name);
            ((ComboBox)TestProgram.Field(panel, "cmbType")).SelectedIndex = (int)type - 1;
            TestProgram.Set(panel, "txtDescription", description);
            for (int i = 0; i < items.Length; i++)
            {
                itemBoxes(panel)[i].Text = items[i];
            }
            MasterPasswordRequests.Answer(MasterPassword);
            click(panel, "btnSave_Click");
            return ((SidePanel_ViewRecord_UserControl)activePanel).getSecureDataRecord();
        }

        /// <summary>
        /// Opens the record with Edit and shows its secret data for editing.
        /// </summary>
        static ISidePanel editWithSecretData(SecureDataRecord record)
        {
            select(record);
            click(TestProgram.MainForm, "mnuFileEdit_Click");
            MasterPasswordRequests.Answer(MasterPassword);
            click(activePanel, "btnShowSecretData_Click");
            return activePanel;
        }

        static void select(SecureDataRecord record)
        {
            TestProgram.MainForm.deselectAllItems();
            TestProgram.MainForm.selectListViewItemBySecureDataRecord(record);
        }

        static string[] decrypt(SecureDataRecord record)
        {
            Assert.Null(MasterPasswordManagementUtilities.doDecryptSecureDataRecord(record, StringBytesConversionManager.convertStringToByteArray(MasterPassword), true).Exception);
            string[] items = record.DecryptedDataItemsBytes.Select(b => b == null ? null : StringBytesConversionManager.convertByteArrayToString(b)).ToArray();
            record.clearDecryptedData();
            return items;
        }

        /// <summary>
        /// Searches with the find toolbar; the secret data is searched after the master password.
        /// </summary>
        static string[] find(string text, bool doSearchSecretData)
        {
            ((ToolStripMenuItem)TestProgram.Field(TestProgram.MainForm, "mnuFindNowSearchSecretData")).Checked = doSearchSecretData;
            ((ToolStripTextBox)TestProgram.Field(TestProgram.MainForm, "txtFindSearchText")).Text = text;
            MasterPasswordRequests.Answer(MasterPassword);
            click(TestProgram.MainForm, "tbNewFindNow_Click");
            return recordList.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void NewRecordIsSavedEncryptedAndFoundByItsDescriptionAndItsSecretData()
        {
            TestProgram.LogOnNewUser("Erin", MasterPassword);

            SecureDataRecord record = addRecord("Mail", RECORD_TYPES.rt__USERNAME_AND_PASSWORD, "webmail account", "erin", "tulip7");
            addRecord("Door", RECORD_TYPES.rt__CODEORCOMBINATION, "front door", "4711");

            Assert.Equal(new[] { "erin", "tulip7" }, decrypt(record));
            Assert.Equal(new[] { "Door", "Mail" }, recordList.Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(text => text));
            Assert.Equal(new[] { "Mail" }, find("webmail", false));
            Assert.Equal(new[] { "Mail" }, find("tulip7", true));
            Assert.Empty(find("nothing like it", false));
            Assert.True(((Panel)TestProgram.Field(TestProgram.MainForm, "pnlNoRecordsFound")).Visible);
        }

        [Fact]
        public void NewRecordWithoutANameIsRefusedAndCancellingReturnsToGettingStarted()
        {
            TestProgram.LogOnNewUser("Fay", MasterPassword);
            Assert.Equal(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED, SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelViewType);
            click(TestProgram.MainForm, "mnuFileNew_Click");
            ISidePanel panel = activePanel;
            itemBoxes(panel)[0].Text = "fay";
            TestProgram.TakeMessages();

            click(panel, "btnSave_Click");
            Assert.Contains("enter a name", TestProgram.TakeMessages().Single());
            TestProgram.MessageBoxAnswer = DialogResult.Yes;
            click(panel, "btnCancel_Click");

            Assert.Contains("Discard", TestProgram.TakeMessages().Single());
            Assert.Equal(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED, SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelViewType);
            Assert.Equal(0, SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().RecordCount);
        }

        [Fact]
        public void APanelThatFailsToOpenLeavesTheWindowUnlocked()
        {
            TestProgram.LogOnNewUser("Gus", MasterPassword);
            SidePanelViewManager.getSidePanelViewManager().forceCloseActiveView();
            // Parameters used once before already hold the entry that the open sound adds.
            Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>();
            parameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_MASTER_PASSWORD_REQUEST_OPEN_SOUND, true);

            string errors = WindowAssociationsTests.ErrorsWrittenBy(delegate
            {
                Assert.False(SidePanelViewManager.getSidePanelViewManager().requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR, null, false, false, parameters));
            });
            Assert.Contains("ArgumentException", errors);
            Assert.False(GeneralUtilities.IsMainFormWindowLockedViaLockWindowUpdate());
        }

        [Fact]
        public void EditedSecretDataIsSavedUnderTheSameRecord()
        {
            TestProgram.LogOnNewUser("Gus", MasterPassword);
            SecureDataRecord record = addRecord("Bank", RECORD_TYPES.rt__USERNAME_AND_PASSWORD, "savings", "gus", "old pass");
            string id = record.ID;

            ISidePanel panel = editWithSecretData(record);
            Assert.Equal("old pass", itemBoxes(panel)[1].Text);
            itemBoxes(panel)[1].Text = "new pass";
            TestProgram.Set(panel, "txtName", "Bank of Gus");
            MasterPasswordRequests.Answer(MasterPassword);
            click(panel, "btnSave_Click");

            Assert.Equal(id, record.ID);
            Assert.Equal(new[] { "gus", "new pass" }, decrypt(record));
            Assert.Equal("Bank of Gus", recordList.Items.Cast<ListViewItem>().Single().Text);
            Assert.IsType<SidePanel_ViewRecord_UserControl>(activePanel);
        }

        [Fact]
        public void CancelledMasterPasswordLeavesTheEditedRecordAsItWas()
        {
            TestProgram.LogOnNewUser("Hal", MasterPassword);
            SecureDataRecord record = addRecord("Locker", RECORD_TYPES.rt__CODEORCOMBINATION, "gym", "1234");
            DateTime modifiedOn = record.ModifiedOn;
            ISidePanel panel = editWithSecretData(record);
            itemBoxes(panel)[0].Text = "9999";
            TestProgram.Set(panel, "txtName", "Changed");

            MasterPasswordRequests.Answer((string)null);
            click(panel, "btnSave_Click");

            Assert.Same(panel, activePanel);
            Assert.Equal("Locker", record.Name);
            Assert.Equal(modifiedOn, record.ModifiedOn);
            Assert.Equal(new[] { "1234" }, decrypt(record));
        }

        [Fact]
        public void ViewShowsTheSecretDataAfterTheRightMasterPasswordAndWipesItWhenHidden()
        {
            TestProgram.LogOnNewUser("Ida", MasterPassword);
            SecureDataRecord record = addRecord("Shop", RECORD_TYPES.rt__USERNAME_AND_PASSWORD, "web shop", "ida", "rose9");
            SidePanelViewManager.getSidePanelViewManager().requestCloseActiveView();
            select(record);

            MasterPasswordRequests.Answer("wrong password", MasterPassword);
            click(TestProgram.MainForm, "mnuFileOpen_Click");
            ISidePanel panel = activePanel;

            Assert.Equal(0, MasterPasswordRequests.UnusedAnswers);
            Assert.Equal(new[] { "ida", "rose9" }, itemBoxes(panel).Select(box => box.Text));
            click(panel, "btnShowHideSecretData_Click");
            Assert.All(itemBoxes(panel), box => Assert.Equal("", box.Text));
            Assert.False(record.HasBeenDecrypted);
        }

        [Fact]
        public void PrintingStampsThePrintedDateAndTheSecretDataNeedsTheMasterPassword()
        {
            TestProgram.LogOnNewUser("Jo", MasterPassword);
            SecureDataRecord record = addRecord("Safe", RECORD_TYPES.rt__CODEORCOMBINATION, "office safe", "31-7-22");
            select(record);
            click(TestProgram.MainForm, "mnuFilePrint_Click");
            ISidePanel panel = activePanel;
            ((CheckBox)TestProgram.Field(panel, "chkIncludeSecretData")).Checked = true;

            MasterPasswordRequests.Answer((string)null);
            click(panel, "btnPrint_Click");
            Assert.False(record.HasBeenDecrypted);
            Assert.Equal(DateTime.MinValue, record.PrintedOn);

            // No printer here: the document's events run as a print to a printer runs them.
            MasterPasswordRequests.Answer(MasterPassword);
            Assert.True((bool)TestProgram.Invoke(panel, "prepareToPrint"));
            TestProgram.Invoke(panel, "printDocument_BeginPrint", null, new PrintEventArgs());
            Assert.Contains("Code or Combination: 31-7-22", (string)TestProgram.Field(panel, "m_textLeftToPrint"));
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                PrintPageEventArgs pageEventArgs = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), null);
                TestProgram.Invoke(panel, "printDocument_PrintPage", null, pageEventArgs);
                Assert.False(pageEventArgs.HasMorePages);
            }
            TestProgram.Invoke(panel, "printDocument_EndPrint", null, new PrintEventArgs());

            Assert.True(record.PrintedOn > record.ModifiedOn);
            Assert.True(UserRecords.Reopen(UserManager.ActiveUser.RecordsDataFilePath).getSecureDataRecordById(record.ID).PrintedOn > record.ModifiedOn);
        }

        [Fact]
        public void PropertiesListTheRecordsDatesAndIds()
        {
            TestProgram.LogOnNewUser("Kim", MasterPassword);
            SecureDataRecord record = addRecord("Card", RECORD_TYPES.rt__CREDITCARD, "visa", "4111", "12/30", "123");
            select(record);

            click(TestProgram.MainForm, "mnuFileProperties_Click");

            Dictionary<string, string> properties = ((ListView)TestProgram.Field(activePanel, "lvProperties")).Items.Cast<ListViewItem>()
                .ToDictionary(item => item.Text, item => item.SubItems[1].Text);
            Assert.Equal(record.ID, properties["Record ID"]);
            Assert.Equal(SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().DataSetID, properties["Created by Data Set"]);
            Assert.Equal("3", properties["Secret Data Items"]);
            Assert.Equal("Never", properties["Printed"]);
        }

        [Fact]
        public void RenameIsSavedSearchableAndShownInTheOpenPanel()
        {
            TestProgram.LogOnNewUser("Lou", MasterPassword);
            SecureDataRecord record = addRecord("Wifi", RECORD_TYPES.rt__PASSWORDONLY, "home network", "pa55");
            select(record);

            TestProgram.Invoke(TestProgram.MainForm, "lvSecureDataRecords_AfterLabelEdit", recordList, new LabelEditEventArgs(0, "Router"));

            Assert.Equal("Router", ((Label)TestProgram.Field(activePanel, "lblHeading")).Text);
            Assert.Equal("Router", UserRecords.Reopen(UserManager.ActiveUser.RecordsDataFilePath).getSecureDataRecordById(record.ID).Name);
        }

        [Fact]
        public void DeleteNeedsTheMasterPassword()
        {
            TestProgram.LogOnNewUser("Max", MasterPassword);
            SecureDataRecord record = addRecord("Old", RECORD_TYPES.rt__GENERALTEXT, "notes", "some text");
            select(record);
            TestProgram.TakeMessages();

            MasterPasswordRequests.Answer((string)null);
            click(TestProgram.MainForm, "mnuFileDelete_Click");
            Assert.Contains("delete operation was cancelled", TestProgram.TakeMessages().Last());
            Assert.Equal(1, SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().RecordCount);

            MasterPasswordRequests.Answer(MasterPassword);
            click(TestProgram.MainForm, "mnuFileDelete_Click");

            Assert.Equal(0, SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().RecordCount);
            Assert.Empty(recordList.Items);
            Assert.Null(activePanel);
        }

        [Fact]
        public void RecordDeletedFromSearchResultsLeavesThemAndStaysGoneAfterClear()
        {
            TestProgram.LogOnNewUser("Noa", MasterPassword);
            addRecord("Bank", RECORD_TYPES.rt__GENERALTEXT, "bank notes", "a");
            SecureDataRecord gate = addRecord("Gate", RECORD_TYPES.rt__CODEORCOMBINATION, "gate keypad", "1234");
            Assert.Equal(new[] { "Gate" }, find("keypad", false));
            select(gate);

            MasterPasswordRequests.Answer(MasterPassword);
            click(TestProgram.MainForm, "mnuFileDelete_Click");
            Assert.Empty(recordList.Items);

            click(TestProgram.MainForm, "tbClearSearch_Click");
            Assert.Equal(new[] { "Bank" }, recordList.Items.Cast<ListViewItem>().Select(item => item.Text));
        }

        [Fact]
        public void ListViewStyleGroupingAndSortAreRestoredAtTheNextLogon()
        {
            SecureDataOrganizerUser user = TestProgram.LogOnNewUser("Ned", MasterPassword);
            addRecord("B", RECORD_TYPES.rt__USERNAMEONLY, "club", "ned");
            addRecord("A", RECORD_TYPES.rt__ACCOUNTNUMBER, "bank", "0042");
            TestProgram.Invoke(TestProgram.MainForm, "lvSecureDataRecords_ColumnClick", recordList, new ColumnClickEventArgs(1));
            TestProgram.Invoke(TestProgram.MainForm, "lvSecureDataRecords_ColumnClick", recordList, new ColumnClickEventArgs(1));
            click(TestProgram.MainForm, "mnuViewTiles_Click");
            click(TestProgram.MainForm, "mnuViewGroupByType_Click_1");
            Assert.Equal((int)frmMain.GROUP_BY_TYPES.gbt__GROUP_BY_TYPE, RegistryManager.readRegistryKeyIntForActiveUser("ListViewGroupByMode", 0));

            TestProgram.LogOnNewUser("Olga", MasterPassword);
            Assert.False(recordList.ShowGroups);
            TestProgram.LogOn(user, MasterPassword);

            Assert.Equal(View.Tile, recordList.View);
            Assert.Equal(new[] { "Account Number", "Username Only" }, recordList.Groups.Cast<ListViewGroup>().Select(group => group.Header).OrderBy(header => header));
            Assert.Equal(1, TestProgram.Field(TestProgram.MainForm, "m_activeSortColumnIndex"));
            Assert.Equal(SortOrder.Descending, TestProgram.Field(TestProgram.MainForm, "m_activeSortOrder"));

            // Logged on again straight from tile view, the list keeps its texts for the other views.
            TestProgram.LogOn(user, MasterPassword);
            click(TestProgram.MainForm, "mnuViewDetails_Click");
            Assert.Equal(new[] { "club", "bank" }, recordList.Items.Cast<ListViewItem>().Select(item => item.SubItems[3].Text));
        }

        [Fact]
        public void EmptiedFindBoxKeepsItsWidthWhenTheFindToolbarIsLaidOut()
        {
            TestProgram.LogOnNewUser("Pia", MasterPassword);
            addRecord("Mail", RECORD_TYPES.rt__USERNAMEONLY, "webmail", "pia");
            ToolStrip findToolbar = (ToolStrip)TestProgram.Field(TestProgram.MainForm, "toolStripFind");
            ToolStripTextBox findBox = (ToolStripTextBox)TestProgram.Field(TestProgram.MainForm, "txtFindSearchText");
            click(TestProgram.MainForm, "mnuToolsFind_Click");

            findBox.Text = string.Empty;
            findToolbar.PerformLayout();
            Assert.NotEqual(0, findBox.Width);
        }
    }
}
