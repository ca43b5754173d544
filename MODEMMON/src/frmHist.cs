/*
 * Shows the connection history, read through Dr202Hist, in a list coloured by status. It also
 * offers copying, deleting or renaming the history file, and three report views. The constructor
 * appends the option columns before loading rows, so the columns line up with the sub-items
 * HistList adds. Each report link first calls mkRepCSV, which writes the rows inside the report
 * period to modemhst.csv once per form instance, then opens its report form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MODEMMON
{
	// GUIクラス
	public class frmHist : System.Windows.Forms.Form
	{
		public const string FN_REPCSV="modemhst.csv";
		private System.Windows.Forms.ListView lvwHist;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.Button cmdDel;
		private System.Windows.Forms.ColumnHeader time;
		private System.Windows.Forms.ColumnHeader stat;
		private System.Windows.Forms.ColumnHeader info;
		private System.Windows.Forms.ColumnHeader ip;
		private System.Windows.Forms.ColumnHeader speed;
		private System.Windows.Forms.HelpProvider hlpHist;
		private System.Windows.Forms.LinkLabel llblReport;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCopy;
		private System.Windows.Forms.ToolTip ttpHist;
		private System.Windows.Forms.LinkLabel llblLinkRep;
		private MdmXml	cXml;
		private MdmWReq	cWReq;
		private MdmReg	cReg;
		/// <summary>
		/// Set once the report CSV has been written, so later report links reuse it instead of
		/// rewriting it.
		/// </summary>
		private bool	gf_csv;
		private System.Windows.Forms.LinkLabel llblGrp;

		public frmHist(MdmXml mxml,MdmWReq mwreq,MdmReg mreg)
		{
			InitializeComponent();

			cXml=mxml;
			cWReq=mwreq;
			cReg=mreg;
			gf_csv=false;

			remkLstHead();
			HistList();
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHist));
			this.lvwHist = new System.Windows.Forms.ListView();
			this.time = new System.Windows.Forms.ColumnHeader();
			this.stat = new System.Windows.Forms.ColumnHeader();
			this.speed = new System.Windows.Forms.ColumnHeader();
			this.ip = new System.Windows.Forms.ColumnHeader();
			this.info = new System.Windows.Forms.ColumnHeader();
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdDel = new System.Windows.Forms.Button();
			this.hlpHist = new System.Windows.Forms.HelpProvider();
			this.llblReport = new System.Windows.Forms.LinkLabel();
			this.btnCopy = new System.Windows.Forms.Button();
			this.ttpHist = new System.Windows.Forms.ToolTip(this.components);
			this.llblLinkRep = new System.Windows.Forms.LinkLabel();
			this.llblGrp = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// lvwHist
			// 
			this.lvwHist.AllowColumnReorder = true;
			this.lvwHist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvwHist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.time,
																					  this.stat,
																					  this.speed,
																					  this.ip,
																					  this.info});
			this.lvwHist.FullRowSelect = true;
			this.lvwHist.GridLines = true;
			this.lvwHist.Location = new System.Drawing.Point(4, 4);
			this.lvwHist.Name = "lvwHist";
			this.lvwHist.Size = new System.Drawing.Size(438, 236);
			this.lvwHist.TabIndex = 0;
			this.ttpHist.SetToolTip(this.lvwHist, "接続状態変化のログです。");
			this.lvwHist.UseCompatibleStateImageBehavior = false;
			this.lvwHist.View = System.Windows.Forms.View.Details;
			// 
			// time
			// 
			this.time.Text = "日時";
			this.time.Width = 120;
			// 
			// stat
			// 
			this.stat.Text = "状態";
			this.stat.Width = 40;
			// 
			// speed
			// 
			this.speed.Text = "下りリンク速度";
			this.speed.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.speed.Width = 80;
			// 
			// ip
			// 
			this.ip.Text = "IP";
			this.ip.Width = 110;
			// 
			// info
			// 
			this.info.Text = "情報";
			this.info.Width = 300;
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.Location = new System.Drawing.Point(390, 243);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(52, 24);
			this.cmdClose.TabIndex = 3;
			this.cmdClose.Text = "閉じる";
			this.ttpHist.SetToolTip(this.cmdClose, "この画面を閉じます。");
			// 
			// cmdDel
			// 
			this.cmdDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.hlpHist.SetHelpString(this.cmdDel, "");
			this.cmdDel.Location = new System.Drawing.Point(2, 243);
			this.cmdDel.Name = "cmdDel";
			this.hlpHist.SetShowHelp(this.cmdDel, true);
			this.cmdDel.Size = new System.Drawing.Size(40, 24);
			this.cmdDel.TabIndex = 2;
			this.cmdDel.TabStop = false;
			this.cmdDel.Text = "消去";
			this.ttpHist.SetToolTip(this.cmdDel, "履歴ログをファイルごと削除又は変名して閉じます。");
			this.cmdDel.Click += new System.EventHandler(this.cmdDel_Click);
			// 
			// hlpHist
			// 
			this.hlpHist.HelpNamespace = "MODEMMON.CHM";
			// 
			// llblReport
			// 
			this.llblReport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.llblReport.AutoSize = true;
			this.llblReport.Location = new System.Drawing.Point(166, 252);
			this.llblReport.Name = "llblReport";
			this.llblReport.Size = new System.Drawing.Size(70, 12);
			this.llblReport.TabIndex = 2;
			this.llblReport.TabStop = true;
			this.llblReport.Text = "切断レポート...";
			this.ttpHist.SetToolTip(this.llblReport, "切断発生状況をグラフと表で表示します。");
			this.llblReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblReport_LinkClicked);
			// 
			// btnCopy
			// 
			this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnCopy.Location = new System.Drawing.Point(47, 244);
			this.btnCopy.Name = "btnCopy";
			this.btnCopy.Size = new System.Drawing.Size(42, 24);
			this.btnCopy.TabIndex = 1;
			this.btnCopy.Text = "ｺﾋﾟｰ";
			this.ttpHist.SetToolTip(this.btnCopy, "表の内容をクリップボードにコピーします。（タブ区切りテキスト）");
			this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
			// 
			// llblLinkRep
			// 
			this.llblLinkRep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.llblLinkRep.AutoSize = true;
			this.llblLinkRep.Location = new System.Drawing.Point(256, 252);
			this.llblLinkRep.Name = "llblLinkRep";
			this.llblLinkRep.Size = new System.Drawing.Size(70, 12);
			this.llblLinkRep.TabIndex = 4;
			this.llblLinkRep.TabStop = true;
			this.llblLinkRep.Text = "数値レポート...";
			this.ttpHist.SetToolTip(this.llblLinkRep, "各種数値の遷移をグラフ表示します。");
			this.llblLinkRep.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLinkRep_LinkClicked);
			// 
			// llblGrp
			// 
			this.llblGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.llblGrp.AutoSize = true;
			this.llblGrp.Location = new System.Drawing.Point(97, 252);
			this.llblGrp.Name = "llblGrp";
			this.llblGrp.Size = new System.Drawing.Size(60, 12);
			this.llblGrp.TabIndex = 5;
			this.llblGrp.TabStop = true;
			this.llblGrp.Text = "グラフ表示...";
			this.llblGrp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblGrp_LinkClicked);
			// 
			// frmHist
			// 
			this.AcceptButton = this.btnCopy;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cmdClose;
			this.ClientSize = new System.Drawing.Size(446, 269);
			this.Controls.Add(this.llblGrp);
			this.Controls.Add(this.llblLinkRep);
			this.Controls.Add(this.btnCopy);
			this.Controls.Add(this.llblReport);
			this.Controls.Add(this.cmdDel);
			this.Controls.Add(this.cmdClose);
			this.Controls.Add(this.lvwHist);
			this.hlpHist.SetHelpKeyword(this, "_RESOURCE/hlp_hist.htm");
			this.hlpHist.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimizeBox = false;
			this.Name = "frmHist";
			this.hlpHist.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "履歴";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		// オプション値の表示リストヘッダ
		private void remkLstHead(){
			int	i;

			// Extra columns appear only when options exist: one for upstream link speed, then one
			// per option title. This matches the order in which HistList adds cHist.up and
			// cHist.opts.
			if(cXml.optnum>0){
				lvwHist.Columns.Add("上りﾘﾝｸ速度",75,HorizontalAlignment.Right);
				for(i=0;i<cXml.optnum;i++){
					lvwHist.Columns.Add(cXml.opts[i].title,75,HorizontalAlignment.Right);
				}
			}
		}
		// [消去]ボタン押下
		private void cmdDel_Click(object sender, System.EventArgs e)
		{
			string	thmsg;
			DialogResult	dret =
				MessageBox.Show(
								 "履歴ファイルを完全に削除します。\n[はい]なら削除します。[いいえ]なら変名して残します。"
								 ,"削除確認"
								 ,MessageBoxButtons.YesNoCancel
								 ,MessageBoxIcon.Question
								 ,MessageBoxDefaultButton.Button3
								);
			// Cancel, which is also the default button, does nothing; Yes deletes, and No renames
			// and reports the new name. The form closes only if that succeeds; a failure shows the
			// message and leaves the form open.
			if(dret!=DialogResult.Cancel){
				Dr202Hist	cHist=new Dr202Hist();
				try{
					switch(dret){
						case	DialogResult.Yes:	cHist.Delete();				break;
						case	DialogResult.No:	// [いいえ]なら変名して残す
							string rsfnam=cHist.Rename();
							thmsg="履歴ログを次の名前に変名しました。\r\n";
							thmsg+=rsfnam;
							MessageBox.Show(
											thmsg
											,"変名結果"
											,MessageBoxButtons.OK
											,MessageBoxIcon.Information
											);
						break;
					}
					Close();
				}
				catch(Exception ex){
					thmsg="履歴ログの削除又は変名に失敗しました。";
					thmsg+="\r\n"+ex.Message;
					MessageBox.Show(
									thmsg
									,"エラー"
									,MessageBoxButtons.OK
									,MessageBoxIcon.Error
								);
				}
			}
		}
		// 履歴ログを読み込みて表示する
		private void HistList()
		{
			Dr202Hist	cHist=new Dr202Hist();
			int			i;
			bool		ret;
			string		b_stat="";
			ret=cHist.ReadStart();
			if(ret){
				while(cHist.ReadOne()){
					ListViewItem itm=lvwHist.Items.Add(cHist.dtime);
					// Turned off so that each sub-item's own colour shows.
					itm.UseItemStyleForSubItems=false;
					itm.SubItems.Add(cHist.stat);
					switch(cHist.stat){
						case	"切断":
							itm.SubItems[itm.SubItems.Count-1].ForeColor=Color.Red;
							break;
						case	"ERR":	case	"例外":
							itm.SubItems[itm.SubItems.Count-1].ForeColor=Color.Orange;
							break;
						case	"接続":
							// b_stat holds the previous row's status, so a connect that directly
							// follows another connect, with no disconnect between them, is shown
							// red instead of green.
							if(b_stat=="接続"){
								itm.SubItems[itm.SubItems.Count-1].ForeColor=Color.Red;	// 接続→接続
							}else{
								itm.SubItems[itm.SubItems.Count-1].ForeColor=Color.Green;
							}
							break;
						default:
							itm.SubItems[itm.SubItems.Count-1].ForeColor=Color.Black;
							break;
					}
					b_stat=cHist.stat;
					itm.SubItems.Add(cHist.speed);
					itm.SubItems.Add(cHist.ip);
					itm.SubItems.Add(cHist.info);
					if(cXml.optnum>0){
						itm.SubItems.Add(cHist.up);
						for(i=0;i<cXml.optnum;i++){
							itm.SubItems.Add(cHist.opts[i]);
						}
					}
				}
				cHist.ReadEnd();
			}
		}
		// [ｺﾋﾟｰ]ボタン押下
		private void btnCopy_Click(object sender, System.EventArgs e)
		{
			Dr202Hist	cHist=new Dr202Hist();
			if(cHist.ReadStart()) {
				try{
					// The comma-separated text from ReadAll becomes tab-separated for the
					// clipboard.
					Clipboard.SetDataObject(cHist.ReadAll().Replace(",","\t"));
				}
				finally{
					cHist.ReadEnd();
				}
			}
		}
		// レポート用の作業用ファイルを作成
		private bool mkRepCSV(){
			// Returns at once if this form already wrote the file. Otherwise it overwrites
			// modemhst.csv, relative to the current directory, in Shift_JIS.
			if(gf_csv) return true;
			bool	ret=false;
			bool	hasrec=false;
			string	errMes="";
			string	itmstr="";
			MdmReg	reg=new MdmReg();
			System.Text.Encoding enc=System.Text.Encoding.GetEncoding("Shift_JIS");
			System.IO.StreamWriter wf=new System.IO.StreamWriter(FN_REPCSV,false,enc);
			try{
				foreach(ListViewItem lv in this.lvwHist.Items){
					itmstr=lv.SubItems[0].Text;
					// Rows are taken in list order, and the loop stops at the first row after the
					// period end, so later rows are never examined. A date that fails to parse
					// lands in the catch, whose message includes that text.
					DateTime dItm=DateTime.ParseExact(lv.SubItems[0].Text,"yyyy/M/d H:m:s",null);	// 履歴の日付時刻
					if(dItm>reg.repe){
						break;	// レポート期間の終了
					}
					if(dItm>=reg.reps){	// レポート期間の開始
						string strLine="";
						// Each row is padded or cut to Dr202Hist.MAX_COLUMN comma-separated
						// fields; missing sub-items give empty fields.
						for(int i=0;i<Dr202Hist.MAX_COLUMN;i++){
							if(i>0) strLine+=",";
							if(i<lv.SubItems.Count){
								strLine+=lv.SubItems[i].Text;
							}
						}
						wf.WriteLine(strLine);
						hasrec=true;
					}
				}
				if(hasrec){	// レポート期間にデータあり
					ret=true;
					gf_csv=true;
				}else{	// レポート期間内にデータなし
					errMes="レポート期間内に有効データがありません。";
				}
			}
			catch(Exception ex){
				errMes="レポート用作業ファイルの作成に失敗しました。\n"+ex.Message+":"+itmstr;
			}
			finally{
				wf.Close();
			}
			// Both an empty period and a write failure end here with a message, and gf_csv stays
			// false, so the next click tries again.
			if(!ret){
				MessageBox.Show(
								errMes
								,"エラー"
								,MessageBoxButtons.OK
								,MessageBoxIcon.Error
							);
			}
			return ret;
		}
		// 「切断レポート」リンクをクリックした
		private void llblReport_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(mkRepCSV()){
				frmReport	frmRep=new frmReport();
				showReport(frmRep,frmRep.strErr);
			}
		}
		// 「数値レポート」リンクをクリックした
		private void llblLinkRep_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(mkRepCSV()){
				frmLinkRep	frmRep=new frmLinkRep(cXml,cWReq);
				showReport(frmRep,frmRep.strErr);
			}
		}
		// レポート画面を表示する（準備できなかったら理由を表示する）
		private void showReport(Form frmRep,string strErr)
		{
			// An empty strErr from the report form means it is ready; either way the form is
			// disposed here.
			if(strErr.Length==0){
				frmRep.ShowDialog();
			}else{
				MessageBox.Show(
								"レポートを作成できません。\r\n"+strErr
								,"エラー"
								,MessageBoxButtons.OK
								,MessageBoxIcon.Error
							);
			}
			frmRep.Dispose();
		}
		// 「グラフ表示」リンクをクリックした
		private void llblGrp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if(mkRepCSV()){
				try{
					frmLinkRep2	frmLink;
					frmLink=new frmLinkRep2(cXml,cWReq,cReg);
					// Any exception while building or showing the graph form lands in the catch,
					// whose message points to a missing graph module.
					if(frmLink.strErr.Length==0){
						frmLink.ShowDialog();
						frmLink.Dispose();
					}else{
						frmLink.Dispose();
						string	errMsg;
						errMsg="グラフを作成できません。\r\n"+frmLink.strErr;
						MessageBox.Show(
										errMsg
										,"エラー"
										,MessageBoxButtons.OK
										,MessageBoxIcon.Error
									);
					}
				}
				catch(Exception ex){
					string	errMsg;
					errMsg="グラフを作成できません。グラフモジュールが不足している可能性があります。";
					errMsg+="\r\nfpdGraph.dllをMODEMMN.exeと同じフォルダに配置してください。";
					errMsg+="\r\n"+ex.Message;
					MessageBox.Show(
									errMsg
									,"エラー"
									,MessageBoxButtons.OK
									,MessageBoxIcon.Error
								);
				}
			}
		}
	}
}
