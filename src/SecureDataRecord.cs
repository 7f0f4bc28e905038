/*
 * Maps one secure data record between an in-memory object and a row of a "SecureDataRecord"
 * DataTable, plus that row's encrypted child rows. Loading goes through
 * buildSecureDataRecordFromDataRow or updateExistingSecureDataRecordFromDataRow: they assert the
 * table schema, wipe the object's encrypted, decrypted and general state, copy every column,
 * rebuild the search text and collect the child items. Saving goes through
 * writeSecureDataRecordToDataRow, which fills the row, optionally adds it to a table, and rebuilds
 * the child rows from the item list. writeSecureDataRecordDatePropertyToRow saves a single date
 * column. Both save paths call AcceptChanges, so the rows end in the Unchanged state.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Holds a record's general properties, its encrypted items and, after decryption, their plain
	/// bytes. CompareTo orders records by Name, with null names first, so lists of records can be
	/// sorted by name.
	/// </summary>
	class SecureDataRecord : IComparable
	{
        /// <summary>
        /// Loaded from the non-deleted child rows of the record's row and written back as child
        /// rows by writeEncryptedData. The list is cleared before each load, so reloading does not
        /// duplicate items.
        /// </summary>
        private List<EncryptedDataItem> m_encryptedDataItems = new List<EncryptedDataItem>();
        /// <summary>
        /// Plain bytes for the items. clearDecryptedData zeroes each array through
        /// EncryptionManager.ClearByteArray before it empties the list. No row write reads this
        /// list.
        /// </summary>
        private List<byte[]> m_decryptedDataItemsBytes = new List<byte[]>();
		
        /// <summary>
        /// Username and the decrypted flag below have no column among the constants, so they are
        /// never written to or read from a row.
        /// </summary>
        private string m_id;
        private string m_username;
		private string m_name;
        private SecureDataRecordTypeManager.RECORD_TYPES m_type;
        private string m_description;
		
        private bool m_isDeleted;
        private bool m_isArchived;
        
        /// <summary>
        /// DateTime.MinValue is both the initial value and the value clearGeneralData resets to. A
        /// date that was never set is written to its column as MinValue.
        /// </summary>
        private DateTime m_createdOn = DateTime.MinValue;
        private DateTime m_modifiedOn = DateTime.MinValue;
        private DateTime m_deletedOn = DateTime.MinValue;
        private DateTime m_decryptedOn = DateTime.MinValue;
        private DateTime m_printedOn = DateTime.MinValue;
        private DateTime m_accessedOn = DateTime.MinValue;
        private DateTime m_archivedOn = DateTime.MinValue;
        private DateTime m_exportedOn = DateTime.MinValue;
        private DateTime m_importedOn = DateTime.MinValue;
        private DateTime m_decryptionAttemptedOn = DateTime.MinValue;

        private string m_createdByPlatformInfo;
        private bool m_hasBeenDecrypted;
        
        /// <summary>
        /// Column names shared by the schema check, the load path and both write paths. Renaming a
        /// column means changing only its constant here.
        /// </summary>
        private const string SECUREDATARECORD_TABLE_NAME = "SecureDataRecord";
        private const string SECUREDATARECORD_COLUMN_ACCESSEDON = "AccessedOn";
        private const string SECUREDATARECORD_COLUMN_MODIFIEDON = "ModifiedOn";
        private const string SECUREDATARECORD_COLUMN_CREATEDON = "CreatedOn";
        private const string SECUREDATARECORD_COLUMN_DELETEDON = "DeletedOn";
        private const string SECUREDATARECORD_COLUMN_DECRYPTEDON = "DecryptedOn";
        private const string SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON = "DecryptionAttemptedOn";
        private const string SECUREDATARECORD_COLUMN_PRINTEDON = "PrintedOn";
        private const string SECUREDATARECORD_COLUMN_EXPORTEDON = "ExportedOn";
        private const string SECUREDATARECORD_COLUMN_IMPORTEDON = "ImportedOn";
        private const string SECUREDATARECORD_COLUMN_ISDELETED = "IsDeleted";
        private const string SECUREDATARECORD_COLUMN_ARCHIVEDON = "ArchivedOn";
        private const string SECUREDATARECORD_COLUMN_ISARCHIVED = "IsArchived";
        private const string SECUREDATARECORD_COLUMN_CREATEDBYPLATFORMINFO = "CreatedByPlatformInfo";
        private const string SECUREDATARECORD_COLUMN_CREATEDBYDATASETID = "CreatedByDataSetID";
        private const string SECUREDATARECORD_COLUMN_IMPORTEDFROMDATASETID = "ImportedFromDataSetID";
        private const string SECUREDATARECORD_COLUMN_ID = "Id";
        private const string SECUREDATARECORD_COLUMN_NAME = "Name";
        private const string SECUREDATARECORD_COLUMN_MODIFYSTAMP = "ModifyStamp";
        private const string SECUREDATARECORD_COLUMN_MODIFIEDBYPLATFORMINFO = "ModifiedByPlatformInfo";
        private const string SECUREDATARECORD_COLUMN_MODIFIEDBYDATASETID = "ModifiedByDataSetID";
        private const string SECUREDATARECORD_COLUMN_DESCRIPTION = "Description";
        private const string SECUREDATARECORD_COLUMN_TYPEID = "TypeID";
        /// <summary>
        /// The salt column holds a byte array. ensureDataRowIsValid asserts its DataType against
        /// GeneralUtilities.BYTEARRAY_TYPE.
        /// </summary>
        private const string SECUREDATARECORD_COLUMN_RANDOMSALTBYTESUSEDFORKEYDERIVATION = "RandomSaltBytesUsedForKeyDerivation";
        /// <summary>
        /// Fields filled from the columns of the same name. Like the fields above, clearGeneralData
        /// resets them to null.
        /// </summary>
        private string m_modifyStamp;
        private byte[] m_randomSaltBytesUsedForKeyDerivation;
        private string m_createdByDataSetID;
        private string m_importedFromDataSetID;
        private string m_modifiedByDataSetID;
        private string m_modifiedByPlatformInfo;
        /// <summary>
        /// Not a column. UpdateSearchIndexValue recomputes it from Name, Description and Type after
        /// every load. clearGeneralData does not reset it.
        /// </summary>
        private string m_searchIndexValue;

        /// <summary>
        /// Creates an empty record and fills it from the row. The caller gets null when the update
        /// reports failure.
        /// </summary>
        public static SecureDataRecord buildSecureDataRecordFromDataRow(DataRow dataRow)
        {
            SecureDataRecord secureDataRecord = new SecureDataRecord();
            if (updateExistingSecureDataRecordFromDataRow(secureDataRecord, dataRow))
            {
                return secureDataRecord;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Joins the name, the description and the translated type with single spaces, then
        /// upper-cases the result with invariant culture. For example, "Bank" and "card pin" with a
        /// type text of "X" give "BANK CARD PIN X". A null name or description adds nothing, but
        /// its separating space is still kept.
        /// </summary>
        public void UpdateSearchIndexValue()
        {
            SearchIndexValue = (Name + " " + Description + " " + SecureDataRecordTypeManager.translateSecureDataRecordType(Type)).ToUpperInvariant();
        }

        /// <summary>
        /// Replaces all of the record's state with the row's values, so the same object can be
        /// refreshed in place. Each column is read with a direct cast. A DBNull value or a value of
        /// another type makes that cast throw, and the object is then left partly filled.
        /// </summary>
        public static bool updateExistingSecureDataRecordFromDataRow(SecureDataRecord secureDataRecord, DataRow dataRow)
        {
            // The schema check comes before any field is cleared, so a rejected row leaves the
            // object's current data untouched.
            if (ensureDataRowIsValid(dataRow) == false)
            {
                ErrorManager.Assert(false);
                return false;
            }

            // Clearing happens in this order: encrypted items are wiped and removed, decrypted
            // bytes are zeroed and HasBeenDecrypted is reset, then the general fields. Without the
            // first step, the child loop below would append to old items.
            secureDataRecord.clearEncryptedData(true);
            secureDataRecord.clearDecryptedData();
            secureDataRecord.clearGeneralData();

            secureDataRecord.AccessedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_ACCESSEDON];
            secureDataRecord.ModifiedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_MODIFIEDON];
            secureDataRecord.CreatedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_CREATEDON];
            secureDataRecord.DeletedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_DELETEDON];
            secureDataRecord.PrintedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_PRINTEDON];
            secureDataRecord.DecryptedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_DECRYPTEDON];
            secureDataRecord.ArchivedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_ARCHIVEDON];
            secureDataRecord.ExportedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_EXPORTEDON];
            secureDataRecord.DecryptionAttemptedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON];
            secureDataRecord.IsDeleted = (bool)dataRow[SECUREDATARECORD_COLUMN_ISDELETED];
            secureDataRecord.IsArchived = (bool)dataRow[SECUREDATARECORD_COLUMN_ISARCHIVED];
            secureDataRecord.Name = (string)dataRow[SECUREDATARECORD_COLUMN_NAME];
            secureDataRecord.Description = (string)dataRow[SECUREDATARECORD_COLUMN_DESCRIPTION];
            // The stored integer is cast straight to the enum, with no range check.
            secureDataRecord.Type = convertToSecureDataRecordType((int)dataRow[SECUREDATARECORD_COLUMN_TYPEID]);
            secureDataRecord.ID = (string)dataRow[SECUREDATARECORD_COLUMN_ID];
            secureDataRecord.CreatedByPlatformInfo = (string)dataRow[SECUREDATARECORD_COLUMN_CREATEDBYPLATFORMINFO];
            secureDataRecord.ModifyStamp = (string)dataRow[SECUREDATARECORD_COLUMN_MODIFYSTAMP];
            secureDataRecord.RandomSaltBytesUsedForKeyDerivation = (byte[])dataRow[SECUREDATARECORD_COLUMN_RANDOMSALTBYTESUSEDFORKEYDERIVATION];
            secureDataRecord.ModifiedByDataSetID = (string)dataRow[SECUREDATARECORD_COLUMN_MODIFIEDBYDATASETID];
            secureDataRecord.ModifiedByPlatformInfo = (string)dataRow[SECUREDATARECORD_COLUMN_MODIFIEDBYPLATFORMINFO];
            secureDataRecord.CreatedByDataSetID = (string)dataRow[SECUREDATARECORD_COLUMN_CREATEDBYDATASETID];
            secureDataRecord.ImportedFromDataSetID = (string)dataRow[SECUREDATARECORD_COLUMN_IMPORTEDFROMDATASETID];
            secureDataRecord.ImportedOn = (DateTime)dataRow[SECUREDATARECORD_COLUMN_IMPORTEDON];
            // Must run after Name, Description and Type are assigned, because it reads all three.
            secureDataRecord.UpdateSearchIndexValue();

            // Takes the table's first child relation as the link to the encrypted-item rows. Any
            // other relation added ahead of it would change which child rows are read here.
            DataRow[] childDataRows = dataRow.GetChildRows(dataRow.Table.ChildRelations[0]);
            DataRow childRow = null;
            for (int i = 0; i < childDataRows.Length; i++)
            {
                childRow = childDataRows[i];
                // Rows marked Deleted are skipped, because ADO.NET throws when the current values
                // of a deleted row are read. They also no longer belong to the record.
                if (childRow.RowState != DataRowState.Deleted)
                {
                    secureDataRecord.EncryptedDataItems.Add(EncryptedDataItem.BuildEncryptedDataItemFromDataRow(childRow));
                }
            }

            return true;
        }

        /// <summary>
        /// Asserts, through ErrorManager.Assert, that the row is not null and that its table is
        /// named "SecureDataRecord". It then asserts that every column the mapping uses is present,
        /// and that each column's DataType matches the GeneralUtilities type constant named next to
        /// it.
        /// </summary>
        private static bool ensureDataRowIsValid(DataRow dataRow)
        {
            //Check data
            ErrorManager.Assert(dataRow != null);
            // This line reads dataRow.Table, so a null row fails here even when the assertion
            // above does not stop execution.
            ErrorManager.Assert(SECUREDATARECORD_TABLE_NAME.Equals(dataRow.Table.TableName));

            //Check columns defined
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_ACCESSEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_CREATEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_DELETEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_ARCHIVEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_PRINTEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_DECRYPTEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_DESCRIPTION));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_ID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_CREATEDBYPLATFORMINFO));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_MODIFIEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_NAME));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_TYPEID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_RANDOMSALTBYTESUSEDFORKEYDERIVATION));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_MODIFYSTAMP));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_MODIFIEDBYPLATFORMINFO));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_MODIFIEDBYDATASETID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_CREATEDBYDATASETID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_EXPORTEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_IMPORTEDON));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(SECUREDATARECORD_COLUMN_IMPORTEDFROMDATASETID));
            
            //Check column types
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_ACCESSEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_CREATEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_DESCRIPTION].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_ID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_MODIFIEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_NAME].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_TYPEID].DataType == GeneralUtilities.INT32_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_RANDOMSALTBYTESUSEDFORKEYDERIVATION].DataType == GeneralUtilities.BYTEARRAY_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_MODIFYSTAMP].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_CREATEDBYPLATFORMINFO].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_DELETEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_ARCHIVEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_PRINTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_DECRYPTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_EXPORTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_ISARCHIVED].DataType == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_ISDELETED].DataType == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_MODIFIEDBYDATASETID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_CREATEDBYDATASETID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_MODIFIEDBYPLATFORMINFO].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_IMPORTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[SECUREDATARECORD_COLUMN_IMPORTEDFROMDATASETID].DataType == GeneralUtilities.STRING_TYPE);

            return true;
        }

        /// <summary>
        /// Writes only the column that matches datePropertyType, taken from the field of the same
        /// date. This lets one timestamp, such as an access or print time, be saved without
        /// rewriting the whole row. The ten cases cover every date column listed above.
        /// </summary>
        public void writeSecureDataRecordDatePropertyToRow(DataRow dataRow, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES datePropertyType)
        {
            // The return value only decides whether an extra assertion fires. The write below goes
            // ahead either way.
            if (ensureDataRowIsValid(dataRow) == false)
            {
                ErrorManager.Assert(false);
            }

            dataRow.BeginEdit();

            switch(datePropertyType)
            {
                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__ACCESSEDON:
                    dataRow[SECUREDATARECORD_COLUMN_ACCESSEDON] = m_accessedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__ARCHIVEDON:
                    dataRow[SECUREDATARECORD_COLUMN_ARCHIVEDON] = m_archivedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__CREATEDON:
                    dataRow[SECUREDATARECORD_COLUMN_CREATEDON] = m_createdOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__DECRYPTEDON:
                    dataRow[SECUREDATARECORD_COLUMN_DECRYPTEDON] = m_decryptedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__DELETEDON:
                    dataRow[SECUREDATARECORD_COLUMN_DELETEDON] = m_deletedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__MODIFIEDON:
                    dataRow[SECUREDATARECORD_COLUMN_MODIFIEDON] = m_modifiedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__PRINTEDON:
                    dataRow[SECUREDATARECORD_COLUMN_PRINTEDON] = m_printedOn;
                    break;

                case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__EXPORTEDON:
                    dataRow[SECUREDATARECORD_COLUMN_EXPORTEDON] = m_exportedOn;
                    break;

				case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__IMPORTEDON:
					dataRow[SECUREDATARECORD_COLUMN_IMPORTEDON] = m_importedOn;
					break;
				
				case SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__DECRYPTIONATTEMPTEDON:
					dataRow[SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON] = m_decryptionAttemptedOn;
					break;

                // An unlisted property type asserts, but EndEdit and AcceptChanges below still run
                // on the row.
                default:
                    ErrorManager.Assert(false);
                    break;
            }

            dataRow.EndEdit();
            // AcceptChanges commits the edit as the row's original value. The row becomes
            // Unchanged rather than Modified, so change tracking on this row will not list the new
            // date.
            dataRow.AcceptChanges();
        }

        /// <summary>
        /// Writes every persisted field into the row. When optionalDataTableToAddTo is given, the
        /// row is added to that table first. The record's encrypted items then replace the row's
        /// child rows. Username, HasBeenDecrypted, the decrypted bytes and the search text are not
        /// written.
        /// </summary>
        public void writeSecureDataRecordToDataRow(DataRow dataRow, DataTable optionalDataTableToAddTo)
        {
            if (ensureDataRowIsValid(dataRow) == false)
            {
                ErrorManager.Assert(false);
            }

            dataRow.BeginEdit();

            dataRow[SECUREDATARECORD_COLUMN_ID] = m_id;
            // The enum is stored as its integer value, which convertToSecureDataRecordType casts
            // back on load.
            dataRow[SECUREDATARECORD_COLUMN_TYPEID] = (int)m_type;
            dataRow[SECUREDATARECORD_COLUMN_NAME] = m_name;
            dataRow[SECUREDATARECORD_COLUMN_DESCRIPTION] = m_description;
            dataRow[SECUREDATARECORD_COLUMN_CREATEDON] = m_createdOn;
            dataRow[SECUREDATARECORD_COLUMN_ACCESSEDON] = m_accessedOn;
            dataRow[SECUREDATARECORD_COLUMN_MODIFIEDON] = m_modifiedOn;
            dataRow[SECUREDATARECORD_COLUMN_DELETEDON] = m_deletedOn;
            dataRow[SECUREDATARECORD_COLUMN_DECRYPTEDON] = m_decryptedOn;
            dataRow[SECUREDATARECORD_COLUMN_PRINTEDON] = m_printedOn;
            dataRow[SECUREDATARECORD_COLUMN_ARCHIVEDON] = m_archivedOn;
            // The salt array itself is stored in the row, not a copy. Later changes to the array's
            // contents through the property therefore show in the row.
            dataRow[SECUREDATARECORD_COLUMN_RANDOMSALTBYTESUSEDFORKEYDERIVATION] = m_randomSaltBytesUsedForKeyDerivation;
            dataRow[SECUREDATARECORD_COLUMN_MODIFYSTAMP] = m_modifyStamp;
            dataRow[SECUREDATARECORD_COLUMN_CREATEDBYPLATFORMINFO] = m_createdByPlatformInfo;
            dataRow[SECUREDATARECORD_COLUMN_ISARCHIVED] = m_isArchived;
            dataRow[SECUREDATARECORD_COLUMN_ISDELETED] = m_isDeleted;
            dataRow[SECUREDATARECORD_COLUMN_DECRYPTIONATTEMPTEDON] = m_decryptionAttemptedOn;
            dataRow[SECUREDATARECORD_COLUMN_EXPORTEDON] = m_exportedOn;
            dataRow[SECUREDATARECORD_COLUMN_MODIFIEDBYPLATFORMINFO] = m_modifiedByPlatformInfo;
            dataRow[SECUREDATARECORD_COLUMN_CREATEDBYDATASETID] = m_createdByDataSetID;
            dataRow[SECUREDATARECORD_COLUMN_MODIFIEDBYDATASETID] = m_modifiedByDataSetID;
            dataRow[SECUREDATARECORD_COLUMN_IMPORTEDFROMDATASETID] = m_importedFromDataSetID;
            dataRow[SECUREDATARECORD_COLUMN_IMPORTEDON] = m_importedOn;

            // EndEdit runs before the optional Add, so the full set of values goes into the table
            // in one step.
            dataRow.EndEdit();
            if (optionalDataTableToAddTo != null)
            {
                // Only rows created detached, for example by NewRow, can be added here. The
                // table's AcceptChanges then marks the new row, and every other pending row in
                // that table, as Unchanged.
                optionalDataTableToAddTo.Rows.Add(dataRow);
                optionalDataTableToAddTo.AcceptChanges();
            }
            dataRow.AcceptChanges();

            // Runs before the child rows are rebuilt, so writeEncryptedData below starts from the
            // row's current children being handled by the data interface. It does not append
            // alongside them.
            SecureDataRecordsDataInterface.deleteChildEncryptedDataChildItemsForSecureDataRecordRow(dataRow);

            // Uses the same first child relation that the load path reads, so items written here
            // are found again on reload.
            DataTable encryptedDataChildTable = dataRow.Table.ChildRelations[0].ChildTable;
            writeEncryptedData(m_encryptedDataItems, encryptedDataChildTable, dataRow);
            // Commits the added child rows, leaving them Unchanged in the same way as the parent
            // row.
            encryptedDataChildTable.AcceptChanges();
        }

        /// <summary>
        /// Adds one child row per item, in list order, each linked to parentRow. Each row gets its
        /// position in the list as a group index. For example, three items get indexes 0, 1 and 2.
        /// </summary>
        private static void writeEncryptedData(List<EncryptedDataItem> encryptedDataItemsToWrite, DataTable tableToWriteTo, DataRow parentRow)
        {
            //Write a row for each independent encrypted data item
            int groupIndex = 0;

            foreach (EncryptedDataItem encryptedDataItem in encryptedDataItemsToWrite)
            {
                DataRow childDataRow = tableToWriteTo.NewRow();
                // The item fills the new row's columns before the row is linked and added, so the
                // row enters the table already complete.
                encryptedDataItem.PopulateDataRow(childDataRow, groupIndex);
                // SetParentRow sets the foreign-key values that make GetChildRows return this row
                // for the parent on the next load.
                childDataRow.SetParentRow(parentRow);
                tableToWriteTo.Rows.Add(childDataRow);
                groupIndex++;
            }
        }

        /// <summary>
        /// Resets every general field to null, MinValue, false or rt__UNDEFINED, and clears
        /// HasBeenDecrypted. It does not touch the item lists or the search text, which the load
        /// path handles separately.
        /// </summary>
        public void clearGeneralData()
        {
            m_id = null;
            m_accessedOn = DateTime.MinValue;
            m_createdOn = DateTime.MinValue;
            m_deletedOn = DateTime.MinValue;
            m_archivedOn = DateTime.MinValue;
            m_decryptedOn = DateTime.MinValue;
            m_printedOn = DateTime.MinValue;
            m_decryptionAttemptedOn = DateTime.MinValue;
            m_exportedOn = DateTime.MinValue;
            m_importedOn = DateTime.MinValue;
            m_description = null;
            m_hasBeenDecrypted = false;
            m_isDeleted = false;
            m_isArchived = false;
            m_modifiedOn = DateTime.MinValue;
            m_name = null;
            m_modifyStamp = null;
            m_type = SecureDataRecordTypeManager.RECORD_TYPES.rt__UNDEFINED;
            m_username = null;
            m_randomSaltBytesUsedForKeyDerivation = null;
            m_createdByDataSetID = null;
            m_createdByPlatformInfo = null;
            m_modifiedByDataSetID = null;
            m_modifiedByPlatformInfo = null;
            m_importedFromDataSetID = null;
        }

        /// <summary>
        /// A plain cast. An integer with no named enum member still converts and is kept as that
        /// number.
        /// </summary>
        private static SecureDataRecordTypeManager.RECORD_TYPES convertToSecureDataRecordType(int typeId)
        {
            return (SecureDataRecordTypeManager.RECORD_TYPES)typeId;
        }

        public string ID
        {
          get
          {
              return m_id;
          }
          set
          {
              m_id = value;
          }
        }

        public string CreatedByPlatformInfo
        {
            get
            {
                return m_createdByPlatformInfo;
            }
            set
            {
                m_createdByPlatformInfo = value;
            }
        }

        public string ModifyStamp
        {
            get
            {
                return m_modifyStamp;
            }
            set
            {
                m_modifyStamp = value;
            }
        }

        public string ModifiedByPlatformInfo
        {
            get
            {
                return m_modifiedByPlatformInfo;
            }
            set
            {
                m_modifiedByPlatformInfo = value;
            }
        }

        public string ModifiedByDataSetID
        {
            get
            {
                return m_modifiedByDataSetID;
            }
            set
            {
                m_modifiedByDataSetID = value;
            }
        }

        public string CreatedByDataSetID
        {
            get
            {
                return m_createdByDataSetID;
            }
            set
            {
                m_createdByDataSetID = value;
            }
        }

        public string ImportedFromDataSetID
        {
            get
            {
                return m_importedFromDataSetID;
            }
            set
            {
                m_importedFromDataSetID = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Username
        {
            get
            {
                return m_username;
            }
            set
            {
                m_username = value;
            }
        }

        public SecureDataRecordTypeManager.RECORD_TYPES Type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// The setter replaces the list object. clearEncryptedData and
        /// writeSecureDataRecordToDataRow work on whichever list is current at the time.
        /// </summary>
        public List<EncryptedDataItem> EncryptedDataItems
        {
            get
            {
                return m_encryptedDataItems;
            }
            set
            {
                m_encryptedDataItems = value;
            }
        }

        /// <summary>
        /// Replacing this list through the setter means clearDecryptedData later zeroes only the
        /// arrays in the new list.
        /// </summary>
        public List<byte[]> DecryptedDataItemsBytes
        {
            get
            {
                return m_decryptedDataItemsBytes;
            }
            set
            {
                m_decryptedDataItemsBytes = value;
            }
        }

        /// <summary>
        /// Set to false by clearDecryptedData and clearGeneralData. No code in this class sets it
        /// to true.
        /// </summary>
        public bool HasBeenDecrypted
        {
            get
            {
                return m_hasBeenDecrypted;
            }
            set
            {
                m_hasBeenDecrypted = value;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return m_isDeleted;
            }
            set
            {
                m_isDeleted = value;
            }
        }

        public bool IsArchived
        {
            get
            {
                return m_isArchived;
            }
            set
            {
                m_isArchived = value;
            }
        }

        public DateTime CreatedOn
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

        public DateTime DeletedOn
        {
            get
            {
                return m_deletedOn;
            }
            set
            {
                m_deletedOn = value;
            }
        }

        public DateTime ModifiedOn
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

        public DateTime AccessedOn
        {
            get
            {
                return m_accessedOn;
            }
            set
            {
                m_accessedOn = value;
            }
        }

        public DateTime PrintedOn
        {
            get
            {
                return m_printedOn;
            }
            set
            {
                m_printedOn = value;
            }
        }

        public DateTime DecryptedOn
        {
            get
            {
                return m_decryptedOn;
            }
            set
            {
                m_decryptedOn = value;
            }
        }

        public DateTime ArchivedOn
        {
            get
            {
                return m_archivedOn;
            }
            set
            {
                m_archivedOn = value;
            }
        }

        public DateTime DecryptionAttemptedOn
        {
            get
            {
                return m_decryptionAttemptedOn;
            }
            set
            {
                m_decryptionAttemptedOn = value;
            }
        }

        public DateTime ExportedOn
        {
            get
            {
                return m_exportedOn;
            }
            set
            {
                m_exportedOn = value;
            }
        }

        public DateTime ImportedOn
        {
            get
            {
                return m_importedOn;
            }
            set
            {
                m_importedOn = value;
            }
        }

        /// <summary>
        /// Kept as set until the next UpdateSearchIndexValue call. Changing Name, Description or
        /// Type alone does not refresh it.
        /// </summary>
        public string SearchIndexValue
        {
            get
            {
                return m_searchIndexValue;
            }
            set
            {
                m_searchIndexValue = value;
            }
        }

        /// <summary>
        /// The getter returns the stored array itself. Callers that change its contents change the
        /// record's salt too.
        /// </summary>
        public byte[] RandomSaltBytesUsedForKeyDerivation
        {
            get
            {
                return m_randomSaltBytesUsedForKeyDerivation;
            }
            set
            {
                m_randomSaltBytesUsedForKeyDerivation = value;
            }
        }

        /// <summary>
        /// Zeroes each plain byte array before the list is emptied, so the cleared bytes do not
        /// stay in the arrays still in memory. HasBeenDecrypted goes back to false so the record
        /// reads as not decrypted.
        /// </summary>
        public void clearDecryptedData()
        {
            foreach(byte[] decryptedDataItemBytes in m_decryptedDataItemsBytes)
            {
                EncryptionManager.ClearByteArray(decryptedDataItemBytes);
            }
 			DecryptedDataItemsBytes.Clear();
			HasBeenDecrypted = false;
		}

        /// <summary>
        /// Calls Clear on every item. With doRemoveItems true, the items are also removed from the
        /// list. The load path passes true so it can refill the list from the child rows.
        /// </summary>
        private void clearEncryptedData(bool doRemoveItems)
        {
            foreach(EncryptedDataItem encryptedDataItem in m_encryptedDataItems)
            {
                encryptedDataItem.Clear();
            }
            if (doRemoveItems)
            {
                m_encryptedDataItems.Clear();
            }
        }

		/// <summary>
		/// Returns the name, so controls that display records through ToString show the name. A
		/// record with no name returns null.
		/// </summary>
		public override string ToString()
		{
			return m_name;
		}

		/// <summary>
		/// A null argument or an object of another type returns 1, which places this record after
		/// it. Between two records, both names null gives 0, and only this name null gives -1.
		/// Otherwise the result comes from String.CompareTo, which uses culture-sensitive rules, so
		/// "apple" sorts before "Banana".
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj == null)
			{
				return 1;
			}
			if(!(obj is SecureDataRecord))
			{
				return 1;
			}

			string compareWith = this.Name;
			string valueWith = ((SecureDataRecord)obj).Name;

			if(compareWith == null && valueWith == null)
			{
				return 0;
			}

			if(compareWith == null && valueWith != null)
			{
				return -1;
			}

			if(compareWith != null && valueWith == null)
			{
				return 1;
			}

			return compareWith.CompareTo(valueWith);
		}
	}
}
