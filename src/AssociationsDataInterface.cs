#region +Namespace Inclusions
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
#endregion


namespace SecureDataOrganizerApp
{
   /// <summary>
   /// Single shared gateway to the associations XML file. Between saves it keeps the file open with
   /// no sharing, so no other process can change it while the application runs. It also owns the
   /// two window pollers and turns their events into popup actions.
   /// </summary>
   internal class AssociationsDataInterface : IDisposable
   {
      //=========================================================================================
      // STATIC MEMBERS 
      //=========================================================================================
      #region Static Members
    
      private static bool m_isInitialized = false;
      /// <summary>
      /// The pollers are static and created with the type, so they exist before any instance. Close
      /// stops them, but Close never recreates them.
      /// </summary>
      private static readonly BrowserWindowPoller m_browserWindowPoller = new BrowserWindowPoller();
      /// <summary>
      /// The subscribed handler is kept so EnablePopups can tell whether it has already subscribed,
      /// and DisablePopups can remove that same delegate.
      /// </summary>
      private static BrowserWindowPoller.NewBrowserWindowEventHandler m_newBrowserWindowHandler = null;

      private static readonly PasswordWindowPoller m_passwordWindowPoller = new PasswordWindowPoller();
      private static PasswordWindowPoller.NewPasswordWindowHandler m_newPasswordWindowHandler = null;

      /// <summary>
      /// The single instance. It is built on the first call that passes arguments and cleared again
      /// by Close.
      /// </summary>
      private static AssociationsDataInterface m_internalAssociationsDataInterface = null;

      /// <summary>
      /// Gets the association data interface, creating it on the first call.
      /// </summary>
      /// <param name="associationsXMLFile">Associations XML file path</param>
      /// <param name="mainForm">The main form.</param>
      /// <param name="targetMainFormUpdateDelegate">The delegate invoked on the main form for new window events.</param>
      /// <returns></returns>
      public static AssociationsDataInterface GetAssociationsDataInterface(String associationsXMLFile,
                                                                  frmMain mainForm,
                                                                  Delegate targetMainFormUpdateDelegate)
      {
         // Only the first call after start-up or after Close may pass arguments, and then all
         // three must be non-null.
         if (m_internalAssociationsDataInterface == null)
         {
            ErrorManager.Assert(associationsXMLFile != null);
            ErrorManager.Assert(mainForm != null);
            ErrorManager.Assert(targetMainFormUpdateDelegate != null);

            m_internalAssociationsDataInterface = new AssociationsDataInterface(associationsXMLFile,
                                                                           mainForm,
                                                                           targetMainFormUpdateDelegate);
         }
         else
         {
            // Every later call must pass null for the file and the form. The delegate is not
            // checked here, so a non-null delegate on a later call is ignored without notice.
            ErrorManager.Assert(associationsXMLFile == null);
            ErrorManager.Assert(mainForm == null);
         }

         return m_internalAssociationsDataInterface;
      }

      
      /// <summary>
      /// Gets the association data interface.
      /// </summary>
      /// <returns></returns>
      public static AssociationsDataInterface GetAssociationsDataInterface()
      {
         // This overload only works once the instance exists; before that it fails the null
         // assertions above.
         return GetAssociationsDataInterface(null, null, null);
      }



      #endregion // End of Static Members

      //=========================================================================================
      // CONSTANTS 
      //=========================================================================================
      #region Constants

      #endregion

      //=========================================================================================
      // MEMBER VARIABLES 
      //=========================================================================================
      #region Member Variables
      /// <summary>
      /// Stream which holds the lock on the associations data file
      /// </summary>
      
      private FileStream m_dataFileLockFileStream;

      /// <summary>
      /// Reference to the Associations XML data file which this class operates upon.
      /// </summary>
      private String m_associationsDataFilePath;

      /// <summary>
      /// Secure Data Organizer Dataset that we store in and work with
      /// </summary>
      private DataSet m_secureDataManagerAssociationsDataSet 
         = new DataSet("SecureDataOrganizer_SecureDataOrganizerAssociations");

      /// <summary>
      /// In-memory mirror of the website and password rows. Matching works from this list, not from
      /// the DataSet, so every add, update and delete must change both.
      /// </summary>
      private List<ActionCriterion> m_actionCriterionList = new List<ActionCriterion>();
      
      private frmMain m_mainForm = null;

      private Delegate m_targetMainFormUpdateDelegate = null;


      #endregion

      //=========================================================================================
      // CONSTRUCTORS 
      //=========================================================================================
      #region Constructors

      private AssociationsDataInterface()
      {

      }

      /// <summary>
      /// Constructor function
      /// </summary>
      /// <param name="associationsXMLFile">Associations XML file path</param>
      private AssociationsDataInterface(String associationsXMLFile,
                                        frmMain mainForm,
                                        Delegate targetMainFormUpdateDelegate)
      {
         // The file must already exist. New users get one from
         // CreateBlankSecureDataOrganizerAssociationsFile first.
         ErrorManager.Assert(File.Exists(associationsXMLFile) == true);
         m_associationsDataFilePath         = associationsXMLFile;
         m_mainForm                         = mainForm;
         m_targetMainFormUpdateDelegate     = targetMainFormUpdateDelegate;

         // The schema must be loaded before the data. The read uses IgnoreSchema, so the tables
         // come only from the embedded XSD, and elements it does not define are dropped.
         initializeAssociationsDataFileSchema();

         // The backup is taken before this session can rewrite the file.
         GeneralUtilities.CopyFile(m_associationsDataFilePath, m_associationsDataFilePath + ".bak");

         // The read must come before the lock. Both open the file with FileShare.None, so reading
         // while the lock stream is open would fail.
         readAssociationsDataFile();
         lockAssociationsDataFile();

         // The pollers start suppressed, so windows that are already open or appear during
         // start-up raise no popups until EnablePopups is called.
         m_browserWindowPoller.SuppressEvents = true;
         m_passwordWindowPoller.SuppressEvents = true;

         StartThreads();

         // EnablePopups, DisablePopups and Close all rely on this flag.
         m_isInitialized = true;
      } 
      
