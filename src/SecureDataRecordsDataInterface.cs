using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using System.Data;

namespace SecureDataOrganizerApp
{
    #region SecureDataRecordsDataInterface

    class SecureDataRecordsDataInterface
    {
        private const string HEADERDATATABLE_TABLENAME = "HeaderData";
        private const string HEADERDATATABLE_COLUMN__USERID = "UserID";
        private const string HEADERDATATABLE_COLUMN__MASTERPASSWORDHASH = "MasterPasswordHash";
        private const string HEADERDATATABLE_COLUMN__MASTERPASSWORDSALTBYTES = "MasterPasswordSaltBytes";
        private const string HEADERDATATABLE_COLUMN__MASTERPASSWORDHINT = "MasterPasswordHint";
        private const string HEADERDATATABLE_COLUMN__USERDISPLAYNAME = "UserDisplayName";
        private const string HEADERDATATABLE_COLUMN__ISEXPORTEDDATASET = "IsExportedDataSet";
        private const string HEADERDATATABLE_COLUMN__EXPORTEDON = "ExportedOn";
        private const string HEADERDATATABLE_COLUMN__EXPORTEDFROMDATASETID = "ExportedFromDataSetID";
        private const string HEADERDATATABLE_COLUMN__DATASETID = "DataSetID";

        private const string COLUMN_SECUREDATARECORD__ID = "ID";

        private const int TABLEINDEX__USERHEADERDATA = 0;
        private const int TABLEINDEX__SECUREDATARECORDSIMPLICITCONTAINER = 1;
        private const int TABLEINDEX__SECUREDATARECORD = 2;

        // Columns of the main window's record list: Name, Type, Date Modified, Description.
        public const int TITLE_COLUMN_RECORD_INDEX = 0;
        public const int TYPE_COLUMN_RECORD_INDEX = 1;
        public const int MODIFIEDON_COLUMN_RECORD_INDEX = 2;
        public const int DESCRIPTION_COLUMN_RECORD_INDEX = 3;

        private bool m_hasDatePropertyBeenUpdatedWithoutSave = false;
        /// <summary>
        /// WARNING: This flag exists to hugely improve performance if you make a bunch of updates to the
        ///          SecureDataRecords DataInterface instance.  The reason is that SaveDataSetToXML() is an extremely costly
        ///          method and will cause noticeable performance degradation.  Put the SDRS DataInterface instance into
        ///          doNotSave = true during tight loops, and reset it to doNotSave = false when the loop is done
        ///          and do a save there.
        /// </summary>
        private bool m_doNotSaveFlag = false;

        private FileStream m_dataFileLockFileStream = null;


        #region public DataInterface members

        #region event handler stuff

        #region EventDataModelChanged

        public event DataModelChangedHandler EventDataModelChanged = null;

        internal class DataModelChangedEventArgs : EventArgs
        {
            /// <summary>
            /// DATA_MODEL_UPDATE_TYPES - flags indicating the type of update that possibly
            /// triggered the event.
            /// </summary>
            public enum DATA_MODEL_UPDATE_TYPES
            {
                dmut__UNDEFINED,
                dmut__RECORD_ADDED,
                dmut__RECORD_CHANGED,
                dmut__RECORD_DELETED,
                dmut__BATCH_RECORDS_ADDED, // Indicates SecureDataRecord Property is NULL. Multiple records may 
                // have been added in a batch operation.  Event itself is thrown only ONCE after
                // the batch of adds is completed.  This is a performance optimization over the 
                // "record added" event, which is thrown for every item and causes the affected listener
                // to do a bunch of work that is not needed if we know a batch operation occurred.
                dmut__BATCH_RECORDS_CHANGED // Same as above except for updates.
            }

            private DATA_MODEL_UPDATE_TYPES m_dataModelUpdateType;
            private SecureDataRecord m_secureDataRecord;

            /// <summary>
            /// Only the batch types may carry a null record. A single add, change or delete must
            /// name the record it affects.
            /// </summary>
            public DataModelChangedEventArgs(DATA_MODEL_UPDATE_TYPES dataModelUpdateType, SecureDataRecord secureDataRecord)
            {
                // secureDataRecord can only be null if the update type is dmut__BATCH_RECORDS_ADDED or dmut__BATCH_RECORDS_CHANGED
                ErrorManager.Assert(dataModelUpdateType != DATA_MODEL_UPDATE_TYPES.dmut__UNDEFINED);
                if (
                    (dataModelUpdateType != DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_ADDED) &&
                    (dataModelUpdateType != DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_CHANGED)
                    )
                {
                    ErrorManager.Assert(secureDataRecord != null);
                }

                m_dataModelUpdateType = dataModelUpdateType;
                m_secureDataRecord = secureDataRecord;
            }

            /// <summary>
            /// DataModelUpdateType - accessor method
            /// </summary>
            public DATA_MODEL_UPDATE_TYPES DataModelUpdateType
            {
                get
                {
                    return m_dataModelUpdateType;
                }
            }

            /// <summary>
            /// SecureDataRecord - accessor method
            /// </summary>
            public SecureDataRecord SecureDataRecord
            {
                get
                {
                    return m_secureDataRecord;
                }
            }
        } // internal class DataModelChangedEventArgs : EventArgs

        /// <summary>
        /// dataModelChangedHandler
        /// </summary>
        public delegate void DataModelChangedHandler(object o, DataModelChangedEventArgs e);

        #endregion EventDataModelChanged

        /// <summary>
        /// OnDataModelChanged - Throw Event, if any.
        /// </summary>
        /// <param name="dmcea">DataModelChangedEventArgs</param>
        public void OnDataModelChanged(DataModelChangedEventArgs dmcea)
        {
            // The handler check and the call read the event field twice, so removing the last
            // handler from another thread in between would throw. The class only shows
            // single-threaded use.
            if (EventDataModelChanged != null)
            {
                EventDataModelChanged(this, dmcea);
            }
        }

        #endregion event handler stuff

