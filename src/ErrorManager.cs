using System;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
	/// <summary>
	/// Reports failed asserts and unexpected exceptions. Each report is written to the error
	/// stream and, once the main window exists, shown on its error screen. Callers go on after a
	/// report.
	/// </summary>
	static class ErrorManager
	{
		private delegate void DelegateShowError ( SecureDataOrganizerError error );

		/// <summary>
		/// Only the first error reaches the error screen; later ones are only written out.
		/// </summary>
		private static bool m_isErrorShown = false;

		public static void Assert ( bool condition )
		{
			if ( !condition )
			{
				reportError ( new SecureDataOrganizerError ( SecureDataOrganizerError.ERROR_TYPES.et__ASSERTFAILEDCONDITION, -1, "Assert failed." ) );
			}
		}	//end of Assert

		public static void Assert ( bool condition, int errorTagNumber )
		{
			if ( !condition )
			{
				reportError ( new SecureDataOrganizerError ( SecureDataOrganizerError.ERROR_TYPES.et__ASSERTFAILEDCONDITION, errorTagNumber, "Assert failed." ) );
			}
		}	//end of Assert

		public static void AssertFail ( int errorTagNumber, string errorMessage )
		{
			reportError ( new SecureDataOrganizerError ( SecureDataOrganizerError.ERROR_TYPES.et__ASSERTFAILEDFALSE, errorTagNumber, errorMessage ) );
		}	//end of AssertFail

		public static void HandleException ( Exception exception )
		{
			reportError ( new SecureDataOrganizerError ( exception ) );
		}	//end of HandleException

		private static void reportError ( SecureDataOrganizerError error )
		{
			Console.Error.WriteLine ( error.ToString ( ) );

			frmMain mainForm = GeneralUtilities.MainForm;
			if ( m_isErrorShown || ( mainForm == null ) || mainForm.IsDisposed || mainForm.Disposing || !mainForm.IsHandleCreated )
			{
				return;
			}
			m_isErrorShown = true;

			// Errors on other threads are shown on the window's own thread, without waiting.
			if ( mainForm.InvokeRequired )
			{
				mainForm.BeginInvoke ( new DelegateShowError ( showError ), new object[] { error } );
			}
			else
			{
				showError ( error );
			}
		}	//end of reportError

		/// <summary>
		/// The error screen is modal and ends only when the program exits or restarts. Exiting
		/// from inside a modal loop leaves the outer message loop running under Mono, so it is
		/// ended once more here.
		/// </summary>
		private static void showError ( SecureDataOrganizerError error )
		{
			GeneralUtilities.MainForm.initializeForError ( error );
			Application.Exit ( );
		}	//end of showError
	}	//end of class ErrorManager
}	//end of namespace SecureDataOrganizerApp
