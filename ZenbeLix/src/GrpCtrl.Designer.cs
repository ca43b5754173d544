namespace ZenbeLix
{
    partial class GrpCtrl
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.cmsImage = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.grpPopup = new misaRo.GrpPopup();
            this.sfdGraph = new System.Windows.Forms.SaveFileDialog();
            this.cmsImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(44, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(253, 16);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "タイトル";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblTitle.Visible = false;
            // 
            // lblUnit
            // 
            this.lblUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblUnit.BackColor = System.Drawing.Color.White;
            this.lblUnit.Font = new System.Drawing.Font("Tahoma", 6F);
            this.lblUnit.Location = new System.Drawing.Point(0, 261);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(32, 10);
            this.lblUnit.TabIndex = 0;
            this.lblUnit.Text = "グラフ";
            // 
            // cmsImage
            // 
            this.cmsImage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopy,
            this.mnuSave});
            this.cmsImage.Name = "cmsImage";
            this.cmsImage.Size = new System.Drawing.Size(101, 48);
            // 
            // mnuCopy
            // 
            this.mnuCopy.Name = "mnuCopy";
            this.mnuCopy.Size = new System.Drawing.Size(100, 22);
            this.mnuCopy.Text = "コピー";
            this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.Size = new System.Drawing.Size(100, 22);
            this.mnuSave.Text = "保存...";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // grpPopup
            // 
            this.grpPopup.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.grpPopup.Location = new System.Drawing.Point(0, 18);
            this.grpPopup.Name = "grpPopup";
            this.grpPopup.Size = new System.Drawing.Size(134, 64);
            this.grpPopup.TabIndex = 2;
            this.grpPopup.TabStop = false;
            this.grpPopup.Visible = false;
            // 
            // sfdGraph
            // 
            this.sfdGraph.DefaultExt = "bmp";
            this.sfdGraph.Filter = "ビットマップ|*.bmp|すべてのファイル|*.*";
            this.sfdGraph.Title = "グラフの画像保存（BMPファイル）";
            // 
            // GrpCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ContextMenuStrip = this.cmsImage;
            this.Controls.Add(this.grpPopup);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblTitle);
            this.Name = "GrpCtrl";
            this.Size = new System.Drawing.Size(297, 271);
            this.Load += new System.EventHandler(this.GrpCtrl_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GrpCtrl_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GrpCtrl_MouseDown);
            this.Resize += new System.EventHandler(this.GrpCtrl_Resize);
            this.cmsImage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblUnit;
        private misaRo.GrpPopup grpPopup;
        private System.Windows.Forms.ContextMenuStrip cmsImage;
        private System.Windows.Forms.ToolStripMenuItem mnuCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.SaveFileDialog sfdGraph;
    }
}
