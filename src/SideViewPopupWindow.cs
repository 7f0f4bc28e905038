/*
 * Docks a side panel in a borderless-titled popup that follows a browser or password window: the
 * constructor offsets it from the target, beginFadeIn raises its opacity, and when the fade ends
 * PostShow sets a location-change hook. From then on the hook keeps the popup at a fixed offset
 * from the target. A 300 ms monitor timer checks that the target still exists and still shows the
 * same record; if not, the popup fades out and closes. On closing, it saves size and offsets per
 * action criterion in the registry and clears decrypted record data from the panel. Dragging the
 * popup makes it translucent until the drag ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Windows;

namespace SecureDataOrganizerApp
{   
    /// <summary>
    /// Each instance is bound to one target window handle and one action criterion ID for its whole
    /// life; the ID becomes the suffix of every registry key it reads and writes.
    /// </summary>
    class SideViewPopupWindow : System.Windows.Forms.Form
    {
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        private const int WM_LBUTTONUP = 0x202;
        private const int WM_WINDOWPOSCHANGING = 0x46;
        private const int WM_WINDOWPOSCHANGED = 0x47;
        private const int SWP_NOMOVE = 0x2;
        private const int SWP_HIDEWINDOW = 0x80;

        /// <summary>
        /// Signature for the out-of-context WinEvent callback that SetWinEventHook calls whenever
        /// the target window moves or resizes.
        /// </summary>
        private delegate void WinEventCallback(int hWinEventHook, int idEvent, IntPtr hwnd, int idObject, int idChild, int dwEventThread, int dwmsEventTime);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Timer timerFadeIn;
        private System.Windows.Forms.Panel panelContentPanel;
        private System.Windows.Forms.Timer timerParentMonitor;
        private System.Windows.Forms.Timer timerFadeOut;

        [DllImport("User32.Dll", EntryPoint = "UnhookWinEvent")]
        public static extern bool UnhookWinEvent(IntPtr hWinEventHook);

        [DllImport("User32.Dll", EntryPoint = "SetWinEventHook")]
        private static extern IntPtr SetWinEventHook(int min_events, int max_events, IntPtr dllModulePointerNullIfOutOfContext, WinEventCallback d, int processID, int threadID, int contextFlags);

        /// Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // The fade and monitor timers were created with the components container, so disposing
            // it stops and frees them too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SideViewPopupWindow));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.timerFadeIn = new System.Windows.Forms.Timer(this.components);
            this.panelContentPanel = new System.Windows.Forms.Panel();
            this.timerParentMonitor = new System.Windows.Forms.Timer(this.components);
            this.timerFadeOut = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Location = new System.Drawing.Point(0, 516);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(389, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // timerFadeIn
            // 
            this.timerFadeIn.Interval = 20;
            this.timerFadeIn.Tick += new System.EventHandler(this.timerFadeIn_Tick);
            // 
            // panelContentPanel
            // 
            this.panelContentPanel.AutoScroll = true;
            this.panelContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContentPanel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelContentPanel.Location = new System.Drawing.Point(0, 0);
            this.panelContentPanel.Name = "panelContentPanel";
            this.panelContentPanel.Size = new System.Drawing.Size(389, 516);
            this.panelContentPanel.TabIndex = 1;
            this.panelContentPanel.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelContentPanel_Scroll);
            // 
            // timerParentMonitor
            // 
            this.timerParentMonitor.Interval = 300;
            this.timerParentMonitor.Tick += new System.EventHandler(this.timerParentMonitor_Tick);
            // 
            // timerFadeOut
            // 
            this.timerFadeOut.Interval = 20;
            this.timerFadeOut.Tick += new System.EventHandler(this.timerFadeOut_Tick);
            // 
            // SideViewPopupWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(389, 538);
            this.Controls.Add(this.panelContentPanel);
            this.Controls.Add(this.statusStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SideViewPopupWindow";
            this.Opacity = 0.01D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Secure Data Organizer";
            this.Resize += new System.EventHandler(this.SideViewPopupWindow_Resize);
            this.Move += new System.EventHandler(this.SideViewPopupWindow_Move);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SideViewPopupWindow_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SideViewPopupWindow_KeyDown);
            this.MouseCaptureChanged += new System.EventHandler(this.SideViewPopupWindow_MouseCaptureChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shared by both constructors, which must call it after InitializeComponent so
        /// panelContentPanel exists. The panel is kept hidden while it is docked and added, and
        /// shown once it sits inside the content panel.
        /// </summary>
        private void handleInitializeCommonActions(ISidePanel sidePanelView, IntPtr targetWindowHandle, string actionCriterionID)
        {
            ErrorManager.Assert(sidePanelView != null);
            ErrorManager.Assert(actionCriterionID != null);
            ErrorManager.Assert(targetWindowHandle != IntPtr.Zero);
            m_sidePanelView = sidePanelView;
            ((UserControl)m_sidePanelView).Visible = false;
            m_targetWindowHandle = targetWindowHandle;
            m_actionCriterionID = actionCriterionID;
            ((UserControl)m_sidePanelView).Dock = DockStyle.Fill;
            panelContentPanel.Controls.Add((UserControl)sidePanelView);
            ((UserControl)m_sidePanelView).Visible = true;
        }

        private ISidePanel m_sidePanelView = null;
        /// <summary>
        /// Only one of the two startup-info fields is set, depending on which constructor ran;
        /// m_isBrowserType says which one timerParentMonitor_Tick compares against.
        /// </summary>
        private BrowserWindowInfo m_startupBrowserWindowInfo = null;
        private PasswordWindowInfo m_startupPasswordWindowInfo = null;
        private IntPtr m_targetWindowHandle = IntPtr.Zero;
        /// <summary>
        /// Handle returned by SetWinEventHook; it stays zero until PostShow runs, and UnHook puts
        /// it back to zero.
        /// </summary>
        private IntPtr m_mainHookPointer = IntPtr.Zero;
        private BrowserWindowPoller.BROWSER_TYPES m_browserType = BrowserWindowPoller.BROWSER_TYPES.bt__UNDEFINED;
        private PasswordWindowPoller.PASSWORD_WINDOW_TYPES m_passwordWindowType = PasswordWindowPoller.PASSWORD_WINDOW_TYPES.pwt__UNDEFINED;
        /// <summary>
        /// Holding the delegate in a field keeps it alive while native code holds a pointer to it;
        /// a delegate with only a local reference could be garbage collected and the callback would
        /// then fail.
        /// </summary>
        private WinEventCallback m_mainHookEventCallbackDelegate = null;
        /// <summary>
        /// Set and cleared in WndProc by the enter and exit size/move messages, so
        /// SideViewPopupWindow_Move can tell a user drag from a programmatic move.
        /// </summary>
        private bool m_isInSizeMoveModalLoop = false;
        /// <summary>
        /// Set by fadeOutAndClose, which already plays the closing sound, so FormClosing does not
        /// play it a second time.
        /// </summary>
        private bool m_doMuteFormClosingSound = false;
        private IntPtr HTCAPTION = new IntPtr(0x02);
        private bool m_isTitleBarCaptured = false;
        private string m_actionCriterionID = null;
        private bool m_isBrowserType = false;

        /// <summary>
        /// Password-window constructor. Unlike the browser version, it takes no saved offsets from
        /// the registry. It places the popup just past the target's right edge and centers it
        /// vertically. Example: a 400x300 target at (100,50) with Height 550 gives offsets (400,
        /// -125), so the popup lands at (500, -75).
        /// </summary>
        public SideViewPopupWindow(ISidePanel sidePanelView, IntPtr targetWindowHandle, PasswordWindowPoller.PASSWORD_WINDOW_TYPES passwordWindowType, string actionCriterionID)
        {           
            InitializeComponent();
            enableDoubleBuffering();
            handleInitializeCommonActions(sidePanelView, targetWindowHandle, actionCriterionID);
            m_isBrowserType = false;
            m_startupPasswordWindowInfo = PasswordWindowPoller.getPasswordWindowInfoFromHandleAndType(targetWindowHandle, passwordWindowType);
            m_passwordWindowType = passwordWindowType;
            ErrorManager.Assert(m_startupPasswordWindowInfo != null);
            NativeMethods.RECT passwordRecordStartupRect;
            NativeMethods.GetWindowRect(targetWindowHandle, out passwordRecordStartupRect);          

            this.Width = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowWidth__" + actionCriterionID, 275);
            this.Height = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowHeight__" + actionCriterionID, 550);

            // Read Height before computing the vertical offset, because the centering uses the
            // popup height taken from the registry.
            m_leftOffset = passwordRecordStartupRect.Right - passwordRecordStartupRect.Left;
            m_topOffset = (passwordRecordStartupRect.Bottom - passwordRecordStartupRect.Top - this.Height) / 2;
                      
            moveToOffsets(); 
            this.Visible = true;
            timerParentMonitor.Enabled = true;
        }

        /// <summary>
        /// Browser constructor. Left and top offsets come from the registry per action criterion,
        /// defaulting to 250 and 150, so a popup dragged earlier reopens where the user left it
        /// relative to the browser.
        /// </summary>
        public SideViewPopupWindow(ISidePanel sidePanelView, 
                              IntPtr targetWindowHandle, 
                              BrowserWindowPoller.BROWSER_TYPES browserType,
                              string actionCriterionID)
        {
            InitializeComponent();
            handleInitializeCommonActions(sidePanelView, targetWindowHandle, actionCriterionID);
            m_isBrowserType = true;
            ErrorManager.Assert(browserType != BrowserWindowPoller.BROWSER_TYPES.bt__UNDEFINED);
            m_startupBrowserWindowInfo = BrowserWindowPoller.GetBrowserWindowInfoFromHandleAndType(targetWindowHandle, browserType);
            m_browserType = browserType;
            ErrorManager.Assert(m_startupBrowserWindowInfo != null);
            NativeMethods.RECT browserStartupRect;
            NativeMethods.GetWindowRect(targetWindowHandle, out browserStartupRect);          

            m_leftOffset = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowLeftOffset__" + actionCriterionID, 250);
            m_topOffset = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowTopOffset__" + actionCriterionID, 150);

            this.Width = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowWidth__" + actionCriterionID, 275);
            this.Height = RegistryManager.readRegistryKeyIntForActiveUser("PopupWindowHeight__" + actionCriterionID, 550);
          
            moveToOffsets(); 
            this.Visible = true;
            timerParentMonitor.Enabled = true;
        }
        private void OnHelperFormMove(object o, System.EventArgs e)
        {
        }
        /// <summary>
        /// Converts the stored offsets into screen coordinates using the target's current
        /// rectangle, and caches that rectangle in m_targetWindowRect.
        /// </summary>
        private void moveToOffsets()
        {
            NativeMethods.GetWindowRect(m_targetWindowHandle, out m_targetWindowRect);
            Location = new Point(m_targetWindowRect.Left + m_leftOffset, m_targetWindowRect.Top + m_topOffset);
        }


        /// <summary>
        /// Offsets of the popup's top-left corner from the target's top-left corner. The
        /// constructors set them, and writePosition replaces them after a drag.
        /// </summary>
        private int m_topOffset = -1;
        private int m_leftOffset = -1;
        /// <summary>
        /// Hooks only EVENT_OBJECT_LOCATIONCHANGE in the target's own process and thread. Flags 0
        /// means out-of-context, so callbacks arrive through this thread's message loop and may
        /// touch the form directly.
        /// </summary>
        private void setWinEventHook()
        {
            int processId;
            int threadId = NativeMethods.GetWindowThreadProcessId(m_targetWindowHandle, out processId);
            //Subscribe to move event 
            m_mainHookEventCallbackDelegate = new WinEventCallback(hookEventCallbackFunction);
            // EVENT_OBJECT_LOCATIONCHANGE, WINEVENT_OUTOFCONTEXT
            m_mainHookPointer = SetWinEventHook(0x800B, 0x800B, IntPtr.Zero, m_mainHookEventCallbackDelegate, processId, threadId, 0);
        }

        private NativeMethods.RECT m_targetWindowRect;
        /// <summary>
        /// Location-change events also fire for child objects and carets inside the target, so only
        /// events for the target handle itself move the popup.
        /// </summary>
        private void hookEventCallbackFunction(int hWinEventHook, int idEvent, IntPtr hwnd, int idObject, int idChild, int dwEventThread, int dwmsEventTime)
        {
            if (m_targetWindowHandle == hwnd)
            {
                NativeMethods.GetWindowRect(m_targetWindowHandle, out m_targetWindowRect);
                this.Left = m_targetWindowRect.Left + m_leftOffset;
                this.Top = m_targetWindowRect.Top + m_topOffset;
            }
        }
        /// <summary>
        /// Also runs from handleClosingActions if the form closes before the fade-in finished,
        /// while m_mainHookPointer is still zero.
        /// </summary>
        private void UnHook()
        {
            UnhookWinEvent(m_mainHookPointer);
            m_mainHookPointer = System.IntPtr.Zero;
        }
        /// <summary>
        /// Runs once, when the fade-in reaches full opacity, so the popup starts following the
        /// target only after it is fully shown.
        /// </summary>
        public void PostShow()
        {
            
            setWinEventHook();
            m_sidePanelView.reactivate();
        }
        private void position()
        {
        }
        /// <summary>
        /// Mouse capture is released when a drag ends, so this is where the new position relative
        /// to the target is saved.
        /// </summary>
        private void SideViewPopupWindow_MouseCaptureChanged(object sender, EventArgs e)
        {
            writePosition();
        }

      

        /// <summary>
        /// Clamps negative coordinates to 0, which matters for the password layout whose centered
        /// top offset can be negative. The clamp changes only the current Location and leaves the
        /// stored offsets alone. The popup is made topmost and brought to the foreground before the
        /// fade starts.
        /// </summary>
        public void beginFadeIn()
        {
            NativeMethods.RECT rect;
            NativeMethods.GetWindowRect(m_targetWindowHandle, out rect);
            if (Left < 0)
                Left = 0;
            if (Top < 0)
                Top = 0;
            TopMost = true;
            _fadeIncrement = .02;
            Visible = true;
            m_sidePanelView.handlePostShowActions();
            NativeMethods.SetForegroundWindow(this.Handle);
            NativeMethods.SetActiveWindow(this.Handle);
            timerFadeIn.Enabled = true;
        }

        /// <summary>
        /// Each popup has its own. Each fade resets it to .02 before its timer starts.
        /// </summary>
        private double _fadeIncrement = 0.02;
        /// <summary>
        /// Steps grow by 0.015 per 20 ms tick. Starting from the designer opacity of 0.01, the
        /// values go 0.03, 0.065, 0.115 and so on up to 0.885. On the eleventh tick the sum passes
        /// 0.9999, so opacity is clamped and PostShow runs.
        /// </summary>
        private void timerFadeIn_Tick(object sender, EventArgs e)
        {
            if (Opacity + _fadeIncrement >= 0.9999)
            {
                Opacity = 0.9999;
                timerFadeIn.Enabled = false;
                PostShow();
            }
            else
            {
                Opacity += _fadeIncrement;
                _fadeIncrement = _fadeIncrement + 0.015;
            }
        }

        private void SideViewPopupWindow_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if(!m_doMuteFormClosingSound)
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CLOSERECORDPANEL);
            // Gives focus back to the target window the popup was attached to.
            NativeMethods.SetForegroundWindow(m_targetWindowHandle);
            handleClosingActions();
        }

        /// <summary>
        /// Offsets are recomputed from the target's current rectangle. Changes in the target's own
        /// position are not counted as a change of offset.
        /// </summary>
        private void writePosition()
        {
            NativeMethods.RECT targetWindowRect;
            NativeMethods.GetWindowRect(m_targetWindowHandle, out targetWindowRect);
            int newLeftOffset = this.Left - targetWindowRect.Left;
            int newTopOffset = this.Top - targetWindowRect.Top;
            m_topOffset= newTopOffset;
            m_leftOffset= newLeftOffset;
            RegistryManager.writeRegistryKeyIntForActiveUser("PopupWindowLeftOffset__" + m_actionCriterionID, newLeftOffset);
                RegistryManager.writeRegistryKeyIntForActiveUser("PopupWindowTopOffset__" + m_actionCriterionID, newTopOffset);
        }

        /// <summary>
        /// Comparison uses Equals on the info objects, so it depends on how those classes define
        /// equality.
        /// </summary>
        private void timerParentMonitor_Tick(object sender, EventArgs e)
        {
            /* overall concept: the key point here is that the target window may be closed (check for that first)
             * but if not then we check to see that the current relevant browser entity that is in focus is, in
             * fact, the original one that we started with. When we open this sideview, then the browser record
             * in focus is the one that marks the trigger for opening this window into existence. However, the 
             * user may simply move the mouse to another start page tile (IE) and cause a different record to 
             * be activated. When that happens, we need to close down this window and open a new one for the new
             * browser record. This design is far more user-friendly than trying to hook into the task manager
             * messages and handling it that way -- particularly because we don't seem to be able to tell when
             * a particular window is closed down. Instead, we just wind up seeing the same windowHandle being
             * re-used for some other record.
             * */
            if (!NativeMethods.IsWindow(m_targetWindowHandle))
            {
                handleClosingActions();
                // The target is gone, so there is nothing to fade toward. Cleanup runs and the
                // form is disposed at once instead of through Close.
                base.Dispose();
            }
            else
            {
                if (m_isBrowserType)
                {
                    BrowserWindowInfo bwi = BrowserWindowPoller.GetBrowserWindowInfoFromHandleAndType(m_targetWindowHandle, m_browserType);
                    if (!bwi.Equals(m_startupBrowserWindowInfo))
                    {
                        fadeOutAndClose();
                    }
                }
                else
                {
                    PasswordWindowInfo pwi = PasswordWindowPoller.getPasswordWindowInfoFromHandleAndType(m_targetWindowHandle, m_passwordWindowType);
                    if (!pwi.Equals(m_startupPasswordWindowInfo))
                    {
                        fadeOutAndClose();
                    }
                }
            }
        }

        /// <summary>
        /// Disabling the monitor stops it from starting a new fade on every later tick while this
        /// one runs. The fade-out timer ends by calling Close, which raises FormClosing.
        /// </summary>
        private void fadeOutAndClose()
        {
            _fadeIncrement = .02;
            timerFadeOut.Enabled = true;
            timerParentMonitor.Enabled = false;
            m_doMuteFormClosingSound = true;
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__CLOSERECORDPANEL);
        }

        /// <summary>
        /// Runs on every closing path. It writes the size under the same keys the constructors
        /// read, clears decrypted data for record-view panels, and then lets the panel clean up.
        /// </summary>
        private void handleClosingActions()
        {
            UnHook();
            RegistryManager.writeRegistryKeyIntForActiveUser("PopupWindowWidth__" + m_actionCriterionID, this.Width);
            RegistryManager.writeRegistryKeyIntForActiveUser("PopupWindowHeight__" + m_actionCriterionID, this.Height);
            if (m_sidePanelView is SidePanel_ViewRecord_UserControl)
            {                
                SecureDataRecord decryptedSDR = ((SidePanel_ViewRecord_UserControl)m_sidePanelView).getSecureDataRecord();
                ErrorManager.Assert(decryptedSDR != null);
                decryptedSDR.clearDecryptedData();
            }                               
            m_sidePanelView.prepareToBeClosed();
        }
        private void SideViewPopupWindow_Resize(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Mirrors the fade-in: starting near 0.9999, the steps 0.02, 0.035, 0.05 and so on bring
        /// opacity to zero in eleven ticks. Focus goes back to the target before the popup is
        /// hidden and closed.
        /// </summary>
        private void timerFadeOut_Tick(object sender, EventArgs e)
        {
            if (Opacity - _fadeIncrement <= .000000)
            {
                Opacity = .0000;
                timerFadeOut.Enabled = false;
                NativeMethods.SetForegroundWindow(m_targetWindowHandle);
                Visible = false;
                Close();
            }
            else
            {
                Opacity -= _fadeIncrement;
                _fadeIncrement += 0.015;
            }
        }

        /// <summary>
        /// Messages are inspected before base.WndProc, so the flag is already set when the Move
        /// events of a drag fire.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // ENTERSIZEMOVE sets the size/move flag and EXITSIZEMOVE clears it. Only EXITSIZEMOVE
            // restores full opacity after a drag.
            if (m.Msg == (int)NativeConstants.WM.EXITSIZEMOVE)
            {
                m_isInSizeMoveModalLoop = false;
                leaveTranslucentDragMode();
            }
            else if (m.Msg == (int)NativeConstants.WM.ENTERSIZEMOVE)
            {
                m_isInSizeMoveModalLoop = true;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// The guard lets the many Move events of one drag set opacity only once.
        /// </summary>
        private void enterTranslucentDragMode()
        {
            if (!m_isTitleBarCaptured)
            {
                m_isTitleBarCaptured = true;
                Opacity = (0.70);
            }
        }

        private void leaveTranslucentDragMode()
        {
            if (m_isTitleBarCaptured)
            {
                m_isTitleBarCaptured = false;
                // Goes back to the same 0.9999 ceiling the fade-in uses, not 1.0.
                Opacity = 0.9999;
            }
        }

        /// <summary>
        /// Works anywhere in the popup because KeyPreview is on. Escape goes through the same
        /// fade-out path as a record change.
        /// </summary>
        private void SideViewPopupWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                fadeOutAndClose();
            }
        }

        private void enableDoubleBuffering()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // The content panel is double-buffered through a helper as well, since it is the part
            // that scrolls and repaints.
            GeneralUtilities.SetDoubleBuffer(panelContentPanel);
        }

        /// <summary>
        /// Repaints the whole form after each scroll step so the docked panel redraws its contents
        /// at once.
        /// </summary>
        private void panelContentPanel_Scroll(object sender, ScrollEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Move also fires when the hook callback repositions the popup. The size/move flag keeps
        /// translucency for moves the user makes.
        /// </summary>
        private void SideViewPopupWindow_Move(object sender, EventArgs e)
        {
            if (m_isInSizeMoveModalLoop)
            {
                enterTranslucentDragMode();
            }
        }
    }
}
