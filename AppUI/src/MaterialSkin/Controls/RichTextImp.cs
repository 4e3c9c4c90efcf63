/*
 * Handles the control's buttons and counter. Import replaces the content with a chosen file's
 * lines, and clean empties it. Every text change refreshes the line-count label.
 */
using AppUI.Common;
using System;
using System.IO;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public partial class RichTextImp : UserControl
    {
        public RichTextImp()
        {
            InitializeComponent();
            // Set after InitializeComponent so this limit replaces the designer's MaxLength.
            txt_Content.MaxLength = int.MaxValue;
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            string path = KTool.ChoseFileToOpen(EFilter.CsvTxt);
            // A cancelled dialog gives null or empty, which leaves the content unchanged.
            if (string.IsNullOrEmpty(path))
                return;
            txt_Content.Lines = File.ReadAllLines(path);
        }

        private void btn_Clean_Click(object sender, EventArgs e)
        {
            txt_Content.Text = string.Empty;
        }

        private void txt_Content_TextChanged(object sender, EventArgs e)
        {
            // An empty box counts 0 lines.
            lbl_Total.Text = $"共{txt_Content.Lines.Length}行";
        }
    }
}
