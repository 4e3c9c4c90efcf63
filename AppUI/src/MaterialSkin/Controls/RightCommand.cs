using System;
using System.Drawing;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// 窗体标题栏右侧的命令, 由 MaterialForm 绘制.
    /// </summary>
    public class RightCommand
    {
        public RightCommand(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public object UserData { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// 文字颜色, null 为标题栏的普通颜色.
        /// </summary>
        public Color? Color { get; set; }
        /// <summary>
        /// 点击时调用.
        /// </summary>
        public Action<RightCommand> OnClick;
        /// <summary>
        /// 上次绘制的位置 (窗体客户区坐标).
        /// </summary>
        public Rectangle Rect { get; internal set; }
    }
}
