using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 复选框; ShowBlueCheckBox 时画蓝色的勾选框.
    /// </summary>
    public class MaterialCheckBox : CheckBox
    {
        private static readonly Color BlueColor = Color.FromArgb(30, 136, 229);
        private const int BoxSize = 13;
        private bool showBlueCheckBox;

        public bool ShowBlueCheckBox
        {
            get { return showBlueCheckBox; }
            set
            {
                showBlueCheckBox = value;
                SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, value);
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!showBlueCheckBox)
            {
                base.OnPaint(e);
                return;
            }
            var g = e.Graphics;
            var color = Enabled ? BlueColor : SystemColors.GrayText;
            var box = new Rectangle(1, (Height - BoxSize) / 2, BoxSize, BoxSize);
            if (Checked)
            {
                using (var b = new SolidBrush(color))
                    g.FillRectangle(b, box);
                using (var pen = new Pen(Color.White, 2))
                {
                    g.DrawLines(pen, new[]
                    {
                        new Point(box.Left + 3, box.Top + 6),
                        new Point(box.Left + 5, box.Top + 9),
                        new Point(box.Left + 10, box.Top + 3)
                    });
                }
            }
            else
            {
                using (var b = new SolidBrush(Color.White))
                    g.FillRectangle(b, box);
                using (var pen = new Pen(color))
                    g.DrawRectangle(pen, box);
            }
            var textRect = new Rectangle(box.Right + 4, 0, Width - box.Right - 4, Height);
            TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
        }
    }
}