      /// <summary>
      /// Starts the browser and password threads.
      /// </summary>
      private void StartThreads()
      {
         // Start is only called here. Because the pollers are static, a second instance after
         // Close would start them again.
         m_browserWindowPoller.Start();
         m_passwordWindowPoller.Start();
      } 

      /// <summary>
      /// Enables the popups.
      /// </summary>
      public void EnablePopups()
      {
         // Popups can only be enabled once the singleton is constructed.
         ErrorManager.Assert(m_isInitialized == true);
         // The null check keeps repeated calls from subscribing the same handler twice, which
         // would make every window produce duplicate popups.
         if (m_newBrowserWindowHandler == null)
         {
            m_newBrowserWindowHandler = new BrowserWindowPoller.NewBrowserWindowEventHandler(browserPollerThreadHandleNewBrowserWindowEvent);
            m_browserWindowPoller.EventNewBrowserWindow += m_newBrowserWindowHandler;
         }

         if (m_newPasswordWindowHandler == null)
         {
            m_newPasswordWindowHandler = new PasswordWindowPoller.NewPasswordWindowHandler(passwordPollerThreadHandleNewPasswordWindowEvent);
            m_passwordWindowPoller.EventNewPasswordWindow += m_newPasswordWindowHandler;
         }


         // Events are unsuppressed only after the handlers are attached, so no event is raised
         // with nobody listening.
         m_browserWindowPoller.SuppressEvents = false;
         m_passwordWindowPoller.SuppressEvents = false;
      }

      /// <summary>
      /// Disables the popups.
      /// </summary>
      public void DisablePopups()
      {
         ErrorManager.Assert(m_isInitialized == true);
         // Events are suppressed before unsubscribing, so nothing new is raised while the handlers
         // are being removed.
         m_browserWindowPoller.SuppressEvents = true;
         m_passwordWindowPoller.SuppressEvents = true;


         if (m_newBrowserWindowHandler != null)
         {
            m_browserWindowPoller.EventNewBrowserWindow -= m_newBrowserWindowHandler;
            // Clearing the handler lets a later EnablePopups subscribe again.
            m_newBrowserWindowHandler = null;
         }

         if (m_newPasswordWindowHandler != null)
         {
            m_passwordWindowPoller.EventNewPasswordWindow -= m_newPasswordWindowHandler;
            m_newPasswordWindowHandler = null;
         }
      }


      /// <summary>
      /// Tears down the singleton. It does nothing if the singleton was never built or is already
      /// closed, so calling it twice is harmless.
      /// </summary>
      public static void Close()
      {
         if (m_isInitialized == true)
         {
            ErrorManager.Assert(m_internalAssociationsDataInterface != null);
            // This must run before the flag is reset at the end, because DisablePopups asserts
            // that the singleton is initialized.
            m_internalAssociationsDataInterface.DisablePopups();
            m_browserWindowPoller.Stop();
            m_passwordWindowPoller.Stop();
            
            // This releases the file lock. After Close, another process can open the file.
            m_internalAssociationsDataInterface.unlockAssociationsDataFile();
            m_internalAssociationsDataInterface.m_dataFileLockFileStream = null;
            m_internalAssociationsDataInterface.m_associationsDataFilePath = null;
            m_internalAssociationsDataInterface.m_actionCriterionList.Clear();
            // The list is replaced with a new one, so any caller still holding the result of
            // GetAllActionCriterion keeps the old, emptied list.
            m_internalAssociationsDataInterface.m_actionCriterionList = new List<ActionCriterion>(50);
            m_internalAssociationsDataInterface.m_secureDataManagerAssociationsDataSet.Clear();
            m_internalAssociationsDataInterface.m_secureDataManagerAssociationsDataSet = null;
            // After this, the next GetAssociationsDataInterface call must pass arguments again.
            m_internalAssociationsDataInterface = null;

            m_isInitialized = false;
         }
      }

      #endregion

      //=========================================================================================
      // METHODS 
      //=========================================================================================
      #region Methods

      #region Private Methods

      /// <summary>
      /// Initializes the associations data file schema.
      /// </summary>
      private void initializeAssociationsDataFileSchema()
      {
         // Define and open SecureDataOrganizer Data file XSD stream
         Stream secureDataOrganizerSchemaStream 
            = GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataOrganizerAssociationsSchema.xsd");
         // The XSD is an embedded resource. A wrong resource name gives null here, not an
         // exception.
         ErrorManager.Assert(secureDataOrganizerSchemaStream != null);

         // Read in Schema using Dataset's internal routines
         m_secureDataManagerAssociationsDataSet.ReadXmlSchema(secureDataOrganizerSchemaStream);

         // Ensure Schema usage is masked by flushing and closing stream
         secureDataOrganizerSchemaStream.Flush();
         secureDataOrganizerSchemaStream.Close();
      } //  End of initializeAssociationsDataFileSchema
        

