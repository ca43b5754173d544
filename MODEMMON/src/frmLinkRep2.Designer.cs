namespace MODEMMON
{
    partial class frmLinkRep2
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLinkRep2));
            this.dgvItem = new System.Windows.Forms.DataGridView();
            this.celClmName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.celCNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ckSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cmbType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cmbColor = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.ckSync = new System.Windows.Forms.CheckBox();
            this.ckZero = new System.Windows.Forms.CheckBox();
            this.btnDrow = new System.Windows.Forms.Button();
            this.splTD = new System.Windows.Forms.SplitContainer();
            this.ckEnd = new System.Windows.Forms.CheckBox();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.ckStart = new System.Windows.Forms.CheckBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.grpCtrl = new ZenbeLix.GrpCtrl();
            this.hlpGrp = new System.Windows.Forms.HelpProvider();
            this.daGrp = new System.Data.OleDb.OleDbDataAdapter();
            this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
            this.oleConn = new System.Data.OleDb.OleDbConnection();
            this.dsGrp = new MODEMMON.DsGraph();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).BeginInit();
            this.splTD.Panel1.SuspendLayout();
            this.splTD.Panel2.SuspendLayout();
            this.splTD.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsGrp)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvItem
            // 
            this.dgvItem.AllowUserToAddRows = false;
            this.dgvItem.AllowUserToDeleteRows = false;
            this.dgvItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvItem.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvItem.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvItem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvItem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.celClmName,
            this.celCNAME,
            this.ckSelect,
            this.cmbType,
            this.cmbColor});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvItem.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvItem.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgvItem.Location = new System.Drawing.Point(0, 0);
            this.dgvItem.Name = "dgvItem";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvItem.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvItem.RowTemplate.Height = 21;
            this.dgvItem.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvItem.Size = new System.Drawing.Size(411, 107);
            this.dgvItem.TabIndex = 0;
            // 
            // celClmName
            // 
            this.celClmName.HeaderText = "列名";
            this.celClmName.Name = "celClmName";
            this.celClmName.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.celClmName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.celClmName.Visible = false;
            // 
            // celCNAME
            // 
            this.celCNAME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.celCNAME.HeaderText = "名称";
            this.celCNAME.Name = "celCNAME";
            this.celCNAME.ReadOnly = true;
            // 
            // ckSelect
            // 
            this.ckSelect.HeaderText = "選";
            this.ckSelect.Name = "ckSelect";
            this.ckSelect.Width = 24;
            // 
            // cmbType
            // 
            this.cmbType.HeaderText = "種別";
            this.cmbType.Items.AddRange(new object[] {
            "折れ線",
            "棒"});
            this.cmbType.Name = "cmbType";
            this.cmbType.ToolTipText = "グラフの種類を選択";
            this.cmbType.Width = 64;
            // 
            // cmbColor
            // 
            this.cmbColor.HeaderText = "色";
            this.cmbColor.Items.AddRange(new object[] {
            "黒",
            "青",
            "緑",
            "赤",
            "黄",
            "紫",
            "灰",
            "茶"});
            this.cmbColor.Name = "cmbColor";
            this.cmbColor.Width = 40;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "選";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 24;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(513, 83);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // ckSync
            // 
            this.ckSync.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckSync.AutoSize = true;
            this.ckSync.Checked = true;
            this.ckSync.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSync.Location = new System.Drawing.Point(417, 66);
            this.ckSync.Name = "ckSync";
            this.ckSync.Size = new System.Drawing.Size(80, 16);
            this.ckSync.TabIndex = 6;
            this.ckSync.Text = "目盛り共有";
            this.ckSync.UseVisualStyleBackColor = true;
            // 
            // ckZero
            // 
            this.ckZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckZero.AutoSize = true;
            this.ckZero.Checked = true;
            this.ckZero.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckZero.Location = new System.Drawing.Point(417, 46);
            this.ckZero.Name = "ckZero";
            this.ckZero.Size = new System.Drawing.Size(90, 16);
            this.ckZero.TabIndex = 5;
            this.ckZero.Text = "０基点で表示";
            this.ckZero.UseVisualStyleBackColor = true;
            // 
            // btnDrow
            // 
            this.btnDrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrow.Location = new System.Drawing.Point(435, 83);
            this.btnDrow.Name = "btnDrow";
            this.btnDrow.Size = new System.Drawing.Size(75, 23);
            this.btnDrow.TabIndex = 7;
            this.btnDrow.Text = "作成";
            this.btnDrow.UseVisualStyleBackColor = true;
            this.btnDrow.Click += new System.EventHandler(this.btnDrow_Click);
            // 
            // splTD
            // 
            this.splTD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splTD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splTD.Location = new System.Drawing.Point(0, 0);
            this.splTD.Name = "splTD";
            this.splTD.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splTD.Panel1
            // 
            this.splTD.Panel1.Controls.Add(this.btnClose);
            this.splTD.Panel1.Controls.Add(this.ckSync);
            this.splTD.Panel1.Controls.Add(this.ckZero);
            this.splTD.Panel1.Controls.Add(this.btnDrow);
            this.splTD.Panel1.Controls.Add(this.ckEnd);
            this.splTD.Panel1.Controls.Add(this.dtpEnd);
            this.splTD.Panel1.Controls.Add(this.ckStart);
            this.splTD.Panel1.Controls.Add(this.dtpStart);
            this.splTD.Panel1.Controls.Add(this.dgvItem);
            this.splTD.Panel1MinSize = 110;
            // 
            // splTD.Panel2
            // 
            this.splTD.Panel2.Controls.Add(this.grpCtrl);
            this.splTD.Panel2MinSize = 50;
            this.splTD.Size = new System.Drawing.Size(592, 466);
            this.splTD.SplitterDistance = 110;
            this.splTD.TabIndex = 2;
            // 
            // ckEnd
            // 
            this.ckEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckEnd.AutoSize = true;
            this.ckEnd.Location = new System.Drawing.Point(417, 26);
            this.ckEnd.Name = "ckEnd";
            this.ckEnd.Size = new System.Drawing.Size(60, 16);
            this.ckEnd.TabIndex = 3;
            this.ckEnd.Text = "終了日";
            this.ckEnd.UseVisualStyleBackColor = true;
            this.ckEnd.CheckedChanged += new System.EventHandler(this.ckEnd_CheckedChanged);
            // 
            // dtpEnd
            // 
            this.dtpEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpEnd.Enabled = false;
            this.dtpEnd.Location = new System.Drawing.Point(479, 24);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(108, 19);
            this.dtpEnd.TabIndex = 4;
            // 
            // ckStart
            // 
            this.ckStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ckStart.AutoSize = true;
            this.ckStart.Location = new System.Drawing.Point(417, 6);
            this.ckStart.Name = "ckStart";
            this.ckStart.Size = new System.Drawing.Size(60, 16);
            this.ckStart.TabIndex = 1;
            this.ckStart.Text = "開始日";
            this.ckStart.UseVisualStyleBackColor = true;
            this.ckStart.CheckedChanged += new System.EventHandler(this.ckStart_CheckedChanged);
            // 
            // dtpStart
            // 
            this.dtpStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dtpStart.Enabled = false;
            this.dtpStart.Location = new System.Drawing.Point(479, 4);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(108, 19);
            this.dtpStart.TabIndex = 2;
            // 
            // grpCtrl
            // 
            this.grpCtrl.AutoSize = true;
            this.grpCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpCtrl.Graphs = null;
            this.grpCtrl.Location = new System.Drawing.Point(0, 0);
            this.grpCtrl.Name = "grpCtrl";
            this.grpCtrl.RangeZero = false;
            this.grpCtrl.ScaleSync = false;
            this.grpCtrl.Size = new System.Drawing.Size(590, 350);
            this.grpCtrl.TabIndex = 0;
            this.grpCtrl.TitleGraph = "";
            // 
            // hlpGrp
            // 
            this.hlpGrp.HelpNamespace = "DBMon.chm";
            // 
            // daGrp
            // 
            this.daGrp.SelectCommand = this.oleDbSelectCommand1;
            this.daGrp.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "THIST", new System.Data.Common.DataColumnMapping[0])});
            // 
            // oleDbSelectCommand1
            // 
            this.oleDbSelectCommand1.CommandText = "SELECT F1 AS DDATE, 1 AS NCNT, F2 AS CSTAT, F3 AS NLINK, F4 AS CIP, * FROM [modem" +
                "hst#csv]";
            this.oleDbSelectCommand1.Connection = this.oleConn;
            // 
            // oleConn
            // 
            this.oleConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\\\\;Extended Properties=\'text;HDR=No" +
                ";FMT=Delimited;\'";
            // 
            // dsGrp
            // 
            this.dsGrp.DataSetName = "DsGraph";
            this.dsGrp.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // frmLinkRep2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 466);
            this.Controls.Add(this.splTD);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(427, 206);
            this.Name = "frmLinkRep2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "グラフ表示";
            this.Load += new System.EventHandler(this.frmLinkRep2_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLinkRep2_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItem)).EndInit();
            this.splTD.Panel1.ResumeLayout(false);
            this.splTD.Panel1.PerformLayout();
            this.splTD.Panel2.ResumeLayout(false);
            this.splTD.Panel2.PerformLayout();
            this.splTD.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsGrp)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private MODEMMON.DsGraph dsGrp;
        private System.Windows.Forms.DataGridView dgvItem;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private ZenbeLix.GrpCtrl grpCtrl;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox ckSync;
        private System.Windows.Forms.CheckBox ckZero;
        private System.Windows.Forms.Button btnDrow;
        private System.Windows.Forms.SplitContainer splTD;
        private System.Windows.Forms.CheckBox ckEnd;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.CheckBox ckStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.HelpProvider hlpGrp;
        private System.Data.OleDb.OleDbDataAdapter daGrp;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
        private System.Data.OleDb.OleDbConnection oleConn;
        private System.Windows.Forms.DataGridViewTextBoxColumn celClmName;
        private System.Windows.Forms.DataGridViewTextBoxColumn celCNAME;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ckSelect;
        private System.Windows.Forms.DataGridViewComboBoxColumn cmbType;
        private System.Windows.Forms.DataGridViewComboBoxColumn cmbColor;
    }
}
