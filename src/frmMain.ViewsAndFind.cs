using System; 
using System.Collections.Generic; // For instances of List<T>

using System.Windows.Forms;
using System.Drawing;


using System.Text;
using System.Threading;

namespace SecureDataOrganizerApp
{
    partial class frmMain :System.Windows.Forms.Form
    {
        #region Main Form Methods

        /// <summary>
        /// Begins the process of exiting the system. This method can not be cancelled.
        /// </summary>
        public void doExit(bool doLogoutUser, bool doSkipErrorHandling)
        {
            // Any exception from the shutdown steps is caught so the finally block still disposes
            // the form and exits; with doSkipErrorHandling true those exceptions are dropped
            // without being reported.
            try
            {
                // Hides the window first so the user does not see the form being reset and torn
                // down during shutdown.
                this.Visible = false;

                // Logout runs before the password and user managers are closed, so the form is
                // reset while a user is still known.
                if (doLogoutUser)
                {
                    // Reset the main form for no user, but do NOT skip the error handling routine (if errors happen).
                    initializeForNoUser();
                }

                // Close Saved Password Manager
                SavedPasswordManager.Close();
                // If we're exiting, we definitely want to clear any cached passwords when exiting.
                SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__EXITED_SDM);
                // Turn off lock notification functions
                SessionManager.UnregisterForLockNotifications();

                // Close User Manager
                UserManager.Close();
                // Always save main form registry items, regardless of whether or not a user is logged in
                SaveCommonRegistrySettings();
            }
            catch (Exception Ex)
            {
                // When errors are not skipped, a failure in any step above stops the steps after
                // it, but the finally block still runs.
                if (!doSkipErrorHandling)
                {
                    // Handle any errors using application error manager
                    ErrorManager.HandleException(Ex);
                }
            }
            finally
            {
                // Disposal and exit have their own try block so an error here is handled the same
                // way as above and does not escape doExit.
                try
                {
                    // The form is disposed before Application.Exit is called; nothing after this
                    // point should touch the form's controls.
                    // Mono does not put the tray icon in components: it is disposed here, while
                    // the window system is still up, not by its finalizer after it is gone.
                    notifyIconSystemTray.Dispose();
                    Dispose(true);
                    Application.Exit();
                }
                catch (Exception Ex)
                {
                    if (!doSkipErrorHandling)
                    {
                        // Handle any errors using application error manager
                        ErrorManager.HandleException(Ex);
                    }
                }
            }
        }

        /// <summary>
        /// To be called after a user logs in, this function will restore the toolbar and status bar to the visibility and state
        /// the user last left it in.
        /// </summary>
        public void RestoreToolbarAndStatusBarSettingsForActiveUser()
        {
            // THIS FUNCTION READS THE SETTINGS EACH TIME!!!
            setToolbarVisibility(RegistryManager.readRegistryKeyBoolForActiveUser("ShowMainToolbar", true));
            // The defaults used when no value is stored are main toolbar and status bar shown,
            // find toolbar hidden.
            setStatusBarVisibility(RegistryManager.readRegistryKeyBoolForActiveUser("ShowStatusBar", true));
            // Showing the find toolbar through this setter also resets the search box and clears
            // any active search filter.
            setFindToolbarVisibility(RegistryManager.readRegistryKeyBoolForActiveUser("ShowFindToolbar", false));
        }

        /// <summary>
        /// Called when the user logs out. Saves user-level settings.
        /// </summary>
        private void SaveUserRegistrySettingsForActiveUser()
        {
            //////////////////////////////
            // Main Console Window Settings
            //////////////////////////////
            // Save user's toolbar and statusbar preferences
            RegistryManager.writeRegistryKeyBoolForActiveUser("ShowMainToolbar", mnuViewToolbar.Checked);
            // These keys must match the names read in
            // RestoreToolbarAndStatusBarSettingsForActiveUser, or the saved state will never be
            // restored.
            RegistryManager.writeRegistryKeyBoolForActiveUser("ShowStatusBar", mnuViewStatusBar.Checked);
            RegistryManager.writeRegistryKeyBoolForActiveUser("ShowFindToolbar", mnuToolsFind.Checked);
            // The tray state is saved for each user, while the position keys below are shared by
            // all users.
            RegistryManager.writeRegistryKeyBoolForActiveUser("IsMinimizedToSystemTray", m_isMinimizedToSystemTray);
        }

        /// <summary>
        /// Saves the common registry settings that are available all the time, even if no user is logged in.
        /// </summary>
        private void SaveCommonRegistrySettings()
        {
            //////////////////////////////
            // Main Console Window Settings
            //////////////////////////////
            // Save positioning, size and view info about window
            RegistryManager.writeRegistryKeyInt("MainFormHeight", this.Height);
            // Height and width are always written, even while the window is hidden in the tray or
            // has not been placed yet.
            RegistryManager.writeRegistryKeyInt("MainFormWidth", this.Width);

            // Top and left are skipped while in the tray, and also before the window has ever been
            // positioned, so a stored position is not overwritten with unplaced coordinates.
            if (!m_isMinimizedToSystemTray && m_hasBeenPositionedOnScreen)
            {
                // Only save the top and left if the window is not being closed to the system tray and we at least positioned the
                // window one or more times.
                RegistryManager.writeRegistryKeyInt("MainFormTop", this.Top);
                RegistryManager.writeRegistryKeyInt("MainFormLeft", this.Left);
            }
            // Unlike the size and position, the maximized state is stored for the active user.
            RegistryManager.writeRegistryKeyBoolForActiveUser("MainFormIsMaximized", (this.WindowState == FormWindowState.Maximized));
        }

        #endregion

        #region Event handlers
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            // After a fatal error the tray icon can no longer bring the window back.
            if (m_isFatalError)
            {
                // We intuitively make it so they cannot restore the window after a fatal error occurs -- they would
                // have the potential to do something, but we do not want to allow it.
                return;
            }