      /// <summary>
      /// Performs a read-back of the data file containing the Database of entries maintained by
      /// the application into the Dataset
      /// </summary>
      private void readAssociationsDataFile()
      {
         // File must exist
         ErrorManager.Assert(File.Exists(m_associationsDataFilePath) == true);

         // Define and open associations Data file stream
         FileStream secureDataOrganizerDataStream
             = new FileStream(m_associationsDataFilePath, FileMode.Open, FileAccess.Read, FileShare.None);

         // Read current contents using DataSet 's built-in routines
         TextReader secureDataOrganizerDataTextReader = new StreamReader(secureDataOrganizerDataStream);
         // IgnoreSchema keeps the XSD loaded above as the only definition of the tables. Any
         // inline schema in the file is ignored.
         try
         {
            m_secureDataManagerAssociationsDataSet.ReadXml(secureDataOrganizerDataTextReader, XmlReadMode.IgnoreSchema);
         }
         finally
         {
            // Close Datastream (ensure Schema Masking by flushing before close), also when the
            // file cannot be read
            secureDataOrganizerDataTextReader.Close();
            secureDataOrganizerDataStream.Close();
         }

         // Requery appends to m_actionCriterionList and never clears it, so it is only meant to
         // run once, on a fresh list.
         Requery(); // create the current list of ActionCriterion from the data
      } //  End of readAssociationsDataFile

        
      /// <summary>
      /// Performs unlock/ Write-out/ Lock of the associations Data file based on Dataset's Internal memory Dataset
      /// </summary>
      private void saveAssociationsDataFile()
      {
         // Unlock File for writing
         unlockAssociationsDataFile();

         // Write Dataset contents to stored file 
         doWriteDataSet();

         // Lock File after writing
         lockAssociationsDataFile();
      } // End of saveAssociationsDataFile
        

      /// <summary>
      /// Writes the associations dataset.
      /// </summary>
      private void doWriteDataSet()
      {
         // Open associations data file stream
         FileStream secureDataOrganizerDataStream
             = new FileStream(m_associationsDataFilePath, FileMode.Create, FileAccess.Write, FileShare.None);


         // Write out contents using DataSet's built in routines
         TextWriter secureDataOrganizerDataTextWriter = new StreamWriter(secureDataOrganizerDataStream);
         // IgnoreSchema writes only the data. The schema stays in the embedded XSD and is not
         // stored in the file.
         m_secureDataManagerAssociationsDataSet.WriteXml(secureDataOrganizerDataTextWriter, XmlWriteMode.IgnoreSchema);

         // Ensure Schema Masking by Flushing and closing streams
         secureDataOrganizerDataTextWriter.Flush();
         secureDataOrganizerDataTextWriter.Close();
         secureDataOrganizerDataStream.Close();
      } // End of doWriteDataSet


      /// <summary>
      /// Creates the new data file.
      /// </summary>
      /// <param name="fileName">Path of the associations file to create</param>
      public static void CreateBlankSecureDataOrganizerAssociationsFile(String fileName, String userID, String productCode,
                                                          String productVersion)
      {
         // The element names must match the embedded XSD. The table indexes used below follow the
         // order these elements produce: header data 0, website associations 1, their rows 2,
         // password window associations 3, their rows 4. The values are concatenated without XML
         // escaping, so the file only loads if they contain no markup characters.
         String fileText
             = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n"
             + "<SecureDataOrganizer_SecureDataOrganizerAssociations>\n"
             + "<HeaderData>\n"
             + "<ProductCode>" + productCode + "</ProductCode>\n"
             + "<ProductVersion>" + productVersion + "</ProductVersion>\n"
             + "<UserID>" + userID + "</UserID>\n"
             + "</HeaderData>\n"
             + "<WebsiteAssociations/>\n"
             + "<PasswordWindowAssociations/>\n"
             + "</SecureDataOrganizer_SecureDataOrganizerAssociations>\n";

         // CreateNew throws if the file already exists, so an existing associations file is never
         // overwritten here.
         FileStream associationFileStream =
             new FileStream(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.None);

         TextWriter associationFileTextWriter = new StreamWriter(associationFileStream);

         associationFileTextWriter.WriteLine(fileText);
         associationFileTextWriter.Flush();
         associationFileTextWriter.Close();

         associationFileStream.Close();
      } // End of CreateBlankSecureDataOrganizerAssociationsFile


