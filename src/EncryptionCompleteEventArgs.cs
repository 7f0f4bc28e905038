/*
 * Carries the outcome of one encryption pass: the new encrypted items, the plaintext list they
 * came from (passed through unchanged), and the salt used to derive the key. Item i of
 * EncryptedDataItems comes from item i of DecryptedDataItems, with a null plaintext giving a blank
 * item. The salt must be kept, since decryption derives the same key from it.
 */
using System;
using System.Collections.Generic;

namespace SecureDataOrganizerApp
{
    class EncryptionCompleteEventArgs : EventArgs
    {
        private readonly List<EncryptedDataItem> m_encryptedDataItems;
        private readonly List<byte[]>            m_decryptedDataItems;
        private readonly byte[]                  m_randomSaltBytesUsedForKeyDerivation;

        public EncryptionCompleteEventArgs(List<EncryptedDataItem> encryptedDataItems, List<byte[]> decryptedDataItems, byte[] randomSaltBytesUsedForKeyDerivation)
        {
            m_encryptedDataItems = encryptedDataItems;
            m_decryptedDataItems = decryptedDataItems;
            m_randomSaltBytesUsedForKeyDerivation = randomSaltBytesUsedForKeyDerivation;
        }

        public List<EncryptedDataItem> EncryptedDataItems
        {
            get { return m_encryptedDataItems; }
        }

        public List<byte[]> DecryptedDataItems
        {
            get { return m_decryptedDataItems; }
        }

        public byte[] RandomSaltBytesUsedForKeyDerivation
        {
            get { return m_randomSaltBytesUsedForKeyDerivation; }
        }
    }
}
