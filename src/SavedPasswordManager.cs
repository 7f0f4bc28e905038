using System;
using System.Collections.Generic;
using System.Runtime.InteropServices; // For: BSTR, SecureStringToBSTR, ZeroFreeBSTR.
using System.Threading;
using System.Security;

// This class manages storing and retrieving the password (if so desired).


// It will clear its password if you:
// 1. Exit the app
// 2. Change the password
// 3. De-check the "Remember my password" checkbox.

namespace SecureDataOrganizerApp
{
    internal static class SavedPasswordManager
    {
        public enum PASSWORD_SAVE_DURATIONS
        {
            psd__UNDEFINED = 0,
            psd__1_MINUTE,
            psd__2_MINUTES,
            psd__5_MINUTES,
            psd__10_MINUTES,
            psd__15_MINUTES,
            psd__30_MINUTES,
            psd__1_HOUR,
            psd__2_HOURS,
            psd__4_HOURS,
            psd__8_HOURS,
            psd__1_DAY,
            psd__ALWAYS,
        }

        public enum FORGET_PASSWORD_REASONS
        {
            fpr__UNDEFINED=0,
            fpr__TIME_EXPIRED,
            fpr__EXITED_SDM,
            fpr__CHANGED_MASTER_PASSWORD,
            fpr__SELECTED_MENU_OPTION,
            fpr__TERMINAL_LOCKED,
            fpr__REMEMBER_CHECKBOX_UNCHECKED,
            fpr__LOGOUT_SDM,
        }

        private static SecureString m_secureStringSavedPassword = new SecureString();
        private static bool m_isPasswordSaved = false;

        private static Thread m_passwordExpireThread = null;
        private static ThreadedPasswordExpirationMonitor m_threadedPasswordExpirationMonitor = new ThreadedPasswordExpirationMonitor();

        private static bool doRun = true;

        private static bool m_wasPasswordForgotten = false;
        public static bool WasPasswordForgotten { get { return m_wasPasswordForgotten; } }

        private static bool m_wasForgottenPasswordNotificationProcessed = false;
        public static bool WasForgottenPasswordNotificationProcessed { get { return m_wasForgottenPasswordNotificationProcessed; } }
        public static void SetWasForgottenPasswordNotificationProcessed()
        {
            m_wasForgottenPasswordNotificationProcessed = true;
        }

        private static FORGET_PASSWORD_REASONS m_forgetPasswordReason = FORGET_PASSWORD_REASONS.fpr__UNDEFINED;
        public static FORGET_PASSWORD_REASONS ForgetPasswordReason { get { return m_forgetPasswordReason; } }

        static SavedPasswordManager()
        {
            m_passwordExpireThread = new Thread(new ThreadStart(m_threadedPasswordExpirationMonitor.StartThread));
            m_passwordExpireThread.Name = "Password Expiration Monitor Thread";
            m_passwordExpireThread.Start();
        }


        public static string getActivePasswordSaveDuration()
        {

            if (m_threadedPasswordExpirationMonitor.HasActiveCountdown)
            {
                double tms = m_threadedPasswordExpirationMonitor.ActiveCountdownTimeSpan.TotalMinutes;
                double tss = m_threadedPasswordExpirationMonitor.ActiveCountdownTimeSpan.TotalSeconds;
                double ths = m_threadedPasswordExpirationMonitor.ActiveCountdownTimeSpan.TotalHours;
                string timespanstring = null;

                 if (tms < 1)
                {
                    string ss = "s";
                    int count = (int)tss;
                    if (count == 1)
                        ss = string.Empty;
                    timespanstring = count.ToString() + " second" + ss;
                }
                else if (tms < 60)
                {
                    string ss = "s";
                    int count = (int)tms;
                    if (count == 1)
                        ss = string.Empty;
                    timespanstring = count.ToString() + " minute" + ss;
                }
                else
                {
                    string ss = "s";
                    int count = (int)ths;
                    if (count == 1)
                        ss = string.Empty;
                    timespanstring = count.ToString() + " hour" + ss;
                }

                return "(Current Setting: " + timespanstring + " remaining)";
            }
            else
                return null;
        }

        public static List<string> getBasicPasswordSaveDurations()
        {
            return new List<string> { "1 Minute", "2 Minutes", "5 Minutes", "10 Minutes", "15 Minutes", "30 Minutes", "1 Hour", "2 Hours", "4 Hours", "8 Hours", "1 Day", "Always" };
        }

        public static void setPasswordExpireTimer(PASSWORD_SAVE_DURATIONS duration)
        {

            int minutesToCountDown = -1;
            switch (duration)
            {
                case PASSWORD_SAVE_DURATIONS.psd__1_MINUTE:
                    minutesToCountDown = 1; break;
                case PASSWORD_SAVE_DURATIONS.psd__2_MINUTES:
                    minutesToCountDown = 2; break;
                case PASSWORD_SAVE_DURATIONS.psd__5_MINUTES:
                    minutesToCountDown = 5; break;
                case PASSWORD_SAVE_DURATIONS.psd__10_MINUTES:
                    minutesToCountDown = 10; break;
                case PASSWORD_SAVE_DURATIONS.psd__15_MINUTES:
                    minutesToCountDown = 15; break;
                case PASSWORD_SAVE_DURATIONS.psd__30_MINUTES:
                    minutesToCountDown = 30; break;
                case PASSWORD_SAVE_DURATIONS.psd__1_HOUR:
                    minutesToCountDown = 1 * 60; break;
                case PASSWORD_SAVE_DURATIONS.psd__2_HOURS:
                    minutesToCountDown = 2 * 60; break;
                case PASSWORD_SAVE_DURATIONS.psd__4_HOURS:
                    minutesToCountDown = 4 * 60; break;
                case PASSWORD_SAVE_DURATIONS.psd__8_HOURS:
                    minutesToCountDown = 8 * 60; break;
                case PASSWORD_SAVE_DURATIONS.psd__1_DAY:
                    minutesToCountDown = 1 * 60 * 24; break;
                case PASSWORD_SAVE_DURATIONS.psd__ALWAYS:
                    ClearPasswordExpirationTimer(); break;
            }

            if (minutesToCountDown > 0)
                m_threadedPasswordExpirationMonitor.SetExpirationCountdown(minutesToCountDown);
        }