        /// <summary>
        /// GetSecureDataRecordsDataInterface (this method sets up our only real instance of the
        /// DataInterface class, all calls to DataInterface will first call this method).
        /// WARNING: The file name will probably be non-null ONLY IF
        /// calling this method for the first time after the program starts.  If you
        /// pass in null and no instance has been set, we throw an assert.
        /// WARNING WARNING: If this is the first time you are calling this method after the
        /// program starts, you need to sort out and validate the file name before you
        /// now pass in the file location.  You cannot otherwise pass a null and
        /// expect to get an instance if the program just launched.
        /// </summary>
        /// <param name="secureDataRecordsXMLFile">String - filename to use to store/read your data.</param>
        public static SecureDataRecordsDataInterface GetSecureDataRecordsDataInterface(string secureDataRecordsXMLFile)
        {
            // This is the singleton. Only the first call may pass a file name, and later calls
            // must pass null, as the assert in the else branch checks. If validation fails, the
            // field stays null, and the next call with a name tries again.
            if (m_internalSecureDataRecordsDataInterface == null)
            {
                ErrorManager.Assert(secureDataRecordsXMLFile != null);

                if (validateFile(secureDataRecordsXMLFile))
                {
                    m_internalSecureDataRecordsDataInterface =
                        new SecureDataRecordsDataInterface(secureDataRecordsXMLFile, true);
                }
                else
                {
                    m_internalSecureDataRecordsDataInterface = null;
                }
            }
            else
            {
                // Passing a file name once an instance exists counts as misuse. The name is
                // ignored and the existing instance is returned.
                ErrorManager.Assert(secureDataRecordsXMLFile == null);
            }

            return m_internalSecureDataRecordsDataInterface;
        }

