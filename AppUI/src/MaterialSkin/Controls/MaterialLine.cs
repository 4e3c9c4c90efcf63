using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 横线, 实线或虚线, 背景可透明.
    /// </summary>
    public class MaterialLine : Control
    {
        private bool isDashedLine;
        private Color lineColor = Color.Silver;
        private int lineHeight = 1;

        public MaterialLine()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
        }

        public bool IsDashedLine
        {
            get { return isDashedLine; }
            set { isDashedLine = value; Invalidate(); }
        }
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; Invalidate(); }
        }
        public int LineHeight
        {
            get { return lineHeight; }
            set { lineHeight = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(lineColor, lineHeight))
            {
                if (isDashedLine)
                    pen.DashStyle = DashStyle.Dash;
                float y = Height / 2f;
                e.Graphics.DrawLine(pen, 0, y, Width, y);
            }
        }
    }
}
