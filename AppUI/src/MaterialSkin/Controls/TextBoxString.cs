using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 文本框: 为空时显示提示文字, 按回车时触发 OnEnter.
    /// </summary>
    public class TextBoxString : TextBox
    {
        // 提示文字用一个子标签显示 (Mono 下 TextBox 不走 OnPaint)
        private readonly Label lbl_Tip = new Label();
        private string emptyTextTip;

        public TextBoxString(IContainer container)
        {
            container.Add(this);
            MaxLength = int.MaxValue;
            lbl_Tip.AutoSize = false;
            lbl_Tip.ForeColor = SystemColors.GrayText;
            lbl_Tip.Location = new Point(1, 1);
            lbl_Tip.Cursor = Cursors.IBeam;
            lbl_Tip.Visible = false;
            lbl_Tip.Click += (s, e) => Focus();
            Controls.Add(lbl_Tip);
        }

        /// <summary>
        /// 回车时触发.
        /// </summary>
        public new event Action<TextBoxString> OnEnter;

        /// <summary>
        /// 文本为空时显示的提示, 可为 null.
        /// </summary>
        public string EmptyTextTip
        {
            get { return emptyTextTip; }
            set
            {
                emptyTextTip = value;
                lbl_Tip.Text = value;
                UpdateTip();
            }
        }

        private void UpdateTip()
        {
            lbl_Tip.BackColor = BackColor;
            lbl_Tip.Font = Font;
            lbl_Tip.Size = new Size(Math.Max(0, ClientSize.Width - 2), Font.Height + 2);
            lbl_Tip.Visible = !string.IsNullOrEmpty(emptyTextTip) && TextLength == 0;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            UpdateTip();
            base.OnTextChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateTip();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            UpdateTip();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter)
            {
                if (!Multiline)
                    e.SuppressKeyPress = true;
                OnEnter?.Invoke(this);
            }
        }
    }
}
