/*
 * Provides a one-line text input dialog and colour and text helpers for showing a shop's state.
 * The caller fills the box with InitTxt, sets UserData and OnInput, then shows the form; Confirm
 * passes the text back through OnInput and closes. Util holds extension methods that the shop grid
 * uses for its cell colours and upload text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AppBase;

using Base;

using Logic.Common;
using Logic.Touch;

using MaterialSkin.Controls;

namespace Metro.Common
{
	public class KInput : MaterialForm
	{
		/// <summary>
		/// Passed back unchanged as the first argument of OnInput, so the caller can tell which
		/// item the text belongs to.
		/// </summary>
		public object UserData = null;
		public Action<object, string> OnInput = null;

		private TextBoxString txt_Input;
		private MaterialButton btn_Confirm;
		private MaterialButton btn_Cancel;
		private IContainer components = null;

		public KInput()
		{
			InitializeComponent();
		}

		public void InitTxt(string txt, string empty)
		{
			txt_Input.Text = txt;
			txt_Input.EmptyTextTip = empty;
		}

		private void btn_Confirm_Click(object sender, EventArgs e)
		{
			// An empty box closes the dialog without calling OnInput, the same as Cancel.
			if (!string.IsNullOrEmpty(txt_Input.Text)) { OnInput?.Invoke(UserData, txt_Input.Text); }
			Close();
		}

		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(KInput));
			txt_Input = new TextBoxString(components);
			btn_Confirm = new MaterialButton();
			btn_Cancel = new MaterialButton();
			SuspendLayout();
			// 
			// txt_Input
			// 
			txt_Input.EmptyTextTip = null;
			txt_Input.Location = new Point(24, 54);
			txt_Input.MaxLength = int.MaxValue;
			txt_Input.Name = "txt_Input";
			txt_Input.Size = new Size(168, 23);
			txt_Input.TabIndex = 0;
			// 
			// btn_Confirm
			// 
			btn_Confirm.BackColor = Color.Transparent;
			btn_Confirm.DownImage = (Image)resources.GetObject("btn_Confirm.DownImage");
			btn_Confirm.Image = null;
			btn_Confirm.IsShowBorder = true;
			btn_Confirm.Location = new Point(196, 52);
			btn_Confirm.MoveImage = (Image)resources.GetObject("btn_Confirm.MoveImage");
			btn_Confirm.Name = "btn_Confirm";
			btn_Confirm.NormalImage = (Image)resources.GetObject("btn_Confirm.NormalImage");
			btn_Confirm.Size = new Size(55, 27);
			btn_Confirm.TabIndex = 1;
			btn_Confirm.Text = "确定";
			btn_Confirm.UseVisualStyleBackColor = false;
			btn_Confirm.Click += btn_Confirm_Click;
			// 
			// btn_Cancel
			// 
			btn_Cancel.BackColor = Color.Transparent;
			btn_Cancel.DownImage = (Image)resources.GetObject("btn_Cancel.DownImage");
			btn_Cancel.Image = null;
			btn_Cancel.IsShowBorder = true;
			btn_Cancel.Location = new Point(253, 52);
			btn_Cancel.MoveImage = (Image)resources.GetObject("btn_Cancel.MoveImage");
			btn_Cancel.Name = "btn_Cancel";
			btn_Cancel.NormalImage = (Image)resources.GetObject("btn_Cancel.NormalImage");
			btn_Cancel.Size = new Size(55, 27);
			btn_Cancel.TabIndex = 2;
			btn_Cancel.Text = "取消";
			btn_Cancel.UseVisualStyleBackColor = false;
			btn_Cancel.Click += btn_Cancel_Click;
			// 
			// KInput
			// 
			AutoScaleDimensions = new SizeF(7F, 17F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(338, 113);
			Controls.Add(btn_Cancel);
			Controls.Add(btn_Confirm);
			Controls.Add(txt_Input);
			Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, 134);
			IsPopWindow = true;
			Margin = new Padding(3, 4, 3, 4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "KInput";
			Padding = new Padding(2, 26, 2, 2);
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ResumeLayout(false);
			PerformLayout();
		}
	}

	public static class Util
	{
        public static Color LoginColor(this Logic.MallDef.Mall mall)
        {
            // Login_Un, Login_Success and any unlisted state are black. Login_Failure and
            // Login_Invalid are both red.
            switch (mall.LoginState)
            {
                case ELoginState.Login_Un:
                    return Color.Black;
                case ELoginState.Login_Success:
                    return Color.Black;
                case ELoginState.Login_Ing:
                    return Color.DodgerBlue;
                case ELoginState.Login_Failure:
                    return Color.Red;
                case ELoginState.Login_Invalid:
                    return Color.Red;
                default:
                    return Color.Black;
            }
        }
        /// <summary>
        /// No authorization info and expired authorization both give red; only present, unexpired
        /// info gives green.
        /// </summary>
        public static Color AuthColor(this Logic.MallDef.Mall mall, Logic.Api.EApiFunc apiFunc)
        {
            var authInfo = mall.GetAuthInfo(apiFunc);
            if (authInfo == null) return Color.Red;
            return authInfo.IsExpired ? Color.Red : Color.Green;
        }

        /// <summary>
        /// With no error the text is just the count, for example 3; with an error such as timeout
        /// it becomes "3: timeout".
        /// </summary>
        public static string UploadDisplay(this Logic.MallDef.Mall mall)
        {
            if (string.IsNullOrEmpty(mall.UploadError))
            {
                return mall.UploadCount.ToString();
            }
            return string.Format("{0}: {1}", mall.UploadCount, mall.UploadError);
        }

        /// <summary>
        /// Turns red under the same condition that makes UploadDisplay append the error.
        /// </summary>
        public static Color UploadColor(this Logic.MallDef.Mall mall)
        {
            if (string.IsNullOrEmpty(mall.UploadError))
            {
                return Color.Black;
            }
            return Color.Red;
        }
    }
}
