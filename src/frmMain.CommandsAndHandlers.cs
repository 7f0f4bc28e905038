/*
 * Wires the main window's menus, toolbar buttons, context menu, keyboard and form events to a
 * small set of do-methods that act on the record selected in the list view. Most record actions
 * read the selection through getSelectedSecureDataRecord, which takes the record from the first
 * selected item's Tag, and then ask m_sidePanelViewManager to show a side-panel view for that
 * record. Data-model change events come back through handleNewSecureDataRecordChanged, which
 * updates the list view one row at a time or reloads it, reruns an active search, and locks the
 * main window unless a caller already holds the lock. Shared flags such as
 * m_mainDataAreaDisplayed, m_isSearchFilterApplied and the programmatic-update flags decide which
 * handlers act, and let text and column handlers ignore changes made by code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	partial class frmMain : Form
	{
		#region frmMain Local Functions

		#region General Doers

		#region Find Toolbar

		/// <summary>
		/// When the find box loses focus while empty, the gray prompt text is put back. This is
		/// skipped while m_isMovingFindToolbar is set, so moving the toolbar does not reset the
		/// box.
		/// </summary>
		private void txtFindSearchText_Leave(object sender, EventArgs e) {
			if (!m_isMovingFindToolbar && txtFindSearchText.Text.Length == 0) {
				handleResetSearchTextBox();
			}
		}

		/// <summary>
		/// Writes the gray prompt into the find box. m_isUpdatingFindTextProgramatically is raised
		/// around the write so handlers that check the flag can tell this text is not a search
		/// typed by the user. The flag is lowered again at the end, because while it stays raised
		/// those handlers would treat the user's own typing as code-made changes.
		/// </summary>
		private void handleResetSearchTextBox() {
			m_isUpdatingFindTextProgramatically = true;
			txtFindSearchText.ForeColor = System.Drawing.Color.Gray;
			txtFindSearchText.Text = "Type text to search for";
			m_isUpdatingFindTextProgramatically = false;
		}

		private void tbFind_Click(object sender, EventArgs e) {
			setFindToolbarVisibility(!toolStripFind.Visible);
		}

		private void mnuToolsFind_Click(object sender, EventArgs e) {
			// The menu command toggles the find toolbar only while records are shown and the
			// toolbar button is enabled. Otherwise it does nothing.
			if (m_mainDataAreaDisplayed && tbFind.Enabled) {
				setFindToolbarVisibility(!toolStripFind.Visible);
			}
		}

		private void tbFindClose_Click(object sender, EventArgs e) {
			handleCloseFindToolbar();
		}

		/// <summary>
		/// Plays the close sound and then hides the find toolbar.
		/// </summary>
		private void handleCloseFindToolbar() {
			SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CLOSERECORDPANEL);
			setFindToolbarVisibility(false);
		}

		#endregion _Find Toolbar_

		#region lvSecureDataRecords contextmenu

		private void mnuContextPrint_Click(object sender, EventArgs e) {
			doPrint();
		}

		private void mnuContextOpen_Click(object sender, EventArgs e) {
			doOpen(false);
		}

		private void mnuContextProperties_Click(object sender, EventArgs e) {
			doProperties();
		}

		private void mnuContextRename_Click(object sender, EventArgs e) {
			doRename();
		}

		#endregion _lvSecureDataRecords contextmenu_

		/// <summary>
		/// Asserts that a record is selected. The print view is requested first, and only then is
		/// the selected row scrolled into view under the window lock.
		/// </summary>
		private void doPrint()
		{
			ListViewItem selectedLvi = null;
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord(out selectedLvi);
			ErrorManager.Assert(secureDataRecord != null, 3485767);
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PRINT, secureDataRecord);
			ensureListViewItemVisibleWithLockWindowUpdate(selectedLvi);
		}

		/// <summary>
		/// Goes straight to the backup view, which clears the list selection instead of using it.
		/// </summary>
		private void doBackup()
		{
			doBackupAndRestore();
		}

		/// <summary>
		/// The Specialized variants take the record directly, without reading or scrolling the list
		/// selection. They suit callers that already hold a record.
		/// </summary>
		private void doPrintSpecialized(SecureDataRecord secureDataRecord)
		{
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PRINT, secureDataRecord);
		}

		/// <summary>
		/// Opens the view panel for the selected record with exactly one parameter. When
		/// doSuppressAutoRequestMasterPassword is true, it passes the flag that suppresses the
		/// automatic master-password request. Otherwise it passes the flag that returns focus to
		/// the list view if that request is cancelled. Unlike doPrint, this method scrolls the row
		/// into view before requesting the view.
		/// </summary>
		private void doOpen(bool doSuppressAutoRequestMasterPassword)
		{
			ListViewItem selectedLvi = null;
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord(out selectedLvi);
			ErrorManager.Assert(secureDataRecord != null, 267284);
			Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(1);
			if (doSuppressAutoRequestMasterPassword) {
				parameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA_ONLY_IF_MASTER_PASSWORD_REQUIRED, true);
			} else {
				parameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__RESTORE_FOCUS_TO_LISTVIEW_UPON_MASTER_PASSWORD_REQUEST_CANCEL, true);
			}
			ensureListViewItemVisibleWithLockWindowUpdate(selectedLvi);
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__VIEW, secureDataRecord, parameters);
		}

		/// <summary>
		/// When the flag is false, the dictionary is passed empty, so no focus-restore parameter is
		/// set, unlike doOpen.
		/// </summary>
		private void doOpenSpecialized(SecureDataRecord secureDataRecord, bool doSuppressAutoRequestMasterPassword) {
			Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(1);
			if (doSuppressAutoRequestMasterPassword) {
				parameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA_ONLY_IF_MASTER_PASSWORD_REQUIRED, true);
			}
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__VIEW, secureDataRecord, parameters);
		}

		/// <summary>
		/// Same order as doPrint: assert a selection, request the properties view, then scroll the
		/// row into view under the window lock.
		/// </summary>
		private void doProperties()
		{
			ListViewItem selectedLvi = null;
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord(out selectedLvi);
			ErrorManager.Assert(secureDataRecord != null, 678349);
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PROPERTIES, secureDataRecord);
			ensureListViewItemVisibleWithLockWindowUpdate(selectedLvi);
		}

		private void doPropertiesSpecialized(SecureDataRecord secureDataRecord)
		{
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PROPERTIES, secureDataRecord);
		}

		#endregion _General Doers_

		#region mainForm menu and toolstrip events

		/// <summary>
		/// Unlike the New, Print, Delete, Rename, Logout and Edit menu handlers, the Open and
		/// Properties menu handlers call straight through without checking m_mainDataAreaDisplayed.
		/// </summary>
		private void mnuFileOpen_Click(object sender, EventArgs e)
		{
			doOpen(false);
		}

		private void mnuFileNew_Click(object sender, EventArgs e) {
			if (m_mainDataAreaDisplayed) {
				doNew();
			}
		}

		private void mnuFilePrint_Click(object sender, EventArgs e) {
			if (m_mainDataAreaDisplayed) {
				doPrint();
			}
		}

		private void mnuFileDelete_Click(object sender, EventArgs e)
		{
			if (m_mainDataAreaDisplayed) {
				doDelete();
			}
		}

		private void mnuFileRename_Click_1(object sender, EventArgs e) {
			if (m_mainDataAreaDisplayed) {
				doRename();
			}
		}

		private void mnuFileProperties_Click(object sender, EventArgs e) {
			doProperties();
		}

		private void mnuFileLogout_Click(object sender, EventArgs e)
		{
			if (m_mainDataAreaDisplayed) {
				doLogout(true);
			}
		}

		private void mnuFileMinimizeToSystemTrayToolStrip_Click(object sender, EventArgs e) {
			handleMinimizeToSystemTray();
		}

		/// <summary>
		/// Acts only when records are displayed or the logon control is present. Otherwise nothing
		/// happens, not even the sound.
		/// </summary>
		internal void handleMinimizeToSystemTray() {
			if (m_mainDataAreaDisplayed || m_logonUserControl != null) {
				SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__MINIMIZETOSYSTEMTRAY);
				doMinimizeToSystemTray();
			}
		}

		internal void doMinimizeToSystemTray() {
			// Saves the window position to the registry only when the form is not already in the
			// tray and has been placed on screen. This keeps a hidden or never-shown form from
			// overwriting the stored position.
			if(!m_isMinimizedToSystemTray && m_hasBeenPositionedOnScreen) {
				RegistryManager.writeRegistryKeyInt("MainFormTop", this.Top);
				RegistryManager.writeRegistryKeyInt("MainFormLeft", this.Left);
			}
			this.Visible = false;
			m_isMinimizedToSystemTray = true;
			GeneralUtilities.AnimateMainFormMinimizeToSystemTray();
		}

		/// <summary>
		/// If the side panel is open, it is asked to close first. When the user declines in the
		/// panel's prompt, logout is abandoned and nothing changes. Otherwise the form is reset for
		/// no user and, if requested while in the tray, brought back.
		/// </summary>
		private void doLogout(bool restoreApplicationIfMinimizedToSystrayTray) {
			if(!isDataPanelCollapsed()) {
				bool canCloseActiveView = m_sidePanelViewManager.requestCloseActiveView();//ESCAPE
				if(!canCloseActiveView) {
					//user was asked a question, and they chose to not close the current sidepanel view
					return;//EXIT
				}
			}
			SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__LOGOUT);
			initializeForNoUser();
			if(restoreApplicationIfMinimizedToSystrayTray && m_isMinimizedToSystemTray) {
				handleRestoreMainConsole(false);
			}
		}

		private void mnuFileExit_Click(object sender, EventArgs e) {
			doExit(true, false);//SKIP_CONFIRM
		}

		/// <summary>
		/// Builds one confirmation message from up to three parts: the base warning, a note that
		/// linked web associations are deleted too, and a note that the master password is needed.
		/// Cancel is the default button, so pressing Enter does not delete.
		/// </summary>
		private void doDelete() {
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord();
			ErrorManager.Assert(secureDataRecord != null, 5273483);
			bool doWarnAssociationsLinked = AssociationsDataInterface.GetAssociationsDataInterface().DoAssociationsExistForSecureDataRecord(secureDataRecord);
			string warnAssociationsLinkedMessage = String.Empty;
			if (doWarnAssociationsLinked) {
				warnAssociationsLinkedMessage = "\n\nAlso, you have created one or more Web Associations for this Secure Data Record. If you click \"Yes\" indicating to delete this Secure Data Record, then these Web Associations will also be deleted.";
			}

			// A missing registry value counts as true, so master-password confirmation is on by
			// default for each user.
			bool doRequestMasterPasswordBeforeAllowingDelete = RegistryManager.readRegistryKeyBoolForActiveUser(
				"RequireMasterPasswordToDeleteRecord", true);
			string requestMasterPasswordBeforeAllowingDeleteMessage = "";
			if(doRequestMasterPasswordBeforeAllowingDelete) {
				requestMasterPasswordBeforeAllowingDeleteMessage = "\n\nYour Master Password will be required to delete this Secure Data Record.";
			}
			DialogResult secureDataRecordDeleteResult = MessageBox.Show(this, "Are you sure you wish to delete the Secure Data Record " + "\"" + secureDataRecord.Name + "\"?\n\nThis operation cannot be undone." + warnAssociationsLinkedMessage + requestMasterPasswordBeforeAllowingDeleteMessage,
				"Confirm Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
			if(secureDataRecordDeleteResult == DialogResult.OK) {
				bool canProceedWithDelete = true;
				// The password is requested only after the user has pressed OK. Without the
				// setting, canProceedWithDelete stays true and the delete goes ahead.
				if(doRequestMasterPasswordBeforeAllowingDelete) {
					canProceedWithDelete = GeneralUtilities.ShowSynchronousMasterPasswordRequestForConfirmMasterPassword(this, "Your Master Password is required in order to delete the Secure Data Record " + "\"" + secureDataRecord.Name + "\".", false);
				}
				if(canProceedWithDelete) {
					// Associations are removed before the record itself. The side panel is then
					// told of the deletion so it can react to the record it shows. The list view
					// row is removed later, when the RECORD_DELETED change reaches
					// handleNewSecureDataRecordChanged.
					AssociationsDataInterface.GetAssociationsDataInterface().DeleteAssociationsRelatedToSecureDataRecord(secureDataRecord);
					m_secureDataRecordsDataInterface.deleteSecureDataRecord(secureDataRecord);//this is async in separate thread, so there's no immed update to m_loadedSecureDataRecords
					m_sidePanelViewManager.handleRecordDeleted(secureDataRecord);
				} else {
					MessageBox.Show(this, "Your Master Password was required to delete this Secure Data Record, but you did not provide it. Therefore, the delete operation was cancelled.\n\n(You can change this preference in Tools | Options.)", "Delete Cancelled", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Asserts that a record is selected and opens the associations form scoped to that record.
		/// </summary>
		private void doEditWebsiteAssociations() {
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord();
			ErrorManager.Assert(secureDataRecord != null, 2575299);
			doOpenManageAssociationsForm(this, secureDataRecord);
		}

		/// <summary>
		/// Raises m_isUpdatingColumnWidthsProgramatically only if it was not already raised, and
		/// lowers it only in that case. A caller that raised the flag itself therefore keeps it
		/// raised after this returns. Widths fall back to 140, 140, 120 and 140 pixels when the
		/// user has no stored value.
		/// </summary>
		private void restoreListviewColumnSizes() {
			bool weLockedLocalRef = false;
			if(!m_isUpdatingColumnWidthsProgramatically) {
				weLockedLocalRef = true;
				m_isUpdatingColumnWidthsProgramatically = true;
			}
			lvSecureDataRecords.Columns[SecureDataRecordsDataInterface.TITLE_COLUMN_RECORD_INDEX].Width = RegistryManager.readRegistryKeyIntForActiveUser("ListViewColumnWidthName", 140);
			lvSecureDataRecords.Columns[SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX].Width = RegistryManager.readRegistryKeyIntForActiveUser("ListViewColumnWidthType", 140);
			lvSecureDataRecords.Columns[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Width = RegistryManager.readRegistryKeyIntForActiveUser("ListViewColumnWidthDateModified", 120);
			lvSecureDataRecords.Columns[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Width = RegistryManager.readRegistryKeyIntForActiveUser("ListViewColumnWidthDescription", 140);
			if(weLockedLocalRef) {
				m_isUpdatingColumnWidthsProgramatically = false;
			}
		}

		private void mnuFileEdit_Click(object sender, EventArgs e) {
			if (m_mainDataAreaDisplayed) {
				doEdit();
			}
		}

		private void doEdit() {
			ListViewItem selectedLvi = null;
			SecureDataRecord secureDataRecord = getSelectedSecureDataRecord(out selectedLvi);
			ErrorManager.Assert(secureDataRecord != null, 6578213);
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__EDIT, secureDataRecord);
			ensureListViewItemVisibleWithLockWindowUpdate(selectedLvi);
		}

		/// <summary>
		/// Scrolls the row into view between lock and unlock calls to avoid flicker. A null item
		/// still locks and unlocks the window.
		/// </summary>
		private static void ensureListViewItemVisibleWithLockWindowUpdate(ListViewItem lvi) {
			GeneralUtilities.DoLockMainFormWindow();
			if (lvi != null) {
				lvi.EnsureVisible();
			}
			GeneralUtilities.DoUnlockMainFormWindow();
		}

		private void doEditSpecialized(SecureDataRecord secureDataRecord){
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__EDIT, secureDataRecord);
		}

		/// <summary>
		/// Overload for callers that need only the record, not its list view item.
		/// </summary>
		private SecureDataRecord getSelectedSecureDataRecord() {
			ListViewItem selectedLvi = null;
			return getSelectedSecureDataRecord(out selectedLvi);
		}

		/// <summary>
		/// Returns the record of the first selected item. When nothing is selected, it returns null
		/// and sets the out item to null; callers that need a record assert it is non-null. Each
		/// item's Tag is expected to hold its SecureDataRecord, as the asserts check before the
		/// cast.
		/// </summary>
		private SecureDataRecord getSelectedSecureDataRecord(out ListViewItem selectedListViewItem)
		{
			selectedListViewItem = null;
			SecureDataRecord rVal = null;
			if (lvSecureDataRecords.SelectedItems.Count > 0)
			{
				ListViewItem lvi = lvSecureDataRecords.SelectedItems[0];
				ErrorManager.Assert(lvi != null, 2572843);
				ErrorManager.Assert(lvi.Tag != null, 272384124);
				ErrorManager.Assert((lvi.Tag is SecureDataRecord), 958936783);
				selectedListViewItem = lvi;
				rVal = (SecureDataRecord)lvi.Tag;
			}
			return rVal;
		}

		private void mnuContextEdit_Click(object sender, EventArgs e) {
			doEdit();
		}

		private void tbEdit_Click(object sender, EventArgs e) {
			doEdit();
		}

		private void tbNew_Click(object sender, EventArgs e) {
			doNew();
		}

		#endregion _mainForm menu and toolstrip events_

		#region mainForm Form Events

		/// <summary>
		/// Shared MouseDown handler for toolbar buttons. It plays the click sound only for left
		/// clicks on enabled buttons, so clicking a disabled button is silent.
		/// </summary>
		private void GenericToolbarButtonMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				ErrorManager.Assert(((sender is ToolStripButton) || (sender is ToolStripSplitButton)), 67458234);
				if (((ToolStripItem)sender).Enabled) {
					handleButtonClickAudio();
				}
			}
		}

		private static void handleButtonClickAudio() {
			SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TOOLBARBUTTONCLICK);
		}

		/// <summary>
		/// Each path that runs while the form is not disposed cancels the close and hands over to
		/// the application's own handling. A user close becomes a forced exit after a fatal error,
		/// an exit through the logon control when one is present, or a minimize to the system tray
		/// when logged in. Any other close reason goes to doExit with m_mainDataAreaDisplayed as
		/// its first argument.
		/// </summary>
		private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
			if (e.CloseReason == CloseReason.UserClosing) {
				// user closing -- example, alt-F4, close button at top right of MainForm, close button in SystemTray context menu
				if (m_isFatalError) {
					//prevent user from doing anything to close application; not possible to save data or shutdown properly
					e.Cancel = true;//.Close(); is ignored because we set e.Cancel == true
					if (!this.IsDisposed) {
						e.Cancel = true; //make sure we don't dispose
						doExit(true, true); //ESCAPE
						return; //EXIT
					}
				} else if (m_logonUserControl != null) {
					//user is on login/welcome screen, let them exit
					if (!this.IsDisposed) {
						e.Cancel = true;//.Close(); is ignored because we set e.Cancel == true
						m_logonUserControl.handleExit();
						return;//EXIT
					}
				} else {
					//user is logged-in, minimize to system tray
					e.Cancel = true;//.Close(); is ignored because we set e.Cancel == true
					handleMinimizeToSystemTray();
					return;//EXIT
				}
			} else {
				// closing is happening programmatically -- example, Windows shutdown, .Close() callers from within application etc.
				if (!this.IsDisposed) {
					e.Cancel = true; //make sure we don't dispose
					doExit(m_mainDataAreaDisplayed, true); //SKIP_CONFIRM
				}
			}
		}

		/// <summary>
		/// Ignored unless records are displayed. Escape is handled in priority order: the side
		/// panel first, then an active search filter, then a visible find toolbar, whose text is
		/// cleared back to the prompt. F3 opens Getting Started when the side panel is collapsed,
		/// or the side-view dropdown otherwise.
		/// </summary>
		private void frmMain_KeyDown(object sender, KeyEventArgs e) {
			if (!m_mainDataAreaDisplayed)
				return;

			if (e.KeyCode == Keys.Escape) {
				e.Handled = true;
				e.SuppressKeyPress = true;
				//handle most important escape (closing sub panel)
				if (!SidePanelViewManager.getSidePanelViewManager().ProcessEscape()) {
					//handle next most important escape (active search filter)
					if (m_isSearchFilterApplied) {
						handleClearSearch();
					} else if (toolStripFind.Visible) {
						//handleCloseFindToolbar is too robust
						m_isUpdatingFindTextProgramatically = true;
						// The flag covers the clear on this line. handleResetSearchTextBox raises
						// and lowers it again around the prompt, and the toolbar itself stays
						// visible.
						txtFindSearchText.Text = String.Empty;
						handleResetSearchTextBox();
						m_isUpdatingFindTextProgramatically = false;
					}
				}
			} else if (e.KeyCode == Keys.F3) {
				if (isDataPanelCollapsed()){
					doGettingStarted();
				} else {
					tbSidePanelView.ShowDropDown();
				}
			} else if (e.KeyCode == Keys.Apps) {
				// The Apps key opens the record menu beside the selected row, 8 pixels right of
				// its position and at half its height. For example, an item at Y 40 whose bounds
				// are 18 high gets the menu at Y 49.
				if(lvSecureDataRecords.Focused && lvSecureDataRecords.SelectedItems.Count > 0) {
					ListViewItem lvi = lvSecureDataRecords.SelectedItems[0];
					ctxmnuSecureDataRecordItemContextMenu.Show(lvSecureDataRecords, lvi.Position.X + 8, lvi.Position.Y + (lvi.Bounds.Bottom - lvi.Bounds.Top)/2);
				}
			} else {
				//do nothing special for most keys
			}
		}

		private void toolStripSideView_Resize(object sender, EventArgs e) {
			manuallyResizeSideViewToolStripButton();
		}

		/// <summary>
		/// Keeps the dropdown button 36 pixels narrower than the toolstrip. For example, a
		/// 300-pixel strip gives a 264-pixel button. It reruns on both strip resize and button
		/// visibility change.
		/// </summary>
		public void manuallyResizeSideViewToolStripButton() {
			tbSidePanelView.Width = toolStripSideView.Width - 36;
		}

		private void tbSidePanelView_VisibleChanged(object sender, EventArgs e) {
			manuallyResizeSideViewToolStripButton();
		}

		private void tbSideViewClose_Click(object sender, EventArgs e) {
			// The result of the close request is not used here. If the user declines to close, the
			// view simply stays open.
			m_sidePanelViewManager.requestCloseActiveView();//ESCAPE
		}
		
		#endregion _frmMain Form Events_

		#region mainForm tbSidePanelViewDropDownMenu events

		/// <summary>
		/// Each side-view dropdown item passes its view kind to handleSideViewDropdownMenuAction,
		/// which decides how to show it.
		/// </summary>
		private void mnuSidePanelView_ViewRecord_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__VIEW);
		}

		/// <summary>
		/// Reselects the panel's active record in the list, then reopens it in the view panel with
		/// the automatic password request suppressed. With a search filter applied, it passes the
		/// active record directly instead of going through doOpen, which reads the list selection
		/// and asserts that one exists.
		/// </summary>
		private void HandleViewRecordMenuAction() {
			selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord);
			handleUpdateGUIForSelectedItem();
			if(m_isSearchFilterApplied){
				doOpenSpecialized(m_sidePanelViewManager.ActiveSecureDataRecord, true);//this will have been set in handleUpdateGUIForSelectedItem() above
			}else {
				doOpen(true);//doSuppressAutoRequestMasterPassword == true
			}
		}

		private void mnuSidePanelView_EditRecord_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__EDIT);
		}

		private void mnuSidePanelView_PrintRecord_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PRINT);
		}

		private void mnuSidePanelView_RecordProperties_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PROPERTIES);
		}

		private void mnuSidePanelView_StrongPasswordGenerator_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR);
		}
		
		#endregion _mainForm tbSidePanelViewDropDownMenu events_

		#region mainForm Tools Menu Events

		private void GenericMouseDownPlaySoundHandler(object sender, MouseEventArgs e) {
			handleButtonClickAudio();
		}

		/// <summary>
		/// Options and Users are shown as modal dialogs and disposed as soon as they close.
		/// </summary>
		private void mnuToolsOptions_Click(object sender, EventArgs e) {
			frmOptions frmOptions = new frmOptions();
			frmOptions.ShowDialog(this);
			frmOptions.Dispose();
		}

		private void mnuSidePanelView_BackupAndRestore_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE);
		}

		private void mnuBackupAndRestore_Click(object sender, EventArgs e) {
			doBackupAndRestore();
		}

		/// <summary>
		/// The tool views (backup and restore, password generator, help, getting started) clear the
		/// list selection and refresh the selection-dependent UI first. They then request their
		/// view with a null record, since they are not tied to a record.
		/// </summary>
		private void doBackupAndRestore() {
			deselectAllItems();
			handleUpdateGUIForSelectedItem();
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE, null);
		}

		private void doPasswordGenerator() {
			deselectAllItems();
			handleUpdateGUIForSelectedItem();
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR, null);
		}

		private void mnuToolsPasswordGenerator_Click(object sender, EventArgs e) {
			doPasswordGenerator();
		}

		private void mnuSidePanelView_Help_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__HELP);
		}

		private void doHelp() {
			deselectAllItems();
			handleUpdateGUIForSelectedItem();
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__HELP, null);
		}

		private void mnuHelpSecureDataOrganizerHelp_Click(object sender, EventArgs e)
		{
			if (m_mainDataAreaDisplayed) {
				doHelp();
			}
		}

		private void mnuHelpAbout_Click(object sender, EventArgs e) {
			doAbout();
		}

		/// <summary>
		/// Shows the About dialog modally over the main form.
		/// </summary>
		internal void doAbout() {
			frmAbout frmAbout = new frmAbout();
			frmAbout.ShowDialog(this);
		}

		private void mnuSidePanelView_GettingStarted_Click(object sender, EventArgs e) {
			handleSideViewDropdownMenuAction(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED);
		}

		private void doGettingStarted() {
			deselectAllItems();
			handleUpdateGUIForSelectedItem();
			m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED, null);
		}

		#endregion _mainForm Tools Menu events_

		#region mainForm SecureDataRecords_ListView Events

		/// <summary>
		/// Handles one data-model change. It locks the main window only when the window is not
		/// already locked, and unlocks only in that case, so a caller higher in the stack that
		/// holds the lock, such as a batch operation, keeps it. After the list is updated, the
		/// status bar is refreshed. An active search is then run again with secret-data searching
		/// unchecked and non-secret searching checked.
		/// </summary>
		private void handleNewSecureDataRecordChanged(object o, SecureDataRecordsDataInterface.DataModelChangedEventArgs dmcea) {
			ErrorManager.Assert(dmcea != null, 69432201);
			bool isAlreadyLocked = false;
			isAlreadyLocked = GeneralUtilities.IsMainFormWindowLockedViaLockWindowUpdate();
			if (!isAlreadyLocked) {
				GeneralUtilities.DoLockMainFormWindow();
			}
			// lock mainformwindow to prevent screen flicker causeReloadSecureDataRecordsFromDatabaseFile -- important to unlock mainformwindow before returning
			// :KLUDGE: checking if MainFormWindow is locked is a kludge -- we need to know if it locked before checking...otherwise we'll unlock an already locked window
			// and we want to selectively lock the window only when we are the caller lower in the stack (such as for batch operations).
			if(dmcea.DataModelUpdateType == SecureDataRecordsDataInterface.DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_ADDED) {
				handleNewSecureDataRecordAdded(dmcea.SecureDataRecord);
			} else if(dmcea.DataModelUpdateType == SecureDataRecordsDataInterface.DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_CHANGED) {
				handleSecureDataRecordUpdated(dmcea.SecureDataRecord);
			} else if(dmcea.DataModelUpdateType == SecureDataRecordsDataInterface.DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_DELETED) {
				handleSecureDataRecordDeleted(dmcea.SecureDataRecord);
			} else if(dmcea.DataModelUpdateType == SecureDataRecordsDataInterface.DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_ADDED) {
				handleNewSecureDataRecordsAddedBatch();
			} else if(dmcea.DataModelUpdateType == SecureDataRecordsDataInterface.DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_CHANGED) {
				handleSecureDataRecordUpdatedBatch();
			} else {
				// An unknown change type only asserts. The status bar, search and unlock steps
				// below still run.
				ErrorManager.AssertFail(473134, "Unhandled DataModelUpdateType: " + dmcea.DataModelUpdateType);
			}

			UpdateStatusBarLabel();
			if(m_isSearchFilterApplied) {
				mnuFindNowSearchSecretData.Checked = false;
				mnuFindNowSearchNonSecretData.Checked = true;
				doFindNow(false);
			} else {
				// Without a search filter, only the add-new link label is updated to match the new
				// row count.
				updateAddNewRecordLinkLabelVisibilityBasedOnListViewItemCount();
			}

			if(!isAlreadyLocked) {
				GeneralUtilities.DoUnlockMainFormWindow();
			}
		}

		/// <summary>
		/// Finds the row whose Tag is the deleted record, comparing references, then plays the
		/// delete sound and removes it. The loop breaks right after the removal, so enumeration
		/// does not continue over the changed collection.
		/// </summary>
		private void handleSecureDataRecordDeleted(SecureDataRecord secureDataRecordThatWasDeleted) {
			ErrorManager.Assert(secureDataRecordThatWasDeleted != null, 222734);
			bool liaRemoved = false;
			foreach (ListViewItem lvi in lvSecureDataRecords.Items) {
				if (lvi.Tag == secureDataRecordThatWasDeleted) {
					SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__DELETE1);
					lvSecureDataRecords.Items.Remove(lvi);
					// A search in effect is run again over its stored items, so the record leaves them too.
					if (m_listViewItemsSearchStorage != null) {
						m_listViewItemsSearchStorage.Remove(lvi);
					}
					liaRemoved = true;
					break;
				}
			}
			// Throws when no row held the record. The selection is cleared only after a successful
			// removal.
			if(!liaRemoved) {
				throw new SecureDataOrganizerException("ERROR: Unable to find updated row.");
			}
			deselectAllItems();
		}

		/// <summary>
		/// With a search filter applied, the filter is cleared and the new record is then found and
		/// selected among the list rows. Otherwise a single row is appended, grouped, scrolled to,
		/// selected and focused.
		/// </summary>
		private void handleNewSecureDataRecordAdded(SecureDataRecord secureDataRecordThatWasAdded)
		{
			ErrorManager.Assert(secureDataRecordThatWasAdded != null, 555823497);
			if(m_isSearchFilterApplied) {
				handleClearSearch(false);
				selectListViewItemBySecureDataRecord(secureDataRecordThatWasAdded);
			} else { 
				ListViewItem newlyAddedItem = populateListViewItemWithSecureDataRecord(secureDataRecordThatWasAdded, lvSecureDataRecords.View);
				lvSecureDataRecords.Items.Add(newlyAddedItem);
				UpdateGroupingForSingleItemIfApplicable(newlyAddedItem);
				newlyAddedItem.EnsureVisible();
				newlyAddedItem.Selected = true;
				newlyAddedItem.Focused = true;
			}
		}

		/// <summary>
		/// Batches reload the whole list, or clear the search filter when one is applied, and then
		/// leave nothing selected.
		/// </summary>
		private void handleNewSecureDataRecordsAddedBatch(){
			if(m_isSearchFilterApplied) {
				handleClearSearch(false);
			}else { 
				refreshListview();
			}
			deselectAllItems();
		}

		/// <summary>
		/// Changed batches take the same full-reload path as added batches.
		/// </summary>
		private void handleSecureDataRecordUpdatedBatch(){
			//this could be optimized to only update jus the sec data records in question, but for now...
			handleNewSecureDataRecordsAddedBatch();
		}
		
		/// <summary>
		/// Assigns a group to the row only while grouping by name or by type is on.
		/// </summary>
		private void UpdateGroupingForSingleItemIfApplicable(ListViewItem lvi) {
			if (m_groupByName || m_groupByType)
			{
				handleAssignGroupByListviewItem(lvi);
			}
		}

		/// <summary>
		/// Refreshes the matching row's text in place, then selects and focuses it. The whole list
		/// is re-sorted because the edit may change the row's position. Sorting runs even when no
		/// row matched, but scrolling and regrouping happen only for a found row.
		/// </summary>
		private void handleSecureDataRecordUpdated(SecureDataRecord secureDataRecordThatWasUpdated)
		{
			ErrorManager.Assert(secureDataRecordThatWasUpdated != null, 78731248);
			ListViewItem liaFound = null;
			foreach (ListViewItem lvi in lvSecureDataRecords.Items) {
				if (lvi.Tag == secureDataRecordThatWasUpdated) {
					populateListViewItemWithSecureDataRecord(lvi,  secureDataRecordThatWasUpdated, lvSecureDataRecords.View);
					lvi.Selected = true;
					lvi.Focused = true;
					liaFound = lvi;
					break;
				}
			}
			lvSecureDataRecords.Sort();
			if (liaFound != null) {
				liaFound.EnsureVisible();
				UpdateGroupingForSingleItemIfApplicable(liaFound);
			}
		}
		
		#endregion _mainForm SecureDataRecords_ListView Events_

		#region mainForm ToolstripButton Events

		private void tbOpen_Click(object sender, EventArgs e)
		{
			doOpen(false);
		}

		private void tbDelete_Click(object sender, EventArgs e)
		{
			doDelete();
		}

		private void tbPrint_Click(object sender, EventArgs e)
		{
			doPrint();
		}

		private void tbProperties_Click(object sender, EventArgs e) {
			doProperties();
		}

		#endregion _mainForm ToolstripButton Events_

		#region mainForm MainListviewCaption Events

		/// <summary>
		/// Fills the caption panel with a vertical gradient between two fixed colors on every
		/// paint, so the fill follows the panel's current size. The brush is created and disposed
		/// on each paint.
		/// </summary>
		private void panelMainListviewCaption_Paint(object sender, PaintEventArgs e) {
			//this panel is custom-drawn so that when window is resized, the panel will automatically resize the gradient fill
			//    by re-drawing the panel.
			lb = new System.Drawing.Drawing2D.LinearGradientBrush(panelMainListviewCaption.ClientRectangle,
				System.Drawing.Color.FromArgb(89, 135, 214), System.Drawing.Color.FromArgb(3, 56, 148),
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			e.Graphics.FillRectangle(lb, panelMainListviewCaption.ClientRectangle);
			lb.Dispose();
		}

		#endregion _mainForm MainListviewCaption Events_

		#region Popup Menu Events

		private static void handleMenuPopupAudio()
		{
			SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__MENUPOPUP);
		}

		private void GenericContextMenuOpenedAudioPopupHandler(object sender, EventArgs e) {
			handleMenuPopupAudio();
		}

		private void mnuContextDelete_Click(object sender, EventArgs e)
		{
			doDelete();
		}

		#endregion _Popup Menu Events_

		#region OtherFunctions

		/// <summary>
		/// Walks the rows in order, clearing selection and focus on each row before the match, then
		/// selects and focuses the match and stops. Rows after the match are not touched. If the
		/// match is already selected, it returns without changing its focus. With no match, every
		/// row ends deselected.
		/// </summary>
		public void selectListViewItemBySecureDataRecord(SecureDataRecord secureDataRecord) {
			ErrorManager.Assert(secureDataRecord != null, 234878452);
			foreach (ListViewItem lvi in lvSecureDataRecords.Items) {
				if (lvi.Tag == secureDataRecord) {
					if (lvi.Selected == true) {
						break;
					}
					lvi.Selected = true;
					lvi.Focused = true;
					break;
				} else {
					if (lvi.Focused) {
						lvi.Focused = false;
					}
					if (lvi.Selected) {
						lvi.Selected = false;
					}
				}
			}
		}

		/// <summary>
		/// Clears the focused item, then each row's selection and focus, then the selected-items
		/// collection, so no row remains selected or focused.
		/// </summary>
		public void deselectAllItems() {
			if(lvSecureDataRecords.FocusedItem != null) {
				lvSecureDataRecords.FocusedItem.Focused = false;
			}

			foreach (ListViewItem lvi in lvSecureDataRecords.Items) {
				lvi.Selected = false;
				lvi.Focused = false;
			}
			lvSecureDataRecords.SelectedItems.Clear();
		}

		#endregion _OtherFunctions_

		#endregion _frmMain Local Functions_

		private void lvSecureDataRecords_KeyDown(object sender, KeyEventArgs e) {
			// Enter opens the selected record. m_isHandlingEnterForOpen stays set while doOpen
			// runs, so a re-entrant Enter handled during the open returns early instead of opening
			// again. The flag is read and written under m_isHandlingEnterForOpen_LockObject.
			if(e.KeyCode == Keys.Return) {
				lock (m_isHandlingEnterForOpen_LockObject) {
					if(m_isHandlingEnterForOpen) {
						return;
					} else {
						m_isHandlingEnterForOpen = true;
					}
				}
				if (lvSecureDataRecords.SelectedItems.Count > 0) {
					doOpen(false);
				}
				lock (m_isHandlingEnterForOpen_LockObject) {
					m_isHandlingEnterForOpen = false;
				}
			} else if (e.KeyCode == Keys.Delete) {
				if (lvSecureDataRecords.SelectedItems.Count > 0) {
					doDelete();
				}
			}
		}

		private void mnuSystrayExit_Click(object sender, EventArgs e) {
			// The tray menu's Exit passes whether records are displayed as the first doExit
			// argument.
			doExit((m_mainDataAreaDisplayed), false);
		}

		private void mnuToolsUsersAndPasswords_Click(object sender, EventArgs e)
		{
			frmUsers frmUsers = new frmUsers();
			frmUsers.ShowDialog(this);
			frmUsers.Dispose();
		}
		#region kludge for splitter bug

		/// <summary>
		/// Records the focused control and locks the main window when the splitter is pressed. The
		/// mouse-up handler restores focus to that control. m_windowIsLockedDueToSplitterMouseDown
		/// marks the lock as taken by the splitter.
		/// </summary>
		private void splitContainer1_MouseDown(object sender, MouseEventArgs e) {
			m_focusedControlPriorToSplitterAction = GeneralUtilities.getFocusedControl(this.Controls);
			GeneralUtilities.DoLockMainFormWindow();
			m_windowIsLockedDueToSplitterMouseDown = true;
		}

		private void splitContainer1_MouseUp(object sender, MouseEventArgs e) {
			// Restores focus once and then clears the reference, so a later mouse-up without a
			// matching mouse-down does nothing.
			if(m_focusedControlPriorToSplitterAction != null) {
				m_focusedControlPriorToSplitterAction.Focus();
				m_focusedControlPriorToSplitterAction = null;
			}
		}

		#endregion _kludge for splitter bug_

		#region Deal with forget password

		private void mnuToolsForgetSavedPassword_Click(object sender, EventArgs e) {
			// Forgets the saved password, giving the menu choice as the reason.
			SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION);
		}

		private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
			// Rechecks each time the Tools menu opens, so the forget item is enabled only while a
			// password is saved.
			mnuToolsForgetSavedPassword.Enabled = SavedPasswordManager.IsPasswordSaved;
		}

		#endregion _Deal with forget password_

		private void mnuOrganizeAssociations_Click(object sender, EventArgs e) {
			doOpenManageAssociationsForm(this, null);
		}

		/// <summary>
		/// Shows a wait cursor while the associations form is built, calling Application.DoEvents
		/// so the cursor change is processed before construction. It then restores the cursor and
		/// shows the form modally over ownerForm. A null record, as passed from the Organize menu,
		/// opens the form without a record scope.
		/// </summary>
		public void doOpenManageAssociationsForm(Form ownerForm, SecureDataRecord secureDataRecord) {
			this.Cursor = Cursors.WaitCursor;
			this.UseWaitCursor = true;
			Application.DoEvents();
			frmAssociations frmAssociations = new frmAssociations(secureDataRecord);
			this.Cursor = Cursors.Default;
			this.UseWaitCursor = false;
			frmAssociations.ShowDialog(ownerForm);
			frmAssociations.Dispose();
		}

		private void WorkerMainGuiThread_HandleBrowserPollerOrPasswordWindowPollerThreadEvent(EventArgs e) {
			// Forwards browser or password-window poller events to AssociationsDataInterface for
			// handling on the GUI thread.
			AssociationsDataInterface.GuiThreadHandleNewBrowserOrPasswordEvent(e);
		}

		public void WorkerMainGuiThread_HandleUpdateMasterPasswordRememberedStatusLabel(bool visible) {
			// Shows or hides the status bar label that indicates the master password is saved.
			statusBarLabelMasterPasswordIsSaved.Visible = visible;
		}
	}
}
