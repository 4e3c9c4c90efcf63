namespace AppUI
{
    partial class KLobbyBase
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
            this.menu_PinUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_TaoUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_1688User = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_DuoUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menu_AliUser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // menu_PinUser
            // 
            this.menu_PinUser.BackColor = System.Drawing.Color.White;
            this.menu_PinUser.Name = "menu_PinUser";
            this.menu_PinUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menu_PinUser.Size = new System.Drawing.Size(61, 4);
            // 
            // menu_TaoUser
            // 
            this.menu_TaoUser.BackColor = System.Drawing.Color.White;
            this.menu_TaoUser.Name = "contextMenuStrip1";
            this.menu_TaoUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menu_TaoUser.Size = new System.Drawing.Size(61, 4);
            // 
            // menu_1688User
            // 
            this.menu_1688User.BackColor = System.Drawing.Color.White;
            this.menu_1688User.Name = "contextMenuStrip1";
            this.menu_1688User.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menu_1688User.Size = new System.Drawing.Size(61, 4);
            // 
            // menu_DuoUser
            // 
            this.menu_DuoUser.BackColor = System.Drawing.Color.White;
            this.menu_DuoUser.Name = "menu_PinUser";
            this.menu_DuoUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menu_DuoUser.Size = new System.Drawing.Size(61, 4);
            // 
            // menu_AliUser
            // 
            this.menu_AliUser.BackColor = System.Drawing.Color.White;
            this.menu_AliUser.Name = "menu_PinUser";
            this.menu_AliUser.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menu_AliUser.Size = new System.Drawing.Size(61, 4);
            // 
            // KLobbyBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 605);
            this.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "KLobbyBase";
            this.RightCommandFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.StatusBarHeight = 100;
            this.Load += new System.EventHandler(this.KLobbyBase_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ContextMenuStrip menu_PinUser;
        private System.Windows.Forms.ContextMenuStrip menu_TaoUser;
        private System.Windows.Forms.ContextMenuStrip menu_1688User;
        private System.Windows.Forms.ContextMenuStrip menu_DuoUser;
        private System.Windows.Forms.ContextMenuStrip menu_AliUser;
    }
}
