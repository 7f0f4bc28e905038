using System;
using System.Windows.Forms;
using System.Threading;


namespace SecureDataOrganizerApp
{
	static class Program
	{


		static private bool firstInstance;
		static private Mutex mutex;

		[STAThread]
		static void Main ( ) 
		{
			Application.EnableVisualStyles ( );

			Thread.CurrentThread.Name = "MainGuiThread";

			//This mutex will enable us to determine if another instance of this application is already running
			mutex = new Mutex ( true, 
				"Local\\SecureDataOrganizerUniqueInstanceName", out firstInstance );

			if ( !firstInstance )
			{	//Attempt to activate the previous instance of the application if another instance is already running
				// A zero handle means the running copy could not be reached, so the user is only
				// warned instead.
				IntPtr	ipcUserControlWindowHandle = GeneralUtilities.getPreviousInstanceIPCUserControlHandle ( );
				if ( ipcUserControlWindowHandle == IntPtr.Zero )
				{
					MessageBox.Show ( "There is already another instance of Secure Data Organizer running on your computer."
						+ "\n\nOnly one instance of Secure Data Organizer is permitted to be running at a time.", "Secure Data Organizer",
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				else
				{
					IPCManagerUserControl.SendSecureDataOrganizerMessage ( ipcUserControlWindowHandle, 
						IPCManagerUserControl.SECURE_DATA_MANAGER_IPC_MESSAGES.sdmim__ACTIVATE_APPLICATION_FROM_SECOND_INSTANCE,
						-1, -1, -1, null, null, null );
				}	//end of else to if ( ipcUserControlWindowHandle == IntPtr.Zero ) not found
			}
			else	//This is the first instance of the application, so set up the application
			{
				// Handlers are attached only in the first instance, before any form is created, so
				// UI thread and other thread exceptions both reach ErrorManager.
				Application.ThreadException += new ThreadExceptionEventHandler ( UnhandledExceptionCatcher );
				AppDomain.CurrentDomain.UnhandledException += 
					new UnhandledExceptionEventHandler ( CurrentDomain_UnhandledException );

				Cursor.Current = Cursors.WaitCursor;

				// Keeps showing the registration form until registration succeeds or the user
				// answers No; closing the form alone does not leave the loop.
				while ( !GeneralUtilities.IsProductRegistered ( ) )
				{
					Cursor.Current = Cursors.Default;
					using ( frmRegister registerForm = new frmRegister ( ) )
					{
						registerForm.ShowDialog ( );
					}
					Cursor.Current = Cursors.WaitCursor;

					if ( !GeneralUtilities.IsProductRegistered ( ) )
					{
						Cursor.Current = Cursors.Default;
						DialogResult	dlgReturn = MessageBox.Show ( null, 
							"This copy of Secure Data Organizer has not yet been registered. Registration is free and is required for this software to run."
							+ "\n\nDo you wish to try the registration process again? If not, this software will not continue to load.",
							"Not Registered", MessageBoxButtons.YesNo, MessageBoxIcon.Question );
						if ( dlgReturn == DialogResult.No )
							break;
					}	//end of if ( !IsProductRegistered ( ) ) not found
				}	//end of while ( !GeneralUtilities.IsProductRegistered ( ) )

				Cursor.Current = Cursors.WaitCursor;

				// Checked again because the loop above can also end through the No answer while
				// still unregistered.
				if ( GeneralUtilities.IsProductRegistered ( ) )
				{
					Cursor.Current = Cursors.Default;

					GeneralUtilities.ProductWasRegistered = true;

					try
					{
						frmMain		frmSecureDataManager = new frmMain ( );
						// Runs the loop with no main form, so closing a window does not end the
						// application; frmMain must call Application.Exit itself.
						Application.Run ( );
					}	//end of try for primary Application loop
					catch ( Exception eUnhandled )
					{
						ErrorManager.HandleException ( eUnhandled );
					}	//end of catch for primary Application loop
					finally
					{
						// Runs after the message loop ends, whether normally or through the catch,
						// so the mutex is released before any restarted copy starts; otherwise the
						// new process would find the name held and treat itself as a second
						// instance.
						TryReleaseMutex ( );

						// Launches a fresh copy through the shell after the mutex is released; the
						// flag set just before lets that copy know it follows an error.
						if ( GeneralUtilities.RestartFlag )
						{
							GeneralUtilities.SetWasRestartedAfterErrorFlag ( );

							System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo ( );
							processStartInfo.RedirectStandardOutput = false;
							processStartInfo.FileName = Application.ExecutablePath;
							processStartInfo.UseShellExecute = true;
							
							System.Diagnostics.Process		processExe = new System.Diagnostics.Process ( );
							processExe.StartInfo = processStartInfo;
							processExe.Start ( );
						}	//end of if ( GeneralUtilities.RestartFlag )
					}	//end of finally for primary application loop
				}
				else
				{
					Cursor.Current = Cursors.Default;
					MessageBox.Show ( null, "Secure Data Organizer was not properly registered. Loading aborted.",
						"Loading Aborted", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}	//end of else to if ( GeneralUtilities.IsProductRegistered ( ) ) found
			}	//end of else to if ( !firstInstance ) found

			// Second release attempt on every path; after the finally block has already closed the
			// mutex this throws and is swallowed by TryReleaseMutex.
			TryReleaseMutex ( );
		}	//end of Main

		static private void CurrentDomain_UnhandledException ( object sender, UnhandledExceptionEventArgs e )
		{
			// ExceptionObject may not be an Exception, in which case the nested exception is null.
			ErrorManager.HandleException (
				new SecureDataOrganizerException ( 
					"An Unhandled AppDomain Exception was caught. See nested Exception.",
					( e.ExceptionObject is Exception ) ? (Exception)e.ExceptionObject : null ) );
		}	//end of CurrentDomain_UnhandledException


		public static void DoImmediateShutdown ( )
		{
			TryReleaseMutex ( );
			if ( GeneralUtilities.RestartFlag )
			{
				GeneralUtilities.SetWasRestartedAfterErrorFlag ( );
				System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo ( );
				processStartInfo.RedirectStandardOutput = false;
				processStartInfo.FileName = Application.ExecutablePath;
				processStartInfo.UseShellExecute = true;

				System.Diagnostics.Process		processExe = new System.Diagnostics.Process ( );
				processExe.StartInfo = processStartInfo;
				processExe.Start ( );
			}	//end of if ( GeneralUtilities.RestartFlag )
			// Exits with code 2 without returning to Main, so the cleanup in its finally block
			// does not run here.
			System.Environment.Exit ( 2 );
		}	//end of DoImmediateShutdown


		/// <summary>
		/// ReleaseMutex throws when the calling thread does not own the mutex, as in a second
		/// instance, or when it was already closed, so every failure is ignored to keep shutdown
		/// going.
		/// </summary>
		static private void TryReleaseMutex ( )
		{
			try
			{
				mutex.ReleaseMutex ( );
				mutex.Close ( );
			}	//end of try
			catch
			{}
		}	//end of TryReleaseMutex


		//Define methods to catch any unhandled exceptions, rather than having
		//top-level try/catch blocks in every routine (where they are even present
		//in every routine).
		static void UnhandledExceptionCatcher ( object sender, ThreadExceptionEventArgs teea )
		{
			ErrorManager.HandleException ( teea.Exception );
		}	//end of UnhandledExceptionCatcher

		static void handleUnhandledApplicationException ( Exception e )
		{
			ErrorManager.HandleException ( e );
		}	//end of handleUnhandledApplicationException

	}	//end of class Program

}	//end of namespace SecureDataOrganizerApp
