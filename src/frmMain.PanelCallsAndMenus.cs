/*
 * Provides entry points that other code calls on the main form, menu handlers that open modal
 * tools or side panel views, double-buffering setup, the first Shown event, and the tray and help
 * menus. Modal tools are created, shown with this form as owner, and then disposed in most
 * handlers. The tray menu reads m_isFatalError, m_logonUserControl and m_isMinimizedToSystemTray,
 * so new-record and logout are offered only while no logon control is present.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	partial class frmMain
	{
        #region Menu Items: Other
        /// <summary>
        /// Passes true to doNew, whereas the other new-record paths call it with no argument.
        /// </summary>
        public void doNewFromGettingStarted()
        {
            doNew(true);
        }

        public void externalOpenBackupSidePanel()
        {
            doBackup();
        }

        /// <summary>
        /// Logs the active user out, which closes the user's data files, lets the caller replace
        /// them, and logs the same user in again on the replaced files.
        /// </summary>
        public void externalReplaceDataFilesOfActiveUser(Action replaceDataFiles)
        {
            // The active user is read before logout so the same user can be logged in again.
            // Logout runs first, then the caller's replacement, then login, so the files are
            // replaced while they are closed.
            SecureDataOrganizerUser activeUser = UserManager.ActiveUser;
            doLogout(false);
            replaceDataFiles();
            handleUserLogin(activeUser);
        }

		/// <summary>
		/// Same flow as the change master password item, but constructs the dialog with true
		/// instead of false.
		/// </summary>
		private void mnuToolsChangeMasterPasswordHint_Click(object sender, System.EventArgs e)
		{
			bool allowed;

			if(m_sidePanelViewManager.ActiveSidePanelView != null)
			{
				allowed = m_sidePanelViewManager.requestCloseActiveView();
				if(!allowed)
					return;
			}

			frmChangeMasterPasswordOrHint changeMpForm = new frmChangeMasterPasswordOrHint(true);
			changeMpForm.ShowDialog(this);
			changeMpForm.Dispose();
		}

        private void mnuContextEditWebsiteAssociations_Click(object sender, System.EventArgs e)
        {
            doEditWebsiteAssociations();
        }

        private void mnuFileEditWebsiteAssociations_Click(object sender, System.EventArgs e)
        {
            doEditWebsiteAssociations();
        }

		private void mnuToolsExport_Click(object sender, EventArgs e)
		{
			frmExport exportForm = new frmExport();
			exportForm.ShowDialog(this);
			exportForm.Dispose();
		}

		private void mnuToolsSynchronize_Click(object sender, EventArgs e)
		{
			handleNotYetImplemented();
		}

		private void mnuToolsImport_Click(object sender, EventArgs e)
		{
			frmImport impForm = new frmImport();
			impForm.ShowDialog(this);
			impForm.Dispose();
		}
		#endregion

		#region Graphical effects
		private void testFadePanelToolStripMenuItem_Click(object sender, EventArgs e)
		{
			handleNotYetImplemented();
		}

		/// <summary>
		/// Combines DoubleBuffered with AllPaintingInWmPaint and OptimizedDoubleBuffer on the form.
		/// The helper applies the same to the split container, side view container, caption panel
		/// and record list to cut flicker during redraws.
		/// </summary>
		private void enableDoubleBuffering()
		{
			// Double Buffering
			this.DoubleBuffered = true;
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			GeneralUtilities.SetDoubleBuffer(splitContainer1);
			GeneralUtilities.SetDoubleBuffer(panelSideViewContainer);
			GeneralUtilities.SetDoubleBuffer(panelMainListviewCaption);
			GeneralUtilities.SetDoubleBuffer(lvSecureDataRecords);
		}

		/// <summary>
		/// Runs when the form is first shown. It clears any selection, forces a paint, processes
		/// pending messages, and only then positions the form from saved settings with false.
		/// </summary>
		private void frmMain_Shown(object sender, System.EventArgs e)
		{
			deselectAllItems(); // this is here so that a row isn't 0 index.
			this.Refresh();
			Application.DoEvents();
			positionFormFromRegistry(false);
		}
		#endregion

		#region "No Records Found" panel
		/// <summary>
		/// Selects the whole find text and focuses the box, so typing replaces the previous search.
		/// </summary>
		private void llNoRecordsFound_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				txtFindSearchText.SelectAll();
				txtFindSearchText.Focus();
			}
		}
		#endregion

		#region "Notify Icon" context menu items
		/// <summary>
		/// Order matters here: the new record is started, the console is restored as if freshly
		/// opened, and then the side panel is told that it is shown.
		/// </summary>
		private void newSecureDataRecordToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			doNew();

			// First, handle logic as if new form was just opened (as it was some time ago)
			handleRestoreMainConsole(true);

			// Then open Side Panel
			m_sidePanelViewManager.sideViewPanelShown();
		}
        
        /// <summary>
        /// Restores the console before opening the about view so the view appears in a visible
        /// window.
        /// </summary>
        private void aboutSecureDataOrganizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
			handleRestoreMainConsole(true);

            // Open Side Panel
            doAbout();
        }

        /// <summary>
        /// After a fatal error, the tray menu is cancelled and never opens. The clear-password item
        /// follows whether a password is saved, and minimize is disabled while already in the tray.
        /// </summary>
        private void ctxmnuSystemTray_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(m_isFatalError)
            {
                e.Cancel = true;
                return;
            }

            mnuSysTrayContextMenuClearSavedPassword.Enabled = SavedPasswordManager.IsPasswordSaved;

            newSecureDataRecordToolStripMenuItem.Enabled = (m_logonUserControl == null);
            mnuSystrayContextMenuMinimizeToSystemTray.Enabled = (!m_isMinimizedToSystemTray);
            mnuSystrayContextMenuLogout.Enabled = (m_logonUserControl == null);
        }

        private void mnuSystrayContextMenuMinimizeToSystemTray_Click(object sender, System.EventArgs e)
        {
            handleMinimizeToSystemTray();
        }

        private void mnuSystrayContextMenuLogout_Click(object sender, System.EventArgs e)
        {
            doLogout(true);
        }
        #endregion

        #region "Help" menu items
        private void mnuHelpRegistration_Click(object sender, System.EventArgs e)
        {
            frmFeedback3 frm = new frmFeedback3();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Registration entries are hidden once the product is registered.
        /// </summary>
        private void helpToolStripMenuItem_DropDownOpening(object sender, System.EventArgs e)
        {
            mnuHelpRegistration.Visible = (!GeneralUtilities.ProductWasRegistered);
            mnuProductRegistrationSeparator.Visible = (!GeneralUtilities.ProductWasRegistered);
        }

        private void mnuSysTrayContextMenuClearSavedPassword_Click(object sender, System.EventArgs e)
        {
            SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION);
        }

        /// <summary>
        /// The demonstration dialog is shown modally with this form as owner.
        /// </summary>
        private void mnuToolsEncryptionDemonstration_Click(object sender, System.EventArgs e)
        {
            frmEncryptionDemonstration frm = new frmEncryptionDemonstration();
            frm.ShowDialog(this);
        }

        #endregion
	}
}
