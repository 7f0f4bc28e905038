/*
 * Builds the main window and moves it between three screens: a logon screen when no user is
 * active, an error screen, and the records list for a logged-in user. The constructor places the
 * form off screen using saved geometry, wires the IPC control, thread delegates and list sorter,
 * then calls initializeForNoUser or initializeForUser for the default user. initializeForUser
 * loads the user's records file, letting the user locate it if loading fails. It then subscribes
 * to data-model changes and restores layout, view, grouping and sort from per-user registry keys.
 * refreshListview fills the list with items whose Tag holds their SecureDataRecord, groups them by
 * first letter or type, and sorts them through the shared m_listViewItemComparer. The column and
 * order it sorts by are also kept in m_activeSortColumnIndex and m_activeSortOrder.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Windows.Forms;
using System.Management;
using System.Media;
using System.Security.Cryptography;

namespace SecureDataOrganizerApp
{
    partial class frmMain : Form
    {
        /// <summary>
        /// Set as lvSecureDataRecords.ListViewItemSorter in the constructor. handleSortUpdate
        /// changes its column, order and comparer type in place, so each Sort() call uses the
        /// latest settings.
        /// </summary>
        ListViewItemComparer m_listViewItemComparer = new ListViewItemComparer();

        /// <summary>
        /// Added to the form as a zero-size but visible child, so it gets a window without being
        /// seen. Its message event is routed to handleIncomingSecureDataOrganizerMessage.
        /// </summary>
        private IPCManagerUserControl m_ipcManagerUserControl = new IPCManagerUserControl();

        /// <summary>
        /// Stays true for the whole constructor and is cleared only on its last successful step; if
        /// the constructor's try block throws, it stays true.
        /// </summary>
        private bool m_isInitializing = true;

        private Random m_random = new Random();
        /// <summary>
        /// The view to return to once the list has records again. It is captured only on the first
        /// switch to LargeIcon for an empty list, so later empty refreshes do not overwrite it with
        /// LargeIcon.
        /// </summary>
        private View m_previousListViewView = View.Details;

        /// <summary>
        /// Paired with m_activeSortColumnIndex. A second click on the same column flips this value.
        /// </summary>
        SortOrder m_activeSortOrder = SortOrder.Ascending;

        object m_isHandlingEnterForOpen_LockObject = new object();

        /// <summary>
        /// Chooses which SplitContainer panel holds the data panel: Panel2 when true, Panel1 when
        /// false. The collapse getter and setter both read it.
        /// </summary>
        private bool m_dataPanelIsOnRight = true;

        #region Form Utilities

        /// <summary>
        /// Saved top, left, width and height read as -1 when absent. The set is rejected as a whole
        /// if any of them is missing, too small, equal to -32000, or far off the top or left edge.
        /// A rejected set is replaced by a centred default size. With doPositionOffScreen the form
        /// is put just past the left edge so it can be built unseen. Only an on-screen placement
        /// sets m_hasBeenPositionedOnScreen.
        /// </summary>
        private void positionFormFromRegistry(Boolean doPositionOffScreen)
        {
            int top = RegistryManager.readRegistryKeyInt("MainFormTop", -1);
            int left = RegistryManager.readRegistryKeyInt("MainFormLeft", -1);
            int width = RegistryManager.readRegistryKeyInt("MainFormWidth", -1);
            int height = RegistryManager.readRegistryKeyInt("MainFormHeight", -1);
                        
            // Example: width 80 fails the 100-pixel minimum, and left -2500 fails the -2000 limit;
            // either one alone sends the form to the default size.
            if ((top == -1) || (left == -1) || (width < 100) || (height < 100) || (top == -32000) || (left == -32000) || (top < -200) || (left < -2000))
            {
                //invalid registry settings
                int windowWidth = (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.7);
                // Example: a 1920x1040 working area gives 1344x884, which the caps below cut to
                // 1024x800. Top is then (1040-800)/2 = 120.
                int windowHeight = (int)(Screen.PrimaryScreen.WorkingArea.Height * 0.85);

                windowWidth = Math.Min(1024, windowWidth);
                windowHeight = Math.Min(800, windowHeight);

                this.Width = windowWidth;
                this.Height = windowHeight;

                this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
                int defaultLeft = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;

                if (doPositionOffScreen)
                {
                    // Example: a width of 1024 gives Left = -1044, fully past the left edge with a
                    // 20-pixel gap.
                    this.Left = (-1 * this.Width) - 20;
                }
                else
                {
                    this.Left = defaultLeft;
                }
            }
            else //valid registry settings
            {
                this.Top = top;

                if (doPositionOffScreen)
                {
                    // Uses the saved width, because this.Width has not been assigned yet on this
                    // branch.
                    this.Left = (-1 * width) - 20;
                }
                else
                {
                    this.Left = left;
                }

                this.Width = width;
                this.Height = height;
            }

            // The maximized flag is read from the active user's keys and applies whichever branch
            // set the geometry.
            if (RegistryManager.readRegistryKeyBoolForActiveUser("MainFormIsMaximized", false) == true)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                this.WindowState = FormWindowState.Normal;
            }

            if (doPositionOffScreen == false)
            {
                m_hasBeenPositionedOnScreen = true;
            }
        }
        #endregion

        #region Public Utility Methods

        /// <summary>
        /// Falls back to 70% of the primary working-area width when the key is absent, e.g. 1920
        /// gives 1344. Unlike positionFormFromRegistry, this fallback has no 1024 cap.
        /// </summary>
        public static int getWidthFromRegistry()
        {
            int width = RegistryManager.readRegistryKeyIntForActiveUser("MainFormWidth", -1);
            
            if (width < 0)
            {
                return (int)(Screen.PrimaryScreen.WorkingArea.Width * 0.7);
            }
            return width;
        }

        public Boolean isDataPanelCollapsed()
        {
            // m_dataPanelIsOnRight picks the panel, so callers need not know which side the data
            // panel is on.
            if (m_dataPanelIsOnRight)
            {
                return splitContainer1.Panel2Collapsed;
            }
            return splitContainer1.Panel1Collapsed;
        }

        public void setDataPanelCollapsed(Boolean isCollapsed)
        {
            if (m_dataPanelIsOnRight)
            {
                splitContainer1.Panel2Collapsed = isCollapsed;
            }
            else
            {
                splitContainer1.Panel1Collapsed = isCollapsed;
            }
            // Repaints the caption panel above the list after the split layout changes.
            panelMainListviewCaption.Refresh();
        }

        /// <summary>
        /// ListViewViewMode defaults to 1, which is View.Details in the WinForms View enum. A
        /// stored value outside the five views leaves the current view unchanged. A grouping value
        /// outside the three handled modes calls no grouping method.
        /// </summary>
        private void configureListViewGroupingAndViewFromRegistry(String secureDataManagerUserID)
        {
            View v = (View)RegistryManager.readRegistryKeyIntForActiveUser("ListViewViewMode", 1);//1 = Detail
            // Read before the view is set, since setting the view stores the grouping in effect.
            GROUP_BY_TYPES groupByMode = (GROUP_BY_TYPES)RegistryManager.readRegistryKeyIntForActiveUser("ListViewGroupByMode", 1);

            if (v == View.Details)
            {
                doViewDetails();
            }
            else if (v == View.LargeIcon)
            {
                doViewIcons();
            }
            else if (v == View.List)
            {
                doViewList();
            }
            else if (v == View.SmallIcon)
            {
                doViewSmallIcons();
            }
            else if (v == View.Tile)
            {
                doViewTiles();
            }



            if (groupByMode == GROUP_BY_TYPES.gbt__DO_NOT_GROUP)
            {
                doGroupingDoNotGroup();
            }
            else if (groupByMode == GROUP_BY_TYPES.gbt__GROUP_BY_NAME)
            {
                doGroupingGroupByName();
            }
            else if (groupByMode == GROUP_BY_TYPES.gbt__GROUP_BY_TYPE)
            {
                doGroupingGroupByType();
            }
        }

        /// <summary>
        /// The focus-holder button is sized 0x0 in the constructor, so focusing it takes keyboard
        /// focus off the visible controls without any visible change. CanFocus is false while it is
        /// hidden or disabled, so the call is skipped then.
        /// </summary>
        public void setFocusToFocusHolder()
        {
            if (btnFocusHolder.CanFocus)
            {
                btnFocusHolder.Focus();
            }
        }
        #endregion

        #region Initialization and Cleanup Methods        

        /// <summary>
        /// Order matters here. The handle and static managers come first, then muted sound and
        /// off-screen placement so startup is silent and unseen. Next come the delegates and the
        /// side panel manager that the init paths use. Any exception clears the restart flag and is
        /// passed to ErrorManager.
        /// </summary>
        public frmMain()
        {
            try
            {
                m_isInitializing = true;

                InitializeComponent();
                // Both the list and the form use the system icon-title font rather than the
                // designer's font.
                lvSecureDataRecords.Font = SystemFonts.IconTitleFont;
                this.Font = SystemFonts.IconTitleFont;
                // The menu bar's captions have fixed widths made for the designer's font; they are
                // sized to the system font instead, so that they show whole.
                foreach (ToolStripItem menuBarItem in menuStrip1.Items)
                {
                    menuBarItem.AutoSize = true;
                }
                // Mono sizes a toolbar text box to its text, so the emptied find box would get no
                // width at the next toolbar layout; it keeps at least the width of its hint text.
                txtFindSearchText.TextBox.MinimumSize = new Size(txtFindSearchText.Width, 0);

                // Forces the form's native window to be created now, while the form is still
                // hidden.
                this.CreateHandle();

                GeneralUtilities.STATIC_INITIALIZER();

                GeneralUtilities.MainForm = this;

                lvSecureDataRecords.SmallImageList = ImageListManager.SmallImageList;
                lvSecureDataRecords.LargeImageList = ImageListManager.LargeImageList;

                statusBarLabelMasterPasswordIsSaved.Alignment = ToolStripItemAlignment.Right;
                statusBarLabelMasterPasswordIsSaved.Visible = false;


                // Zero size makes this button an invisible focus target; see
                // setFocusToFocusHolder.
                btnFocusHolder.Size = new Size(0, 0);

                // Sound stays muted during startup. The init paths later clear TemporaryMute, and
                // initializeForUser re-reads the master mute setting from the registry.
                SoundManager.SetMasterMuteOn();
                SoundManager.TemporaryMute = true;

                this.TransparencyKey = Color.Empty;
                this.AllowTransparency = false;

                // Placed off screen first; handleRestoreMainConsole, or showing the form in
                // initializeForUser, brings it into view later.
                positionFormFromRegistry(true);//doPositionOffPrimaryScreen
                
                enableDoubleBuffering();

                notifyIconSystemTray.Text = "Secure Data Organizer\nRight-Click for Menu\nDouble-Click to Open";

                initializeSplitterCursor();

                EncryptionManager.STATIC_INITIALIZER();

                SessionManager.RegisterForLockNotifications();

                // Stored delegates for work arriving from other threads. The poller delegate is
                // handed to AssociationsDataInterface in initializeForUser.
                m_delegateHandleBrowserOrPasswordPollerThreadEvent = WorkerMainGuiThread_HandleBrowserPollerOrPasswordWindowPollerThreadEvent;
                m_delegateHandleUpdatePasswordIsRememberedStatusLabelVisibility = WorkerMainGuiThread_HandleUpdateMasterPasswordRememberedStatusLabel;
                m_delegateHandleCheckForUpdateResult = WorkerMainGuiThread_HandleCheckForUpdateResult;

                m_ipcManagerUserControl.EventSecureDataOrganizerMessageReceived += new IPCManagerUserControl.SecureDataOrganizerMessageReceivedHandler(handleIncomingSecureDataOrganizerMessage);
                m_ipcManagerUserControl.Size = new Size(0, 0);
                m_ipcManagerUserControl.Visible = true;
                this.Controls.Add(m_ipcManagerUserControl);

                UserManager.initialize();
                // Must be created before initializeForUser, since refreshListview reads
                // m_sidePanelViewManager.ActiveSecureDataRecord.
                m_sidePanelViewManager = SidePanelViewManager.getSidePanelViewManager(this.panelSideViewContainer, this.splitContainer1, this.tbSidePanelView, this);
                //set ListView Comparer
                lvSecureDataRecords.ListViewItemSorter = m_listViewItemComparer;

                SecureDataOrganizerUser defaultUser = UserManager.getDefaultUser();


                // Held true across both init paths and cleared only after them, just before
                // m_isInitializing.
                m_isUpdatingColumnWidthsProgramatically = true;


                // No default user exists, so the logon screen is built and restored on screen.
                if (defaultUser == null)
                {
                    //no users exist
                    SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__WELCOME, false);
                    
                    initializeForNoUser();
                    handleRestoreMainConsole(false);//do not set top left
                    
                    // Lets the restored window process pending messages before the logon control's
                    // post-shown actions run.
                    Application.DoEvents();

                    if (m_logonUserControl != null)
                    {
                        m_logonUserControl.DoPostShownActions();
                    }
                }
                else
                {
                    //one or more users exist
                    initializeForUser(defaultUser);
                }

                // Reading the flag also clears it, so the restart balloon shows once per restart;
                // it stays up for 15 seconds.
                Boolean wasRestarted = GeneralUtilities.TestAndClearWasRestartedRegistryFlag();

                if (wasRestarted)
                {
                    m_lastBalloonTipShownWasToGetNewVersion = false;
                    this.notifyIconSystemTray.ShowBalloonTip(15000, "Secure Data Organizer Was Restarted", "Secure Data Organizer has been restarted after encountering an error. No data loss occured. If this problem persists, please contact Garritix technical support at www.garritix.com.", ToolTipIcon.Warning);
                }

                m_isUpdatingColumnWidthsProgramatically = false;
                m_isInitializing = false;

                // Passes whether the logon screen is showing, i.e. whether no user was logged in
                // at startup.
                ConsiderCheckForUpdatesOnStartup(m_logonUserControl != null);
            }
            catch (Exception ex)
            {
                // The restart flag is cleared first. A failure while clearing it is only written
                // to standard error, so the original exception still reaches ErrorManager.
                try
                {
                    GeneralUtilities.ClearWasRestartedAfterErrorFlag();//interupt restart
                }
                catch (Exception ex2)
                {
                    Console.Error.WriteLine(ex2);
                }

                ErrorManager.HandleException(ex);
            }
            //form load finished
        }

        /// <summary>
        /// Returns the form to the logon screen and is used both at startup and when a user's data
        /// file cannot be loaded. It asserts that no logon control exists yet and forgets the saved
        /// master password. It then saves and clears the active user, empties the list, and hides
        /// or disables menus, toolbars and the status bar. Finally it closes both data interfaces
        /// and docks a new LogonUserControl over the form.
        /// </summary>
        private void initializeForNoUser()
        {
            GeneralUtilities.DoLockMainFormWindow();
            ErrorManager.Assert(m_logonUserControl == null, 88772398);
            SoundManager.SetMasterMuteOn();

            m_mainDataAreaDisplayed = false;//hide main data area

            SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__LOGOUT_SDM);

            if (UserManager.ActiveUser != null)
            {
                // Must run before ActiveUser is set to null, because it saves settings for the
                // active user.
                SaveUserRegistrySettingsForActiveUser();
            }

            UserManager.ActiveUser = null;

            m_logonUserControl = new LogonUserControl(this);

            GeneralUtilities.clearAllListViewItemTags(lvSecureDataRecords);
            lvSecureDataRecords.Items.Clear();
            
            toolStripContainer1.Visible = false;            
            menuStrip1.Visible = false;
            tbSidePanelView.Enabled = false;
            toolStripSideView.Enabled = false;
            menuStrip1.Enabled = false;
            toolStripMain.Enabled = false;
            toolStripContainer1.Enabled = false;
            statusStripMain.Visible = false;

            
            // Detaching the handler before the interface is nulled keeps the old data model from
            // calling back. It also keeps the null-handler assert in initializeForUser true on the
            // next login.
            if (m_secureDataRecordsEventChangedHandler != null)
            {
                m_secureDataRecordsDataInterface.EventDataModelChanged -= m_secureDataRecordsEventChangedHandler;
                m_secureDataRecordsEventChangedHandler = null;
            }

            // Close is static; the instance field is cleared separately so no stale reference
            // stays.
            SecureDataRecordsDataInterface.Close();
            m_secureDataRecordsDataInterface = null;

            AssociationsDataInterface.Close();
            m_assocationsDataInterface = null;

            

            //done ui clean up
            m_logonUserControl.Dock = DockStyle.Fill;
            this.Controls.Add(m_logonUserControl);
            SoundManager.TemporaryMute = false;
            m_logonUserControl.Visible = true;
            m_logonUserControl.Focus();
            GeneralUtilities.DoUnlockMainFormWindow();
        }        

        /// <summary>
        /// Shows ErrorUserControl in place of everything else. It sets m_isFatalError and hides the
        /// data area. It then tears down the list, toolbars, data interfaces, UserManager and any
        /// logon control before docking the error control and playing the Hand system sound.
        /// </summary>
        public void initializeForError(SecureDataOrganizerError error)
        {
            GeneralUtilities.DoLockMainFormWindow();
            m_isFatalError = true;

            m_mainDataAreaDisplayed = false;//do not show main data area
                        
            ErrorUserControl errorUserControl = new ErrorUserControl(error);

            GeneralUtilities.clearAllListViewItemTags(lvSecureDataRecords);
            lvSecureDataRecords.Items.Clear();

            //actions before showing error ui            
            toolStripContainer1.Visible = false;
            
            menuStrip1.Visible = false;

            tbSidePanelView.Enabled = false;
            menuStrip1.Enabled = false;
            toolStripSideView.Enabled = false;
            toolStripMain.Enabled = false;
            toolStripContainer1.Enabled = false;

            statusStripMain.Visible = false;

            
            if (m_secureDataRecordsEventChangedHandler != null)
            {
                m_secureDataRecordsDataInterface.EventDataModelChanged -= m_secureDataRecordsEventChangedHandler;
                m_secureDataRecordsEventChangedHandler = null;
            }

            SecureDataRecordsDataInterface.Close();
            m_secureDataRecordsDataInterface = null;

            AssociationsDataInterface.Close();
            m_assocationsDataInterface = null;

            UserManager.Close();

            if (m_logonUserControl != null)
            {
                m_logonUserControl.Visible = false;
                this.Controls.Remove(m_logonUserControl);
                m_logonUserControl.Dispose();
                m_logonUserControl = null;
            }

            errorUserControl.Dock = DockStyle.Fill;
            this.Controls.Add(errorUserControl);

            SoundManager.TemporaryMute = false;
            SoundManager.PlaySystemSound(SystemSounds.Hand);
            errorUserControl.Visible = true;
            errorUserControl.Focus();

            // Lets the form process pending layout before its position is checked.
            Application.DoEvents();

            // If the form is still at its off-screen start position (e.g. Left = -1044), it is
            // centred on the primary working area so the error is visible.
            if ((this.Left < -50) || (this.Top < -50))
            {
                this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
                this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            }

            handleRestoreMainConsole(true, true, Point.Empty);
            GeneralUtilities.DoUnlockMainFormWindow();
        }

        /// <summary>
        /// Loads the user's records file and builds the main data area. TemporaryMute and the
        /// column-width flag stay set during setup. If loading fails and the user does not locate a
        /// file, the method falls back to the logon screen and returns early.
        /// </summary>
        private void initializeForUser(SecureDataOrganizerUser secureDataManagerUser)
        {
            m_isUpdatingColumnWidthsProgramatically = true;
            SoundManager.TemporaryMute = true;
            ErrorManager.Assert(secureDataManagerUser != null, 335327);

            UserManager.ActiveUser = secureDataManagerUser;

            bool isFileValid = false;
            bool doLoop = true;
            
            String secureDataRecordsFilePath = null;
            String assocationsFilePath = null;

            // Example: the first load returns null, the user answers Yes and picks a file. The
            // user's path is updated and saved, the loop reads the new path, and the load is tried
            // again. Answering No or cancelling the dialog ends the loop with isFileValid false.
            while (doLoop == true)
            {
                // Re-read on each pass because the locate branch changes the user's
                // RecordsDataFilePath.
                secureDataRecordsFilePath = UserManager.ActiveUser.RecordsDataFilePath;
                assocationsFilePath = UserManager.ActiveUser.AssociationsDataFilePath;

                m_secureDataRecordsDataInterface = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(secureDataRecordsFilePath);
                
                
                if (m_secureDataRecordsDataInterface == null)
                {
                    //data file could not be loaded
                    DialogResult dr = MessageBox.Show(this, "Secure Data Organizer was unable to load the Secure Data Records file for user \"" + secureDataManagerUser.DisplayName + "\". It is either missing or corrupt.\n\nWould you like to try to locate this file yourself? If not, you will be taken to the logon screen.", "Unable to Logon", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    
                    
                    if (dr == DialogResult.Yes)
                    {
                        // The located file becomes the user's data file, and loading is tried
                        // again; cancelling the search ends the loop.
                        OpenFileDialog locateDataFileDialog = new OpenFileDialog();
                        locateDataFileDialog.Filter = "Secure Data Organizer Data Files (*.xml)|*.xml|All Files (*.*)|*.*";
                        locateDataFileDialog.Title = "Locate Data File...";
                        isFileValid = false;
                        doLoop = (locateDataFileDialog.ShowDialog(this) == DialogResult.OK);
                        if (doLoop)
                        {
                            secureDataManagerUser.RecordsDataFilePath = locateDataFileDialog.FileName;
                            UserManager.updateSecureDataOrganizerUser(secureDataManagerUser);
                        }
                    }
                    else
                    {
                        isFileValid = false;
                        doLoop = false;
                    }
                }
                else
                {
                    //data file loaded
                    isFileValid = true;
                    doLoop = false;
                }
            }
            //isFileValid determins if the file was loaded, and therefore that initialization is complete

            if (isFileValid == false)
            {
                // Cleared before initializeForNoUser so that it does not save registry settings
                // for a user whose data file failed to load.
                UserManager.ActiveUser = null;
                SoundManager.TemporaryMute = false;
                initializeForNoUser();                
    
                handleRestoreMainConsole(false);//do not set top left
                return;
            }
            else
            {
                // Only a successful load records the LastLoggedIn date, as a short date string.
                RegistryManager.writeRegistryKeyStringForActiveUser("LastLoggedIn", DateTime.Now.ToShortDateString());
            }

            // The previous teardown must have removed the old handler, or the form would receive
            // changes twice.
            ErrorManager.Assert(m_secureDataRecordsEventChangedHandler == null, 349783);
            m_secureDataRecordsEventChangedHandler = new SecureDataRecordsDataInterface.DataModelChangedHandler(handleNewSecureDataRecordChanged);
            m_secureDataRecordsDataInterface.EventDataModelChanged += m_secureDataRecordsEventChangedHandler;

            // Receives the form and the poller delegate so that thread events can reach the GUI
            // thread.
            m_assocationsDataInterface = AssociationsDataInterface.GetAssociationsDataInterface(assocationsFilePath, this, m_delegateHandleBrowserOrPasswordPollerThreadEvent);

            // The data panel starts collapsed for each login.
            this.setDataPanelCollapsed(true);

            this.UpdateSecureDataRecordsListViewCaption();

            restoreListviewColumnSizes();

            toolStripContainer1.Enabled = true;
            toolStripContainer1.Visible = true;
            // Restored once the container is shown: under Mono, a hidden find toolbar gives up its row only there.
            RestoreToolbarAndStatusBarSettingsForActiveUser();
            menuStrip1.Visible = true;
            toolStripSideView.Enabled = true;
            tbSidePanelView.Enabled = true;
            menuStrip1.Enabled = true;
            toolStripMain.Enabled = true;

            // The status bar is shown unless the user's ShowStatusBar key says otherwise.
            this.setStatusBarVisibility(RegistryManager.readRegistryKeyBoolForActiveUser("ShowStatusBar", true));
            // Fills the list before view and grouping are applied, so those settings act on the
            // loaded items.
            this.refreshListview();

            this.deselectAllItems();

            this.configureListViewGroupingAndViewFromRegistry(secureDataManagerUser.ID);

            this.updateAddNewRecordLinkLabelVisibilityBasedOnListViewItemCount();//keep this after all secureDataRecords have been added
            
            // Column defaults to the title column. Order is stored as the int value of SortOrder,
            // where Ascending is 1 and Descending is 2, so 1 means ascending. false skips the
            // window lock and unlock inside handleSortUpdate.
            handleSortUpdate(RegistryManager.readRegistryKeyIntForActiveUser("ListViewSortColumn", SecureDataRecordsDataInterface.TITLE_COLUMN_RECORD_INDEX),
                RegistryManager.readRegistryKeyIntForActiveUser("ListViewSortOrder", 1) == 1, false);
            // Column width changes are treated as user changes again only after the list is
            // filled, grouped and sorted.
            m_isUpdatingColumnWidthsProgramatically = false;

            // Restores which side the data panel sits on, default right.
            setDataPanelLocation(RegistryManager.readRegistryKeyBoolForActiveUser("RecordPanelLocationIsRight", true), false);

            SoundManager.TemporaryMute = false;
            SoundManager.UpdateMasterMuteFromRegistry();
            bool isMinimizedAtLogon = RegistryManager.readRegistryKeyBoolForActiveUser("IsMinimizedToSystemTray", false);

            // A user who left the app minimized to the tray starts there. Otherwise the form is
            // shown and the welcome sound plays once its messages are processed.
            if (isMinimizedAtLogon == true)
            {
                doMinimizeToSystemTray();
            }
            else
            {
                this.Visible = true;                
                Application.DoEvents();
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__WELCOME);
            }
            
            // Popups are enabled only after the window has been shown or minimized.
            AssociationsDataInterface.GetAssociationsDataInterface().EnablePopups();

            m_mainDataAreaDisplayed = true;//show main data area

            // An empty records file opens the getting-started flow, with sound muted while it
            // runs.
            if (lvSecureDataRecords.Items.Count == 0)
            {
                SoundManager.TemporaryMute = true;
                doGettingStarted();
                SoundManager.TemporaryMute = false;
            }
        }

        /// <summary>
        /// Precondition: UserManager.ActiveUser must be set. The label check skips the update while
        /// the label is disposed or being disposed. An empty display name shows as "(No Name)".
        /// </summary>
        public void UpdateSecureDataRecordsListViewCaption()
        {
            if (!this.lblSecureDataRecordsCaption.IsDisposed && !this.lblSecureDataRecordsCaption.Disposing)
            {
                this.lblSecureDataRecordsCaption.Text = "Secure Data Records - " + (String.IsNullOrEmpty(UserManager.ActiveUser.DisplayName) ? "(No Name)" : UserManager.ActiveUser.DisplayName);
            }
        }

        /// <summary>
        /// Switches from the logon screen to the chosen user's data. It asserts that the logon
        /// control exists and the data area is hidden. The logon control is hidden, removed and
        /// disposed before initializeForUser runs. The wait cursor and window lock cover the whole
        /// switch.
        /// </summary>
        public void handleUserLogin(SecureDataOrganizerUser secureDataManagerUser)
        {
            this.Cursor = Cursors.WaitCursor;
            this.UseWaitCursor = true;
            Application.DoEvents();

            GeneralUtilities.DoLockMainFormWindow();
            ErrorManager.Assert(m_logonUserControl != null, 12358734);
            ErrorManager.Assert(m_mainDataAreaDisplayed == false, 1297354);

            m_logonUserControl.Visible = false;
            // Focus moves to the form before the logon control is removed and disposed.
            this.Focus();//this is to prevent errors when closing forms via the main data area

            this.Controls.Remove(m_logonUserControl);
            m_logonUserControl.Dispose();
            m_logonUserControl = null;

            this.initializeForUser(secureDataManagerUser);

            GeneralUtilities.DoUnlockMainFormWindow();
            Application.DoEvents();

            this.Cursor = Cursors.Default;
            this.UseWaitCursor = false;
        }


        #endregion

        #region Misc GUI Utilities

        /// <summary>
        /// Builds the splitter's cursor from an embedded .cur resource. The Cursor is constructed
        /// from the stream before the stream is closed, then assigned to the split container.
        /// </summary>
        private void initializeSplitterCursor()
        {
            //-might not work in vista
            Stream splitterCursorStream = GeneralUtilities.getResourceAsStream(@"SecureDataOrganizerApp.Resources.msenv_1103.cur");
            Cursor splitterCursor = new Cursor(splitterCursorStream);
            splitterCursorStream.Close();
            this.splitContainer1.Cursor = splitterCursor;
        }

        #endregion

        #region ListView Grouping Methods

        /// <summary>
        /// Puts one item into a group, creating the group on first use. Groups are keyed by their
        /// header text. By name, the key is the uppercased first character, e.g. "bank" goes to
        /// "B". Empty, whitespace-only or "(No Name)" text goes to "(No Name)", which also catches
        /// records shown as "(No Name)" by populateListViewItemWithSecureDataRecord. By type, the
        /// translated type text is the key, and empty type text goes to "(No Type)".
        /// </summary>
        private void handleAssignGroupByListviewItem(ListViewItem lvi)
        {
            if (m_groupByName)
            {
                if (lvi.Text == null)
                {
                    ListViewGroup lvg = lvSecureDataRecords.Groups["(Null Name)"];
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup("(Null Name)", "(Null Name)");
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }
                else if ((lvi.Text.Length == 0) || ("(No Name)".Equals(lvi.Text)) || (lvi.Text.Trim().Length == 0))
                {
                    ListViewGroup lvg = lvSecureDataRecords.Groups["(No Name)"];//table, key
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup("(No Name)", "(No Name)");
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }
                else
                {
                    // Only the first character counts, so "Bank" and "bills" share group "B".
                    string letter = lvi.Text.Substring(0, 1).ToUpper();

                    ListViewGroup lvg = lvSecureDataRecords.Groups[letter];
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup(letter, letter);
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }
            }
            else if (m_groupByType)
            {
                // Reads the translated type text that populateListViewItemWithSecureDataRecord
                // wrote into the type subitem.
                string type = lvi.SubItems[SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX].Text;

                if (type == null)
                {
                    ListViewGroup lvg = lvSecureDataRecords.Groups["(Null Type)"];
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup("(Null Type)", "(Null Type)");
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }

                if (string.IsNullOrEmpty(type) == true)
                {
                    ListViewGroup lvg = lvSecureDataRecords.Groups["(No Type)"];//table, key
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup("(No Type)", "(No Type)");
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }
                else
                {
                    ListViewGroup lvg = lvSecureDataRecords.Groups[type];
                    if (lvg == null)
                    {
                        lvg = new ListViewGroup(type, type);
                        lvSecureDataRecords.Groups.Add(lvg);
                    }
                    lvi.Group = lvg;
                }
            }
        }

        /// <summary>
        /// Rebuilds all groups from the current items. While grouping is on, column headers are not
        /// clickable and their sort icons are cleared. Otherwise headers are clickable and groups
        /// are hidden. Pass false when the caller already holds BeginUpdate, as refreshListview
        /// does.
        /// </summary>
        private void updateListviewGrouping(Boolean doCallBeginAndEndUpdate)
        {
            if (doCallBeginAndEndUpdate)
            {
                GeneralUtilities.DoLockMainFormWindow();
                this.lvSecureDataRecords.BeginUpdate();
                this.lvSecureDataRecords.SuspendLayout();
            }

            this.lvSecureDataRecords.Groups.Clear();

            if ((m_groupByName == true) || (m_groupByType == true))
            {
                this.lvSecureDataRecords.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                GeneralUtilities.ClearAllListViewHeaderIcons(this.lvSecureDataRecords);
                this.lvSecureDataRecords.ShowGroups = true;
                
                foreach (ListViewItem lvi in this.lvSecureDataRecords.Items)
                {
                    this.handleAssignGroupByListviewItem(lvi);
                }
            }
            else
            {
                this.lvSecureDataRecords.HeaderStyle = ColumnHeaderStyle.Clickable;
                this.lvSecureDataRecords.ShowGroups = false;
            }            

            if (doCallBeginAndEndUpdate)
            {
                this.lvSecureDataRecords.EndUpdate();
                this.lvSecureDataRecords.ResumeLayout();
                Application.DoEvents();
                GeneralUtilities.DoUnlockMainFormWindow();
            }            
        }
        #endregion


        #region ListView Utility Methods
        
        /// <summary>
        /// Rebuilds the whole list from the data model. It remembers the current selection, then
        /// clears tags, items and groups. Next it adds one item per record in a single AddRange,
        /// regroups, and restores a selection. Last it updates the selection-dependent controls,
        /// the status label and the empty-list panel. It also marks no search filter as applied and
        /// hides the no-results panel.
        /// </summary>
        private void refreshListview()
        {
            this.pnlNoRecordsFound.Visible = false;
            m_isSearchFilterApplied = false;
            SecureDataRecord selectedSDR = null;
            selectedSDR = getSelectedSecureDataRecord();

            lvSecureDataRecords.BeginUpdate();            
            lvSecureDataRecords.SuspendLayout();

            GeneralUtilities.clearAllListViewItemTags(lvSecureDataRecords);
            lvSecureDataRecords.Items.Clear();
            lvSecureDataRecords.Groups.Clear();

            int count = 0;
            List<SecureDataRecord>.Enumerator sdrEnum = m_secureDataRecordsDataInterface.getAllSecureDataRecordsEnumerator(out count);
            
            if (this.pnlNoSecureDataRecords.Visible)
            {
                this.pnlNoSecureDataRecords.Visible = false;
            }

            // Sized by the count returned with the enumerator, so every item is added in one
            // AddRange call.
            ListViewItem[] lvis = new ListViewItem[count];

            SecureDataRecord sdr = null;
            int i = 0;

            while (sdrEnum.MoveNext())
            {
                sdr = sdrEnum.Current;

                ListViewItem lvi = populateListViewItemWithSecureDataRecord(sdr, lvSecureDataRecords.View);

                lvis[i] = lvi;
                i++;
            }

            lvSecureDataRecords.Items.AddRange(lvis);

            this.updateListviewGrouping(false);

            // The side panel's active record takes priority over the previous list selection.
            if (m_sidePanelViewManager.ActiveSecureDataRecord != null)
            {
                this.selectListViewItemBySecureDataRecord(m_sidePanelViewManager.ActiveSecureDataRecord); 
            }
            else if (selectedSDR != null)
            {
                //oldselected secure data record is no longer valid other than for this method because it may be a new object
                //preserve the selection
                this.selectListViewItemBySecureDataRecord(selectedSDR); //try to preserve the selection
            }

            this.handleUpdateGUIForSelectedItem();

            this.UpdateStatusBarLabel();
            this.updateAddNewRecordLinkLabelVisibilityBasedOnListViewItemCount();

            lvSecureDataRecords.EndUpdate();
            lvSecureDataRecords.ResumeLayout();
        }

        /// <summary>
        /// The panel's Tag holds whether the list is empty. Example: in Details view, deleting the
        /// last record saves Details, switches to LargeIcon, disables view and grouping controls,
        /// hides the find toolbar and disables Find. Further empty refreshes keep Details saved,
        /// and the next non-empty refresh switches back to Details and re-enables them.
        /// </summary>
        private void updateAddNewRecordLinkLabelVisibilityBasedOnListViewItemCount()
        {
            pnlNoSecureDataRecords.Tag = (lvSecureDataRecords.Items.Count == 0);

            pnlNoSecureDataRecords.Visible = (bool)pnlNoSecureDataRecords.Tag;

            if ((bool)pnlNoSecureDataRecords.Tag == true)
            {
                if (m_isListviewInLargeIconViewBecauseOfNoResults == false)
                {
                    m_previousListViewView = lvSecureDataRecords.View;
                }

                lvSecureDataRecords.View = View.LargeIcon;
                m_isListviewInLargeIconViewBecauseOfNoResults = true;

                setGroupingAndViewEnablement(false);

                setFindToolbarVisibility(false);
                
                tbFind.Enabled = false;
                mnuToolsFind.Enabled = false;
            }
            else
            {
                lvSecureDataRecords.View = m_previousListViewView;
                m_isListviewInLargeIconViewBecauseOfNoResults = false;

                setGroupingAndViewEnablement(true);

                tbFind.Enabled = true;
                mnuToolsFind.Enabled = true;
            }

            // Brought to the front so it shows over the empty list.
            if (pnlNoSecureDataRecords.Visible)
            {
                pnlNoSecureDataRecords.BringToFront();
            }
        }

        /// <summary>
        /// Example: one record and a user with no display name gives "(No Name) (1 Secure Data
        /// Record)". Zero or several records use the plural "Records", and no active user shows
        /// "(None)". Writes into the first status strip item.
        /// </summary>
        public void UpdateStatusBarLabel()
        {
            int count = lvSecureDataRecords.Items.Count;
            String s = "s";
            if (count == 1)
            {
                s = string.Empty;
            }
            String activeUserName = "(None)";
            if (UserManager.ActiveUser != null)
            {
                activeUserName = UserManager.ActiveUser.DisplayName;
            }
            if (string.IsNullOrEmpty(activeUserName) == true)
            {
                activeUserName = "(No Name)";
            }
            statusStripMain.Items[0].Text = activeUserName + " (" + count.ToString() + " Secure Data Record" + s + ")";
        }

        /// <summary>
        /// Adds three empty subitems first, so the type, modified-on and description indices exist
        /// before the overload below fills them.
        /// </summary>
        private static ListViewItem populateListViewItemWithSecureDataRecord(SecureDataRecord secureDataRecord, View listViewViewStyle)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.SubItems.Add(string.Empty);//type
            lvi.SubItems.Add(string.Empty);//modifiedon
            lvi.SubItems.Add(string.Empty);//description

            populateListViewItemWithSecureDataRecord(lvi, secureDataRecord, listViewViewStyle);


            return lvi;
        }

        /// <summary>
        /// Fills an existing item from a record, so it works for new and reused items alike. In
        /// Tile view, modified-on and description go into the subitem Tag and their Text is blank;
        /// in other views the reverse holds. The item's Tag holds the record, which the selection
        /// code and clearAllListViewItemTags rely on. The modified-on text uses the current
        /// culture's short date and short time.
        /// </summary>
        private static void populateListViewItemWithSecureDataRecord(ListViewItem lvi, SecureDataRecord secureDataRecord, View listViewViewStyle)
        {
            if (string.IsNullOrEmpty(secureDataRecord.Name))
            {
                lvi.Text = "(No Name)";
            }
            else
            {
                lvi.Text = secureDataRecord.Name;
            }

            lvi.SubItems[SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX].Text = SecureDataRecordTypeManager.translateSecureDataRecordType(secureDataRecord.Type);

            DateTime modifiedOn = secureDataRecord.ModifiedOn;
            String formattedModifiedOn = modifiedOn.ToShortDateString() + " " + modifiedOn.ToShortTimeString();

            if (listViewViewStyle == View.Tile)
            {
                lvi.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text = string.Empty;
                lvi.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Tag = formattedModifiedOn;
            }
            else
            {
                lvi.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Text = formattedModifiedOn;
                lvi.SubItems[SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX].Tag = string.Empty;
            }

            string description = secureDataRecord.Description;
            if (listViewViewStyle == View.Tile)
            {
                lvi.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Text = string.Empty;
                lvi.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Tag = description;
            }
            else
            {
                lvi.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Text = description;
                lvi.SubItems[SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX].Tag = string.Empty;
            }
                          
            lvi.ImageIndex = ImageListManager.GetImageIndexByType(secureDataRecord.Type);

            lvi.Tag = secureDataRecord;
        }


        /// <summary>
        /// Applies a sort and stores it in both the comparer and the m_active fields that
        /// ColumnClick reads. Modified-on sorts as DateTime, while title, type and description sort
        /// lexicographically, case-sensitive. Any other column index throws
        /// SecureDataOrganizerException before Sort is called.
        /// </summary>
        private void handleSortUpdate(int columnIndex, Boolean isAscending, Boolean doLockWindow)
        {
            this.Cursor = Cursors.WaitCursor;
            this.UseWaitCursor = true;
            Application.DoEvents();

            if (doLockWindow)
            {
                GeneralUtilities.DoLockMainFormWindow();
            }
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CHANGESORT);

            m_listViewItemComparer.SortColumn = columnIndex;
            m_listViewItemComparer.Order = isAscending ? SortOrder.Ascending : SortOrder.Descending;
            m_activeSortOrder = m_listViewItemComparer.Order;
            m_activeSortColumnIndex = columnIndex;

            if (columnIndex == SecureDataRecordsDataInterface.TITLE_COLUMN_RECORD_INDEX)
            {
                m_listViewItemComparer.ComparerType = ListViewItemComparer.COMPARER_TYPES.ct__LEXIGRAPHIC_CASE_SENSITIVE;
            }
            else if (columnIndex == SecureDataRecordsDataInterface.TYPE_COLUMN_RECORD_INDEX)
            {
                m_listViewItemComparer.ComparerType = ListViewItemComparer.COMPARER_TYPES.ct__LEXIGRAPHIC_CASE_SENSITIVE;
            }
            else if (columnIndex == SecureDataRecordsDataInterface.MODIFIEDON_COLUMN_RECORD_INDEX)
            {
                m_listViewItemComparer.ComparerType = ListViewItemComparer.COMPARER_TYPES.ct__DATETIME;
            }
            else if (columnIndex == SecureDataRecordsDataInterface.DESCRIPTION_COLUMN_RECORD_INDEX)
            {
                m_listViewItemComparer.ComparerType = ListViewItemComparer.COMPARER_TYPES.ct__LEXIGRAPHIC_CASE_SENSITIVE;
            }
            else
            {
                throw new SecureDataOrganizerException();
            }

            // Sort runs only after the comparer's column, order and type are all set. The header
            // icon is then redrawn from the stored sort state.
            this.lvSecureDataRecords.Sort();
            this.setActiveColumnAndListviewHeaderIconBasedOnStoredSortInfo();
            if (doLockWindow)
            {
                GeneralUtilities.DoUnlockMainFormWindow();
            }
            this.Cursor = Cursors.Default;
            this.UseWaitCursor = false;
        }
        
        /// <summary>
        /// Clicking the active column flips its order, and clicking any other column sorts it
        /// ascending. Example: two clicks on Type first sort ascending and save order 1, then sort
        /// descending and save 2. initializeForUser reads these back, treating only 1 as ascending.
        /// </summary>
        private void lvSecureDataRecords_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortOrder so = SortOrder.None;
            int ci = e.Column;
            
            if (e.Column == m_activeSortColumnIndex)
            {
                if (m_activeSortOrder == SortOrder.Ascending)
                {
                    so = SortOrder.Descending;
                }
                else
                {
                    so = SortOrder.Ascending;
                }
            }
            else
            {
                so = SortOrder.Ascending;
            }
            
            this.handleSortUpdate(ci, (so == SortOrder.Ascending), true);
            
            RegistryManager.writeRegistryKeyIntForActiveUser("ListViewSortColumn", ci);
            RegistryManager.writeRegistryKeyIntForActiveUser("ListViewSortOrder", (int)so);
        }

        #endregion

        /// <summary>
        /// Selection-dependent commands are enabled when at least one list item is selected and
        /// disabled when none are.
        /// </summary>
        private void handleUpdateGUIForSelectedItem()
        {
            if (this.lvSecureDataRecords.SelectedItems.Count > 0)
            {
                handleEnableItemsForSeletedSecureDataRecordItem(true);
            }
            else
            {
                handleEnableItemsForSeletedSecureDataRecordItem(false);
            }
        }

    }//end class
}//end namespace
