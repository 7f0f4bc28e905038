/*
 * Keeps the application's user accounts in one XML file under the per-user application data
 * folder, loading it into a schema-typed DataSet and mirroring its user rows as a list of
 * SecureDataOrganizerUser objects. initialize must run once before the rest: it loads the embedded
 * schema, creates a blank file if none exists, makes a backup, reads the file and then holds it
 * open exclusively through m_dataFileLockFileStream. Every add, update or delete edits the DataSet
 * and the list, rewrites the whole file by briefly releasing that lock, and then raises
 * EventUserDataChanged. Close releases the lock when the application ends.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace SecureDataOrganizerApp
{
    static class UserManager
    {
        /// <summary>
        /// Raised after each add, update or delete has been written to disk, so subscribers always
        /// see the saved state.
        /// </summary>
        static public event UserDataChangedHandler
            EventUserDataChanged;
        
        private const String BACKUP_COPY_EXTENSION = ".bak";
        private const String XML_USERS_DATA_FILE_NAME = "SecureDataOrganizerUsers.xml";
        private const String APPLICATION_FOLDER_NAME = "Secure Data Organizer";
        private const String USER_ID_COLUMN_NAME = "ID";
        /// <summary>
        /// Tables are reached by position, so these three indexes must match the table order that
        /// the embedded schema produces: header, container, then user rows.
        /// </summary>
        private const int TABLE_INDEX_FOR_USER_HEADER_DATA = 0;
        private const int TABLE_INDEX_FOR_CONTAINER_DATA = 1;
        private const int TABLE_INDEX_FOR_USER_DATA = 2;

        /// <summary>
        /// An open handle with FileShare.None that keeps other opens of the data file from
        /// succeeding while the application runs; null until initialize locks the file.
        /// </summary>
        static private FileStream m_dataFileLockFileStream = null;
        /// <summary>
        /// This runs in the type initializer, so the first touch of UserManager already creates the
        /// application folder if it is missing.
        /// </summary>
        static private String m_usersDataFilePath = getUserDataFilePath();
        static private bool m_isInitialized = false;
        static private SecureDataOrganizerUser m_activeSecureDataOrganizerUser = null;
        /// <summary>
        /// Empty until initializeUsersDataFileSchema loads the schema; after that,
        /// readUsersDataFile fills it from disk.
        /// </summary>
        static private DataSet m_secureDataManagerUsersDataSet = new DataSet("SecureDataOrganizer_SecureDataOrganizerUsers");
        /// <summary>
        /// In-memory view of the non-deleted user rows, rebuilt by Requery and then kept in step by
        /// the add and delete methods; 5 is only the starting capacity.
        /// </summary>
        static private List<SecureDataOrganizerUser> m_secureDataManagerUsersList = new List<SecureDataOrganizerUser>(5);

        public delegate void UserDataChangedHandler(Object o, UserDataChangedEventArgs e);

        /// <summary>
        /// Immutable payload of EventUserDataChanged, naming what kind of change happened, which
        /// user it affected, and whether the change only came from clearing a default-user flag.
        /// </summary>
        public class UserDataChangedEventArgs : System.EventArgs
        {
            private readonly UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES
                m_userDataChangedUpdateType;
            private readonly SecureDataOrganizerUser m_secureDataManagerUser;
            private readonly bool m_wasUpdateDueToDefaultChange;
            
            #region USER_DATA_CHANGED_UPDATE_TYPES enum
            /// <summary>
            /// udcut__UNDEFINED is rejected by the constructor, so any delivered event carries one
            /// of the other three values.
            /// </summary>
            public enum USER_DATA_CHANGED_UPDATE_TYPES
            {
                udcut__UNDEFINED,
                udcut__USER_ADDED,
                udcut__USER_CHANGED,
                udcut__USER_DELETED,
            }
            #endregion
            
            /// <summary>
            /// Asserts a defined change type and a non-null user, so handlers need not check for
            /// either.
            /// </summary>
            public UserDataChangedEventArgs(
                UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES userDataChangedUpdateType,
                SecureDataOrganizerUser secureDataManagerUser,
                bool wasUpdateDueToDefaultChange )
            {
                ErrorManager.Assert(
                    userDataChangedUpdateType != USER_DATA_CHANGED_UPDATE_TYPES.udcut__UNDEFINED );
                ErrorManager.Assert(
                    secureDataManagerUser != null );
                m_userDataChangedUpdateType = userDataChangedUpdateType;
                m_secureDataManagerUser = secureDataManagerUser;
                m_wasUpdateDueToDefaultChange = wasUpdateDueToDefaultChange;
            }
            
            public UserDataChangedEventArgs
                .USER_DATA_CHANGED_UPDATE_TYPES DataModelUpdateType
            {
                get
                {
                    return m_userDataChangedUpdateType;
                }
            }
            
            public SecureDataOrganizerUser SecureDataOrganizerUser
            {
                get
                {
                    return m_secureDataManagerUser;
                }
            }
            
            public bool WasUpdateDueToDefaultChange
            {
                get
                {
                    return m_wasUpdateDueToDefaultChange;
                }
            }
        }
        
        /// <summary>
        /// The static class has no instance to pass as sender, so a new placeholder object is sent
        /// and handlers must rely on the event args alone.
        /// </summary>
        static public void OnUserDataChanged(UserDataChangedEventArgs udcea)
        {
            if (EventUserDataChanged != null)
            {
                EventUserDataChanged(new Object(), udcea);
            }
        }
        
        #region Initialization Tasks

        /// <summary>
        /// The steps run in this order because each one needs the one before: the schema must exist
        /// before ReadXml, the file before the copy and the read, and the read opens the file with
        /// FileShare.None, so it must finish before the lasting lock is taken.
        /// </summary>
        static public void initialize()
        {
            ErrorManager.Assert(
                !m_isInitialized );

            // Prepare users data schema and create empty users data file for new users
            // (if none already exist).
            //
            initializeUsersDataFileSchema();
            // On first run this writes a blank file holding only header data, so the backup and
            // read below always find a file.
            createUserFileIfNonExistent();

            // Force a backup copy to exist right from the beginning.
            //
            GeneralUtilities.CopyFile( m_usersDataFilePath,
                m_usersDataFilePath + BACKUP_COPY_EXTENSION );

            // Read the user data from disk, and lock it.
            //
            readUsersDataFile();
            // From here on the file stays open exclusively until a save, a backup or Close
            // releases it.
            lockUsersDataFile();

            m_isInitialized = true;
        }
        
        /// <summary>
        /// Builds the path &lt;ApplicationData&gt;\Secure Data
        /// Organizer\SecureDataOrganizerUsers.xml and creates the folder if needed, because the
        /// FileStream opens later cannot create missing directories.
        /// </summary>
        static private String getUserDataFilePath()
        {
            // Determine path to application's user data folder.
            //
            String fileSpecialFolderPath = Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData );
            String applicationFolderPath = fileSpecialFolderPath + "\\" + APPLICATION_FOLDER_NAME;

            // Create path to app's user data folder if none currently exists.
            // User data folder must exist to allow us to create and open the file.
            //
            if( !System.IO.Directory.Exists( applicationFolderPath ) )
            {
                System.IO.Directory.CreateDirectory( applicationFolderPath );
            }
            ErrorManager.Assert(
                System.IO.Directory.Exists( applicationFolderPath ) );
            // The backup copy in initialize is this same path with ".bak" appended.
            return applicationFolderPath + "\\" + XML_USERS_DATA_FILE_NAME;
        }

        /// <summary>
        /// Reads the schema from a resource compiled into the assembly, so the file on disk only
        /// supplies data and never decides table layout.
        /// </summary>
        static private void initializeUsersDataFileSchema()
        {
            // Read the schema from the embedded resource, and load it into the dataset.
            //
            Stream schemaFileStream = GeneralUtilities.getResourceAsStream(
                "SecureDataOrganizerApp.Schema.SecureDataOrganizerUsersSchema.xsd" );
            ErrorManager.Assert( schemaFileStream != null );
            // Loading the schema first fixes the table order that TABLE_INDEX_FOR_* depends on.
            m_secureDataManagerUsersDataSet.ReadXmlSchema( schemaFileStream );
            schemaFileStream.Flush();
            schemaFileStream.Close();
        }

        static private void readUsersDataFile()
        {
            // Desired result: the dataset in memory contains the file's contents.
            //
            ErrorManager.Assert( File.Exists( m_usersDataFilePath ) );
            // Opened with FileShare.None, so this fails if the lock stream is already open;
            // initialize calls it before lockUsersDataFile for that reason.
            FileStream usersDataFileStream = new FileStream(
                m_usersDataFilePath,
                FileMode.Open,
                FileAccess.Read,
                FileShare.None );
            TextReader usersDataFileStreamReader = new StreamReader( usersDataFileStream );

            // Read the data from file into the dataset.
            //
            try
            {
                // ReadXml merges into the schema-defined tables, so a second call would add rows
                // to those already loaded rather than replace them.
                m_secureDataManagerUsersDataSet.ReadXml( usersDataFileStreamReader );
            }
            finally
            {
                // Close the file stream and reader, also when the file cannot be read.
                //
                usersDataFileStreamReader.Close();
                usersDataFileStream.Close();
            }

            // Requery the datasets we just read from disk.
            //
            Requery();
        }

        /// <summary>
        /// The lock has to be released first, because doWriteDataSet opens the same file with
        /// FileShare.None; if the write throws, the relock step does not run.
        /// </summary>
        static private void SaveDataSetToXML()
        {
            unlockUsersDataFile();
            // Every save writes the whole DataSet, not just the changed row.
            doWriteDataSet();
            lockUsersDataFile();
        }

        /// <summary>
        /// FileMode.Create truncates the existing file, so the file is briefly empty until WriteXml
        /// finishes.
        /// </summary>
        static private void doWriteDataSet()
        {
                // Clear the old data for writing.
                //
                FileStream usersDataFileStream = new FileStream(
                    m_usersDataFilePath,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.None );
                TextWriter usersDataFileStreamWriter = new StreamWriter( usersDataFileStream );

                // Write the data from memory into the file; the file is closed also when the
                // write fails.
                //
                try
                {
                    // Writes data only, without an inline schema; the schema is always taken from
                    // the embedded resource when the file is read.
                    m_secureDataManagerUsersDataSet.WriteXml( usersDataFileStreamWriter );
                    usersDataFileStreamWriter.Flush();
                }
                finally
                {
                    usersDataFileStreamWriter.Close();
                    usersDataFileStream.Close();
                }
        }

        /// <summary>
        /// Releases the exclusive handle taken in initialize.
        /// </summary>
        static public void Close()
        {
            unlockUsersDataFile();
        }

        /// <summary>
        /// Only a missing file is replaced, so existing user data is never overwritten here.
        /// </summary>
        static private void createUserFileIfNonExistent()
        {
            // Create a new data file if there is no pre-existing data file.
            // Write an empty central data file (with no records) to disk.
            //
            ErrorManager.Assert( m_usersDataFilePath != null );
            if( !File.Exists( m_usersDataFilePath ) )
            {
                createBlankSecureDataOrganizerUsersFile( m_usersDataFilePath,
                    GeneralUtilities.GetProductCode(),
                    GeneralUtilities.getPlatformInfoString() );
            }
        }

        /// <summary>
        /// Writes the smallest document the schema accepts: a HeaderData element with the two
        /// values passed in, and an empty SecureDataRecords element. The third argument goes into
        /// ProductVersion whatever its name; createUserFileIfNonExistent passes the platform info
        /// string there.
        /// </summary>
        static private void createBlankSecureDataOrganizerUsersFile( string fileName,
            string productCode,
            string productVersion )
        {
            // Make an acceptable XML file.  It must be made manually because the written XML file
            // cannot be overwritten to fix the hand-made file due to there being all-new
            // column instances that have not existed before.  Also, we do not want an empty data
            // file so it must not be written directly from an empty dataset.
            //
            string usersData = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + "\n"
                + "<SecureDataOrganizer_SecureDataOrganizerUsers>" + "\n"
                + "<HeaderData>" + "\n"
                + "<ProductCode>" + productCode + "</ProductCode>" + "\n"
                + "<ProductVersion>" + productVersion + "</ProductVersion>" + "\n"
                + "</HeaderData>" + "\n"
                + "<SecureDataRecords/>" + "\n"
                + "</SecureDataOrganizer_SecureDataOrganizerUsers>" + "\n";
            // FileMode.CreateNew throws if the file already exists, so this cannot overwrite data
            // even when called without the existence check.
            FileStream blankUsersDataFileStream = new FileStream( fileName,
                FileMode.CreateNew, FileAccess.Write, FileShare.None );
            TextWriter blankUsersDataFileStreamWriter = new StreamWriter(
                blankUsersDataFileStream );
            // WriteLine adds one more newline after the string's final "\n", which the XML reader
            // ignores.
            blankUsersDataFileStreamWriter.WriteLine( usersData );
            blankUsersDataFileStreamWriter.Flush();
            blankUsersDataFileStreamWriter.Close();
            blankUsersDataFileStream.Close();
        }

        /// <summary>
        /// Each call opens a new stream, so a lock must be released with unlockUsersDataFile before
        /// it is taken again.
        /// </summary>
        static private void lockUsersDataFile()
        {
            m_dataFileLockFileStream = new FileStream(
                m_usersDataFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None );
        }

        /// <summary>
        /// The field keeps its closed stream after this runs; the next lockUsersDataFile replaces
        /// it.
        /// </summary>
        static private void unlockUsersDataFile()
        {
            if( m_dataFileLockFileStream != null ) m_dataFileLockFileStream.Close();
        }

        /// <summary>
        /// Copies the data file into the folder of the given path as
        /// SecureDataOrganizerUsers.xml.bak. The folder comes from Path.GetDirectoryName, so
        /// "D:\Backups\x.txt" and "D:\Backups\" both give
        /// "D:\Backups\SecureDataOrganizerUsers.xml.bak", while "D:\Backups" gives
        /// "D:\SecureDataOrganizerUsers.xml.bak".
        /// </summary>
        static public void makeBackupCopy( string originalBackupLocationPathWithoutFilename )
        {
            // Get directory path and make sure it ends with a path separator.
            //
            string backupLocationPath = Path.GetDirectoryName(
                originalBackupLocationPathWithoutFilename );
            // GetDirectoryName returns null for a root such as "C:\", so the argument itself is
            // used; it already ends with a separator.
            if( backupLocationPath == null )
            {
                backupLocationPath = originalBackupLocationPathWithoutFilename;
            }
            if( !backupLocationPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
            {
                backupLocationPath += Path.DirectorySeparatorChar;
            }

            // Unlock file, copy to destination, and relock file.
            //
            unlockUsersDataFile();
            string usersDataFileName = Path.GetFileName( m_usersDataFilePath );
            // The file must be unlocked for this copy, then it is locked again; an exception here
            // leaves it unlocked.
            GeneralUtilities.CopyFile( m_usersDataFilePath,
                backupLocationPath + usersDataFileName + BACKUP_COPY_EXTENSION );
            lockUsersDataFile();
        }

        #endregion

        #region Get Data
        //
        // Get Data
        //
        
        static public List<SecureDataOrganizerUser>.Enumerator
            getAllSecureDataOrganizerUsersEnumerator()
        {
            // A List enumerator becomes invalid once the list changes, so callers must not add or
            // delete users while enumerating it.
            return m_secureDataManagerUsersList.GetEnumerator();
        }
        
        static public int GetUserCount()
        {
            return m_secureDataManagerUsersList.Count;
        }
        
        /// <summary>
        /// Gets the datatable containing the users' data.
        /// </summary>
        static private DataTable getUsersDataTable()
        {
            // Tables[2] is the user-row table when the schema's table order holds.
            return m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_USER_DATA];
        }

        /// <summary>
        /// Gets the datatable containing the users' container element.
        /// </summary>
        static private DataTable getUsersContainerDataTable()
        {
            // Create container element row if it does not yet exist.
            //
            if( m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_CONTAINER_DATA].Rows.Count == 0 )
            {
                // A blank file has no container row, so one is created here on demand;
                // addNewSecureDataOrganizerUser needs Rows[0] to exist as the parent of every new
                // user row.
                m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_CONTAINER_DATA].Rows.Add(
                    m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_CONTAINER_DATA].NewRow());
            }
            
            return m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_CONTAINER_DATA];
        }
        
        /// <summary>
        /// Gets the datatable containing the users' header data.
        /// </summary>
        static private DataTable getUsersHeaderDataTable()
        {
            return m_secureDataManagerUsersDataSet.Tables[TABLE_INDEX_FOR_USER_HEADER_DATA];
        }

        #endregion

        #region Requery
        //
        // Requery
        //

        static private void Requery()
        {
            // Project every row of the the user dataset into a list of SecureDataOrganizerUsers.
            //
            m_secureDataManagerUsersList.Clear();

            // Called after each file read; the add and delete methods edit the list directly
            // instead of calling this again.
            DataTable usersDataTable = getUsersDataTable();
            if( usersDataTable != null )
            {
                foreach( DataRow row in usersDataTable.Rows )
                {
                    // Deleted rows stay in the collection until AcceptChanges, and reading their
                    // fields would throw, so they are skipped.
                    if( row.RowState != DataRowState.Deleted )
                    {
                        m_secureDataManagerUsersList.Add(
                            SecureDataOrganizerUser.buildSecureDataOrganizerUserFromDataRow( row ) );
                    }
                }
            }
        }

        #endregion

        #region Thin Utility Methods
        //
        // Thin Utility Methods
        //

        static private DataRow getDataRowBySecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUser )
        {
            ErrorManager.Assert( secureDataManagerUser != null );
            ErrorManager.Assert( secureDataManagerUser.ID != null );

            DataTable usersDataTable = getUsersDataTable();
            // Linear scan returning the first live row whose ID column equals the user's ID, or
            // null when none matches.
            foreach( DataRow row in usersDataTable.Rows )
            {
                if( row.RowState != DataRowState.Deleted
                    && secureDataManagerUser.ID.Equals( row[USER_ID_COLUMN_NAME] ) )
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Each cleared user is saved and raises its own change event with
        /// wasUpdateDueToDefaultChange false, so n default users cause n full file writes.
        /// </summary>
        static public void setAllUsersAsNOTDefaultUsers()
        {
            foreach( SecureDataOrganizerUser secureDataManagerUser in m_secureDataManagerUsersList )
            {
                if( secureDataManagerUser.IsDefault )
                {
                    secureDataManagerUser.IsDefault = false;
                    updateSecureDataOrganizerUser( secureDataManagerUser );
                }
            }
        }
        
        /// <summary>
        /// Same as setAllUsersAsNOTDefaultUsers, but skips one user and flags each event as caused
        /// by a default change.
        /// </summary>
        static public void setAllUsersAsNOTDefaultUsersExceptOne(
            SecureDataOrganizerUser secureDataManagerUserToNotReset )
        {
            foreach( SecureDataOrganizerUser secureDataManagerUser in m_secureDataManagerUsersList )
            {
                // Reference comparison, so only that exact object is kept as default, even if
                // another object shares its ID.
                if( !Object.ReferenceEquals(
                    secureDataManagerUser, secureDataManagerUserToNotReset )
                    && secureDataManagerUser.IsDefault )
                {
                    secureDataManagerUser.IsDefault = false;
                    updateSecureDataOrganizerUser( secureDataManagerUser,
                        true ); // signal that update is because of a default user change
                }
            }
        }

        #endregion

        #region Modify Data Actions
        //
        // Modify Data Actions

        static public void addNewSecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUserToBeAdded )
        {
            // Create user ID.
            //
            string secureDataManagerUserId = GeneralUtilities.generateRandomGuid().ToString( "D" );
            // The "D" format gives 36 characters: 32 hex digits in five hyphenated groups.
            addNewSecureDataOrganizerUser( secureDataManagerUserToBeAdded, secureDataManagerUserId );
        }

        static public void addNewSecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUserToBeAdded, string newUserId )
        {
            // Events are raised by default; only the three-argument overload can suppress them.
            addNewSecureDataOrganizerUser( secureDataManagerUserToBeAdded, newUserId, false );
        }
        
        static public void addNewSecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUserToBeAdded,
            string newUserId, bool suppressUpdateEvent )
        {
            DataTable usersDataTable = getUsersDataTable();
            DataRow userRow = usersDataTable.NewRow();
            // The row is parented to the single container row so that nested XML output places it
            // inside the container element.
            userRow.SetParentRow( getUsersContainerDataTable().Rows[0] );

            // Set ID and dates to current date/time
            //
            secureDataManagerUserToBeAdded.ID = newUserId;
            // One timestamp is used for both fields, so a new user's CreatedOn and ModifiedOn are
            // equal.
            DateTime currentDateAndTime = DateTime.Now;
            secureDataManagerUserToBeAdded.CreatedOn = currentDateAndTime;
            secureDataManagerUserToBeAdded.ModifiedOn = currentDateAndTime;
            
            // Fill new record with data, save dataset to XML file, and update instance list.
            //
            secureDataManagerUserToBeAdded.writeSecureDataOrganizerUserToDataRow( userRow, usersDataTable );
            // The file is written before the list gains the user, so a failed save leaves the list
            // unchanged.
            SaveDataSetToXML();
            m_secureDataManagerUsersList.Add( secureDataManagerUserToBeAdded );

            // Deliver an update-insert event of the data model.
            //
            if( !suppressUpdateEvent )
            {
                // Skipped when suppressUpdateEvent is true, so listeners are not told about that
                // user until a later change.
                OnUserDataChanged(
                    new UserDataChangedEventArgs(
                    UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_ADDED,
                    secureDataManagerUserToBeAdded,
                    false ) );
            }
        }

        static public void updateSecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUserToBeUpdated )
        {
            // A plain update is reported as not caused by a default-flag change.
            updateSecureDataOrganizerUser( secureDataManagerUserToBeUpdated, false );
        }

        static public void updateSecureDataOrganizerUser( SecureDataOrganizerUser secureDataManagerUserToBeUpdated,
            bool wasUpdateDueToDefaultChange )
        {
            ErrorManager.Assert( secureDataManagerUserToBeUpdated != null );

            // Rows are found by ID, so the user must have been added, or loaded from file, first.
            DataRow usersDataRow = getDataRowBySecureDataOrganizerUser( secureDataManagerUserToBeUpdated );
            ErrorManager.Assert( usersDataRow != null );

            // Update record with new data, save dataset to XML file.
            //
            DateTime currentDateAndTime = DateTime.Now;
            // Only ModifiedOn is refreshed; CreatedOn keeps its value from the add.
            secureDataManagerUserToBeUpdated.ModifiedOn = currentDateAndTime;
            secureDataManagerUserToBeUpdated.writeSecureDataOrganizerUserToDataRow( usersDataRow, null );
            // The change event below fires only after the file has been written.
            SaveDataSetToXML();

            // Deliver an update-change event of the data model.
            //
            OnUserDataChanged(
                new UserDataChangedEventArgs(
                UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_CHANGED,
                secureDataManagerUserToBeUpdated,
                wasUpdateDueToDefaultChange ) );

            // Request a data UI update if active user was modified.
            //
            if( Object.ReferenceEquals(
                secureDataManagerUserToBeUpdated, UserManager.ActiveUser ) )
            {
                // Update outer caption text because user's name may have changed.
                //
                GeneralUtilities.MainForm.UpdateSecureDataRecordsListViewCaption();

                GeneralUtilities.MainForm.UpdateStatusBarLabel();
            }
        }

        static public void deleteUser( SecureDataOrganizerUser secureDataManagerUserToBeDeleted )
        {
            ErrorManager.Assert( secureDataManagerUserToBeDeleted != null );
            
            // The row must exist; it is found by ID, while the list entry is removed by the object
            // itself.
            DataRow usersDataRow = getDataRowBySecureDataOrganizerUser( secureDataManagerUserToBeDeleted );
            ErrorManager.Assert( usersDataRow != null );

            // Delete record from data, save dataset to XML file, and update instance list.
            //
            usersDataRow.Table.Rows.Remove( usersDataRow );
            // AcceptChanges commits every pending change in the users table, not only this
            // removal.
            usersDataRow.Table.AcceptChanges();
            SaveDataSetToXML();
            ErrorManager.Assert( m_secureDataManagerUsersList.Contains( secureDataManagerUserToBeDeleted ) );
            // The list is updated after the file is saved, matching the add path.
            m_secureDataManagerUsersList.Remove( secureDataManagerUserToBeDeleted );
            
            // Deliver an update-delete event of the data model.
            //
            OnUserDataChanged(
                new UserDataChangedEventArgs(
                UserDataChangedEventArgs.USER_DATA_CHANGED_UPDATE_TYPES.udcut__USER_DELETED,
                secureDataManagerUserToBeDeleted,
                false ) );
        }

        #endregion
        
        #region Getters and Setters
        
        /// <summary>
        /// Returns the first default user in list order, or null if none is marked; later defaults
        /// are ignored.
        /// </summary>
        static public SecureDataOrganizerUser getDefaultUser()
        {
            ErrorManager.Assert(m_isInitialized);
                
            // Return the first default user found regardless of any inconsistency.
            //
            foreach( SecureDataOrganizerUser secureDataManagerUser in m_secureDataManagerUsersList )
            {
                if( secureDataManagerUser.IsDefault )
                {
                    return secureDataManagerUser;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the in-memory choice of the current user; setting it saves nothing and raises no
        /// event.
        /// </summary>
        static public SecureDataOrganizerUser ActiveUser
        {
            get
            {
                return m_activeSecureDataOrganizerUser;
            }
            set
            {
                m_activeSecureDataOrganizerUser = value;
            }
        }
        
        /// <summary>
        /// Null when no user is active, so callers must check before using the bytes.
        /// </summary>
        static public Byte[] ActiveUserMasterPasswordHashBytes
        {
            get
            {
                return m_activeSecureDataOrganizerUser == null ? null :
                    m_activeSecureDataOrganizerUser.MasterPasswordHashBytes;
            }
        }

        static public Byte[] ActiveUserMasterPasswordSaltBytes
        {
            get
            {
                return m_activeSecureDataOrganizerUser == null ? null :
                    m_activeSecureDataOrganizerUser.MasterPasswordSaltBytes;
            }
        }

        //
        // Overloaded Getters and Setters
        //
        
        static public String ActiveUserMasterPasswordHashBase64
        {
            get
            {
                // Encodes the same bytes as ActiveUserMasterPasswordHashBytes; null when no user
                // is active.
                return m_activeSecureDataOrganizerUser == null ? null : 
                    Base64Manager.base64Encode( m_activeSecureDataOrganizerUser.MasterPasswordHashBytes );
            }
        }

        static public String ActiveUserMasterPasswordHint
        {
            get
            {
                return m_activeSecureDataOrganizerUser == null ? null :
                    m_activeSecureDataOrganizerUser.MasterPasswordHint;
            }
            set
            {
                // Unlike the getter, setting requires an active user.
                ErrorManager.Assert( m_activeSecureDataOrganizerUser != null );

                // Update user header data.
                //
                m_activeSecureDataOrganizerUser.MasterPasswordHint = value;
                // The hint is saved to the users file and a change event is raised before the
                // records header is updated.
                updateSecureDataOrganizerUser( m_activeSecureDataOrganizerUser );

                // Now update header data of secure data records.
                //
                ErrorManager.Assert( SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface() != null );
                // The same user's header data is also pushed to the secure data records, so the
                // hint is stored in both places.
                SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().
                    updateSecureDataRecordsUserHeaderData( m_activeSecureDataOrganizerUser, true, false, null );
            }
        }

        #endregion
    }
}
