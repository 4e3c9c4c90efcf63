namespace AppUI.Common
{
    partial class KChoseCate
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KChoseCate));
            this.tv_Level_1 = new System.Windows.Forms.TreeView();
            this.txt_ItemTitle = new MaterialSkin.Controls.TextBoxString(this.components);
            this.btn_Search = new MaterialSkin.Controls.MaterialButton();
            this.tv_Level_2 = new System.Windows.Forms.TreeView();
            this.tv_Level_3 = new System.Windows.Forms.TreeView();
            this.tv_Level_4 = new System.Windows.Forms.TreeView();
            this.btn_Confrim = new MaterialSkin.Controls.MaterialButton();
            this.btn_Cancel = new MaterialSkin.Controls.MaterialButton();
            this.box_CateResults = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // tv_Level_1
            // 
            this.tv_Level_1.FullRowSelect = true;
            this.tv_Level_1.Location = new System.Drawing.Point(5, 58);
            this.tv_Level_1.Name = "tv_Level_1";
            this.tv_Level_1.RightToLeftLayout = true;
            this.tv_Level_1.ShowLines = false;
            this.tv_Level_1.Size = new System.Drawing.Size(244, 572);
            this.tv_Level_1.TabIndex = 0;
            this.tv_Level_1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Level_1_AfterSelect);
            // 
            // txt_ItemTitle
            // 
            this.txt_ItemTitle.EmptyTextTip = "输入文字搜索类目(按回车键可搜索)";
            this.txt_ItemTitle.Location = new System.Drawing.Point(5, 29);
            this.txt_ItemTitle.MaxLength = 2147483647;
            this.txt_ItemTitle.Name = "txt_ItemTitle";
            this.txt_ItemTitle.Size = new System.Drawing.Size(804, 23);
            this.txt_ItemTitle.TabIndex = 1;
            // 
            // btn_Search
            // 
            this.btn_Search.BackColor = System.Drawing.Color.Transparent;
            this.btn_Search.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Search.DownImage")));
            this.btn_Search.Image = null;
            this.btn_Search.IsShowBorder = true;
            this.btn_Search.Location = new System.Drawing.Point(815, 27);
            this.btn_Search.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Search.MoveImage")));
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Search.NormalImage")));
            this.btn_Search.Size = new System.Drawing.Size(82, 27);
            this.btn_Search.TabIndex = 2;
            this.btn_Search.Text = "搜索";
            this.btn_Search.UseVisualStyleBackColor = false;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // tv_Level_2
            // 
            this.tv_Level_2.FullRowSelect = true;
            this.tv_Level_2.Location = new System.Drawing.Point(253, 58);
            this.tv_Level_2.Name = "tv_Level_2";
            this.tv_Level_2.RightToLeftLayout = true;
            this.tv_Level_2.ShowLines = false;
            this.tv_Level_2.ShowPlusMinus = false;
            this.tv_Level_2.Size = new System.Drawing.Size(212, 572);
            this.tv_Level_2.TabIndex = 3;
            this.tv_Level_2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Level_2_AfterSelect);
            // 
            // tv_Level_3
            // 
            this.tv_Level_3.FullRowSelect = true;
            this.tv_Level_3.Location = new System.Drawing.Point(469, 58);
            this.tv_Level_3.Name = "tv_Level_3";
            this.tv_Level_3.RightToLeftLayout = true;
            this.tv_Level_3.ShowLines = false;
            this.tv_Level_3.ShowPlusMinus = false;
            this.tv_Level_3.Size = new System.Drawing.Size(212, 572);
            this.tv_Level_3.TabIndex = 4;
            this.tv_Level_3.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Level_3_AfterSelect);
            // 
            // tv_Level_4
            // 
            this.tv_Level_4.FullRowSelect = true;
            this.tv_Level_4.Location = new System.Drawing.Point(684, 58);
            this.tv_Level_4.Name = "tv_Level_4";
            this.tv_Level_4.RightToLeftLayout = true;
            this.tv_Level_4.ShowLines = false;
            this.tv_Level_4.ShowPlusMinus = false;
            this.tv_Level_4.Size = new System.Drawing.Size(212, 572);
            this.tv_Level_4.TabIndex = 5;
            this.tv_Level_4.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tv_Level_4_AfterSelect);
            // 
            // btn_Confrim
            // 
            this.btn_Confrim.BackColor = System.Drawing.Color.Transparent;
            this.btn_Confrim.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Confrim.DownImage")));
            this.btn_Confrim.Image = null;
            this.btn_Confrim.IsShowBorder = true;
            this.btn_Confrim.Location = new System.Drawing.Point(288, 634);
            this.btn_Confrim.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Confrim.MoveImage")));
            this.btn_Confrim.Name = "btn_Confrim";
            this.btn_Confrim.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Confrim.NormalImage")));
            this.btn_Confrim.Size = new System.Drawing.Size(82, 27);
            this.btn_Confrim.TabIndex = 6;
            this.btn_Confrim.Text = "确定";
            this.btn_Confrim.UseVisualStyleBackColor = false;
            this.btn_Confrim.Click += new System.EventHandler(this.btn_Confrim_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_Cancel.DownImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.DownImage")));
            this.btn_Cancel.Image = null;
            this.btn_Cancel.IsShowBorder = true;
            this.btn_Cancel.Location = new System.Drawing.Point(490, 634);
            this.btn_Cancel.MoveImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.MoveImage")));
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.NormalImage = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.NormalImage")));
            this.btn_Cancel.Size = new System.Drawing.Size(82, 27);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // box_CateResults
            // 
            this.box_CateResults.FormattingEnabled = true;
            this.box_CateResults.ItemHeight = 17;
            this.box_CateResults.Location = new System.Drawing.Point(5, 53);
            this.box_CateResults.Name = "box_CateResults";
            this.box_CateResults.Size = new System.Drawing.Size(892, 361);
            this.box_CateResults.TabIndex = 8;
            // 
            // KChoseCate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 666);
            this.Controls.Add(this.box_CateResults);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Confrim);
            this.Controls.Add(this.tv_Level_4);
            this.Controls.Add(this.tv_Level_3);
            this.Controls.Add(this.tv_Level_2);
            this.Controls.Add(this.btn_Search);
            this.Controls.Add(this.txt_ItemTitle);
            this.Controls.Add(this.tv_Level_1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IsPopWindow = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "KChoseCate";
            this.Padding = new System.Windows.Forms.Padding(2, 26, 2, 2);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Sizable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择类目";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TreeView tv_Level_1;
        private MaterialSkin.Controls.TextBoxString txt_ItemTitle;
        private MaterialSkin.Controls.MaterialButton btn_Search;
        private System.Windows.Forms.TreeView tv_Level_2;
        private System.Windows.Forms.TreeView tv_Level_3;
        private System.Windows.Forms.TreeView tv_Level_4;
        private MaterialSkin.Controls.MaterialButton btn_Confrim;
        private MaterialSkin.Controls.MaterialButton btn_Cancel;
        private System.Windows.Forms.ListBox box_CateResults;
    }
}
