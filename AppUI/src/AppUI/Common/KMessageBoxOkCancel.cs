using System;
using System.Drawing;
using System.Windows.Forms;

namespace AppUI.Common
{
    /// <summary>
    /// 确定/取消提示框, 非模态. 关闭时按用户的选择调用 onOk 或 onCancel
    /// </summary>
    public class KMessageBoxOkCancel : Form
    {
        /// <summary>
        /// 用户点了确定. 关闭按钮与取消相同
        /// </summary>
        public bool IsOk { get; private set; }

        Action OnOk;
        Action OnCancel;

        private Label lbl_Message;
        private Button btn_Ok;
        private Button btn_Cancel;

        public KMessageBoxOkCancel()
        {
            InitializeComponent();
        }

        public void Init(string title, string message, Action onOk, Action onCancel)
        {
            Text = title;
            lbl_Message.Text = message;
            // Either callback may be null. Closing then calls nothing for that choice.
            OnOk = onOk;
            OnCancel = onCancel;
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            // IsOk is set before Close, because OnFormClosed reads it to pick the callback.
            IsOk = true;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // 窗体只关闭一次, 回调也只调用一次
            if (IsOk)
                OnOk?.Invoke();
            else
                OnCancel?.Invoke();
            // The callbacks run before base.OnFormClosed, so they come before any FormClosed
            // subscribers.
            base.OnFormClosed(e);
        }

        private void InitializeComponent()
        {
            lbl_Message = new Label();
            btn_Ok = new Button();
            btn_Cancel = new Button();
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
            btn_Ok.Location = new Point(184, 110);
            btn_Ok.Name = "btn_Ok";
            btn_Ok.Size = new Size(75, 28);
            btn_Ok.TabIndex = 1;
            btn_Ok.Text = "确定";
            btn_Ok.Click += btn_Ok_Click;
            // 
            // btn_Cancel
            // 
            btn_Cancel.Location = new Point(265, 110);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 28);
            btn_Cancel.TabIndex = 2;
            btn_Cancel.Text = "取消";
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // KMessageBoxOkCancel
            // 
            AcceptButton = btn_Ok;
            CancelButton = btn_Cancel;
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(360, 150);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_Ok);
            Controls.Add(lbl_Message);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "KMessageBoxOkCancel";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
