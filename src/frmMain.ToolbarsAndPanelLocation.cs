/*
 * Lays out the toolbars, including main toolbar orientation and whether the find toolbar sits in
 * the top or bottom panel. It also swaps the data panel between the two sides of splitContainer1
 * and saves that choice and the splitter distance per user. Moves and relayouts are wrapped in
 * DoLockMainFormWindow and DoUnlockMainFormWindow so intermediate states are not painted.
 * m_isMovingFindToolbar is raised only while the find toolbar changes parent. Splitter moves save
 * the distance unless initialization is running, and they release a lock taken when the splitter
 * was pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	partial class frmMain
	{
        #region Toolbars and User Preferences (mostly temp code)

        private void toolStrip1_DockChanged(object sender, EventArgs e)
        {
        }

        private void toolStrip1_LocationChanged(object sender, EventArgs e)
        {
        }

        private void mnuToolbarMainHide_Click(object sender, System.EventArgs e)
        {
            setToolbarVisibility(false);
        }

        /// <summary>
        /// Horizontal text puts each item's image before its text; vertical text is rotated 90
        /// degrees with the image above. PerformLayout runs before the unlock so the new sizes are
        /// computed while painting is still suppressed.
        /// </summary>
        private void setToolbarOrientation(bool isHorizontal)
        {
            GeneralUtilities.DoLockMainFormWindow();

            if(isHorizontal)
            {
                toolStripMain.TextDirection = ToolStripTextDirection.Horizontal;

                foreach(ToolStripItem tsi in toolStripMain.Items)
                    tsi.TextImageRelation = TextImageRelation.ImageBeforeText;
            }
            else
            {
                toolStripMain.TextDirection = ToolStripTextDirection.Vertical90;

                foreach(ToolStripItem tsi in toolStripMain.Items)
                    tsi.TextImageRelation = TextImageRelation.ImageAboveText;
            }

            toolStripContainer1.PerformLayout();
            GeneralUtilities.DoUnlockMainFormWindow();
        }

        /// <summary>
        /// The item always names the orientation the toolbar does not currently have.
        /// </summary>
        private void ctxmnuToolbarMain_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if(toolStripMain.TextDirection == ToolStripTextDirection.Horizontal)
                mnuToolbarMainChangeOrientation.Text = "Change Orientation to Vertical";
            else
                mnuToolbarMainChangeOrientation.Text = "Change Orientation to Horizontal";
        }

        private void mnuToolbarMainChangeOrientation_Click(object sender, System.EventArgs e)
        {
            // Passes true exactly when the toolbar is currently vertical, so each click flips it.
            setToolbarOrientation(!(toolStripMain.TextDirection == ToolStripTextDirection.Horizontal));
        }

        private void toolStripMain_LayoutStyleChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Clear and Find Now follow their toolbar buttons. Only the move in the available
        /// direction is shown and enabled, and a hidden find toolbar offers neither move.
        /// </summary>
        private void ctxmnuToolbarFind_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            mnuFindToolbarClear.Enabled = tbClearSearch.Enabled;
            mnuFindToolbarFindNow.Enabled = tbNewFindNow.Enabled;

            if(toolStripFind.Visible)
            {
                if(toolStripFind.Parent == toolStripContainer1.TopToolStripPanel)
                {
                    mnuFindToolbarMoveToBottom.Visible = true;
                    mnuFindToolbarMoveToTop.Visible = false;
                    mnuFindToolbarMoveToBottom.Enabled = true;
                    mnuFindToolbarMoveToTop.Enabled = false;
                }
                else
                {
                    mnuFindToolbarMoveToBottom.Visible = false;
                    mnuFindToolbarMoveToTop.Visible = true;
                    mnuFindToolbarMoveToBottom.Enabled = false;
                    mnuFindToolbarMoveToTop.Enabled = true;
                }
            }
            else
            {
                mnuFindToolbarMoveToBottom.Visible = false;
                mnuFindToolbarMoveToTop.Visible = false;
                mnuFindToolbarMoveToBottom.Enabled = false;
                mnuFindToolbarMoveToTop.Enabled = false;
            }
        }

        private void mnuFindToolbarClose_Click(object sender, EventArgs e)
        {
            handleCloseFindToolbar();
        }

        private void mnuFindToolbarMoveToBottom_Click(object sender, EventArgs e)
        {
            // Raised only for the span of the parent change below and lowered afterward.
            m_isMovingFindToolbar = true;

            GeneralUtilities.DoLockMainFormWindow();

            toolStripFind.Parent = toolStripContainer1.BottomToolStripPanel;
            toolStripFind.BringToFront();

            GeneralUtilities.DoUnlockMainFormWindow();

            m_isMovingFindToolbar = false;
        }

        private void mnuFindToolbarMoveToTop_Click(object sender, EventArgs e)
        {
            m_isMovingFindToolbar = true;

            GeneralUtilities.DoLockMainFormWindow();

            // If the main toolbar is in the top panel, it is detached and re-added after the find
            // toolbar, so both are added to that panel in a fixed order.
            bool mainToolstripToTheLeft = false;

            if(toolStripMain.Parent == toolStripContainer1.TopToolStripPanel)
            {
                mainToolstripToTheLeft = true;
                toolStripMain.Parent = null;
            }
            toolStripFind.Parent = toolStripContainer1.TopToolStripPanel;
            if(mainToolstripToTheLeft)
                toolStripMain.Parent = toolStripContainer1.TopToolStripPanel;

            GeneralUtilities.DoUnlockMainFormWindow();

            m_isMovingFindToolbar = false;
        }

        private void mnuFindToolbarFindNow_Click(object sender, System.EventArgs e)
        {
            // Applies the same enablement check as the toolbar button, so the menu cannot run a
            // search the button would not.
            if(tbNewFindNow.Enabled)
                doFindNow();
        }

        private void mnuFindToolbarClear_Click(object sender, System.EventArgs e)
        {
            // Clears only when the clear button itself is enabled.
            if(tbClearSearch.Enabled)
                handleClearSearch();
        }
        private void mnuHelpGettingStarted_Click(object sender, System.EventArgs e)
        {
            doGettingStarted();
        }

        private void adjustMenuStripHeightToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Sets the menu strip to a fixed 20 pixels.
            menuStrip1.Height = 20;
        }

        private void testSplitpanelChangeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toggleDataPanelLocation();
        }


        /// <summary>
        /// Swaps the contents of the two split panels. Each collection is copied into a list before
        /// removal, so no collection changes while it is being enumerated. Panel1's controls wait
        /// in their list while Panel2's move across, then they go into Panel2. All three panels end
        /// with the default cursor.
        /// </summary>
        private void toggleDataPanelLocation()
        {
            List<Control> pnl1ctrlsClone = new List<Control>(splitContainer1.Panel1.Controls.Count);
            List<Control> pnl2ctrlsClone = new List<Control>(splitContainer1.Panel2.Controls.Count);

            foreach(Control c in splitContainer1.Panel1.Controls)
                pnl1ctrlsClone.Add(c);
            foreach(Control c in pnl1ctrlsClone)
                splitContainer1.Panel1.Controls.Remove(c);

            foreach(Control c in splitContainer1.Panel2.Controls)
                pnl2ctrlsClone.Add(c);
            foreach(Control c in pnl2ctrlsClone)
            {
                splitContainer1.Panel2.Controls.Remove(c);
                splitContainer1.Panel1.Controls.Add(c);
            }

            foreach(Control c in pnl1ctrlsClone)
                splitContainer1.Panel2.Controls.Add(c);

            splitContainer1.Panel1.Cursor = System.Windows.Forms.Cursors.Default;
            splitContainer1.Panel2.Cursor = System.Windows.Forms.Cursors.Default;
            panelSideViewContainer.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Does nothing if the data panel is already on the requested side. Otherwise, the
        /// collapsed state and splitter distance are read before the swap and reapplied afterward.
        /// The splitter is mirrored so the panel keeps its width: with a width of 800 and a
        /// distance of 250, the new distance is 550. The fixed panel becomes the side now holding
        /// the data panel, and the choice is written to the registry.
        /// </summary>
        private void setDataPanelLocation(bool isRight, bool doLockWindowUpdate)
        {
            if(isRight)
            {
                if(m_dataPanelIsOnRight)
                    return;

                if(doLockWindowUpdate)
                    GeneralUtilities.DoLockMainFormWindow();

                bool collapsed = isDataPanelCollapsed();
                int spacing = splitContainer1.SplitterDistance;
                toggleDataPanelLocation();
                m_dataPanelIsOnRight = true;
                mnuDataPanelLocationLeft.Checked = false;
                mnuDataPanelLocationRight.Checked = true;
                splitContainer1.FixedPanel = FixedPanel.Panel2;
                setDataPanelCollapsed(collapsed);
                // The other panel, now holding the list, is forced to stay expanded whatever the
                // collapsed state of the data panel.
                splitContainer1.Panel1Collapsed = false;
                splitContainer1.SplitterDistance = splitContainer1.Width - spacing;
                RegistryManager.writeRegistryKeyBoolForActiveUser("RecordPanelLocationIsRight", true);

                if(doLockWindowUpdate)
                    GeneralUtilities.DoUnlockMainFormWindow();
            }
            else
            {
                if(!m_dataPanelIsOnRight)
                    return;

                if(doLockWindowUpdate)
                    GeneralUtilities.DoLockMainFormWindow();

                bool collapsed = isDataPanelCollapsed();
                int spacing = splitContainer1.SplitterDistance;
                toggleDataPanelLocation();
                m_dataPanelIsOnRight = false;
                mnuDataPanelLocationRight.Checked = false;
                mnuDataPanelLocationLeft.Checked = true;
                splitContainer1.FixedPanel = FixedPanel.Panel1;
                setDataPanelCollapsed(collapsed);
                splitContainer1.Panel2Collapsed = false;
                splitContainer1.SplitterDistance = splitContainer1.Width - spacing;
                RegistryManager.writeRegistryKeyBoolForActiveUser("RecordPanelLocationIsRight", false);

                if(doLockWindowUpdate)
                    GeneralUtilities.DoUnlockMainFormWindow();
            }
        }
        #endregion

        private void tbSideViewHelp_Click(object sender, EventArgs e)
        {
            // The title is the side view button's text plus " Help", and the body comes from the
            // active view's help text.
            TooltipManager.ShowTooltip(ttBubbleTooltipProvider, ToolTipIcon.Info, tbSidePanelView.Text + " Help", m_sidePanelViewManager.ActiveSidePanelView.getHelpText(), toolStripSideView, 30, 15, 5000);
        }

        private void mnuDataPanelLocationLeft_Click(object sender, EventArgs e)
        {
            setDataPanelLocation(false, true);
        }

        private void mnuDataPanelLocationRight_Click(object sender, EventArgs e)
        {
            setDataPanelLocation(true, true);
        }

        private void testAssertFailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ErrorManager.Assert(false, 1393984118);
        }

        /// <summary>
        /// During initialization nothing is saved, so startup layout does not overwrite the stored
        /// position. A window lock taken when the splitter was pressed is released here once, and
        /// its flag is cleared first.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if(!m_isInitializing)
            {
                if(m_windowIsLockedDueToSplitterMouseDown)
                {
                    m_windowIsLockedDueToSplitterMouseDown = false;
                    GeneralUtilities.DoUnlockMainFormWindow();
                }

                // Update the cached value of the splitter position
                RegistryManager.writeRegistryKeyIntForActiveUser("MainFormSplitterLocation", splitContainer1.SplitterDistance);
            }
        }

        private void testModalOpacityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmEnhancedMasterPasswordRequest frm = new frmEnhancedMasterPasswordRequest();
            frm.ShowDialog(this);
        }
    }
}
