namespace Metro.Common
{
    partial class KInputRich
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KInputRich));
            this.txt_Input = new MaterialSkin.Controls.TextBoxString(this.components);
            this.btn_Import = new MaterialSkin.Controls.MaterialButton();
            this.btn_Confirm = new MaterialSkin.Controls.MaterialButton();
            this.btn_Cancel = new MaterialSkin.Controls.MaterialButton();
            this.SuspendLayout();
            // 
            // txt_Input
            // 
            this.txt_Input.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Input.EmptyTextTip = null;
            this.txt_Input.Location = new System.Drawing.Point(0, 26);
            this.txt_Input.MaxLength = 2147483647;
            this.txt_Input.Multiline = true;
            this.txt_Input.Name = "txt_Input";
            this.txt_Input.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_Input.Size = new System.Drawing.Size(720, 256);
            this.txt_Input.TabIndex = 2;
            // 
            // btn_Import
            // 
            this.btn_Import.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Import.BackColor = System.Drawing.Color.Transparent;
            this.btn_Import.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.DownImage")));
            this.btn_Import.Image = null;
            this.btn_Import.IsShowBorder = true;
            this.btn_Import.Location = new System.Drawing.Point(46, 296);
            this.btn_Import.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.MoveImage")));
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.NormalImage")));
            this.btn_Import.Size = new System.Drawing.Size(130, 28);
            this.btn_Import.TabIndex = 1;
            this.btn_Import.Text = "从文件中导入";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Confirm.BackColor = System.Drawing.Color.Transparent;
            this.btn_Confirm.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Confirm.DownImage")));
            this.btn_Confirm.Image = null;
            this.btn_Confirm.IsShowBorder = true;
            this.btn_Confirm.Location = new System.Drawing.Point(305, 296);
            this.btn_Confirm.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Confirm.MoveImage")));
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Confirm.NormalImage")));
            this.btn_Confirm.Size = new System.Drawing.Size(80, 28);
            this.btn_Confirm.TabIndex = 0;
            this.btn_Confirm.Text = "确定";
            this.btn_Confirm.UseVisualStyleBackColor = false;
            this.btn_Confirm.Click += new System.EventHandler(this.btn_Confirm_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.DownImage")));
            this.btn_Cancel.Image = null;
            this.btn_Cancel.IsShowBorder = true;
            this.btn_Cancel.Location = new System.Drawing.Point(520, 296);
            this.btn_Cancel.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.MoveImage")));
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.NormalImage")));
            this.btn_Cancel.Size = new System.Drawing.Size(80, 28);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // KInputRich
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 341);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Confirm);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.txt_Input);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsPopWindow = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "KInputRich";
            this.Padding = new System.Windows.Forms.Padding(2, 26, 2, 2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MaterialSkin.Controls.TextBoxString txt_Input;
        private MaterialSkin.Controls.MaterialButton btn_Import;
        private MaterialSkin.Controls.MaterialButton btn_Confirm;
        private MaterialSkin.Controls.MaterialButton btn_Cancel;
    }
}
