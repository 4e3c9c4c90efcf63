// Replacement of an outside library (the XPander controls), written from its callers
// (KItemUpload.Designer.cs and KStyleThree). Only what they use is here.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BSE.Windows.Forms
{
    /// <summary>
    /// Colours shared by Panel and XPanderPanel.
    /// </summary>
    public class CustomColors
    {
        public Color BorderColor { get; set; } = Color.FromArgb(184, 184, 184);
        public Color CaptionCloseIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionExpandIcon { get; set; } = SystemColors.ControlText;
        public Color CaptionGradientBegin { get; set; } = Color.FromArgb(252, 252, 252);
        public Color CaptionGradientEnd { get; set; } = SystemColors.ButtonFace;
        public Color CaptionGradientMiddle { get; set; } = Color.FromArgb(248, 248, 248);
        public Color CaptionText { get; set; } = SystemColors.ControlText;
        public Color InnerBorderColor { get; set; } = SystemColors.Window;
    }

    public class CustomPanelColors : CustomColors
    {
        public Color CaptionSelectedGradientBegin { get; set; } = Color.FromArgb(194, 224, 255);
        public Color CaptionSelectedGradientEnd { get; set; } = Color.FromArgb(194, 224, 255);
        public Color CollapsedCaptionText { get; set; } = SystemColors.ControlText;
        public Color ContentGradientBegin { get; set; } = SystemColors.ButtonFace;
        public Color ContentGradientEnd { get; set; } = Color.FromArgb(252, 252, 252);
    }

    public class CustomXPanderPanelColors : CustomColors
    {
        public Color BackColor { get; set; } = SystemColors.Control;
        public Color CaptionCheckedGradientBegin { get; set; }
        public Color CaptionCheckedGradientEnd { get; set; }
        public Color CaptionCheckedGradientMiddle { get; set; }
        public Color CaptionPressedGradientBegin { get; set; } = Color.FromArgb(153, 204, 255);
        public Color CaptionPressedGradientEnd { get; set; } = Color.FromArgb(153, 204, 255);
        public Color CaptionPressedGradientMiddle { get; set; } = Color.FromArgb(153, 204, 255);
        public Color CaptionSelectedGradientBegin { get; set; } = Color.FromArgb(194, 224, 255);
        public Color CaptionSelectedGradientEnd { get; set; } = Color.FromArgb(194, 224, 255);
        public Color CaptionSelectedGradientMiddle { get; set; } = Color.FromArgb(194, 224, 255);
        public Color CaptionSelectedText { get; set; } = SystemColors.ControlText;
        public Color FlatCaptionGradientBegin { get; set; } = Color.FromArgb(248, 248, 248);
        public Color FlatCaptionGradientEnd { get; set; } = Color.FromArgb(252, 252, 252);
    }

    /// <summary>
    /// Colour table of an XPanderPanelList; the callers only assign null.
    /// </summary>
    public class PanelColors
    {
    }

    internal static class Painter
    {
        /// <summary>
        /// Fills rect with a begin-middle-end gradient (middle may be Color.Empty).
        /// </summary>
        public static void Gradient(Graphics g, Rectangle rect, Color begin, Color middle, Color end, LinearGradientMode mode)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(rect, begin, end, mode))
            {
                if (!middle.IsEmpty)
                {
                    brush.InterpolationColors = new ColorBlend
                    {
                        Colors = new[] { begin, middle, end },
                        Positions = new[] { 0f, 0.5f, 1f },
                    };
                }
                g.FillRectangle(brush, rect);
            }
        }
    }
}
