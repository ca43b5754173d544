using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MODEMMON
{
	// メイン画面
	public class frmMain : System.Windows.Forms.Form
	{
		private const int ST_NONE = 0;	// 未確認
		private const int ST_CONN = 1;	// 接続
		private const int ST_CUT = 2;	// 切断
		private const int ST_ERR = 3;	// エラー

		// 幅（大・中・小）
		private static readonly int[] FORM_WIDTH = { 240, 180, 120 };

		private System.Windows.Forms.Label lblStat;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Label lblIP;
		private System.Windows.Forms.Label lblOpt;
		private System.Windows.Forms.ProgressBar pbPC;
		private System.Windows.Forms.Timer tmrChk;
		private System.Windows.Forms.Timer tmrSec;
		private System.Windows.Forms.NotifyIcon nicTray;
		private System.Windows.Forms.ContextMenuStrip cmsMain;
		private System.Windows.Forms.ToolStripMenuItem mnuCheck;
		private System.Windows.Forms.ToolStripMenuItem mnuLog;
		private System.Windows.Forms.ToolStripMenuItem mnuHist;
		private System.Windows.Forms.ToolStripMenuItem mnuConf;
		private System.Windows.Forms.ToolStripSeparator mnuSep;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.ComponentModel.IContainer components;

		private MdmReg		cReg;
		private MdmXml		cXml;
		private MdmWReq		cWReq;
		private Dr202Hist	cHist;
		private Dr202Log	cLog;
		private clsCommon	cCom;
		private clsSound	cSnd;
		private DataSet		g_dsXML;		// modemmon.xml
		private PerformanceCounter	g_pc;	// ミニインスペクタ
		private bool		g_pcflg;		// パフォーマンスカウンタが使えるか
		private int			g_stat;			// 前回の状態
		private int			g_speed;		// 前回の下りリンク速度
		private string		g_ip;			// 前回のIP
		private DateTime	g_base;			// 現在の状態になった時刻
		private int			g_cnt;			// 確認回数

		public frmMain()
		{
			InitializeComponent();

			cCom=new clsCommon();
			cSnd=new clsSound();
			cHist=new Dr202Hist();
			cXml=new MdmXml();
			g_dsXML=new DataSet();
			g_stat=ST_NONE;
			g_ip="";
			g_base=DateTime.Now;

			cCom.getAssInfo();
			this.Text=cCom.prg_name+" "+cCom.prg_version;
			nicTray.Icon=this.Icon;
			nicTray.Text=this.Text;

			cReg=new MdmReg();
			try{
				g_pcflg=PerformanceCounterCategory.Exists(cReg.CategoryName);
			}catch{
				g_pcflg=false;
			}
			if(!cXml.ldXML(g_dsXML)){
				MessageBox.Show(cXml.ErrStr,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			ldModem();
			cWReq=new MdmWReq(cReg,cXml);

			// フォームスタイルと幅は起動時のみ
			switch(cReg.style){
				case 1:	this.FormBorderStyle=FormBorderStyle.FixedSingle;		break;
				case 2:	this.FormBorderStyle=FormBorderStyle.FixedToolWindow;	break;
				case 3:	this.FormBorderStyle=FormBorderStyle.None;				break;
				default:	this.FormBorderStyle=FormBorderStyle.Sizable;		break;
			}
			if(cReg.width>=0 && cReg.width<FORM_WIDTH.Length){
				this.Width=FORM_WIDTH[cReg.width];
			}
			if(cReg.min){
				this.WindowState=FormWindowState.Minimized;
			}
			applyConf();

			cHist.StartHist(cXml);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.lblStat = new System.Windows.Forms.Label();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.lblIP = new System.Windows.Forms.Label();
			this.lblOpt = new System.Windows.Forms.Label();
			this.pbPC = new System.Windows.Forms.ProgressBar();
			this.tmrChk = new System.Windows.Forms.Timer(this.components);
			this.tmrSec = new System.Windows.Forms.Timer(this.components);
			this.nicTray = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuLog = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHist = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuConf = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuSep = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
			this.cmsMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblStat
			// 
			this.lblStat.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblStat.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold);
			this.lblStat.Name = "lblStat";
			this.lblStat.Size = new System.Drawing.Size(240, 16);
			this.lblStat.Text = "未確認";
			// 
			// lblSpeed
			// 
			this.lblSpeed.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblSpeed.Name = "lblSpeed";
			this.lblSpeed.Size = new System.Drawing.Size(240, 16);
			// 
			// lblIP
			// 
			this.lblIP.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblIP.Name = "lblIP";
			this.lblIP.Size = new System.Drawing.Size(240, 16);
			// 
			// lblOpt
			// 
			this.lblOpt.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOpt.Name = "lblOpt";
			this.lblOpt.Size = new System.Drawing.Size(240, 16);
			// 
			// pbPC
			// 
			this.pbPC.Dock = System.Windows.Forms.DockStyle.Top;
			this.pbPC.Name = "pbPC";
			this.pbPC.Size = new System.Drawing.Size(240, 8);
			this.pbPC.Visible = false;
			// 
			// tmrChk
			// 
			this.tmrChk.Tick += new System.EventHandler(this.tmrChk_Tick);
			// 
			// tmrSec
			// 
			this.tmrSec.Interval = 1000;
			this.tmrSec.Tick += new System.EventHandler(this.tmrSec_Tick);
			// 
			// nicTray
			// 
			this.nicTray.ContextMenuStrip = this.cmsMain;
			this.nicTray.DoubleClick += new System.EventHandler(this.nicTray_DoubleClick);
			// 
			// cmsMain
			// 
			this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuCheck,
			this.mnuLog,
			this.mnuHist,
			this.mnuConf,
			this.mnuSep,
			this.mnuExit});
			this.cmsMain.Name = "cmsMain";
			// 
			// mnuCheck
			// 
			this.mnuCheck.Name = "mnuCheck";
			this.mnuCheck.Text = "今すぐ確認";
			this.mnuCheck.Click += new System.EventHandler(this.mnuCheck_Click);
			// 
			// mnuLog
			// 
			this.mnuLog.Name = "mnuLog";
			this.mnuLog.Text = "通信ログ...";
			this.mnuLog.Click += new System.EventHandler(this.mnuLog_Click);
			// 
			// mnuHist
			// 
			this.mnuHist.Name = "mnuHist";
			this.mnuHist.Text = "履歴...";
			this.mnuHist.Click += new System.EventHandler(this.mnuHist_Click);
			// 
			// mnuConf
			// 
			this.mnuConf.Name = "mnuConf";
			this.mnuConf.Text = "設定...";
			this.mnuConf.Click += new System.EventHandler(this.mnuConf_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Name = "mnuExit";
			this.mnuExit.Text = "終了";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(240, 72);
			this.ContextMenuStrip = this.cmsMain;
			this.Controls.Add(this.pbPC);
			this.Controls.Add(this.lblOpt);
			this.Controls.Add(this.lblIP);
			this.Controls.Add(this.lblSpeed);
			this.Controls.Add(this.lblStat);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.cmsMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		// 選択されたモデムの情報を読み込む
		private void ldModem(){
			if(g_dsXML.Tables.Count>0){
				DataView dv=new DataView(g_dsXML.Tables[0]);
				dv.Sort="ModemName";
				if(!cXml.ldModemInfo(dv,cReg.modemName) || cXml.warn){
					MessageBox.Show(cXml.ErrStr,"モデム情報",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
			}
			cLog=new Dr202Log(cReg);
		}
		// 設定を画面に反映する
		private void applyConf(){
			this.BackColor=cReg.BackColor_b ? cReg.BackColor : SystemColors.Control;
			this.ForeColor=cReg.StrWhite_b ? Color.White : SystemColors.ControlText;
			this.Opacity=cReg.opacity/100.0;
			this.TransparencyKey=cReg.transparency ? this.BackColor : Color.Empty;
			nicTray.Visible=cReg.tray;
			this.ShowInTaskbar=!cReg.tray;

			g_pc=null;
			if(cReg.pc && g_pcflg){
				try{
					g_pc=new PerformanceCounter(cReg.CategoryName,cReg.CounterName,cReg.InstanceName,true);
				}catch{
					g_pc=null;
				}
			}
			pbPC.Visible=(g_pc!=null);

			tmrChk.Stop();
			if(cReg.interval>0){
				tmrChk.Interval=cReg.interval*1000;
				tmrChk.Start();
			}
		}
		// 接続状態を確認して履歴に残す
		private void chkStat(){
			tmrChk.Stop();
			int stat=ST_ERR;
			if(cWReq.GetStat()){
				stat=cWReq.connect ? ST_CONN : ST_CUT;
			}
			bool chg=(stat!=g_stat);

			switch(stat){
				case ST_CONN:
					// 接続したか、IP・下りリンク速度が変わった（確認の間に切断があった）
					if(chg || cWReq.ip!=g_ip || cWReq.link_down!=g_speed){
						cHist.AddHist(ST_CONN,cWReq.link_down,cWReq.ip,"接続しました。"+mkExt(true));
					}
					g_ip=cWReq.ip;
					g_speed=cWReq.link_down;
					break;
				case ST_CUT:
					if(chg && g_stat!=ST_NONE){
						cHist.AddHist(ST_CUT,0,"","切断しました。"+mkExt(false));
					}
					break;
				default:
					if(chg){
						cHist.AddHist(ST_ERR,0,"",cWReq.estr+mkExt(false));
					}
					break;
			}

			// 通信ログの記録
			g_cnt++;
			if(cReg.log && stat!=ST_ERR && (g_cnt%cReg.lognum)==0){
				if(cWReq.GetLog()){
					cLog.AddLog(cWReq.log);
				}
			}

			if(chg){
				if(g_stat==ST_NONE){
					// 起動時は前回終了時の経過時間から続ける
					g_base=DateTime.Now.AddSeconds(-(stat==ST_CONN ? cReg.rhour_s : cReg.ohour_s));
				}else{
					g_base=DateTime.Now;
					notify(stat);
				}
			}
			g_stat=stat;
			dispStat();

			if(stat==ST_ERR && !cReg.msg){
				string emsg="モデムから情報を取得できませんでした。\r\n"+cWReq.estr;
				if(cReg.debug){
					emsg+="\r\nページ："+cWReq.errUrl+"\r\nキー："+cWReq.errKey;
				}
				MessageBox.Show(emsg,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			if(cReg.interval>0){
				tmrChk.Start();
			}
		}
		// 履歴の情報に続ける上りリンク速度とオプション値（StartHist と同じくオプションがある時だけ）
		private string mkExt(bool conn){
			string ext="";
			if(cXml.optnum>0){
				ext=","+(conn ? cWReq.link_up.ToString() : "");
				for(int i=0;i<cXml.optnum;i++){
					ext+=","+(conn ? cWReq.opts[i] : "");
				}
			}
			return ext;
		}
		// 状態の変化を知らせる
		private void notify(int stat){
			if(stat==ST_CUT && g_stat==ST_CONN && cReg.snd_b){
				cSnd.playSound(cReg.sndPath);
			}
			if(stat==ST_CONN && cReg.sndcon_b){
				cSnd.playSound(cReg.sndconPath);
			}
			if(cReg.tray && cReg.bBalloon){
				nicTray.ShowBalloonTip(5000,this.Text,statName(stat),stat==ST_CONN ? ToolTipIcon.Info : ToolTipIcon.Warning);
			}
			if(cReg.bOpen && stat!=ST_CONN){
				restore();
			}
		}
		private string statName(int stat){
			switch(stat){
				case ST_CONN:	return "接続中";
				case ST_CUT:	return "切断";
				case ST_ERR:	return "エラー";
			}
			return "未確認";
		}
		// 状態を表示する
		private void dispStat(){
			TimeSpan ts=DateTime.Now-g_base;
			lblStat.Text=statName(g_stat)+"  "+((int)ts.TotalHours).ToString()+":"+ts.Minutes.ToString("00")+":"+ts.Seconds.ToString("00");
			if(g_stat==ST_CONN){
				lblSpeed.Text="下り "+cWReq.link_down.ToString()+" / 上り "+cWReq.link_up.ToString()+" kbps";
				lblIP.Text=cWReq.ip;
				string opt="";
				for(int i=0;i<cXml.optnum;i++){
					opt+=cXml.opts[i].title+":"+cWReq.opts[i]+" ";
				}
				lblOpt.Text=opt;
			}else{
				lblSpeed.Text=lblIP.Text=lblOpt.Text="";
			}
		}
		// 画面を元に戻す
		private void restore(){
			this.Show();
			if(this.WindowState==FormWindowState.Minimized){
				this.WindowState=FormWindowState.Normal;
			}
			this.Activate();
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			cCom.MoveForm(this,cReg.align,cReg);
			tmrSec.Start();
		}

		private void frmMain_Shown(object sender, System.EventArgs e)
		{
			// 自動確認する場合は起動時にも確認する
			if(cReg.interval>0){
				chkStat();
			}
		}

		private void tmrChk_Tick(object sender, System.EventArgs e)
		{
			chkStat();
		}

		private void tmrSec_Tick(object sender, System.EventArgs e)
		{
			if(g_stat!=ST_NONE){
				dispStat();
			}
			if(g_pc!=null){
				// 最大値：オートなら下りリンク速度、固定なら指定値(Mbps)
				int max=(cReg.pcauto==0) ? cWReq.link_down : cReg.pcmax*1000;
				pbPC.Maximum=Math.Max(max,1);
				try{
					int kbps=(int)(g_pc.NextValue()*8/1000);
					pbPC.Value=Math.Min(Math.Max(kbps,0),pbPC.Maximum);
				}catch{
					pbPC.Value=0;
				}
			}
		}

		private void nicTray_DoubleClick(object sender, System.EventArgs e)
		{
			restore();
		}

		// [今すぐ確認]
		private void mnuCheck_Click(object sender, System.EventArgs e)
		{
			chkStat();
		}

		// [通信ログ]
		private void mnuLog_Click(object sender, System.EventArgs e)
		{
			if(cWReq.GetLog()){
				frmLog frm=new frmLog();
				frm.log=cWReq.log;
				frm.ShowDialog(this);
				frm.Dispose();
			}else{
				MessageBox.Show("通信ログを取得できませんでした。\r\n"+cWReq.estr,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}

		// [履歴]
		private void mnuHist_Click(object sender, System.EventArgs e)
		{
			frmHist frm=new frmHist(cXml,cWReq,cReg);
			frm.ShowDialog(this);
			frm.Dispose();
		}

		// [設定]
		private void mnuConf_Click(object sender, System.EventArgs e)
		{
			frmConfig frm=new frmConfig(g_pcflg,false,false);
			if(g_dsXML.Tables.Count>0){
				DataView dv=new DataView(g_dsXML.Tables[0]);
				dv.Sort="ModemName";
				cXml.mkModemList(frm.cmbModem,dv,cReg.modemName);
			}
			if(frm.ShowDialog(this)==DialogResult.OK){
				// 設定とモデムを読み直して反映する
				cReg.LdConfig();
				ldModem();
				applyConf();
			}
			frm.Dispose();
		}

		// [終了]
		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			nicTray.Visible=false;
			cHist.EndHist(cXml);
			if(this.WindowState==FormWindowState.Normal){
				cReg.point_x=this.DesktopLocation.X;
				cReg.point_y=this.DesktopLocation.Y;
			}
			cReg.SvPoint();
			TimeSpan ts=DateTime.Now-g_base;
			cReg.rhour=(g_stat==ST_CONN) ? (int)ts.TotalSeconds : 0;
			cReg.ohour=(g_stat==ST_CONN) ? 0 : (int)ts.TotalSeconds;
			cReg.SvTime();
			cReg.SvConfig();
		}
	}
}
