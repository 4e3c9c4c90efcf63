using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

namespace AppUI.Common
{
    /// <summary>
    /// 窗体与文件对话框的常用工具
    /// </summary>
    public static class KTool
    {
        /// <summary>
        /// 取得控件所在的最顶层控件, 没有父控件时返回自身
        /// </summary>
        public static Control Root(Control c)
        {
            // A null control gives null instead of throwing.
            if (c == null) return null;
            while (c.Parent != null)
            {
                c = c.Parent;
            }
            return c;
        }

        /// <summary>
        /// 设置窗体大小(不超过屏幕工作区)并居中
        /// </summary>
        public static void CenterForm(Form f, int width, int height)
        {
            // Always the primary screen's work area, even if the form sits on another monitor.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The size is clamped to the work area. Example: 1280x860 on a 1366x728 area gives
            // 1280x728, placed at area.Left + 43 and area.Top + 0.
            width = Math.Min(width, area.Width);
            height = Math.Min(height, area.Height);
            // Manual is needed, otherwise the CenterScreen set in the designer would override the
            // Location set below.
            f.StartPosition = FormStartPosition.Manual;
            f.Size = new Size(width, height);
            f.Location = new Point(area.Left + (area.Width - width) / 2, area.Top + (area.Height - height) / 2);
        }

        /// <summary>
        /// 选择要打开的文件, 取消时返回 null
        /// </summary>
        public static string ChoseFileToOpen(EFilter filter)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = GetFilter(filter);
                dlg.Multiselect = false;
                if (dlg.ShowDialog() != DialogResult.OK) return null;
                return dlg.FileName;
            }
        }

        /// <summary>
        /// 选择文件并读取全部文字, 取消时返回 null
        /// </summary>
        public static string ChoseFileAndReadText(EFilter filter)
        {
            string path = ChoseFileToOpen(filter);
            // Cancel gives a null path, and then nothing is read.
            if (string.IsNullOrEmpty(path)) return null;
            // A byte-order mark in the file decides the encoding. Without one the file is read as
            // UTF-8.
            return File.ReadAllText(path, Encoding.UTF8);
        }

        /// <summary>
        /// 选择保存位置并以 UTF-8 写入文字, 取消时不写
        /// </summary>
        public static void ChoseFileAndSaveText(EFilter filter, string fileName, string content)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = GetFilter(filter);
                dlg.FileName = fileName;
                if (dlg.ShowDialog() != DialogResult.OK) return;
                // Encoding.UTF8 writes a byte-order mark at the start of the file.
                File.WriteAllText(dlg.FileName, content, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 文件对话框的 Filter 文字
        /// </summary>
        static string GetFilter(EFilter filter)
        {
            switch (filter)
            {
                case EFilter.Txt: return "TXT文件(*.txt)|*.txt";
                case EFilter.CsvTxt: return "CSV或TXT文件(*.csv;*.txt)|*.csv;*.txt";
                case EFilter.JpgJpegPng: return "JPG/JPEG/PNG文件(*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png";
                case EFilter.AllImage: return "图片文件(*.jpg;*.jpeg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp";
                case EFilter.Wav: return "Wav音频文件(*.wav)|*.wav";
                // The default covers EFilter.All and any value outside the enum.
                default: return "所有文件(*.*)|*.*";
            }
        }
    }
}