            // The cursor position is passed so the restore animation can start from the point
            // where the tray icon was double-clicked.
            handleRestoreMainConsole(false, false, Cursor.Position);
        }

        /// <summary>
        /// Restores the main program console to the uesr. This will also position and size the window based on saved settings.
        /// If we were minimized to the system tray, conversely, this will also re-show the window properly.
        /// </summary>
        /// <param name="muteWelcomeSound">If true, will not play our welcome (logon) sound. Used in a few cases.</param>
        public void handleRestoreMainConsole(bool muteWelcomeSound)
        {
            // Add version with commonly-used defaults that were not customized
            handleRestoreMainConsole(muteWelcomeSound, false, Point.Empty);
        }

        /// <summary>
        /// Restores the main program console to the uesr. This will also position and size the window based on saved settings.
        /// If we were minimized to the system tray, conversely, this will also re-show the window properly.
        /// </summary>
        /// <param name="muteWelcomeSound">If true, will not play our welcome (logon) sound. Used in a few cases.</param>
        /// <param name="showAsModalDialog">If true, will show the main window as modal.</param>
        public void handleRestoreMainConsole(bool muteWelcomeSound, bool showAsModalDialog, Point mousePositionFromDoubleClick)
        {
            // The welcome sound plays on every path, whether the window is shown modal or
            // modeless.
            if (!muteWelcomeSound)
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__WELCOME);
            }

            if (showAsModalDialog)
            {
                ////////////////////////////////////////////////
                // Restore from Minimized to System Tray Menu State
                ////////////////////////////////////////////////
                m_isMinimizedToSystemTray = false;

                // So, as it so happens, the window cannot be activated (or focused) if it is locked from updating. Therefore, we
                // need to make sure it is unlocked before making modal. Logically, it should be okay to unlock, And then show modal,
                // since the ShowDialog call blocks the UI thread anyway for however long it is shown.
                if (GeneralUtilities.IsMainFormWindowLockedViaLockWindowUpdate())
                {
                    // The window cannot be activated while its updates are locked, so the lock is
                    // released before ShowDialog.
                    GeneralUtilities.DoUnlockMainFormWindow();
                }

                // ShowDialog cannot be called on a form that is already visible, so the form is
                // hidden first.
                if (this.Visible)
                {
                    // The main form is MODELESS, so we need to hide it before we can show it modal.
                    this.Visible = false;
                }

                // This call blocks until the modal dialog closes.
                ShowDialog();
            }
            else
            {
                ////////////////////////////////////////////////
                // Restore from Minimized to System Tray Menu State
                ////////////////////////////////////////////////
                m_isMinimizedToSystemTray = false;

                if (!this.Visible)
                {
                    // The saved position is applied only while the form is hidden, so restoring a
                    // visible window does not move it.
                    positionFormFromRegistry(false);
                }

                if (!this.Visible)
                {
                    // This check repeats the one above because the form is still hidden here; the
                    // animation runs before the form is made visible.
                    GeneralUtilities.AnimateMainFormRestoreFromSystemTray(mousePositionFromDoubleClick);
                }

                this.Visible = true;

                if (this.WindowState == FormWindowState.Minimized)
                {
                    // A window that is visible but minimized is brought back to its normal size.
                    this.WindowState = FormWindowState.Normal;
                }

                // Brings the window to the front, because setting Visible alone may leave it
                // behind other windows.
                NativeMethods.SetForegroundWindow(this.Handle);
            }
        }
        #endregion

        #region Main Toolbar Buttons

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            doNew();
        }

        private void doNew()
        {
            // If we are calling form the getting started page, we want to return to the getting started page afterwards if we
            // cancel. Otherwise, return to the normal view.
            if (SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelViewType == SidePanelViewManager.SIDE_PANEL_VIEWS.spv__GETTING_STARTED)
            {
                // Passing true makes a cancelled new record return to the getting-started view.
                doNew(true);
            }
            else
            {
                doNew(false);
            }
        }

        private void doNew(bool wasCalledFormGettingStarted)
        {
            // Stays disabled while the add-new view is open; this method does not enable it again.
            llAddNewRecord.Enabled = false; // disable the link to create a new record
            deselectAllItems();
            // The selection is cleared and the GUI refreshed before the view changes, so
            // record-specific commands are off while adding.
            handleUpdateGUIForSelectedItem();

            Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> requestParameters =
                new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(1);

            // if we are calling from getting started, specify what side panel view we want to be returned to if we cancel.
            if (wasCalledFormGettingStarted)
            {
                // With no entry in the dictionary, the add-new view uses its normal cancel
                // behaviour.
                requestParameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__RETURN_TO_GETTING_STARTED_IF_NEW_RECORD_WAS_CANCELLED, true);
            }

            // The add-new view is requested with no record.
            m_sidePanelViewManager.requestView(SidePanelViewManager.SIDE_PANEL_VIEWS.spv__ADDNEW, null, requestParameters);
        }
        #endregion

        #region View Menu Options

        private void mnuViewToolbar_Click(object sender, EventArgs e)
        {
            // The new state comes from the control's actual visibility, not from the menu check
            // mark.
            setToolbarVisibility(!this.toolStripMain.Visible);
        }

        private void setToolbarVisibility(bool isVisible)
        {
            toolStripMain.Visible = isVisible;
            // Mono keeps the row of a hidden toolbar in its toolbar panel and does not lay the panel
            // out again when a toolbar is shown. Added again, the hidden toolbar takes the last row,
            // where it takes no room; the shown toolbar is put back above the find toolbar.
            Control toolStripMainPanel = toolStripMain.Parent;
            toolStripMain.Parent = null;
            toolStripMain.Parent = toolStripMainPanel;
            if (isVisible)
            {
                toolStripFind.Parent = null;
                toolStripFind.Parent = toolStripMainPanel;
            }
            toolStripMainPanel.PerformLayout();
            // The menu check mark is kept the same as the visibility, because saved settings are
            // written from the check mark.
            mnuViewToolbar.Checked = isVisible;
        }

        private void setStatusBarVisibility(bool isVisible)
        {
            statusStripMain.Visible = isVisible;
            mnuViewStatusBar.Checked = isVisible;
        }

        private void setFindToolbarVisibility(bool isVisible)
        {
            ////////////////////////////////////
            // Get the focus back while its still visible, then clean up the selection
            ////////////////////////////////////
            bool doSaveFocusState = false;
            // Checked before anything is hidden, because the text box can no longer report focus
            // after its toolbar is hidden.
            if (!isVisible && txtFindSearchText.Focused)
            {
                doSaveFocusState = true;
            }

            // An existing lock is left alone and not released here; only a lock taken in this
            // method is released at the end.
            bool isAlreadyLocked = GeneralUtilities.IsMainFormWindowLockedViaLockWindowUpdate();
            if (!isAlreadyLocked)
            {
                GeneralUtilities.DoLockMainFormWindow();
            }
            
            // We do this manually because the clicked event (which usually does this) doesn't fire programatically
            handleResetSearchTextBox();
            
            // The text box is reset before the toolbar visibility changes, because the click event
            // that normally resets it does not fire for programmatic changes.
            toolStripFind.Visible = isVisible;
            // Mono keeps the row of a hidden toolbar in its toolbar panel, so a toolbar below
            // it is pushed out of sight; added again, the hidden toolbar takes no room. Mono also
            // first lays the panel out in tab order, which puts the find toolbar in the first row,
            // where it is not drawn; added again when shown, it takes the row below the main toolbar.
            Control toolStripFindPanel = toolStripFind.Parent;
            toolStripFind.Parent = null;
            toolStripFind.Parent = toolStripFindPanel;

            // Reset find now mode checkbox
            mnuFindNowSearchSecretData.Checked = false;

            // The toolbar button and the Tools menu item are both kept in step with the find
            // toolbar.
            tbFind.Checked = isVisible;
            mnuToolsFind.Checked = isVisible;

            ////////////////////////////////////
            // Set the proper cursor, and highlight the text
            ////////////////////////////////////
            if (toolStripFind.Visible && txtFindSearchText.Visible)
            {
                // Gray text means the box still shows its placeholder, so the box is emptied and
                // prepared for typing.
                txtFindSearchText.Focus();
                if (txtFindSearchText.ForeColor == Color.Gray)
                {
                    handlePrepareSearchBoxForEntry();
                }
            }

            ////////////////////////////////////
            // If we closed the toolbar, clear the search mode
            ////////////////////////////////////
            
            if (m_isSearchFilterApplied)
            {
                // Opening or closing the find toolbar always drops any active search filter.
                handleClearSearch(false);
            }

            // Find Now starts disabled each time the find toolbar is toggled.
            this.tbNewFindNow.Enabled = false;

            if (doSaveFocusState)
            {
                // Focus moves to the record list only if the hidden search box had focus.
                this.lvSecureDataRecords.Focus();
            }

            // Only releases the lock this method took, so a caller's lock is kept.
            if (!isAlreadyLocked)
            {
                GeneralUtilities.DoUnlockMainFormWindow();
            }


            if (isVisible)
            {
                // The first-run flag is cleared before the tooltip is shown, so the tip appears
                // only once for each user.
                if (FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__FIND))
                {
                    FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__FIND);
                    // The tooltip points 100 pixels into the find toolbar at half its height and
                    // stays up for 30000 milliseconds (30 seconds).
                    TooltipManager.ShowTooltip(this.ttBubbleTooltipProvider, ToolTipIcon.Info, "How to Use Find",
                        "Welcome to the Find feature!\n\nType the text that you want to search for,\n" +
                        "and then click the \"Find Now\" button on the right.\n\n" +
                        "The name, description, and record type of each\n" +
                        "Secure Data Record will be searched.\n\n" +
                        "When done, click \"Clear Search\" or push ESC to\n" +
                        "return to the normal view.",
                        this.toolStripFind, 
                        100, this.toolStripFind.Height / 2,
                        30000);
                }
            }
        }

        private void mnuViewStatusBar_Click(object sender, EventArgs e)
        {
            setStatusBarVisibility(!this.statusStripMain.Visible);
        }
        #endregion

        #region Other Controls and Event Handlers

        private void handleEnableItemsForSeletedSecureDataRecordItem(bool doEnable)
        {
            // Toolbar buttons and File menu items that need a selected record are all switched
            // together.
            tbOpen.Enabled = doEnable;
            tbPrint.Enabled = doEnable;
            tbEdit.Enabled = doEnable;
            tbProperties.Enabled = doEnable;

            // Rename and Delete have only menu items here, with no matching toolbar buttons.
            mnuFileOpen.Enabled = doEnable;
            mnuFilePrint.Enabled = doEnable;
            mnuFileEditWebsiteAssociations.Enabled = doEnable;
            mnuFileRename.Enabled = doEnable;
            mnuFileDelete.Enabled = doEnable;
            mnuFileProperties.Enabled = doEnable;
            mnuFileEdit.Enabled = doEnable;

            // These are only here so that we can toggle the item context's Open menu item's visibility
            // so that we can toggle between showing 'New...' and 'Open' when right clicking
            mnuFileOpen.Visible = doEnable;

            // Hide this divider in that situation too
            mnuDividerBetweenOpenAndNew.Visible = doEnable;
        }

        private void mnuFileRename_Click(object sender, EventArgs e)
        {
            // doRename assumes at least one record is selected.
            doRename();
        }

        private void doRename()
        {
            // LabelEdit is on only while a rename is in progress and is turned off again in
            // AfterLabelEdit.
            this.lvSecureDataRecords.LabelEdit = true; // turn labeledit on temporarily
            // SelectedItems[0] throws if nothing is selected; the Rename menu item is enabled only
            // along with the other selection commands.
            this.lvSecureDataRecords.SelectedItems[0].BeginEdit();
        }

        private void lvSecureDataRecords_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // Disable label edit again until the next time we call it, so that reordering doesn't start label editing if we have an item
            // already selected.
            lvSecureDataRecords.LabelEdit = false;

            // the __real__ name change will only happen when we call updateSecureDataRecord() below

            // Always cancel the rename - if we don't cancel the edit,
            // then this notification will be called twice, which will
            // result in the command being put onto the undo/redo stack
            // twice, which is bad. Don't set the name here -- instead,
            // change it at the database level, THEN refresh the screen.
            // This keeps everythhing consistent, since it's easy to make
            // foolish mistakes when using this method incorrectly.
            e.CancelEdit = true;

            // A null label means the user cancelled the edit, and the record keeps its name.
            if (e.Label == null)
            {
                return;
            }

            // The edit is cancelled above, so the new name reaches the list only through the
            // update and refresh below.
            SecureDataRecord selectedSecureDataRecord = getSelectedSecureDataRecord();
            // A rename is expected to happen only with a record selected.
            ErrorManager.Assert(selectedSecureDataRecord != null, 9853891);

            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__RECORD_RENAMED);

            // Rename the record
            selectedSecureDataRecord.Name = e.Label;
            // When we rename a record, we need to make sure the search index value is always updated.
            selectedSecureDataRecord.UpdateSearchIndexValue();
            // The search index is updated before the record is saved, so a find by name matches
            // the new name.
            m_secureDataRecordsDataInterface.updateSecureDataRecord(selectedSecureDataRecord, true);
            // The side panel is told about the new name after the record has been saved.
            m_sidePanelViewManager.handleRecordRenamed(selectedSecureDataRecord);
        }
        #endregion

        #region Context Menu Handlers
        private void lvSecureDataRecords_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The context menu depends on the current selection, not on the item under the cursor.
            if (e.Button == MouseButtons.Right)
            {
                // Determine if the user right clicked on an item, and thus 
                // whether or not to bring up the item context menu
                if (lvSecureDataRecords.SelectedItems.Count > 0)
                {
                    // User did interact with an item
                    // Bring up the context menu for item relevant menu options
                    this.ctxmnuSecureDataRecordItemContextMenu.Show(lvSecureDataRecords, e.X, e.Y);
                }
                else
                {
                    // User did not interact with an item
                    // Bring up the context menu for only relevant no item options
                    // Could be a different menu from item context menu, or could be same
                    this.ctxmnuNoSecureDataRecordSelectedMenu.Show(lvSecureDataRecords, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// No action is taken for this handler.
        /// </summary>
        private void mnuContextRefresh_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same path as the toolbar New button, including the return to getting started when
        /// cancelled.
        /// </summary>
        private void mnuContextNew_Click(object sender, EventArgs e)
        {
            doNew();
        }

        /// <summary>
        /// No action is taken for this handler.
        /// </summary>
        private void mnuViewRefresh_Click_1(object sender, EventArgs e)
        {
        }

        private void lvSecureDataRecords_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Keeps command enablement in step with the selection.
            handleUpdateGUIForSelectedItem();
        }
        private void lvSecureDataRecords_DoubleClick_1(object sender, EventArgs e)
        {
            // Double-clicking empty space opens the add-new view only when the list has no items
            // at all.
            if (lvSecureDataRecords.SelectedItems.Count > 0)
            {
                doOpen(false);
            }
            else
            {
                // When items exist but none is selected, a double-click does nothing.
                if (lvSecureDataRecords.Items.Count == 0)
                {
                    // if we don't have anything in the list view, open the add new dialog.
                    doNew();
                }
            }
        }

        /// <summary>
        /// An external method to open the selected item.
        /// </summary>
        public void openSelectedItem()
        {
            // Does nothing when no item is selected.
            if (lvSecureDataRecords.SelectedItems.Count > 0)
            {
                doOpen(false);
            }
        }

        private void mnuViewTiles_Click(object sender, EventArgs e)
        {
            doViewTiles();
        }

        private void mnuViewIcons_Click(object sender, EventArgs e)
        {
            doViewIcons();
        }

        private void mnuViewList_Click(object sender, EventArgs e)
        {
            doViewList();
        }

        private void mnuViewDetails_Click(object sender, EventArgs e)
        {
            doViewDetails();
        }

        private void mnuViewSmallIcons_Click(object sender, EventArgs e)
        {
            doViewSmallIcons();
        }

        /// <summary>
        /// Undoes the changes doViewTiles makes to subitems; it depends on the subitem Tags that
        /// doViewTiles filled in.
        /// </summary>
        private void handleTransitionFromTileViewIfApplicable()
        {
            ////////////////////////////////////
            // Clear foreground items if we're transitioning from tile view
            ////////////////////////////////////
            if (m_lastListViewViewWasTiles)
            {
                // Every item is assumed to have at least four subitems and a string Tag on
                // subitems 2 and 3.
                foreach (ListViewItem currentListItem in lvSecureDataRecords.Items)
                {
                    // Set subitem text color
                    currentListItem.SubItems[SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX].ForeColor = SystemColors.WindowText;
                    // Copy stored text back into subitems
                    currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text = (string)currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Tag;
                    // Before doViewTiles has run, each Tag is null and the subitem text becomes
                    // empty.
                    currentListItem.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Text = (string)currentListItem.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Tag;
                }
            }
        }

        /// <summary>
        /// Redraws the sort arrow and the highlighted column from the stored sort column and order.
        /// </summary>
        private void setActiveColumnAndListviewHeaderIconBasedOnStoredSortInfo()
        {
            ////////////////////////////////////
            // Refresh column icons
            ////////////////////////////////////
            GeneralUtilities.SetListViewHeaderSortIcon(lvSecureDataRecords, m_activeSortColumnIndex, (m_activeSortOrder == System.Windows.Forms.SortOrder.Ascending));
            // Also refresh selected column state
            GeneralUtilities.SetListviewSelectedColumn(lvSecureDataRecords.Handle, this.m_activeSortColumnIndex);
        }

        /// <summary>
        /// Called after each view or grouping change, with m_previousListViewView already set to the view in effect.
        /// </summary>
        private void updateListViewRegistryItems()
        {
            // Store listview mode in registry
            RegistryManager.writeRegistryKeyIntForActiveUser("ListViewViewMode", (int)m_previousListViewView);
            // The group-by mode saved here is the one in effect at the time of the call.
            RegistryManager.writeRegistryKeyIntForActiveUser("ListViewGroupByMode", (int)m_activeGroupByType);
        }

        private void doViewTiles()
        {
            // Temporarily disable updates while we make changes to the list, so that it appears smoother.
            // Plus, making formatting changes in tile view that will be undone otherwise (we set them later)
            // looks strange happening in the UI, so we wait and the user doesn't see this crazy stuff.

            // Placed in this position so that the sound plays onto successful release of the mouse button when double-clicking, not
            // beforehand. Technically, it could be before, but it looks better with the sound after the mouse up.
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGELISTVIEWVIEW);

            // The window and the list are both locked, so the subitem changes are not drawn one by
            // one.
            GeneralUtilities.DoLockMainFormWindow();
            // Layout, update and window locks are released in the reverse order they were taken.
            lvSecureDataRecords.SuspendLayout();
            lvSecureDataRecords.BeginUpdate();

            ////////////////////////////////////
            // Setup foreground item defaults
            ////////////////////////////////////
            foreach (ListViewItem currentListItem in this.lvSecureDataRecords.Items)
            {
                // Gray out the type item
                currentListItem.SubItems[SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX].ForeColor = Color.Gray;

                // An item filled in while the list was in tile view has its texts in the tags
                // already, and an empty date text.
                if (currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text.Length == 0)
                {
                    continue;
                }

                // Store the existing values in tags
                currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Tag = currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text;
                // Columns 2 and 3 are saved in the Tags so
                // handleTransitionFromTileViewIfApplicable can put them back when leaving tile
                // view.
                currentListItem.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Tag = currentListItem.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Text;

                // Clear the contents
                currentListItem.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text = string.Empty;
                // The texts are cleared so tile view shows only the name and the grayed type.
                currentListItem.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Text = string.Empty;
            }


            // The View menu and the context menu each keep their own check marks, so both sets are
            // updated.
            lvSecureDataRecords.View = View.Tile;
            mnuViewTiles.Checked = true;
            mnuViewSmallIcons.Checked = false;
            mnuViewList.Checked = false;
            mnuViewDetails.Checked = false;
            mnuViewIcons.Checked = false;

            mnuContextViewTiles.Checked = true;
            mnuContextViewSmallIcons.Checked = false;
            mnuContextViewList.Checked = false;
            mnuContextViewDetails.Checked = false;
            mnuContextViewIcons.Checked = false;

            // If any step above throws, the window and list stay locked, because no try/finally
            // surrounds them.
            lvSecureDataRecords.EndUpdate(); // restore paint updates
            lvSecureDataRecords.ResumeLayout();
            GeneralUtilities.DoUnlockMainFormWindow();

            // Running this method twice keeps the stored texts: items already cleared are skipped above.
            m_previousListViewView = lvSecureDataRecords.View;
            m_lastListViewViewWasTiles = true;

            // The view mode is saved as soon as it changes.
            updateListViewRegistryItems();
        }

        /// <summary>
        /// Unlike tile view, this switch does not lock the window.
        /// </summary>
        private void doViewIcons()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGELISTVIEWVIEW);
            // Must run before View changes, while m_lastListViewViewWasTiles still describes the
            // old view.
            handleTransitionFromTileViewIfApplicable();

            // Same menu-sync pattern as the other view methods.
            lvSecureDataRecords.View = View.LargeIcon;
            mnuViewTiles.Checked = false;
            mnuViewSmallIcons.Checked = false;
            mnuViewList.Checked = false;
            mnuViewDetails.Checked = false;
            mnuViewIcons.Checked = true;

            mnuContextViewTiles.Checked = false;
            mnuContextViewSmallIcons.Checked = false;
            mnuContextViewList.Checked = false;
            mnuContextViewDetails.Checked = false;
            mnuContextViewIcons.Checked = true;

            // The tile flag is cleared only after the subitems have been restored.
            m_lastListViewViewWasTiles = false;

            // Store listview mode in the registry
            m_previousListViewView = lvSecureDataRecords.View;
            // The view is saved per user.
            updateListViewRegistryItems();
        }

        /// <summary>
        /// Switches the list to list view with the same steps as the other non-tile views.
        /// </summary>
        private void doViewList()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGELISTVIEWVIEW);
            // Restores the subitem text hidden by tile view, if the list was in tile view.
            handleTransitionFromTileViewIfApplicable();

            lvSecureDataRecords.View = View.List;
            mnuViewTiles.Checked = false;
            mnuViewSmallIcons.Checked = false;
            mnuViewList.Checked = true;
            mnuViewDetails.Checked = false;
            mnuViewIcons.Checked = false;

            mnuContextViewTiles.Checked = false;
            mnuContextViewSmallIcons.Checked = false;
            mnuContextViewList.Checked = true;
            mnuContextViewDetails.Checked = false;
            mnuContextViewIcons.Checked = false;

            // Cleared after the restore so the subitems are not restored again.
            m_lastListViewViewWasTiles = false;

            // Store listview mode in the registry
            m_previousListViewView = lvSecureDataRecords.View;
            updateListViewRegistryItems();
        }

        /// <summary>
        /// Switches the list to details view with the same steps as the other non-tile views.
        /// </summary>
        private void doViewDetails()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGELISTVIEWVIEW);
            // Restores the subitem columns that details view displays.
            handleTransitionFromTileViewIfApplicable();

            lvSecureDataRecords.View = View.Details;

            mnuViewTiles.Checked = false;
            mnuViewSmallIcons.Checked = false;
            mnuViewList.Checked = false;
            mnuViewDetails.Checked = true;
            mnuViewIcons.Checked = false;

            mnuContextViewTiles.Checked = false;
            mnuContextViewSmallIcons.Checked = false;
            mnuContextViewList.Checked = false;
            mnuContextViewDetails.Checked = true;
            mnuContextViewIcons.Checked = false;

            // Marks that the list is no longer in tile view.
            m_lastListViewViewWasTiles = false;

            // Store listview mode in the registry
            m_previousListViewView = lvSecureDataRecords.View;
            updateListViewRegistryItems();
        }

        /// <summary>
        /// Switches the list to small icon view.
        /// </summary>
        private void doViewSmallIcons()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGELISTVIEWVIEW);
            // Restores the subitem text hidden by tile view, if the list was in tile view.
            handleTransitionFromTileViewIfApplicable();

            lvSecureDataRecords.View = View.SmallIcon;
            mnuViewTiles.Checked = false;
            mnuViewSmallIcons.Checked = true;
            mnuViewList.Checked = false;
            mnuViewDetails.Checked = false;
            mnuViewIcons.Checked = false;

            mnuContextViewTiles.Checked = false;
            mnuContextViewSmallIcons.Checked = true;
            mnuContextViewList.Checked = false;
            mnuContextViewDetails.Checked = false;
            mnuContextViewIcons.Checked = false;

            // The view is recorded before the registry write that reads it.
            m_previousListViewView = lvSecureDataRecords.View;
            m_lastListViewViewWasTiles = false;

            // Store listview mode in the registry
            updateListViewRegistryItems();
        }
        #endregion

        /// <summary>
        /// The menu and context menu handlers below all share the three grouping methods.
        /// </summary>
        private void mnuViewDoNotGroup_Click_1(object sender, EventArgs e)
        {
            doGroupingDoNotGroup();
        }

        private void mnuViewGroupByName_Click_1(object sender, EventArgs e)
        {
            doGroupingGroupByName();
        }

        private void mnuViewGroupByType_Click_1(object sender, EventArgs e)
        {
            doGroupingGroupByType();
        }

        #region Listview Context Menu Handlers
        private void mnuContextGroupingGroupByName_Click(object sender, EventArgs e)
        {
            doGroupingGroupByName();
        }

        private void mnuContextGroupingGroupByType_Click(object sender, EventArgs e)
        {
            doGroupingGroupByType();
        }

        private void mnuContextGroupingDoNotGroup_Click(object sender, EventArgs e)
        {
            doGroupingDoNotGroup();
        }

        /// <summary>
        /// Each grouping method sets the flags before updateListviewGrouping and sets
        /// m_activeGroupByType after it.
        /// </summary>
        private void doGroupingDoNotGroup()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__LISTVIEW_CHANGE_GROUPING);

            m_groupByName = false;
            m_groupByType = false;

            mnuViewDoNotGroup.Checked = true;
            mnuViewGroupByName.Checked = false;
            mnuViewGroupByType.Checked = false;

            mnuContextGroupingDoNotGroup.Checked = true;
            mnuContextGroupingGroupByName.Checked = false;
            mnuContextGroupingGroupByType.Checked = false;

            // Reads m_groupByName and m_groupByType, which are set above.
            updateListviewGrouping(true);

            m_activeGroupByType = GROUP_BY_TYPES.gbt__DO_NOT_GROUP;
            updateListViewRegistryItems();

            // Without grouping, the stored sort column arrow is shown again.
            setActiveColumnAndListviewHeaderIconBasedOnStoredSortInfo();
        }

        /// <summary>
        /// Groups the records by type and removes the sort arrow from the column headers.
        /// </summary>
        private void doGroupingGroupByType()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__LISTVIEW_CHANGE_GROUPING);
            m_groupByName = false;
            m_groupByType = true;

            mnuViewDoNotGroup.Checked = false;
            mnuViewGroupByName.Checked = false;
            mnuViewGroupByType.Checked = true;

            mnuContextGroupingDoNotGroup.Checked = false;
            mnuContextGroupingGroupByName.Checked = false;
            mnuContextGroupingGroupByType.Checked = true;

            // Reads the grouping flags set above.
            updateListviewGrouping(true);

            m_activeGroupByType = GROUP_BY_TYPES.gbt__GROUP_BY_TYPE;
            updateListViewRegistryItems();

            // While grouped, no column header shows a sort icon.
            GeneralUtilities.ClearAllListViewHeaderIcons(lvSecureDataRecords);
        }

        /// <summary>
        /// Groups the records by name and removes the sort arrow from the column headers.
        /// </summary>
        private void doGroupingGroupByName()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__LISTVIEW_CHANGE_GROUPING);
            m_groupByName = true;
            m_groupByType = false;

            mnuViewDoNotGroup.Checked = false;
            mnuViewGroupByName.Checked = true;
            mnuViewGroupByType.Checked = false;

            mnuContextGroupingDoNotGroup.Checked = false;
            mnuContextGroupingGroupByName.Checked = true;
            mnuContextGroupingGroupByType.Checked = false;

            // Reads the grouping flags set above.
            updateListviewGrouping(true);

            m_activeGroupByType = GROUP_BY_TYPES.gbt__GROUP_BY_NAME;
            updateListViewRegistryItems();

            // Same rule as grouping by type: no sort icon is shown while grouped.
            GeneralUtilities.ClearAllListViewHeaderIcons(lvSecureDataRecords);
        }
        #endregion

        /// <summary>
        /// View and grouping options are disabled while a search filter replaces the normal list.
        /// </summary>
        private void setGroupingAndViewEnablement(bool doEnable)
        {
            mnuViewGroupByName.Enabled = doEnable;
            mnuViewGroupByType.Enabled = doEnable;
            mnuViewDoNotGroup.Enabled = doEnable;

            mnuViewDetails.Enabled = doEnable;
            mnuViewSmallIcons.Enabled = doEnable;
            mnuViewIcons.Enabled = doEnable;
            mnuViewTiles.Enabled = doEnable;
            mnuViewList.Enabled = doEnable;

            // Also covers the View and Grouping submenus of the no-selection context menu.
            mnuNoItemSelectedViewContainer.Enabled = doEnable;
            mnuNoItemSelectedGroupingContainer.Enabled = doEnable;
        }

        /// <summary>
        /// Handles 'Find Now'
        /// </summary>
        private void tbNewFindNow_Click(object sender, EventArgs e)
        {
            // Find Now from the button locks the window while it searches.
            doFindNow();
        }

        /// <summary>
        /// Handles 'Find Now'
        /// </summary>
        private void doFindNow()
        {
            // Default form: lock the window during the search.
            doFindNow(true);
        }

        /// <summary>
        /// Handles 'Find Now'
        /// </summary>
        private void doFindNow(bool doLockWindow)
        {
            // Search locations come from the Find Now dropdown check marks; with neither checked,
            // a tooltip explains why no search runs.
            bool searchSecretData = mnuFindNowSearchSecretData.Checked;
            bool searchNonSecretData = mnuFindNowSearchNonSecretData.Checked;
            bool wasCancelled = false;

            // Returns before the window is locked or the list changed, so an empty choice leaves
            // the display as it was.
            if (searchSecretData == false && searchNonSecretData == false)
            {
                // Inform the user why they can't use find
                TooltipManager.ShowTooltip(this.ttBubbleTooltipProvider, ToolTipIcon.Warning, "No Search Options Specified", "You have not specified where to search. Click\nthe dropdown arrow of the \"Find Now\" button to\nindicate where to search.",
                    this.toolStripFind, LEFT_INSET_FOR_FINDNOW_BUTTON_TOOLTIP, this.toolStripFind.Height / 2, 15000);
                return;
            }

            // Stays null when only non-secret data is searched.
            byte[] masterPasswordCleartextBytes = null;

            if (searchSecretData)
            {
                /////////////////
                // Handle the Master Password
                /////////////////
                masterPasswordCleartextBytes = GeneralUtilities.ShowSynchronousMasterPasswordRequestForRetrieveMasterPassword(this,
                    "Your Master Password is required to search the Secret Data inside the Secure Data Records.", false);

                // A null result means the password prompt was cancelled; the search stops before
                // the list is changed.
                if (masterPasswordCleartextBytes == null)
                {
                    // User chose to cancel the master password request. We do not allow a search in this case.
                    TooltipManager.ShowTooltip(this.ttBubbleTooltipProvider, ToolTipIcon.Warning, "Master Password Not Provided",
                        "You have selected to include Secret Data in the search,\n" +
                        "but you did not provide your Master Password which\n" +
                        "is required to search the Secret Data inside each Secure\n" +
                        "Data Record. Therefore, the search has been cancelled.",
                    this.toolStripFind, LEFT_INSET_FOR_FINDNOW_BUTTON_TOOLTIP, this.toolStripFind.Height / 2, 15000);
                    return; // Abort the search
                }
            }

            // The text is upper-cased so it matches the upper-case values searched;
            // searchStringReal keeps the user's casing for display.
            string searchStringUpperCaseNoSpaces = txtFindSearchText.Text.ToUpperInvariant().Trim();
            string searchStringReal = txtFindSearchText.Text.Trim();
            // Split on single spaces keeps empty terms from repeated spaces, for example "A  B"
            // gives "A", "", "B"; empty terms are skipped in the matching loops.
            string[] searchStrings = searchStringUpperCaseNoSpaces.Split(' ');

            for (int x = 0; x < searchStrings.Length; x++)
            {
                searchStrings[x] = searchStrings[x].Trim();
            }

            // Whitespace-only input returns here with the list unchanged; a password that was
            // given is cleared first.
            if (searchStringUpperCaseNoSpaces.Length == 0)
            {
                EncryptionManager.ClearByteArray(masterPasswordCleartextBytes);
                return;
            }
            // Split always returns at least one element, so this check does not return.
            if (searchStrings.Length == 0)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            this.UseWaitCursor = true;

            // Lets pending messages run, such as the Enter key press and the sound, before the
            // window is locked.
            Application.DoEvents(); // let the enter keypress register, sound to finish, etc, before we start our own preparation code
            if (doLockWindow)
            {
                GeneralUtilities.DoLockMainFormWindow(); // Lock the window until we are done
            }

            // Hide no records found in case we have a successful search reaching the search end and returning results -- in other words, we have
            // something to show for our work, so we don't need to say nothing was found this time!
            this.pnlNoRecordsFound.Visible = false;

            // Placed this here so that, e.g., if there are existing search results, and we search nothing found, when the warning message
            // is highlighted, you won't see the listview with existing file listings
            lvSecureDataRecords.BeginUpdate();
            // The selection is cleared inside BeginUpdate, so the empty list is never drawn with
            // old results.
            deselectAllItems();
            // Update the display
            handleUpdateGUIForSelectedItem();
            // Grouping and view changes stay disabled while the filter is applied.
            setGroupingAndViewEnablement(false);

            // The full item list is saved only once; later searches filter this stored copy and
            // not the filtered list view.
            m_isSearchFilterApplied = true;

            // Copy the listview items into our storage collection on the first search
            if (m_listViewItemsSearchStorage == null)
            {
                // The stored list holds the same ListViewItem objects, so changing their Group
                // here also changes the items.
                m_listViewItemsSearchStorage = new System.Collections.Generic.List<ListViewItem>();

                // Copy listview items over
                foreach (ListViewItem currentListItem in this.lvSecureDataRecords.Items)
                {
                    m_listViewItemsSearchStorage.Add(currentListItem);
                }
            }

            // The list is rebuilt only from storage matches.
            lvSecureDataRecords.Items.Clear();
            lvSecureDataRecords.Groups.Clear();
            // Column headers cannot be clicked while search results are shown.
            lvSecureDataRecords.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            GeneralUtilities.ClearAllListViewHeaderIcons(lvSecureDataRecords);

            // Search results are always shown in groups, whatever the grouping setting.
            lvSecureDataRecords.ShowGroups = true;

            int searchStringsLength = searchStrings.Length;

            ListViewGroup nonSecretDataFoundGroup = null;
            ListViewGroup bothFoundGroup = null;
            ListViewGroup secretDataFoundGroup = null;

            // The Both group is added first so it appears above the others.
            if (searchNonSecretData && searchSecretData)
            {
                bothFoundGroup = new ListViewGroup("Found_Both", "Search Results: '" + searchStringReal + "' in Both Non-Secret and Secret Data");
                lvSecureDataRecords.Groups.Add(bothFoundGroup);
            }

            if (searchNonSecretData)
            {
                nonSecretDataFoundGroup = new ListViewGroup("Found_NonSecret", "Search Results: '" + searchStringReal + "' in Non-Secret Data");
                lvSecureDataRecords.Groups.Add(nonSecretDataFoundGroup);
            }

            if (searchSecretData)
            {
                secretDataFoundGroup = new ListViewGroup("Found_Secret", "Search Results: '" + searchStringReal + "' in Secret Data");
                lvSecureDataRecords.Groups.Add(secretDataFoundGroup);
            }

            // Only matches in non-secret data are counted here.
            int processedFoundCount = 0;


            bool searchResultFound = false; // per item
            string currentDataItemText = null;
            SecureDataRecord currentSecureDataRecord = null;

            ///////////////////
            // Search non-secret data fields
            ///////////////////
            if (searchNonSecretData)
            {
                foreach (ListViewItem mainLoopListItem in m_listViewItemsSearchStorage)
                {
                    currentSecureDataRecord = (SecureDataRecord)mainLoopListItem.Tag;
                    searchResultFound = false;
                    if (searchNonSecretData)
                    {
                        // A record matches only when every non-empty term occurs in its upper-case
                        // search index; for example "BANK PIN" matches "MY BANK PIN" but not "MY
                        // BANK".
                        searchResultFound = true;
                        // The search index is compared against upper-case terms, so it is expected
                        // to be upper case already.
                        currentDataItemText = currentSecureDataRecord.SearchIndexValue;
                        for (int i = 0; i < searchStringsLength; i++)
                        {
                            if (searchStrings[i].Length > 0 && !(currentDataItemText.Contains(searchStrings[i])))
                            {
                                searchResultFound = false;
                                break;
                            }
                        }
                    }
                    if (searchResultFound)
                    {
                        mainLoopListItem.Group = nonSecretDataFoundGroup;
                        // Items come from storage because the list view was cleared above.
                        this.lvSecureDataRecords.Items.Add(mainLoopListItem); // we show the search results from storage, not the current listview which has been cleared
                        processedFoundCount++;
                    }
                }
            }

            // We're done (temporarily), so show the listview again -- display list-of-found-files pending final result AND/OR secret data searching results
            this.tbClearSearch.Enabled = true;

            // Non-secret results are painted before the secret search starts, so the user can see
            // them while the progress dialog runs.
            lvSecureDataRecords.EndUpdate(); // restore paint updates of final findings, pending Secret Data seach results if enabled

            if (!searchSecretData)
            {
                // The final deselect happens here when there is no secret search, and after it
                // otherwise.
                deselectAllItems(); // effects another subtle display change on first find
            }

            if (doLockWindow)
            {
                // The lock is released before the modal progress dialog so the list can be read
                // and the search cancelled.
                GeneralUtilities.DoUnlockMainFormWindow(); // Unlock the window, as the user may want to cancel, and then we need to be able to see the listview; they may also reading from it
            }

            int secretFoundCount = 0;
            if (searchSecretData)
            {
                ///////////////////
                // Search secret data fields -- invokes the encrypted data search progress form, and does all the work inside
                ///////////////////
                frmEncryptedDataSearchProgress frmEncryptedDataSearchProgressInstance = new frmEncryptedDataSearchProgress(m_listViewItemsSearchStorage, masterPasswordCleartextBytes, secretDataFoundGroup, bothFoundGroup, searchStrings);
                // The dialog does the secret search, and the password bytes are cleared once that
                // search ends.
                frmEncryptedDataSearchProgressInstance.ShowDialog(this);

                // For updating the final result pane
                wasCancelled = frmEncryptedDataSearchProgressInstance.WasCancelled;
                // Records found in both places count in both totals, so the sum can be more than
                // the number of items shown.
                secretFoundCount = frmEncryptedDataSearchProgressInstance.SecretDataFoundCount;
            }

            // If nothing was found, show the no records found panel over the listview
            if ((processedFoundCount + secretFoundCount) <= 0)
            {
                if (lvSecureDataRecords.View == View.Details)
                {
                    // The panel sits lower in details view, so it does not cover the column
                    // headers.
                    this.pnlNoRecordsFound.Top = 59;
                }
                else
                {
                    this.pnlNoRecordsFound.Top = 39;
                }

                // The message shows the trimmed text as the user typed it.
                this.lblNoRecordsFound.Text = "No records found for '" + searchStringReal + "'";

                this.pnlNoRecordsFound.Visible = true;
                this.pnlNoRecordsFound.BringToFront();
            }
            else
            {
                this.pnlNoRecordsFound.Visible = false;
            }
            // Secret results are added after the earlier deselect, so this second deselect is
            // needed.
            if (searchSecretData)
            {
                // And a final deselect once the secret data search results have been added
                deselectAllItems();
            }

            this.Cursor = Cursors.Default;
            this.UseWaitCursor = false;

            // The warning is shown here, after the "no records found" panel is displayed (if we have had no findings).
            if(wasCancelled)
            {
                // The cancel warning is shown last, after the results or the not-found panel.
                HandleSearchCancelledWarning();
            }

        }

        /// <summary>
        /// Shows the warning message when a search is cancelled.
        /// </summary>
        private void HandleSearchCancelledWarning()
        {
            TooltipManager.ShowTooltip(this.ttBubbleTooltipProvider, ToolTipIcon.Warning, "Search Cancelled", "You cancelled the search before it was finished.\nTherefore, the search results may be incomplete.",
                this.toolStripFind, LEFT_INSET_FOR_FINDNOW_BUTTON_TOOLTIP, this.toolStripFind.Height / 2, 15000);
        }

        /// <summary>
        /// Runs for the progress form. It returns true if the user cancelled, and it always clears
        /// the password bytes before returning.
        /// </summary>
        internal bool DoSearchSecretDataExternal(frmEncryptedDataSearchProgress progressForm, List<ListViewItem> listViewItemsSearchStorage, byte[] currentMasterPasswordCleartextBytes, ListViewGroup secretDataFoundGroup, ListViewGroup bothFoundGroup, string[] searchStrings, out int secretFoundCount)
        {
            secretFoundCount = 0;

            bool searchResultFound = false;
            SecureDataRecord currentSecureDataRecord = null;
            bool wasCancelled = false;

            // Search the secret data of each record in the storage collection.
            foreach (ListViewItem currentListViewEntry in listViewItemsSearchStorage)
            {
                // Cancellation is checked only between records, so the record being searched is
                // finished before the loop stops.
                if (progressForm.WasCancelled)
                {
                    wasCancelled = true;
                    break;
                }

                currentSecureDataRecord = (SecureDataRecord)currentListViewEntry.Tag;
                // The record name is shown before decryption, so a slow record can be identified.
                progressForm.UpdateProgress(currentSecureDataRecord.Name); // before decrypting, so we can see which record is being searched

                bool useSecureDataRecord = true;

                // Records that are already decrypted are searched without decrypting again.
                if (!currentSecureDataRecord.HasBeenDecrypted)
                {
                    DecryptionCompleteEventArgs newDecryptionStatus = MasterPasswordManagementUtilities.doDecryptSecureDataRecord(currentSecureDataRecord, currentMasterPasswordCleartextBytes, false);
                    if (newDecryptionStatus.Exception != null)
                    {
                        // A record that fails to decrypt is skipped without stopping the search,
                        // but its decrypted data is still cleared below.
                        useSecureDataRecord = false;
                    }
                    else
                    {
                        // decryption should have modified the existing object, but still, you never know...so we check for it here
                        ErrorManager.Assert(newDecryptionStatus.DecryptedSecureDataRecord == currentSecureDataRecord, 42394234);
                    }
                }

                // Search inside for results
                if (useSecureDataRecord)
                {
                    // From here on the record is expected to hold decrypted data.
                    ErrorManager.Assert(currentSecureDataRecord.HasBeenDecrypted, 8784347);

                    // Search for the specified value again - but only this time inside the decrypted secret data fields.
                    searchResultFound = true;
                    // Non-null decrypted items are joined with spaces, for example "abc" and "12"
                    // give "abc 12 ", which becomes "ABC 12" after trimming and upper-casing.
                    StringBuilder decryptedDataItemValues = new StringBuilder();
                    // Copy all decrypted data items into one large string.
                    foreach (byte[] currentByteValue in currentSecureDataRecord.DecryptedDataItemsBytes)
                    {
                        if (currentByteValue != null)
                        {
                            decryptedDataItemValues.Append(StringBytesConversionManager.convertByteArrayToString(currentByteValue));
                            decryptedDataItemValues.Append(" ");
                        }
                    }

                    string decryptedDataItemValuesUpperTrimmed = decryptedDataItemValues.ToString().Trim().ToUpperInvariant();
                    // The builder holding the decrypted text is emptied as soon as the search
                    // string is built.
                    decryptedDataItemValues.Remove(0, decryptedDataItemValues.Length); // clear contents

                    for (int i = 0; i < searchStrings.Length; i++)
                    {
                        // Same rule as the non-secret search: every non-empty term must occur.
                        if (searchStrings[i].Length > 0 && !(decryptedDataItemValuesUpperTrimmed.Contains(searchStrings[i])))
                        {
                            searchResultFound = false;
                            break;
                        }
                    }

                    if (searchResultFound)
                    {
                        // Add the already found one to the 'both' group instead of the 'nonSecretDataFoundGroup'
                        if (this.lvSecureDataRecords.Items.Contains(currentListViewEntry))
                        {
                            // An item already listed from the non-secret search is removed and
                            // then added again, so it moves into the Both group.
                            this.lvSecureDataRecords.Items.Remove(currentListViewEntry); // we re-add it in just a few microseconds...
                            currentListViewEntry.Group = bothFoundGroup;
                        }
                        else
                        {
                            currentListViewEntry.Group = secretDataFoundGroup;
                        }

                        this.lvSecureDataRecords.Items.Add(currentListViewEntry); // we show the search results from storage, not the current listview which has been cleared
                        secretFoundCount++;
                    }
                }

                // Runs for every record, including skipped and unmatched ones, so no decrypted
                // data is kept after its turn.
                currentSecureDataRecord.clearDecryptedData(); // Clear the decrypted data so that it does not remain in memory
            }

            // We're done doing this external security operation -- we cannot wait until the search form closes b/c it might be awhile and leave important data in the clear,
            // and might not close, so we do the cleanup here.
            if (currentMasterPasswordCleartextBytes != null)
            {
                // The caller's password array is cleared after the search, so it must not be used
                // again afterwards.
                EncryptionManager.ClearByteArray(currentMasterPasswordCleartextBytes);
            }
            return wasCancelled;
        }

        #region Listview Context Menu Handlers

        private void mnuContextViewTiles_Click(object sender, EventArgs e)
        {
            // Context menu copies of the View menu actions.
            doViewTiles();
        }

        private void mnuContextViewIcons_Click(object sender, EventArgs e)
        {
            doViewIcons();
        }

        private void mnuContextViewList_Click(object sender, EventArgs e)
        {
            doViewList();
        }

        private void mnuContextViewDetails_Click(object sender, EventArgs e)
        {
            doViewDetails();
        }

        private void mnuContextViewSmallIcons_Click(object sender, EventArgs e)
        {
            doViewSmallIcons();
        }
        #endregion

        /// <summary>
        /// Entering the box removes the gray placeholder text.
        /// </summary>
        private void txtFindSearchText_Enter(object sender, EventArgs e)
        {
            handlePrepareSearchBoxForEntry();
        }

        /// <summary>
        /// Will clear the text box if needed, and change the color from gray to normal text color if needed.
        /// </summary>
        private void handlePrepareSearchBoxForEntry()
        {
            // Important -- this is needed so that when we take focus and it causes a SelectAll() event, the textbox text won't be erased and won't
            // change text color via the programatic focus taking (if default search text box text is selected) methods...
            m_isUpdatingFindTextProgramatically = true;

            // Gray text marks the placeholder; the box is emptied only in that case.
            if (txtFindSearchText.ForeColor == Color.Gray)
            {
                txtFindSearchText.Text = string.Empty;
                txtFindSearchText.ForeColor = SystemColors.WindowText;
            }
            // Selects any real text so that typing replaces it.
            txtFindSearchText.SelectAll();
            txtFindSearchText.Focus();

            // The flag is set to true at the start, so handlers run by SelectAll and Focus above
            // treat those changes as programmatic.
            m_isUpdatingFindTextProgramatically = false;
        }
    }
}
