using System;
using System.Collections.Generic;
using System.Threading;

namespace SecureDataOrganizerApp
{
    class PasswordWindowPoller
    {
        private const int THREAD_POLLING_DELAY_MILLIS = 1000; // 1000 Milliseconds = 1 Second

        private bool m_requestStop = false;
        private Thread m_pollerThread = null;
        private bool m_suppressEvents = false;

        public delegate void NewPasswordWindowHandler(object o, NewPasswordWindowEventArgs e);
        public event NewPasswordWindowHandler EventNewPasswordWindow; // this is the delegate

        public void OnNewPasswordWindow(NewPasswordWindowEventArgs nbwea)
        {
            if (EventNewPasswordWindow != null)
            {
                EventNewPasswordWindow(this, nbwea);
            }
        }

        private List<PasswordWindowInfo> m_passwordWindowList = new List<PasswordWindowInfo>(10);
        
        public PasswordWindowPoller()
        { }

        
        /// <summary>
        /// Starts execution of the monitoring thread.
        /// </summary>
        public void Start()
        {
            m_requestStop = false;
            Thread SecureDataOrganizerPasswordPollerThread = new Thread(new ThreadStart(this.Run));
            SecureDataOrganizerPasswordPollerThread.Name = "SecureDataOrganizerPasswordPollerThread";
            m_pollerThread = SecureDataOrganizerPasswordPollerThread;
            SecureDataOrganizerPasswordPollerThread.Start();
        }

        public void Stop()
        {
            m_requestStop = true;
        }

        private void Run()
        {
            // A thread that a later Start replaced ends too, so a quick Stop and Start leaves one.
            while (m_requestStop == false && m_pollerThread == Thread.CurrentThread)
            {
                DoPollingLoop();

                Thread.Sleep(THREAD_POLLING_DELAY_MILLIS);
            }
        }



        public bool SuppressEvents
        {
            get { return m_suppressEvents; }
            set {
                if (!value) // if we're trying to un-suppress
                {
                    // Make a new Password Window List (this will be used as the "current" Poll State)
                    m_passwordWindowList = buildPasswordWindowList();
                }
                m_suppressEvents = value;
            }
        }

        private void DoPollingLoop()
        {
            List<PasswordWindowInfo> newPasswordWindowList = buildPasswordWindowList();

            if (m_suppressEvents == false)
            {
                // Compare to current:
                compareNewPasswordWindowListWithCurrentPasswordWindowListAndThrowEvents(newPasswordWindowList);
            }

            // And keep a record of the current passwordWindowList:
            m_passwordWindowList.Clear();
            m_passwordWindowList = newPasswordWindowList;
        }

        private void compareNewPasswordWindowListWithCurrentPasswordWindowListAndThrowEvents(List<PasswordWindowInfo> newPasswordWindowList)
        {
            ErrorManager.Assert(newPasswordWindowList != null);
            if (newPasswordWindowList == null)
                return;

            if (newPasswordWindowList.Count == 0)
                return;


            // Notify for New windows:
            foreach (PasswordWindowInfo pwi in newPasswordWindowList)
            {
                if (m_passwordWindowList.Contains(pwi) == false)
                {
                    OnNewPasswordWindow(new NewPasswordWindowEventArgs(pwi));
                }
            }
        }


        public static List<string> getAllOpenPasswordWindowsDialogCaptions()
        {
            List<string> ieOpenPasswordWindowsDialogCaptionList = getAllIEOpenIEPasswordWindowsDialogCaptions();
            List<string> firefoxOpenPasswordWindowsDialogCaptionList = getAllOpenFirefoxPasswordWindowsDialogCaptions();
            ieOpenPasswordWindowsDialogCaptionList.AddRange(firefoxOpenPasswordWindowsDialogCaptionList);

            return ieOpenPasswordWindowsDialogCaptionList;
        }

        private static List<string> getAllIEOpenIEPasswordWindowsDialogCaptions()
        {
            List<IntPtr> passwordWindowList = getIEPasswordWindows();
            List<string> passwordWindowDialogCaptions = new List<string>(passwordWindowList.Count);

            foreach (IntPtr passwordWindowHwnd in passwordWindowList)
            {
                passwordWindowDialogCaptions.Add(getIEPasswordWindowDialogCaption(passwordWindowHwnd));
            }

            return passwordWindowDialogCaptions;
        }

        private static string getIEPasswordWindowDialogCaption(IntPtr hWnd)
        {
            return GeneralUtilities.getWindowText(hWnd);
        }


        private static string getFirefoxPasswordWindowDialogCaption(IntPtr hWnd)
        {
            return "{ Firefox Password Window Info Not Yet Supported }";
        }

