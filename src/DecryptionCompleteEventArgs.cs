/*
 * Carries the outcome of one decryption attempt: the first constructor sets the decrypted record
 * and leaves Exception null, the second sets only the exception, so callers tell success from
 * failure by which property is non-null.
 */
using System;

namespace SecureDataOrganizerApp
{
    class DecryptionCompleteEventArgs : EventArgs
    {
        private readonly SecureDataRecord m_decryptedSecureDataRecord;
        private readonly Exception        m_decryptionException;

        public DecryptionCompleteEventArgs(SecureDataRecord decryptedSecureDataRecord)
        {
            m_decryptedSecureDataRecord = decryptedSecureDataRecord;
        }

        public DecryptionCompleteEventArgs(Exception exception)
        {
            m_decryptionException = exception;
        }

        public SecureDataRecord DecryptedSecureDataRecord
        {
            get { return m_decryptedSecureDataRecord; }
        }

        public Exception Exception
        {
            get { return m_decryptionException; }
        }
    }
}
