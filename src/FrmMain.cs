/*
 * Declares the main window form's state: references to the records and associations data
 * interfaces, a handler for record data model changes, delegate instances for poller-thread and
 * update-check results, a side panel view manager, and flags and cached values for the window's
 * view and interaction state.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web.Security;
using System.Windows.Forms;
using System.Net.Sockets;
using Microsoft.Win32;

namespace SecureDataOrganizerApp {
    //==========
    //Main app window

    internal partial class frmMain : Form {
        //============
        #region Private constant declarations

        private const int LEFT_INSET_FOR_FINDNOW_BUTTON_TOOLTIP = 300;
        #endregion
        //============
        #region Member variables

        private SecureDataRecordsDataInterface m_secureDataRecordsDataInterface;
        private AssociationsDataInterface m_assocationsDataInterface;

        private GROUP_BY_TYPES m_activeGroupByType;

        SecureDataRecordsDataInterface.DataModelChangedHandler m_secureDataRecordsEventChangedHandler;

        private DelegateHandleBrowserOrPasswordPollerThreadEvent m_delegateHandleBrowserOrPasswordPollerThreadEvent;
        /// <summary>
        /// This delegate field and the one for update-check results are public, so code outside the
        /// form can read or replace them.
        /// </summary>
        public DelegateHandleUpdatePasswordIsRememberedStatusLabelVisibility m_delegateHandleUpdatePasswordIsRememberedStatusLabelVisibility;

        public DelegateHandleCheckForUpdateResult m_delegateHandleCheckForUpdateResult;

        private SidePanelViewManager m_sidePanelViewManager;

        /// <summary>
        /// Every bool field from here down starts as false when the form is constructed and stays
        /// that way until assigned.
        /// </summary>
        private bool m_isUpdatingColumnWidthsProgramatically;
        private bool m_isUpdatingFindTextProgramatically;
        private bool m_isFatalError;
        private bool m_windowIsLockedDueToSplitterMouseDown;
        private bool m_hasBeenPositionedOnScreen;
        private bool m_isListviewInLargeIconViewBecauseOfNoResults;
        /// <summary>
        /// Starts at 0, the first column, until another index is assigned.
        /// </summary>
        private int m_activeSortColumnIndex;
        private bool m_isHandlingEnterForOpen;
        private bool m_isMovingFindToolbar;
        private LinearGradientBrush lb;
        private bool m_lastBalloonTipShownWasToGetNewVersion;
        private bool m_groupByName;
        private bool m_groupByType;
        private bool m_isMinimizedToSystemTray;
        private bool m_lastListViewViewWasTiles;
        /// <summary>
        /// Null until a control reference is stored.
        /// </summary>
        private Control m_focusedControlPriorToSplitterAction;
        private LogonUserControl m_logonUserControl;
        private bool m_mainDataAreaDisplayed;
        private bool m_isSearchFilterApplied;
        /// <summary>
        /// Null until a list is assigned.
        /// </summary>
        private List<ListViewItem> m_listViewItemsSearchStorage; //used to cache the items when a data search view is applied such that it can be removed

        #endregion
        
    }
}