        private static List<string> getAllOpenFirefoxPasswordWindowsDialogCaptions()
        {
            List<IntPtr> passwordWindowList = getFirefoxPasswordWindows();
            List<string> passwordWindowDialogCaptions = new List<string>(passwordWindowList.Count);

            foreach (IntPtr passwordWindowHwnd in passwordWindowList)
            {
                passwordWindowDialogCaptions.Add(getFirefoxPasswordWindowDialogCaption(passwordWindowHwnd));
            }

            return passwordWindowDialogCaptions;
        }

        public static List<string> getAllOpenPasswordWindowsDomainItemText()
        {
            List<string> ieOpenPasswordWindowsDomainItemTextList = getIEPasswordWindowsDomainItemText();
            List<string> firefoxOpenPasswordWindowsDomainItemTextList = getFirefoxPasswordWindowsDomainItemText();
            ieOpenPasswordWindowsDomainItemTextList.AddRange(firefoxOpenPasswordWindowsDomainItemTextList);

            return ieOpenPasswordWindowsDomainItemTextList;
        }

        private static List<string> getIEPasswordWindowsDomainItemText()
        {
            List<IntPtr> passwordWindowList = getIEPasswordWindows();
            List<string> passwordWindowDialogDomainItemText = new List<string>(passwordWindowList.Count);

            foreach (IntPtr passwordWindowHwnd in passwordWindowList)
            {
                passwordWindowDialogDomainItemText.Add(getIEDomainItemTextForPasswordWindow(passwordWindowHwnd));
            }

            return passwordWindowDialogDomainItemText;
        }

        private static List<string> getFirefoxPasswordWindowsDomainItemText()
        {
            List<IntPtr> passwordWindowList = getFirefoxPasswordWindows();
            List<string> passwordWindowDialogDomainItemText = new List<string>(passwordWindowList.Count);

            foreach (IntPtr passwordWindowHwnd in passwordWindowList)
            {
                passwordWindowDialogDomainItemText.Add(getFirefoxDomainItemTextForPasswordWindow(passwordWindowHwnd));
            }

            return passwordWindowDialogDomainItemText;
        }

        public enum PASSWORD_WINDOW_TYPES
        {
            pwt__UNDEFINED = 0,
            pwt__INTERNET_EXPLORER,
            pwt__FIREFOX,
            pwt__IE_FTP
        }

        private static IntPtr getUsernameEditControlHandleForIEPasswordWindow(IntPtr passwordWindowHandle)
        {
            List<IntPtr> hwnds = GeneralUtilities.findWindowHwndByClassRecursiveAllChildWindows(passwordWindowHandle, "ComboBoxEx32");
            if (hwnds.Count > 0)
                return hwnds[0];
            else
                return IntPtr.Zero;
        }

        private static IntPtr getPasswordEditControlHandleForIEPasswordWindow(IntPtr passwordWindowHandle)
        {
            // Get all Edit Controls recursively from the Password Window.
            // I've never seen more than 3 but there might be more sometimes...
            List<IntPtr> hwnds = GeneralUtilities.findWindowHwndByClassRecursiveAllChildWindows(passwordWindowHandle, "Edit");
            if (hwnds.Count >= 3)   // If there are at least 3 in there...
                return hwnds[2]; // Return the 3rd as the Password Edit Control (might need to be updated if we run across a case where the Password Edit Control is #4 or #5!)
            else
                return IntPtr.Zero; // Could not find a list of at least 3 Edit Control HWNDs
        }

        private static IntPtr getOkButtonHandleForIEPasswordWindow(IntPtr passwordWindowHandle)
        {
            // Get all Buttons recursively from the Password Window.
            List<IntPtr> hwnds = GeneralUtilities.findWindowHwndByClassRecursiveAllChildWindows(passwordWindowHandle, "Button");
            // Loop through to find the one that has the "OK" window text
            foreach (IntPtr hwnd in hwnds)
            {
                if ("OK".Equals(GeneralUtilities.getWindowTextChildWindowViaSendMessage(hwnd)))
                    return hwnd;
            }

            return IntPtr.Zero;
        }


        private static IntPtr getUsernameEditControlHandleForFirefoxPasswordWindow(IntPtr passwordWindowHandle)
        {
            return IntPtr.Zero;
        }

        private static IntPtr getPasswordEditControlHandleForFirefoxPasswordWindow(IntPtr passwordWindowHandle)
        {
            return IntPtr.Zero;
        }

        private static IntPtr getOkButtonHandleForFirefoxPasswordWindow(IntPtr passwordWindowHandle)
        {
            return IntPtr.Zero;
        }


        private static string getFirefoxDomainItemTextForPasswordWindow(IntPtr passwordWindowHandle)
        {
            return "{ Firefox Password Windows Not Yet Supported }";
        }

