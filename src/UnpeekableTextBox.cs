using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// A text box whose window text cannot be read through WM_GETTEXT by other programs. Its
    /// content is read through UnpeekableText.
    /// </summary>
    class UnpeekableTextBox : TextBox
    {
        #region Constructors
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public UnpeekableTextBox()
        {
            InitializeComponent();
        }
        #endregion
        
        #region Interpretation of Messages Sent by Windows
        // inspiration from http://www.codeproject.com/KB/fileops/peek_protect.aspx
        //
        // To handle Windows messages, we override a method called WndProc, 
        // which is defined on Control in the .NET Framework.
        //
        // WndProc is defined as taking a Message as an argument, 
        // so we don't need to worry about capturing that. 
        // The Message class is a wrapper around the windows Message Structure 
        // and contains msg and wparam and lparam as children fields 
        // which are exposed as C# properties. 
        //
        // Once you have determined that you've received a message you are 
        // interested in, you need to remember you also need to pass it on to 
        // the Control for default handling and Windows expects to receive. 
        // To do this you simply pass it to the WndProc in the Base class to 
        // do the default handling. If you don't do this you could potentially
        // break the control.
        //
        private const int WM_GETTEXT = 0x000D;

        private Boolean filterWmGetText = true;
        
        /// <summary>
        /// Swallows requests for the window text unless the text is being read internally.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)      
        {
            // Only WM_GETTEXT is intercepted. Every other message goes to the base handler so the
            // control keeps working.
            if( m.Msg == WM_GETTEXT )
            {
                if( filterWmGetText )
                {
                    // Do not pass the message on, so no text is returned
                    // to the requester.
                    //
                    return;
                }
                else
                {
                    base.WndProc( ref m );  // normal
                }
            }
            else
            {
                base.WndProc( ref m );  // normal
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        #region Spoofing Methods
        //
        // Spoofing Methods
        //

        private String m_unpeekableTextString;
        public String UnpeekableText
        {
            get
            {
                // Returns an empty string until the text has changed at least once.
                return m_unpeekableTextString == null ? String.Empty : m_unpeekableTextString;
            }
        }

        protected override void OnTextChanged( EventArgs e )
        {
            // Reading Text sends WM_GETTEXT to this same window, so the filter is lifted just for
            // this read and the value is cached. It is restored before the base handler runs so
            // listeners reading Text do not get the real content.
            filterWmGetText = false;
            m_unpeekableTextString = this.Text;  // this.Text works at this line
            filterWmGetText = true;
            base.OnTextChanged( e );
        }
        #endregion
    }
}
