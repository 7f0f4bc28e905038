using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using SecureDataOrganizerApp;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// The program's main window, made once per test run the way Program.Main makes it once the
    /// registration check has passed (UserManager can be initialised only once per process),
    /// and ways to drive its screens the way a user does.
    /// </summary>
    static class TestProgram
    {
        const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        static frmMain m_mainForm;
        static bool m_isBrowserStandInBuilt;

        /// <summary>
        /// The texts of the message boxes answered since the last call to TakeMessages.
        /// </summary>
        static readonly List<string> m_messages = new List<string>();

        /// <summary>
        /// How the next message boxes are answered.
        /// </summary>
        public static DialogResult MessageBoxAnswer = DialogResult.OK;

        public static frmMain MainForm
        {
            get
            {
                if (m_mainForm == null)
                {
                    string home = TestEnvironment.Home;
                    startMessageBoxAnswerer();
                    m_mainForm = new frmMain();
                }
                return m_mainForm;
            }
        }

        /// <summary>
        /// Creates a user through Manage Users' new-user dialog and logs it on through the logon
        /// screen; logs out whoever is logged on first.
        /// </summary>
        public static SecureDataOrganizerUser LogOnNewUser(string displayName, string masterPassword)
        {
            SecureDataOrganizerUser user;
            LogOut();
            using (frmNewUser newUserForm = new frmNewUser(out user))
            {
                Set(newUserForm, "txtDisplayName", displayName);
                Set(newUserForm, "txtMasterPassword", masterPassword);
                Set(newUserForm, "txtConfirmMasterPassword", masterPassword);
                Invoke(newUserForm, "btnCreate_Click", null, EventArgs.Empty);
            }
            LogOn(user, masterPassword);
            return user;
        }

        /// <summary>
        /// Types the master password for the user on the logon screen and presses Log On.
        /// </summary>
        public static void LogOn(SecureDataOrganizerUser user, string masterPassword)
        {
            LogOut();
            LogonUserControl logon = (LogonUserControl)Field(MainForm, "m_logonUserControl");
            // As after Manage Users closes, the list shows every user.
            Invoke(logon, "refreshUserList");
            List<SecureDataOrganizerUser> listedUsers = (List<SecureDataOrganizerUser>)Field(logon, "m_listedUsers");
            ((ListBox)Field(logon, "lstUsers")).SelectedIndex = listedUsers.IndexOf(user);
            Set(logon, "txtMasterPassword", masterPassword);
            Invoke(logon, "btnLogon_Click", null, EventArgs.Empty);
        }

        public static void LogOut()
        {
            if (MainForm != null && UserManager.ActiveUser != null)
            {
                Invoke(MainForm, "doLogout", false);
            }
        }

        /// <summary>
        /// The texts of the message boxes shown since the last call.
        /// </summary>
        public static List<string> TakeMessages()
        {
            Application.DoEvents();
            List<string> messages = new List<string>(m_messages);
            m_messages.Clear();
            return messages;
        }

        /// <summary>
        /// Starts the browser stand-in (stubs/browser), built on first use, with its output
        /// redirected.
        /// </summary>
        public static Process StartBrowserStandIn(params string[] arguments)
        {
            string standIn = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "browser");
            if (!m_isBrowserStandInBuilt)
            {
                Process.Start("make", "-s -C " + standIn).WaitForExit();
                m_isBrowserStandInBuilt = true;
            }
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(standIn, "browser-standin"), string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")));
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            return Process.Start(startInfo);
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, ALL).GetValue(target);
        }

        public static void Set(object target, string textBoxName, string text)
        {
            ((TextBox)Field(target, textBoxName)).Text = text;
        }

        public static object Invoke(object target, string methodName, params object[] arguments)
        {
            try
            {
                return target.GetType().GetMethod(methodName, ALL).Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// Answers every message box the program shows, noting its text; a modal box would
        /// otherwise stop the test.
        /// </summary>
        static void startMessageBoxAnswerer()
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                    {
                        m_messages.Add((string)Field(form, "msgbox_text"));
                        form.DialogResult = MessageBoxAnswer;
                    }
                }
            };
            timer.Start();
        }
    }
}
