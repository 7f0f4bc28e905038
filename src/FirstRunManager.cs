namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Provides methods for centralized recording and retrieval of the FirstRun settings.  The FirstRun settings
    /// are recorded in the registry and are pertinent to a specific user (ie. HKEY_CURRENT_USER).  This is to allow
    /// different users on the same computer to have differing first-run experiences.
    /// </summary>
    internal static class FirstRunManager
    {
        /// <summary>
        /// The setting name is built from each member's numeric value, so members must never be
        /// reordered, removed or inserted mid-list; new ones go at the end, or saved flags would
        /// attach to the wrong hint.
        /// </summary>
        public enum FIRST_RUN_TYPES
        {
            frt__UNDEFINED, 
            frt__LOGON, 
            frt__NEWRECORDCREATED, 
            frt__MASTER_PASSWORD, 
            frt__FIND, 
            frt__RECORDEDITED, 
            frt__NEWRECORDSTARTED, 
            frt__LOGONSCREEN, 
            frt__LOGONFIRSTUSERADDED, 
            frt__RECORDDECRYPTED, 
            frt__RECORDEDITEDSECONDTIME, 
            frt__NEWRECORDCREATEDSECONDTIME, 
            frt__RECORDDECRYPTEDSECONDTIME, 
            frt__SAVEDMASTERPASSWORDPOPULATED,
            frt__REMEMBERMASTERPASSWORDREQUESTED,
            frt__MASTERPASSWORDFORGOTTEN,
            frt__LOGONSCREENSECONDTIME,
            frt__SIDEVIEWPOPUP,
            frt__RECORDDECRYPTEDTHIRDTIME,
            frt__RECORDDECRYPTEDFOURTHTIME
        }

        /// <summary>
        /// Retrieve whether something is firstrun state for the active user.
        /// </summary>
        /// <param name="firstRunType">The targeted first-run state to check for.</param>
        public static bool IsFirstRunForActiveUser(FIRST_RUN_TYPES firstRunType)
        {
            // Key name is "FirstRun__" plus the enum's number, e.g. frt__FIND (4) reads
            // "FirstRun__4". The default of true makes a hint count as unseen until it is cleared.
            return RegistryManager.readRegistryKeyBoolForActiveUser("FirstRun__" + (int) firstRunType, true);
        }

        /// <summary>
        /// Clear the targeted firstrun state of the active user so that the first-run state reports as false for the
        /// active user.
        /// </summary>
        /// <param name="firstRunType">The targeted first-run state to clear.</param>
        public static void ClearFirstRunForActiveUser(FIRST_RUN_TYPES firstRunType)
        {
            // Writes false, not a delete, so later reads stop falling back to the true default.
            RegistryManager.writeRegistryKeyBoolForActiveUser("FirstRun__" + (int) firstRunType,
                                                              false);
        }
    }
}