        /// <summary>
        /// This version allows secondary instances of the SecureDataRecords DataInterface.
        /// It is useful in opening up SecureDataRecords data files for export purposes.
        /// WARNING: DO NOT USE THE RETURN OF THIS FUNCTION IN THE MAIN APPLICATION
        ///          or re-link the main app's interface to this instance.
        /// </summary>
        /// <param name="secureDataRecordsXMLFileForExport"></param>
        /// <returns></returns>
        static public SecureDataRecordsDataInterface getSpecialInstanceSecureDataRecordsDataInterfaceForExport(
            string secureDataRecordsXMLFileForExport
            )
        {
            ErrorManager.Assert(secureDataRecordsXMLFileForExport != null);

            if (validateFile(secureDataRecordsXMLFileForExport))
            {
                // Export and import instances skip the backup copy. They still lock their file for
                // their whole lifetime, so they must be closed through CloseInstance.
                return new SecureDataRecordsDataInterface(secureDataRecordsXMLFileForExport, false);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// This version allows secondary instances of the SecureDataRecords DataInterface.
        /// It is useful in opening up SecureDataRecords data files for import purposes.
        /// WARNING: DO NOT USE THE RETURN OF THIS FUNCTION IN THE MAIN APPLICATION
        ///          or re-link the main app's interface to this instance.
        /// </summary>
        /// <param name="secureDataRecordsXMLFileForImport"></param>
        /// <returns></returns>
        static public SecureDataRecordsDataInterface getSpecialInstanceSecureDataRecordsDataInterfaceForImport(
            string secureDataRecordsXMLFileForImport
            )
        {
            ErrorManager.Assert(secureDataRecordsXMLFileForImport != null);

            if (validateFile(secureDataRecordsXMLFileForImport))
            {
                return new SecureDataRecordsDataInterface(secureDataRecordsXMLFileForImport, false);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Validate that the file is indeed a valid SecureDataRecords file for this application.
        /// </summary>
        /// <param name="secureDataRecordsXMLFile"></param>
        /// <returns></returns>
        static private bool validateFile(string secureDataRecordsXMLFile)
        {
            if (File.Exists(secureDataRecordsXMLFile))
            {
                // Can we read the file into a data set with our schema?
                FileStream fs = null;
                TextReader tr = null;
                try
                {
                    DataSet internalDataSet = new DataSet("SecureDataOrganizer_SecureDataRecords");
                    System.IO.Stream xsdStream = GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataRecordsSchema.xsd");
                    ErrorManager.Assert(xsdStream != null);
                    internalDataSet.ReadXmlSchema(xsdStream);
                    xsdStream.Flush();
                    xsdStream.Close();

                    // FileShare.None makes validation fail when another process, or the locked
                    // main instance, holds the file. That failure comes back as "invalid" instead
                    // of an exception.
                    fs = new FileStream(secureDataRecordsXMLFile, FileMode.Open, FileAccess.Read, FileShare.None);
                    tr = new StreamReader(fs);
                    internalDataSet.ReadXml(tr);
                    // A file counts as valid only if it parses against the embedded schema and has
                    // at least one header row. An empty HeaderData table throws IndexOutOfRange
                    // here, which the catch turns into false.
                    ensureHeaderDataRowIsValid(internalDataSet.Tables[getHeaderDataTableIndex()].Rows[0]); // Check SOMETHING to see if indeed a file format match
                    tr.Close();
                    fs.Close();
                    internalDataSet.Clear();
                    internalDataSet = null;

                    return true;
                }
                catch (Exception)
                {
                    // Every failure, whether a parse, schema or I/O error, is reduced to false, so
                    // callers get null and never see the cause.
                    return false;
                }
                finally
                {
                    // These closes repeat the ones in the try block on success. Closing a stream
                    // twice has no effect in .NET, so the repeat is harmless.
                    if (fs != null)
                    {
                        fs.Close();
                    }
                    if (tr != null)
                    {
                        tr.Close();
                    }
                }
            }
            else
            {
                return false;
            }
        }

        public void SetDoNotSaveFlag(bool doNotSave)
        {
            m_doNotSaveFlag = doNotSave;
        }

        public static SecureDataRecordsDataInterface GetSecureDataRecordsDataInterface() // NO-argument version
        {
            return GetSecureDataRecordsDataInterface(null);
        }

        public string DataSetID // readonly accessor
        {
            get
            {
                return m_dataSetID;
            }
        }

        public string DataSetDisplayName // readonly accessor
        {
            get
            {
                return getDataSetDisplayNameFromDataSet();
            }
        }

        public byte[] DataSetMasterPasswordHashBytes // readonly accessor
        {
            get
            {
                return getMasterPasswordHashBytesFromDataSet();
            }
        }

        public byte[] DataSetMasterPasswordSaltBytes // readonly accessor
        {
            get
            {
                return getMasterPasswordSaltBytesFromDataSet();
            }
        }

        /// <summary>
        /// Close - call this when you are done so we may discard the instance.
        /// </summary>
        public static void Close()
        {
            // The static instance is cleared only after CloseInstance returns. If CloseInstance
            // throws, the stale instance stays registered.
            if (m_internalSecureDataRecordsDataInterface != null)
            {
                m_internalSecureDataRecordsDataInterface.CloseInstance();
                m_internalSecureDataRecordsDataInterface = null;
            }
        }

        /// <summary>
        /// CloseInstance - before terminating, check if any updates to dataSet object need to be
        /// saved back here.
        /// </summary>
        public void CloseInstance()
        {
            // Pending changes are saved before the lock is released, because SaveDataSetToXML
            // itself unlocks and then relocks the file.
            if (m_hasDatePropertyBeenUpdatedWithoutSave == true)
            {
                SaveDataSetToXML();
            }

            // Release the lock
            unlockSecureDataRecordsDataFile();
            // The lock stream reference is dropped after unlocking, so any later unlock on this
            // instance would throw a NullReferenceException.
            m_dataFileLockFileStream = null;

            m_dataFileName = null;

            // The list is replaced with a fresh empty one, not set to null, so RecordCount returns
            // 0 after close, not -1.
            m_secureDataRecordsList.Clear();
            m_secureDataRecordsList = new List<SecureDataRecord>(50);
            m_secureDataRecordsDataSet.Clear();
            m_secureDataRecordsDataSet = null;
        }

        #endregion public DataInterface members

        #region private DataInterface members

        #region DataInterface stuff

        /// <summary>
        /// WARNING: Forces one time use of the costly constructor, use only for singleton code:
        /// </summary>
        private static SecureDataRecordsDataInterface m_internalSecureDataRecordsDataInterface = null;

        private SecureDataRecordsDataInterface()
        {
            // NOTHING
        }

        private SecureDataRecordsDataInterface(string secureDataRecordsXMLFile, bool doMakeBackupCopy)
        {
            ErrorManager.Assert(File.Exists(secureDataRecordsXMLFile));

            // Since this is the main instance used by the SecureDataOrganizer application, we
            // need to also do make a backup copy here.
            if (doMakeBackupCopy)
            {
                // Only the main instance copies the file to "<name>.bak" before reading it. For
                // example, "C:\data\records.xml" is copied to "C:\data\records.xml.bak". The
                // export and import instances pass false, so they never overwrite that copy.
                GeneralUtilities.CopyFile(secureDataRecordsXMLFile, secureDataRecordsXMLFile + ".bak");
            }

            // The schema has to be loaded before ReadXml. Without it, the table indexes 0, 1 and 2
            // used throughout this class would depend on element order in the file.
            initializeSecureDataRecordsDataFileSchema();

            m_dataFileName = secureDataRecordsXMLFile;

            readSecureDataRecordsDataFile();

            // CACHED primitive properties:
            m_dataSetID = getDataSetIDFromDataSet();

            // Requery builds the in-memory record list from the rows just read. It must run after
            // readSecureDataRecordsDataFile, or the list stays empty.
            Requery();

            // LOCK the file
            lockSecureDataRecordsDataFile();
        }

        private string getDataSetIDFromDataSet()
        {
            DataTable headerDataTable = getHeaderDataTable();
            ErrorManager.Assert(headerDataTable != null);

            // Rows[0] assumes the header row exists. validateFile rejects files without one before
            // this instance is built.
            DataRow headerDataRow = headerDataTable.Rows[0];
            if (!ensureHeaderDataRowIsValid(headerDataRow))
            {
                // ensureHeaderDataRowIsValid only returns true, or fails inside its asserts, so
                // this branch is only reached if ErrorManager.Assert does not stop execution.
                ErrorManager.Assert(false);
                return null;
            }

            return (string)(headerDataRow[HEADERDATATABLE_COLUMN__DATASETID]);
        }

        private string getDataSetDisplayNameFromDataSet()
        {
            DataTable headerDataTable = getHeaderDataTable();
            ErrorManager.Assert(headerDataTable != null);

            DataRow headerDataRow = headerDataTable.Rows[0];
            if (!ensureHeaderDataRowIsValid(headerDataRow))
            {
                ErrorManager.Assert(false);
                return null;
            }

            return (string)(headerDataRow[HEADERDATATABLE_COLUMN__USERDISPLAYNAME]);
        }

        private byte[] getMasterPasswordHashBytesFromDataSet()
        {
            DataTable headerDataTable = getHeaderDataTable();
            ErrorManager.Assert(headerDataTable != null);

            DataRow headerDataRow = headerDataTable.Rows[0];
            if (!ensureHeaderDataRowIsValid(headerDataRow))
            {
                ErrorManager.Assert(false);
                return null;
            }

            // This cast fails if the column is DBNull, for example when the file's hash element is
            // empty.
            return (byte[])(headerDataRow[HEADERDATATABLE_COLUMN__MASTERPASSWORDHASH]);
        }

        private byte[] getMasterPasswordSaltBytesFromDataSet()
        {
            DataTable headerDataTable = getHeaderDataTable();
            ErrorManager.Assert(headerDataTable != null);

            DataRow headerDataRow = headerDataTable.Rows[0];
            if (!ensureHeaderDataRowIsValid(headerDataRow))
            {
                ErrorManager.Assert(false);
                return null;
            }

            return (byte[])(headerDataRow[HEADERDATATABLE_COLUMN__MASTERPASSWORDSALTBYTES]);
        }

        private void initializeSecureDataRecordsDataFileSchema()
        {
            m_secureDataRecordsDataSet = new DataSet("SecureDataOrganizer_SecureDataRecords");
            System.IO.Stream xsdStream = GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataRecordsSchema.xsd");
            ErrorManager.Assert(xsdStream != null);
            m_secureDataRecordsDataSet.ReadXmlSchema(xsdStream);
            xsdStream.Flush();
            xsdStream.Close();
        }

        private void readSecureDataRecordsDataFile()
        {
            FileStream fs = new FileStream(m_dataFileName, FileMode.Open, FileAccess.Read, FileShare.None);
            TextReader tr = new StreamReader(fs);
            m_secureDataRecordsDataSet.ReadXml(tr);
            tr.Close();
            fs.Close();
        }

        /// <summary>
        /// getSecureDataRecordById
        /// </summary>
        /// <param name="secureDataRecordID">String - the SecureDataRecordID of the SecureDataRecord to return</param>
        /// <returns>
        /// SecureDataRecord - reference to the record storing the information
        /// </returns>
        public SecureDataRecord getSecureDataRecordById(string secureDataRecordID)
        {
            ErrorManager.Assert(secureDataRecordID != null);

            foreach (SecureDataRecord tmpSecureDataRecord in m_secureDataRecordsList)
            {
                // This is a linear scan by ID, so it is O(n) for each lookup. The first match wins
                // if IDs were ever duplicated.
                if (tmpSecureDataRecord.ID.Equals(secureDataRecordID))
                {
                    return tmpSecureDataRecord;
                }
            }

            return null; // Not there
        }

        #region method Requery

        private void Requery()
        {
            m_secureDataRecordsList.Clear();

            DataTable secureDataRecordsDataTable = getSecureDataRecordsDataTable();

            if (secureDataRecordsDataTable != null)
            {
                foreach (DataRow secureDataRecordDataRow in secureDataRecordsDataTable.Rows)
                {
                        // Rows marked Deleted are skipped, because reading their columns would
                        // throw a DeletedRowInaccessibleException.
                        if (secureDataRecordDataRow.RowState != DataRowState.Deleted)
                    {
                        // Convert a single data row into a SecureDataRecord class instance, store in member list
                        m_secureDataRecordsList.Add(SecureDataRecord.buildSecureDataRecordFromDataRow(secureDataRecordDataRow));
                    }
                }
            }
        }
        #endregion method Requery

        /// <summary>
        /// getAllSecureDataRecordsEnumerator
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        internal List<SecureDataRecord>.Enumerator getAllSecureDataRecordsEnumerator(out int count)
        {
            // The count is taken before enumeration begins. Adding or removing records while the
            // enumerator is in use invalidates it.
            count = m_secureDataRecordsList.Count;
            return m_secureDataRecordsList.GetEnumerator();
        }

        /// <summary>
        /// getAllSecureDataRecordsEnumerator
        /// </summary>
        /// <returns></returns>
        internal List<SecureDataRecord>.Enumerator getAllSecureDataRecordsEnumerator()
        {
            return getAllSecureDataRecordsEnumerator(false);
        }

        /// <summary>
        /// getAllSecureDataRecordsEnumerator
        /// </summary>
        /// <returns></returns>
        internal List<SecureDataRecord>.Enumerator getAllSecureDataRecordsEnumerator(bool doSort)
        {
            if (doSort)
            {
                // Sort reorders the shared list in place, which affects every later enumerator and
                // lookup. It relies on SecureDataRecord being comparable.
                m_secureDataRecordsList.Sort();
            }
            return m_secureDataRecordsList.GetEnumerator();
        }

        /// <summary>
        /// RecordCount - property
        /// </summary>
        public int RecordCount
        {
            get
            {
                if (m_secureDataRecordsList != null)
                {
                    return m_secureDataRecordsList.Count;
                }
                else
                {
                    // -1 is returned only if the list field is null. Neither the constructor nor
                    // CloseInstance ever leaves it null.
                    return -1;
                }
            }
        }

        public DataRow getDataRowBySecureDataRecord(SecureDataRecord secureDataRecord)
        {
            // Dumb Algorithm - iterate over the table until you find it...
            ErrorManager.Assert(secureDataRecord != null);
            ErrorManager.Assert(secureDataRecord.ID != null);

            DataTable secureDataTable = getSecureDataRecordsDataTable();
            foreach (DataRow secureDataRecordRow in secureDataTable.Rows)
            {
                // RowState is checked first, because reading the ID column of a Deleted row
                // throws.
                if (
                    (secureDataRecordRow.RowState != DataRowState.Deleted) &&
                    (secureDataRecord.ID.Equals(secureDataRecordRow[COLUMN_SECUREDATARECORD__ID]))
                    )
                {
                    return secureDataRecordRow;
                }
            }

            return null;
        }

        /// <summary>
        /// updateSecureDataRecord - better not change the record's ID!
        /// </summary>
        /// <param name="secureDataRecordToBeUpdated">reference to SecureDataRecord instance we are updating</param>
        /// <param name="doSaveAfterUpdate">
        /// Boolean - do you want me to immediately save to the backing file?
        /// Set to FALSE if you are doing updates in a batch fashion and will call this later.
        /// </param>
        public void updateSecureDataRecord(SecureDataRecord secureDataRecordToBeUpdated, bool doSaveAfterUpdate)
        {
            updateSecureDataRecord(secureDataRecordToBeUpdated, doSaveAfterUpdate, false);
        }

        /// <summary>
        /// updateSecureDataRecord - better not change the record's ID!
        /// </summary>
        /// <param name="secureDataRecordToBeUpdated">reference to SecureDataRecord instance we are updating</param>
        /// <param name="doSaveAfterUpdate">
        /// Boolean - do you want me to immediately save to the backing file?
        /// Set to FALSE if you are doing updates in a batch fashion and will call this later.
        /// </param>
        /// <param name="suppressDataModelChangedEvent">
        /// Boolean - Set TRUE for batch updates and then call ForceOnDataModelChangedEventForUpdateRecordBatchOperation()
        /// to invoke event at the end.
        ///</param>
        public void updateSecureDataRecord(SecureDataRecord secureDataRecordToBeUpdated, bool doSaveAfterUpdate, bool suppressDataModelChangedEvent)
        {
            ErrorManager.Assert(secureDataRecordToBeUpdated != null);

            // The unsaved flag is raised even when doSaveAfterUpdate is false. That way, a batch
            // of updates that is never explicitly saved is still written by CloseInstance.
            m_hasDatePropertyBeenUpdatedWithoutSave = true;

            DataRow updatedSecureDataRecordDataRow = getDataRowBySecureDataRecord(secureDataRecordToBeUpdated);
            ErrorManager.Assert(updatedSecureDataRecordDataRow != null);

            // AccessedOn and ModifiedOn share one timestamp, so the two are exactly equal after an
            // update.
            DateTime dtNow = DateTime.Now;
            secureDataRecordToBeUpdated.AccessedOn = dtNow;
            secureDataRecordToBeUpdated.ModifiedOn = dtNow;

            // Update the modify audit trail properties
            secureDataRecordToBeUpdated.ModifyStamp = GeneralUtilities.generateRandomGuid().ToString("D");
            secureDataRecordToBeUpdated.ModifiedByPlatformInfo = GeneralUtilities.getPlatformInfoString();
            secureDataRecordToBeUpdated.ModifiedByDataSetID = m_dataSetID;

            // Write ALL properties of the record back to the proper DataRow, including
            // the encrypted data items in the child table
            secureDataRecordToBeUpdated.writeSecureDataRecordToDataRow(updatedSecureDataRecordDataRow, null);

            // Save if requested
            if (doSaveAfterUpdate)
            {
                SaveDataSetToXML();
            }

            if (!suppressDataModelChangedEvent)
            {
                OnDataModelChanged(new DataModelChangedEventArgs(
                    DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_CHANGED,
                    secureDataRecordToBeUpdated));
            }
        }

        public void ForceOnDataModelChangedEventForUpdateRecordBatchOperation()
        {
            // Event containing signal that batch operation was updated
            OnDataModelChanged(new DataModelChangedEventArgs(
                DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_CHANGED,
                null));
        }

        /// <summary>
        /// DATE_PROPERTY_TYPES - enumeration indexes of date properties within a SecureDataRecord instance
        /// element of this class to access individual date properties.  You may extend this enum as needed
        /// to support additional check box members
        /// </summary>
        public enum DATE_PROPERTY_TYPES
        {
            dpt__UNDEFINED,
            dpt__ACCESSEDON,
            dpt__DELETEDON,
            dpt__MODIFIEDON,
            dpt__CREATEDON,
            dpt__PRINTEDON,
            dpt__DECRYPTEDON,
            dpt__ARCHIVEDON,
            dpt__DECRYPTIONATTEMPTEDON,
            dpt__EXPORTEDON,
            dpt__IMPORTEDON
        }

        /// <summary>
        /// updateSecureDataRecordDatePropertyToNow - Use this method ONLY to update the date properties
        /// so that they do not affect the "dirty" audit trail.  You need to explicitly call the
        /// SaveDataSetToXML() method to cause the update to be committed when needed.
        /// </summary>
        /// <param name="secureDataRecordToHaveDatePropertyUpdated">object instance to be updated</param>
        /// <param name="datePropertyType">the property of the object instance to be updated</param>
        public void updateSecureDataRecordDatePropertyToNow(
            SecureDataRecord secureDataRecordToHaveDatePropertyUpdated,
            DATE_PROPERTY_TYPES datePropertyType
            )
        {
            ErrorManager.Assert(secureDataRecordToHaveDatePropertyUpdated != null);

            // The row is looked up by ID before the switch. An unknown record fails the assert
            // before any date is changed.
            DataRow updatedSecureDataRecordDataRow = getDataRowBySecureDataRecord(secureDataRecordToHaveDatePropertyUpdated);
            ErrorManager.Assert(updatedSecureDataRecordDataRow != null);

            bool isDatePropertyToNow = true;
            DateTime dtNow = DateTime.Now;
            switch (datePropertyType)
            {
                case DATE_PROPERTY_TYPES.dpt__ACCESSEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.AccessedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__ARCHIVEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.ArchivedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__CREATEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.CreatedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__DECRYPTEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.DecryptedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__DELETEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.DeletedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__MODIFIEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.ModifiedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__PRINTEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.PrintedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__DECRYPTIONATTEMPTEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.DecryptionAttemptedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__EXPORTEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.ExportedOn = dtNow;
                        break;
                    }

                case DATE_PROPERTY_TYPES.dpt__IMPORTEDON:
                    {
                        secureDataRecordToHaveDatePropertyUpdated.ImportedOn = dtNow;
                        break;
                    }

                // dpt__UNDEFINED falls through to here and trips the assert. The row write below
                // still runs for it.
                default:
                    isDatePropertyToNow = false;
                    break;
            }

            ErrorManager.Assert(isDatePropertyToNow);

            // Write the updated date property of the record back to the proper DataRow
            secureDataRecordToHaveDatePropertyUpdated.writeSecureDataRecordDatePropertyToRow(updatedSecureDataRecordDataRow, datePropertyType);

            // Set the flag to TRUE to indicate that there IS new data not saved!
            m_hasDatePropertyBeenUpdatedWithoutSave = true;
        }

        /// <summary>
        /// deleteSecureDataRecord - well..this will implement the delete...
        /// ALWAYS DO A DELETE AFTER NOT BEFORE ADDS/UPDATES!
        /// </summary>
        /// <param name="secureDataRecordToBeDeleted">reference to SecureDataRecord instance</param>
        public void deleteSecureDataRecord(SecureDataRecord secureDataRecordToBeDeleted)
        {
            ErrorManager.Assert(secureDataRecordToBeDeleted != null);

            DataRow deletedSecureDataRecordDataRow = getDataRowBySecureDataRecord(secureDataRecordToBeDeleted);
            ErrorManager.Assert(deletedSecureDataRecordDataRow != null);

            // BEGIN secure erase drill

            // Clear the decrypted stuff from external memory
            secureDataRecordToBeDeleted.clearDecryptedData();
            // Clear all the "raw" strings
            secureDataRecordToBeDeleted.clearGeneralData();
            // Clear the secure erase drilled strings from the record prepared for write to file.
            deleteChildEncryptedDataChildItemsForSecureDataRecordRow(deletedSecureDataRecordDataRow);
            // Clear out DataRow props in the DataTable
            deletedSecureDataRecordDataRow.Table.Rows.Remove(deletedSecureDataRecordDataRow);

            // END secure erase drill

            deletedSecureDataRecordDataRow.Table.AcceptChanges();

            // Write data as usual
            SaveDataSetToXML();

            // Remove the secureDataRecord from the internal list
            ErrorManager.Assert(m_secureDataRecordsList.Contains(secureDataRecordToBeDeleted));
            m_secureDataRecordsList.Remove(secureDataRecordToBeDeleted);

            // Generate the event for view update
            OnDataModelChanged(new DataModelChangedEventArgs(
                DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_DELETED,
                secureDataRecordToBeDeleted));
        }

        public static void deleteChildEncryptedDataChildItemsForSecureDataRecordRow(DataRow dataRow)
        {
            // This assumes the records table's first child relation leads to the encrypted-data
            // table. If there were a different or extra relation, the wrong rows would be removed.
            DataTable encryptedDataTable = dataRow.Table.ChildRelations[0].ChildTable;
            DataRow[] encryptedDataRows = dataRow.GetChildRows(dataRow.Table.ChildRelations[0]);

            DataRow encryptedDataRow = null;
            for (int i = 0; i < encryptedDataRows.Length; i++)
            {
                encryptedDataRow = encryptedDataRows[i];
                // Rows already marked Deleted are skipped. Rows.Remove on them would act on rows
                // that are already logically gone.
                if (encryptedDataRow.RowState != DataRowState.Deleted)
                {
                    encryptedDataTable.Rows.Remove(encryptedDataRow);
                }
            }
        }

        private DataTable getSecureDataRecordsDataTable()
        {
            return m_secureDataRecordsDataSet.Tables[TABLEINDEX__SECUREDATARECORD];
        }

        private DataTable getHeaderDataTable()
        {
            return m_secureDataRecordsDataSet.Tables[getHeaderDataTableIndex()];
        }

        private static int getHeaderDataTableIndex()
        {
            return TABLEINDEX__USERHEADERDATA;
        }

        private DataTable getSecureDataRecordsContainerDataTable()
        {
            // This is a trick to add a container table for rows to be placed in...It must be maintained
            // as well since the format of the "file" is SecureDataOrganizer_SecureDataRecords
            // containing a SecureDataRecords container element containing a set of SecureDataRecords
            // ALL current transactions take advantage of only having ONE SecureDataRecords element per file,
            // so ONLY this function and the bootstrap initializer should have knowledge of this
            // The records table needs exactly one container parent row, so one is created lazily
            // the first time it is needed. For example, a new file with "<SecureDataRecords/>" may
            // read in with zero rows here. Callers always use Rows[0].
            if (m_secureDataRecordsDataSet.Tables[TABLEINDEX__SECUREDATARECORDSIMPLICITCONTAINER].Rows.Count == 0)
            {
                m_secureDataRecordsDataSet.Tables[TABLEINDEX__SECUREDATARECORDSIMPLICITCONTAINER].Rows.Add(
                    m_secureDataRecordsDataSet.Tables[TABLEINDEX__SECUREDATARECORDSIMPLICITCONTAINER].NewRow());
            }

            return m_secureDataRecordsDataSet.Tables[TABLEINDEX__SECUREDATARECORDSIMPLICITCONTAINER];
        }

        /// <summary>
        /// The header change is marked unsaved, so even with doSaveAfterUpdate false it reaches
        /// disk at CloseInstance.
        /// </summary>
        public void updateSecureDataRecordsUserHeaderData(
            SecureDataOrganizerUser secureDataManagerUser,
            bool doSaveAfterUpdate,
            bool isExported,
            string exportedFromDataSetID
            )
        {
            updateHeaderDataInsideDataSet(secureDataManagerUser, isExported, exportedFromDataSetID);
            m_hasDatePropertyBeenUpdatedWithoutSave = true;

            if (doSaveAfterUpdate)
            {
                SaveDataSetToXML();
            }
        }

        private static bool ensureHeaderDataRowIsValid(DataRow headerDataRow)
        {
            ErrorManager.Assert(headerDataRow != null);
            DataTable headerDataTable = headerDataRow.Table;
            ErrorManager.Assert(headerDataTable != null);

            ErrorManager.Assert(HEADERDATATABLE_TABLENAME.Equals(headerDataTable.TableName));

            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__USERID));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__MASTERPASSWORDHASH));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__MASTERPASSWORDSALTBYTES));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__MASTERPASSWORDHINT));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__USERDISPLAYNAME));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__ISEXPORTEDDATASET));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__EXPORTEDON));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__EXPORTEDFROMDATASETID));
            ErrorManager.Assert(headerDataTable.Columns.Contains(HEADERDATATABLE_COLUMN__DATASETID));

            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__USERID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__MASTERPASSWORDHASH].DataType == GeneralUtilities.BYTEARRAY_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__MASTERPASSWORDSALTBYTES].DataType == GeneralUtilities.BYTEARRAY_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__MASTERPASSWORDHINT].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__USERDISPLAYNAME].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__ISEXPORTEDDATASET].DataType == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__EXPORTEDON].DataType == GeneralUtilities.DATETIME_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__EXPORTEDFROMDATASETID].DataType == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(headerDataTable.Columns[HEADERDATATABLE_COLUMN__DATASETID].DataType == GeneralUtilities.STRING_TYPE);

            return true;
        }

        private void updateHeaderDataInsideDataSet(SecureDataOrganizerUser secureDataManagerUser, bool isExported, string exportedFromDataSetID)
        {
            DataTable headerDataTable = getHeaderDataTable();
            ErrorManager.Assert(headerDataTable != null);

            DataRow headerDataRow = null;
            bool isAddNewDataRow = false;
            // A missing header row is created and added only after all its fields are set. An
            // existing row is overwritten in place.
            if (headerDataTable.Rows.Count > 0)
            {
                isAddNewDataRow = false;
                headerDataRow = headerDataTable.Rows[0];
            }
            else
            {
                isAddNewDataRow = true;
                headerDataRow = headerDataTable.NewRow();
            }

            if (!ensureHeaderDataRowIsValid(headerDataRow))
            {
                ErrorManager.Assert(false);
                return;
            }

            headerDataRow[HEADERDATATABLE_COLUMN__USERID] = secureDataManagerUser.ID;
            headerDataRow[HEADERDATATABLE_COLUMN__MASTERPASSWORDHASH] = secureDataManagerUser.MasterPasswordHashBytes;
            headerDataRow[HEADERDATATABLE_COLUMN__MASTERPASSWORDSALTBYTES] = secureDataManagerUser.MasterPasswordSaltBytes;
            headerDataRow[HEADERDATATABLE_COLUMN__MASTERPASSWORDHINT] = secureDataManagerUser.MasterPasswordHint;
            headerDataRow[HEADERDATATABLE_COLUMN__USERDISPLAYNAME] = secureDataManagerUser.DisplayName;
            headerDataRow[HEADERDATATABLE_COLUMN__ISEXPORTEDDATASET] = isExported;
            // Non-exported sets store DateTime.MinValue in place of a null. A non-exported set
            // also always gets an empty source ID.
            headerDataRow[HEADERDATATABLE_COLUMN__EXPORTEDON] = isExported ? System.DateTime.Now : DateTime.MinValue;
            headerDataRow[HEADERDATATABLE_COLUMN__EXPORTEDFROMDATASETID] = isExported ? (exportedFromDataSetID == null ? "" : exportedFromDataSetID) : "";
            headerDataRow[HEADERDATATABLE_COLUMN__DATASETID] = m_dataSetID;
            if (isAddNewDataRow)
            {
                headerDataTable.Rows.Add(headerDataRow);
            }
            // Changes are accepted at once, so header edits never show as pending, but they are
            // still written only by the next save.
            headerDataRow.AcceptChanges();
            headerDataTable.AcceptChanges();
        }

        /// <summary>
        /// Infuse refers to when a record is added to the store, but this addition does
        /// NOT constitute a modify event (such as ArchiveRecordOnDBUpgrade behavior).  It does NOT
        /// raise the dirty flag OR update the record's audit trail dates.
        /// Please keep in mind the context in which you use this method.
        /// </summary>
        /// <param name="secureDataRecordToBeInfused">The SecureDataRecord to be infused</param>
        /// <param name="doSaveAfterInfuse">Whether or not to invoke a save to disk</param>
        public void infuseExistingSecureDataRecordWithoutModifyingIt(
            SecureDataRecord secureDataRecordToBeInfused,
            bool doSaveAfterInfuse
            )
        {
            DataTable secureDataRecordsTable = getSecureDataRecordsDataTable();

            DataRow newSecureDataRecordDataRow = secureDataRecordsTable.NewRow();
            // The row is linked to the single container row before its values are written. Without
            // this link, the record would not nest under SecureDataRecords when the XML is
            // written.
            newSecureDataRecordDataRow.SetParentRow(getSecureDataRecordsContainerDataTable().Rows[0]);

            // Write ALL properties of the record back to the proper DataRow, including
            // the encrypted data items in the child table
            secureDataRecordToBeInfused.writeSecureDataRecordToDataRow(newSecureDataRecordDataRow, secureDataRecordsTable);

            // Save if requested
            if (doSaveAfterInfuse)
            {
                SaveDataSetToXML();
            }

            // Add the new guy to our internal list of managed records, no dirty flag or modified
            // property updates are occurring...
            m_secureDataRecordsList.Add(secureDataRecordToBeInfused);
        }

        public bool doesRecordWithIDExist(string secureDataRecordID)
        {
            foreach (SecureDataRecord tmpSecureDataRecord in m_secureDataRecordsList)
            {
                if (tmpSecureDataRecord.ID.Equals(secureDataRecordID))
                {
                    return true;
                }
            }

            return false; // Not there
        }

        public void importSecureDataRecord(SecureDataRecord secureDataRecordToBeImported,
            string importedFromDataSetID, bool suppressSaveDataSet, bool suppressDataModelChangedEvent)
        {
            addOrImportNewSecureDataRecordWorker(secureDataRecordToBeImported, true, importedFromDataSetID, suppressSaveDataSet, suppressDataModelChangedEvent);
        }

        private void addOrImportNewSecureDataRecordWorker(SecureDataRecord secureDataRecordToBeAdded,
            bool isImport, string importedFromDataSetID, bool suppressSaveDataSet, bool suppressDataModelChangedEvent)
        {
            DataTable secureDataRecordsTable = getSecureDataRecordsDataTable();

            DataRow newSecureDataRecordDataRow = secureDataRecordsTable.NewRow();
            // The new row is linked to the container row so that WriteXml places it inside the
            // SecureDataRecords element.
            newSecureDataRecordDataRow.SetParentRow(getSecureDataRecordsContainerDataTable().Rows[0]);

            DateTime dtNow = DateTime.Now;

            if (isImport)
            {
                // Only some fields modified when import occurs from another data set
                secureDataRecordToBeAdded.ImportedOn = dtNow;
                secureDataRecordToBeAdded.ImportedFromDataSetID = importedFromDataSetID == null ? "" : importedFromDataSetID;
            }
            else
            {
                // All fields modified when a NEW record is created
                // Add the system-derived data prior to add
                secureDataRecordToBeAdded.ID = GeneralUtilities.generateRandomGuid().ToString("D");
                secureDataRecordToBeAdded.CreatedByPlatformInfo = GeneralUtilities.getPlatformInfoString();
                secureDataRecordToBeAdded.ModifiedByPlatformInfo = GeneralUtilities.getPlatformInfoString();
                secureDataRecordToBeAdded.AccessedOn = dtNow;
                secureDataRecordToBeAdded.CreatedOn = dtNow;
                secureDataRecordToBeAdded.ModifiedOn = dtNow;

                // Update the modify audit trail properties
                secureDataRecordToBeAdded.ModifyStamp = GeneralUtilities.generateRandomGuid().ToString("D");
                secureDataRecordToBeAdded.ModifiedByDataSetID = m_dataSetID;
                secureDataRecordToBeAdded.CreatedByDataSetID = m_dataSetID;

                // not applicable since we are dealing with a new record
                secureDataRecordToBeAdded.ImportedFromDataSetID = string.Empty;
            }

            // Write ALL properties of the new record to the DataRow, including
            // encrypted data items in child table
            secureDataRecordToBeAdded.writeSecureDataRecordToDataRow(newSecureDataRecordDataRow, secureDataRecordsTable);

            // AcceptChanges commits the new row and its child rows, so no Added state is left
            // pending on the table.
            secureDataRecordsTable.AcceptChanges();

            // Save if requested
            if (!suppressSaveDataSet)
            {
                SaveDataSetToXML();
            }

            // Add the new guy to our internal list of managed records
            m_secureDataRecordsList.Add(secureDataRecordToBeAdded);

            // For imports, suppressDataModelChangedEvent will be set to TRUE.  We batch the
            // processing and then raise a "BATCH_RECORDS_ADDED" event for the Controller
            // to consume for performance instead of calling this dozens and dozens of times.
            if (!suppressDataModelChangedEvent)
            {
                // Generate the event for view update
                OnDataModelChanged(new DataModelChangedEventArgs(
                    DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__RECORD_ADDED,
                    secureDataRecordToBeAdded));
            }
        }

        public void ForceOnDataModelChangedEventForAddOrImportBatchOperation()
        {
            // Event containing signal that batch operation was added or imported
            OnDataModelChanged(new DataModelChangedEventArgs(
                DataModelChangedEventArgs.DATA_MODEL_UPDATE_TYPES.dmut__BATCH_RECORDS_ADDED,
                null));
        }

        /// <summary>
        /// addNewSecureDataRecord - WARNING: Be sure to set the secureDataRecordToBeAdded.ID
        /// to null before calling to make SURE it will do an add...
        /// </summary>
        /// <param name="secureDataRecordToBeAdded">reference to SecureDataRecord instance we are updating</param>
        public void addNewSecureDataRecord(SecureDataRecord secureDataRecordToBeAdded)
        {
            addOrImportNewSecureDataRecordWorker(secureDataRecordToBeAdded, false, null, false, false);
        }

        /// <summary>
        /// makeBackupCopy - Tell me the directory, I'll figure the rest of the details out.
        /// </summary>
        /// <param name="originalBackupLocationPathWithoutFilename">String - Just tell me the DIRECTORY
        /// (which, might actually be a file and we clip off the filename portion itself...)</param>
        public void makeBackupCopy(string originalBackupLocationPathWithoutFilename)
        {
            string originalBackupLocationPathDirectoryOnly =
                System.IO.Path.GetDirectoryName(originalBackupLocationPathWithoutFilename);
            if (originalBackupLocationPathDirectoryOnly == null)
            {
                // GetDirectoryName returns null for a root path such as "C:\". In that case the
                // input is used as the directory.
                originalBackupLocationPathDirectoryOnly = originalBackupLocationPathWithoutFilename;
            }

            // The lock is released so CopyFile can read the file. If the copy throws, the relock
            // below never runs.
            unlockSecureDataRecordsDataFile();

            // Make sure there is a valid backup location suffix on the path parameter...
            string backupLocationPath = originalBackupLocationPathDirectoryOnly;
            if (!originalBackupLocationPathDirectoryOnly.EndsWith(
                System.IO.Path.DirectorySeparatorChar.ToString()
                ))
            {
                backupLocationPath = originalBackupLocationPathDirectoryOnly + System.IO.Path.DirectorySeparatorChar;
            }

            string fileOnly = System.IO.Path.GetFileName(m_dataFileName);
            // For example, with "D:\backups\x" and the data file "records.xml", the copy goes to
            // "D:\backups\records.xml.bak", because the last path part is always clipped.
            GeneralUtilities.CopyFile(m_dataFileName, backupLocationPath + fileOnly + ".bak");

            lockSecureDataRecordsDataFile();
        }

        /// <summary>
        /// SaveDataSetToXML - do this after doing set of updates, since this is costly (at the expense
        /// of data safety).
        /// </summary>
        public void SaveDataSetToXML()
        {
            // While the do-not-save flag is true, every save request is silently dropped. That
            // includes the save in deleteSecureDataRecord. Callers must clear the flag and call
            // this method once the batch is done, or the changes exist only in memory.
            if (!m_doNotSaveFlag)
            {
                // The lock stream was opened with FileShare.None, so it must be closed before this
                // method can reopen the same file for writing. If it stayed open, the FileStream
                // below would fail with a sharing violation.
                unlockSecureDataRecordsDataFile();

                // FileMode.Create truncates the file before WriteXml runs, so an exception while
                // writing leaves a partial file on disk. The ".bak" copy made when the main
                // instance opens is the only earlier copy this class keeps.
                FileStream fs = new FileStream(m_dataFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                TextWriter tw = new StreamWriter(fs);
                m_secureDataRecordsDataSet.WriteXml(tw);
                tw.Flush();
                tw.Close();
                fs.Close();

                // This reacquires the exclusive lock once the write is done. If anything above
                // throws, this line is never reached and the file stays unlocked for the rest of
                // the session.
                lockSecureDataRecordsDataFile();

                // The unsaved flag is cleared only when a real write happened. While the
                // do-not-save flag is set, it stays raised, so CloseInstance will still save
                // later.
                m_hasDatePropertyBeenUpdatedWithoutSave = false;
            }
        }

        private void unlockSecureDataRecordsDataFile()
        {
            // This assumes a lock stream exists. Every instance built through the file-name
            // constructor ends that constructor by locking, so this holds on that path. A second
            // unlock with no relock in between closes an already-closed stream.
            m_dataFileLockFileStream.Close();
        }

        private void lockSecureDataRecordsDataFile()
        {
            // The file is opened ReadWrite with FileShare.None purely to hold it open. Any other
            // process, and any other FileStream in this process, cannot open the file until
            // unlockSecureDataRecordsDataFile runs.
            m_dataFileLockFileStream = new FileStream(m_dataFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// createBlankSecureDataRecordsFile - static
        /// </summary>
        /// <param name="fileName">String - the file you are going to create and save</param>
        /// <param name="userID">String for User ID Encrypting Data in body of the XML file</param>
        /// <param name="masterPasswordHash">String - base64 of master password hash xml element</param>
        /// <param name="masterPasswordSaltBytes">String - base64 of master password salt bytes xml element</param>
        /// <param name="masterPasswordHint">String to store so that master password can be determined...</param>
        /// <param name="userDisplayName">String - userDisplayName</param>
        public static void createBlankSecureDataRecordsFile(string fileName,
            string userID, string masterPasswordHash, string masterPasswordSaltBytes,
            string masterPasswordHint, string userDisplayName, string productCode,
            string productVersion, bool isExportedDataSet, string dataSetID,
            string exportedFromDataSetID)
        {
            ErrorManager.Assert(dataSetID != null);

            // Only the display name and hint are XML-escaped. The other values are inserted
            // exactly as given, so they must already be valid XML text.
            string content = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<SecureDataOrganizer_SecureDataRecords>\n" +
                "<HeaderData>\n" +
                "<DataSetID>" + dataSetID + "</DataSetID>\n" +
                "<ProductCode>" + productCode + "</ProductCode>\n" +
                "<ProductVersion>" + productVersion + "</ProductVersion>\n" +
                "<UserID>" + userID + "</UserID>\n" +
                "<UserDisplayName>" + System.Security.SecurityElement.Escape(userDisplayName) + "</UserDisplayName>\n" +
                "<MasterPasswordHint>" + System.Security.SecurityElement.Escape(masterPasswordHint) + "</MasterPasswordHint>\n" +
                "<MasterPasswordHash>" + masterPasswordHash + "</MasterPasswordHash>\n" +
                "<MasterPasswordSaltBytes>" + masterPasswordSaltBytes + "</MasterPasswordSaltBytes>\n" +
                "<IsExportedDataSet>" + (isExportedDataSet.ToString().ToLower()) + "</IsExportedDataSet>\n" +
                "<ExportedOn>" + (isExportedDataSet ? XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Utc) : XmlConvert.ToString(DateTime.MinValue, XmlDateTimeSerializationMode.Utc)) + "</ExportedOn>\n" +
                "<ExportedFromDataSetID>" + (exportedFromDataSetID == null ? "" : exportedFromDataSetID) + "</ExportedFromDataSetID>\n" +
                "</HeaderData>\n" +
                "<SecureDataRecords/>\n" +
                "</SecureDataOrganizer_SecureDataRecords>\n";

            // CreateNew throws IOException if the file already exists, so this method never
            // overwrites an existing data file.
            FileStream fs = new FileStream(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.None);
            TextWriter tw = new StreamWriter(fs);
            tw.WriteLine(content);
            tw.Flush();
            tw.Close();
            fs.Close();
        }

        #endregion DataInterface stuff

        #region data members

        /// <summary>
        /// m_secureDataRecordsList - storage of SecureDataRecord instances, brought in from the XML
        /// data file, and also updated here.  Each record is matched to its DataRow by its ID.
        /// We update the individual DataRow in place for deletes and updates if the SDRS object
        /// is deleted or updated.
        /// </summary>
        private List<SecureDataRecord> m_secureDataRecordsList = new List<SecureDataRecord>(50);

        private DataSet m_secureDataRecordsDataSet = null;

        // Cached string - data set UUID that is persisted to disk - generated at create.
        private string m_dataSetID;

        private string m_dataFileName = null; // Set AFTER successful read

        #endregion data members

        #endregion private DataInterface members
    }

    #endregion SecureDataRecordsDataInterface
}
