/*
 * Stores application settings as named values under HKEY_CURRENT_USER\Software\Secure Data
 * Organizer and reads them back with a typed default. Public constants pair each value name with
 * the default returned when that value or the whole key is absent. Every typed reader and writer
 * funnels through one private worker that opens the key per call; the ForActiveUser and
 * ForSpecificUser variants append "__" plus a user ID to the name, so the same setting is kept
 * separately per user. When no user is active the suffix is empty and the shared, unsuffixed value
 * is used.
 */
using System;

using Microsoft.Win32;

namespace SecureDataOrganizerApp
{
	class RegistryManager
	{
		/// <summary>
		/// Subkey name under HKEY_CURRENT_USER\Software; both workers build their path from it, so
		/// changing it makes every previously stored setting unreachable.
		/// </summary>
		private const string REGISTRY_ROOT_NAME = "Secure Data Organizer";

		public const string KEY__POPUP_WINDOW_LEFT_OFFSET_PREFIX		= "PopupWindowLeftOffset__";
		public const string KEY__POPUP_WINDOW_TOP_OFFSET_PREFIX			= "PopupWindowTopOffset__";
		public const string KEY__POPUP_WINDOW_WIDTH_PREFIX				= "PopupWindowWidth__";
		public const string KEY__POPUP_WINDOW_HEIGHT_PREFIX				= "PopupWindowHeight__";
		public const int DEFAULT__POPUP_WINDOW_LEFT_OFFSET				= 250; // these four must take into account screens
		public const int DEFAULT__POPUP_WINDOW_TOP_OFFSET				= 150; // with resolution > 800*600
		public const int DEFAULT__POPUP_WINDOW_WIDTH					= 275;
		public const int DEFAULT__POPUP_WINDOW_HEIGHT					= 550;

		public const string KEY__MAINFORM_LEFT							= "MainFormLeft";
		public const string KEY__MAINFORM_TOP							= "MainFormTop";
		public const string KEY__MAINFORM_WIDTH							= "MainFormWidth";
		public const string KEY__MAINFORM_HEIGHT						= "MainFormHeight";
		public const string KEY__MAINFORM_ISMAXIMIZED					= "MainFormIsMaximized";
		public const string KEY__MAINFORM_SPLITTER_LOCATION				= "MainFormSplitterLocation";
		/// <summary>
		/// Each default here is -1, the value a reader gets back when the main form position or
		/// size was never stored.
		/// </summary>
		public const int DEFAULT__MAINFORM_LEFT							= -1;
		public const int DEFAULT__MAINFORM_TOP							= -1;
		public const int DEFAULT__MAINFORM_WIDTH						= -1;
		public const int DEFAULT__MAINFORM_HEIGHT						= -1;
		public const bool DEFAULT__MAINFORM_ISMAXIMIZED					= false;
		public const int DEFAULT__MAINFORM_SPLITTER_LOCATION			= -1;

		public const string KEY__LISTVIEW_VIEWMODE						= "ListViewViewMode";
		public const string KEY__LISTVIEW_GROUP_BY_MODE					= "ListViewGroupByMode";
		public const string KEY__LISTVIEW_SORT_COLUMN					= "ListViewSortColumn";
		public const string KEY__LISTVIEW_SORT_ORDER					= "ListViewSortOrder";
		public const int DEFAULT__LISTVIEW_VIEWMODE						= 1;
		public const int DEFAULT__LISTVIEW_GROUP_BY_MODE				= 1;
		public const int DEFAULT__LISTVIEW_SORT_COLUMN					= 0; // Name
		public const int DEFAULT__LISTVIEW_SORT_ORDER					= 1; // Ascending

		/// <summary>
		/// These two SECRETDATAPANEL keys share their text with KEY__DOAUTOFILL and
		/// KEY__DOAUTOSUBMIT, so either constant addresses the same registry value for a given user
		/// suffix.
		/// </summary>
		public const string KEY__SECRETDATAPANEL__DOAUTOFILL			= "DoAutoFill";
		public const string KEY__SECRETDATAPANEL__DOAUTOSUBMIT			= "DoAutoSubmit";

		public const string KEY__DOAUTOFILL								= "DoAutoFill";
		public const string KEY__DOAUTOSUBMIT							= "DoAutoSubmit";
		public const bool DEFAULT__DOAUTOFILL							= true;
		public const bool DEFAULT__DOAUTOSUBMIT							= false;