        public static void ClearPasswordExpirationTimer()
        {
            m_threadedPasswordExpirationMonitor.ClearExpirationCountdown();
        }

        public static bool IsPasswordSaved
        {
            get { return m_isPasswordSaved; }
        }

        private static void StoreSavedPassword(string password)
        {
            m_secureStringSavedPassword.Clear();
            if (password != null)
            {
                for (int i = 0; i < password.Length; i++)
                    m_secureStringSavedPassword.AppendChar(password[i]);

                m_isPasswordSaved = true;
                GeneralUtilities.SetMainFormMasterPasswordIsRememberedStatusLabelVisibility(true);
                m_wasPasswordForgotten = false;
                m_wasForgottenPasswordNotificationProcessed = false;
                m_forgetPasswordReason = FORGET_PASSWORD_REASONS.fpr__UNDEFINED;
            }
            else
            {
                m_isPasswordSaved = false;
                GeneralUtilities.SetMainFormMasterPasswordIsRememberedStatusLabelVisibility(false);
            }
        }

        public static string SavedPassword
        {

            get { return RetrieveSavedPassword(); }
            set { StoreSavedPassword(value); }
        }

        public static void Close()  // Should happen when the "Remember my password" checkbox is unchecked, the app is closed, or the user chooses to clear the password manually.
        {
            ClearPasswordExpirationTimer();
            doRun = false;
        }


        private class ThreadedPasswordExpirationMonitor
        {
            private TimeSpan m_activeCountdownTimeSpan = TimeSpan.Zero;
            private bool m_hasActiveCountdown = false;
            
            public void SetExpirationCountdown(int minutesToCountdown)
            {
                m_activeCountdownTimeSpan = new TimeSpan(0, minutesToCountdown, 0);
                m_hasActiveCountdown = true;
            }
            
            public void ClearExpirationCountdown()
            {
                m_hasActiveCountdown = false;
            }

            private void handleCountdownTick()
            {
                // Subtract 1000 Milliseconds (1 Second)...

                TimeSpan oneSecond = new TimeSpan(0,0,1);
                m_activeCountdownTimeSpan = m_activeCountdownTimeSpan.Subtract(oneSecond);

                if (m_activeCountdownTimeSpan.TotalSeconds <= 0)
                {
                    SavedPasswordManager.ForgetPassword(FORGET_PASSWORD_REASONS.fpr__TIME_EXPIRED);
                    m_hasActiveCountdown = false;
                }
            }

            public void StartThread()
            {
                while ((doRun == true))
                {
                    if (m_hasActiveCountdown == true)
                        handleCountdownTick();
                    Thread.Sleep(1000);
                }
            }

            public static void StopThread()
            {
                doRun = false;
            }

            public bool HasActiveCountdown { get { return m_hasActiveCountdown; } }
            public TimeSpan ActiveCountdownTimeSpan { get { return m_activeCountdownTimeSpan; } }
        }




        public static string TranslateForgetPasswordReason(FORGET_PASSWORD_REASONS reason)
        {
            switch (reason)
            {
                case FORGET_PASSWORD_REASONS.fpr__UNDEFINED:
                    return "UNDEFINED";
                case FORGET_PASSWORD_REASONS.fpr__CHANGED_MASTER_PASSWORD:
                    return "You changed your Master Password; the old Master Password was forgotten.";
                case FORGET_PASSWORD_REASONS.fpr__EXITED_SDM:
                    return "You exited Secure Data Organizer.";
                case FORGET_PASSWORD_REASONS.fpr__LOGOUT_SDM:
                    return "You logged out of Secure Data Organizer.";
                case FORGET_PASSWORD_REASONS.fpr__REMEMBER_CHECKBOX_UNCHECKED:
                    return "You unchecked the \"Remember My Master Password\" checkbox.";
                case FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION:
                    return "You selected the \"Clear Saved Password\" menu option.";
                case FORGET_PASSWORD_REASONS.fpr__TERMINAL_LOCKED:
                    return "You locked your terminal, a password-protected screensaver came on, or a different user logged in to Windows.";
                case FORGET_PASSWORD_REASONS.fpr__TIME_EXPIRED:
                    return "The time duration you specified to remember your Master Password has expired.";
                default:
                    return "{UNKNOWN}";
            }
        }

        public static void ForgetPassword(FORGET_PASSWORD_REASONS reason)
        {
            
            ClearPasswordExpirationTimer();
            bool wasSaved = m_isPasswordSaved;
            m_secureStringSavedPassword.Clear();
            m_isPasswordSaved = false;
            GeneralUtilities.SetMainFormMasterPasswordIsRememberedStatusLabelVisibility(false);
            if (wasSaved == true)
            {
                m_wasPasswordForgotten = true;
                m_forgetPasswordReason = reason;
            }
        }

        private static string RetrieveSavedPassword()
        {
            if (IsPasswordSaved)
            {
                IntPtr str = default(IntPtr);
                str = Marshal.SecureStringToBSTR(m_secureStringSavedPassword);
                String pass = Marshal.PtrToStringUni(str);
                Marshal.ZeroFreeBSTR(str);
                return pass;
            }
            else
            {
                return null;
            }
        }
    }
}
