/*
 * A resizable window with a single multiline text box that displays the text assigned through the
 * log property.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MODEMMON
{
	// GUIクラス
	public class frmLog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtLog;
		private System.ComponentModel.Container components = null;

		public frmLog()
		{
			InitializeComponent();
		}

		// リソースのクリーンアップ
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		// デザイナサポートに必要なメソッドです。 
		// このメソッドの内容をコード エディタを使って変更しないでください。
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLog));
			this.txtLog = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// txtLog
			// 
			this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLog.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.txtLog.Location = new System.Drawing.Point(0, 0);
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtLog.Size = new System.Drawing.Size(654, 243);
			this.txtLog.TabIndex = 0;
			// 
			// frmLog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(654, 243);
			this.Controls.Add(this.txtLog);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "frmLog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "通信情報ログ";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		// 内部ログの表示文字列
		public string log {
			// Each assignment replaces the whole text rather than appending to it.
			set{
				txtLog.Text=value;
			}
		}
	}
}
