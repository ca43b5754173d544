/*
 * Shows one column of a comma-separated history file as a bar chart of how its value changes over
 * time. The constructor fills the item combo, then turns the configured report start and end dates
 * into a WHERE clause and a term label. The Load event and the redisplay button both call loadCSV,
 * which queries the file through the Jet text provider and thins the rows, then mkItem, which
 * turns the remaining rows into chart points. The base SELECT text, the WHERE clause and the term
 * label are kept in fields, so each query rebuilds its command from the same base. Failure
 * messages are kept in p_err for the message box and for strErr.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Common;
using System.Data;
using System.IO;

namespace MODEMMON
{
	/// <summary>
	/// frmLinkRep の概要の説明です。
	/// </summary>
	public class frmLinkRep : System.Windows.Forms.Form
	{
		/// <summary>
		/// Reads the file through the Jet text provider with HDR=No, so the CSV has no header row
		/// and its fields appear as F1, F2 and onward, which the SELECT and WHERE use.
		/// </summary>
		private System.Data.OleDb.OleDbConnection oleConn;
		private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbDataAdapter daHist;
		private dsHist dsHist1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel panel3;
		private jp.or.sev.chart.forms.Chart grRep;
		private System.Windows.Forms.HelpProvider hlpLRep;
		private System.Windows.Forms.NumericUpDown numBase;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.ComboBox cmbColumn;
		private System.Windows.Forms.Label label3;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the message of the last failed load; it is empty until something fails and is not
		/// cleared by a later success.
		/// </summary>
		private string p_err="";

		/// <summary>
		/// cXml must be set before mkColumns, which takes the option count and titles from it; the
		/// date range comes from MdmReg.
		/// </summary>
		public frmLinkRep( MdmXml mxml ,MdmWReq mwreq)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			cXml  = mxml;
			cReg = new MdmReg();

			mkColumns();

			// This value is only copied into the hidden numBase on each redisplay; nothing else
			// here reads it.
			g_ibase =mwreq.link_down;

			// The designer SELECT is kept so that each load can rebuild its WHERE from this base
			// text.
			g_svSelect = daHist.SelectCommand.CommandText;

			g_strTerm = "";
			g_strWhere = "";

			if(cReg.reps_b)
			{
				// The start bound begins at 00:00:00 and the end bound at 23:59:59, so both end
				// days are included in full. With no range configured, the WHERE stays empty and
				// all history is read.
				g_strWhere = g_strWhere
					+ "(F1 >= cDate(#"
					+ cReg.reps_y.ToString()+"/"
					+ cReg.reps_m.ToString()+"/"
					+ cReg.reps_d.ToString()
					+ " 00:00:00#))";

				// With a start date of 2024/4/1 the clause above is (F1 >= cDate(#2024/4/1
				// 00:00:00#)) and the term reads "2024/4/1～"; an end date is appended to it below.
				g_strTerm = cReg.reps_y.ToString()+"/"
					+ cReg.reps_m.ToString()+"/"
					+ cReg.reps_d.ToString()+"～";
			}
			if(cReg.repe_b)
			{
				if(g_strWhere.Length>0){
					g_strWhere = g_strWhere +" AND ";
				}else{
					// With no start date, the term label begins with "～" to show an open start,
					// e.g. "～2024/3/31".
					g_strTerm = "～";
				}
				g_strWhere = g_strWhere
					+ "(F1 <= cDate(#"
					+ cReg.repe_y.ToString()+"/"
					+ cReg.repe_m.ToString()+"/"
					+ cReg.repe_d.ToString()
					+ " 23:59:59#))";


				// When both dates are set, the term becomes a closed range such as
				// 2024/4/1～2024/4/30.
				g_strTerm = g_strTerm + cReg.repe_y.ToString()+"/"
					+ cReg.repe_m.ToString()+"/"
					+ cReg.repe_d.ToString();
			}

		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmLinkRep));
			this.oleConn = new System.Data.OleDb.OleDbConnection();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.daHist = new System.Data.OleDb.OleDbDataAdapter();
			this.dsHist1 = new MODEMMON.dsHist();
			this.panel1 = new System.Windows.Forms.Panel();
			this.cmbColumn = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnView = new System.Windows.Forms.Button();
			this.numBase = new System.Windows.Forms.NumericUpDown();
			this.btnClose = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.grRep = new jp.or.sev.chart.forms.Chart();
			this.hlpLRep = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dsHist1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBase)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// oleConn
			// 
			this.oleConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\\\\;Extended Properties=\'text;HDR=No" +
				";FMT=Delimited;\'";
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = @"SELECT F1 AS DDATE, 1 AS NCNT, F2 AS CSTAT, F3 AS NLINK, F4 AS CIP, * FROM [modemhst#csv]";
			this.oleDbSelectCommand1.Connection = this.oleConn;
			// 
			// daHist
			// 
			this.daHist.SelectCommand = this.oleDbSelectCommand1;
			// 
			// dsHist1
			// 
			this.dsHist1.DataSetName = "dsHist";
			this.dsHist1.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.cmbColumn);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.btnView);
			this.panel1.Controls.Add(this.numBase);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(566, 28);
			this.panel1.TabIndex = 0;
			// 
			// cmbColumn
			// 
			this.cmbColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbColumn.Location = new System.Drawing.Point(64, 4);
			this.cmbColumn.MaxDropDownItems = 11;
			this.cmbColumn.Name = "cmbColumn";
			this.cmbColumn.Size = new System.Drawing.Size(142, 20);
			this.cmbColumn.TabIndex = 0;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(6, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "対象項目";
			// 
			// btnView
			// 
			this.btnView.Location = new System.Drawing.Point(212, 3);
			this.btnView.Name = "btnView";
			this.btnView.TabIndex = 1;
			this.btnView.Text = "再表示";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// numBase
			// 
			this.numBase.Location = new System.Drawing.Point(408, 4);
			this.numBase.Maximum = new System.Decimal(new int[] {
																	999999,
																	0,
																	0,
																	0});
			this.numBase.Name = "numBase";
			this.numBase.Size = new System.Drawing.Size(70, 19);
			this.numBase.TabIndex = 6;
			this.numBase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numBase.Visible = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(490, 2);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(566, 405);
			this.panel2.TabIndex = 2;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.grRep);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(566, 405);
			this.panel3.TabIndex = 1;
			// 
			// grRep
			// 
			this.grRep.BackColor = System.Drawing.SystemColors.Window;
			this.grRep.BarColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.grRep.BorderColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.grRep.CategoryItemColor = System.Drawing.Color.Black;
			this.grRep.CategoryItemFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.CategoryScaleLabel = null;
			this.grRep.CategoryScaleLabelColor = System.Drawing.Color.Black;
			this.grRep.CategoryScaleLabelFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.CategoryTitle = "日付";
			this.grRep.CategoryTitleColor = System.Drawing.Color.Black;
			this.grRep.CategoryTitleFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ChartBackColor = System.Drawing.Color.LightGray;
			this.grRep.ChartType = jp.or.sev.chart.ChartType.Bar;
			this.grRep.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grRep.LineColor = System.Drawing.Color.Blue;
			this.grRep.Location = new System.Drawing.Point(0, 0);
			this.grRep.Name = "grRep";
			this.grRep.Size = new System.Drawing.Size(566, 405);
			this.grRep.TabIndex = 0;
			this.grRep.Text = "chart1";
			this.grRep.Title = null;
			this.grRep.TitleColor = System.Drawing.Color.Blue;
			this.grRep.TitleFont = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.grRep.ValueItemColor = System.Drawing.Color.Black;
			this.grRep.ValueItemFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ValueScaleLabel = null;
			this.grRep.ValueScaleLabelColor = System.Drawing.Color.Black;
			this.grRep.ValueScaleLabelFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ValueTitle = "下りリンク速度(Kbps)";
			this.grRep.ValueTitleColor = System.Drawing.Color.Black;
			this.grRep.ValueTitleFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			// 
			// hlpLRep
			// 
			this.hlpLRep.HelpNamespace = "MODEMMON.CHM";
			// 
			// frmLinkRep
			// 
			this.AcceptButton = this.btnView;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(566, 433);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.hlpLRep.SetHelpKeyword(this, "_RESOURCE/hlp_hist.htm#report");
			this.hlpLRep.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(380, 256);
			this.Name = "frmLinkRep";
			this.hlpLRep.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "数値レポート";
			this.Load += new System.EventHandler(this.frmLinkRep_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsHist1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numBase)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// These are column positions in the filled table: the date is read from 0, and downlink
		/// and uplink speed from 3 and 6; the Load event charts I_DEFCLMNO.
		/// </summary>
		const int I_DATE = 0;
		const int I_SP = 3;
		const int I_USP = 6;
		const string S_DEFTITLE = "下りリンク速度";
		const int I_DEFCLMNO = I_SP;

		private string g_strTerm;
		private string g_strWhere;
		private int g_ibase;
		private string g_svSelect;
		private MdmXml cXml;
		private MdmReg cReg;

		private void btnView_Click(object sender, System.EventArgs e)
		{
			// numBase is hidden, so this only stores the value and does not change what is
			// charted.
			this.numBase.Value = g_ibase;

			int iclmno;
			// mkColumns selects item 0 and the DropDownList style allows no free text, so
			// SelectedItem is set here.
			string strselitem = this.cmbColumn.SelectedItem.ToString();
			string strunit="";

			iclmno = this.cmbColumn.SelectedIndex;
			switch(iclmno){
				case 0:
					iclmno = I_SP;
					strunit ="(Kbps)";
					break;
				case 1:
					iclmno = I_USP;
					strunit ="(Kbps)";
					break;
				default:
					// Options follow the two speed items, so combo index 2 maps to column 7, index
					// 3 to column 8, and so on; option items get no unit.
					iclmno = iclmno+5;
					break;
			}

			// DB作成
			if(!this.loadCSV(iclmno)){
				// On failure the chart keeps the points from the previous successful display.
				MessageBox.Show(p_err, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			this.mkItem(iclmno, strselitem, strunit);
		}
		// 日付名命名
		private string ToDayName(System.DateTime d){
			return d.Month.ToString()+"/"+d.Day.ToString();
		}

		/// <summary>
		/// Lets the caller read why the load done in the Load event failed, since that path shows
		/// no message itself.
		/// </summary>
		public string strErr{
			get{return p_err;}
		}

		/// <summary>
		/// Returns true only when the filtered table still has rows; every other outcome returns
		/// false with an explanation in p_err. It overwrites dsHist1, which mkItem then reads.
		/// </summary>
		private bool loadCSV(int clmno){
			bool brt =false;

			if (File.Exists(frmHist.FN_REPCSV)){
				//CSVファイル読み込み用
				try{
					// WHERE 時点
					string strWhere =g_strWhere;

					if(strWhere.Length> 0){
						strWhere = strWhere + " AND ";
					}
					// F3 must be non-null, and ORDER BY F1 is required because both the repeat
					// skipping and the day labels depend on rows arriving in date order.
					strWhere = strWhere + "F3 is not NULL ORDER BY F1";
	    
					daHist.SelectCommand.CommandText = g_svSelect;
					daHist.SelectCommand.CommandText = daHist.SelectCommand.CommandText + " WHERE "+ strWhere;
             
					// Dataの配置
					dsHist1.Clear();
					// Fill puts the rows into the table named "Table", the adapter's default name,
					// which dt reads below.
					daHist.Fill(dsHist1);

					// The saved SELECT without a WHERE clause is restored so the next call appends
					// exactly one WHERE.
					daHist.SelectCommand.CommandText = g_svSelect;
                              
                    int iLoop=0;
                    	
					System.Data.DataTable dt = dsHist1.Tables["Table"];
					// The column index comes from the combo position, so an item with no matching
					// CSV column ends up here instead of failing on the row lookup.
					if(dt.Columns.Count > clmno){
						if (dt.Rows.Count > 0){
							//最初のデータから上り下り速度
							int iOrg = -1;
							for( iLoop = 0; iLoop < dt.Rows.Count; iLoop ++ )
							{
								//NULLは削除
								if(dt.Rows[iLoop][clmno]==System.DBNull.Value){
									// Delete only marks the row, so the index loop stays valid;
									// AcceptChanges below removes the marked rows before
									// Rows.Count is checked again.
									dt.Rows[iLoop].Delete();
								}else{
									// Skipping a value equal to the previous kept one leaves only
									// changes: 100,100,120,120,100 keeps 100,120,100. iOrg starts
									// at -1, so the first non-null row is always kept.
									int itmp = (int)dt.Rows[iLoop][clmno];

									if(itmp == iOrg){
										dt.Rows[iLoop].Delete();
									}else{
										iOrg = itmp;
									}
								}
							
						
							}							
							dt.AcceptChanges();
							if (dt.Rows.Count > 0){
								brt=true;
							}else{
								p_err = "指定の項目に有効な情報がありません。";
							}
						}else{
							p_err = "有効な履歴情報がありません。";
						}
					}else{
						p_err = "指定の項目はありません。";
					}
						

				}
				catch(System.Exception ex)
				{
					p_err = ex.Message;
				}
			}else{
				p_err = "作業ファイルが作成できなかったか削除されました。";
			}
			return brt;

		}


		/// <summary>
		/// The combo order must match the index mapping in btnView_Click: downlink, then uplink,
		/// then each option title in cXml.opts order.
		/// </summary>
		private void mkColumns(){

			this.cmbColumn.Items.Clear();
			this.cmbColumn.Items.Add(S_DEFTITLE);
			// The uplink item is added only when options exist, so with no options the combo holds
			// the downlink item alone.
			if(cXml.optnum > 0){
				this.cmbColumn.Items.Add("上りリンク速度");
				for(int i=0;i<cXml.optnum;i++){
					this.cmbColumn.Items.Add(cXml.opts[i].title);
				}
			}
			this.cmbColumn.SelectedIndex =0;

		}
		/// <summary>
		/// Adds one bar per row left by loadCSV, in date order, with the title, the value axis
		/// label and the unit taken from the caller; for example the title becomes
		/// "下りリンク速度遷移：2024/4/1～2024/4/30".
		/// </summary>
		private void mkItem(int clmno, string title, string unit){
			int ipos;

			System.Data.DataTable dt = dsHist1.Tables[0];
			this.grRep.Title = title + "遷移："+g_strTerm;
			this.grRep.CategoryTitle="日付";
			this.grRep.ValueTitle=title + unit;
			this.grRep.Items.Clear();

			if (dt.Rows.Count > 0)
			{
				System.DateTime dt1;
				jp.or.sev.chart.ChartItem citem;

				System.DateTime dt_prev = new System.DateTime(1900,1,1);
	
				for( ipos = 0; ipos < dt.Rows.Count; ipos ++ )
				{
					citem = new jp.or.sev.chart.ChartItem();

					dt1 = (System.DateTime)dt.Rows[ipos][I_DATE];
					// Only the first point of each day gets a "M/D" name, so each date appears
					// once on the axis; dt_prev starts in 1900 so the first row is always named.
					if(dt_prev.Date == dt1.Date){
						citem.Name ="";
					}else{
						citem.Name =this.ToDayName(dt1);
						dt_prev = dt1;
					}
					// The cast expects the cell to hold an int, the same type loadCSV already cast
					// it to when comparing values.
					citem.Value = (int)dt.Rows[ipos][clmno];
					this.grRep.Items.Add(citem);
				}

			}
			else
			{
				MessageBox.Show("指定の期間内に有効な履歴がありません。", "該当なし", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}


		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		/// <summary>
		/// Charts the downlink column as soon as the form opens; on failure it returns silently,
		/// leaving the message in p_err for strErr.
		/// </summary>
		private void frmLinkRep_Load(object sender, System.EventArgs e)
		{
			//加工ファイル読み込み
            if (File.Exists(Dr202Hist.FN_HIST)){
                //CSVファイル読み込み用
				try{
					// DB作成
					if(!this.loadCSV(I_DEFCLMNO)){
						return;
					}

					this.mkItem(I_DEFCLMNO, S_DEFTITLE, "(Kbps)");


				}
				catch(System.Exception ex)
				{
					this.p_err = ex.Message;
					return ;
				}
			}else{
				this.p_err = "履歴ファイルがありません。";
				return;
			}
		}

	}

}
