/*
 * Shows a borderless, fading modal prompt for the Master Password, and uses a correct password for
 * one of several jobs: encrypting a list of data items, decrypting a Secure Data Record, handing
 * the password bytes back to the caller, or only confirming it. The job depends on which
 * ShowDialogFor method opened the form. Each public method stores its inputs and a request mode in
 * fields, then calls ShowDialog; after the form closes, it returns the result field that
 * handleMasterPasswordAccept filled, which is still null or false after a cancel. Two timers drive
 * the form's opacity: Activated starts the fade-in, and both accept and cancel end in
 * fadeOutAndClose. An accept or cancel requested during the fade-in is queued and replayed by
 * handlePostFadeInActions. The Remember My Password checkbox and its duration list follow
 * SavedPasswordManager's state, and a one-second timer keeps the list current while a saved
 * password counts down.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    #region Class frmEnhancedMasterPasswordRequest

    internal partial class frmEnhancedMasterPasswordRequest : Form
    {
        // ================================================================
        private enum MASTER_PASSWORD_REQUEST_MODE
        {
            // ................................................................
            mprm__UNDEFINED,
            /// <summary>
            /// Set by ShowDialogForEncryption. mprm__UNDEFINED above is the field's default value
            /// and fails the Assert in handleMasterPasswordAccept, so a ShowDialogFor method must
            /// set one of these modes before the form is used.
            /// </summary>
            mprm__ENCRYPT_DATA_MODE,
            mprm__DECRYPT_SECURE_DATA_RECORD_MODE,
            mprm__RETRIEVE_MASTER_PASSWORD_MODE,
            /// <summary>
            /// The only mode that checks the typed password against a hash and salt given by the
            /// caller instead of the active user's. It skips the remember-password handling, the
            /// first-run tips and the user's hint.
            /// </summary>
            mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE,
            mprm__CONFIRM_MASTER_PASSWORD_MODE,
        } // end of enum "MASTER_PASSWORD_REQUEST_MODE"
        // ================================================================

        #region Private Constants

        private const uint WM_NCLBUTTONDOWN = 0xA1;
        /// <summary>
        /// Win32 hit-test value for the caption. Sent with WM_NCLBUTTONDOWN, it makes Windows treat
        /// a press on label14 as a press on a title bar, which this borderless form lacks.
        /// </summary>
        private const int HT_CAPTION = 0x2;
        /// <summary>
        /// Win32 message sent when the window's active state changes; WndProc reads its WParam to
        /// dim or undim the title panel.
        /// </summary>
        private const int WM_NCACTIVATE = 0x86;
        /// <summary>
        /// Opacity ceiling shared by the fade-in and the end of a drag. It sits just under 1.0, and
        /// timerFadeIn_Tick compares against it to decide when the fade is done.
        /// </summary>
        private const double FULL_WINDOW_OPACITY = 0.9999;
        /// <summary>
        /// Last argument to TooltipManager.ShowTooltip for the incorrect-password,
        /// decryption-failed and help balloons.
        /// </summary>
        private const int STANDARD_TOOLTIP_DURATION = 8000;
        /// <summary>
        /// Longer value for the balloons with more text: hint, remembered-password and
        /// forgotten-password notices.
        /// </summary>
        private const int LONG_TOOLTIP_DURATION = 30000;

        #endregion Private Constants

        #region Native Methods

        /// <summary>
        /// Called before the caption message so that the mouse capture taken by the pressed label
        /// does not block the system drag loop.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        #endregion Native Methods

        #region Protected Properties

        /// <summary>
        /// Adds a style bit to the window class when the handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // CS_DROPSHADOW draws a shadow around the window, since FormBorderStyle.None
                // leaves the form without a frame.
                cp.ClassStyle = cp.ClassStyle | (int)NativeConstants.CS.DROPSHADOW;
                return cp;
            }
        }

        #endregion Protected Properties

        #region Constructors

        /// <summary>
        /// Works out the saved-password state before any ShowDialogFor method runs, so the password
        /// box and the duration list are filled when a mode is chosen.
        /// </summary>
        public frmEnhancedMasterPasswordRequest()
        {
            InitializeComponent();

            // Turns on form double buffering and buffers the four panels, whose Paint handlers
            // fill gradients on each repaint.
            enableDoubleBuffering();

            // The two buttons shrink to nothing but stay in the tab order (TabIndex 2 and 3).
            // Tabbing onto them brightens the accept or hint icon through their Enter and Leave
            // handlers, and activating one runs the same code as clicking the matching icon.
            cmdQuestionMark.Size = new Size (0, 0);
            cmdRightArrow.Size = new Size(0, 0);

            // A remembered password is typed into the box in advance, so pressing Enter is enough
            // to accept.
            if (SavedPasswordManager.IsPasswordSaved)
            {
                txtMasterPassword.Text = SavedPasswordManager.SavedPassword;
                // Read later by handlePostFadeInActions to show the one-time "password remembered"
                // tip.
                m_wasPasswordRemembered = true;
            }

            // Two list layouts follow. With an active countdown, item 0 is the remaining-duration
            // text and the basic durations follow it; otherwise the list holds only the basic
            // durations.
            List<string> PasswordSaveDurations = SavedPasswordManager.getBasicPasswordSaveDurations();
            string activePasswordSaveDuration = SavedPasswordManager.getActivePasswordSaveDuration();

            if (activePasswordSaveDuration != null)
            {
                // Example: with three basic durations the list holds four items, and basic
                // duration j sits at index j+1. handleMasterPasswordAccept undoes this one-place
                // shift with idxAdjustment.
                cmbSavePassword.Items.Add(activePasswordSaveDuration);
                cmbSavePassword.Items.AddRange(PasswordSaveDurations.ToArray());
                isPasswordCurrentlyRemembered = true;

                // The one-second checker runs only while a countdown exists, keeping item 0
                // current and noticing when the saved password expires.
                timerPasswordExpirationChecker.Enabled = true;
                // Setting Checked here runs chkSavePassword_CheckedChanged (the ignore flag is
                // still false), which enables the list and selects item 0, the current countdown.
                chkSavePassword.Checked = true;
            }
            else if (SavedPasswordManager.IsPasswordSaved)
            {
                // The password is saved but has no countdown text. The CheckedChanged fired by the
                // next line selects the last basic duration.
                cmbSavePassword.Items.AddRange(PasswordSaveDurations.ToArray());
                isPasswordCurrentlyRemembered = false;
                chkSavePassword.Checked = true;
            }
            else
            {
                // Nothing saved: the checkbox stays unchecked and the list stays disabled with no
                // selection.
                isPasswordCurrentlyRemembered = false;
                cmbSavePassword.Items.AddRange(PasswordSaveDurations.ToArray());
            }
        } // end of constructor for "frmEnhancedMasterPasswordRequest()"
        #endregion Constructors

        #region Event Handlers

        #region Top Panel

        /// <summary>
        /// Lets the user drag the frameless form by its title label. The drag loop also produces
        /// ENTERSIZEMOVE and EXITSIZEMOVE, which WndProc turns into the translucent drag mode.
        /// </summary>
        private void label14_MouseDown( object sender, MouseEventArgs e )
        {
            ReleaseCapture();
            // Reports a left-button press on the caption, so Windows starts its own move loop for
            // this window.
            NativeMethods.SendMessage(this.Handle, WM_NCLBUTTONDOWN, new IntPtr(HT_CAPTION), IntPtr.Zero);
        }

        #endregion Top Panel

        #region Form

        /// <summary>
        /// Shared by both fade timers. It restarts at 0.02 for each fade and grows on every tick,
        /// so the fade speeds up as it goes.
        /// </summary>
        private double m_fadeIncrement = 0.02;
        /// <summary>
        /// True from construction until the fade-in completes. While it is true, handleCancel and
        /// handleMasterPasswordAccept queue their action instead of running it.
        /// </summary>
        private bool m_isFadingIn = true;

        //{{{
        private void fadeOutAndClose()
        {
            // While set, accept, cancel, help, hint and the icon hover handlers ignore input, so
            // only one close runs.
            m_isFadingOut = true;
            // Hides any balloon so it does not stay on screen after the form is gone.
            ttMain.Active = false;
            // Cleared so WndProc stops dimming and undimming the title panel during the fade-out.
            m_hasBeenShown = false;
            m_fadeIncrement = 0.02;
            timerFadeOut.Enabled = true;
        }
        //}}}
        //{{{
        private void timerFadeIn_Tick( object sender, EventArgs e )
        {
            // Trace from the designer's starting opacity of 0.01: the opacity goes 0.03, 0.065,
            // 0.115, 0.18, 0.26, 0.355, 0.465, 0.59, 0.73, 0.885, and on the eleventh tick 0.885 +
            // 0.17 passes the ceiling. At 20 ms per tick the fade-in takes about 220 ms.
            if ((this.Opacity + m_fadeIncrement) >= FULL_WINDOW_OPACITY)
            {
                // Clamps to the ceiling instead of overshooting with the last increment.
                this.Opacity = FULL_WINDOW_OPACITY;
                m_hasBeenShown = true;
                timerFadeIn.Enabled = false;

                // Runs only once per fade-in, since the timer has just been stopped.
                handlePostFadeInActions();
            }
            else
            {
                this.Opacity += m_fadeIncrement;
                // The step grows by 0.015 per tick, so the window starts faint and then speeds up.
                m_fadeIncrement += 0.015;
            }
        } // end of event handler "timerFadeIn_Tick"
        //}}}
        //{{{
        private void handlePostFadeInActions()
        {
            // Once fully visible, the window is brought to the foreground and made active, so
            // typing reaches it.
            NativeMethods.SetForegroundWindow(this.Handle);
            NativeMethods.SetActiveWindow(this.Handle);
            // From here on, accept and cancel run at once instead of being queued.
            m_isFadingIn = false;
            // A queued close takes priority over a queued accept; when neither is queued, at most
            // one first-run or notification balloon is shown.
            if (m_closeActionQueued)
            {
                handleCancel();
            }
            else if (m_acceptActionQueued)
            {
                handleMasterPasswordAccept();
            }
            else if(m_masterPasswordRequestMode != MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
            {
                // The help balloon opens by itself the first time a user sees this prompt, and the
                // first-run flag is then cleared, so it appears once per user.
                if (FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__MASTER_PASSWORD))
                {
                    FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__MASTER_PASSWORD);
                    handleHelpClick();
                }
                else if(m_wasPasswordRemembered)
                {
                    // Shown only when the password box was prefilled from a saved password, and
                    // only on the first such occasion for the user.
                    if (FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__SAVEDMASTERPASSWORDPOPULATED))
                    {
                        FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__SAVEDMASTERPASSWORDPOPULATED);
                        TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Info, "Mater Password Remembered",
                            "Your Master Password, which you previously requested\n" +
                            "to save, has been automatically filled in. Simply push ENTER\n" +
                            "to continue. If you do not wish to have your Master\n" +
                            "Password saved, then uncheck the \"Remember My Password\"\n" +
                            "checkbox or select \"Clear Saved Password\" from the Tools menu.", txtMasterPassword, 100, txtMasterPassword.Height / 2, LONG_TOOLTIP_DURATION);
                    }
                }
                else if ((!SavedPasswordManager.WasPasswordForgotten) || (SavedPasswordManager.WasForgottenPasswordNotificationProcessed))
                {
                    // NOP
                }
                else
                {
                    // Reached only when a saved password was forgotten and that event has not yet
                    // been reported.
                    HandleSavedPasswordForgottenNotification();
                }
            }
        } // end of event handler "handlePostFadeInActions"
        //}}}
        //{{{
        private void HandleSavedPasswordForgottenNotification()
        {
            // Marked as processed before showing, so the forgotten-password notice appears once
            // per forget event, whether it comes from here or from the expiration timer.
            SavedPasswordManager.SetWasForgottenPasswordNotificationProcessed();
            string tooltipMsg = "Your Master Password, which at one point you previously requested to save,\n" +
                                " has been cleared (or \"forgotten\"). This can happen for a number of reasons.\n\n" +
                                "In this case, the reason was:\n\n" + SavedPasswordManager.TranslateForgetPasswordReason(SavedPasswordManager.ForgetPasswordReason);

            TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Info, "Saved Mater Password Cleared", tooltipMsg, txtMasterPassword, 100, txtMasterPassword.Height / 2, LONG_TOOLTIP_DURATION);
        }
        //}}}
        //{{{
        private void timerFadeOut_Tick( object sender, EventArgs e )
        {
            // Trace from the ceiling: the opacity goes 0.9799, 0.9099, 0.7899, 0.6199, 0.3999,
            // 0.1299, and on the seventh tick the next step would go below zero. The fade-out
            // takes about 140 ms, faster than the fade-in because its step grows by 0.05 per tick.
            if((this.Opacity - m_fadeIncrement) <= 0.0)
            {
                this.Opacity = 0.0;
                timerFadeOut.Enabled = false;
                // Accepting disables the form, and Mono ignores Close on a disabled form.
                this.Enabled = true;
                // Closing ends the ShowDialog call in whichever ShowDialogFor method opened the
                // form, and that method then returns its result field.
                this.Close();
            }
            else
            {
                this.Opacity -= m_fadeIncrement;
                m_fadeIncrement += 0.05;
            }
        } // end of event handler "timerFadeOut_Tick"
        //}}}
        //{{{
        private void frmEnhancedMasterPasswordRequest_Activated( object sender, EventArgs e )
        {
            // while it gave only the intended effect of having the window fade in on first showing,
            // handling this event may have big repercussions in diagnosing bugs - since it gets called
            // each time the form regains focus after any message, event, or other system modal dialog
            // shown
            if (!m_hasBeenShown)
            {
                // m_hasBeenShown stays false until the fade-in ends, so only activations before
                // then start the fade. Later activations, for example after a message box closes,
                // leave the opacity alone.
                m_fadeIncrement = 0.02;
                timerFadeIn.Enabled = true;

                // Callers that open the prompt as part of a larger action can ask for silence
                // through doMuteOpenSound.
                if (!m_doMuteOpenSound)
                {
                    SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__MASTER_PASSWORD_REQUEST_SHOW);
                }
            }
        } // end of event handler "frmEnhancedMasterPasswordRequest_Activated"
        //}}}
        //{{{
        protected override void WndProc( ref Message m )
        {
            // Reacts only once the fade-in is done, so activation changes during the fade do not
            // repaint the title panel.
            if((m.Msg == WM_NCACTIVATE)
            && (m_hasBeenShown))
            {
                // A zero WParam means the window is becoming inactive; the title panel then
                // switches to its grey gradient.
                if (m.WParam == IntPtr.Zero)
                {
                    dimWindow();
                }
                else
                {
                    undimWindow();
                }
            }
            else if (m.Msg == (int)NativeConstants.WM.EXITSIZEMOVE)
            {
                // The system move loop has ended, whether the drag started from label14 or
                // elsewhere; full opacity comes back.
                leaveTranslucentDragMode();
            }
            else if (m.Msg == (int)NativeConstants.WM.ENTERSIZEMOVE)
            {
                // Fires when a move loop starts, including the one started from label14_MouseDown.
                enterTranslucentDragMode();
            }
            // Each message still reaches the base handler, so default activation and move handling
            // go on as usual.
            base.WndProc(ref m);
        } // end of event handler "WndProc"
        //}}}
        //{{{
        private void dimWindow()
        {
            // The flag is read by panelMasterPasswordRequestTitlePanel_Paint; Refresh repaints at
            // once instead of waiting for the next paint.
            m_doFlash = true;
            panelMasterPasswordRequestTitlePanel.Refresh();
        }
        //}}}
        //{{{
        private void undimWindow()
        {
            m_doFlash = false;
            panelMasterPasswordRequestTitlePanel.Refresh();
        }
        //}}}
        //{{{
        private void enterTranslucentDragMode()
        {
            // Hides any balloon before the window turns 70% opaque for the drag.
            ttMain.Active = false;
            this.Opacity = 0.7;
        }
        //}}}
        //{{{
        private void leaveTranslucentDragMode()
        {
            // Restores the same ceiling the fade-in uses, not 1.0.
            this.Opacity = FULL_WINDOW_OPACITY;
        }
        //}}}
        //{{{
        private void txtMasterPassword_KeyDown( object sender, KeyEventArgs e )
        {
            // Any key in the password box hides a shown balloon, such as the incorrect-password
            // notice, once the user starts typing again.
            ttMain.Active = false;
        } // end of event handler "txtMasterPassword_KeyDown"
        //}}}
        //{{{
        private void handleMasterPasswordHint()
        {
            // An empty hint, or the external mode whose hash came from the caller rather than the
            // active user, gets the warning balloon instead of the user's hint.
            if (string.IsNullOrEmpty(UserManager.ActiveUserMasterPasswordHint) ||  (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE))
            {
                TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Warning, "No Hint Available", "No Master Password Hint is available.", pbMasterPasswordHint, pbMasterPasswordHint.Width / 2, pbMasterPasswordHint.Height / 2, LONG_TOOLTIP_DURATION);
            }
            else
            {
                TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Info, "Password Hint", UserManager.ActiveUserMasterPasswordHint, pbMasterPasswordHint, pbMasterPasswordHint.Width / 2, pbMasterPasswordHint.Height / 2, LONG_TOOLTIP_DURATION);
            }
        } // end of event handler "handleMasterPasswordHint"
        //}}}
        //{{{
        private void chkSavePassword_CheckedChanged( object sender, EventArgs e )
        {
            // Programmatic changes made under this flag do nothing here. The flag is shared with
            // the autofill and auto-submit checkboxes.
            if (!m_ignoreMasterPasswordCheckedEvents)
            {
                if (chkSavePassword.Checked)
                {
                    // The first time a user checks the box, a warning dialog explains what
                    // remembering means. Cancel is the default button, so pressing Enter turns the
                    // choice down.
                    if(FirstRunManager.IsFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__REMEMBERMASTERPASSWORDREQUESTED))
                    {
                        DialogResult dlgRes = MessageBox.Show(this, "You have selected to remember your Master Password. Although convenient, this means that anyone with access to your computer would be able to access the Secret Data in all of your Secure Data Records. (For example, one or more of your Secure Data Records could be opened, viewed, or even edited while you were away.)\n\n" +
                                                  "However, the value of your actual Master Password itself is protected, even if you do choose to have it saved. If saved, your Master Password would be stored securely in protected memory, and never on your hard drive.\n\n" +
                                                  "If you do choose having your Master Password remembered, please keep in mind the following the following ways that it can be \"forgotten\":\n" +
                                                  "• You uncheck the \"Remember My Master Password\" checkbox, now or in the future;\n" +
                                                  "• You select the \"Clear Master Password\" menu option from the Tools menu or the right-click system tray icon menu;\n" +
                                                  "• The time period for which you specify to remember the Master Password expires;\n" +
                                                  "• You \"lock your terminal\" or a password-protected screensaver comes up;\n" +
                                                  "• You log out of or exit Secure Data Organizer;\n" +
                                                  "• You log out of Windows;\n" +
                                                  "• You reboot your computer.\n\n" +
                                                  "Click OK if you understand this information about remembering your Master Password and wish to continue.\n" +
                                                  "Otherwise, click Cancel, and you will be returned to the Master Password Request screen where you can proceed without having your Master Password remembered.",
                                                  "Confirm Remember Master Password",
                                                  MessageBoxButtons.OKCancel,
                                                  MessageBoxIcon.Warning,
                                                  MessageBoxDefaultButton.Button2);
                        if (dlgRes == DialogResult.Cancel)
                        {
                            // The uncheck below raises CheckedChanged again; the flag makes that
                            // nested call return without acting.
                            m_ignoreMasterPasswordCheckedEvents = true;
                            chkSavePassword.Checked = false;
                            m_ignoreMasterPasswordCheckedEvents = false;
                        }
                        else
                        {
                            // The first-run flag is cleared only after OK, so a cancelled warning
                            // is shown again next time.
                            FirstRunManager.ClearFirstRunForActiveUser(FirstRunManager.FIRST_RUN_TYPES.frt__REMEMBERMASTERPASSWORDREQUESTED);
                        }
                    }

                    cmbSavePassword.Enabled = true;

                    // Default selection when checking: item 0 keeps the current countdown if one
                    // exists; otherwise the last basic duration is chosen.
                    if (isPasswordCurrentlyRemembered)
                    {
                        cmbSavePassword.SelectedIndex = 0;
                    }
                    else
                    {
                        cmbSavePassword.SelectedIndex = cmbSavePassword.Items.Count - 1;
                    }
                }
                else
                {
                    // Unchecking clears the selection, then the dropdown is closed and the list
                    // disabled.
                    cmbSavePassword.SelectedIndex = -1;
                    try
                    {
                        cmbSavePassword.DroppedDown = false;
                    }
                    catch (Exception)
                    {
                    }
                    cmbSavePassword.Enabled = false;
                }
            }
        } // end of event handler "chkSavePassword_CheckedChanged"
        //}}}
        //{{{
        private void handleMasterPasswordAccept()
        {
            // A second accept during the fade-out, for example Enter pressed twice, is dropped.
            if (m_isFadingOut)
            {
                return;
            }
            // An accept during the fade-in is remembered and replayed by handlePostFadeInActions
            // once the form is fully shown.
            if (m_isFadingIn)
            {
                m_acceptActionQueued = true;
                return;
            }

            ErrorManager.Assert((m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__DECRYPT_SECURE_DATA_RECORD_MODE)
                             || (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__ENCRYPT_DATA_MODE)
                             || (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIEVE_MASTER_PASSWORD_MODE)
                             || (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
                             || (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__CONFIRM_MASTER_PASSWORD_MODE));

            if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__DECRYPT_SECURE_DATA_RECORD_MODE)
            {
                // The attempt date is written before the password is checked, so wrong passwords
                // also update it.
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().updateSecureDataRecordDatePropertyToNow(m_secureDataRecordToDecrypt, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__DECRYPTIONATTEMPTEDON);
            }

            // The box is disabled and DoEvents lets that repaint before the hashing, which can
            // take a moment.
            txtMasterPassword.Enabled = false;
            Application.DoEvents();

            byte[] secureRandomBytes;
            if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
            {
                secureRandomBytes = m_externalMasterPasswordSaltBytes;
            }
            else
            {
                // Every mode except the external one salts and compares against the active user's
                // stored values.
                secureRandomBytes = UserManager.ActiveUserMasterPasswordSaltBytes;
            }

            // The typed text is hashed with the chosen salt; only the hash is compared, not the
            // stored password.
            byte[] masterPasswordHashBytes = EncryptionManager.HashData(secureRandomBytes, txtMasterPassword.UnpeekableText);

            byte[] masterPasswordHashBytesToTrust;
            if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
            {
                masterPasswordHashBytesToTrust = m_externalMasterPasswordHashBytes;
            }
            else
            {
                masterPasswordHashBytesToTrust = UserManager.ActiveUserMasterPasswordHashBytes;
            }

            // True only when the new hash matches the trusted hash, compared by
            // EncryptionManager.ArrayCompare.
            bool isReentryCorrectMasterPassword = EncryptionManager.ArrayCompare(masterPasswordHashBytes, masterPasswordHashBytesToTrust);

            // The password bytes are taken before the box is overwritten; this array carries the
            // password into the rest of the method.
            byte[] convertedMasterPassword = StringBytesConversionManager.convertStringToByteArray(txtMasterPassword.UnpeekableText);

            // The box's text is replaced by the same number of '0' characters, and the caret moves
            // to the end with nothing selected. Example: a 9-character password becomes
            // "000000000".
            txtMasterPassword.Text = new string('0', txtMasterPassword.Text.Length);
            txtMasterPassword.SelectionLength = 0;
            txtMasterPassword.SelectionStart = txtMasterPassword.Text.Length;

            // The computed hash is no longer needed and is cleared whether or not it matched.
            EncryptionManager.ClearByteArray(masterPasswordHashBytes);

            if (isReentryCorrectMasterPassword)
            {
                bool wasDecryptionASuccess = true;

                // The whole form stays disabled while the work runs. timerFadeOut_Tick enables it
                // again just before Close, and the failure path below does the same.
                this.Enabled = false;

                if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__DECRYPT_SECURE_DATA_RECORD_MODE)
                {
                    // Recorded once the password is known to be correct, before the decrypt itself
                    // runs.
                    SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().updateSecureDataRecordDatePropertyToNow(m_secureDataRecordToDecrypt, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__DECRYPTEDON);
                }

                if (m_masterPasswordRequestMode != MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
                {
                    if (chkSavePassword.Checked)
                    {
                        // Checking the box always selects an item, so a selected index is expected
                        // here.
                        ErrorManager.Assert(cmbSavePassword.SelectedIndex != -1);

                        // The password is stored again as a string from the converted bytes, even
                        // when it was already saved.
                        SavedPasswordManager.SavedPassword = StringBytesConversionManager.convertByteArrayToString(convertedMasterPassword);

                        // Maps the list position to a PASSWORD_SAVE_DURATIONS value as
                        // SelectedIndex + 1 - idxAdjustment. Example: without a countdown, index 0
                        // gives value 1. With a countdown, index 0 means keep the current timer
                        // and is skipped, while index 1 (the same first basic duration) also gives
                        // value 1.
                        int idxAdjustment = 0;
                        bool isChangedToSomethingDifferent = false;
                        if (isPasswordCurrentlyRemembered)
                        {
                            idxAdjustment = 1;
                            isChangedToSomethingDifferent = cmbSavePassword.SelectedIndex != 0;
                        }
                        else
                        {
                            isChangedToSomethingDifferent = true;
                        }
                        if (isChangedToSomethingDifferent)
                        {
                            SavedPasswordManager.setPasswordExpireTimer(((SavedPasswordManager.PASSWORD_SAVE_DURATIONS)(cmbSavePassword.SelectedIndex + 1 - idxAdjustment)));
                        }
                    }
                    else
                    {
                        // Unchecking the box and entering the correct password forgets any saved
                        // password and records the checkbox as the reason.
                        SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__REMEMBER_CHECKBOX_UNCHECKED);
                    }
                }

                if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIEVE_MASTER_PASSWORD_MODE)
                {
                    // The password bytes go to the caller as they are; this form does not clear
                    // them in this mode.
                    m_returnMasterPasswordForRetrieve = convertedMasterPassword;
                }
                else if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__ENCRYPT_DATA_MODE)
                {
                    // The wait cursor and DoEvents show the busy state before the encryption call
                    // blocks the UI thread.
                    this.Cursor = Cursors.WaitCursor;
                    this.UseWaitCursor = true;
                    Application.DoEvents();

                    // The result is stored for ShowDialogForEncryption to return; this branch
                    // leaves wasDecryptionASuccess true, so the form closes after it.
                    m_returnEncryptionCompleteEventArgs = MasterPasswordManagementUtilities.doEncryptDecryptedDataItems(m_decryptedDataToEncryptBytesList, convertedMasterPassword, true);
                }
                else if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__DECRYPT_SECURE_DATA_RECORD_MODE)
                {
                    this.Cursor = Cursors.WaitCursor;
                    this.UseWaitCursor = true;
                    Application.DoEvents();

                    // The password bytes are passed to the decrypt helper, and the returned args
                    // become the dialog's result.
                    m_returnDecryptionCompleteEventArgs = MasterPasswordManagementUtilities.doDecryptSecureDataRecord(this.m_secureDataRecordToDecrypt, convertedMasterPassword, true);
                    // An exception in the returned args means the password matched but the data
                    // could not be decrypted. The form then stays open with a message instead of
                    // closing.
                    if (m_returnDecryptionCompleteEventArgs.Exception != null)
                    {
                        this.Cursor = Cursors.Default;
                        this.UseWaitCursor = false;

                        wasDecryptionASuccess = false;
                        MessageBox.Show(this, "There was a problem when Secure Data Organizer attempted to decrypt the Secure Data Record called \"" + m_secureDataRecordToDecrypt.Name + "\".\n\nAlthough it appears that your Master Password is correct, Secure Data Organizer was not able to decrypt the Secret Data associated with this record.\n\nThis error only occurs when your Secure Data Records data file has been tampered with, or has been otherwise corrupted.\n\nIt is suggested that you restore from a backed-up copy of your Secure Data Records file. For more information please contact Technical Support.",
                                        "Decryption Failed",
                                         MessageBoxButtons.OK,
                                         MessageBoxIcon.Error);
                    }
                }
                else if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE)
                {
                    // Like the retrieve mode: the bytes are handed back unchanged and the salt and
                    // hash came from the caller.
                    m_returnMasterPasswordForExternalRetrieve = convertedMasterPassword;
                }
                else if (m_masterPasswordRequestMode == MASTER_PASSWORD_REQUEST_MODE.mprm__CONFIRM_MASTER_PASSWORD_MODE)
                {
                    // Confirm mode returns only a flag, so the password bytes are cleared here.
                    m_masterMasswordWasValidForConfirmMode = true;
                    if (convertedMasterPassword != null)
                    {
                        EncryptionManager.ClearByteArray(convertedMasterPassword);
                    }
                }
                else
                {
                    ErrorManager.Assert(false);
                }

                this.Cursor = Cursors.Default;
                this.UseWaitCursor = false;

                // Success closes the form with the accept sound. A decryption failure re-enables
                // the form and box so the user can try again.
                if (wasDecryptionASuccess)
                {
                    SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__ACCEPT_MASTER_PASSWORD);
                    fadeOutAndClose();
                }
                else
                {
                    this.Enabled = true;
                    txtMasterPassword.Enabled = true;
                    handleDecryptionFailed();
                }
            }
            else
            {
                txtMasterPassword.Enabled = true;
                // A wrong password re-enables only the box, since the form was never disabled on
                // this path.
                handleIncorrectMasterPassword();
            }
        } // end of event handler "handleMasterPasswordAccept"
        //}}}
        //{{{
        private void handleIncorrectMasterPassword()
        {
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__INCORRECTPASSWORD);

            // Clear and ClearUndo together keep the rejected text from coming back through undo.
            txtMasterPassword.Clear();
            txtMasterPassword.ClearUndo();
            pbMasterPasswordAccept.Enabled = true;
            pbMasterPasswordHint.Enabled = true;
            // Focus goes back to the box so the user can type again at once; the balloon points at
            // its top-left corner.
            txtMasterPassword.Focus();
            TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Error, "Incorrect Password", "Incorrect password; please try again.", txtMasterPassword, 15, 7, STANDARD_TOOLTIP_DURATION);
        } // end of event handler "handleIncorrectMasterPassword"
        //}}}
        //{{{
        private void handleDecryptionFailed()
        {
            // Same reset as for a wrong password, but with the alert sound and a decryption
            // message.
            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__ALERT);

            txtMasterPassword.Clear();
            txtMasterPassword.ClearUndo();
            pbMasterPasswordAccept.Enabled = true;
            pbMasterPasswordHint.Enabled = true;
            txtMasterPassword.Focus();
            TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Error, "Decryption Failed", "Decryption was not successful.", txtMasterPassword, 15, 7, STANDARD_TOOLTIP_DURATION);
        } // end of event handler "handleDecryptionFailed"
        //}}}
        //{{{
        private void frmEnhancedMasterPasswordRequest_KeyDown( object sender, KeyEventArgs e )
        {
            // KeyPreview is on, so the form sees Escape and Return before the focused control.
            // Both keys are marked handled and suppressed so no control also acts on them.
            if(e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                handleCancel();
            }
            else if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                handleMasterPasswordAccept();
            }
        } // end of event handler "frmEnhancedMasterPasswordRequest_KeyDown"
        //}}}
        //{{{
        private void handleCancel()
        {
            // Cancel follows the same guards as accept: ignored while fading out, queued while
            // fading in.
            if (m_isFadingOut)
            {
                return;
            }
            if (m_isFadingIn)
            {
                m_closeActionQueued = true;
                return;
            }

            // The decryption result is reset, so a cancelled decryption dialog returns null from
            // ShowDialogForDecryption.
            m_returnDecryptionCompleteEventArgs = null;
            m_returnDecryptionCompleteEventArgs = null;

            SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__MASTER_PASSWORD_REQUEST_HIDE);

            // Ends through the same fade as a successful accept.
            fadeOutAndClose();
        } // end of event handler "handleCancel"
        //}}}
        //{{{
        private void pbHelp_MouseEnter( object sender, EventArgs e )
        {
        } // end of event handler "pbHelp_MouseEnter"
        //}}}
        //{{{
        private void pbHelp_MouseLeave( object sender, EventArgs e )
        {
        } // end of event handler "pbHelp_MouseLeave"
        //}}}
        //{{{
        private void pbClose_MouseLeave( object sender, EventArgs e )
        {
            // The hover and press images come from hidden picture boxes that exist only to hold
            // them.
            pbClose.Image = pbCloseRegular.Image;
        } // end of event handler "pbClose_MouseLeave"
        //}}}
        //{{{
        private void pbClose_MouseEnter( object sender, EventArgs e )
        {
            // (pbClose is bound to keypress ESC, so this provides some exceptional handling below)
            if (!m_isFadingOut)
            {
                // The highlight is skipped once closing has begun, so the icon is not lit during
                // the fade-out.
                pbClose.Image = pbCloseHighlight.Image;
            }
        } // end of event handler "pbClose_MouseEnter"
        //}}}
        //{{{
        private void handleHelpClick()
        {
            // Opened on a help click, or by itself on the user's first prompt through
            // handlePostFadeInActions.
            TooltipManager.ShowTooltip(ttMain, ToolTipIcon.Info, "Mater Password Request Help",
                "Enter your Master Password in the field below.\n" +
                "When ready, click the green \"->\" button.\n\n" +
                "If you have created a hint for your Master Password,\n" +
                "you can click on the blue \"?\" button and it will be displayed.\n\n" +
                "If you would like your Master Password \"remembered\" so that you\n" +
                "do not have to type it each time you access a Secure Data Record,\n" +
                "check the box next to \"Remember my Password\" and select the\n" +
                "duration from the dropdown list.", pbHelp, pbHelp.Width / 2, pbHelp.Height / 2, STANDARD_TOOLTIP_DURATION);
        } // end of event handler "handleHelpClick"
        //}}}
        //{{{
        private void txtMasterPassword_KeyPress( object sender, KeyPressEventArgs e )
        {
            // stop annoying "ding"
            if (e.KeyChar == '\r')
            {
                // Clearing KeyChar as well stops the text box from acting on the Return;
                // acceptance itself comes from the form's KeyDown handler.
                e.Handled = true;
                e.KeyChar = '\0';
            }
        } // end of event handler "txtMasterPassword_KeyPress"
        //}}}
        //{{{
        private void pbMasterPasswordAccept_MouseClick( object sender, MouseEventArgs e )
        {
            // Only left clicks act, and the work is shared with the hidden arrow button through
            // HandleAcceptArrow.
            if (e.Button == MouseButtons.Left)
            {
                HandleAcceptArrow();
            }
        } // end of event handler "pbMasterPasswordAccept_MouseClick"
        //}}}
        //{{{
        private void HandleAcceptArrow()
        {
            // Adds a fade-out check before accepting; handleMasterPasswordAccept repeats this
            // check for the keyboard path.
            if (!m_isFadingOut)
            {
                handleMasterPasswordAccept();
            }
        }
        //}}}
        //{{{
        private void pbMasterPasswordHint_MouseClick(object sender, MouseEventArgs e)
        {
            // Left click shows the hint, sharing its path with the hidden question-mark button.
            if (e.Button == MouseButtons.Left)
            {
                HandleAcceptQuestionMark();
            }
        } // end of event handler "pbMasterPasswordHint_MouseClick"
        //}}}
        //{{{
        private void HandleAcceptQuestionMark()
        {
            // During the fade-out no hint balloon is shown.
            if (!m_isFadingOut)
            {
                handleMasterPasswordHint();
            }
        }
        //}}}
        //{{{
        private void pbClose_MouseClick( object sender, MouseEventArgs e )
        {
            // A left click cancels, with the same queueing and fade rules as Escape.
            if (e.Button == MouseButtons.Left)
            {
                handleCancel();
            }
        } // end of event handler "pbClose_MouseClick"
        //}}}
        //{{{
        private void pbHelp_MouseClick( object sender, MouseEventArgs e )
        {
            // The help balloon is not opened once the form is fading out.
            if ((e.Button == MouseButtons.Left)
            && (!m_isFadingOut))
            {
                handleHelpClick();
            }
        } // end of event handler "pbHelp_MouseClick"
        //}}}
        //{{{
        private void pbClose_MouseDown( object sender, MouseEventArgs e )
        {
            // Press feedback: a click sound and the pressed image; MouseUp or MouseLeave brings
            // back the regular image.
            if (e.Button == MouseButtons.Left)
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TOOLBARBUTTONCLICK);
                pbClose.Image = pbCloseOnClick.Image;
            }
        } // end of event handler "pbClose_MouseDown"
        //}}}
        //{{{
        private void pbHelp_MouseDown( object sender, MouseEventArgs e )
        {
            // Only the click sound; pbHelp has no image swap.
            if (e.Button == MouseButtons.Left)
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TOOLBARBUTTONCLICK);
            }
        } // end of event handler "pbHelp_MouseDown"
        //}}}
        //{{{
        private void pbMasterPasswordHint_MouseDown( object sender, MouseEventArgs e )
        {
            // Click sound on press; the hint is shown on the following MouseClick.
            if (e.Button == MouseButtons.Left)
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TOOLBARBUTTONCLICK);
            }
        } // end of event handler "pbMasterPasswordHint_MouseDown"
        //}}}
        //{{{
        private void pbMasterPasswordAccept_MouseDown( object sender, MouseEventArgs e )
        {
            // Click sound on press; the accept runs on the following MouseClick.
            if (e.Button == MouseButtons.Left)
            {
                SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__TOOLBARBUTTONCLICK);
            }
        } // end of event handler "pbMasterPasswordAccept_MouseDown"
        //}}}
        //{{{
        private void panelMasterPasswordRequestTitlePanel_Paint( object sender, PaintEventArgs e )
        {
            // m_doFlash is set by dimWindow when the window loses activation, which swaps the
            // blue-grey title gradient for a plain grey one.
            if(m_doFlash)
            {
                LinearGradientBrush shadedBrush = new LinearGradientBrush(panelMasterPasswordRequestTitlePanel.ClientRectangle, Color.WhiteSmoke, Color.Gray, LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(shadedBrush, panelMasterPasswordRequestTitlePanel.ClientRectangle);
                // The brush is created on every paint and disposed right away.
                shadedBrush.Dispose();
            }
            else
            {
                LinearGradientBrush shadedBrush = new LinearGradientBrush(panelMasterPasswordRequestTitlePanel.ClientRectangle, Color.FromArgb(242, 245, 250), Color.FromArgb(207, 215, 235), LinearGradientMode.Vertical);
                e.Graphics.FillRectangle(shadedBrush, panelMasterPasswordRequestTitlePanel.ClientRectangle);
                shadedBrush.Dispose();
            }
        } // end of event handler "panelMasterPasswordRequestTitlePanel_Paint"
        //}}}
        //{{{
        private void enableDoubleBuffering()
        {
            // Form-level buffering plus AllPaintingInWmPaint reduce flicker while the opacity
            // changes on each fade tick.
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The panels are buffered separately, since the form's own setting does not cover its
            // child controls.
            GeneralUtilities.SetDoubleBuffer(panelMain);
            GeneralUtilities.SetDoubleBuffer(panelMasterPasswordRequestContainer);
            GeneralUtilities.SetDoubleBuffer(panelMasterPasswordRequestInternalContainer);
            GeneralUtilities.SetDoubleBuffer(panelMasterPasswordRequestTitlePanel);
        } // end of event handler "enableDoubleBuffering"
        //}}}
        //{{{
        private void panelMasterPasswordRequestInternalContainer_Paint( object sender, PaintEventArgs e )
        {
            // The diagonal yellow gradient is drawn over the panel's designer BackColor on every
            // paint.
            LinearGradientBrush shadedBrush = new LinearGradientBrush(panelMasterPasswordRequestInternalContainer.ClientRectangle,Color.FromArgb(255,255,230),Color.FromArgb(255,255,170),LinearGradientMode.ForwardDiagonal);
            e.Graphics.FillRectangle(shadedBrush, panelMasterPasswordRequestInternalContainer.ClientRectangle);
            shadedBrush.Dispose();
        } // end of event handler "panelMasterPasswordRequestInternalContainer_Paint"
        //}}}
        //{{{
        private void chkAutofill_CheckedChanged( object sender, EventArgs e )
        {
            // Auto-submit can be used only while autofill is checked, and unchecking autofill also
            // unchecks auto-submit.
            chkAutoSubmit.Enabled = chkAutofill.Checked;
            if (!chkAutofill.Checked)
            {
                // temporarily enable event handling
                bool wasIgnoreMasterPasswordCheckedEvents = m_ignoreMasterPasswordCheckedEvents;
                // The ignore flag is lifted for a moment so chkAutoSubmit_CheckedChanged also
                // saves the forced false, then it is set back to its earlier value.
                m_ignoreMasterPasswordCheckedEvents = false;

                chkAutoSubmit.Checked = false;

                // revert to status quo ante
                m_ignoreMasterPasswordCheckedEvents = wasIgnoreMasterPasswordCheckedEvents;
            }

            if (!m_ignoreMasterPasswordCheckedEvents)
            {
                // The choice is stored per user and read back as the default by the next
                // ShowDialogForDecryption.
                RegistryManager.writeRegistryKeyBoolForActiveUser("DoAutoFill", chkAutofill.Checked);
            }
        } // end of event handler "chkAutofill_CheckedChanged"
        //}}}
        //{{{
        private void timerPasswordExpirationChecker_Tick( object sender, EventArgs e )
        {
            // Runs every second, and only while an active countdown existed when the form was
            // built.
            if (SavedPasswordManager.IsPasswordSaved)
            {
                string activePasswordSaveDuration = SavedPasswordManager.getActivePasswordSaveDuration();

                if (activePasswordSaveDuration != null)
                {
                    // Replaces item 0's text in place, so the shown remaining time stays current
                    // without changing the selection.
                    cmbSavePassword.Items[0] = activePasswordSaveDuration;
                }
            }
            else
            {
                // The saved password has expired or been forgotten while the form was open.
                if(isPasswordCurrentlyRemembered)
                {
                    isPasswordCurrentlyRemembered = false;
                    // Removing item 0 shifts every basic duration down one place, which matches
                    // isPasswordCurrentlyRemembered now being false.
                    cmbSavePassword.Items.RemoveAt(0);
                }

                // This raises chkSavePassword_CheckedChanged, which clears the selection and
                // disables the list; the timer then stops because nothing is left to count down.
                chkSavePassword.Checked = false;
                timerPasswordExpirationChecker.Enabled = false;

                // The user is told at once, and the event is marked as processed.
                HandleSavedPasswordForgottenNotification();
            }

        } // end of event handler "timerPasswordExpirationChecker_Tick"
        //}}}

        private void pbClose_MouseUp( object sender, MouseEventArgs e )
        {
            // A left-button release brings back the regular close image after the pressed one.
            if (e.Button == MouseButtons.Left)
            {
                pbClose.Image = pbCloseRegular.Image;
            }
        } // end of event handler "pbClose_MouseUp"

        //{{{
        private void pbMasterPasswordAccept_MouseEnter(object sender, EventArgs e)
        {
            // Mouse hover and tab focus on the hidden arrow button share the same brighten logic.
            HandleEnterArrow();
        } // end of event handler "pbMasterPasswordAccept_MouseEnter"
        //}}}
        //{{{
        private void HandleEnterArrow()
        {
            // (the arrow is bound to keypress ENTER, so this provides some exceptional handling below)
            if (!m_isFadingOut)
            {
                // The brightened image is not shown once the form is fading out.
                pbMasterPasswordAccept.Image = pbMasterPasswordAccept_Brightened.Image;
            }
        }
        //}}}
        //{{{
        private void HandleLeaveArrow()
        {
            if (!m_isFadingOut)
            {
                // The image is not restored during the fade-out either, so the icon keeps whatever
                // it showed when closing began.
                pbMasterPasswordAccept.Image = pbMasterPasswordAccept_Regular.Image;
            }
        }
        //}}}
        //{{{
        private void pbMasterPasswordAccept_MouseLeave( object sender, EventArgs e )
        {
            HandleLeaveArrow();
        } // end of event handler "pbMasterPasswordAccept_MouseLeave"
        //}}}
        //{{{
        private void pbMasterPasswordHint_MouseEnter(object sender, EventArgs e)
        {
            // Mouse hover and tab focus on the hidden question-mark button share this path.
            HandleEnterQuestionMark();
        } // end of event handler "pbMasterPasswordHint_MouseEnter"
        //}}}
        //{{{
        private void HandleEnterQuestionMark()
        {
            if (!m_isFadingOut)
            {
                // Swaps in the brightened hint image held by a hidden picture box.
                pbMasterPasswordHint.Image = pbMasterPasswordHint_Brightened.Image;
            }
        }
        //}}}
        //{{{
        private void HandleLeaveQuestionMark()
        {
            if (!m_isFadingOut)
            {
                // Restores the regular hint image unless the form is fading out.
                pbMasterPasswordHint.Image = pbMasterPasswordHint_Regular.Image;
            }
        }
        //}}}
        //{{{
        private void pbMasterPasswordHint_MouseLeave( object sender, EventArgs e )
        {
            HandleLeaveQuestionMark();
        } // end of event handler "pbMasterPasswordHint_MouseLeave"
        //}}}

        //{{{
        private void button1_Enter(object sender, EventArgs e)
        {
            // Tab focus on the hidden arrow button lights the visible accept icon, so keyboard
            // users can see which action is selected.
            HandleEnterArrow();
        }
        //}}}
        //{{{
        private void button1_Leave(object sender, EventArgs e)
        {
            // Losing focus returns the accept icon to normal.
            HandleLeaveArrow();
        }
        //}}}
        //{{{
        private void button1_Click(object sender, EventArgs e)
        {
            // Activating the hidden arrow button accepts, as a left click on the icon does.
            HandleAcceptArrow();
        }
        //}}}
        //{{{
        private void cmdQuestionMark_Click(object sender, EventArgs e)
        {
            // Activating the hidden question-mark button shows the hint.
            HandleAcceptQuestionMark();
        }
        //}}}
        //{{{
        private void cmdQuestionMark_Enter(object sender, EventArgs e)
        {
            // Focus on the hidden question-mark button lights the hint icon.
            HandleEnterQuestionMark();
        }
        //}}}
        //{{{
        private void cmdQuestionMark_Leave(object sender, EventArgs e)
        {
            // Leaving it restores the hint icon.
            HandleLeaveQuestionMark();
        }
        //}}}
        //{{{
        private void chkAutoSubmit_CheckedChanged(object sender, EventArgs e)
        {
            // Saves the auto-submit choice per user, except during the programmatic setup in
            // ShowDialogForDecryption.
            if (!m_ignoreMasterPasswordCheckedEvents)
            {
                RegistryManager.writeRegistryKeyBoolForActiveUser("DoAutoSubmit", chkAutoSubmit.Checked);
            }
        }
        //}}}
        #endregion Form

        #endregion Event Handlers

        #region Public Methods

        //{{{
        public EncryptionCompleteEventArgs ShowDialogForEncryption(frmMain ownerMainForm, SecureDataRecord secureDataRecordToEncrypt, List<byte[]> decryptedDataToEncryptBytesList, string reason, bool doMuteOpenSound)
        {
            // The result is reset first, so a cancelled dialog returns null.
            m_returnEncryptionCompleteEventArgs = null;
            ErrorManager.Assert(decryptedDataToEncryptBytesList != null);

            m_doMuteOpenSound = doMuteOpenSound;
            m_secureDataRecordToEncrypt = secureDataRecordToEncrypt;
            // The caller's list is kept and later passed with the password to
            // doEncryptDecryptedDataItems.
            m_decryptedDataToEncryptBytesList = decryptedDataToEncryptBytesList;
            m_masterPasswordRequestMode = MASTER_PASSWORD_REQUEST_MODE.mprm__ENCRYPT_DATA_MODE;
            lblMasterPasswordReason.Text = reason;

            // Blocks until the form closes after an accept or cancel.
            this.ShowDialog(ownerMainForm);

            return m_returnEncryptionCompleteEventArgs;
        } // end of accessor for "ShowDialogForEncryption"
        //}}}
        //{{{
        public DecryptionCompleteEventArgs ShowDialogForDecryption(Form ownerForm, SecureDataRecord secureDataRecordToDecrypt, string reason, bool doMuteOpenSound, bool doShowAutoFillPrompt, bool autoFillDefaultValue, out bool autoFillValue, bool doShowAutoSubmitPrompt, bool autoSubmitDefaultValue, out bool autoSubmitValue)
        {
            // Null here and null after a cancel, since handleCancel clears this field too.
            m_returnDecryptionCompleteEventArgs = null;
            ErrorManager.Assert(secureDataRecordToDecrypt != null);

            m_secureDataRecordToDecrypt = secureDataRecordToDecrypt;
            m_doMuteOpenSound = doMuteOpenSound;
            m_masterPasswordRequestMode = MASTER_PASSWORD_REQUEST_MODE.mprm__DECRYPT_SECURE_DATA_RECORD_MODE;
            lblMasterPasswordReason.Text = reason;

            bool autoFill;
            // Autofill defaults to on when nothing is stored, and it is offered only if the caller
            // asks for the prompt.
            if (RegistryManager.readRegistryKeyBoolForActiveUser("DoAutoFill", true))
            {
                autoFill = doShowAutoFillPrompt;
            }
            else
            {
                autoFill = false;
            }

            bool autoSubmit;
            // Auto-submit defaults to off, with the same prompt condition.
            if (RegistryManager.readRegistryKeyBoolForActiveUser("DoAutoSubmit", false))
            {
                autoSubmit = doShowAutoSubmitPrompt;
            }
            else
            {
                autoSubmit = false;
            }
            
            // While the checkboxes are set up, the flag keeps their handlers from writing these
            // defaults back to the registry.
            m_ignoreMasterPasswordCheckedEvents = true;
            chkAutofill.Visible =  doShowAutoFillPrompt;
            chkAutoSubmit.Visible = doShowAutoSubmitPrompt;
            chkAutofill.Enabled = true;
            chkAutoSubmit.Enabled = autoFill;
            chkAutofill.Checked = autoFill;
            // Example: DoAutoSubmit stored as true but autofill off leaves auto-submit unchecked,
            // because it only makes sense with autofill.
            chkAutoSubmit.Checked = ((autoSubmit)&&(autoFill));
            m_ignoreMasterPasswordCheckedEvents = false;

            this.ShowDialog(ownerForm);

            // The out values are read after the form closes, so they reflect the user's final
            // checkbox choices even after a cancel.
            autoFillValue = chkAutofill.Checked;
            if (autoFillValue)
            {
                // Auto-submit is reported only when autofill is also on; otherwise it is forced to
                // false.
                autoSubmitValue = chkAutoSubmit.Checked;
            }
            else
            {
                autoSubmitValue = false;
            }

            return m_returnDecryptionCompleteEventArgs;
        } // end of accessor for "ShowDialogForDecryption"
        //}}}
        //{{{
        public byte[] ShowDialogForRetrieveMasterPassword(Form ownerForm, string reason, bool doMuteOpenSound)
        {
            // Null unless a correct password is accepted in this mode.
            m_returnMasterPasswordForRetrieve = null;

            m_doMuteOpenSound = doMuteOpenSound;
            m_masterPasswordRequestMode = MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIEVE_MASTER_PASSWORD_MODE;
            lblMasterPasswordReason.Text = reason;

            this.ShowDialog(ownerForm);

            return m_returnMasterPasswordForRetrieve;
        } // end of accessor for "ShowDialogForRetrieveMasterPassword"

        /// <summary>
        /// Returns true only if a correct password was entered; the password bytes themselves are
        /// cleared in handleMasterPasswordAccept.
        /// </summary>
        public bool ShowDialogForConfirmMasterPassword(Form ownerForm, string reason, bool doMuteOpenSound)
        {
            // Reset so a cancel returns false.
            m_masterMasswordWasValidForConfirmMode = false;

            m_doMuteOpenSound = doMuteOpenSound;
            m_masterPasswordRequestMode = MASTER_PASSWORD_REQUEST_MODE.mprm__CONFIRM_MASTER_PASSWORD_MODE;
            lblMasterPasswordReason.Text = reason;

            this.ShowDialog(ownerForm);

            return m_masterMasswordWasValidForConfirmMode;
        }
        //}}}

        public byte[] ShowDialogForRetrieveExternalMasterPassword(Form ownerForm, string reason, bool doMuteOpenSound, byte[] externalMasterPasswordHashBytes, byte[] externalMasterPasswordSaltBytes)
        {
            // Null unless the typed password matches the hash given by the caller.
            m_returnMasterPasswordForExternalRetrieve = null;

            m_doMuteOpenSound = doMuteOpenSound;
            m_masterPasswordRequestMode = MASTER_PASSWORD_REQUEST_MODE.mprm__RETRIVE_EXTERNAL_MASTER_PASSWORD_MODE;
            lblMasterPasswordReason.Text = reason;

            // These two arrays take the place of the active user's hash and salt during the check.
            m_externalMasterPasswordHashBytes = externalMasterPasswordHashBytes;
            m_externalMasterPasswordSaltBytes = externalMasterPasswordSaltBytes;

            // Removes any saved password the constructor filled in, since that belongs to the
            // active user and not to the external hash.
            txtMasterPassword.Clear();
            txtMasterPassword.ClearUndo();

            // not applicable
            chkSavePassword.Visible = false;
            // Hidden because this mode skips the remember-password handling in
            // handleMasterPasswordAccept.
            cmbSavePassword.Visible = false;

            this.ShowDialog(ownerForm);

            return m_returnMasterPasswordForExternalRetrieve;
        } // end of accessor for "ShowDialogForRetrieveExternalMasterPassword"

        #endregion Public Methods

        #region Private Fields

        /// <summary>
        /// Becomes true when the fade-in ends; it gates the fade-in start in Activated and the
        /// dimming in WndProc.
        /// </summary>
        private bool m_hasBeenShown;
        /// <summary>
        /// Record whose decryption and dates are handled in decrypt mode.
        /// </summary>
        private SecureDataRecord m_secureDataRecordToDecrypt;
        private SecureDataRecord m_secureDataRecordToEncrypt;
        /// <summary>
        /// Plain data to encrypt once the password is accepted.
        /// </summary>
        private List<byte[]> m_decryptedDataToEncryptBytesList;
        private EncryptionCompleteEventArgs m_returnEncryptionCompleteEventArgs;
        private DecryptionCompleteEventArgs m_returnDecryptionCompleteEventArgs;
        /// <summary>
        /// Set by fadeOutAndClose and not cleared again, since the form closes after the fade.
        /// </summary>
        private bool m_isFadingOut;
        /// <summary>
        /// Set when cancel arrives during the fade-in; replayed by handlePostFadeInActions.
        /// </summary>
        private bool m_closeActionQueued;
        /// <summary>
        /// Set when accept arrives during the fade-in; replayed only if no close was queued.
        /// </summary>
        private bool m_acceptActionQueued;
        /// <summary>
        /// True while the window is inactive; chooses the grey title gradient.
        /// </summary>
        private bool m_doFlash;
        private byte[] m_returnMasterPasswordForRetrieve;
        private byte[] m_returnMasterPasswordForExternalRetrieve;
        /// <summary>
        /// Hash and salt given by ShowDialogForRetrieveExternalMasterPassword; used only in the
        /// external mode.
        /// </summary>
        private byte[] m_externalMasterPasswordHashBytes;
        private byte[] m_externalMasterPasswordSaltBytes;
        /// <summary>
        /// Result of confirm mode; true only after a matching password.
        /// </summary>
        private bool m_masterMasswordWasValidForConfirmMode;
        /// <summary>
        /// True while item 0 of the duration list is the active countdown text rather than a basic
        /// duration; it decides idxAdjustment and the default selection.
        /// </summary>
        private bool isPasswordCurrentlyRemembered;
        /// <summary>
        /// Guards the save-password, autofill and auto-submit handlers during programmatic checkbox
        /// changes.
        /// </summary>
        private bool m_ignoreMasterPasswordCheckedEvents;
        private bool m_doMuteOpenSound;
        /// <summary>
        /// Chosen by the ShowDialogFor method; selects salt, hash, side effects and which result
        /// field is filled.
        /// </summary>
        private MASTER_PASSWORD_REQUEST_MODE m_masterPasswordRequestMode;
        /// <summary>
        /// True when the constructor prefilled the box from a saved password.
        /// </summary>
        private bool m_wasPasswordRemembered;

        #endregion Private Fields
    } // end of class "frmEnhancedMasterPasswordRequest"

    #endregion Class frmEnhancedMasterPasswordRequest
} // end of namespace "SecureDataOrganizerApp"
