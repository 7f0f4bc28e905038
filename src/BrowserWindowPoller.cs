using System;
using System.Collections.Generic;
using System.Threading;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Watches the open browser windows and raises an event, on its own thread, for each page
    /// that appears. The twin of PasswordWindowPoller.
    /// </summary>
    class BrowserWindowPoller
    {
        private const int THREAD_POLLING_DELAY_MILLIS = 1000; // 1000 Milliseconds = 1 Second

        private const string IE_WINDOW_CLASS = "IEFrame";
        private const string FIREFOX_WINDOW_CLASS = "MozillaUIWindowClass";
        private static readonly string[] IE_CAPTION_SUFFIXES = { " - Windows Internet Explorer", " - Microsoft Internet Explorer" };
        private static readonly string[] FIREFOX_CAPTION_SUFFIXES = { " - Mozilla Firefox" };

        public enum BROWSER_TYPES
        {
            bt__UNDEFINED = 0,
            bt__INTERNET_EXPLORER = 1,
            bt__FIREFOX = 2
        }

        private bool m_requestStop = false;
        private Thread m_pollerThread = null;
        private bool m_suppressEvents = false;

        public delegate void NewBrowserWindowEventHandler(object o, NewBrowserWindowEventArgs e);
        public event NewBrowserWindowEventHandler EventNewBrowserWindow;

        public void OnNewBrowserWindow(NewBrowserWindowEventArgs nbwea)
        {
            if (EventNewBrowserWindow != null)
            {
                EventNewBrowserWindow(this, nbwea);
            }
        }

        private List<BrowserWindowInfo> m_browserWindowList = new List<BrowserWindowInfo>(10);

        public BrowserWindowPoller()
        { }

        /// <summary>
        /// Starts execution of the monitoring thread.
        /// </summary>
        public void Start()
        {
            m_requestStop = false;
            Thread SecureDataOrganizerBrowserPollerThread = new Thread(new ThreadStart(this.Run));
            SecureDataOrganizerBrowserPollerThread.Name = "SecureDataOrganizerBrowserPollerThread";
            m_pollerThread = SecureDataOrganizerBrowserPollerThread;
            SecureDataOrganizerBrowserPollerThread.Start();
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
                    // Pages already open when events resume raise none.
                    m_browserWindowList = buildBrowserWindowList();
                }
                m_suppressEvents = value;
            }
        }

        private void DoPollingLoop()
        {
            List<BrowserWindowInfo> newBrowserWindowList = buildBrowserWindowList();

            if (m_suppressEvents == false)
            {
                foreach (BrowserWindowInfo bwi in newBrowserWindowList)
                {
                    if (m_browserWindowList.Contains(bwi) == false)
                    {
                        OnNewBrowserWindow(new NewBrowserWindowEventArgs(bwi));
                    }
                }
            }

            m_browserWindowList = newBrowserWindowList;
        }

        private static List<BrowserWindowInfo> buildBrowserWindowList()
        {
            List<BrowserWindowInfo> browserWindowList = new List<BrowserWindowInfo>();
            foreach (IntPtr hwnd in GeneralUtilities.findWindowHwndByClassAndCaption(IntPtr.Zero, IE_WINDOW_CLASS, null))
            {
                browserWindowList.Add(GetBrowserWindowInfoFromHandleAndType(hwnd, BROWSER_TYPES.bt__INTERNET_EXPLORER));
            }
            foreach (IntPtr hwnd in GeneralUtilities.findWindowHwndByClassAndCaption(IntPtr.Zero, FIREFOX_WINDOW_CLASS, null))
            {
                browserWindowList.Add(GetBrowserWindowInfoFromHandleAndType(hwnd, BROWSER_TYPES.bt__FIREFOX));
            }
            return browserWindowList;
        }

        /// <summary>
        /// What the browser window shows now. Never null.
        /// </summary>
        public static BrowserWindowInfo GetBrowserWindowInfoFromHandleAndType(IntPtr browserWindowHandle, BROWSER_TYPES browserType)
        {
            BrowserWindowInfo bwi = new BrowserWindowInfo();
            bwi.Handle = browserWindowHandle;
            bwi.BrowserType = browserType;
            bwi.Caption = GeneralUtilities.getWindowText(browserWindowHandle);
            bwi.ProcessedCaption = removeCaptionSuffix(bwi.Caption, (browserType == BROWSER_TYPES.bt__FIREFOX) ? FIREFOX_CAPTION_SUFFIXES : IE_CAPTION_SUFFIXES);
            bwi.URL = getAddressBarText(browserWindowHandle);
            return bwi;
        }

        private static string removeCaptionSuffix(string caption, string[] suffixes)
        {
            foreach (string suffix in suffixes)
            {
                if (caption.EndsWith(suffix))
                {
                    return caption.Substring(0, caption.Length - suffix.Length);
                }
            }
            return caption;
        }

        /// <summary>
        /// The address is the text of the Edit control inside the address bar's ComboBoxEx32;
        /// "" when the window has none.
        /// </summary>
        private static string getAddressBarText(IntPtr browserWindowHandle)
        {
            foreach (IntPtr comboBoxHandle in GeneralUtilities.findWindowHwndByClassRecursiveAllChildWindows(browserWindowHandle, "ComboBoxEx32"))
            {
                List<IntPtr> editHandles = GeneralUtilities.findWindowHwndByClassRecursiveAllChildWindows(comboBoxHandle, "Edit");
                if (editHandles.Count > 0)
                {
                    return GeneralUtilities.getWindowTextChildWindowViaSendMessage(editHandles[0]);
                }
            }
            return string.Empty;
        }
    }
}
