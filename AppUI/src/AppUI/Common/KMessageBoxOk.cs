using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppUI.Common
{
    /// <summary>
    /// 只有确定按钮的提示框, 非模态
    /// </summary>
    public class KMessageBoxOk : Form
    {
        private Label lbl_Message;
        private Button btn_Ok;

        public KMessageBoxOk()
        {
            InitializeComponent();
        }

        public void Init(string title, string message)
        {
            Text = title;
            lbl_Message.Text = message;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // On a modeless form, Close also disposes it. One box shows one message and is not
            // reused.
            Close();
        }

        private void InitializeComponent()
        {
            lbl_Message = new Label();
            btn_Ok = new Button();
            SuspendLayout();
            // 
            // lbl_Message
            // 
            lbl_Message.Location = new Point(20, 20);
            lbl_Message.Name = "lbl_Message";
            lbl_Message.Size = new Size(320, 80);
            lbl_Message.TabIndex = 0;
            lbl_Message.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btn_Ok
            // 
            btn_Ok.Location = new Point(265, 110);
            btn_Ok.Name = "btn_Ok";
            btn_Ok.Size = new Size(75, 28);
            btn_Ok.TabIndex = 1;
            btn_Ok.Text = "确定";
            btn_Ok.Click += btn_Ok_Click;
            // 
            // KMessageBoxOk
            // 
            AcceptButton = btn_Ok;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(360, 150);
            Controls.Add(btn_Ok);
            Controls.Add(lbl_Message);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "KMessageBoxOk";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
