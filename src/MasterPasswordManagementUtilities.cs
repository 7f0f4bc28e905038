/*
 * Decrypts and encrypts a secure data record's items from a master password. Both directions
 * derive one key per call from the password and a salt: decryption reuses the salt stored on the
 * record, encryption makes a fresh random salt and returns it. The derived key is cleared after
 * use, and the cleartext password bytes are cleared right after derivation when the caller asks.
 * Null plaintext entries and blank encrypted items stand for each other, so item positions stay
 * aligned between the two lists.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Web;
using System.Windows.Forms;



namespace SecureDataOrganizerApp
{
    static class MasterPasswordManagementUtilities
    {
        /// <summary>
        /// Reports failure by returning an exception in the event args instead of throwing; only
        /// the per-item decryption is inside the try, so errors from key derivation still
        /// propagate.
        /// </summary>
        public static DecryptionCompleteEventArgs doDecryptSecureDataRecord(SecureDataRecord secureDataRecordToDecrypt, byte[] masterPasswordCleartextBytes, bool doZeroOutMasterPasswordCleartextBytes)
        {
            ErrorManager.Assert(secureDataRecordToDecrypt != null);
            ErrorManager.Assert(masterPasswordCleartextBytes != null);

            // Emptied first so the decrypted list is rebuilt from scratch and never keeps entries
            // from a previous decryption.
            secureDataRecordToDecrypt.clearDecryptedData();


            byte[] secureDataRecordRandomSaltBytesForKeyDerivation = secureDataRecordToDecrypt.RandomSaltBytesUsedForKeyDerivation;

            byte[] derivedPasswordBytesForSecureDataRecord = EncryptionManager.DerivePasswordBytesWithSpecifiedSalt(masterPasswordCleartextBytes, EncryptionManager.RIJNDAEL_KEYSIZE_BYTES, secureDataRecordRandomSaltBytesForKeyDerivation);
            // Cleared right after derivation; with the flag set, the caller's array holds zeros by
            // the time the loop starts.
            if (doZeroOutMasterPasswordCleartextBytes)
            {
                EncryptionManager.ClearByteArray(masterPasswordCleartextBytes);
            }

            foreach (EncryptedDataItem encryptedDataItem in secureDataRecordToDecrypt.EncryptedDataItems)
            {
                if (encryptedDataItem.IsBlank)
                {
                    // A null placeholder keeps DecryptedDataItemsBytes[i] paired with
                    // EncryptedDataItems[i].
                    secureDataRecordToDecrypt.DecryptedDataItemsBytes.Add(null);
                    continue;
                }

                try
                {
                    byte[] decryptedDataItemBytes = EncryptionManager.DecryptData(encryptedDataItem.EncryptedDataBytes, derivedPasswordBytesForSecureDataRecord, encryptedDataItem.IVBytesUsedForEncryption);
                    ErrorManager.Assert(decryptedDataItemBytes != null);

                    secureDataRecordToDecrypt.DecryptedDataItemsBytes.Add(decryptedDataItemBytes);
                }
                catch (Exception ex)
                {
                    // The first failing item stops the loop: the key is wiped, the partly filled
                    // list is cleared, and HasBeenDecrypted stays unset.
                    EncryptionManager.ClearByteArray(derivedPasswordBytesForSecureDataRecord);
                    secureDataRecordToDecrypt.clearDecryptedData();
                    return new DecryptionCompleteEventArgs(ex);
                }
            }


            EncryptionManager.ClearByteArray(derivedPasswordBytesForSecureDataRecord);
            secureDataRecordToDecrypt.HasBeenDecrypted = true;
            return new DecryptionCompleteEventArgs(secureDataRecordToDecrypt);
        }

        //----------------------------------------------------------------
        public static EncryptionCompleteEventArgs doEncryptDecryptedDataItems(List<byte[]> decryptedDataToEncryptBytesList, byte[] masterPasswordCleartextBytes, bool doZeroOutMasterPasswordCleartextBytes)
        {
            ErrorManager.Assert(decryptedDataToEncryptBytesList != null);
            ErrorManager.Assert(masterPasswordCleartextBytes != null);

            List<EncryptedDataItem> newEncryptedDataItemsListBeingConstructed = new List<EncryptedDataItem>(decryptedDataToEncryptBytesList.Count);


            byte[] comoutedRandomSaltBytesUsedForKeyDerivation = null;
            byte[] derivedPasswordBytesForSecureDataRecord = EncryptionManager.DerivePasswordBytesWithRandomSalt(masterPasswordCleartextBytes, EncryptionManager.RIJNDAEL_KEYSIZE_BYTES, EncryptionManager.SALT_SIZE_BYTES, out comoutedRandomSaltBytesUsedForKeyDerivation);

            if (doZeroOutMasterPasswordCleartextBytes)
            {
                EncryptionManager.ClearByteArray(masterPasswordCleartextBytes);
            }


            foreach (byte[] decryptedDataToBeEncryptedBytes in decryptedDataToEncryptBytesList)
            {
                // A null plaintext becomes a blank item, which decryption turns back into null.
                if (decryptedDataToBeEncryptedBytes == null)
                {
                    newEncryptedDataItemsListBeingConstructed.Add(new EncryptedDataItem());
                    continue;
                }

                byte[] computedRandomIVBytesUsedForEncryption = null;
                byte[] computedEncryptedDataBytes = EncryptionManager.EncryptData(decryptedDataToBeEncryptedBytes, derivedPasswordBytesForSecureDataRecord, out computedRandomIVBytesUsedForEncryption);

                newEncryptedDataItemsListBeingConstructed.Add(new EncryptedDataItem(computedEncryptedDataBytes, computedRandomIVBytesUsedForEncryption));
            }

            EncryptionManager.ClearByteArray(derivedPasswordBytesForSecureDataRecord);


            // The salt is returned here because it is needed to derive the same key when these
            // items are decrypted later.
            return new EncryptionCompleteEventArgs(newEncryptedDataItemsListBeingConstructed, decryptedDataToEncryptBytesList, comoutedRandomSaltBytesUsedForKeyDerivation);
        }
    }
}
