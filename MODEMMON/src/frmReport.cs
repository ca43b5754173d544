/*
 * Builds a disconnection report for a modem log. The constructor reads a headerless CSV history
 * through the Jet text driver, filtered by the date range in MdmReg. It then walks the rows once
 * in order, totalling monitoring time, connection time and disconnection count per day into
 * Table2, and shows the period totals in the status bar. Rows that were not counted are removed
 * from the raw table, and the chart buttons later rebuild daily or hourly counts from the rows
 * that remain. Failures are not thrown to the caller; their message is stored for strErr.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using jp.or.sev.chart;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace MODEMMON
{
	/// <summary>
	/// frmReport の概要の説明です。
	/// </summary>
	public class frmReport : System.Windows.Forms.Form
	{
		private System.Data.OleDb.OleDbConnection oleConn;
        private System.Data.OleDb.OleDbCommand oleDbSelectCommand1;
		private System.Data.OleDb.OleDbDataAdapter daHist;
		/// <summary>
		/// The constructor fills "Table" with raw log rows and builds the daily summary in
		/// "Table2"; the chart methods read Tables[0] after the constructor has pruned it.
		/// </summary>
		private dsHist dsHist1;
		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rbDay;
        private System.Windows.Forms.RadioButton rbHour;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ComboBox cmbHourDay;
		private System.Windows.Forms.HelpProvider hlpRep;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.DataGrid dgRep;
		private System.Windows.Forms.DataGridTableStyle dataGridTableStyle1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn1;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn2;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn3;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn4;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.StatusBar sbRep;
		private System.Windows.Forms.StatusBarPanel sbpMonT;
		private System.Windows.Forms.StatusBarPanel sbpMonD;
		private System.Windows.Forms.StatusBarPanel sbpConnT;
		private System.Windows.Forms.StatusBarPanel sbpConnD;
		private System.Windows.Forms.StatusBarPanel sbpParT;
		private System.Windows.Forms.StatusBarPanel sbpParD;
		private System.Windows.Forms.StatusBarPanel sbpCntT;
		private System.Windows.Forms.StatusBarPanel sbpCntD;
		private jp.or.sev.chart.forms.Chart grRep;
		/// <summary>
		/// Text of the selected period for the daily chart title: begin date followed by ～, ～
		/// followed by end date, or both; empty when neither bound is set.
		/// </summary>
		private string g_strTerm;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Empty unless building the report failed or found nothing; the form is still created, so
		/// callers check strErr after construction.
		/// </summary>
		private string p_err = "";

		public frmReport()
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();
			g_strTerm="";
			// The whole report is built only when the history file exists, and any exception
			// inside this block becomes p_err, leaving the grid and chart empty.
			if(System.IO.File.Exists(Dr202Hist.FN_HIST)){
				try{
					MdmReg rgConf			= new MdmReg();
					string strWhere	= "";
					string selectCommand_st	= daHist.SelectCommand.CommandText;
					int i;
					bool f_init;
					bool f_laterr;
					string s;
					DateTime szTimP, szTimC;
					object szTimBeg, szTimConn;
					DataRow dataRow;
					long wMonSum, wConnSum, wCntSum;
					DataTable dtable1;
					DataTable dtable2;



					//条件を作る
					if(rgConf.reps_b){
						// HDR=No makes Jet name the CSV columns F1, F2, …, so F1 is the date
						// column that the SELECT aliases as DDATE; the begin bound starts at
						// midnight and is inclusive.
						strWhere	+= "(F1 >= cDate(#" 
							+ rgConf.reps_y
							+ "/" + rgConf.reps_m
							+ "/" + rgConf.reps_d
							+ " 00:00:00#))";
						g_strTerm = rgConf.reps_y.ToString() + "/"
							+ rgConf.reps_m.ToString() + "/"
							+ rgConf.reps_d.ToString() + "～";
					}
					if(rgConf.repe_b){
						if(strWhere.Length>0){
							strWhere	+= " AND ";
						}else{
							g_strTerm	= "～";
						}
						// The end bound uses 23:59:59 so every row of the end day is included.
						strWhere	+= "(F1 <= cDate(#" 
							+ rgConf.repe_y 
							+ "/" + rgConf.repe_m 
							+ "/" + rgConf.repe_d 
							+ " 23:59:59#))";
						g_strTerm	+= rgConf.repe_y 
							+ "/" + rgConf.repe_m 
							+ "/" + rgConf.repe_d;
					}

					//条件付き履歴取得
					if(strWhere.Length > 0){
						// Appends to the adapter's shared SQL text, which is restored right after
						// Fill. Reusing the form without that restore would stack a second WHERE.
						daHist.SelectCommand.CommandText	+= " WHERE " + strWhere;
					}

					// Fill opens the closed connection itself and closes it again afterwards.
					daHist.Fill(dsHist1);

					daHist.SelectCommand.CommandText	= selectCommand_st;//元に戻す

					//レポートテーブルを作成する
					i = 0;
					// f_init is set after a start, stop or disconnect row, so the next connect row
					// opens the connection span instead of counting; f_laterr records that the
					// previous row was ERR.
					f_init = false;
					f_laterr = false;
					szTimBeg = null;
					szTimConn = null;
					wMonSum = 0;
					wConnSum = 0;
					wCntSum = 0;

					dtable1	= dsHist1.Tables["Table"];
					dtable2	= dsHist1.Tables["Table2"];
					// Starts the summary from no rows, so only days found in this pass appear.
					dtable2.Clear();
					if(dtable1.Rows.Count > 0){
						// Rows come in log order, so the pass assumes timestamps never decrease.
						// szTimBeg is a monitoring start and szTimConn a connection start; null
						// means that span is not open.
						szTimP = szTimC = (DateTime)dtable1.Rows[0][0];
						// Monitoring is treated as open from the first row even when the log does
						// not begin with a start record.
						szTimBeg = (DateTime)dtable1.Rows[0][0];
						i = 0;
						while(i < dtable1.Rows.Count){
							szTimC = (DateTime)dtable1.Rows[i][0];
							// When the day changes, open spans are cut at 23:59:59.999 of the
							// finished day and reopened at midnight of the next day. A session
							// from 23:00 to 01:00 therefore adds 3600 s to each day.
							if(szTimC.Date > szTimP.Date){
								//集計日が変わったら集計テーブルに書き出してリセット
								DateTime w	= new DateTime(szTimP.Year,szTimP.Month, szTimP.Day,23,59,59,999);
								wMonSum	+= calcSpan(w,szTimBeg);
								wConnSum += calcSpan(w,szTimConn);
								// The next day is counted from the previous row's date plus one.
								// Days with no rows in between get no report row.
								w = szTimP.AddDays(1); 
								if(szTimBeg != null){
									szTimBeg = new DateTime(w.Year, w.Month, w.Day,0,0,0,0);
									if(szTimConn != null){
										szTimConn = szTimBeg;
									}
								}
								//集計テーブルに書き出し
								dataRow	= dsHist1.Tables["Table2"].NewRow();
								// szTimP only moves at a day change, so it still holds the day
								// being written.
								dataRow["DDATE"]	= szTimP.Date;
								dataRow["NMON"]		= wMonSum;
								dataRow["CMON"]		= ToTimeStr(wMonSum);
								dataRow["NCONN"]	= wConnSum;
								dataRow["CCONN"]	= ToTimeStr(wConnSum);
								dataRow["NCNT"]		= wCntSum;
								// If wMonSum is zero, this double division yields NaN or infinity
								// rather than throwing.
								dataRow["NPAR"]		= ((double)wConnSum / (double)wMonSum);
								dtable2.Rows.Add(dataRow);

								wMonSum = wConnSum = wCntSum = 0;
								szTimP = szTimC;

							}
							// Column 2 is CSTAT. A status matching no case changes no span or
							// count, but it still resets f_laterr below.
							s = dtable1.Rows[i][2].ToString();
							// Example day: start 10:00, connect 10:01, disconnect 11:00, connect
							// 11:05, stop 12:00. The first connect opens the connection span and
							// is deleted. The disconnect adds 3540 s and counts 1. The second
							// connect reopens at 11:05 and is deleted. The stop adds 7200 s of
							// monitoring and 3300 s of connection, giving 7200 s, 6840 s and 1
							// disconnection.
							switch(s){
								// A start record closes any open spans at its own time before
								// opening a new monitoring span. The connection span stays closed
								// until a connect record follows.
								case "起動":
									//その時点での起動時間を足す
									wMonSum += calcSpan(dtable1.Rows[i][0], szTimBeg);
									wConnSum += calcSpan(dtable1.Rows[i][0], szTimConn);
									szTimBeg = (DateTime)dtable1.Rows[i][0];
									szTimConn = null;
									f_init = true;
									//起動レコード削除
									dtable1.Rows[i].Delete();
									break;
								case "終了":
									//その時点での起動時間を足す
									wMonSum += calcSpan(dtable1.Rows[i][0], szTimBeg);
									wConnSum += calcSpan(dtable1.Rows[i][0], szTimConn);
									//起動フラグ・開始時間初期化
									szTimBeg = null;
									szTimConn = null;
									f_init = true;
									//終了レコード削除
									dtable1.Rows[i].Delete();
									break;
								case "切断":
									// Every disconnect row closes the connection span and counts
									// one disconnection.
									wConnSum += calcSpan(dtable1.Rows[i][0], szTimConn);
									//切断フラグ変更
									szTimConn = null;
									f_init = true;
									wCntSum++;
									break;
								case "ERR":
									dtable1.Rows[i].Delete();
									break;
								case "接続":
									//切断からの連続起動ではないとき
									if(f_init == true){
										szTimConn = dtable1.Rows[i][0];
										//切断の次の接続レコードは消す
										dtable1.Rows[i].Delete();
										f_init=false;
									}else if(f_laterr == false){//直前ERRのとき飛ばす
										// A connect row that follows neither a start, stop nor
										// disconnect row counts as a disconnection and stays in
										// the table for the chart.
										wCntSum++;
									}else{
										//数えない接続レコードは消す
										dtable1.Rows[i].Delete();
									}
									break;
							}
							//失敗
							if(s == "ERR"){
								f_laterr = true;
							}else{
								f_laterr = false;
							}
							i++;
						}
						// After the last row, open spans are closed at the last row's time, not at
						// the end of its day, and the final day is written.
						wMonSum += calcSpan(szTimC,szTimBeg);
						wConnSum += calcSpan(szTimC,szTimConn);
						dataRow	= dsHist1.Tables["Table2"].NewRow();
						dataRow["DDATE"]	= szTimP.Date;
						dataRow["NMON"]		= wMonSum;
						dataRow["CMON"]		= ToTimeStr(wMonSum);
						dataRow["NCONN"]	= wConnSum;
						dataRow["CCONN"]	= ToTimeStr(wConnSum);
						dataRow["NCNT"]		= wCntSum;
						dataRow["NPAR"]		= ((double)wConnSum / (double)wMonSum);
						dtable2.Rows.Add(dataRow);

						// Compute returns object, so the casts assume the sum column types are
						// long. If a total is zero, the ratio shows NaN or infinity.
						wMonSum = (long)dtable2.Compute("sum(NMON)",null);
						sbpMonD.Text	= ToTimeStr(wMonSum);
						wConnSum = (long)dtable2.Compute("sum(NCONN)",null);
						sbpConnD.Text = ToTimeStr(wConnSum);
						// Percentage of the period totals, e.g. 6840 s connected of 7200 s
						// monitored gives 95.00%.
						sbpParD.Text	= (wConnSum*100d/wMonSum).ToString("##0.00")+"%";
						sbpCntD.Text = ((long)dtable2.Compute("sum(NCNT)",null)).ToString("#,##0")+"回";

						dgRep.DataSource	= dtable2;

						// Deleted rows are removed here, so Tables[0] keeps only rows counted as
						// disconnections. The chart and the hourly filter count these rows.
						dtable1.AcceptChanges();
						if(dsHist1.Tables[0].Rows.Count>0){
							mkItem_day();
						}else{
							p_err	= "指定期間内に切断情報がありません。";
						}
					}else{
						p_err	= "履歴情報がありません。";
					}

				}catch(Exception e){
					p_err	= e.Message;
				}
			}else{
				p_err	= "履歴ファイルがありません。";
			}

		}
		/// <summary>
		/// Returns whole seconds from s to e, truncated toward zero, and 0 when s is null. Both
		/// arguments must hold DateTime values.
		/// </summary>
		private long calcSpan(object e,object s){
			DateTime a,b;
			if(s!=null){
				a = (DateTime)e;
				b = (DateTime)s;
			}else{
				return 0;
			}
			// A tick is 100 ns, so dividing by 10,000,000 gives seconds; a span of 90.5 s returns
			// 90.
			return (a.Ticks - b.Ticks) / 10000000;
		}
		/// <summary>
		/// For example, 3725 seconds becomes 1時間02分05秒. The hours are not limited to 24.
		/// </summary>
		private string ToTimeStr(long sec){
			long	h;
			long	m;
			// Tracing 3725: h = 1, the remainder 125 gives m = 2, and 5 seconds are left.
			h	= sec/3600;
			sec	%= 3600;
			m	= sec/60;
			sec	%= 60;

			string s="";
			s	= h.ToString()+"時間"
				+ m.ToString("00")+"分"
				+ sec.ToString("00")+"秒";
			return s;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmReport));
			this.oleConn = new System.Data.OleDb.OleDbConnection();
			this.oleDbSelectCommand1 = new System.Data.OleDb.OleDbCommand();
			this.daHist = new System.Data.OleDb.OleDbDataAdapter();
			this.dsHist1 = new dsHist();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.rbHour = new System.Windows.Forms.RadioButton();
			this.rbDay = new System.Windows.Forms.RadioButton();
			this.cmbHourDay = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.sbRep = new System.Windows.Forms.StatusBar();
			this.sbpMonT = new System.Windows.Forms.StatusBarPanel();
			this.sbpMonD = new System.Windows.Forms.StatusBarPanel();
			this.sbpConnT = new System.Windows.Forms.StatusBarPanel();
			this.sbpConnD = new System.Windows.Forms.StatusBarPanel();
			this.sbpParT = new System.Windows.Forms.StatusBarPanel();
			this.sbpParD = new System.Windows.Forms.StatusBarPanel();
			this.sbpCntT = new System.Windows.Forms.StatusBarPanel();
			this.sbpCntD = new System.Windows.Forms.StatusBarPanel();
			this.dgRep = new System.Windows.Forms.DataGrid();
			this.dataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
			this.dataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.grRep = new jp.or.sev.chart.forms.Chart();
			this.hlpRep = new System.Windows.Forms.HelpProvider();
			((System.ComponentModel.ISupportInitialize)(this.dsHist1)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sbpMonT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpMonD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpConnT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpConnD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpParT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpParD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCntT)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCntD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgRep)).BeginInit();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// oleConn
			// 
			this.oleConn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=.\\\\;Extended Properties=\'text;HDR=No;" +
				"FMT=Delimited;\'";
			// 
			// oleDbSelectCommand1
			// 
			this.oleDbSelectCommand1.CommandText = "SELECT F1 AS DDATE, 1 AS NCNT, F2 AS CSTAT, F3 AS NLINK, F4 AS CIP FROM [modemhst#" +
				"csv]";
			this.oleDbSelectCommand1.Connection = this.oleConn;
			this.daHist.SelectCommand = this.oleDbSelectCommand1;
			// 
			// dsHist1
			// 
			this.dsHist1.DataSetName = "dsHist";
			this.dsHist1.Locale = new System.Globalization.CultureInfo("ja-JP");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnView);
			this.panel1.Controls.Add(this.rbHour);
			this.panel1.Controls.Add(this.rbDay);
			this.panel1.Controls.Add(this.cmbHourDay);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(566, 28);
			this.panel1.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(490, 2);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "閉じる";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnView
			// 
			this.btnView.Location = new System.Drawing.Point(266, 2);
			this.btnView.Name = "btnView";
			this.btnView.TabIndex = 3;
			this.btnView.Text = "再表示";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// rbHour
			// 
			this.rbHour.Location = new System.Drawing.Point(86, 2);
			this.rbHour.Name = "rbHour";
			this.rbHour.Size = new System.Drawing.Size(72, 19);
			this.rbHour.TabIndex = 1;
			this.rbHour.Text = "時間単位";
			this.rbHour.CheckedChanged += new System.EventHandler(this.rbHour_CheckedChanged);
			// 
			// rbDay
			// 
			this.rbDay.Checked = true;
			this.rbDay.Location = new System.Drawing.Point(10, 2);
			this.rbDay.Name = "rbDay";
			this.rbDay.Size = new System.Drawing.Size(70, 19);
			this.rbDay.TabIndex = 0;
			this.rbDay.TabStop = true;
			this.rbDay.Text = "日単位";
			// 
			// cmbHourDay
			// 
			this.cmbHourDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbHourDay.Enabled = false;
			this.cmbHourDay.Location = new System.Drawing.Point(160, 2);
			this.cmbHourDay.Name = "cmbHourDay";
			this.cmbHourDay.Size = new System.Drawing.Size(97, 20);
			this.cmbHourDay.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.splitter1);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 28);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(566, 405);
			this.panel2.TabIndex = 2;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.sbRep);
			this.panel4.Controls.Add(this.dgRep);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 239);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(566, 166);
			this.panel4.TabIndex = 3;
			// 
			// sbRep
			// 
			this.sbRep.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.sbRep.Location = new System.Drawing.Point(0, 150);
			this.sbRep.Name = "sbRep";
			this.sbRep.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																					  this.sbpMonT,
																					  this.sbpMonD,
																					  this.sbpConnT,
																					  this.sbpConnD,
																					  this.sbpParT,
																					  this.sbpParD,
																					  this.sbpCntT,
																					  this.sbpCntD});
			this.sbRep.ShowPanels = true;
			this.sbRep.Size = new System.Drawing.Size(566, 16);
			this.sbRep.TabIndex = 1;
			// 
			// sbpMonT
			// 
			this.sbpMonT.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.sbpMonT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpMonT.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.sbpMonT.Text = "モニター時間計";
			this.sbpMonT.Width = 82;
			// 
			// sbpMonD
			// 
			this.sbpMonD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpMonD.ToolTipText = "期間内のモニター時間の合計";
			this.sbpMonD.Width = 10;
			// 
			// sbpConnT
			// 
			this.sbpConnT.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.sbpConnT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpConnT.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.sbpConnT.Text = "接続時間計";
			this.sbpConnT.Width = 71;
			// 
			// sbpConnD
			// 
			this.sbpConnD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpConnD.ToolTipText = "期間内の接続時間の合計";
			this.sbpConnD.Width = 10;
			// 
			// sbpParT
			// 
			this.sbpParT.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.sbpParT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpParT.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.sbpParT.Text = "接続率";
			this.sbpParT.Width = 48;
			// 
			// sbpParD
			// 
			this.sbpParD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpParD.ToolTipText = "期間内の接続率";
			this.sbpParD.Width = 10;
			// 
			// sbpCntT
			// 
			this.sbpCntT.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.sbpCntT.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpCntT.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.sbpCntT.Text = "切断回数計";
			this.sbpCntT.Width = 71;
			// 
			// sbpCntD
			// 
			this.sbpCntD.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpCntD.ToolTipText = "期間内に発生した切断回数";
			this.sbpCntD.Width = 10;
			// 
			// dgRep
			// 
			this.dgRep.AlternatingBackColor = System.Drawing.Color.Lavender;
			this.dgRep.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.dgRep.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dgRep.BackgroundColor = System.Drawing.Color.LightGray;
			this.dgRep.CaptionBackColor = System.Drawing.Color.LightSteelBlue;
			this.dgRep.CaptionForeColor = System.Drawing.Color.MidnightBlue;
			this.dgRep.CaptionText = "履歴の日付毎集計";
			this.dgRep.DataMember = "";
			this.dgRep.DataSource = this.dsHist1.Table2;
			this.dgRep.Font = new System.Drawing.Font("Tahoma", 8F);
			this.dgRep.ForeColor = System.Drawing.Color.MidnightBlue;
			this.dgRep.GridLineColor = System.Drawing.Color.Gainsboro;
			this.dgRep.GridLineStyle = System.Windows.Forms.DataGridLineStyle.None;
			this.dgRep.HeaderBackColor = System.Drawing.Color.MidnightBlue;
			this.dgRep.HeaderFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.dgRep.HeaderForeColor = System.Drawing.Color.WhiteSmoke;
			this.dgRep.LinkColor = System.Drawing.Color.Teal;
			this.dgRep.Location = new System.Drawing.Point(0, 2);
			this.dgRep.Name = "dgRep";
			this.dgRep.ParentRowsBackColor = System.Drawing.Color.Gainsboro;
			this.dgRep.ParentRowsForeColor = System.Drawing.Color.MidnightBlue;
			this.dgRep.ParentRowsVisible = false;
			this.dgRep.ReadOnly = true;
			this.dgRep.RowHeaderWidth = 15;
			this.dgRep.SelectionBackColor = System.Drawing.Color.CadetBlue;
			this.dgRep.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
			this.dgRep.Size = new System.Drawing.Size(566, 146);
			this.dgRep.TabIndex = 0;
			this.dgRep.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																							   this.dataGridTableStyle1});
			// 
			// dataGridTableStyle1
			// 
			this.dataGridTableStyle1.DataGrid = this.dgRep;
			this.dataGridTableStyle1.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																												  this.dataGridTextBoxColumn1,
																												  this.dataGridTextBoxColumn2,
																												  this.dataGridTextBoxColumn5,
																												  this.dataGridTextBoxColumn3,
																												  this.dataGridTextBoxColumn6,
																												  this.dataGridTextBoxColumn7,
																												  this.dataGridTextBoxColumn4});
			this.dataGridTableStyle1.GridLineColor = System.Drawing.SystemColors.Desktop;
			this.dataGridTableStyle1.HeaderBackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(255)));
			this.dataGridTableStyle1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridTableStyle1.MappingName = "Table2";
			this.dataGridTableStyle1.ReadOnly = true;
			this.dataGridTableStyle1.RowHeaderWidth = 15;
			// 
			// dataGridTextBoxColumn1
			// 
			this.dataGridTextBoxColumn1.Format = "yyyy年MM月dd日";
			this.dataGridTextBoxColumn1.FormatInfo = null;
			this.dataGridTextBoxColumn1.HeaderText = "日付";
			this.dataGridTextBoxColumn1.MappingName = "DDATE";
			this.dataGridTextBoxColumn1.ReadOnly = true;
			this.dataGridTextBoxColumn1.Width = 110;
			// 
			// dataGridTextBoxColumn2
			// 
			this.dataGridTextBoxColumn2.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumn2.Format = "";
			this.dataGridTextBoxColumn2.FormatInfo = null;
			this.dataGridTextBoxColumn2.HeaderText = "モニター時間";
			this.dataGridTextBoxColumn2.MappingName = "CMON";
			this.dataGridTextBoxColumn2.ReadOnly = true;
			this.dataGridTextBoxColumn2.Width = 110;
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			this.dataGridTextBoxColumn5.HeaderText = "モニター時間（秒）";
			this.dataGridTextBoxColumn5.MappingName = "NMON";
			this.dataGridTextBoxColumn5.ReadOnly = true;
			this.dataGridTextBoxColumn5.Width = 0;
			// 
			// dataGridTextBoxColumn3
			// 
			this.dataGridTextBoxColumn3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumn3.Format = "";
			this.dataGridTextBoxColumn3.FormatInfo = null;
			this.dataGridTextBoxColumn3.HeaderText = "接続時間";
			this.dataGridTextBoxColumn3.MappingName = "CCONN";
			this.dataGridTextBoxColumn3.ReadOnly = true;
			this.dataGridTextBoxColumn3.Width = 110;
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			this.dataGridTextBoxColumn6.HeaderText = "接続時間（秒）";
			this.dataGridTextBoxColumn6.MappingName = "NCONN";
			this.dataGridTextBoxColumn6.ReadOnly = true;
			this.dataGridTextBoxColumn6.Width = 0;
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumn7.Format = "##0.00%";
			this.dataGridTextBoxColumn7.FormatInfo = null;
			this.dataGridTextBoxColumn7.HeaderText = "接続率";
			this.dataGridTextBoxColumn7.MappingName = "NPAR";
			this.dataGridTextBoxColumn7.ReadOnly = true;
			this.dataGridTextBoxColumn7.Width = 60;
			// 
			// dataGridTextBoxColumn4
			// 
			this.dataGridTextBoxColumn4.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.dataGridTextBoxColumn4.Format = "#,##0回";
			this.dataGridTextBoxColumn4.FormatInfo = null;
			this.dataGridTextBoxColumn4.HeaderText = "切断回数";
			this.dataGridTextBoxColumn4.MappingName = "NCNT";
			this.dataGridTextBoxColumn4.ReadOnly = true;
			this.dataGridTextBoxColumn4.Width = 75;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 236);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(566, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.grRep);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(566, 236);
			this.panel3.TabIndex = 1;
			// 
			// grRep
			// 
			this.grRep.BackColor = System.Drawing.SystemColors.Window;
			this.grRep.BarColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
			this.grRep.BorderColor = System.Drawing.Color.Black;
			this.grRep.CategoryItemColor = System.Drawing.Color.Black;
			this.grRep.CategoryItemFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.CategoryScaleLabel = null;
			this.grRep.CategoryScaleLabelColor = System.Drawing.Color.Black;
			this.grRep.CategoryScaleLabelFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.CategoryTitle = "日付";
			this.grRep.CategoryTitleColor = System.Drawing.Color.Black;
			this.grRep.CategoryTitleFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ChartBackColor = System.Drawing.Color.LightGray;
			this.grRep.ChartType = jp.or.sev.chart.ChartType.VerticalBar;
			this.grRep.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grRep.LineColor = System.Drawing.Color.Black;
			this.grRep.Location = new System.Drawing.Point(0, 0);
			this.grRep.Name = "grRep";
			this.grRep.Size = new System.Drawing.Size(566, 236);
			this.grRep.TabIndex = 0;
			this.grRep.Text = "chart1";
			this.grRep.Title = "切断回数/日";
			this.grRep.TitleColor = System.Drawing.Color.Blue;
			this.grRep.TitleFont = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.grRep.ValueItemColor = System.Drawing.Color.Black;
			this.grRep.ValueItemFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ValueScaleLabel = null;
			this.grRep.ValueScaleLabelColor = System.Drawing.Color.Black;
			this.grRep.ValueScaleLabelFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			this.grRep.ValueTitle = "回数";
			this.grRep.ValueTitleColor = System.Drawing.Color.Black;
			this.grRep.ValueTitleFont = new System.Drawing.Font("ＭＳ ゴシック", 9.75F);
			// 
			// hlpRep
			// 
			this.hlpRep.HelpNamespace = "MODEMMON.CHM";
			// 
			// frmReport
			// 
			this.AcceptButton = this.btnView;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(566, 433);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.hlpRep.SetHelpKeyword(this, "_RESOURCE/hlp_hist.htm#report");
			this.hlpRep.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(434, 400);
			this.Name = "frmReport";
			this.hlpRep.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "切断レポート";
			this.Load += new System.EventHandler(this.frmReport_Load);
			((System.ComponentModel.ISupportInitialize)(this.dsHist1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sbpMonT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpMonD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpConnT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpConnD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpParT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpParD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCntT)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpCntD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgRep)).EndInit();
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region フォームロード
		private void repCut_InitReport(object sender, System.EventArgs e)
		{
		}
		#endregion

		private void frmReport_Load(object sender, System.EventArgs e)
		{
		}

		private void rbHour_CheckedChanged(object sender, System.EventArgs e)
		{
			// The day list matters only for the hourly chart, so it is enabled only in that mode.
			cmbHourDay.Enabled	= rbHour.Checked;
		}

		private void btnView_Click(object sender, System.EventArgs e)
		{
			// Both views are rebuilt from the pruned Tables[0], so they count only rows kept as
			// disconnections.
			if(rbDay.Checked){
				mkItem_day();
			}else{
				mkItem_hour();
			}
		}
		private string ToDayName(DateTime d){
			// Month and day without zero padding or year, used as chart category labels.
			return d.Month.ToString()+"/"+d.Day.ToString();
		}
		private void mkItem_day(){

			int i;	//汎用
			DataTable dtable = dsHist1.Tables[0];
			DateTime sDate,nDate;
			int cnt=0;

			ChartItem item;
			grRep.Title = "切断回数/日："+g_strTerm;
			grRep.CategoryTitle = "日付";
			// The day list is rebuilt together with the chart, so it always matches the dates now
			// charted.
			grRep.Items.Clear();
			//日付の選択肢もクリア
			cmbHourDay.Items.Clear();
			//時間取得
			if(dtable.Rows.Count>0){
				grRep.Items.Clear();
				//nDate初期化
				nDate = sDate = (DateTime)dtable.Rows[0][0];
				// Groups consecutive rows by calendar date, so the rows must be sorted by date.
				// Each date seen is added to the day choices for the hourly view.
				for(i=0;i<dtable.Rows.Count;i++){
					nDate = (DateTime)dtable.Rows[i][0];
					if(sDate.Date == nDate.Date){
						// cnt counts rows of the current date; on a change it restarts at 1 for
						// the row that began the new date. Dates d1, d1, d2 give d1 = 2 and d2 =
						// 1.
						cnt++;
					}else{//日付が変わった！
						item = new ChartItem();
						item.Name	= ToDayName(sDate);
						item.Value	= cnt;
						grRep.Items.Add(item);
						cmbHourDay.Items.Add(sDate.Date.ToShortDateString());
						cnt=1;
						sDate = nDate;
					}
				}
				// This is always true at this point, so the last group is always added.
				if(sDate.Date == nDate.Date){	//最後
					item = new ChartItem();
					item.Name	= ToDayName(sDate);
					item.Value	= cnt;
					grRep.Items.Add(item);
					cmbHourDay.Items.Add(sDate.Date.ToShortDateString());
				}
				if(cmbHourDay.Items.Count>0){
					// Choosing the last entry makes the latest day the default for the hourly
					// view.
					cmbHourDay.SelectedIndex	= cmbHourDay.Items.Count - 1;
				}
			}else{
				// Reached when the day view is requested after the pruned table has no rows.
				MessageBox.Show("指定の期間内に切断履歴がありません。","該当なし",MessageBoxButtons.OK,MessageBoxIcon.Information);
			}
		}
		private void mkItem_hour(){
			int i;
			DataTable dtable = dsHist1.Tables[0];
			DataView dtView = new DataView(dtable);
			string strFilter;
			string f;
			// With no day selected, which happens when the day list was never filled, the chart is
			// left as it is.
			if(cmbHourDay.SelectedItem == null){
				return;
			}
			f = cmbHourDay.SelectedItem.ToString();

			grRep.Title		= "切断回数/時間："+f;
			// The space separates the date text from the time appended for each hour.
			f	+= " ";

			grRep.CategoryTitle = "時刻";
			grRep.Items.Clear();
			// Each RowFilter assignment re-filters the same view, and Count gives the rows in that
			// hour, hh:00:00 to hh:59:59 inclusive.
			for(i=0;i < 24 ; i++){
				// The filter compares DDATE against text built from ToShortDateString. This only
				// matches if the DataView parses that text in the current culture as the same
				// date.
				strFilter = "DDATE >= '"+f+i.ToString("00")+":00:00'";
				strFilter += " AND DDATE <= '"+f+i.ToString("00")+":59:59'";
				dtView.RowFilter = strFilter;
				ChartItem item	= new ChartItem();
				item.Name		= i.ToString("00");
				item.Value		= dtView.Count;
				grRep.Items.Add(item);
			}
		}


		#region 終了処理
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// btnClose also carries DialogResult.Cancel, so closing this way reports Cancel when
			// the form is shown as a dialog.
			this.Close();
		}
		#endregion
		/// <summary>
		/// Read-only; an empty string means the report was built.
		/// </summary>
		public string strErr{
			get{
				return this.p_err;
			}
		}

	}
}