      /// <summary>
      /// Locks the associations data file.
      /// </summary>
      private void lockAssociationsDataFile()
      {
         // The lock is simply an open ReadWrite stream with FileShare.None, held until
         // unlockAssociationsDataFile. Other opens of the file fail while it is held, including
         // this class's own reads and writes.
         m_dataFileLockFileStream
             = new FileStream(m_associationsDataFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
      } // End of lockAssociationsDataFile        
           

      /// <summary>
      /// Unlocks the associations data file.
      /// </summary>
      private void unlockAssociationsDataFile()
      {
         // This closes the stream but leaves the field set, so calling it twice just closes an
         // already closed stream.
         m_dataFileLockFileStream.Close();
      } // End of unlockAssociationsDataFile


      /// <summary>
      /// The last path segment of the argument is dropped, and the backup goes into the remaining
      /// directory. For example, "C:\Backups\x" gives "C:\Backups\", and a data file "assoc.xml" is
      /// copied to "C:\Backups\assoc.xml.bak". A root such as "C:\" has no parent and is used as
      /// given.
      /// </summary>
      public void makeBackupCopy(String originalBackupLocationPathWithoutFilename)
      {
         String backupLocation = Path.GetDirectoryName(originalBackupLocationPathWithoutFilename);
         if (backupLocation == null)
         {
            backupLocation = originalBackupLocationPathWithoutFilename;
         }

         // The lock is released so CopyFile can read the file, then taken back afterwards.
         unlockAssociationsDataFile();

         // A trailing separator is added so the file name can be appended directly.
         if (!backupLocation.EndsWith("" + Path.DirectorySeparatorChar))
         {
            backupLocation += (Path.DirectorySeparatorChar);
         }

         String fileName = Path.GetFileName(m_associationsDataFilePath);
         GeneralUtilities.CopyFile(m_associationsDataFilePath, backupLocation + fileName + ".bak");

         lockAssociationsDataFile();
      } // End of makeBackupCopy

      #endregion // End of Private Methods

      //==========================================================================================
      // PUBLIC METHODS 
      //==========================================================================================
      #region Public Methods


      
      
      /// <summary>
      /// Returns a data row which refers to the parent row for the website action criterion rows.
      /// This will create a new parent row if one was not set up at the time the file was
      /// initialized.
      /// </summary>
      /// <returns></returns>
      private DataRow getWebsiteActionCriteriaParentDataRow()
      {
         // Website rows are nested under a single parent row. Without it, SetParentRow in
         // AddActionCriterion would have nothing to point to.
         if (m_secureDataManagerAssociationsDataSet.Tables[1].Rows.Count == 0)
         { // the root row does not exist - create it since the file is clearly corrupt.
            DataRow newRow = m_secureDataManagerAssociationsDataSet.Tables[1].NewRow();
            m_secureDataManagerAssociationsDataSet.Tables[1].Rows.Add(newRow);

            // AcceptChanges keeps the new parent row from staying in the Added state.
            m_secureDataManagerAssociationsDataSet.Tables[1].AcceptChanges();
         }

         // Only the first parent row is ever used. Child rows under any other parent row are still
         // read by Requery, but new rows always go under row 0.
         return m_secureDataManagerAssociationsDataSet.Tables[1].Rows[0]; // return the root level tag.
      } // End of getWebsiteActionCriteriaParentDataRow



      /// <summary>
      /// Returns a data row which refers to the parent row for the dialog action criterion rows.
      /// This will create a new parent row if one was not set up at the time the file was
      /// initialized.
      /// </summary>
      /// <returns></returns>
      private DataRow getDialogActionCriteriaParentDataRow()
      {
         // Same rule as for websites, but for the password window table at index 3.
         if (m_secureDataManagerAssociationsDataSet.Tables[3].Rows.Count == 0)
         { // the root row does not exist - create it since the file is clearly corrupt.
            DataRow newRow = m_secureDataManagerAssociationsDataSet.Tables[3].NewRow();
            m_secureDataManagerAssociationsDataSet.Tables[3].Rows.Add(newRow);

            m_secureDataManagerAssociationsDataSet.Tables[3].AcceptChanges();
         }

         return m_secureDataManagerAssociationsDataSet.Tables[3].Rows[0]; // return the root level tag.
      } // End of getDialogActionCriteriaParentDataRow


      /// <summary>
      /// Returns the data table which stores the ActionCriterion for the secure data organizer
      /// for all website related criterion .
      /// </summary>
      /// <returns></returns>
      private DataTable getWebsiteActionCriterionDataTable()
      {
         // Index 2 depends on the order of tables in the embedded XSD. Reordering the schema
         // changes what every one of these getters returns.
         return m_secureDataManagerAssociationsDataSet.Tables[2];
      } // End of getWebsiteActionCriterionDataTable


      /// <summary>
      /// Gets the dialog action criterion data table.
      /// </summary>
      /// <returns>the data table containing the dialog action criterion data</returns>
      private DataTable getDialogActionCriterionDataTable()
      {
         return m_secureDataManagerAssociationsDataSet.Tables[4];
      } // End of getDialogActionCriterionDataTable
           

      /// <summary>
      /// Returns the data table which holds the header information for the data file.
      /// </summary>
      /// <returns></returns>
      private DataTable getAssociationsHeaderDataTable()
      {
         return m_secureDataManagerAssociationsDataSet.Tables[0];
      } // End of getAssociationsHeaderDataTable
        

      /// <summary>
      /// Requeries this instance to reload all of the ActionCriterion objects.
      /// </summary>
      private void Requery()
      {
         // Both row tables are walked in turn, so website criteria come before password criteria
         // in the list. Matching reports actions in this order.
         DataTable websiteActionCriterionDataTable = getWebsiteActionCriterionDataTable();
         ErrorManager.Assert(websiteActionCriterionDataTable != null);

         foreach (DataRow dataRow in websiteActionCriterionDataTable.Rows )
         {
            // Deleted rows can still be listed until AcceptChanges runs, and reading their values
            // would throw.
            if (dataRow.RowState != DataRowState.Deleted)
            {
               WebsiteActionCriterion websiteActionCriterion =
                   WebsiteActionCriterion.buildWebsiteActionCriterionFromDataRow(dataRow);

               m_actionCriterionList.Add(websiteActionCriterion);
            }
         }

         {
            DataTable dialogResponseDataTable = getDialogActionCriterionDataTable();
            ErrorManager.Assert(dialogResponseDataTable != null);

            foreach (DataRow dataRow in dialogResponseDataTable.Rows)
            {
               if (dataRow.RowState != DataRowState.Deleted)
               {
                  DialogActionCriterion dialogActionCriterion
                      = DialogActionCriterion.BuildDialogActionCriterionFromDataRow(dataRow);

                  m_actionCriterionList.Add(dialogActionCriterion);
               }
            }
         }
      }
      

      /// <summary>
      /// Adds the action criterion.
      /// </summary>
      /// <param name="actionCriterionToAdd">The action criterion to add.</param>
      public void AddActionCriterion(ActionCriterion actionCriterionToAdd)
      {
         DataTable dataTable = null;
         DataRow parentDataRow = null;

         // Only these two subtypes are handled. Any other ActionCriterion leaves dataTable null,
         // and NewRow then throws.
         if (actionCriterionToAdd is WebsiteActionCriterion)
         {
            dataTable = getWebsiteActionCriterionDataTable();
            parentDataRow = getWebsiteActionCriteriaParentDataRow();
         }
         else if (actionCriterionToAdd is DialogActionCriterion)
         {
            dataTable = getDialogActionCriterionDataTable();
            parentDataRow = getDialogActionCriteriaParentDataRow();
         }
         

         DataRow newAssociationSettingsDataRow = dataTable.NewRow();
         // The row is linked to its parent before it is added, so it is written nested under the
         // matching association element.
         newAssociationSettingsDataRow.SetParentRow(parentDataRow);

         // A fresh GUID string, such as "3f2504e0-4f89-11d3-9a0c-0305e82c3301" in the "D" format,
         // becomes the key that getDataRowByActionCriterion searches for later. It is set before
         // populate so the row carries it.
         String id = GeneralUtilities.generateRandomGuid().ToString("D");
         actionCriterionToAdd.ID = id;


         if (actionCriterionToAdd is WebsiteActionCriterion)
         {
            ((WebsiteActionCriterion)actionCriterionToAdd).populateDataRow(newAssociationSettingsDataRow);
         }
         else if (actionCriterionToAdd is DialogActionCriterion)
         {
            ((DialogActionCriterion)actionCriterionToAdd).PopulateDataRow(newAssociationSettingsDataRow);
         }

         // The row is committed to the table and the file before the in-memory list changes. If
         // saving throws, the list never shows an entry that was not stored.
         dataTable.Rows.Add(newAssociationSettingsDataRow);
         dataTable.AcceptChanges();
         saveAssociationsDataFile();

         m_actionCriterionList.Add(actionCriterionToAdd);
      } // End of AddActionCriterion



      /// <summary>
      /// Deletes the action criterion.
      /// </summary>
      /// <param name="actionCriterionToDelete">The action criterion to delete.</param>
      public void DeleteActionCriterion(ActionCriterion actionCriterionToDelete)
      {
         ErrorManager.Assert(actionCriterionToDelete != null);

         DataRow dataRowToDelete = getDataRowByActionCriterion(actionCriterionToDelete);
         ErrorManager.Assert(dataRowToDelete != null);

         // Delete followed by AcceptChanges removes the row from the table completely, so the
         // saved file no longer contains it.
         dataRowToDelete.Delete();
         if (actionCriterionToDelete is WebsiteActionCriterion)
         {
            getWebsiteActionCriterionDataTable().AcceptChanges();    
         }
         else if (actionCriterionToDelete is DialogActionCriterion)
         {
            getDialogActionCriterionDataTable().AcceptChanges();
         }
         
         saveAssociationsDataFile();

         // The same object reference must be in the list, because Remove compares by reference
         // unless ActionCriterion overrides Equals.
         ErrorManager.Assert(m_actionCriterionList.Contains(actionCriterionToDelete));
         m_actionCriterionList.Remove(actionCriterionToDelete);
      } // End of DeleteActionCriterion



      /// <summary>
      /// Updates the action criterion.
      /// </summary>
      /// <param name="actionCriterionToUpdate">The action criterion to update.</param>
      public void UpdateActionCriterion(ActionCriterion actionCriterionToUpdate)
      {
         // The criterion must keep the ID it was given when added. Otherwise no row is found and
         // the assertion fails.
         DataRow dataRowToUpdate = getDataRowByActionCriterion(actionCriterionToUpdate);
         ErrorManager.Assert(dataRowToUpdate != null);

         if (actionCriterionToUpdate is WebsiteActionCriterion)
         {
            ((WebsiteActionCriterion)actionCriterionToUpdate).populateDataRow(dataRowToUpdate);
            getWebsiteActionCriterionDataTable().AcceptChanges();
         }
         else if (actionCriterionToUpdate is DialogActionCriterion)
         {
            ((DialogActionCriterion) actionCriterionToUpdate).PopulateDataRow(dataRowToUpdate);
            getDialogActionCriterionDataTable().AcceptChanges();
         }

         // Only the data file is saved. The list already holds the same object, so its changes
         // show without any list update.
         saveAssociationsDataFile();
      } // End of UpdateActionCriterion


      /// <summary>
      /// Gets all action criterion.
      /// </summary>
      /// <returns></returns>
      public List<ActionCriterion> GetAllActionCriterion()
      {
         // The live list is returned, not a copy. Callers that change it bypass the file, and
         // calls that add or delete while a caller is iterating will break that caller's loop.
         return m_actionCriterionList;
      } // End of GetAllActionCriterion


      private DataRow getDataRowByActionCriterion(ActionCriterion actionCriterion)
      {
         ErrorManager.Assert(actionCriterion != null);
         ErrorManager.Assert(actionCriterion.ID != null);

         DataTable dataTable = null;
         if (actionCriterion is WebsiteActionCriterion)
         {
            dataTable = getWebsiteActionCriterionDataTable();   
         }
         else if (actionCriterion is DialogActionCriterion)
         {
            dataTable = getDialogActionCriterionDataTable();
         }

         foreach (DataRow dataRow in dataTable.Rows )
         {
            if (dataRow.RowState != DataRowState.Deleted)
            {
               // The string ID is compared to the boxed column value. This only matches while the
               // ID column holds strings.
               if (actionCriterion.ID.Equals(dataRow["ID"]))
               {
                  return dataRow;   
               }
            }
         }

         return null; // if we have gotten here then we did not find the record with the ID
      } // End of getDataRowByActionCriterion


      /// <summary>
      /// This method will perform the criterion lookup for the Action Criterion List maintained by the
      /// Associations Data Interface. 
      /// As Data Record events are generated, This method will asynchronously determine if a defined
      /// behavior exists to perform upon the detection of the new event. 
      /// 
      /// The method attempts to find the most optimal Action which can be performed on the
      /// Browser/ Password causing the event. 
      /// </summary>
      /// <param name="newBrowserWindowInfoOrPasswordWindowInfo"></param>
      /// <param name="correspondingSecureDataRecordsForActions"></param>
      /// <returns></returns>
      private static List<ActionCriterion.POPUP_ACTIONS>
         determinePopupActionByNewBrowserWindowOrNewPasswordWindow(Object newBrowserWindowInfoOrPasswordWindowInfo,
                                                                   out List<SecureDataRecord> correspondingSecureDataRecordsForActions,
                                                                   out List<ActionCriterion>  correspondingActionCriterionList)
      {
         // Runs on the UI thread, through GuiThreadHandleNewBrowserOrPasswordEvent. It only reads
         // the criterion list, which is only changed on that thread.
         ErrorManager.Assert(newBrowserWindowInfoOrPasswordWindowInfo is BrowserWindowInfo
                             || newBrowserWindowInfoOrPasswordWindowInfo is PasswordWindowInfo);

         List<ActionCriterion> actionCriterionList = AssociationsDataInterface.GetAssociationsDataInterface().GetAllActionCriterion();
         // The three lists are filled in step, so index i of each refers to the same match. The
         // caller asserts that their counts are equal.
         List<ActionCriterion.POPUP_ACTIONS> popupActionListForAllRecords = new List<ActionCriterion.POPUP_ACTIONS>();
         correspondingSecureDataRecordsForActions = new List<SecureDataRecord>();
         correspondingActionCriterionList = new List<ActionCriterion>();

         ActionCriterion.POPUP_ACTIONS popupAction = ActionCriterion.POPUP_ACTIONS.pa__UNDEFINED;
         foreach (ActionCriterion actionCriterion in actionCriterionList)
         {
            // A criterion of the other kind keeps pa__UNDEFINED, as does one that does not match.
            popupAction = ActionCriterion.POPUP_ACTIONS.pa__UNDEFINED; // initialize

            if (actionCriterion is WebsiteActionCriterion
                && newBrowserWindowInfoOrPasswordWindowInfo is BrowserWindowInfo)
            {
               popupAction = ((WebsiteActionCriterion)actionCriterion).getActionByBrowserWindowInfo(
                                                                   (BrowserWindowInfo)newBrowserWindowInfoOrPasswordWindowInfo);
            }
            else if (actionCriterion is DialogActionCriterion
                     && newBrowserWindowInfoOrPasswordWindowInfo is PasswordWindowInfo)
            {
               popupAction = ((DialogActionCriterion) actionCriterion).GetActionByPasswordWindowInfo(
                                                                   (PasswordWindowInfo) newBrowserWindowInfoOrPasswordWindowInfo);
            }

            
            // DO_NOTHING and a criterion that did not match (pa__UNDEFINED) are filtered out.
            // Every other value leads to a record lookup.
            if (popupAction != ActionCriterion.POPUP_ACTIONS.PA__DO_NOTHING && popupAction != ActionCriterion.POPUP_ACTIONS.pa__UNDEFINED)
            {
               SecureDataRecord secureDataRecord =
                   SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface().getSecureDataRecordById(actionCriterion.SecureDataRecordID);

               // A criterion that points at a record which no longer exists is skipped, so it
               // produces no action.
               if (secureDataRecord != null)
               {
                  popupActionListForAllRecords.Add(popupAction);
                  correspondingSecureDataRecordsForActions.Add(secureDataRecord);
                  correspondingActionCriterionList.Add(actionCriterion);
               }
               else
               {
                  ErrorManager.Assert(false);
               }
            } // end if
         }

         return popupActionListForAllRecords;
      } // End of determinePopupActionByNewBrowserWindowOrNewPasswordWindow


      /// <summary>
      /// Handles a new browser window or new password window event on the UI thread by performing
      /// every action that the associations define for the new window.
      /// </summary>
      /// <param name="ea">A <see cref="NewBrowserWindowEventArgs"/> or <see cref="NewPasswordWindowEventArgs"/> instance.</param>
      public static void GuiThreadHandleNewBrowserOrPasswordEvent(EventArgs ea)
      {
         ErrorManager.Assert(ea is NewBrowserWindowEventArgs || ea is NewPasswordWindowEventArgs);

         // An event queued before Close and run after it finds no associations and does nothing.
         if (m_internalAssociationsDataInterface == null)
         {
            return;
         }

         bool isBrowserWindowEvent = ea is NewBrowserWindowEventArgs;
         if (isBrowserWindowEvent)
         {
            ErrorManager.Assert(((NewBrowserWindowEventArgs)ea).BrowserWindowInfo != null);
         }
         else if (ea is NewPasswordWindowEventArgs)
         {
            ErrorManager.Assert(((NewPasswordWindowEventArgs)ea).PasswordWindowInfo != null);
         }

         List<SecureDataRecord> secureDataRecordList = null;
         List<ActionCriterion> actionCriterionList = null;
         List<ActionCriterion.POPUP_ACTIONS> popupActionList = null;

         if (isBrowserWindowEvent)
         {
            popupActionList = determinePopupActionByNewBrowserWindowOrNewPasswordWindow(((NewBrowserWindowEventArgs)ea).BrowserWindowInfo,
                                                                                        out secureDataRecordList,
                                                                                        out actionCriterionList);
         }
         else
         {
            popupActionList = determinePopupActionByNewBrowserWindowOrNewPasswordWindow(((NewPasswordWindowEventArgs)ea).PasswordWindowInfo,
                                                                                        out secureDataRecordList,
                                                                                        out actionCriterionList);
         }

         ErrorManager.Assert(popupActionList != null);
         ErrorManager.Assert(secureDataRecordList != null);
         ErrorManager.Assert(actionCriterionList != null);
         ErrorManager.Assert(popupActionList.Count == secureDataRecordList.Count);
         ErrorManager.Assert(actionCriterionList.Count == secureDataRecordList.Count);

         // Several criteria can match one window, so one new window can open several popups or
         // notifications in turn.
         for (int i = 0; i < popupActionList.Count; i++)
         {
            ActionCriterion.POPUP_ACTIONS popupAction = popupActionList[i];
            SecureDataRecord secureDataRecord = secureDataRecordList[i];

            switch (popupAction)
            {
               case ActionCriterion.POPUP_ACTIONS.PA__DO_NOTHING:
                  break;

               case ActionCriterion.POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW:
                  if (isBrowserWindowEvent)
                  {
                     handlePopupWindowForBrowser(((NewBrowserWindowEventArgs)ea).BrowserWindowInfo, secureDataRecord, actionCriterionList[i].ID);
                  }
                  else
                  {
                     handlePopupWindowForPassword(((NewPasswordWindowEventArgs)ea).PasswordWindowInfo, secureDataRecord, actionCriterionList[i].ID);
                  }
                  break;

               case ActionCriterion.POPUP_ACTIONS.PA__OPEN_SECURE_DATA_MANAGER:
                  GeneralUtilities.MainForm.selectListViewItemBySecureDataRecord(secureDataRecord);
                  GeneralUtilities.MainForm.handleRestoreMainConsole(false);
                  // DoEvents lets the restore and the list selection be processed before the
                  // active side panel is checked below.
                  Application.DoEvents();

                  // If an edit panel is already showing, the selected item is not opened, so the
                  // open edit panel is not replaced.
                  if (!(SidePanelViewManager.getSidePanelViewManager().ActiveSidePanelView is SidePanel_EditRecord_UserControl))
                  {
                     GeneralUtilities.MainForm.openSelectedItem();
                  }
                  break;

               case ActionCriterion.POPUP_ACTIONS.pa__DISPLAY_NOTIFICATION:
                  GeneralUtilities.MainForm.notifyIconSystemTray.BalloonTipIcon = ToolTipIcon.Info;
                  GeneralUtilities.MainForm.notifyIconSystemTray.BalloonTipTitle = secureDataRecord.Name;
                  if (isBrowserWindowEvent)
                  {
                     GeneralUtilities.MainForm.notifyIconSystemTray.BalloonTipText
                        = "A Secure Data Record is associated with the Website that just loaded (\""
                        + ((NewBrowserWindowEventArgs)ea).BrowserWindowInfo.ProcessedCaption
                        + "\").\n\nDouble-Click this icon to open Secure Data Organizer.";
                  }
                  else
                  {
                     GeneralUtilities.MainForm.notifyIconSystemTray.BalloonTipText
                        = "A Secure Data Record is associated with a Password Window that just loaded (\""
                        + ((NewPasswordWindowEventArgs)ea).PasswordWindowInfo.DialogCaption
                        + "\").\n\nDouble-Click this icon to open Secure Data Organizer.";
                  }
                  // The timeout is in milliseconds, here 10 seconds. Windows may change it within
                  // its own limits.
                  GeneralUtilities.MainForm.notifyIconSystemTray.ShowBalloonTip(10000);
                  break;

               default:
                  ErrorManager.Assert(false);
                  break;
            }
         }
      } // End of GuiThreadHandleNewBrowserOrPasswordEvent


      /// <summary>
      /// Handles the new browser window event.
      /// </summary>
      /// <param name="o">The sender.</param>
      /// <param name="nbwea">The <see cref="SecureDataOrganizerApp.NewBrowserWindowEventArgs"/> instance containing the event data.</param>
      private static void browserPollerThreadHandleNewBrowserWindowEvent(Object o, NewBrowserWindowEventArgs nbwea)
      {
         // Runs on the poller thread. The form and delegate are read from the singleton; an event
         // that arrives after Close finds none and is dropped.
         AssociationsDataInterface associationsDataInterface = m_internalAssociationsDataInterface;
         if (associationsDataInterface == null)
         {
            return;
         }
         frmMain currentMainForm = associationsDataInterface.m_mainForm;
         
         // As this is the event hander for the "new subwindow event", we realize that this
         // event (fired by the secondary thread) must procede st on the UI thread - thus we
         // marshal the call to the UI thread's main method

         if ((currentMainForm.Disposing == false) && (currentMainForm.IsDisposed == false))
         {
            // BeginInvoke queues the call on the UI thread and returns at once, so the poller
            // thread never waits for the popup. The delegate is expected to take the event args
            // and pass them to GuiThreadHandleNewBrowserOrPasswordEvent.
            currentMainForm.BeginInvoke(associationsDataInterface.m_targetMainFormUpdateDelegate, new Object[] { nbwea });
         }
      } // End of browserPollerThreadHandleNewBrowserWindowEvent



      private static void passwordPollerThreadHandleNewPasswordWindowEvent(Object o, NewPasswordWindowEventArgs npwea)
      {
         AssociationsDataInterface associationsDataInterface = m_internalAssociationsDataInterface;
         if (associationsDataInterface == null)
         {
            return;
         }
         frmMain currentMainForm = associationsDataInterface.m_mainForm;

         // As this is the event hander for the "new subwindow event", we realize that this
         // event (fired by the secondary thread) must procede st on the UI thread - thus we
         // marshal the call to the UI thread's main method

         if ((currentMainForm.Disposing == false) && (currentMainForm.IsDisposed == false))
         {
            // Same marshalling as for browser windows. The Disposing check above narrows, but does
            // not close, the gap in which the form could be disposed before BeginInvoke runs.
            currentMainForm.BeginInvoke(associationsDataInterface.m_targetMainFormUpdateDelegate, new Object[] { npwea });
         }
      } // End of passwordPollerThreadHandleNewPasswordWindowEvent

      
      private static void handlePopupWindowForPassword(PasswordWindowInfo passwordWindowInfo,
                                                       SecureDataRecord secureDataRecord,
                                                       String actionCriterionID)
      {
         ErrorManager.Assert(secureDataRecord != null);
         ErrorManager.Assert(passwordWindowInfo   != null);

         // Set up the popup by invoking a new ViewRecordUI and wrapping it in a SideViewPopupWindow
         Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, Object> passwordWindowSerialization
            = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(2);
         // These keys tell the view control that it is tied to a password window and which one.
         // The capacity of 2 matches the two entries.
         passwordWindowSerialization.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__IS_ASSOCIATED_WITH_PASSWORD_WINDOW, true);
         passwordWindowSerialization.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__ASSOCIATED_PASSWORD_WINDOW_INFO, passwordWindowInfo);