        private static string getIEDomainItemTextForPasswordWindow(IntPtr passwordWindowHandle)
        {
            List<IntPtr> hwnds = GeneralUtilities.findWindowHwndByClassAndCaption(passwordWindowHandle, "Edit", null);

            if (hwnds.Count > 0)
            {
                IntPtr resourceTextEditControlHwnd = hwnds[0];
                string resourceText = GeneralUtilities.getWindowTextChildWindowViaSendMessage(resourceTextEditControlHwnd);
                if (String.IsNullOrEmpty(resourceText))
                    return resourceText;

                // Get rid of Warning notes (for http domains, but not https), such as:
                // Warning: This server is requesting that your username and password be sent in an insecure manner (basic authentication without a secure connection).
                if (resourceText.EndsWith("Warning: This server is requesting that your username and password be sent in an insecure manner (basic authentication without a secure connection)."))
                {
                    resourceText = resourceText.Substring(0, (resourceText.Length - "Warning: This server is requesting that your username and password be sent in an insecure manner (basic authentication without a secure connection).".Length)).Trim();
                }

                // Extract the hostname for URIs like this or similar:
                // The server http://localhost:8080 at localhost:8080 requires a username and password.
                if (resourceText.StartsWith("The server") && resourceText.EndsWith(" requires a username and password."))
                {
                    int atIndex = resourceText.IndexOf(" at ");
                    if (atIndex != -1)
                    {
                        int reqidx = resourceText.IndexOf(" requires a username and password.");
                        if (reqidx != -1)
                        {
                            return resourceText.Substring(atIndex + 4, reqidx - (atIndex + 4));
                        }
                    }
                    return resourceText;
                }

                return resourceText;
            }

            return "{Unable To Parse Domain Item Text From Password Window.}";
        }

        /// <summary>
        /// This "old" build password window list only builds a minimally-required Password Window List, intended primarily
        /// just for the comparison polling code.  To get FULL info about Password Windows, i.e., all the extra work like 
        /// getting the Domain Item Text, username edit control hwnd, password edit control hwnd and ok button hwnds, you
        /// should use getPasswordWindowInfoFromHandleAndType(hwnd, pwt).
        /// </summary>
        /// <returns></returns>
        public static List<PasswordWindowInfo> buildPasswordWindowList()
        {
            List<PasswordWindowInfo> passwordWindowList = new List<PasswordWindowInfo>(10);

            List<IntPtr> ieOpenPasswordWindowsHwndList = getIEPasswordWindows();
            List<IntPtr> firefoxOpenPasswordWindowsHwndList = getFirefoxPasswordWindows();

            foreach (IntPtr hwnd in ieOpenPasswordWindowsHwndList)
            {
                passwordWindowList.Add(getIEPasswordWindowInfoFromHandle(hwnd));
            }

            foreach (IntPtr hwnd in firefoxOpenPasswordWindowsHwndList)
            {
                passwordWindowList.Add(getFirefoxPasswordWindowInfoFromHandle(hwnd));
            }

            return passwordWindowList;
        }

        public static PasswordWindowInfo getPasswordWindowInfoFromHandleAndType(IntPtr passwordWindowHandle, PASSWORD_WINDOW_TYPES passwordWindowType)
        {
            if (passwordWindowType == PASSWORD_WINDOW_TYPES.pwt__FIREFOX)
                return getFirefoxPasswordWindowInfoFromHandle(passwordWindowHandle);
            else if (passwordWindowType == PASSWORD_WINDOW_TYPES.pwt__INTERNET_EXPLORER)
                return getIEPasswordWindowInfoFromHandle(passwordWindowHandle);
            else
            {
                ErrorManager.AssertFail(52093498, "Unexpected Password Window Type: " + passwordWindowType);
                return null;
            }
        }

        private static PasswordWindowInfo getIEPasswordWindowInfoFromHandle(IntPtr passwordWindowHandle)
        {
            PasswordWindowInfo pwif = new PasswordWindowInfo();
            pwif.PasswordWindowType = PASSWORD_WINDOW_TYPES.pwt__INTERNET_EXPLORER;
            pwif.Handle = passwordWindowHandle;
            pwif.DialogCaption = GeneralUtilities.getWindowText(passwordWindowHandle);
            pwif.DomainItemText = getIEDomainItemTextForPasswordWindow(passwordWindowHandle);

            pwif.UsernameEditControlHandle = getUsernameEditControlHandleForIEPasswordWindow(passwordWindowHandle);
            pwif.PasswordEditControlHandle = getPasswordEditControlHandleForIEPasswordWindow(passwordWindowHandle);
            pwif.OKButtonHandle = getOkButtonHandleForIEPasswordWindow(passwordWindowHandle);

            return pwif;
        }

