using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SecureDataOrganizerApp;
using Xunit;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// A user's records file and its records, made and used the way the program does it.
    /// </summary>
    static class UserRecords
    {
        public const string MasterPassword = "correct horse";

        /// <summary>
        /// A new user's records file: the master password's salt and hash in its header.
        /// </summary>
        public static string CreateFile()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "records.xml");
            byte[] salt = EncryptionManager.GenerateRandomSaltBytes(EncryptionManager.SALT_SIZE_BYTES);
            byte[] hash = EncryptionManager.HashData(salt, MasterPassword);
            SecureDataRecordsDataInterface.createBlankSecureDataRecordsFile(path, GeneralUtilities.generateRandomGuid().ToString("D"),
                Base64Manager.base64Encode(hash), Base64Manager.base64Encode(salt), "a horse", "Tester",
                GeneralUtilities.GetProductCode(), GeneralUtilities.getPlatformInfoString(), false,
                GeneralUtilities.generateRandomGuid().ToString("D"), null);
            return path;
        }

        public static SecureDataRecord NewRecord(string name, params string[] secrets)
        {
            SecureDataRecord record = new SecureDataRecord();
            record.Name = name;
            record.Description = "my bank login";
            record.Type = SecureDataRecordTypeManager.RECORD_TYPES.rt__USERNAME_AND_PASSWORD;
            Encrypt(record, secrets);
            return record;
        }

        /// <summary>
        /// Encrypts the secret items (null: a blank item) under the master password and puts
        /// the items and the salt into the record.
        /// </summary>
        public static void Encrypt(SecureDataRecord record, params string[] secrets)
        {
            List<byte[]> items = secrets.Select(s => s == null ? null : StringBytesConversionManager.convertStringToByteArray(s)).ToList();
            EncryptionCompleteEventArgs encrypted = MasterPasswordManagementUtilities.doEncryptDecryptedDataItems(items,
                StringBytesConversionManager.convertStringToByteArray(MasterPassword), true);
            record.EncryptedDataItems = encrypted.EncryptedDataItems;
            record.RandomSaltBytesUsedForKeyDerivation = encrypted.RandomSaltBytesUsedForKeyDerivation;
        }

        public static string[] Decrypt(SecureDataRecord record)
        {
            DecryptionCompleteEventArgs decrypted = MasterPasswordManagementUtilities.doDecryptSecureDataRecord(record,
                StringBytesConversionManager.convertStringToByteArray(MasterPassword), true);
            Assert.Null(decrypted.Exception);
            return record.DecryptedDataItemsBytes.Select(b => b == null ? null : StringBytesConversionManager.convertByteArrayToString(b)).ToArray();
        }

        public static SecureDataRecordsDataInterface Reopen(string path)
        {
            SecureDataRecordsDataInterface.Close();
            return SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(path);
        }
    }

    [Collection("Program")]
    public class RecordsTests : IDisposable
    {
        public void Dispose()
        {
            SecureDataRecordsDataInterface.Close();
        }

        [Fact]
        public void MissingOrForeignFileGivesNoInterface()
        {
            string folder = TestEnvironment.NewFolder();
            string foreign = Path.Combine(folder, "notes.xml");
            File.WriteAllText(foreign, "<notes><note>x</note></notes>");

            Assert.Null(SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(Path.Combine(folder, "missing.xml")));
            Assert.Null(SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(foreign));
        }

        [Fact]
        public void DateStampsOfEveryKindAreWrittenAtClose()
        {
            string path = UserRecords.CreateFile();
            SecureDataRecordsDataInterface records = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(path);
            SecureDataRecord record = UserRecords.NewRecord("Bank", "alice");
            records.addNewSecureDataRecord(record);
            DateTime before = DateTime.Now.AddSeconds(-1);

            foreach (SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES type in Enum.GetValues(typeof(SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES)))
            {
                if (type != SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__UNDEFINED)
                {
                    records.updateSecureDataRecordDatePropertyToNow(record, type);
                }
            }
            SecureDataRecord r = UserRecords.Reopen(path).getSecureDataRecordById(record.ID);

            Assert.All(new[] { r.DeletedOn, r.DecryptedOn, r.PrintedOn, r.ArchivedOn, r.DecryptionAttemptedOn, r.ExportedOn, r.ImportedOn },
                date => Assert.True(date > before));
        }

        [Fact]
        public void LoadedRecordIsSearchableByItsNameDescriptionAndType()
        {
            string path = UserRecords.CreateFile();
            SecureDataRecord record = UserRecords.NewRecord("Bank", "alice");
            SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(path).addNewSecureDataRecord(record);

            string index = UserRecords.Reopen(path).getSecureDataRecordById(record.ID).SearchIndexValue;

            string typeText = SecureDataRecordTypeManager.translateSecureDataRecordType(record.Type).ToUpperInvariant();
            Assert.All(new[] { "BANK", "LOGIN", typeText }, word => Assert.Contains(word, index));
        }

        [Fact]
        public void ImportKeepsTheRecordIdAndADuplicateIsDetected()
        {
            string source = UserRecords.CreateFile();
            SecureDataRecord record = UserRecords.NewRecord("Bank", "alice");
            SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(source).addNewSecureDataRecord(record);
            SecureDataRecordsDataInterface.Close();
            string target = UserRecords.CreateFile();
            SecureDataRecordsDataInterface local = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface(target);
            SecureDataRecordsDataInterface import = SecureDataRecordsDataInterface.getSpecialInstanceSecureDataRecordsDataInterfaceForImport(source);
            string sourceDataSetID = import.DataSetID;

            Assert.False(local.doesRecordWithIDExist(record.ID));
            local.importSecureDataRecord(import.getSecureDataRecordById(record.ID), sourceDataSetID, true, true);
            Assert.True(local.doesRecordWithIDExist(record.ID));
            local.SaveDataSetToXML();
            import.CloseInstance();

            SecureDataRecord imported = UserRecords.Reopen(target).getSecureDataRecordById(record.ID);
            Assert.Equal(sourceDataSetID, imported.ImportedFromDataSetID);
            Assert.Equal(new[] { "alice" }, UserRecords.Decrypt(imported));
        }
    }
}
