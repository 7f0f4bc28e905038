/*
 * Stores a password-window rule that checks a dialog caption and/or a domain item text against
 * search strings and yields the rule's action when every enabled check passes. Instances are built
 * from and written back to rows of the PasswordWindowAssociation table, with the column set and
 * types checked before each transfer. GetActionByPasswordWindowInfo does the matching through the
 * base class IsMatch, always case-insensitive. Two text forms summarise the rule: ToString names
 * each comparison kind, while ToCustomStringForAssociationsForm shows only the search strings.
 */
using System;
using System.Data;
using System.Globalization;

namespace SecureDataOrganizerApp
{
    class DialogActionCriterion : ActionCriterion
    {
        /// <summary>
        /// Checked against the row's table name before any field is read or written.
        /// </summary>
        private const string PASSWORDWINDOWASSOCIATION_TABLE_NAME                      = "PasswordWindowAssociation";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDIALOGCAPTION    = "DoKeyOnDialogCaption";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDOMAINITEMTEXT   = "DoKeyOnDomainItemText";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHTYPE = "DialogCaptionSearchType";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHTYPE    = "DomainItemSearchType";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHSSTRING = "DialogCaptionSearchString";
        private const string PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHSTRING    = "DomainItemSearchString";

        /// <summary>
        /// These two flags switch each test on; with both off the rule never returns an action.
        /// </summary>
        private bool m_doKeyOnDialogCaption;
        private bool m_doKeyOnDomainItemText;
        /// <summary>
        /// Held as enums here but stored in Int32 columns of the row.
        /// </summary>
        private STRING_COMPARISON_TYPES m_dialogCaptionSearchType;
        private STRING_COMPARISON_TYPES m_domainItemSearchType;
        private string m_dialogCaptionSearchString;
        private string m_domainItemSearchString;

