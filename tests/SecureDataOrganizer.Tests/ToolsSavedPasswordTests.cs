using System.Windows.Forms;
using SecureDataOrganizerApp;
using Xunit;
using static SecureDataOrganizer.Tests.ToolsSession;

namespace SecureDataOrganizer.Tests
{
    [Collection("Tools")]
    public class ToolsSavedPasswordTests
    {
        [Fact]
        public void ClearSavedPasswordForgetsTheRememberedPasswordAndHidesTheStatusLabel()
        {
            LogOnNewUser("pw");
            ToolStripItem statusLabel = Find<StatusStrip>(MainWindow, "statusStripMain").Items["statusBarLabelMasterPasswordIsSaved"];
            SavedPasswordManager.SavedPassword = "pw";
            SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__5_MINUTES);
            Application.DoEvents();
            Assert.True(statusLabel.Visible);

            ClickMenu("mnuToolsForgetSavedPassword");
            Application.DoEvents();
            Assert.False(SavedPasswordManager.IsPasswordSaved);
            Assert.Null(SavedPasswordManager.getActivePasswordSaveDuration());
            Assert.False(statusLabel.Visible);
        }

        [Fact]
        public void RememberingAlwaysEndsARunningCountdown()
        {
            SavedPasswordManager.SavedPassword = "pw";
            SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__1_MINUTE);
            SavedPasswordManager.setPasswordExpireTimer(SavedPasswordManager.PASSWORD_SAVE_DURATIONS.psd__ALWAYS);

            Assert.Null(SavedPasswordManager.getActivePasswordSaveDuration());
            SavedPasswordManager.ForgetPassword(SavedPasswordManager.FORGET_PASSWORD_REASONS.fpr__SELECTED_MENU_OPTION);
        }
    }
}
