/*
 * Exposes the inner text box's lines, text and empty-text tip, plus the title label's text, as
 * public properties. Code using this control reads and sets them without touching its child
 * controls.
 */
using System.Windows.Forms;
using AppUI.Common;

namespace MaterialSkin.Controls
{
    public partial class RichTextImp : UserControl
    {
        public string[] InnerLines
        {
            get { return txt_Content.Lines; }
            set { txt_Content.Lines = value; }
        }
        public string InnerContent
        {
            get { return txt_Content.Text; }
            set { txt_Content.Text = value; }
        }
        public string InnerTitle
        {
            get { return lbl_Title.Text; }
            set { lbl_Title.Text = value; }
        }
        public string EmptyTip
        {
            get { return txt_Content.EmptyTextTip; }
            set { txt_Content.EmptyTextTip = value; }
        }
    }
}
