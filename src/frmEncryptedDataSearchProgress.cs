using System.Collections.Generic;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    // SKELETON: to be written.
    class frmEncryptedDataSearchProgress : Form
    {
        public frmEncryptedDataSearchProgress(List<ListViewItem> storage, byte[] masterPasswordCleartextBytes, ListViewGroup secretDataFoundGroup, ListViewGroup bothFoundGroup, string[] searchStrings)
        {
        }
        public bool WasCancelled { get { return false; } }
        public int SecretDataFoundCount { get { return 0; } }
        public void UpdateProgress(string recordName) { }
    }
}
