namespace Metro.KMall
{
    partial class KAuthCode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbl_Open = new System.Windows.Forms.Label();
            this.btn_Open = new MaterialSkin.Controls.MaterialButton();
            this.lbl_Code = new System.Windows.Forms.Label();
            this.txt_Code = new MaterialSkin.Controls.TextBoxString(this.components);
            this.btn_Confirm = new MaterialSkin.Controls.MaterialButton();
            this.SuspendLayout();
            // 
            // lbl_Open
            // 
            this.lbl_Open.AutoSize = true;
            this.lbl_Open.Location = new System.Drawing.Point(24, 44);
            this.lbl_Open.Name = "lbl_Open";
            this.lbl_Open.Size = new System.Drawing.Size(236, 17);
            this.lbl_Open.TabIndex = 0;
            this.lbl_Open.Text = "1. 打开授权页, 登录并选择店铺后复制授权码";
            // 
            // btn_Open
            // 
            this.btn_Open.BackColor = System.Drawing.Color.Transparent;
            this.btn_Open.Image = null;
            this.btn_Open.IsShowBorder = true;
            this.btn_Open.Location = new System.Drawing.Point(296, 39);
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new System.Drawing.Size(90, 27);
            this.btn_Open.TabIndex = 1;
            this.btn_Open.Text = "打开授权页";
            this.btn_Open.UseVisualStyleBackColor = false;
            this.btn_Open.Click += new System.EventHandler(this.btn_Open_Click);
            // 
            // lbl_Code
            // 
            this.lbl_Code.AutoSize = true;
            this.lbl_Code.Location = new System.Drawing.Point(24, 86);
            this.lbl_Code.Name = "lbl_Code";
            this.lbl_Code.Size = new System.Drawing.Size(68, 17);
            this.lbl_Code.TabIndex = 2;
            this.lbl_Code.Text = "2. 授权码:";
            // 
            // txt_Code
            // 
            this.txt_Code.EmptyTextTip = "粘贴授权码(code)";
            this.txt_Code.Location = new System.Drawing.Point(98, 83);
            this.txt_Code.MaxLength = 2147483647;
            this.txt_Code.Name = "txt_Code";
            this.txt_Code.Size = new System.Drawing.Size(226, 23);
            this.txt_Code.TabIndex = 3;
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.BackColor = System.Drawing.Color.Transparent;
            this.btn_Confirm.Image = null;
            this.btn_Confirm.IsShowBorder = true;
            this.btn_Confirm.Location = new System.Drawing.Point(331, 81);
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.Size = new System.Drawing.Size(55, 27);
            this.btn_Confirm.TabIndex = 4;
            this.btn_Confirm.Text = "确定";
            this.btn_Confirm.UseVisualStyleBackColor = false;
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // KAuthCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 132);
            this.Controls.Add(this.btn_Confirm);
            this.Controls.Add(this.txt_Code);
            this.Controls.Add(this.lbl_Code);
            this.Controls.Add(this.btn_Open);
            this.Controls.Add(this.lbl_Open);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsPopWindow = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "KAuthCode";
            this.Padding = new System.Windows.Forms.Padding(2, 26, 2, 2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加店铺";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_Open;
        private MaterialSkin.Controls.MaterialButton btn_Open;
        private System.Windows.Forms.Label lbl_Code;
        private MaterialSkin.Controls.TextBoxString txt_Code;
        private MaterialSkin.Controls.MaterialButton btn_Confirm;
    }
}
