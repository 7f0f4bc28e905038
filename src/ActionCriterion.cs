/*
 * Defines the shared base for rules that map text found in a window to a popup action, tagged with
 * an ID and the ID of a secure data record. Subclasses test window text with the static IsMatch
 * helper and use the column-name constants to read and write their data rows. Two label helpers
 * turn a comparison kind into readable text, one of them padded for building phrases like Title
 * contains "x".
 */
using System;

namespace SecureDataOrganizerApp
{
    public abstract class ActionCriterion
    {
        /// <summary>
        /// Column names shared by every criterion row; DialogActionCriterion reads and writes these
        /// three alongside its own columns.
        /// </summary>
        protected const string ACTIONCRITERION_COLUMN__ACTION             = "Action";
        protected const string ACTIONCRITERION_COLUMN__ID                 = "ID";
        protected const string ACTIONCRITERION_COLUMN__SECUREDATARECORDID = "SecureDataRecordID";


        /// <summary>
        /// These values are cast to and from Int32 columns by DialogActionCriterion, so the member
        /// order fixes the stored numbers; pa__UNDEFINED (0) also serves as the "no match" result
        /// of GetActionByPasswordWindowInfo.
        /// </summary>
        public enum POPUP_ACTIONS { pa__UNDEFINED, pa__DISPLAY_NOTIFICATION, pa__OPEN_POPUP_WINDOW, PA__OPEN_SECURE_DATA_MANAGER, PA__DO_NOTHING }
        /// <summary>
        /// Also stored by position in Int32 columns; sct__UNDEFINED is not handled by IsMatch and
        /// falls to its default branch.
        /// </summary>
        public enum STRING_COMPARISON_TYPES { sct__UNDEFINED, sct__EQUALS, sct__CONTAINS, sct__STARTSWITH, sct__ENDSWITH };


        protected POPUP_ACTIONS m_action;
        protected string m_id;
        protected string m_secureDataRecordId;

        //--------------------------------------------------------------
        protected static bool IsMatch(string searchFor, string searchIn, STRING_COMPARISON_TYPES stringComparisonType, bool ignoreCase)
        {
            // Two nulls count as a match.
            if (searchFor == null && searchIn == null)
            {
                return true;
            }

            // Exactly one null never matches, so a missing window text fails any enabled test.
            if ((searchFor == null && searchIn != null) || (searchFor != null && searchIn == null))
            {
                return false;
            }

            StringComparison equalityType = ignoreCase ? StringComparison.CurrentCultureIgnoreCase : StringComparison.CurrentCulture;

            switch (stringComparisonType)
            {
                case STRING_COMPARISON_TYPES.sct__CONTAINS:
                    // IndexOf returns -1 when absent; an empty searchFor gives 0, so an empty
                    // search string matches any text.
                    return searchIn.IndexOf(searchFor, equalityType) != -1;

                case STRING_COMPARISON_TYPES.sct__ENDSWITH:
                    return searchIn.EndsWith(searchFor, equalityType);

                case STRING_COMPARISON_TYPES.sct__STARTSWITH:
                    return searchIn.StartsWith(searchFor, equalityType);
                
                case STRING_COMPARISON_TYPES.sct__EQUALS:
                    return searchIn.Equals(searchFor, equalityType);
                
                // sct__UNDEFINED or any out-of-range value lands here and matches nothing.
                default:
                    ErrorManager.Assert(false);
                    return false;
            }
        }

        //----------------------------------------------------------------
        public POPUP_ACTIONS Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        //----------------------------------------------------------------
        public string ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        //----------------------------------------------------------------
        public string SecureDataRecordID
        {
            get { return m_secureDataRecordId; }
            set { m_secureDataRecordId = value; }
        }



        //----------------------------------------------------------------
        private static string TranslateStringComparisonType(STRING_COMPARISON_TYPES stringComparisonType)
        {
            switch (stringComparisonType)
            {
                case STRING_COMPARISON_TYPES.sct__CONTAINS:
                    return "Contains";
                case STRING_COMPARISON_TYPES.sct__ENDSWITH:
                    return "Ends With";
                case STRING_COMPARISON_TYPES.sct__STARTSWITH:
                    return "Starts With";
                case STRING_COMPARISON_TYPES.sct__EQUALS:
                    return "Equals";
                default:
                    return "{unknown: " + stringComparisonType + "}";
            }
        }

        //----------------------------------------------------------------
        public static string TranslateStringComparisonTypeSpecializedForAssociationsWithPaddingAndShortEquals(STRING_COMPARISON_TYPES stringComparisonType)
        {
            switch (stringComparisonType)
            {
                case STRING_COMPARISON_TYPES.sct__CONTAINS:
                    return " Contains ";
                case STRING_COMPARISON_TYPES.sct__ENDSWITH:
                    return " Ends With ";
                case STRING_COMPARISON_TYPES.sct__STARTSWITH:
                    return " Starts With ";
                case STRING_COMPARISON_TYPES.sct__EQUALS:
                    return "=";
                default:
                    return "{unknown: " + stringComparisonType + "}";
            }
        }

        //----------------------------------------------------------------
        public abstract string ToCustomStringForAssociationsForm();
    }
}
