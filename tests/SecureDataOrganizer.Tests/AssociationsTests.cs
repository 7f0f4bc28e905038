using System.Data;
using System.IO;
using SecureDataOrganizerApp;
using Xunit;

using POPUP_ACTIONS = SecureDataOrganizerApp.ActionCriterion.POPUP_ACTIONS;
using STRING_COMPARISON_TYPES = SecureDataOrganizerApp.ActionCriterion.STRING_COMPARISON_TYPES;

namespace SecureDataOrganizer.Tests
{
    /// <summary>
    /// Website and password-window criteria. AssociationsDataInterface itself needs the main
    /// window and starts the window pollers, so the criteria go through the associations file
    /// the way it reads and writes them: its schema, its tables, its read and write modes.
    /// </summary>
    [Collection("Program")]
    public class AssociationsTests
    {
        static DataSet load(string path)
        {
            DataSet associations = new DataSet("SecureDataOrganizer_SecureDataOrganizerAssociations");
            associations.ReadXmlSchema(GeneralUtilities.getResourceAsStream("SecureDataOrganizerApp.Schema.SecureDataOrganizerAssociationsSchema.xsd"));
            associations.ReadXml(path, XmlReadMode.IgnoreSchema);
            return associations;
        }

        static DataRow newRow(DataSet associations, int containerTable)
        {
            DataTable container = associations.Tables[containerTable];
            if (container.Rows.Count == 0)
            {
                container.Rows.Add(container.NewRow());
            }
            DataRow row = associations.Tables[containerTable + 1].NewRow();
            row.SetParentRow(container.Rows[0]);
            associations.Tables[containerTable + 1].Rows.Add(row);
            return row;
        }

        static DialogActionCriterion captionCriterion(STRING_COMPARISON_TYPES searchType, string searchString)
        {
            DialogActionCriterion criterion = new DialogActionCriterion();
            criterion.Action = POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW;
            criterion.DoKeyOnDialogCaption = true;
            criterion.DialogCaptionSearchType = searchType;
            criterion.DialogCaptionSearchString = searchString;
            return criterion;
        }

        [Fact]
        public void CriteriaMatchTheirWindowsAfterARoundTripThroughTheAssociationsFile()
        {
            string path = Path.Combine(TestEnvironment.NewFolder(), "associations.xml");
            AssociationsDataInterface.CreateBlankSecureDataOrganizerAssociationsFile(path, "user",
                GeneralUtilities.GetProductCode(), GeneralUtilities.getPlatformInfoString());
            DataSet associations = load(path);
            WebsiteActionCriterion website = new WebsiteActionCriterion();
            website.ID = "w";
            website.SecureDataRecordID = "r";
            website.Action = POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW;
            website.DoKeyOnWebsiteTitle = true;
            website.WebsiteTitleSearchType = STRING_COMPARISON_TYPES.sct__STARTSWITH;
            website.WebsiteTitleSearchString = "My Bank";
            website.DoKeyOnWebsiteUrl = true;
            website.WebsiteUrlSearchType = STRING_COMPARISON_TYPES.sct__CONTAINS;
            website.WebsiteUrlSearchString = "mybank.example";
            website.populateDataRow(newRow(associations, 1));
            DialogActionCriterion dialog = captionCriterion(STRING_COMPARISON_TYPES.sct__EQUALS, "Connect to server");
            dialog.ID = "d";
            dialog.SecureDataRecordID = "r";
            dialog.Action = POPUP_ACTIONS.pa__DISPLAY_NOTIFICATION;
            dialog.DoKeyOnDomainItemText = true;
            dialog.DomainItemSearchType = STRING_COMPARISON_TYPES.sct__ENDSWITH;
            dialog.DomainItemSearchString = ".example";
            dialog.PopulateDataRow(newRow(associations, 3));
            associations.WriteXml(path, XmlWriteMode.IgnoreSchema);

            associations = load(path);
            website = WebsiteActionCriterion.buildWebsiteActionCriterionFromDataRow(associations.Tables[2].Rows[0]);
            dialog = DialogActionCriterion.BuildDialogActionCriterionFromDataRow(associations.Tables[4].Rows[0]);

            BrowserWindowInfo page = new BrowserWindowInfo();
            page.ProcessedCaption = "my bank - sign in";
            page.URL = "https://www.mybank.example/login";
            Assert.Equal(POPUP_ACTIONS.pa__OPEN_POPUP_WINDOW, website.getActionByBrowserWindowInfo(page));
            page.URL = "https://www.other.example/login";
            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, website.getActionByBrowserWindowInfo(page));

            PasswordWindowInfo window = new PasswordWindowInfo();
            window.DialogCaption = "connect to SERVER";
            window.DomainItemText = "files.example";
            Assert.Equal(POPUP_ACTIONS.pa__DISPLAY_NOTIFICATION, dialog.GetActionByPasswordWindowInfo(window));
            window.DomainItemText = "files.example.org";
            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, dialog.GetActionByPasswordWindowInfo(window));
        }

        [Fact]
        public void SearchTypesDoNotMatchAsOthersWouldAndACriterionWithoutKeysMatchesNothing()
        {
            PasswordWindowInfo window = new PasswordWindowInfo();
            window.DialogCaption = "Connect to server";

            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, captionCriterion(STRING_COMPARISON_TYPES.sct__EQUALS, "Connect").GetActionByPasswordWindowInfo(window));
            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, captionCriterion(STRING_COMPARISON_TYPES.sct__STARTSWITH, "server").GetActionByPasswordWindowInfo(window));
            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, captionCriterion(STRING_COMPARISON_TYPES.sct__ENDSWITH, "Connect").GetActionByPasswordWindowInfo(window));

            DialogActionCriterion noKeys = captionCriterion(STRING_COMPARISON_TYPES.sct__CONTAINS, "");
            noKeys.DoKeyOnDialogCaption = false;
            Assert.Equal(POPUP_ACTIONS.pa__UNDEFINED, noKeys.GetActionByPasswordWindowInfo(window));
        }
    }
}
