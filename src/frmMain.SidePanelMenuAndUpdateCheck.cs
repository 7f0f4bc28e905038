/*
 * Routes side panel dropdown choices to the matching actions, swallows Enter in the find box, and
 * checks for a newer version. The Help menu runs that check synchronously and reports every
 * outcome, while startup may start a threaded check whose result comes back through
 * WorkerMainGuiThread_HandleCheckForUpdateResult. A new version is announced with a message box
 * when the form is visible, or otherwise with a tray balloon. In the balloon case,
 * m_lastBalloonTipShownWasToGetNewVersion is set so that clicking the balloon opens the download
 * page. Delegate types for calls back onto the GUI thread and the grouping enum are also declared
 * here.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.OleDb;
using System.Web;

namespace SecureDataOrganizerApp
{
	partial class frmMain
	{
        #region Find Box event handlers and support
		/// <summary>
		/// On mouse down, the box is prepared for entry only while its text is gray; text in any
		/// other color is left untouched.
		/// </summary>
		private void txtFindSearchText_MouseDown(object sender, MouseEventArgs e)
		{
			if(txtFindSearchText.ForeColor == System.Drawing.Color.Gray)
				handlePrepareSearchBoxForEntry();
		}
        #endregion

        #region Side Panel Views management

        /// <summary>
        /// Processes pending messages before acting. For edit, print and properties, the side
        /// panel's active record is first selected in the list and the GUI updated. While a search
        /// filter is applied, the Specialized variant receives that record directly; otherwise the
        /// plain action works from the list selection.
        /// </summary>
        private void handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS sidePanelViewToOpen)
        {
            Application.DoEvents();

            switch(sidePanelViewToOpen)
            {
                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
                    doBackupAndRestore();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__EDIT:
                    selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord);
                    handleUpdateGUIForSelectedItem();
                    if(m_isSearchFilterApplied)
                        doEditSpecialized(m_sidePanelViewManager.ActiveSecureDataRecord);
                    else
                        doEdit();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
                    doGettingStarted();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__HELP:
                    doHelp();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
                    doPasswordGenerator();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PRINT:
                    selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord);
                    handleUpdateGUIForSelectedItem();
                    if(m_isSearchFilterApplied)
                        doPrintSpecialized(m_sidePanelViewManager.ActiveSecureDataRecord);
                    else
                        doPrint();
                    break;

                case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PROPERTIES:
                    selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord);
                    handleUpdateGUIForSelectedItem();
                    if(m_isSearchFilterApplied)
                        doPropertiesSpecialized(m_sidePanelViewManager.ActiveSecureDataRecord);
                    else
					    doProperties();
                    break;

				case SidePanelViewManager.SIDE_PANEL_VIEWS.spv__VIEW:
					// The view case goes straight to its handler without reselecting the record
					// first.
					HandleViewRecordMenuAction();
                    break;

                default:
                    ErrorManager.AssertFail(3134, "Did not expect to get here.");
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Also marks the carriage-return character as handled, alongside the KeyDown handler's
        /// suppression of Enter.
        /// </summary>
        private void txtFindSearchText_KeyPress(object sender, KeyPressEventArgs e)
        {
            if(e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }

        private void mnuFindNowBeginSearch_Click(object sender, System.EventArgs e)
        {
            doFindNow();
        }

		private void DoOpenSubmitFeedback()
		{
			frmFeedback3 frm = new frmFeedback3();
			frm.ShowDialog(this);
			frm.Dispose();
		}

        /// <summary>
        /// Sets the wait cursor on the form and globally, then pumps messages so it shows before
        /// the blocking check. The cursors are restored before the result is reported, so the
        /// result dialogs appear with a normal cursor.
        /// </summary>
        private void HandleCheckForUpdatedVersionSynchronous()
		{
			this.Cursor = Cursors.WaitCursor;
			this.UseWaitCursor = true;
			Cursor.Current = Cursors.WaitCursor;
			Application.DoEvents();

			string updateVersionMessage;
			UpdateManager.UPDATE_RESULT_TYPES result = UpdateManager.CheckForUpdatedVersion(out updateVersionMessage);
			Cursor.Current = Cursors.Default;

			this.Cursor = Cursors.Default;
			this.UseWaitCursor = false;

			DoHandleCheckForUpdateResult(result, updateVersionMessage);
		}

        private delegate void DelegateHandleBrowserOrPasswordPollerThreadEvent(EventArgs ea);

        public delegate void DelegateHandleUpdatePasswordIsRememberedStatusLabelVisibility(bool visible);

        /// <summary>
        /// Grouping modes with explicit values; 0 stands for undefined.
        /// </summary>
        public enum GROUP_BY_TYPES : int
        {
            gbt__UNDEFINED = 0,
            gbt__DO_NOT_GROUP = 1,
            gbt__GROUP_BY_NAME = 2,
            gbt__GROUP_BY_TYPE = 3,
        }

        private void mnuHelpCheckForUpdatedVersion_Click(object sender, System.EventArgs e)
        {
            HandleCheckForUpdatedVersionSynchronous();
        }

        /// <summary>
        /// When startup lands on the logon form, the check is skipped during that user's first and
        /// second logon-screen runs. Otherwise the per-user setting decides, and it defaults to
        /// true. For example, a second logon-screen start does not check even with the setting on.
        /// </summary>
        private void ConsiderCheckForUpdatesOnStartup(bool startedUpInLogonForm)
        {
            bool consider = true;

            if(startedUpInLogonForm)
            {
                if(FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREEN) ||
                    FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__LOGONSCREENSECONDTIME))
                {
                    consider = false;
                }
            }

            if(consider)
            {
                bool DoCheckForUpdatesOnStartup = RegistryManager.readRegistryKeyBoolForActiveUser("CheckForNewVersionOnStartup", true);
                if(DoCheckForUpdatesOnStartup)
                    UpdateManager.DoCheckForUpdatedVersionThreaded();
            }
        }

        public delegate void DelegateHandleCheckForUpdateResult(UpdateManager.UPDATE_RESULT_TYPES result, string details);

        /// <summary>
        /// Only a new version is reported on the threaded path; no-update and failure results stay
        /// silent, unlike the Help menu path.
        /// </summary>
        public void WorkerMainGuiThread_HandleCheckForUpdateResult(UpdateManager.UPDATE_RESULT_TYPES result, string details)
        {
            if(result == UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE)
                PromptUserForNewVersionAvailable(details);
        }

        /// <summary>
        /// A visible form gets a Yes/No box, and Yes opens the download page. A hidden form gets a
        /// tray balloon requested for 30000 ms instead.
        /// </summary>
        private void PromptUserForNewVersionAvailable(string details)
        {
            if(this.Visible)
            {
                DialogResult dr = MessageBox.Show(this, "A new version of Secure Data Organizer is available." +
                    "\n\nYour version: " + GeneralUtilities.GetSecureDataOrganizerVersionString() +
                    "\nUpdated Version: " + details +
                    "\n\nWould you like to go to the Secure Data Organizer website now to download the new version?", "New Version Available!", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                if(dr == DialogResult.Yes)
                {
                    LaunchGetNewVersionWebpage();
                }
            }
            else
            {
                // Set before the balloon shows, so the click handler can tell this balloon is the
                // new-version one.
                m_lastBalloonTipShownWasToGetNewVersion = true;
                string getNewVersionMessage =   "A new version of Secure Data Organizer is available." +
                                                "\n\nYour version: " + GeneralUtilities.GetSecureDataOrganizerVersionString() +
                                                "\nUpdated Version: " + details +
                                                "\n\nClick this balloon to go to the Secure Data Organizer website now where you can download the new version.";

                notifyIconSystemTray.BalloonTipIcon = ToolTipIcon.Info;
                notifyIconSystemTray.BalloonTipTitle = "New Version Available!";
                notifyIconSystemTray.BalloonTipText = getNewVersionMessage;
                notifyIconSystemTray.ShowBalloonTip(30000);
            }
        }

        /// <summary>
        /// Reports all three outcomes: a new version prompts, no update confirms the current
        /// version, and any other result is shown as a warning with its code.
        /// </summary>
        private void DoHandleCheckForUpdateResult(UpdateManager.UPDATE_RESULT_TYPES result, string details)
        {
            if(result == UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NEWVERSIONAVAILABLE)
            {
                PromptUserForNewVersionAvailable(details);
            }
            else if(result == UpdateManager.UPDATE_RESULT_TYPES.urt__SUCCESS_NONEWVERSIONAVAILABLE)
            {
                MessageBox.Show(this, "You currently have the latest version of Secure Data Organizer, version " + GeneralUtilities.GetSecureDataOrganizerVersionString() +
                              ".\n\nNo update is necessary.", "No Newer Version Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(this, "Secure Data Organizer was not able to contact the update server. Please check again later." +
                                        "\n\nResult Code: " + result,
                                        "Update Server Not Available", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void notifyIconSystemTray_BalloonTipClicked(object sender, EventArgs e)
        {
            // The flag is cleared before launching, so later balloon clicks for other purposes do
            // not reopen the page.
            if(m_lastBalloonTipShownWasToGetNewVersion)
            {
                m_lastBalloonTipShownWasToGetNewVersion = false;
                LaunchGetNewVersionWebpage();
            }
        }

        private void LaunchGetNewVersionWebpage()
        {
            // The current version string is encoded before it is appended as a query parameter.
            string getNewVersionWebpage = "http://www.updates.example/securedataorganizer/updateversion.asp?currentver=" + GeneralUtilities.EncodeParameterString(GeneralUtilities.GetSecureDataOrganizerVersionString());
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // Mono on Linux cannot start a web address itself; the desktop's opener opens it.
                Process.Start("xdg-open", getNewVersionWebpage);
            }
            else
            {
                // On other platforms, the address is passed straight to Process.Start.
                Process.Start(getNewVersionWebpage);
            }
        }

        #region Feedback event handlers
        private void sendInstantFeedbackAboutSecureDataOrganizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoOpenSubmitFeedback();
        }
        #endregion
	}
}
