using System.ComponentModel;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 只能输入数字的文本框.
    /// </summary>
    public class TextBoxInt : TextBox
    {
        public TextBoxInt(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// 文本不是整数时为 0.
        /// </summary>
        public int IntValue
        {
            get
            {
                int v;
                return int.TryParse(Text, out v) ? v : 0;
            }
            set { Text = value.ToString(); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
