using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace SecureDataOrganizerApp
{
    /// <summary>
    /// Prints a record's name, type, description and dates, and its secret data items when the
    /// user asks for them and gives the master password. A preview shows the pages first. A
    /// print that reaches a printer stamps the record's printed-on date.
    /// </summary>
    class SidePanel_PrintRecord_UserControl : SidePanel_RecordBase_UserControl
    {
        #region Windows Form Designer generated code
        private Label lblExplanation;
        private CheckBox chkIncludeSecretData;
        private Label lblPrintedOn;
        private Button btnPrintPreview;
        private Button btnPrint;
        private PrintDocument printDocument;

        private void InitializeComponent()
        {
            this.lblExplanation = new Label();
            this.chkIncludeSecretData = new CheckBox();
            this.btnPrintPreview = new Button();
            this.btnPrint = new Button();
            this.printDocument = new PrintDocument();
            this.SuspendLayout();
            // 
            // lblExplanation
            // 
            this.lblExplanation.Height = 80;
            this.lblExplanation.Name = "lblExplanation";
            this.lblExplanation.Text = "Prints the name, type, description and dates of this Secure Data Record. " +
                "Its Secret Data is printed only when included, after your Master Password.";
            addToStack(this.lblExplanation);
            // 
            // chkIncludeSecretData
            // 
            this.chkIncludeSecretData.AutoSize = true;
            this.chkIncludeSecretData.Name = "chkIncludeSecretData";
            this.chkIncludeSecretData.Text = "Include the &Secret Data";
            addToStack(this.chkIncludeSecretData);
            // 
            // lblPrintedOn
            // 
            this.lblPrintedOn = addValueLabel("lblPrintedOn");
            // 
            // btnPrintPreview, btnPrint
            // 
            this.btnPrintPreview.Name = "btnPrintPreview";
            this.btnPrintPreview.Text = "Print Pre&view...";
            this.btnPrintPreview.Click += new EventHandler(this.btnPrintPreview_Click);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "&Print...";
            this.btnPrint.Click += new EventHandler(this.btnPrint_Click);
            addButtonRow(this.btnPrint, this.btnPrintPreview);
            // 
            // printDocument
            // 
            this.printDocument.BeginPrint += new PrintEventHandler(this.printDocument_BeginPrint);
            this.printDocument.PrintPage += new PrintPageEventHandler(this.printDocument_PrintPage);
            this.printDocument.EndPrint += new PrintEventHandler(this.printDocument_EndPrint);
            // 
            // SidePanel_PrintRecord_UserControl
            // 
            this.Name = "SidePanel_PrintRecord_UserControl";
            this.ResumeLayout(false);
        }
        #endregion

        private readonly Font m_titleFont = new Font("Tahoma", 14F, FontStyle.Bold);
        private readonly Font m_bodyFont = new Font("Tahoma", 10F);
        /// <summary>
        /// The text the next page starts with; the first page also carries the record's name.
        /// </summary>
        private string m_textLeftToPrint;
        private bool m_isFirstPage;

        public SidePanel_PrintRecord_UserControl(SecureDataRecord secureDataRecord, Dictionary<SecureDataOrganizerParameters.SECURE_DATA_MANAGER_PARAMETERS, object> parameters)
            : base(secureDataRecord, parameters)
        {
            ErrorManager.Assert(secureDataRecord != null);
            InitializeComponent();
            lblHeading.Text = m_secureDataRecord.Name;
            showPrintedOn();
        }

        private void showPrintedOn()
        {
            lblPrintedOn.Text = "Last printed: " + formatDate(m_secureDataRecord.PrintedOn);
        }

        /// <summary>
        /// False when the secret data is wanted but the master password request was cancelled.
        /// </summary>
        private bool prepareToPrint()
        {
            printDocument.DocumentName = m_secureDataRecord.Name;
            return !chkIncludeSecretData.Checked
                || requestSecretData("Your Master Password is required to print the Secret Data of \"" + m_secureDataRecord.Name + "\".");
        }

        private void btnPrintPreview_Click(object sender, EventArgs e)
        {
            if (prepareToPrint())
            {
                using (PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog())
                {
                    printPreviewDialog.Document = printDocument;
                    printPreviewDialog.Size = new Size(600, 700);
                    printPreviewDialog.Text = "Print Preview - " + m_secureDataRecord.Name;
                    printPreviewDialog.ShowDialog(this.FindForm());
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (prepareToPrint())
            {
                using (PrintDialog printDialog = new PrintDialog())
                {
                    printDialog.Document = printDocument;
                    printDialog.UseEXDialog = true;
                    if (printDialog.ShowDialog(this.FindForm()) == DialogResult.OK)
                    {
                        // Mono's preview leaves its own print controller on the document.
                        printDocument.PrintController = new StandardPrintController();
                        printDocument.Print();
                    }
                }
            }
        }

        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Type: " + SecureDataRecordTypeManager.translateSecureDataRecordType(m_secureDataRecord.Type));
            text.AppendLine("Description: " + m_secureDataRecord.Description);
            text.AppendLine();
            text.AppendLine("Created: " + formatDate(m_secureDataRecord.CreatedOn));
            text.AppendLine("Modified: " + formatDate(m_secureDataRecord.ModifiedOn));
            text.AppendLine("Last printed: " + formatDate(m_secureDataRecord.PrintedOn));
            if (chkIncludeSecretData.Checked && m_secureDataRecord.HasBeenDecrypted)
            {
                text.AppendLine();
                text.AppendLine("Secret Data");
                foreach (string itemName in getSecretDataItemNames(m_secureDataRecord.Type))
                {
                    text.AppendLine(itemName + ": " + getDecryptedItemText(itemName));
                }
            }
            m_textLeftToPrint = text.ToString();
            m_isFirstPage = true;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            RectangleF area = e.MarginBounds;
            if (!printDocument.PrintController.IsPreview)
            {
                // Mono lays out a printer's text in points whatever the page unit, so a print is
                // drawn in points, its margins (hundredths of an inch) converted.
                e.Graphics.PageUnit = GraphicsUnit.Point;
                area = new RectangleF(area.X * 0.72f, area.Y * 0.72f, area.Width * 0.72f, area.Height * 0.72f);
            }
            if (m_isFirstPage)
            {
                e.Graphics.DrawString(m_secureDataRecord.Name, m_titleFont, Brushes.Black, area);
                float titleHeight = e.Graphics.MeasureString(m_secureDataRecord.Name, m_titleFont, (int)area.Width).Height + 10;
                area.Y += titleHeight;
                area.Height -= titleHeight;
                m_isFirstPage = false;
            }
            int charactersOnPage, linesOnPage;
            e.Graphics.MeasureString(m_textLeftToPrint, m_bodyFont, area.Size, StringFormat.GenericDefault, out charactersOnPage, out linesOnPage);
            e.Graphics.DrawString(m_textLeftToPrint.Substring(0, charactersOnPage), m_bodyFont, Brushes.Black, area);
            m_textLeftToPrint = m_textLeftToPrint.Substring(charactersOnPage);
            e.HasMorePages = (m_textLeftToPrint.Length > 0);
        }

        /// <summary>
        /// Only a print, not a preview, counts as printed. (Mono reports every print as one to
        /// a file, so the print controller tells a preview.)
        /// </summary>
        private void printDocument_EndPrint(object sender, PrintEventArgs e)
        {
            m_textLeftToPrint = null;
            if (!printDocument.PrintController.IsPreview)
            {
                SecureDataRecordsDataInterface secureDataRecordsDataInterface = SecureDataRecordsDataInterface.GetSecureDataRecordsDataInterface();
                secureDataRecordsDataInterface.updateSecureDataRecordDatePropertyToNow(m_secureDataRecord, SecureDataRecordsDataInterface.DATE_PROPERTY_TYPES.dpt__PRINTEDON);
                secureDataRecordsDataInterface.SaveDataSetToXML();
                showPrintedOn();
            }
        }

        public override void handlePostUnlockWindowActions()
        {
            btnPrint.Focus();
        }

        public override string getHelpText()
        {
            return "Click \"Print Preview\" to see the pages, or \"Print\" to choose a printer and print.\n" +
                   "Check \"Include the Secret Data\" to print it too; your Master Password is asked for.\n" +
                   "Keep printed Secret Data in a safe place.";
        }
    }
}