         SidePanel_ViewRecord_UserControl sidePanelViewRecordUserControl
            = new SidePanel_ViewRecord_UserControl(secureDataRecord, passwordWindowSerialization);

         // The popup is tied to the password window's handle and type. The criterion ID is passed
         // on to the popup.
         SideViewPopupWindow sideViewPopupWindow = new SideViewPopupWindow(sidePanelViewRecordUserControl,
                                                                           passwordWindowInfo.Handle,
                                                                           passwordWindowInfo.PasswordWindowType,
                                                                           actionCriterionID);


         // The sound plays before the fade-in starts.
         SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__SIDEVIEWPOPUP);
         sideViewPopupWindow.beginFadeIn();
      } // End of handlePopupWindowForPassword


      private static void handlePopupWindowForBrowser(BrowserWindowInfo browserWindowInfo,
                                                      SecureDataRecord secureDataRecord,
                                                      String actionCriterionID)
      {
         ErrorManager.Assert(secureDataRecord != null);
         ErrorManager.Assert(browserWindowInfo != null);

         // Set up the popup by invoking a new ViewRecordUI and wrapping it in a SideViewPopupWindow
         Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, Object> browserWindowSerialization
             = new Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object>(2);
         browserWindowSerialization.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__IS_ASSOCIATED_WITH_BROWSER_WINDOW, true);
         browserWindowSerialization.Add(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS.sdmp__ASSOCIATED_BROWSER_WINDOW_INFO, browserWindowInfo);

         SidePanel_ViewRecord_UserControl sidePanelViewRecordUserControl
             = new SidePanel_ViewRecord_UserControl(secureDataRecord, browserWindowSerialization);

         // Same as the password case, but keyed by the browser window's handle and browser type.
         SideViewPopupWindow sideViewPopupWindow = new SideViewPopupWindow(sidePanelViewRecordUserControl,
                                                                           browserWindowInfo.Handle,
                                                                           browserWindowInfo.BrowserType,
                                                                           actionCriterionID);


         SoundManager.PlaySound(SoundManager.SDM_SOUNDS.ls__SIDEVIEWPOPUP);
         sideViewPopupWindow.beginFadeIn();
      } // End of handlePopupWindowForBrowser


      /// <summary>
      /// Determines whether any associations exist for the specified secure data record.
      /// </summary>
      /// <param name="secureDataRecord">The secure data record.</param>
      /// <returns>true if at least one action criterion refers to the record</returns>
      public bool DoAssociationsExistForSecureDataRecord(SecureDataRecord secureDataRecord)
      {
         foreach (ActionCriterion actionCriterion in m_actionCriterionList)
         {
            // Throws if a criterion has a null SecureDataRecordID.
            if (actionCriterion.SecureDataRecordID.Equals(secureDataRecord.ID))
            {
               return true;
            }
         }

         return false;
      } // End of DoAssociationsExistForSecureDataRecord



      /// <summary>
      /// Deletes the associations related to secure data record.
      /// </summary>
      /// <param name="secureDataRecord">The secure data record.</param>
      public void DeleteAssociationsRelatedToSecureDataRecord(SecureDataRecord secureDataRecord)
      {
         // Matches are collected first because DeleteActionCriterion removes entries from
         // m_actionCriterionList. Removing them inside the foreach would throw.
         List<ActionCriterion> actionCriterionToDeleteList = new List<ActionCriterion>(m_actionCriterionList.Count);

         foreach (ActionCriterion actionCriterion in m_actionCriterionList)
         {
            if (actionCriterion.SecureDataRecordID.Equals(secureDataRecord.ID))
            {
               actionCriterionToDeleteList.Add(actionCriterion);
            }
         }

         for (int i=0; i < actionCriterionToDeleteList.Count; i++ )
         {
            // Each deletion saves the file separately, so N matches means N complete rewrites.
            DeleteActionCriterion(actionCriterionToDeleteList[i]);
         }
         actionCriterionToDeleteList.Clear();
      } // End of DeleteAssociationsRelatedToSecureDataRecord

      #endregion // End of Public Methods

      //##########################################################################################
      //       ____   _____       __ Explicit Interface Methods _____      ____
      //##########################################################################################

      #region IDisposable Members

      public void Dispose()
      {
         // This only acts if a lock stream was ever opened. Close sets the field to null, so
         // Dispose after Close does nothing.
         if (m_dataFileLockFileStream != null)
         {
            if (m_dataFileLockFileStream != null)
            {
               m_dataFileLockFileStream.Close();
            }

            if (m_secureDataManagerAssociationsDataSet != null)
            {
               m_secureDataManagerAssociationsDataSet.Dispose();
            }
         }
      }

      #endregion

      #endregion // End of Methods


   }
}
