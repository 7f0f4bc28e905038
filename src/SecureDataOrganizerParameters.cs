namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Values sent to a newly created window through ISidePanel.setParameter.
    /// </summary>
    static class SecureDataOrganizerParameters
    {
        /// <summary>
        /// To establish how, the actual record was modified in a transition into a companion
        /// or associated windows, private fields on the windows may need to be set immediately
        /// after being created.
        /// </summary>
        public enum SECURE_DATA_MANAGER_PARAMETERS
        {
            /// <summary>
            /// The first member, so a default value of the enum means no parameter.
            /// </summary>
            sdmp__UNDEFINED,
            sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_ADD,
            sdmp__SHOW_CONFIRMATION_BALLOON_ON_TRANSITION_TO_VIEW_FROM_EDIT,
            sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA,
            sdmp__SUPPRESS_AUTO_REQUEST_SHOW_SECRET_DATA_ONLY_IF_MASTER_PASSWORD_REQUIRED,
            sdmp__SUPPRESS_MASTER_PASSWORD_REQUEST_OPEN_SOUND,
            sdmp__SUPPRESS_SECRET_DATA_PANEL_TRANSITION,
            sdmp__IS_ASSOCIATED_WITH_BROWSER_WINDOW,
            sdmp__IS_ASSOCIATED_WITH_PASSWORD_WINDOW,
            /// <summary>
            /// These two carry an object through setParameter's propertyValue, while the flags
            /// around them carry on/off settings.
            /// </summary>
            sdmp__ASSOCIATED_BROWSER_WINDOW_INFO,
            sdmp__ASSOCIATED_PASSWORD_WINDOW_INFO,
            sdmp__RESTORE_FOCUS_TO_LISTVIEW_UPON_MASTER_PASSWORD_REQUEST_CANCEL,
            sdmp__RETURN_TO_GETTING_STARTED_IF_NEW_RECORD_WAS_CANCELLED
        }

    }
}
