using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 只能输入小数的文本框.
    /// </summary>
    public class TextBoxFloat : TextBox
    {
        public TextBoxFloat(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// 文本不是数字时为 0; 按固定格式读写, 如 "1.08".
        /// </summary>
        public float FloatValue
        {
            get
            {
                float v;
                return float.TryParse(Text, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
            }
            set { Text = value.ToString(CultureInfo.InvariantCulture); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c) && !char.IsDigit(c) && c != '.' && c != '-')
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
