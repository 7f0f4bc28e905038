using System;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// This class is used both for getAutofillPasswordWindowsList and for the autosave password window managing code.
    /// For autofill, only the first 3 class members are used (the 3 string values), and for "Autofill_Hack_1" code, the
    /// 4th member is a pointer to a handle to be closed (we always close for now, will look at closing disabled but
    /// untouched password windows later).
    /// 
    /// I could convert this to an abstract class with common methods, and derived classes called AutofillPasswordWindowInfo
    /// and AutosavePasswordWindowInfo, but the hwnds don't apply well to the FF and IE "FTP-Hack" windows.
    /// 
    /// We need a new system that would be flexible enough to handle different usernames/passwords for FF/IE FTP-Hack dialogs.
    /// </summary>
    class PasswordWindowInfo
    {
        private IntPtr m_handle = IntPtr.Zero;
        private string m_dialogCaption;
        private string m_domainItemText;

        private IntPtr m_usernameEditControHandle = IntPtr.Zero;
        private IntPtr m_passwordEditControHandle = IntPtr.Zero;
        private IntPtr m_okButtonHandle = IntPtr.Zero;

        private PasswordWindowPoller.PASSWORD_WINDOW_TYPES m_passwordWindowType;

        public PasswordWindowInfo()
        { }

        public IntPtr Handle
        {
            get { return m_handle; }
            set { m_handle = value; }
        }
        public string DialogCaption
        {
            get { return m_dialogCaption; }
            set { m_dialogCaption = value; }
        }
        public string DomainItemText
        {
            get { return m_domainItemText; }
            set { m_domainItemText = value; }
        }
        public IntPtr UsernameEditControlHandle
        {
            get { return m_usernameEditControHandle; }
            set { m_usernameEditControHandle = value; }
        }
        public IntPtr PasswordEditControlHandle
        {
            get { return m_passwordEditControHandle; }
            set { m_passwordEditControHandle = value; }
        }
        public IntPtr OKButtonHandle
        {
            get { return m_okButtonHandle; }
            set { m_okButtonHandle = value; }
        }
        public PasswordWindowPoller.PASSWORD_WINDOW_TYPES PasswordWindowType
        {
            get { return m_passwordWindowType; }
            set { m_passwordWindowType = value; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (obj.GetType() != this.GetType())
                throw new ArgumentException("Parameter is not of required type.", "obj");
            return (this.GetHashCode() == obj.GetHashCode());
        }

        public override int GetHashCode()
        {
            // Assume only one of these will be valid; two different domains cannot use the same handle at the same time
            String hashString = m_handle.ToString() + m_dialogCaption + m_domainItemText;
            return hashString.GetHashCode();
        }
    }
}
