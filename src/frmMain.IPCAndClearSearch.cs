/*
 * Handles messages arriving from another process, the clear-search path of the find box, and
 * several list view, column and side panel events on the main form. Clearing a search shows a wait
 * cursor, can lock painting of the main window, drops the stored search items, resets the find
 * text, and refreshes the list. It then clears m_isSearchFilterApplied and reselects the record
 * open in the side panel, or deselects everything if no record is open. The
 * m_isSearchFilterApplied flag is set elsewhere and cleared here, and it decides whether the
 * context menu offers its clear entries. Column widths the user drags are saved per user unless
 * m_isUpdatingColumnWidthsProgramatically is set.
 */
using System;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	partial class frmMain
	{
		/// <summary>
		/// Dispatches on the message code. A request from a second instance restores the main
		/// console, the browser edit field code is accepted and ignored, and any other code raises
		/// an assert that includes the code's value.
		/// </summary>
		private void handleIncomingSecureDataOrganizerMessage(Object o, SecureDataOrganizerMessageEventArgs sdmmea)
		{
			switch(sdmmea.SecureDataOrganizerMessage.message)
			{
				case IPCManagerUserControl.SECURE_DATA_MANAGER_IPC_MESSAGES.sdmim__ACTIVATE_APPLICATION_FROM_SECOND_INSTANCE:
					// Passes false, the same argument the tray's open menu item uses.
					handleRestoreMainConsole(false);
					break;

				case IPCManagerUserControl.SECURE_DATA_MANAGER_IPC_MESSAGES.sdmim__LAUNCH_FROM_BROWSER_EDIT_FIELD:
					break;

				default:
					ErrorManager.AssertFail(624598, "Unhandled Case (SECURE_DATA_MANAGER_IPC_MESSAGES): " + sdmmea.SecureDataOrganizerMessage.message);
					break;
			}
		}
        private void mnuTestUsercontrolIPC_Click(object sender, EventArgs e)
        {
            // Reads the menu text box as a 32-bit integer and uses it as the target window handle,
            // so non-numeric text makes Convert.ToInt32 throw. The three integers and three
            // strings are fixed payload values, and the IntPtr the send returns is shown
            // unchanged.
            IntPtr retVal = IPCManagerUserControl.SendSecureDataOrganizerMessage(new IntPtr(Convert.ToInt32(mnutxtUsercontrolIPC.Text)), IPCManagerUserControl.SECURE_DATA_MANAGER_IPC_MESSAGES.sdmim__LAUNCH_FROM_BROWSER_EDIT_FIELD, 1, 2, 3, "yo", "hi", "howdy");
            MessageBox.Show(this, "Send Secure Data Organizer Message Result: " + retVal);
        }

        #region Find Box handlers
        private void tbClearSearch_Click(object sender, EventArgs e)
        {
            handleClearSearch();
        }

        /// <summary>
        /// The parameterless overload locks the window while clearing; the toolbar button, the
        /// context menu and the find toolbar menu all call it.
        /// </summary>
        private void handleClearSearch()
        {
            handleClearSearch(true);
        }

        private void handleClearSearch(bool doLockWindow)
        {
            // Remembers whether a caller had already set the wait cursor, so this call restores
            // the default cursor only if it set the wait cursor itself; an outer caller keeps its
            // wait cursor.
            bool previousCursorWasWait = (this.Cursor == Cursors.WaitCursor);
            if(!previousCursorWasWait)
            {
                this.Cursor = Cursors.WaitCursor;
                this.UseWaitCursor = true;
                // Processes pending messages so the wait cursor is shown before the slower refresh
                // starts.
                Application.DoEvents();
            }

            if(doLockWindow)
                GeneralUtilities.DoLockMainFormWindow();

                // The stored items are emptied and released before refreshListview runs, so the
                // refresh sees no stored search items.
                if(m_listViewItemsSearchStorage != null)
                {
                    m_listViewItemsSearchStorage.Clear();
                    m_listViewItemsSearchStorage = null;
                }

            handleResetSearchTextBox();
            refreshListview();
            // Cleared after the refresh; the context menu's Opening handler reads this flag to
            // hide its clear entries.
            m_isSearchFilterApplied = false;

            // Both buttons start disabled; the find box's TextChanged handler enables Find Now
            // again once the user types text.
            tbClearSearch.Enabled = false;
            tbNewFindNow.Enabled = false;

            setGroupingAndViewEnablement(true);

            // Keeps the list selection in step with the record shown in the side panel; with no
            // active record, nothing stays selected.
            if(m_sidePanelViewManager != null && m_sidePanelViewManager.ActiveSecureDataRecord != null)
                selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord);
            else
                deselectAllItems();

            // Runs after the selection change so that the GUI reflects the final selection.
            handleUpdateGUIForSelectedItem();

            lvSecureDataRecords.Focus();

            if(doLockWindow)
                GeneralUtilities.DoUnlockMainFormWindow();

			// Restores the cursor only when this call set the wait cursor at the start.
			if(!previousCursorWasWait)
			{
				this.Cursor = Cursors.Default;
				this.UseWaitCursor = false;
			}
        }

        /// <summary>
        /// Find Now is enabled only for typed, non-empty text while the no-records panel is hidden.
        /// Text set by code, marked by m_isUpdatingFindTextProgramatically, leaves the button as it
        /// is. The bubble tooltip is turned off on every change, whether the user or the code made
        /// it.
        /// </summary>
        private void txtFindSearchText_TextChanged(object sender, EventArgs e)
        {
            if(!m_isUpdatingFindTextProgramatically)
            {
                if(pnlNoSecureDataRecords.Visible)
                {
                    tbNewFindNow.Enabled = false;
                }
                else
                {
                    if(txtFindSearchText.Text.Length == 0)
                        tbNewFindNow.Enabled = false;
                    else
                        tbNewFindNow.Enabled = true;
                }
            }

            ttBubbleTooltipProvider.Active = false;
        }

        private void mnuContextClearSearch_Click(object sender, EventArgs e)
        {
            handleClearSearch();
        }
        /// <summary>
        /// The clear item and its divider appear only while a search filter is applied.
        /// </summary>
        private void ctxmnuNoSecureDataRecordSelectedMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuContextClearSearch.Visible = m_isSearchFilterApplied;
            mnuContextClearSearchDivider.Visible = m_isSearchFilterApplied;
        }
        #endregion

        #region Find Box keystroke handlers
        /// <summary>
        /// Enter is marked handled and its key press suppressed so the text box does not process
        /// it, and a search runs only if tbFind is enabled. Down moves focus into the list and
        /// selects the first row, but only while a search can be cleared and the list has at least
        /// one item.
        /// </summary>
        private void txtFindSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                if(tbFind.Enabled)
                {
                    handleButtonClickAudio();
                    doFindNow();
                }
            }
            else if(e.KeyCode == Keys.Down)
            {
                if(tbClearSearch.Enabled && lvSecureDataRecords.Items.Count > 0)
                {
                    lvSecureDataRecords.Focus();
                    lvSecureDataRecords.Items[0].Selected = true;
                    lvSecureDataRecords.Items[0].Focused = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Only left clicks are tested; right clicks leave the selection for the context menu.
        /// </summary>
        private void lvSecureDataRecords_MouseDown(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
            {
                ListViewHitTestInfo hitTest = lvSecureDataRecords.HitTest(e.Location);

                // If the user didn't click on an item, deselect all items
                if(hitTest.Item == null)
                    deselectAllItems();
            }
        }

        private void llNewSecureDataRecord_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(e.Button == MouseButtons.Left)
                doNew();
        }

        /// <summary>
        /// Maps the resized column to a per-user registry name and stores its new width. For
        /// example, dragging the title column to 180 pixels writes 180 under
        /// "ListViewColumnWidthName". Widths set by code are not saved because of the
        /// m_isUpdatingColumnWidthsProgramatically guard.
        /// </summary>
        private void lvSecureDataRecords_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // If we're not in the middle of updating column widths programatically...
            if(!m_isUpdatingColumnWidthsProgramatically)
            {
                string registryKeyName = null;

                switch(e.ColumnIndex)
                {
                    case SecureDataRecordsDataInterface.TITLE_COLUMN_RECORD_INDEX:
                        registryKeyName = "ListViewColumnWidthName";
                        break;

                    case SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX:
                        registryKeyName = "ListViewColumnWidthType";
                        break;

                    case SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX:
                        registryKeyName = "ListViewColumnWidthDateModified";
                        break;

                    case SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX:
                        registryKeyName = "ListViewColumnWidthDescription";
                        break;

                    default:
                        break;
                }

                RegistryManager.writeRegistryKeyIntForActiveUser(registryKeyName, lvSecureDataRecords.Columns[e.ColumnIndex].Width);
            }
        }

        #region Side Panel Specialized Handlers

        /// <summary>
        /// Asks the manager to close the view only when one is open.
        /// </summary>
        private void mnuSidePanelView_Close_Click(object sender, System.EventArgs e)
        {
            if(m_sidePanelViewManager.ActiveSidePanelView != null)
                m_sidePanelViewManager.requestCloseActiveView();
        }

        /// <summary>
        /// An open side panel view must agree to close before the dialog opens; if it refuses,
        /// nothing happens. The dialog is built with false, where the hint menu item passes true,
        /// and it is disposed after its modal run.
        /// </summary>
        private void changeMasterPasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
			bool allowed;

			if(m_sidePanelViewManager.ActiveSidePanelView != null)
			{
				allowed = m_sidePanelViewManager.requestCloseActiveView();
				if(!allowed)
					return;
			}

			frmChangeMasterPasswordOrHint changeMpForm = new frmChangeMasterPasswordOrHint(false);
			changeMpForm.ShowDialog(this);
			changeMpForm.Dispose();
		}
		#endregion

		#region Menu Items: Other temp code (near end because it's not that important)

		private void handleNotYetImplemented()
		{
			MessageBox.Show(this, "This feature is not yet available.", "Not Yet Implemented", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

        private void mnuSystrayOpenSecureDataOrganizer_Click(object sender, System.EventArgs e)
        {
			handleRestoreMainConsole(false);
        }
        #endregion

	}
}
