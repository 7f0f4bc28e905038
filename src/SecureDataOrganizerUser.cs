/*
 * Holds one user's identity, master-password hash and salt, data file paths and login settings,
 * and copies them to and from a row of the SecureDataOrganizerUser DataTable.
 * buildSecureDataOrganizerUserFromDataRow reads every column into a new object through its
 * property setters. writeSecureDataOrganizerUserToDataRow writes every field back and can also
 * append the row to a table. Both first check the schema with ensureDataRowIsValid. The properties
 * are plain get/set pairs with no validation, so any value, null included, is stored as given.
 */
using System;
using System.Data;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// The information required to validate a user and associate data with him/her
    /// </summary>
    class SecureDataOrganizerUser
    {
        #region "DataTable and DataRow column related constants"

        /// <summary>
        /// Reading, writing and schema checks all use these names, so each must match the actual
        /// column names of the table.
        /// </summary>
        private const string SECUREDATAMANAGERUSER_TABLE_NAME = "SecureDataOrganizerUser";
        private const string SECUREDATAMANAGERUSER_COLUMN_CREATEDON = "CreatedOn";
        private const string SECUREDATAMANAGERUSER_COLUMN_MODIFIEDON = "ModifiedOn";
        private const string SECUREDATAMANAGERUSER_COLUMN_ID = "ID";
        private const string SECUREDATAMANAGERUSER_COLUMN_DISPLAYNAME = "DisplayName";
        private const string SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHASH = "MasterPasswordHash";
        private const string SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDSALTBYTES = "MasterPasswordSaltBytes";
        private const string SECUREDATAMANAGERUSER_COLUMN_RECORDSDATAFILEPATH = "RecordsDataFilePath";
        private const string SECUREDATAMANAGERUSER_COLUMN_ASSOCIATIONSDATAFILEPATH = "AssociationsDataFilePath";
        private const string SECUREDATAMANAGERUSER_COLUMN_ISDEFAULT = "IsDefault";
        private const string SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHINT = "MasterPasswordHint";
        private const string SECUREDATAMANAGERUSER_COLUMN_LASTLOGGEDINON = "LastLoggedInOn";

        #endregion

        #region "Member variables"

        // standard name value pairs configurable by the user
		private string m_id;                    // this value is unique per user, GUID generated, does not change.
		private string m_displayName;
        /// <summary>
        /// Paths are kept as plain strings, and nothing here checks that the files exist.
        /// </summary>
        private string m_recordsDataFilePath;
        private string m_associationsDataFilePath;

        // master password protection
        private System.DateTime m_createdOn = System.DateTime.MinValue;
        /// <summary>
        /// Dates start at DateTime.MinValue, and that value is what gets written for a user whose
        /// date was never set.
        /// </summary>
        private System.DateTime m_modifiedOn = System.DateTime.MinValue;
        /// <summary>
        /// Hash and salt arrays are kept by reference, and the getters return the same arrays, so a
        /// caller that modifies one changes what is stored and later written.
        /// </summary>
        private byte[] m_masterPasswordHashBytes;
        private byte[] m_masterPasswordSaltBytes;
        
        // configurations that are saved along with the user
        private System.DateTime m_lastLoggedInOn = System.DateTime.MinValue;
        /// <summary>
        /// Read and written like the other settings; nothing in this class keeps the flag unique
        /// across users.
        /// </summary>
        private bool m_isDefault;
        private string m_masterPasswordHint;

        #endregion

        #region "Serialization related functions"

        /// <summary>
        /// Each column is cast to its field type. A DBNull in any column makes its cast throw
        /// InvalidCastException, so all eleven columns need a value; for example, a DBNull
        /// MasterPasswordHint fails the whole load.
        /// </summary>
        public static SecureDataOrganizerUser buildSecureDataOrganizerUserFromDataRow(DataRow dataRow)
        {
            if(ensureDataRowIsValid(dataRow) == false)
            {
                ErrorManager.Assert(false);
                return null;
            }

            // The object initializer runs the parameterless constructor and then each setter, so
            // loaded values pass through the same properties callers use.
            return new SecureDataOrganizerUser()
            {
                AssociationsDataFilePath = (string)dataRow[SECUREDATAMANAGERUSER_COLUMN_ASSOCIATIONSDATAFILEPATH], 
                CreatedOn = (System.DateTime)dataRow[SECUREDATAMANAGERUSER_COLUMN_CREATEDON],
                RecordsDataFilePath = (string)dataRow[SECUREDATAMANAGERUSER_COLUMN_RECORDSDATAFILEPATH], 
                DisplayName = (string)dataRow[SECUREDATAMANAGERUSER_COLUMN_DISPLAYNAME], 
                ID = (string)dataRow[SECUREDATAMANAGERUSER_COLUMN_ID], 
                IsDefault = (bool)dataRow[SECUREDATAMANAGERUSER_COLUMN_ISDEFAULT], 
                LastLoggedInOn = (System.DateTime)dataRow[SECUREDATAMANAGERUSER_COLUMN_LASTLOGGEDINON], 
                MasterPasswordHashBytes = (byte[])dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHASH], 
                MasterPasswordSaltBytes = (byte[])dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDSALTBYTES], 
                MasterPasswordHint = (string)dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHINT], 
                ModifiedOn = (System.DateTime)dataRow[SECUREDATAMANAGERUSER_COLUMN_MODIFIEDON]
            };
        }

        /// <summary>
        /// Checks the table name and that each of the eleven columns exists with the
        /// GeneralUtilities type that the casts and writes expect. What a failed check does is left
        /// to ErrorManager.Assert.
        /// </summary>
        static bool ensureDataRowIsValid(DataRow dataRow)
        {
            ErrorManager.Assert((dataRow != null));
            // String Equals here is ordinal and case-sensitive, so a table name with different
            // casing fails.
            ErrorManager.Assert(SECUREDATAMANAGERUSER_TABLE_NAME.Equals(dataRow.Table.TableName));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_ASSOCIATIONSDATAFILEPATH));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_CREATEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_RECORDSDATAFILEPATH));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_DISPLAYNAME));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_ID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_ISDEFAULT));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_LASTLOGGEDINON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHASH));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDSALTBYTES));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHINT));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATAMANAGERUSER_COLUMN_MODIFIEDON));
            // Indexing Columns by a name that is not present returns null, so these type checks
            // rely on the existence checks above having held.
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_ASSOCIATIONSDATAFILEPATH].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_CREATEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_RECORDSDATAFILEPATH].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_DISPLAYNAME].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_ID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_ISDEFAULT].DataType == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_LASTLOGGEDINON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHASH].DataType == GeneralUtilities.BYTEARRAY_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDSALTBYTES].DataType == GeneralUtilities.BYTEARRAY_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHINT].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATAMANAGERUSER_COLUMN_MODIFIEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            return true;
        }

        /// <summary>
        /// Copies every field into the given row and, when a table is passed, appends the row to
        /// that table and commits. The row must then be a detached row made for that table, for
        /// example by NewRow, because Rows.Add throws for a row already in a table or belonging to
        /// another table.
        /// </summary>
        public void writeSecureDataOrganizerUserToDataRow(DataRow dataRow, DataTable optionalDataTableToAddTo)
        {
            if (ensureDataRowIsValid(dataRow) == false)
            {
                ErrorManager.Assert(false);
            }

            // BeginEdit and EndEdit batch the eleven assignments, so change events and constraint
            // checks run once at EndEdit.
            dataRow.BeginEdit();
            dataRow[SECUREDATAMANAGERUSER_COLUMN_ASSOCIATIONSDATAFILEPATH] = m_associationsDataFilePath;
            dataRow[SECUREDATAMANAGERUSER_COLUMN_CREATEDON] = m_createdOn;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_RECORDSDATAFILEPATH] = m_recordsDataFilePath;
            dataRow[SECUREDATAMANAGERUSER_COLUMN_DISPLAYNAME] = m_displayName;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_ID] = m_id;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_ISDEFAULT] = m_isDefault;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_LASTLOGGEDINON] = m_lastLoggedInOn;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHASH] = m_masterPasswordHashBytes;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDSALTBYTES] = m_masterPasswordSaltBytes;            
            dataRow[SECUREDATAMANAGERUSER_COLUMN_MASTERPASSWORDHINT] = m_masterPasswordHint;           
            dataRow[SECUREDATAMANAGERUSER_COLUMN_MODIFIEDON] = m_modifiedOn;
            dataRow.EndEdit();

            if (optionalDataTableToAddTo != null)
            {
                optionalDataTableToAddTo.Rows.Add(dataRow);
                // The table's AcceptChanges commits every row's pending changes, not just this
                // row's, so other added or modified rows become unchanged and deleted ones are
                // removed.
                optionalDataTableToAddTo.AcceptChanges();
            }

            // Commits this row's current values as its original ones. When the table branch ran,
            // this repeats what the table's AcceptChanges already did.
            dataRow.AcceptChanges();
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// All fields keep their defaults until the setters fill them: null strings and arrays,
        /// MinValue dates and a false IsDefault.
        /// </summary>
        public SecureDataOrganizerUser()
        {
            // will remain empty
        }

        /// <summary>
        /// The value is stored as given; nothing here generates it.
        /// </summary>
        public string ID
        {
            set
            {
                m_id = value;
            }
            get
            {
                return m_id;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
            set
            {
                m_displayName = value;
            }
        }

        public string RecordsDataFilePath
        {
            get
            {
                return m_recordsDataFilePath;
            }
            set
            {
                m_recordsDataFilePath = value;
            }
        }

        public string AssociationsDataFilePath
        {
            get
            {
                return m_associationsDataFilePath;
            }
            set
            {
                m_associationsDataFilePath = value;
            }
        }

        public byte[] MasterPasswordHashBytes
        {
            get
            {
                return m_masterPasswordHashBytes;
            }
            set
            {
                m_masterPasswordHashBytes = value;
            }
        }

        public byte[] MasterPasswordSaltBytes
        {
            get
            {
                return m_masterPasswordSaltBytes;
            }
            set
            {
                m_masterPasswordSaltBytes = value;
            }
        }

        /// <summary>
        /// The hint is stored and written as plain text, while this class keeps the password itself
        /// only as hash and salt bytes.
        /// </summary>
        public string MasterPasswordHint
        {
            get
            {
                return m_masterPasswordHint;
            }
            set
            {
                m_masterPasswordHint = value;
            }
        }

        public System.DateTime CreatedOn
        {
            get
            {
                return m_createdOn;
            }
            set
            {
                m_createdOn = value;
            }
        }
        public System.DateTime ModifiedOn
        {
            get
            {
                return m_modifiedOn;
            }
            set
            {
                m_modifiedOn = value;
            }
        }

        /// <summary>
        /// Like every setter here, this changes only the object; the stored row changes when
        /// writeSecureDataOrganizerUserToDataRow is called.
        /// </summary>
        public System.DateTime LastLoggedInOn
        {
            get
            {
                return m_lastLoggedInOn;
            }
            set
            {
                m_lastLoggedInOn = value;
            }
        }

        public bool IsDefault
        {
            get
            {
                return m_isDefault;
            }
            set
            {
                m_isDefault = value;
            }
        }


        #endregion

    }
}
