/*
 * Writes a username and password into another window's edit controls by sending them as window
 * text, optionally clicks that window's OK button, and reports whether both writes succeeded. The
 * overload taking a PasswordWindowInfo unpacks its window and edit-control handles and forwards to
 * the handle-based overload, which hands everything to the private worker.
 */
using System;

namespace SecureDataOrganizerApp
{
	static class PasswordWindowDataPopulator
	{
		public static bool populateUsernameAndPassword(
			string username, string password,
			IntPtr passwordWindowInfo,
			IntPtr passwordWindowUsernameEditControlHandle,
			IntPtr passwordWindowPasswordEditControlHandle,
			IntPtr passwordWindowOkButtonHandle,
			bool doOkPasswordWindow
		)
		{
			return
				setUsernameAndPassword_StandardConnectToDialog(
					username, password,
					passwordWindowInfo,
					passwordWindowUsernameEditControlHandle,
					passwordWindowPasswordEditControlHandle,
					passwordWindowOkButtonHandle,
					doOkPasswordWindow
				);
		}
		public static bool populateUsernameAndPassword(
			string username, string password,
			PasswordWindowInfo passwordWindowInfo,
			IntPtr passwordWindowOkButtonHandle,
			bool doOkPasswordWindow
		)
		{
			return populateUsernameAndPassword(
				username, password,
				passwordWindowInfo.Handle,
				passwordWindowInfo.UsernameEditControlHandle,
				passwordWindowInfo.PasswordEditControlHandle,
				passwordWindowOkButtonHandle,
				doOkPasswordWindow
			);
		}

		/// <summary>
		/// Returns true only when both text writes report success; any exception thrown by the
		/// helpers is caught and turned into false.
		/// </summary>
		private static bool setUsernameAndPassword_StandardConnectToDialog(
			string username, string password,
			IntPtr passwordWindowHandle,
			IntPtr passwordWindowUsernameEditControlHandle,
			IntPtr passwordWindowPasswordEditControlHandle,
			IntPtr passwordWindowOkButtonHandle,
			bool doOkPasswordWindow)
		{
			ErrorManager.Assert(password != null);
			ErrorManager.Assert(username != null);

			try
			{
				bool usernameSet = GeneralUtilities.setWindowTextViaSendMessage(passwordWindowUsernameEditControlHandle, username);
				bool passwordSet = GeneralUtilities.setWindowTextViaSendMessage(passwordWindowPasswordEditControlHandle, password);

				if(doOkPasswordWindow)
				{
					// The click does not depend on the write results; the returned value reflects
					// only the two writes.
					GeneralUtilities.clickButton(passwordWindowOkButtonHandle, passwordWindowHandle);
				}

				return usernameSet && passwordSet;
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