        private static PasswordWindowInfo getFirefoxPasswordWindowInfoFromHandle(IntPtr passwordWindowHandle)
        {
            PasswordWindowInfo pwif = new PasswordWindowInfo();
            pwif.PasswordWindowType = PASSWORD_WINDOW_TYPES.pwt__FIREFOX;
            pwif.Handle = passwordWindowHandle;
            pwif.DialogCaption = "{ Firefox Password Windows Not Yet Supported }";
            pwif.DomainItemText = getFirefoxDomainItemTextForPasswordWindow(passwordWindowHandle);

            pwif.UsernameEditControlHandle = getUsernameEditControlHandleForFirefoxPasswordWindow(passwordWindowHandle);
            pwif.PasswordEditControlHandle = getPasswordEditControlHandleForFirefoxPasswordWindow(passwordWindowHandle);
            pwif.OKButtonHandle = getOkButtonHandleForFirefoxPasswordWindow(passwordWindowHandle);

            return pwif;
        }





        /// <summary>
        /// For IE (Internet Explorer) Password Windows, there are really 2 levels of dialogs: first, a Classname=#32770 container window with Caption="Connect to localhost" (n the example of HTTP authentication with "user" and "pass" as acceptable authentication credentials, where localhost:8080 is running Tomcat (v 4.1.x)),
        /// and second, a child window with Classname=SysCredential, Caption="Identification".  Inside the SysCredential window, the following combination of child windows appear:
        ///SysCredential #1		Static		"Please type your user name and password."
        ///SysCredential #2		Static		"Site:"
        ///SysCredential #3		Static		"localhost"
        ///SysCredential #4		Static		"User Name"
        ///SysCredential #5		ComboBoxEx32		
        ///SysCredential #6		ComboBox		
        ///SysCredential #7		Edit		
        ///SysCredential #8		Static		"Password"
        ///SysCredential #9		Edit		
        ///SysCredential #10	Button		"Save this password in your password list"
        ///SysCredential #11	Button		"OK"
        ///SysCredential #12	Button		"Cancel"
        /// </summary>
        /// <returns></returns>
        private static List<IntPtr> getIEPasswordWindows()
        {
            List<IntPtr> possiblePasswordWindows = GeneralUtilities.findWindowHwndByClassAndCaption(IntPtr.Zero, "#32770", null);
            List<IntPtr> connectToWindows = new List<IntPtr>(possiblePasswordWindows.Count);
            foreach (IntPtr hwnd in possiblePasswordWindows)
            {
                string caption = GeneralUtilities.getWindowText(hwnd);
                if (caption != null && caption.StartsWith("Connect to"))
                {
                    connectToWindows.Add(hwnd);
                }
            }

            List<IntPtr> passwordWindowList = new List<IntPtr>(connectToWindows.Count);
            foreach (IntPtr hwnd in connectToWindows)
            {
                List<IntPtr> sysCredential = GeneralUtilities.findWindowHwndByClassAndCaption(hwnd, "SysCredential", null);
                if (sysCredential.Count > 0)
                {
                    IntPtr hwndSysCredential = sysCredential[0];

                    List<IntPtr> description = GeneralUtilities.findWindowHwndByClassAndCaption(hwndSysCredential, "Button", "&Remember my password");
                    if (description.Count > 0)
                    {
                        passwordWindowList.Add(hwnd);
                    }
                }
            }

            return passwordWindowList;
        }


        /// <summary>
        /// For Firefox, there is only one set of windows, which would include a Class Name=#32770 window, with Caption="Authentication Required".
        /// Within that, there is a child Window Class Name=MozillaWindowClass (Caption=""? I think).
        /// Also: all Firefox password windows seem to be in the center of the screen (presumeably like all other Firefox modal child dialogs).
        /// All IE password windows seem to appear in the middle of the firefox browser window.
        /// 
        /// So far, for HTTP password prompts, Firefox seems to be the only one with:
        /// -- Its Class Name(s) all starting with MozillaWindowClass
        /// -- No edit controls in the parent top-level window (either for username or password)
        /// 
        /// Firefox also differentiates between HTTP and HTML password (form) windows.
        /// -- This prompt seems to accommodate both saved and unsaved HTTP passwords.
        /// </summary>
        /// <returns></returns>
        private static List<IntPtr> getFirefoxPasswordWindows()
        {
            List<IntPtr> possiblePasswordWindows = GeneralUtilities.findWindowHwndByClassAndCaption(IntPtr.Zero, "#32770", "Authentication Required");
            List<IntPtr> passwordWindowList = new List<IntPtr>(possiblePasswordWindows.Count);

            foreach (IntPtr hwnd in possiblePasswordWindows)
            {
                List<IntPtr> clsDescription = GeneralUtilities.findWindowHwndByClassAndCaption(hwnd, "MozillaWindowClass", "");
                if (clsDescription.Count > 0)
                {
                    passwordWindowList.Add(hwnd);
                }
            }

            return passwordWindowList;
        }
    }
}
