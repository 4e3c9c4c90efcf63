using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin
{
    /// <summary>
    /// 轻提示: 在控件中央显示一小段文字, 过一会自己关闭.
    /// </summary>
    public static class MessageTip
    {
        /// <summary>
        /// delay 小于 0 时的显示时长 (毫秒).
        /// </summary>
        private const int DefaultDelay = 1500;

        /// <summary>
        /// A green tip. A delay below 0 means 1500 ms, and a delay of 0 closes the tip on the first
        /// 20 ms tick. floating defaults to true.
        /// </summary>
        public static void ShowOk(Control owner, string text, int delay = -1, bool? floating = null)
        {
            Show(owner, text, delay, floating, "✔", Color.FromArgb(240, 249, 235), Color.FromArgb(103, 194, 58));
        }

        public static void ShowWarning(Control owner, string text, int delay = -1, bool? floating = null)
        {
            Show(owner, text, delay, floating, "!", Color.FromArgb(253, 246, 236), Color.FromArgb(230, 162, 60));
        }

        public static void ShowError(Control owner, string text, int delay = -1, bool? floating = null)
        {
            Show(owner, text, delay, floating, "✖", Color.FromArgb(254, 240, 240), Color.FromArgb(245, 108, 108));
        }

        /// <summary>
        /// An owner that has no handle yet or is hidden cannot be mapped to screen coordinates, so
        /// the tip is centred on the primary screen's working area instead.
        /// </summary>
        private static void Show(Control owner, string text, int delay, bool? floating, string icon, Color back, Color accent)
        {
            var tip = new TipForm(icon + "  " + text, back, accent, owner?.Font);
            var area = owner != null && owner.IsHandleCreated && owner.Visible
                ? owner.RectangleToScreen(owner.ClientRectangle)
                : Screen.PrimaryScreen.WorkingArea;
            // A tip wider than the area gets a negative offset and hangs over both edges equally.
            tip.Location = new Point(area.Left + (area.Width - tip.Width) / 2, area.Top + (area.Height - tip.Height) / 2);
            tip.Start(delay < 0 ? DefaultDelay : delay, floating ?? true);
        }

        private class TipForm : Form
        {
            private const int Step = 20;
            private readonly Color accent;
            private readonly Timer timer = new Timer();
            private int delay;
            private int ticks;
            private bool floating;

            public TipForm(string text, Color back, Color accent, Font font)
            {
                this.accent = accent;
                Text = text;
                Font = font ?? SystemFonts.MessageBoxFont;
                ForeColor = Color.FromArgb(64, 64, 64);
                BackColor = back;
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                TopMost = true;
                StartPosition = FormStartPosition.Manual;
                var size = TextRenderer.MeasureText(text, Font);
                // This leaves 16 px of padding on each side of the measured text and 10 px above
                // and below it.
                Size = new Size(size.Width + 32, size.Height + 20);
                timer.Interval = Step;
                timer.Tick += OnTick;
            }

            /// <summary>
            /// The tip never takes focus from the window the user is typing in.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get { return true; }
            }

            public void Start(int delay, bool floating)
            {
                this.delay = delay;
                this.floating = floating;
                Show();
                timer.Start();
            }

            // 每步上移一点 (floating 时), 时间到就关闭
            private void OnTick(object sender, EventArgs e)
            {
                ticks++;
                // The tip moves up one pixel every fourth tick, i.e. every 80 ms. With the default
                // 1500 ms it closes on tick 75, having risen 18 px.
                if (floating && ticks % 4 == 0)
                    Top -= 1;
                if (ticks * Step >= delay)
                {
                    timer.Stop();
                    // A form opened with Show() is disposed on Close, which also disposes the
                    // timer through Dispose below.
                    Close();
                }
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // Width - 1 and Height - 1 are used because DrawRectangle also covers the right
                // and bottom edge pixels, which would otherwise fall outside the form.
                using (var pen = new Pen(accent))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
                TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    timer.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
