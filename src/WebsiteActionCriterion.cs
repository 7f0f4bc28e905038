/*
 * Maps one row of the WebsiteAssociation table to a criterion object and back, and decides whether
 * that criterion fires for a browser window. buildWebsiteActionCriterionFromDataRow copies every
 * column into a new instance, and populateDataRow writes the same fields back into a row. Both
 * first run ensureDataRowIsValid, which asserts the row's table name, columns and column types.
 * getActionByBrowserWindowInfo tests the window's processed caption and URL against the stored
 * search strings with the stored comparison types, and yields the action only when every keyed
 * part matches. ToString and ToCustomStringForAssociationsForm turn the same fields into display
 * text.
 */
using System;
using System.Data;

namespace SecureDataOrganizerApp
{
	/// <summary>
	///  Object: WebsiteActionCriterion
	///
	///     WebsiteActionCriterion is used to objectively define
    /// one of many criteria that a user associates with a particular SecureDataRecord.  The action
    /// is only returned if ALL related criteria check out.  This will allow
	/// the user to specify exactly which web sites will invoke a popup, and restrict which SECUREDATARECORD will
	/// be invoked for the particular website.
    ///     Each WebsiteActionCriterion object also has its own bool variables for which information in the
    /// window it will key on, while the corresponding string variables define what (if anything) they will
    /// search for.
	/// 
	/// </summary>
	internal class WebsiteActionCriterion : ActionCriterion
    {

        //
        //  Table for website associations.
        const String WEBSITEASSOCIATION_TABLE_NAME = "WebsiteAssociation";
        /// <summary>
        /// Every column named here must exist in the row's table. ensureDataRowIsValid expects
        /// boolean for both DoKeyOn columns, Int32 for both search types and BrowserTypes, and
        /// string for both search strings.
        /// </summary>
        const String WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITETITLE = "DoKeyOnWebsiteTitle";
        const String WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITEURL = "DoKeyOnWebsiteUrl";
        const String WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHTYPE = "WebsiteTitleSearchType";
        const String WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHTYPE = "WebsiteUrlSearchType";
        const String WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHSSTRING = "WebsiteTitleSearchString";
        const String WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHSTRING = "WebsiteUrlSearchString";
        const String WEBSITEASSOCIATION_COLUMN__BROWSERTYPES = "BrowserTypes";
        //
        //  These will be used to determine if this WebsiteActionCriterion will key on website URL, Title, or possible both, if both are set.
        //
        private bool m_doKeyOnWebsiteTitle;
        private bool m_doKeyOnWebsiteUrl;
        //
        //  These will be used for the type of string search and string criteria to keyon to, if the corresponding 'm_doKeyOnWebsite_'
        // is set to TRUE
        //
        private STRING_COMPARISON_TYPES m_websiteTitleSearchType;
        private STRING_COMPARISON_TYPES m_websiteUrlSearchType;
        /// <summary>
        /// A search string is only read by getActionByBrowserWindowInfo when its matching flag is
        /// set, and it is asserted non-null at that point.
        /// </summary>
        private string m_websiteTitleSearchString;
        private string m_websiteUrlSearchString;
		/// <summary>
		/// Stays -1 until the BrowserTypes property or a loaded row sets it. It goes out to and
		/// back from the BrowserTypes column, but the matching method does not read it.
		/// </summary>
		private int m_browserTypes = -1;