		public const string KEY__SECRETDATAPANEL__DOAUTOHIDE			= "AutoHideSecretDataPanel";
		public const string KEY__SECRETDATAPANEL__AUTOHIDESECONDS		= "AutoHideSecretDataPanelSeconds";
		public const string KEY__SECRETDATAPANEL__DOSHOWACTUALDATA		= "SecretDataPanelShowActualData";
		public const bool DEFAULT__SECRETDATAPANEL__DOAUTOHIDE			= true;
		public const int DEFAULT__SECRETDATAPANEL__AUTOHIDESECONDS		= 60;
		public const bool DEFAULT__SECRETDATAPANEL__DOSHOWACTUALDATA	= true;

		public const string KEY__SECRETDATAPANEL__AUTOHIDEBEHAVIOR		= "AutoHideBehavior";
		public const string KEY__SECRETDATAPANEL__SHOWACTUALDATABEHAVIOR= "ShowActualDataBehavior";
		public const int DEFAULT__SECRETDATAPANEL__AUTOHIDEBEHAVIOR		= 0;
		public const int DEFAULT__SECRETDATAPANEL__SHOWACTUALDATABEHAVIOR= 0;

		public const string KEY__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA = "RequireMasterPasswordToEditNonSecretData";
		public const string KEY__REQUIREMASTERPASSWORDTODELETERECORD	= "RequireMasterPasswordToDeleteRecord";
		public const bool DEFAULT__REQUIREMASTERPASSWORDFOREDITNONSECRETDATA = false;
		public const bool DEFAULT__REQUIREMASTERPASSWORDTODELETERECORD	= true;

		public const string KEY__CHECKFORNEWVERSIONONSTARTUP			= "CheckForNewVersionOnStartup";
		public const bool DEFAULT__CHECKFORNEWVERSIONONSTARTUP			= true;

		public const string KEY__CLIENT_INTERFACE_URL					= "ClientInterfaceURL";
		public const string DEFAULT__CLIENT_INTERFACE_URL				= "http://www.update-server.example/securedataorganizer/sdoclientinterface.asp";

		public const string KEY__WAS_RESTARTED_AFTER_ERROR				= "WasRestartedAfterError";
		public const bool DEFAULT__WAS_RESTARTED_AFTER_ERROR			= false;

		public const string KEY__LISTVIEWCOLUMNWIDTH_NAME				= "ListViewColumnWidthName";
		public const string KEY__LISTVIEWCOLUMNWIDTH_TYPE				= "ListViewColumnWidthType";
		public const string KEY__LISTVIEWCOLUMNWIDTH_DATEMODIFIED		= "ListViewColumnWidthDateModified";
		public const string KEY__LISTVIEWCOLUMNWIDTH_DESCRIPTION		= "ListViewColumnWidthDescription";
		public const int DEFAULT__LISTVIEWCOLUMNWIDTH_NAME				= 140;
		public const int DEFAULT__LISTVIEWCOLUMNWIDTH_TYPE				= 140;
		public const int DEFAULT__LISTVIEWCOLUMNWIDTH_DATEMODIFIED		= 120;
		public const int DEFAULT__LISTVIEWCOLUMNWIDTH_DESCRIPTION		= 140;

		public const string KEY__SHOWMAINTOOLBAR						= "ShowMainToolbar";
		public const string KEY__SHOWFINDTOOLBAR						= "ShowFindToolbar";
		public const string KEY__SHOWSTATUSBAR							= "ShowStatusBar";
		public const bool DEFAULT__SHOWMAINTOOLBAR						= true;
		public const bool DEFAULT__SHOWFINDTOOLBAR						= false;
		public const bool DEFAULT__SHOWSTATUSBAR						= true;

		public const string KEY__LICENSEDTOUSER							= "LicensedToUser";
		public const string KEY__LICENSEDTOCOMPANY						= "LicensedToCompany";
		public const string KEY__REGISTRATIONCODE						= "RegistrationCode";
		public const string KEY__REGISTRATIONDATE						= "RegistrationDate";
		/// <summary>
		/// Empty defaults mean a read made before any registration has been stored returns an empty
		/// string rather than null.
		/// </summary>
		public const string DEFAULT__LICENSEDTOUSER						= "";
		public const string DEFAULT__LICENSEDTOCOMPANY					= "";
		public const string DEFAULT__REGISTRATIONCODE					= "";
		public const string DEFAULT__REGISTRATIONDATE					= "";

		public const string KEY__LAST_LOGGED_IN							= "LastLoggedIn";
		/// <summary>
		/// A text default, so this setting must be read with the string reader; the bool and int
		/// readers would fail to parse "Never".
		/// </summary>
		public const string DEFAULT__LAST_LOGGED_IN						= "Never";

		public const string KEY__ENABLE_FEEDBACK_WITH_SOUND				= "EnableFeedbackWithSound";
		public const bool DEFAULT__ENABLE_FEEDBACK_WITH_SOUND			= false;

