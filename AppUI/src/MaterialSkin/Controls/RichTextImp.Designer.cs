namespace MaterialSkin.Controls
{
    partial class RichTextImp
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichTextImp));
            this.lbl_Total = new System.Windows.Forms.Label();
            this.lbl_Title = new System.Windows.Forms.Label();
            this.btn_Clean = new MaterialButton();
            this.btn_Import = new MaterialButton();
            this.txt_Content = new TextBoxString(this.components);
            this.materialLine1 = new MaterialLine();
            this.materialLine2 = new MaterialLine();
            this.SuspendLayout();
            // 
            // lbl_Total
            // 
            this.lbl_Total.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbl_Total.AutoSize = true;
            this.lbl_Total.Location = new System.Drawing.Point(3, 110);
            this.lbl_Total.Name = "lbl_Total";
            this.lbl_Total.Size = new System.Drawing.Size(39, 17);
            this.lbl_Total.TabIndex = 4;
            this.lbl_Total.Text = "共0行";
            // 
            // lbl_Title
            // 
            this.lbl_Title.AutoSize = true;
            this.lbl_Title.Location = new System.Drawing.Point(3, 7);
            this.lbl_Title.Name = "lbl_Title";
            this.lbl_Title.Size = new System.Drawing.Size(0, 17);
            this.lbl_Title.TabIndex = 5;
            // 
            // btn_Clean
            // 
            this.btn_Clean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Clean.BackColor = System.Drawing.Color.Transparent;
            this.btn_Clean.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Clean.DownImage")));
            this.btn_Clean.Image = null;
            this.btn_Clean.IsShowBorder = true;
            this.btn_Clean.Location = new System.Drawing.Point(151, 107);
            this.btn_Clean.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Clean.MoveImage")));
            this.btn_Clean.Name = "btn_Clean";
            this.btn_Clean.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Clean.NormalImage")));
            this.btn_Clean.Size = new System.Drawing.Size(45, 24);
            this.btn_Clean.TabIndex = 3;
            this.btn_Clean.Text = "清空";
            this.btn_Clean.UseVisualStyleBackColor = false;
            this.btn_Clean.Click += new System.EventHandler(this.btn_Clean_Click);
            // 
            // btn_Import
            // 
            this.btn_Import.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Import.BackColor = System.Drawing.Color.Transparent;
            this.btn_Import.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.DownImage")));
            this.btn_Import.Image = null;
            this.btn_Import.IsShowBorder = true;
            this.btn_Import.Location = new System.Drawing.Point(105, 107);
            this.btn_Import.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.MoveImage")));
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Import.NormalImage")));
            this.btn_Import.Size = new System.Drawing.Size(45, 24);
            this.btn_Import.TabIndex = 1;
            this.btn_Import.Text = "导入";
            this.btn_Import.UseVisualStyleBackColor = false;
            this.btn_Import.Click += new System.EventHandler(this.btn_Import_Click);
            // 
            // txt_Content
            // 
            this.txt_Content.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Content.EmptyTextTip = null;
            this.txt_Content.Location = new System.Drawing.Point(1, 28);
            this.txt_Content.MaxLength = 327670000;
            this.txt_Content.Multiline = true;
            this.txt_Content.Name = "txt_Content";
            this.txt_Content.Size = new System.Drawing.Size(197, 77);
            this.txt_Content.TabIndex = 0;
            this.txt_Content.WordWrap = false;
            this.txt_Content.TextChanged += new System.EventHandler(this.txt_Content_TextChanged);
            // 
            // materialLine1
            // 
            this.materialLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.materialLine1.BackColor = System.Drawing.Color.Transparent;
            this.materialLine1.IsDashedLine = true;
            this.materialLine1.LineColor = System.Drawing.Color.FromArgb(176, 196, 222);
            this.materialLine1.LineHeight = 2;
            this.materialLine1.Location = new System.Drawing.Point(0, 0);
            this.materialLine1.Name = "materialLine1";
            this.materialLine1.Size = new System.Drawing.Size(200, 5);
            this.materialLine1.TabIndex = 6;
            // 
            // materialLine2
            // 
            this.materialLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.materialLine2.BackColor = System.Drawing.Color.Transparent;
            this.materialLine2.IsDashedLine = true;
            this.materialLine2.LineColor = System.Drawing.Color.FromArgb(176, 196, 222);
            this.materialLine2.LineHeight = 2;
            this.materialLine2.Location = new System.Drawing.Point(0, 133);
            this.materialLine2.Name = "materialLine2";
            this.materialLine2.Size = new System.Drawing.Size(200, 5);
            this.materialLine2.TabIndex = 7;
            // 
            // RichTextImp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.materialLine2);
            this.Controls.Add(this.materialLine1);
            this.Controls.Add(this.lbl_Title);
            this.Controls.Add(this.lbl_Total);
            this.Controls.Add(this.btn_Clean);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.txt_Content);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "RichTextImp";
            this.Size = new System.Drawing.Size(200, 137);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TextBoxString txt_Content;
        private MaterialButton btn_Import;
        private MaterialButton btn_Clean;
        private System.Windows.Forms.Label lbl_Total;
        private System.Windows.Forms.Label lbl_Title;
        private MaterialLine materialLine1;
        private MaterialLine materialLine2;
    }
}
