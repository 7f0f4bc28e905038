/*
 * Defines the calls through which a side panel is asked whether it may close, told of lifecycle
 * events and given typed parameters; it holds signatures only.
 */
namespace SecureDataOrganizerApp
{
    internal interface ISidePanel
    {
        bool requestClose();
        void prepareToBeClosed();
        void handlePostShowActions();
        void handlePostUnlockWindowActions();
        void handleRecordRenamed(SecureDataRecord secureDataRecord);
        
        bool processEscape();
        void reactivate();

        int getEnforcedMininumWidth();
        void setParameter(SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS parameter, object propertyValue);
        string getHelpText();
    }
}