		public const string KEY__FIRSTRUN								= "FirstRun";
		public const bool DEFAULT__FIRSTRUN								= true;

		public const string KEY__ISMINIMIZEDTOSYSTEMTRAY				= "IsMinimizedToSystemTray";
		public const bool DEFAULT__ISMINIMIZEDTOSYSTEMTRAY				= false;

		public const string KEY__RECORDPANELLOCATIONISRIGHT				= "RecordPanelLocationIsRight";
		public const bool DEFAULT__RECORDPANELLOCATIONISRIGHT			= true;

		/// <summary>
		/// The allow-repeated-consecutive key below is stored under the shorter name
		/// PasswordGeneratorAllowRepeatedCharacters; the constant's value, not its identifier,
		/// decides the stored name.
		/// </summary>
		public const string KEY__PASSWORDGEN_PASSWORD_LENGTH						= "PasswordGeneratorPasswordLength";
		public const string KEY__PASSWORDGEN_PASSWORD_TYPE							= "PasswordGeneratorPasswordType";
		public const string KEY__PASSWORDGEN_INCLUDE_LOWERCASE						= "PasswordGeneratorIncludeLowercase";
		public const string KEY__PASSWORDGEN_INCLUDE_UPPERCASE						= "PasswordGeneratorIncludeUppercase";
		public const string KEY__PASSWORDGEN_INCLUDE_NUMBERS						= "PasswordGeneratorIncludeNumbers";
		public const string KEY__PASSWORDGEN_INCLUDE_SPECIALCHARACTERS				= "PasswordGeneratorIncludeSpecialCharacters";
		public const string KEY__PASSWORDGEN_ALLOW_DUPLICATE_CHARACTERS				= "PasswordGeneratorAllowDuplicateCharacters";
		public const string KEY__PASSWORDGEN_ALLOW_REPEATED_CONSECUTIVE_CHARACTERS	= "PasswordGeneratorAllowRepeatedCharacters";
		public const string KEY__PASSWORDGEN_SHOW_PASSWORD							= "PasswordGeneratorShowPassword";

		public const int DEFAULT__PASSWORDGEN_PASSWORD_LENGTH				= 8;
		public const int DEFAULT__PASSWORDGEN_PASSWORD_TYPE					= 0;
		public const bool DEFAULT__PASSWORDGEN_INCLUDE_LOWERCASE			= true;
		public const bool DEFAULT__PASSWORDGEN_INCLUDE_UPPERCASE			= true;
		public const bool DEFAULT__PASSWORDGEN_INCLUDE_NUMBERS				= true;
		public const bool DEFAULT__PASSWORDGEN_INCLUDE_SPECIAL_CHARACTERS	= false;
		public const bool DEFAULT__PASSWORDGEN_ALLOW_DUPLICATE_CHARACTERS	= false;
		public const bool DEFAULT__PASSWORDGEN_ALLOW_REPEATED_CHARACTERS	= false;
		public const bool DEFAULT__PASSWORDGEN_SHOW_PASSWORD				= true;

		// These methods are storing non-user data like a location in the registry
		// And these methods are storing user data *per-user* like the last folder the user opened
		#region Read/write singleton methods
		public static string readRegistryKeyString(string keyname, string defaultValue)
		{
			// Casts the worker result to string, which holds for values written by the string,
			// bool and double writers since those are stored as registry strings; a value written
			// by the int writer comes back as a boxed int and the cast would throw.
			return (string)readRegistryKeyObjectWorker(keyname, defaultValue);
		}
		public static string readRegistryKeyStringForActiveUser(string keyname, string defaultValue)
		{
			// Example: keyname "LastLoggedIn" with active user ID "u1" reads the value
			// "LastLoggedIn__u1"; with no active user it reads "LastLoggedIn" itself.
			return readRegistryKeyString(keyname + GetActiveUserRegistryKeynameSuffix(), defaultValue);
		}
		public static string readRegistryKeyStringForSpecificUser(string specificUserID, string keyname, string defaultValue)
		{
			// Lets a caller read another user's setting without making that user active; the
			// suffix is built the same way as for the active user.
			return readRegistryKeyString(keyname + GetSpecificUserRegistryKeynameSuffix(specificUserID), defaultValue);
		}

		public static bool readRegistryKeyBool(string keyname, bool defaultValue)
		{
			// The default is passed as its ToString text ("True" or "False") so it goes through
			// the same Convert.ToBoolean parse as a stored value; a bool is written as that same
			// text, keeping the round trip consistent.
			return Convert.ToBoolean((string)readRegistryKeyObjectWorker(keyname, defaultValue.ToString()));
		}
		public static bool readRegistryKeyBoolForActiveUser(string keyname, bool defaultValue)
		{
			return readRegistryKeyBool(keyname + GetActiveUserRegistryKeynameSuffix(), defaultValue);
		}

