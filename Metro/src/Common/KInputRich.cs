/*
 * Shows a multi-line text window whose text is typed or loaded from a file; Confirm hands
 * non-empty text, with UserData, to OnInput, and every button except Import closes the window.
 */
using AppUI.Common;
using MaterialSkin.Controls;
using System;
using System.Windows.Forms;

namespace Metro.Common
{
    /// <summary>
    /// 多行输入
    /// </summary>
    public partial class KInputRich : MaterialForm
    {
        public KInputRich()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passed back unchanged as OnInput's first argument.
        /// </summary>
        public object UserData;

        public Action<object, string> OnInput;
        public string EmptyText
        {
            get { return txt_Input.EmptyTextTip; }
            set { txt_Input.EmptyTextTip = value; }
        }
        private void btn_Import_Click(object sender, EventArgs e)
        {
            txt_Input.Text = KTool.ChoseFileAndReadText(EFilter.Txt);
        }

        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            // Empty text skips the callback, so confirming an empty box acts like Cancel.
            if (!string.IsNullOrEmpty(txt_Input.Text))
            {
                OnInput?.Invoke(UserData, txt_Input.Text);
            }
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
