/*
 * Holds one encrypted value with the IV used to encrypt it, or marks a blank slot, and copies it
 * to and from a row of the EncryptedDataItem DataTable. Rows are read by
 * BuildEncryptedDataItemFromDataRow and written by PopulateDataRow, and both first check the
 * schema with EnsureDataRowIsValid. Either constructor leaves the item initialized. Clear passes
 * the arrays to EncryptionManager.ClearByteArray and uninitializes the item, after which the byte
 * getters, PopulateDataRow and Clear itself throw.
 */
using System;
using System.Data;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// EncryptedData class
    /// </summary>
    class EncryptedDataItem
    {
        #region "Data table name and column name constants"

        /// <summary>
        /// These must match the schema of the table the rows belong to, since EnsureDataRowIsValid
        /// compares the table name and each column name and type against them.
        /// </summary>
        private const string ENCRYPTEDDATAITEM_TABLE_NAME = "EncryptedDataItem";
        private const string ENCRYPTEDDATAITEM_COLUMN__ENCRYPTEDDATABYTES = "EncryptedDataBytes";
        private const string ENCRYPTEDDATAITEM_COLUMN__IVBYTES = "RandomIVBytesUsedForEncryption";
        private const string ENCRYPTEDDATAITEM_COLUMN__INDEX = "Index";
        private const string ENCRYPTEDDATAITEM_COLUMN__ISBLANK = "IsBlank";

        #endregion

        #region "Member variables"

        /// <summary>
        /// Both arrays are null for a blank item; for any other item the data is non-empty and the
        /// IV length equals EncryptionManager.IV_SIZE_BYTES, as the constructor requires.
        /// </summary>
        private byte[] m_encryptedDataBytes;
        private byte[] m_ivBytesUsedForEncryption;
        private bool m_isInitialized;
        /// <summary>
        /// Only the parameterless constructor sets this, and Clear leaves it as it was.
        /// </summary>
        private bool m_isBlank;

        #endregion

        #region "Static functions"

        /// <summary>
        /// A set blank flag short-circuits to the blank constructor. Otherwise both byte columns
        /// are read and passed to the full constructor, which throws SecureDataOrganizerException
        /// if they fail its checks.
        /// </summary>
        public static EncryptedDataItem BuildEncryptedDataItemFromDataRow(DataRow dataRow)
        {
            if(EnsureDataRowIsValid(dataRow) != true)
            {
                ErrorManager.Assert(false, 1298293);
            }

            // Checked first so a blank row's byte columns are never read: a row with IsBlank true
            // and DBNull in both byte columns still yields a blank item. A DBNull in IsBlank
            // itself makes this cast throw.
            if((bool)dataRow[ENCRYPTEDDATAITEM_COLUMN__ISBLANK] == true)
            {
                // this is a blank entry
                return new EncryptedDataItem();
            }

            // Casting a DBNull column to byte[] throws InvalidCastException, so a non-blank row
            // must hold both arrays.
            byte[] encryptedDataBytes = (byte[])dataRow[ENCRYPTEDDATAITEM_COLUMN__ENCRYPTEDDATABYTES];
            byte[] ivBytesUsedForEncryption = (byte[])dataRow[ENCRYPTEDDATAITEM_COLUMN__IVBYTES];
            
            ErrorManager.Assert(encryptedDataBytes != null, 221238);
            ErrorManager.Assert(ivBytesUsedForEncryption != null, 332083);
            ErrorManager.Assert(encryptedDataBytes.Length > 0, 231897411);
            // Repeats the constructor's check, so an IV one byte shorter than
            // EncryptionManager.IV_SIZE_BYTES is flagged here and then rejected by the constructor
            // as well.
            ErrorManager.Assert(ivBytesUsedForEncryption.Length == EncryptionManager.IV_SIZE_BYTES, 5802394);

            return new EncryptedDataItem(encryptedDataBytes, ivBytesUsedForEncryption);
        }

        #endregion

        #region "Data serialization methods"

        /// <summary>
        /// Fills an existing row at the given index position; the row is not added to any table
        /// here.
        /// </summary>
        public void PopulateDataRow(DataRow dataRowToBePopulated, int index)
        {
            EnsureIsInitialized();

            if (EnsureDataRowIsValid(dataRowToBePopulated) != true)
            {
                ErrorManager.Assert(false, 34932389);
                return;
            }

            // BeginEdit and EndEdit group the column writes into one edit, so the row's change
            // events and constraint checks run once at EndEdit rather than after each assignment.
            dataRowToBePopulated.BeginEdit();
            // save the index
            dataRowToBePopulated[ENCRYPTEDDATAITEM_COLUMN__INDEX] = index;
            
            // save if this is a blank or not
            dataRowToBePopulated[ENCRYPTEDDATAITEM_COLUMN__ISBLANK] = m_isBlank;

            // A blank item writes only the index and IsBlank, and the two byte columns keep
            // whatever the row already held.
            if(m_isBlank == false)
            {
                // set this data
                dataRowToBePopulated[ENCRYPTEDDATAITEM_COLUMN__ENCRYPTEDDATABYTES] = m_encryptedDataBytes;
                dataRowToBePopulated[ENCRYPTEDDATAITEM_COLUMN__IVBYTES] = m_ivBytesUsedForEncryption;
            }
            dataRowToBePopulated.EndEdit();
        }
        
        /// <summary>
        /// Checks the table name and that each of the four columns exists with the type expected
        /// from GeneralUtilities. What a failed check does is left to ErrorManager.Assert.
        /// </summary>
        private static bool EnsureDataRowIsValid(DataRow dataRow)
        {
            ErrorManager.Assert((dataRow != null), 10974213);
            ErrorManager.Assert(ENCRYPTEDDATAITEM_TABLE_NAME.Equals(dataRow.Table.TableName), 12398213);
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ENCRYPTEDDATAITEM_COLUMN__ENCRYPTEDDATABYTES), 12498213);
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ENCRYPTEDDATAITEM_COLUMN__IVBYTES), 23948324);
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ENCRYPTEDDATAITEM_COLUMN__INDEX), 22423);
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ENCRYPTEDDATAITEM_COLUMN__ISBLANK), 3319023);
            ErrorManager.Assert(dataRow.Table.Columns[ENCRYPTEDDATAITEM_COLUMN__ENCRYPTEDDATABYTES].DataType == GeneralUtilities.BYTEARRAY_TYPE, 29834722);
            ErrorManager.Assert(dataRow.Table.Columns[ENCRYPTEDDATAITEM_COLUMN__IVBYTES].DataType == GeneralUtilities.BYTEARRAY_TYPE, 10923210);
            ErrorManager.Assert(dataRow.Table.Columns[ENCRYPTEDDATAITEM_COLUMN__INDEX].DataType == GeneralUtilities.INT32_TYPE, 312949);
            ErrorManager.Assert(dataRow.Table.Columns[ENCRYPTEDDATAITEM_COLUMN__ISBLANK].DataType == GeneralUtilities.BOOLEAN_TYPE, 3109090);

            return true;
        }

        #endregion

        #region "Constructor functions"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="encryptedDataBytes">encrypted data bytes</param>
        /// <param name="ivBytesUsedForEncryption">IV used by AES during encryption</param>
        public EncryptedDataItem(byte[] encryptedDataBytes, byte[] ivBytesUsedForEncryption)
        {
            // validate the method parameters
            if ((encryptedDataBytes == null)
                || (ivBytesUsedForEncryption == null)
                || (encryptedDataBytes.Length == 0)
                || (ivBytesUsedForEncryption.Length != EncryptionManager.IV_SIZE_BYTES))
            {
                // invalid parameters
                this.m_isInitialized = false;
                throw new SecureDataOrganizerException("ERROR: One of the parameters is null or empty.");
            }

            // store the values
            m_encryptedDataBytes = encryptedDataBytes;
            // The arrays are stored by reference, not copied, so later changes through the
            // caller's arrays show up in this item.
            m_ivBytesUsedForEncryption = ivBytesUsedForEncryption;

            // mark as initialized
            m_isInitialized = true;
        }

        /// <summary>
        /// Constructor for a blank EncryptedDataItem.
        /// </summary>
        public EncryptedDataItem()
        {
            m_encryptedDataBytes = null;
            m_ivBytesUsedForEncryption = null;
            // A blank item has nothing to validate and counts as initialized, so PopulateDataRow
            // can write it like any other item.
            m_isBlank = true;

            // mark as initialized
            m_isInitialized = true;
        }

        /// <summary>
        /// Resets all internal member initialization.
        /// </summary>
        public void Clear()
        {
            EnsureIsInitialized();

            // clear arrays

            if (m_encryptedDataBytes != null)
            {
                // The arrays are shared with whoever passed them in or read them through the
                // getters, so whatever ClearByteArray does to them is seen there too.
                EncryptionManager.ClearByteArray(m_encryptedDataBytes);
            }

            if (m_ivBytesUsedForEncryption != null)
            {
                EncryptionManager.ClearByteArray(m_ivBytesUsedForEncryption);
            }

            // NULL references
            m_encryptedDataBytes = null;
            m_ivBytesUsedForEncryption = null;
            // From here on the byte getters and PopulateDataRow throw. IsBlank still answers,
            // because it skips the initialization check.
            m_isInitialized = false;
        }

        /// <summary>
        /// Checks if the object is intialized, otherwise throws an error.
        /// </summary>
        private void EnsureIsInitialized()
        {
            if (!m_isInitialized)
            {
                throw new SecureDataOrganizerException("ERROR: EncryptedDataItem was NOT initialized.");
            }
        }
        #endregion

        #region "Properties"
        #region "Getter functions"
        /// <summary>
        /// Getter for EncryptedDataBytes.
        /// </summary>
        /// <returns>encrypted data</returns>
        public byte[] EncryptedDataBytes
        {
            get
            {
                EnsureIsInitialized();
                return m_encryptedDataBytes;
            }
        }

        /// <summary>
        /// Getter for IVBytesUsedForEncryption.
        /// </summary>
        /// <returns>IV used by AES during encryption</returns>
        public byte[] IVBytesUsedForEncryption
        {
            get
            {
                EnsureIsInitialized();
                return m_ivBytesUsedForEncryption;
            }
        }

        /// <summary>
        /// Getter for whether this is a BLANK item or not
        /// </summary>
        /// <returns>returns True if this is BLANK</returns>
        public bool IsBlank
        {
            get
            {
                return m_isBlank;
            }
        }

        #endregion
        #endregion
    }
}
