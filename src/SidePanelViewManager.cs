/*
 * Runs the single side panel beside the record list in the main form. It builds the user control
 * for a requested view, swaps it into the container panel, and keeps the main toolbar buttons, the
 * dropdown button's text and menu, and the splitter in step with it. Four fields hold the shared
 * state (active control, its view type, the mode derived from that type, and the active record);
 * the close path resets all four together. The four-argument getSidePanelViewManager must run once
 * before the parameterless accessor is used. The previous record's decrypted data is cleared when
 * another record is shown or the panel closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using SecureDataOrganizerApp;


namespace SecureDataOrganizerApp
{
  class SidePanelViewManager
  {
    /// <summary>
    /// Every view needs a case in setModeBasedOnView, checkMainToolbarItemByView,
    /// getToolStripMenuItemByView, getSideViewByViewType and translateSidePanelView; a view missing
    /// from any of them reaches that switch's AssertFail.
    /// </summary>
    public enum SIDE_PANEL_VIEWS
    {
      spv__UNDEFINED,
      spv__VIEW,
      spv__EDIT,
      spv__PRINT,
      spv__PASSWORD_GENERATOR,
      spv__PROPERTIES,
      spv__ADDNEW,
      spv__BACKUP_AND_RESTORE,
      spv__HELP,
      spv__GETTING_STARTED
    }

    /// <summary>
    /// Decides which record-related dropdown items are visible. UNDEFINED holds only before the
    /// first view loads and after a close.
    /// </summary>
    public enum SIDE_PANEL_MODES
    {
      spm__UNDEFINED,
      spm__NEW_RECORD,
      spm__EXISTING_RECORD,
      spm__TOOLSANDHELP
    }


    private Panel m_containerPanel;
    private SplitContainer m_splitContainer;
    /// <summary>
    /// The close methods assert this is non-null in spm__EXISTING_RECORD mode and null in every
    /// other mode.
    /// </summary>
    private SecureDataRecord m_activeSecureDataRecord = null;
    private ISidePanel m_activeSideView = null;
    private SIDE_PANEL_VIEWS m_activeSideViewType = SIDE_PANEL_VIEWS.spv__UNDEFINED;
    private SIDE_PANEL_MODES m_activeSidePanelMode = SIDE_PANEL_MODES.spm__UNDEFINED;
    private ToolStripDropDownButton m_toolStripDropDownButton = null;
    private frmMain m_mainForm = null;
    /// <summary>
    /// Makes the saved or default splitter position apply only on the first successful view load;
    /// later loads keep the user's position and only widen the panel for a view's minimum width.
    /// </summary>
    private bool m_hasSplitterBeenSet = false;
    private static SidePanelViewManager m_sidePanelViewManagerInternalInstance = null;




    /// <summary>
    /// Creates the one instance and asserts that none exists yet, so a second call with arguments
    /// trips the assert before replacing it.
    /// </summary>
    public static SidePanelViewManager getSidePanelViewManager (Panel containerPanel, SplitContainer splitContainer, ToolStripDropDownButton toolStripDropDownButton, frmMain mainForm)
    {
      ErrorManager.Assert(m_sidePanelViewManagerInternalInstance == null);
      m_sidePanelViewManagerInternalInstance = new SidePanelViewManager (containerPanel, splitContainer, toolStripDropDownButton, mainForm);
      return m_sidePanelViewManagerInternalInstance;
    }


    /// <summary>
    /// Asserts that the four-argument overload has already run.
    /// </summary>
    public static SidePanelViewManager getSidePanelViewManager ()
    {
      ErrorManager.Assert(m_sidePanelViewManagerInternalInstance != null);
      return m_sidePanelViewManagerInternalInstance;
    }


    /// <summary>
    /// Lets callers test for the instance without tripping the assert in the parameterless
    /// accessor.
    /// </summary>
    public static bool doesSidePanelViewManagerExist ()
    {
      return m_sidePanelViewManagerInternalInstance != null;
    }


    private SidePanelViewManager (Panel containerPanel, SplitContainer splitContainer, ToolStripDropDownButton toolStripDropDownButton, frmMain mainForm)
    {
      ErrorManager.Assert(containerPanel != null);
      ErrorManager.Assert(splitContainer != null);
      ErrorManager.Assert(toolStripDropDownButton != null);
      ErrorManager.Assert(mainForm != null);
      m_containerPanel = containerPanel;
      m_splitContainer = splitContainer;
      m_toolStripDropDownButton = toolStripDropDownButton;
      m_mainForm = mainForm;
    }


    private SidePanelViewManager () { }


    public ISidePanel ActiveSidePanelView
    {
      get { return m_activeSideView; }
    }


    public SIDE_PANEL_VIEWS ActiveSidePanelViewType
    {
      get { return m_activeSideViewType; }
    }


    /// <summary>
    /// Offers Escape to the active view first. If the view does not consume it, the panel is asked
    /// to close. The result is true when either step succeeds, and false when no view is open or
    /// the view refuses to close.
    /// </summary>
    public bool ProcessEscape()
    {
      bool handled = false;

      if (m_activeSideView != null)
      {
        handled = m_activeSideView.processEscape();
      }

      if (handled)return true;

      if (m_activeSideView != null)
      {
        bool closeSucceeded = requestCloseActiveView();
        if (closeSucceeded)
        {
          return true;
        }
        else
        {
          return false;
        }
      }

      return false;
    }


    /// <summary>
    /// Sets the mode only; the caller applies it to the dropdown menu afterwards.
    /// </summary>
    private void setModeBasedOnView (SIDE_PANEL_VIEWS view)
    {
      switch (view)
      { 
        case SIDE_PANEL_VIEWS.spv__ADDNEW:
         m_activeSidePanelMode = SIDE_PANEL_MODES.spm__NEW_RECORD;
        break;
        case SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
        case SIDE_PANEL_VIEWS.spv__HELP:
        case SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
        case SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
         m_activeSidePanelMode = SIDE_PANEL_MODES.spm__TOOLSANDHELP;
        break;
        case SIDE_PANEL_VIEWS.spv__EDIT:
        case SIDE_PANEL_VIEWS.spv__PRINT:
        case SIDE_PANEL_VIEWS.spv__PROPERTIES:
        case SIDE_PANEL_VIEWS.spv__VIEW:
         m_activeSidePanelMode = SIDE_PANEL_MODES.spm__EXISTING_RECORD;
        break;
        default:
         ErrorManager.AssertFail(259232,  "Unhandled view: " + view);
         break;
      }
    }



    private void uncheckAllToolstripDropdownMenuItems()
    {
      // Only ToolStripMenuItem entries have Checked, so separators and other items are skipped.
      foreach (ToolStripItem anItem in m_toolStripDropDownButton.DropDownItems)
      {
        if (anItem is ToolStripMenuItem)
        {
          ((ToolStripMenuItem)anItem).Checked = false;
        }
      }
    }



    /// <param name="doForce">if true, panel will render on top of current panel regardless if panel is done or not.  Used when switching from an article to an attachment, eg</param>
    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord, bool doForce, bool suppressAudio)
    { 
      // Each overload passes a new dictionary because the full overload may Add an entry to it.
      return requestView (view, secureDataRecord, doForce, suppressAudio, new Dictionary <SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>());
    }


    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord, bool doForce, bool suppressAudio, bool isDebug)
    {
      return requestView(view, secureDataRecord, doForce, suppressAudio, new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(), isDebug);
    }


    /// <summary>
    /// Not forced, and with sound.
    /// </summary>
    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord)
    {
      return requestView(view, secureDataRecord, false, false, new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>());
    }


    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
    {
      return requestView(view, secureDataRecord, false, false, parameters);
    }




    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord, bool doForce, bool suppressAudio, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
    {
      return requestView(view, secureDataRecord, doForce, suppressAudio, parameters, false);
    }




    public bool requestView(SIDE_PANEL_VIEWS view, SecureDataRecord secureDataRecord, bool doForce, bool suppressAudio, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters, bool isDebug)
    {
      // Records whether a caller already holds the window-update lock, so this method only unlocks
      // a lock it took itself and leaves an outer lock in place.
      bool alreadyLocked = GeneralUtilities.IsMainFormWindowLockedViaLockWindowUpdate();
      try
      {
        // Abort if it's the same as the current view, just focus on it to ensure it's focused
        if (m_activeSideViewType == view && m_activeSecureDataRecord == secureDataRecord)
        {
          // Re-requesting the shown view for the same record replays no transition. It returns
          // false because nothing new was loaded, even though the existing view is refocused and
          // reactivated.
          if (!suppressAudio)
          {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__ALREADYOPEN);
          }

          ((UserControl)m_activeSideView).Focus();
          m_activeSideView.reactivate();
          return false;
        }

        bool canUnloadCurrentView;

        if (m_activeSideView != null)
        {
          canUnloadCurrentView = true;

          // A forced request skips requestClose, so the current view is torn down even if it would
          // have refused.
          if (!doForce)
          {
            canUnloadCurrentView = doRequestCloseActiveView();
          }

          // The lock is taken only after the current view has answered the close request.
          if (!alreadyLocked)
          {
            GeneralUtilities.DoLockMainFormWindow();
          }

          if (canUnloadCurrentView)
          {
            if (!suppressAudio)
            {
              SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TRANSITION_SIDE_VIEW);
            }

            // The view is told it is closing, and focus moves to the form's holder control before
            // the view is hidden, removed and disposed.
            m_activeSideView.prepareToBeClosed();
            GeneralUtilities.MainForm.setFocusToFocusHolder();

            ((UserControl)m_activeSideView).Visible = false;
            m_containerPanel.Controls.Remove((UserControl)m_activeSideView);
            ((UserControl)m_activeSideView).Dispose();
            m_activeSideView = null;
          }

          else
          {
            // The view refused to close. The old view, view type, mode and record all stay as they
            // were.
            if (!alreadyLocked)
            {
              GeneralUtilities.DoUnlockMainFormWindow();
            }

            return false;
          }
        }

        else
        {
          if (!alreadyLocked)
          {
            GeneralUtilities.DoLockMainFormWindow();
          }

          if (!suppressAudio)
          {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__OPENRECORDPANEL);
            // This tells the new view that an opening sound has already played. Dictionary.Add
            // throws on a duplicate key, so a caller's dictionary must not already hold this key;
            // otherwise the catch below ends the request with false.
            parameters.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__SUPPRESS_MASTER_PASSWORD_REQUEST_OPEN_SOUND, true);
          }
        }

        // Switching from VIEW to EDIT on the same record keeps its decrypted data. Showing a
        // different record clears the previous one's data first.
        if (secureDataRecord != m_activeSecureDataRecord)
        {
          if (m_activeSecureDataRecord != null)
          {
            m_activeSecureDataRecord.clearDecryptedData();
          }
        }


        m_activeSecureDataRecord = secureDataRecord;
        m_activeSideViewType = view;

        // Load the view, localizing the parameters
        ISidePanel viewToLoad = getSideViewByViewType(view, secureDataRecord, parameters);
        // The factory returns null only for a view type it does not handle.
        ErrorManager.Assert(viewToLoad != null);
        m_activeSideView = viewToLoad;


        // Sets panel mode and configures menu items for toolstrip
        setModeBasedOnView(view);
        m_toolStripDropDownButton.Text = translateSidePanelView(view);
        // Unchecking everything before checking the matching button leaves exactly one toolbar
        // button checked, or none for tool and help views.
        uncheckAllMainToolbarItems();
        checkMainToolbarItemByView(view);
        uncheckAllToolstripDropdownMenuItems();
        configureToolstripDropdownMenuByViewAndMode(view, m_activeSidePanelMode);

        // Set our text
        m_toolStripDropDownButton.Text = translateSidePanelView(view);

        // Highlight the relevant menu item
        ToolStripMenuItem menuItem = getToolStripMenuItemByView(view);
        // spv__ADDNEW has no dropdown entry, so no menu item is checked for it.
        if (menuItem != null)
        {
          menuItem.Checked = true;
        }

        // Load the view
        ((UserControl)viewToLoad).Dock = DockStyle.Fill;
        // The control is added to the panel before the splitter is adjusted, and
        // handleSuccessfulRequestViewTransition also fires the view's post-show actions while the
        // window is still locked.
        m_containerPanel.Controls.Add((UserControl)viewToLoad);
        handleSuccessfulRequestViewTransition(viewToLoad.getEnforcedMininumWidth());

        // Unlocking comes before focus and the post-unlock hook, so the view's post-unlock actions
        // run with painting enabled again.
        if (!alreadyLocked)
        {
          GeneralUtilities.DoUnlockMainFormWindow();
        }

        ((UserControl)m_activeSideView).Focus();
        sideViewPanelPostUnlock(); 
        
        return true;
      }

      catch (Exception ex)
      {
        // A lock taken here is released, so the main window paints again.
        if (!alreadyLocked)
        {
          GeneralUtilities.DoUnlockMainFormWindow();
        }
        // Every exception ends the request with false after it has been reported.
        ErrorManager.HandleException(ex);
        return false;
      }
    }


    /// <summary>
    /// Covers the five record buttons; tool and help views leave all of them unchecked.
    /// </summary>
    private void uncheckAllMainToolbarItems ()
    {
      m_mainForm.tbNew.Checked = false;
      m_mainForm.tbEdit.Checked = false;
      m_mainForm.tbOpen.Checked = false;
      m_mainForm.tbPrint.Checked = false;
      m_mainForm.tbProperties.Checked = false;

    }

    private void checkMainToolbarItemByView (SIDE_PANEL_VIEWS view)
    { 
      switch (view)
      { 
        case SIDE_PANEL_VIEWS.spv__ADDNEW:
          m_mainForm.tbNew.Checked = true;
          break;

        case SIDE_PANEL_VIEWS.spv__EDIT:
          m_mainForm.tbEdit.Checked = true;
          break;

        case SIDE_PANEL_VIEWS.spv__PRINT:
          m_mainForm.tbPrint.Checked = true;
          break;

        case SIDE_PANEL_VIEWS.spv__PROPERTIES:
          m_mainForm.tbProperties.Checked = true;
          break;

        case SIDE_PANEL_VIEWS.spv__VIEW:
          m_mainForm.tbOpen.Checked = true;
          break;

        case SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
        case SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
        case SIDE_PANEL_VIEWS.spv__HELP:
        case SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
          break;
        
        default:
         ErrorManager.AssertFail(764523,  "Unhandled view: " + view);
         break;
      }
    }



    /// <summary>
    /// Only spm__EXISTING_RECORD shows the four record items and both separators; the new-record
    /// and tools/help modes hide the same six. Items are looked up by name, and the key indexer
    /// returns null for an unknown name, which makes the Visible assignment throw.
    /// </summary>
    private void configureToolstripDropdownMenuByViewAndMode(SIDE_PANEL_VIEWS view, SIDE_PANEL_MODES mode)
    {
      switch (mode)
      { 
        case SIDE_PANEL_MODES.spm__EXISTING_RECORD:
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_ViewRecord"].Visible = true;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_EditRecord"].Visible = true;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_PrintRecord"].Visible = true;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_RecordProperties"].Visible = true;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator1"].Visible = true;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator2"].Visible = true;

         break;

        case SIDE_PANEL_MODES.spm__NEW_RECORD:
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_ViewRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_EditRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_PrintRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_RecordProperties"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator1"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator2"].Visible = false;
         break;

        case SIDE_PANEL_MODES.spm__TOOLSANDHELP:
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_ViewRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_EditRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_PrintRecord"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_RecordProperties"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator1"].Visible = false;
         m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Separator2"].Visible = false;
         break;
        
        default:
         ErrorManager.AssertFail (613341,  "Unhandled mode: " + mode);
         break;
      }
    }




    /// <summary>
    /// The returned item is checked by requestView; a name that matches nothing gives null, which
    /// requestView skips.
    /// </summary>
    private ToolStripMenuItem getToolStripMenuItemByView (SIDE_PANEL_VIEWS view)
    {
      switch (view)
      { 
        case SIDE_PANEL_VIEWS.spv__ADDNEW:
         return null;
        case SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_BackupAndRestore"];
        case SIDE_PANEL_VIEWS.spv__EDIT:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_EditRecord"];
        case SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_GettingStarted"];
        case SIDE_PANEL_VIEWS.spv__HELP:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_Help"];
        case SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_PasswordGenerator"];
        case SIDE_PANEL_VIEWS.spv__PRINT:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_PrintRecord"];
        case SIDE_PANEL_VIEWS.spv__PROPERTIES:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_RecordProperties"];
        case SIDE_PANEL_VIEWS.spv__VIEW:
         return (ToolStripMenuItem)m_toolStripDropDownButton.DropDownItems["mnuSidePanelView_ViewRecord"];
        default:
         ErrorManager.AssertFail(853341,  "Unhandled view: " + view);
         return null;
      }      
    }




    /// <summary>
    /// Called at the end of handleSuccessfulRequestViewTransition, after the control is in the
    /// panel and the splitter is placed.
    /// </summary>
    public void sideViewPanelShown()
    {
      ErrorManager.Assert(m_activeSideView != null);
      m_activeSideView.handlePostShowActions();
    }


    /// <summary>
    /// Called by requestView after any lock it took has been released.
    /// </summary>
    public void sideViewPanelPostUnlock()
    {
      ErrorManager.Assert(m_activeSideView != null);
      m_activeSideView.handlePostUnlockWindowActions();
    }


    /// <summary>
    /// Static factory. EDIT and ADDNEW build the same control with a different startup mode, and
    /// the four tool and help views receive only the parameters, not the record.
    /// </summary>
    public static ISidePanel getSideViewByViewType(SIDE_PANEL_VIEWS viewType, SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
    {
      switch (viewType)
      { 
        case SIDE_PANEL_VIEWS.spv__EDIT:
         return new SidePanel_EditRecord_UserControl (SidePanel_EditRecord_UserControl.EDIT_STARTUP_MODE.esm__EDIT, secureDataRecord, parameters);
        
        case SIDE_PANEL_VIEWS.spv__ADDNEW:
         return new SidePanel_EditRecord_UserControl(SidePanel_EditRecord_UserControl.EDIT_STARTUP_MODE.esm__ADD, secureDataRecord, parameters);

        case SIDE_PANEL_VIEWS.spv__PRINT:
         return new SidePanel_PrintRecord_UserControl (secureDataRecord, parameters);

        case SIDE_PANEL_VIEWS.spv__PROPERTIES:
          return new SidePanel_RecordProperties_UserControl(secureDataRecord, parameters);
        
        case SIDE_PANEL_VIEWS.spv__VIEW:
          return new SidePanel_ViewRecord_UserControl(secureDataRecord, parameters);

        case SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
          return new SidePanel_PasswordGenerator_UserControl(parameters);

        case SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
          return new SidePanel_BackupAndRestore_UserControl(parameters);

        case SIDE_PANEL_VIEWS.spv__HELP:
          return new SidePanel_Help_UserControl(parameters);

        case SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
          return new SidePanel_GettingStarted_UserControl(parameters);

        default:
          ErrorManager.AssertFail(682742,  "Unhandled viewType: " + viewType);
         return null;
      }      
    }




    public bool requestView(SIDE_PANEL_VIEWS view)
    {  
      // Switches view while keeping the current record, so its decrypted data survives the switch.
      return requestView (view, m_activeSecureDataRecord);
    }






    /// <summary>
    /// Closes without asking the view through requestClose. It locks and unlocks the window
    /// unconditionally rather than checking for an existing lock as requestView does.
    /// </summary>
    public void forceCloseActiveView()
    {
      // In existing-record mode a record must be set; in any other mode none may be.
      if (m_activeSidePanelMode == SIDE_PANEL_MODES.spm__EXISTING_RECORD)
      { 
        ErrorManager.Assert (m_activeSecureDataRecord != null);
      }

      else
      {
        ErrorManager.Assert(m_activeSecureDataRecord == null);
      }


      ErrorManager.Assert(m_activeSideView != null);

      GeneralUtilities.DoLockMainFormWindow();
      handleCommonCloseActions();

      GeneralUtilities.DoUnlockMainFormWindow();
    }


    /// <summary>
    /// Shared by both close paths. It collapses the data panel, re-enables the add-new link, clears
    /// the record's decrypted data, moves focus to the record list, and hides, disposes and
    /// detaches the control.
    /// </summary>
    private void handleCommonCloseActions ()
    { 
      SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CLOSERECORDPANEL);




      uncheckAllMainToolbarItems();
      m_mainForm.setDataPanelCollapsed(true);

      m_mainForm.llAddNewRecord.Enabled = true;
      m_activeSideView.prepareToBeClosed();

      if (m_activeSecureDataRecord != null)
      {
        m_activeSecureDataRecord.clearDecryptedData ();
      }

      GeneralUtilities.MainForm.lvSecureDataRecords.Focus();
      ((UserControl)m_activeSideView).Visible = false;
      ((UserControl)m_activeSideView).Dispose();
      m_containerPanel.Controls.Remove((UserControl)m_activeSideView);
      ((UserControl)m_activeSideView).Parent = null;

      // Resetting all four fields means a later request for the same view and record loads a fresh
      // control instead of taking the already-open branch in requestView.
      m_activeSideView = null;
      m_activeSideViewType = SIDE_PANEL_VIEWS.spv__UNDEFINED;
      m_activeSidePanelMode = SIDE_PANEL_MODES.spm__UNDEFINED;
      m_activeSecureDataRecord = null;

    }

    /// <summary>
    /// requestCloseActiveView assumes rest of sidepanel is not locked.  
    /// </summary>
    public bool requestCloseActiveView()
    {
      if (m_activeSidePanelMode == SIDE_PANEL_MODES.spm__EXISTING_RECORD)
      {
        ErrorManager.Assert (m_activeSecureDataRecord != null);
      }

      else
      {
        ErrorManager.Assert(m_activeSecureDataRecord == null);
      }

      ErrorManager.Assert(m_activeSideView != null);

      GeneralUtilities.DoLockMainFormWindow();

      // The view can refuse; in that case the panel stays open but the lock is still released
      // below.
      bool canClose = doRequestCloseActiveView();

      if (canClose)
      {
        handleCommonCloseActions();
      }


      GeneralUtilities.DoUnlockMainFormWindow();

      return canClose;
    }




    private bool doRequestCloseActiveView()
    {
      // With no active view this is false without calling into anything.
      return m_activeSideView != null && m_activeSideView.requestClose();
    }




    /// <summary>
    /// Provides the dropdown button text; each view has its own title.
    /// </summary>
    private static string translateSidePanelView(SIDE_PANEL_VIEWS view)
    {
      switch (view)
      { 
        case SIDE_PANEL_VIEWS.spv__ADDNEW:
          return "New Record";
        case SIDE_PANEL_VIEWS.spv__BACKUP_AND_RESTORE:
          return "Backup and Restore";
        case SIDE_PANEL_VIEWS.spv__EDIT:
          return "Edit Record";
        case SIDE_PANEL_VIEWS.spv__GETTING_STARTED:
          return "Getting Started";
        case SIDE_PANEL_VIEWS.spv__HELP:
          return "Secure Data Organizer Help";
        case SIDE_PANEL_VIEWS.spv__PASSWORD_GENERATOR:
          return "Password Generator";
        case SIDE_PANEL_VIEWS.spv__PRINT:
          return "Print Record";
        case SIDE_PANEL_VIEWS.spv__PROPERTIES:
          return "Record Properties";
        case SIDE_PANEL_VIEWS.spv__VIEW:
          return "View Record";
        default:
         ErrorManager.AssertFail(583342,  "Unhandled view: " + view);
         return "{error}";
      }
    }


    /// <summary>
    /// Runs after the new control is in the container. It places the splitter once per session,
    /// widens the side panel if the view demands it, then fires the view's post-show actions.
    /// </summary>
    private void handleSuccessfulRequestViewTransition(int enforcedMinimumWidth)
    {
      // Shown before the splitter is set: Mono puts back the old distance when a collapsed panel
      // is shown again.
      m_mainForm.setDataPanelCollapsed(false);
      if (!m_hasSplitterBeenSet)
      {
        try
        {
          // -1 is the default when no saved value exists, and it selects the computed default
          // below.
          int splitterDistance = RegistryManager.readRegistryKeyIntForActiveUser("MainFormSplitterLocation", -1);
          if (splitterDistance == -1)
          {
            // Gives the list two thirds of the width: a 900-pixel container gives 600, raised to
            // Panel1MinSize if that is larger (say 650 gives 650).
            double percentSplit = (double)2 / (double)3;
            int defaultSplitterDistance = (int)(m_splitContainer.Width * percentSplit);
            if (defaultSplitterDistance < m_splitContainer.Panel1MinSize)
            {
              defaultSplitterDistance = m_splitContainer.Panel1MinSize;
            }

            m_splitContainer.SplitterDistance = defaultSplitterDistance;
          }

          else
          {
            m_splitContainer.SplitterDistance = splitterDistance;
          }
        }

        catch (Exception)
        {
          // When reading or applying the saved value throws, the container's current distance is
          // written back so the next read returns a value the container already holds.
          RegistryManager.writeRegistryKeyIntForActiveUser("MainFormSplitterLocation", m_splitContainer.SplitterDistance);          
        }
      }

      // Adjust split container if necessary
      int rightSideWidth = 0;
      // Example: width 1000, distance 700, splitter 4 gives 296. A view needing 350 moves the
      // splitter to 1000 − 350 − 4 = 646.
      rightSideWidth = m_splitContainer.Width - m_splitContainer.SplitterDistance - m_splitContainer.SplitterWidth;

      if ((enforcedMinimumWidth > 0) && (rightSideWidth < enforcedMinimumWidth))
      {
        int newDistance = (m_splitContainer.Width - enforcedMinimumWidth - m_splitContainer.SplitterWidth);
        // A container narrower than the required width would give a negative distance, so it is
        // clamped to 0.
        if (newDistance < 0) newDistance = 0;
        m_splitContainer.SplitterDistance = newDistance;
      }

      // Set even when the registry step threw, so the initial placement is attempted only once.
      m_hasSplitterBeenSet = true;
      m_mainForm.manuallyResizeSideViewToolStripButton();

      sideViewPanelShown();
    }


    /// <summary>
    /// Forwarded whatever record is shown; the active view decides whether the rename concerns it.
    /// </summary>
    public void handleRecordRenamed(SecureDataRecord secureDataRecord)
    {
      if (m_activeSideView != null)
      {
        m_activeSideView.handleRecordRenamed(secureDataRecord);
      }
    }


    /// <summary>
    /// Closes the panel, without asking the view, only when the deleted record is the one it shows;
    /// other deletions leave the panel alone.
    /// </summary>
    public void handleRecordDeleted(SecureDataRecord secureDataRecord)
    {
      if (m_activeSideView != null)
      {
        if (secureDataRecord == m_activeSecureDataRecord)
        {          
          forceCloseActiveView ();
        }
      }
    }


    public SecureDataRecord ActiveSecureDataRecord
    {
      get
      {
        return m_activeSecureDataRecord;
      }
    }

  }
}
