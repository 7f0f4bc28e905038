using System;

namespace SecureDataOrganizerApp
{
    class NewPasswordWindowEventArgs : EventArgs
    {
        private readonly PasswordWindowInfo m_PasswordWindowInfo;

        public NewPasswordWindowEventArgs(PasswordWindowInfo PasswordWindowInfo)
        {
            m_PasswordWindowInfo = PasswordWindowInfo;
        }


        public PasswordWindowInfo PasswordWindowInfo
        {
            get { return m_PasswordWindowInfo; }
        }


    }
}