        /// <summary>
        /// Returns null when the validity check fails, and otherwise a fully populated instance.
        /// Each column is cast directly, so a DBNull in any column throws InvalidCastException
        /// instead of producing a default value.
        /// </summary>
        public static WebsiteActionCriterion buildWebsiteActionCriterionFromDataRow(DataRow dataRow)
        {
            if (!ensureDataRowIsValid(dataRow))
            {
                ErrorManager.Assert(false);
                return null;
            }

            WebsiteActionCriterion websiteActionCriterion = new WebsiteActionCriterion();
            websiteActionCriterion.DoKeyOnWebsiteTitle = (bool)dataRow[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITETITLE];
            websiteActionCriterion.DoKeyOnWebsiteUrl = (bool)dataRow[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITEURL];
            // The Int32 search-type columns unbox straight to the enum. A number that is not one
            // of the enum's named values is kept as it is, not rejected.
            websiteActionCriterion.WebsiteTitleSearchType = (STRING_COMPARISON_TYPES)dataRow[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHTYPE];
            websiteActionCriterion.WebsiteUrlSearchType = (STRING_COMPARISON_TYPES)dataRow[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHTYPE];
            websiteActionCriterion.WebsiteTitleSearchString = (string)dataRow[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHSSTRING];
            websiteActionCriterion.WebsiteUrlSearchString = (string)dataRow[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHSTRING];
            // Action, ID and the secure data record ID come from the columns shared with the
            // ActionCriterion base class and are set through its properties.
            websiteActionCriterion.Action = (POPUP_ACTIONS)dataRow[ACTIONCRITERION_COLUMN__ACTION];
            websiteActionCriterion.ID = (string)dataRow[ACTIONCRITERION_COLUMN__ID];
            websiteActionCriterion.SecureDataRecordID = (string)dataRow[ACTIONCRITERION_COLUMN__SECUREDATARECORDID];
			websiteActionCriterion.BrowserTypes = (int)dataRow[WEBSITEASSOCIATION_COLUMN__BROWSERTYPES];
            return websiteActionCriterion;
        }
        /// <summary>
        /// Does the reverse of buildWebsiteActionCriterionFromDataRow, writing every field into the
        /// same columns, including the base-class action, ID and record ID, so that a saved row
        /// reloads to an equal criterion. If the check fails, the row is left untouched.
        /// </summary>
        public void populateDataRow(DataRow dataRowToBePopulated)
        {
            if (!ensureDataRowIsValid(dataRowToBePopulated))
            {
                ErrorManager.Assert(false);
                return;
            }
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITETITLE] = m_doKeyOnWebsiteTitle;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITEURL] = m_doKeyOnWebsiteUrl;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHTYPE] = m_websiteTitleSearchType;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHTYPE] = m_websiteUrlSearchType;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHSSTRING] = m_websiteTitleSearchString;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHSTRING] = m_websiteUrlSearchString;
            dataRowToBePopulated[ACTIONCRITERION_COLUMN__ACTION] = m_action;
            dataRowToBePopulated[ACTIONCRITERION_COLUMN__ID] = m_id;
            dataRowToBePopulated[ACTIONCRITERION_COLUMN__SECUREDATARECORDID] = m_secureDataRecordId;
            dataRowToBePopulated[WEBSITEASSOCIATION_COLUMN__BROWSERTYPES] = m_browserTypes;
        }

        /// <summary>
        /// Runs ErrorManager.Assert over the row in this order: not null, belongs to the
        /// WebsiteAssociation table, contains each column read or written above, and each column
        /// has the expected data type. It then returns true.
        /// </summary>
        static private bool ensureDataRowIsValid(DataRow dataRow)
        {
			ErrorManager.Assert(null != dataRow);
			ErrorManager.Assert(WebsiteActionCriterion.WEBSITEASSOCIATION_TABLE_NAME.Equals(dataRow.Table.TableName));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITETITLE));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITEURL));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHTYPE));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHTYPE));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHSSTRING));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHSTRING));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__ACTION));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__ID));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(ACTIONCRITERION_COLUMN__SECUREDATARECORDID));
			ErrorManager.Assert(dataRow.Table.Columns.Contains(WEBSITEASSOCIATION_COLUMN__BROWSERTYPES));
			ErrorManager.Assert(GeneralUtilities.BOOLEAN_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITETITLE].DataType);
			ErrorManager.Assert(GeneralUtilities.BOOLEAN_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__DOKEYONWEBSITEURL].DataType);
			ErrorManager.Assert(GeneralUtilities.INT32_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHTYPE].DataType);
			ErrorManager.Assert(GeneralUtilities.INT32_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHTYPE].DataType);
			ErrorManager.Assert(GeneralUtilities.STRING_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__WEBSITETITLESEARCHSSTRING].DataType);
			ErrorManager.Assert(GeneralUtilities.STRING_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__WEBSITEURLSEARCHSTRING].DataType);
			ErrorManager.Assert(GeneralUtilities.INT32_TYPE == dataRow.Table.Columns[ACTIONCRITERION_COLUMN__ACTION].DataType);
			ErrorManager.Assert(GeneralUtilities.STRING_TYPE == dataRow.Table.Columns[ACTIONCRITERION_COLUMN__ID].DataType);
			ErrorManager.Assert(GeneralUtilities.STRING_TYPE == dataRow.Table.Columns[ACTIONCRITERION_COLUMN__SECUREDATARECORDID].DataType);
			ErrorManager.Assert(GeneralUtilities.INT32_TYPE == dataRow.Table.Columns[WEBSITEASSOCIATION_COLUMN__BROWSERTYPES].DataType);
			return true;
        }

        
        /// <summary>
        /// Returns m_action only when every keyed part of the window matches, and pa__UNDEFINED
        /// otherwise. A criterion keyed on neither title nor URL never fires, whatever the window
        /// holds.
        /// </summary>
        public POPUP_ACTIONS getActionByBrowserWindowInfo(BrowserWindowInfo browserWindowInfo)
        {
            if (!m_doKeyOnWebsiteTitle && !m_doKeyOnWebsiteUrl)
            {
                return POPUP_ACTIONS.pa__UNDEFINED;
            }
            // A part that is not keyed starts out as a match, so it cannot block the result.
            // Example: the title is keyed and the URL is not. isMatchingUrl stays true, so IsMatch
            // on the title alone decides between m_action and pa__UNDEFINED.
            bool isMatchingTitle = !m_doKeyOnWebsiteTitle;
            bool isMatchingUrl = !m_doKeyOnWebsiteUrl;
            if (m_doKeyOnWebsiteTitle)
            {
                ErrorManager.Assert(null != m_websiteTitleSearchString);
                // The title is tested against ProcessedCaption rather than any other caption form,
                // using the title's own comparison type.
                isMatchingTitle = IsMatch(m_websiteTitleSearchString, browserWindowInfo.ProcessedCaption, m_websiteTitleSearchType, true);
            }
            if (m_doKeyOnWebsiteUrl)
            {
                ErrorManager.Assert(null != m_websiteUrlSearchString);
                // The URL is tested against the window's URL with its own comparison type,
                // independently of the title test, and both results must be true.
                isMatchingUrl = IsMatch(m_websiteUrlSearchString, browserWindowInfo.URL, m_websiteUrlSearchType, true);
            }
            if (isMatchingTitle && isMatchingUrl)
            {
                return m_action;
            }
            else
            {
                return POPUP_ACTIONS.pa__UNDEFINED;
            }
        }

        // PROPERTY m_doKeyOnWebsiteTitle SET / GET
        public bool DoKeyOnWebsiteTitle
        {
            get
            {
                return m_doKeyOnWebsiteTitle;
            }
            set
            {
                // Any combination of flags is accepted. With both flags false, the criterion
                // matches no window.
                m_doKeyOnWebsiteTitle = value;
            }
        }
        // PROPERTY m_doKeyOnWebsiteUrl SET / GET
        public bool DoKeyOnWebsiteUrl
        {
            get
            {
                return m_doKeyOnWebsiteUrl;
            }
            set
            {
                m_doKeyOnWebsiteUrl = value;
            }
        }
        // PROPERTY m_websiteTitleSearchType SET / GET
        public STRING_COMPARISON_TYPES WebsiteTitleSearchType
        {
            get
            {
                return m_websiteTitleSearchType;
            }
            set
            {
                m_websiteTitleSearchType = value;
            }
        }

        // PROPERTY m_websiteUrlSearchType SET / GET
        public STRING_COMPARISON_TYPES WebsiteUrlSearchType
        {
            get
            {
                return m_websiteUrlSearchType;
            }
            set
            {
                m_websiteUrlSearchType = value;
            }
        }
        // PROPERTY m_websiteTitleSearchString SET / GET
        public string WebsiteTitleSearchString
        {
            get
            {
                return m_websiteTitleSearchString;
            }
            set
            {
                // Null is accepted here. The matching method only asserts non-null while the title
                // flag is on.
                m_websiteTitleSearchString = value;
            }
        }
        // PROPERTY m_websiteUrlSearchString SET / GET
        public string WebsiteUrlSearchString
        {
            get
            {
                return m_websiteUrlSearchString;
            }
            set
            {
                m_websiteUrlSearchString = value;
            }
        }
        public int BrowserTypes
        {
        	get { return m_browserTypes; }
        	// No range check is made; any int is stored and later written to the BrowserTypes
        	// column unchanged.
        	set { m_browserTypes = value; }
        }
        /// <summary>
        /// Example: with only the title keyed and the search string bank, the result is "Website
        /// Association: Title", then the lowercased comparison text, then "bank" in quotes. With
        /// both keyed, the title part and the URL part are joined by "; ". With neither keyed, the
        /// result is "Website Association: (no criteria specified)".
        /// </summary>
        public override string ToString()
        {
            String searchDescription = "Website Association";
            if (m_doKeyOnWebsiteTitle || m_doKeyOnWebsiteUrl)
            {
                searchDescription += ": ";
            }
            else
            {
                searchDescription += ": (no criteria specified)";
            }
            if (m_doKeyOnWebsiteTitle)
            {
                // The base helper's comparison text is lowercased and placed between the part name
                // and the quoted search string; no extra space is added here.
                searchDescription += "Title" + ActionCriterion.TranslateStringComparisonTypeSpecializedForAssociationsWithPaddingAndShortEquals(m_websiteTitleSearchType).ToLower() + "\"" + m_websiteTitleSearchString + "\"";
                // The separator is added only when a URL part will follow, so a title-only
                // description has no trailing "; ".
                if (m_doKeyOnWebsiteUrl)
                {
                    searchDescription += "; ";
                }
            }
            if (m_doKeyOnWebsiteUrl)
            {
                searchDescription += "URL" + ActionCriterion.TranslateStringComparisonTypeSpecializedForAssociationsWithPaddingAndShortEquals(m_websiteUrlSearchType).ToLower() + "\"" + m_websiteUrlSearchString + "\"";
            }
            return searchDescription;
        }

        /// <summary>
        /// Gives shorter text for the associations form, with no comparison types. It shows only
        /// the search string of the single keyed part, or, when both parts are keyed, the title
        /// string followed by a domain in parentheses.
        /// </summary>
        public override string ToCustomStringForAssociationsForm()
        {
            string customReturnValue = "Website";
            if (!m_doKeyOnWebsiteTitle && !m_doKeyOnWebsiteUrl)
            {
                customReturnValue += ": (no criteria specified)";
            }
            else
            {
                customReturnValue += ": ";
                if (m_doKeyOnWebsiteUrl && !m_doKeyOnWebsiteTitle)
                {
                    customReturnValue += m_websiteUrlSearchString;
                }
                else if (!m_doKeyOnWebsiteUrl && m_doKeyOnWebsiteTitle)
                {
                    customReturnValue += m_websiteTitleSearchString;
                }
                else // both
                {
                    // The domain comes from GeneralUtilities.RipDomainFromURL applied to the URL
                    // search string. For example, title string Login with a returned domain D
                    // gives "Website: Login (D)".
                    customReturnValue += m_websiteTitleSearchString + " (" + GeneralUtilities.RipDomainFromURL(m_websiteUrlSearchString) + ")";
                }
            }
            return customReturnValue;
        }
    }

}
