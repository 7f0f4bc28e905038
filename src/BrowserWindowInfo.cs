using System;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// What a browser window shows: its page title and address.
    /// </summary>
    class BrowserWindowInfo
    {
        private IntPtr m_handle = IntPtr.Zero;
        private string m_caption;
        private string m_processedCaption;
        private string m_url;
        private BrowserWindowPoller.BROWSER_TYPES m_browserType;

        public BrowserWindowInfo()
        { }

        public IntPtr Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
        /// <summary>
        /// The window caption as the browser sets it.
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
            set { m_caption = value; }
        }
        /// <summary>
        /// The page title: the caption without the browser's own name.
        /// </summary>
        public string ProcessedCaption
        {
            get { return m_processedCaption; }
            set { m_processedCaption = value; }
        }
        public string URL
        {
            get { return m_url; }
            set { m_url = value; }
        }
        public BrowserWindowPoller.BROWSER_TYPES BrowserType
        {
            get { return m_browserType; }
            set { m_browserType = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (obj.GetType() != this.GetType())
                throw new ArgumentException("Parameter is not of required type.", "obj");
            BrowserWindowInfo other = (BrowserWindowInfo)obj;
            return (m_handle == other.m_handle) && (m_browserType == other.m_browserType)
                && (m_caption == other.m_caption) && (m_url == other.m_url);
        }

        public override int GetHashCode()
        {
            String hashString = m_handle.ToString() + m_caption + m_url;
            return hashString.GetHashCode();
        }
    }
}
