using System;

namespace SecureDataOrganizerApp
{
    class NewBrowserWindowEventArgs : EventArgs
    {
        private readonly BrowserWindowInfo m_BrowserWindowInfo;

        public NewBrowserWindowEventArgs(BrowserWindowInfo BrowserWindowInfo)
        {
            m_BrowserWindowInfo = BrowserWindowInfo;
        }


        public BrowserWindowInfo BrowserWindowInfo
        {
            get { return m_BrowserWindowInfo; }
        }


    }
}
