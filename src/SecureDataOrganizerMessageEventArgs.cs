/*
 * Wraps one IPCManagerUserControl.SECUREDATAMANAGERMESSAGE value as event arguments. The value is
 * fixed in the constructor, stored in a readonly field and exposed through a get-only property, so
 * handlers cannot change it.
 */
namespace SecureDataOrganizerApp
{
    internal class SecureDataOrganizerMessageEventArgs
    {
        private readonly IPCManagerUserControl.SECUREDATAMANAGERMESSAGE m_secureDataManagerMessage;
        public SecureDataOrganizerMessageEventArgs(IPCManagerUserControl.SECUREDATAMANAGERMESSAGE secureDataManagerMessage)
        {
            m_secureDataManagerMessage = secureDataManagerMessage;
        }
        public IPCManagerUserControl.SECUREDATAMANAGERMESSAGE SecureDataOrganizerMessage
        {
            get
            {
                return m_secureDataManagerMessage;
            }
        }
    }
}