		public static int readRegistryKeyInt(string keyname, int defaultValue)
		{
			// No string cast here: an int is written as a DWORD and comes back as a boxed int,
			// while the default arrives as text, and Convert.ToInt32 accepts both forms. Stored
			// text that is not a number throws FormatException.
			return Convert.ToInt32(readRegistryKeyObjectWorker(keyname, defaultValue.ToString()));
		}
		public static int readRegistryKeyIntForActiveUser(string keyname, int defaultValue)
		{
			return readRegistryKeyInt(keyname + GetActiveUserRegistryKeynameSuffix(), defaultValue);
		}

		public static double readRegistryKeyDouble(string keyname, double defaultValue)
		{
			return Convert.ToDouble((string)readRegistryKeyObjectWorker(keyname, defaultValue.ToString()));
		}
		public static double readRegistryKeyDoubleForActiveUser(string keyname, double defaultValue)
		{
			return readRegistryKeyDouble(keyname + GetActiveUserRegistryKeynameSuffix(), defaultValue);
		}

		/// <summary>
		/// Opens the key read-only on every call and disposes it afterwards. Returns the default
		/// both when the key itself is missing (OpenSubKey gives null) and when the key exists but
		/// lacks the named value, which GetValue handles.
		/// </summary>
		private static object readRegistryKeyObjectWorker(string keyname, object defaultValue)
		{
			using(RegistryKey ourRegistryKey = Registry.CurrentUser.OpenSubKey(@"Software\" + REGISTRY_ROOT_NAME))
			{
				if(ourRegistryKey == null)
					return defaultValue;

				return ourRegistryKey.GetValue(keyname, defaultValue);
			}
		}

		public static void writeRegistryKeyString(string keyname, string val)
		{
			writeRegistryKeyObjectWorker(keyname, val);
		}
		public static void writeRegistryKeyStringForActiveUser(string keyname, string val)
		{
			writeRegistryKeyString(keyname + GetActiveUserRegistryKeynameSuffix(),
									val);
		}
		
		public static void writeRegistryKeyInt(string keyname, int val)
		{
			writeRegistryKeyObjectWorker(keyname, val);
		}
		public static void writeRegistryKeyIntForActiveUser(string keyname, int val)
		{
			writeRegistryKeyInt(keyname + GetActiveUserRegistryKeynameSuffix(),
								val);
		}

		public static void writeRegistryKeyDouble(string keyname, double val)
		{
			writeRegistryKeyObjectWorker(keyname, val);
		}
		public static void writeRegistryKeyDoubleForActiveUser(string keyname, double val)
		{
			writeRegistryKeyDouble(keyname + GetActiveUserRegistryKeynameSuffix(),
									val);
		}

		public static void writeRegistryKeyBool(string keyname, bool val)
		{
			writeRegistryKeyObjectWorker(keyname, val);
		}
		public static void writeRegistryKeyBoolForActiveUser(string keyname, bool val)
		{
			writeRegistryKeyBool(keyname + GetActiveUserRegistryKeynameSuffix(), val);
		}

		private static void writeRegistryKeyObjectWorker(string keyname, object val)
		{
			// CreateSubKey opens the key for writing, creating it first if it does not exist, so
			// the first write builds the key that the readers look for.
			using(RegistryKey ourRegistryKey = Registry.CurrentUser.CreateSubKey(@"Software\" + REGISTRY_ROOT_NAME))
			{
				// SetValue picks the registry type from the runtime type: an int becomes a DWORD,
				// while a string, bool or double is stored as its ToString text.
				ourRegistryKey.SetValue(keyname, val);

				// Flush forces the change to be written out now instead of whenever the registry
				// next saves the key.
				ourRegistryKey.Flush();
			}
		}
		#endregion

		#region Helper methods
		private static string GetActiveUserRegistryKeynameSuffix()
		{
			// Checked on every call, so the same per-user call addresses different value names
			// before and after a user becomes active.
			if(UserManager.ActiveUser == null)
				return string.Empty;

			return GetSpecificUserRegistryKeynameSuffix(UserManager.ActiveUser.ID);
		}

		private static string GetSpecificUserRegistryKeynameSuffix(string specificUserID)
		{
			// The double underscore separates the setting name from the user ID; an ID of "42"
			// turns "ShowStatusBar" into "ShowStatusBar__42".
			return "__" + specificUserID;
		}

		/// <summary>
		/// Private constructor: all members are static, so no outside code can create an instance.
		/// </summary>
		private RegistryManager()
		{
		}
		#endregion
	}
}