        //----------------------------------------------------------------
        public static DialogActionCriterion BuildDialogActionCriterionFromDataRow(DataRow dataRow)
        {
            // The column checks report through the assertions inside ensureDataRowIsValid, which
            // returns true once they have run.
            if (!ensureDataRowIsValid(dataRow))
            {
                ErrorManager.Assert(false);
                return null;
            }

            DialogActionCriterion passwordWindowAssociationToBeReturned = new DialogActionCriterion();
            passwordWindowAssociationToBeReturned.DoKeyOnDialogCaption    =      (bool)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDIALOGCAPTION];
            passwordWindowAssociationToBeReturned.DoKeyOnDomainItemText   =      (bool)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDOMAINITEMTEXT];
            passwordWindowAssociationToBeReturned.DialogCaptionSearchType = (STRING_COMPARISON_TYPES)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHTYPE];
            passwordWindowAssociationToBeReturned.DomainItemSearchType    = (STRING_COMPARISON_TYPES)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHTYPE];
            passwordWindowAssociationToBeReturned.DialogCaptionSearchString  =                 (string)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHSSTRING];
            passwordWindowAssociationToBeReturned.DomainItemSearchString     =                 (string)dataRow[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHSTRING];


            passwordWindowAssociationToBeReturned.Action          = (POPUP_ACTIONS)dataRow[ACTIONCRITERION_COLUMN__ACTION];
            passwordWindowAssociationToBeReturned.ID              =         (string)dataRow[ACTIONCRITERION_COLUMN__ID];
            passwordWindowAssociationToBeReturned.SecureDataRecordID = (string)dataRow[ACTIONCRITERION_COLUMN__SECUREDATARECORDID];

            return passwordWindowAssociationToBeReturned;
        }

        //----------------------------------------------------------------
        public void PopulateDataRow(DataRow dataRowToBePopulated)
        {
            if (!ensureDataRowIsValid(dataRowToBePopulated))
            {
                ErrorManager.Assert(false);
                return;
            }

            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDIALOGCAPTION]    = m_doKeyOnDialogCaption;
            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDOMAINITEMTEXT]   = m_doKeyOnDomainItemText;
            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHTYPE] = m_dialogCaptionSearchType;
            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHTYPE]    = m_domainItemSearchType;
            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHSSTRING]  = m_dialogCaptionSearchString;
            dataRowToBePopulated[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHSTRING]      = m_domainItemSearchString;


            dataRowToBePopulated[ACTIONCRITERION_COLUMN__ACTION] = m_action;
            dataRowToBePopulated[ACTIONCRITERION_COLUMN__ID] = m_id;
            dataRowToBePopulated[ACTIONCRITERION_COLUMN__SECUREDATARECORDID] = m_secureDataRecordId;
        }

        //----------------------------------------------------------------
        private static bool ensureDataRowIsValid(DataRow dataRow)
        {
            ErrorManager.Assert(dataRow != null);

            // string.Equals here is ordinal and case-sensitive, so the name must match exactly.
            ErrorManager.Assert(PASSWORDWINDOWASSOCIATION_TABLE_NAME.Equals(dataRow.Table.TableName));

            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDIALOGCAPTION));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDOMAINITEMTEXT));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHTYPE));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHTYPE));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHSSTRING));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHSTRING));

            ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__ACTION));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__ID));
            ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__SECUREDATARECORDID));

            // The expected types match the casts in BuildDialogActionCriterionFromDataRow.
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDIALOGCAPTION].DataType    == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DOKEYONDOMAINITEMTEXT].DataType   == GeneralUtilities.BOOLEAN_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHTYPE].DataType == GeneralUtilities.INT32_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHTYPE].DataType    == GeneralUtilities.INT32_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DIALOGCAPTIONSEARCHSSTRING].DataType  == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[PASSWORDWINDOWASSOCIATION_COLUMN__DOMAINITEMSEARCHSTRING].DataType     == GeneralUtilities.STRING_TYPE);


            ErrorManager.Assert(dataRow.Table.Columns[ACTIONCRITERION_COLUMN__ACTION].DataType                     == GeneralUtilities.INT32_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[ACTIONCRITERION_COLUMN__ID].DataType                         == GeneralUtilities.STRING_TYPE);
            ErrorManager.Assert(dataRow.Table.Columns[ACTIONCRITERION_COLUMN__SECUREDATARECORDID].DataType         == GeneralUtilities.STRING_TYPE);

            return true;
        }

        //----------------------------------------------------------------
        public POPUP_ACTIONS GetActionByPasswordWindowInfo(PasswordWindowInfo passwordWindowInfo)
        {
            // Without this, a rule with no tests would pass both checks below and match every
            // window.
            if (!m_doKeyOnDialogCaption && !m_doKeyOnDomainItemText)
            {
                return POPUP_ACTIONS.pa__UNDEFINED;
            }

            // A disabled test starts as passed, so only the enabled tests can fail the AND below.
            bool isDialogCaptionMatch = !m_doKeyOnDialogCaption;
            bool isDomainItemMatch    = !m_doKeyOnDomainItemText;

            if (m_doKeyOnDialogCaption)
            {
                ErrorManager.Assert(m_dialogCaptionSearchString != null);
                // Case-insensitive under the current culture; a null caption fails because the
                // search string is non-null.
                isDialogCaptionMatch = IsMatch(m_dialogCaptionSearchString, passwordWindowInfo.DialogCaption, m_dialogCaptionSearchType, ignoreCase: true);
            }

            if (m_doKeyOnDomainItemText)
            {
                ErrorManager.Assert(m_domainItemSearchString != null);
                isDomainItemMatch = IsMatch(m_domainItemSearchString, passwordWindowInfo.DomainItemText, m_domainItemSearchType, ignoreCase: true);
            }


            if (isDialogCaptionMatch && isDomainItemMatch)
            {
                return m_action;
            }

            // pa__UNDEFINED means "this rule did not match", distinct from PA__DO_NOTHING, which a
            // matching rule can return.
            return POPUP_ACTIONS.pa__UNDEFINED;
        }

        //----------------------------------------------------------------
        public bool DoKeyOnDialogCaption
        {
            get { return m_doKeyOnDialogCaption; }
            set { m_doKeyOnDialogCaption = value; }
        }

        //----------------------------------------------------------------
        public bool DoKeyOnDomainItemText
        {
            get { return m_doKeyOnDomainItemText; }
            set { m_doKeyOnDomainItemText = value; }
        }

        //----------------------------------------------------------------
        public STRING_COMPARISON_TYPES DialogCaptionSearchType
        {
            get { return m_dialogCaptionSearchType; }
            set { m_dialogCaptionSearchType = value; }
        }

        //----------------------------------------------------------------
        public STRING_COMPARISON_TYPES DomainItemSearchType
        {
            get { return m_domainItemSearchType; }
            set { m_domainItemSearchType = value; }
        }

        //----------------------------------------------------------------
        public string DialogCaptionSearchString
        {
            get { return m_dialogCaptionSearchString; }
            set { m_dialogCaptionSearchString = value; }
        }
        //----------------------------------------------------------------
        public string DomainItemSearchString
        {
            get { return m_domainItemSearchString; }
            set { m_domainItemSearchString = value; }
        }

        //----------------------------------------------------------------
        public override string ToString()
        {
            string toStringToBeReturned = "Password Window Association";

            if (m_doKeyOnDialogCaption || m_doKeyOnDomainItemText)
            {
                toStringToBeReturned += ": ";
            }
            else
            {
                toStringToBeReturned += ": (no criteria specified)";
            }

            if (m_doKeyOnDialogCaption)
            {
                // Only the comparison label is lower-cased; the search string keeps its case
                // inside the quotes.
                toStringToBeReturned += ("Title" + TranslateStringComparisonTypeSpecializedForAssociationsWithPaddingAndShortEquals(m_dialogCaptionSearchType).ToLower(CultureInfo.CurrentCulture) + "\"" + m_dialogCaptionSearchString + "\"");
                if (m_doKeyOnDomainItemText)
                {
                    // The separator is added only when a domain part follows.
                    toStringToBeReturned += "; ";
                }
            }

            if (m_doKeyOnDomainItemText)
            {
                toStringToBeReturned += ("Domain" + TranslateStringComparisonTypeSpecializedForAssociationsWithPaddingAndShortEquals(m_domainItemSearchType).ToLower(CultureInfo.CurrentCulture) + "\"" + m_domainItemSearchString + "\"");
            }

            return toStringToBeReturned;
        }

        //----------------------------------------------------------------
        public override string ToCustomStringForAssociationsForm()
        {
            string toStringToBeReturned = "Password Window";

            if (m_doKeyOnDialogCaption || m_doKeyOnDomainItemText)
            {
                toStringToBeReturned += ": ";
            }
            else
            {
                toStringToBeReturned += ": (no criteria specified)";
            }

            if (m_doKeyOnDialogCaption)
            {
                toStringToBeReturned += m_dialogCaptionSearchString;
                if (m_doKeyOnDomainItemText)
                {
                    toStringToBeReturned += " ";
                }
            }

            if (m_doKeyOnDomainItemText)
            {
                // The domain string is bracketed only when it follows a caption string.
                if (m_doKeyOnDialogCaption)
                {
                    toStringToBeReturned += "(" + m_domainItemSearchString + ")";
                }
                else
                {
                    toStringToBeReturned += m_domainItemSearchString;
                }
            }

            return toStringToBeReturned;
        }
    }
}
