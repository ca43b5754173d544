/*
 * A modal settings dialog that copies the saved values of a new MdmReg into its controls, lets the
 * user edit them, and on OK copies every control back into another MdmReg and calls SvConfig. The
 * performance-counter part opens a PerformanceCounterCategory, lists its instances, and lists the
 * counters of the chosen instance. The bInit flag is shared by initInstance, initCounter and the
 * two combo-box SelectedIndexChanged handlers, so that rebuilding a list does not re-enter the
 * rebuild. The CheckedChanged handlers enable or disable dependent controls. styleCtrl keeps the
 * width and style choices consistent. bXml turns the output choice into the storage flag.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace MODEMMON
{
	/// <summary>
	/// The dialog ends with DialogResult.OK only through cmdOk_Click after validation and saving;
	/// cmdCancel and the Esc key give Cancel without writing anything.
	/// </summary>
	public class frmConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtURL;
		private System.Windows.Forms.TextBox txtUser;
		private System.Windows.Forms.TextBox txtPasswd;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.NumericUpDown spnIVal;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cmbAlign;
		private System.Windows.Forms.ToolTip ttpConfHelp;
		private System.Windows.Forms.CheckBox chkMin;
		private System.Windows.Forms.Label lblURL;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPasswd;
		private System.Windows.Forms.Label lblIVal;
		private System.Windows.Forms.Label lblAlign;
		private System.Windows.Forms.Label lblTOut;
		private System.Windows.Forms.NumericUpDown spnTOut;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkMsg;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown spnSleep;
		private System.Windows.Forms.CheckBox chkTray;
		private System.Windows.Forms.CheckBox chkLog;
		private System.Windows.Forms.NumericUpDown spnLog;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox chkLogUniq;
		private System.Windows.Forms.HelpProvider hlpConf;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// This is the one public control, so code outside the form can supply its items and read
		/// it; nothing in this class adds items to it.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbModem;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cmbCode;
		private System.Windows.Forms.CheckBox chkDebug;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown spnRetry;
		private System.Windows.Forms.NumericUpDown spnSleep2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox chkPC;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cmbCounter;
		private System.ComponentModel.IContainer components;		// 必要なデザイナ変数。
		private System.Windows.Forms.ComboBox cmbInstance;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox grpPcMax;
		private System.Windows.Forms.RadioButton rbAuto;
		private System.Windows.Forms.RadioButton rbFix;
		private System.Windows.Forms.NumericUpDown numPcMax;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox ckRepStart;
		private System.Windows.Forms.DateTimePicker dtpRepStart;
		private System.Windows.Forms.CheckBox ckRepEnd;
		private System.Windows.Forms.DateTimePicker dtpRepEnd;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.CheckBox ckCutSnd;
		private System.Windows.Forms.Button btnCutSndRef;
		private System.Windows.Forms.TextBox txtCutSndPath;
		private System.Windows.Forms.Button btnCutSndTest;
		private System.Windows.Forms.CheckBox ckConSnd;
		private System.Windows.Forms.Button btnConSndRef;
		private System.Windows.Forms.TextBox txtConSndPath;
		private System.Windows.Forms.Button btnConSndTest;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.NumericUpDown spnOpacity;
		private System.Windows.Forms.CheckBox chkTP;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.ComboBox cmbStyle;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ComboBox cmbWidth;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.ComboBox cmbOutput;
		private System.Windows.Forms.GroupBox groupBox10;
		private System.Windows.Forms.CheckBox ckOpen;
		private System.Windows.Forms.CheckBox ckBalloon;
		/// <summary>
		/// Set only in the constructor when pcflg is true; otherwise it stays null.
		/// </summary>
		private PerformanceCounterCategory g_pcc;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.CheckBox ckColor;
		private System.Windows.Forms.ColorDialog cdlgColor;
		private System.Windows.Forms.CheckBox ckWhite;
		private System.Windows.Forms.StatusStrip ssConf;
		private System.Windows.Forms.ToolStripStatusLabel ttlblMsg;
		/// <summary>
		/// True while initInstance or initCounter is filling a list; the SelectedIndexChanged
		/// handlers do nothing while it is set.
		/// </summary>
		private bool bInit;
		/// <summary>
		/// Holds the instance name that initCounter queries; an empty value makes initCounter leave
		/// the counter list empty.
		/// </summary>
		private String g_instance = "";
		/// <summary>
		/// Holds the counter name that initCounter tries to reselect when it rebuilds the list.
		/// </summary>
		private String g_counter = "";

		/// <summary>
		/// pcflg controls whether the counter section is usable, and wacpflg and win7flg together
		/// decide the status-bar notice. Assigning Checked or SelectedIndex here fires the handlers
		/// wired in InitializeComponent, so dependent controls get their enabled state from the
		/// loaded values. The designer defaults are unchecked and disabled, so the handlers fire
		/// only when a saved value is true.
		/// </summary>
		public frmConfig(bool pcflg, bool wacpflg, bool win7flg)
		{
			InitializeComponent();

			MdmReg reg = new MdmReg();
			// cmbCode has three entries, so a saved code outside 0–2 (other than -1, which clears
			// the selection) throws ArgumentOutOfRangeException.
			cmbCode.SelectedIndex = reg.code;
			txtURL.Text = reg.url;
			txtUser.Text = reg.user;
			txtPasswd.Text = reg.passwd;
			// NumericUpDown.Value throws if the saved number is outside the control's range, for
			// example an interval above 9999.
			spnIVal.Value = reg.interval;
			spnTOut.Value = reg.timeout;
			spnSleep.Value = reg.sleep;
			// cmbAlign has six entries, so only 0–5 or -1 are accepted here.
			cmbAlign.SelectedIndex = reg.align;
			chkMin.Checked = reg.min;
			chkMsg.Checked = reg.msg;
			chkTray.Checked = reg.tray;
			chkLog.Checked = reg.log;
			// spnLog accepts 1–999, so a saved lognum of 0 throws.
			spnLog.Value = reg.lognum;
			chkLogUniq.Checked = reg.loguniq;
			chkDebug.Checked = reg.debug;
			spnRetry.Value = reg.retryNum;
			spnSleep2.Value = reg.sleep2;
			// Any pcauto other than 0 is treated as fixed.
			if (reg.pcauto == 0) {
				rbAuto.Checked = true;
				numPcMax.Enabled = false;
			} else {
				rbFix.Checked = true;
				numPcMax.Enabled = true;
			}
			// numPcMax accepts 1–1000 and is loaded even in automatic mode.
			numPcMax.Value = reg.pcmax;
			// pcflg false means the counters are unavailable, so the check box is locked off and
			// the category is never opened; g_pcc then stays null and initInstance and initCounter
			// must not be called.
			if (pcflg) {
				chkPC.Checked = reg.pc;
				g_instance = reg.InstanceName;
				g_counter = reg.CounterName;
				// The category name comes from the saved settings, and both lists below are read
				// from this category.
				g_pcc = new PerformanceCounterCategory(reg.CategoryName);
				initInstance();
				initCounter();
				grpPcMax.Enabled = reg.pc;
			} else {
				chkPC.Checked = false;
				chkPC.Enabled = false;
				ttpConfHelp.SetToolTip(chkPC, "権限が不足しているため、パフォーマンスカウンターは使用できません");
				grpPcMax.Enabled = false;
			}
			ckRepStart.Checked = reg.reps_b;
			// The constructor throws if the saved year, month and day do not form a valid date.
			dtpRepStart.Value = new DateTime(reg.reps_y, reg.reps_m, reg.reps_d);
			ckRepEnd.Checked = reg.repe_b;
			dtpRepEnd.Value = new DateTime(reg.repe_y, reg.repe_m, reg.repe_d);
			ckCutSnd.Checked = reg.snd_b;
			txtCutSndPath.Text = reg.sndPath;
			ckConSnd.Checked = reg.sndcon_b;
			txtConSndPath.Text = reg.sndconPath;
			// spnOpacity has a minimum of 1 and keeps the default maximum of 100.
			spnOpacity.Value = reg.opacity;
			chkTP.Checked = reg.transparency;
			// initStyle must fill cmbStyle before its index is set; setting it fires styleCtrl,
			// which may show a message before the dialog is visible.
			initStyle(reg.style);
			// Width is set after style, so styleCtrl checks it against the style already loaded.
			cmbWidth.SelectedIndex = reg.width;
			// True selects entry 0, "XMLファイル"; false selects entry 1, "レジストリ". The bXml property
			// reads this choice back.
			cmbOutput.SelectedIndex = reg.bXml ? 0:1;
			ckOpen.Checked = reg.bOpen;
            ckBalloon.Checked = reg.bBalloon;
			ckColor.Checked = reg.BackColor_b;
			// The button's own background is where the chosen colour lives; btnColor_Click changes
			// it, and cmdOk_Click saves it.
			btnColor.BackColor = reg.BackColor;
			ckWhite.Checked = reg.StrWhite_b;

			// The status message appears only when the code pack is missing on a system flagged as
			// win7.
			if (!wacpflg) {
				// 不足をアナウンスする
				if (win7flg == true) {
					ttlblMsg.ForeColor = System.Drawing.Color.Orange;
					ttlblMsg.Text = "WindowsAPICodePackが不足しています。このためタスクバーの拡張機能は使用できません。";
				}
			}
		}


		/// <summary>
		/// Fills the four style entries before selecting one. Entry 2, "ツール型", is the only style
		/// that styleCtrl allows with the narrowest width.
		/// </summary>
		private void initStyle(int style)
		{
			cmbStyle.Items.Clear();
			cmbStyle.Items.Add("標準");
			cmbStyle.Items.Add("単一枠");
			cmbStyle.Items.Add("ツール型");
			cmbStyle.Items.Add("枠なし");
			cmbStyle.SelectedIndex = style;
		}


		/// <summary>
		/// ｲﾝｽﾀﾝｽの一覧を表示し、必要に応じて設定を反映する
		/// </summary>
		private void initInstance()
		{
			cmbInstance.Items.Clear();
			// Adding items and setting SelectedIndex fires SelectedIndexChanged; the flag stops
			// cmbInstance_SelectedIndexChanged from overwriting g_instance and rebuilding the
			// counter list while the list is being filled.
			bInit = true; // SelectIndexChangedの実行を抑止
			try {
				// Any exception from here on ends the fill, keeps whatever items were already
				// added, and falls through to clear bInit.
				String[] sIns = g_pcc.GetInstanceNames();
				int idx;
				// Example: the instances are A, B and C and the saved name is B. A is added at
				// index 0 and selected, B matches and replaces that selection, and C matches
				// neither test, so B remains selected.
				foreach (String iname in sIns) {
					idx = cmbInstance.Items.Add(iname);
					// The saved instance wins if present; otherwise the first item (idx 0) stays
					// selected, so a removed adapter falls back to the first instance rather than
					// leaving no selection.
					if (iname == g_instance || idx == 0) {
						cmbInstance.SelectedIndex = idx;
					}
				}
				// Picks up the final selection. If the saved name is gone from a list of A and B,
				// this becomes A; if the list is empty, it becomes empty text and initCounter
				// queries nothing.
				g_instance = cmbInstance.Text;
			} catch(Exception) {
			}
			// Cleared after the try block, so a failed fill still lets later user selections reach
			// the handlers.
			bInit = false;
		}


		/// <summary>
		/// ｶｳﾝﾀおよびｶｳﾝﾀｰの一覧を作成して、メインダイアログに反映する
		/// </summary>
		private void initCounter()
		{
			cmbCounter.Items.Clear();
			bInit = true; // SelectIndexChangedの実行を抑止
			try {
				// With no instance chosen, the counter list stays empty and nothing is queried.
				if (g_instance.Length > 0) {
					// Returns one PerformanceCounter object per counter of the instance. Each one
					// is disposed after its name is read.
					PerformanceCounter[] sCnt = g_pcc.GetCounters(g_instance);
					int idx;
					foreach (PerformanceCounter cnt in sCnt) {
						// Only counters whose name contains "Bytes" are offered, as a
						// case-sensitive substring match.
						if (cnt.CounterName.IndexOf("Bytes") >= 0) {
							idx = cmbCounter.Items.Add(cnt.CounterName);
							// Same rule as the instance list: the saved counter is selected if
							// found, else the first matching counter.
							if (cnt.CounterName == g_counter || idx == 0) {
								cmbCounter.SelectedIndex = idx;
							}
						}
						// Disposed whether or not its name was added to the list.
						cnt.Dispose();
					}
				}
			} catch {
			}
			// Cleared after the catch, so the handlers work again even if GetCounters failed.
			bInit = false;
		}


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the ToolTip created in InitializeComponent, so disposing it releases
			// the ToolTip with the form.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Builds and lays out every control. It sets the ranges that the constructor's assignments
		/// must respect, and it wires the event handlers that then fire during the constructor.
		/// Text values such as the URL and user are only defaults, and the constructor overwrites
		/// them with the saved values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfig));
			this.lblURL = new System.Windows.Forms.Label();
			this.txtURL = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.txtUser = new System.Windows.Forms.TextBox();
			this.lblPasswd = new System.Windows.Forms.Label();
			this.txtPasswd = new System.Windows.Forms.TextBox();
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.lblIVal = new System.Windows.Forms.Label();
			this.spnIVal = new System.Windows.Forms.NumericUpDown();
			this.label5 = new System.Windows.Forms.Label();
			this.lblAlign = new System.Windows.Forms.Label();
			this.cmbAlign = new System.Windows.Forms.ComboBox();
			this.ttpConfHelp = new System.Windows.Forms.ToolTip(this.components);
			this.chkMin = new System.Windows.Forms.CheckBox();
			this.spnTOut = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.spnSleep = new System.Windows.Forms.NumericUpDown();
			this.chkMsg = new System.Windows.Forms.CheckBox();
			this.chkTray = new System.Windows.Forms.CheckBox();
			this.chkLog = new System.Windows.Forms.CheckBox();
			this.spnLog = new System.Windows.Forms.NumericUpDown();
			this.chkLogUniq = new System.Windows.Forms.CheckBox();
			this.cmbModem = new System.Windows.Forms.ComboBox();
			this.cmbCode = new System.Windows.Forms.ComboBox();
			this.chkDebug = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.spnRetry = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.spnSleep2 = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.chkPC = new System.Windows.Forms.CheckBox();
			this.cmbInstance = new System.Windows.Forms.ComboBox();
			this.cmbCounter = new System.Windows.Forms.ComboBox();
			this.grpPcMax = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.numPcMax = new System.Windows.Forms.NumericUpDown();
			this.rbFix = new System.Windows.Forms.RadioButton();
			this.rbAuto = new System.Windows.Forms.RadioButton();
			this.ckRepStart = new System.Windows.Forms.CheckBox();
			this.ckRepEnd = new System.Windows.Forms.CheckBox();
			this.ckCutSnd = new System.Windows.Forms.CheckBox();
			this.btnCutSndRef = new System.Windows.Forms.Button();
			this.txtCutSndPath = new System.Windows.Forms.TextBox();
			this.btnCutSndTest = new System.Windows.Forms.Button();
			this.ckConSnd = new System.Windows.Forms.CheckBox();
			this.btnConSndRef = new System.Windows.Forms.Button();
			this.txtConSndPath = new System.Windows.Forms.TextBox();
			this.btnConSndTest = new System.Windows.Forms.Button();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.chkTP = new System.Windows.Forms.CheckBox();
			this.cmbStyle = new System.Windows.Forms.ComboBox();
			this.spnOpacity = new System.Windows.Forms.NumericUpDown();
			this.cmbWidth = new System.Windows.Forms.ComboBox();
			this.cmbOutput = new System.Windows.Forms.ComboBox();
			this.ckOpen = new System.Windows.Forms.CheckBox();
			this.btnColor = new System.Windows.Forms.Button();
			this.ckColor = new System.Windows.Forms.CheckBox();
			this.ckBalloon = new System.Windows.Forms.CheckBox();
			this.lblTOut = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.hlpConf = new System.Windows.Forms.HelpProvider();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.dtpRepEnd = new System.Windows.Forms.DateTimePicker();
			this.dtpRepStart = new System.Windows.Forms.DateTimePicker();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.ckWhite = new System.Windows.Forms.CheckBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.groupBox10 = new System.Windows.Forms.GroupBox();
			this.cdlgColor = new System.Windows.Forms.ColorDialog();
			this.ssConf = new System.Windows.Forms.StatusStrip();
			this.ttlblMsg = new System.Windows.Forms.ToolStripStatusLabel();
			((System.ComponentModel.ISupportInitialize)(this.spnIVal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnTOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnSleep)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnRetry)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnSleep2)).BeginInit();
			this.grpPcMax.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPcMax)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.spnOpacity)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.ssConf.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblURL
			// 
			this.lblURL.Location = new System.Drawing.Point(8, 68);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(64, 16);
			this.lblURL.TabIndex = 0;
			this.lblURL.Text = "URL";
			// 
			// txtURL
			// 
			this.txtURL.Location = new System.Drawing.Point(76, 64);
			this.txtURL.Name = "txtURL";
			this.txtURL.Size = new System.Drawing.Size(224, 19);
			this.txtURL.TabIndex = 2;
			this.txtURL.Text = "http://192.168.0.1/";
			this.ttpConfHelp.SetToolTip(this.txtURL, "Web設定画面へのURL。");
			// 
			// lblUser
			// 
			this.lblUser.Location = new System.Drawing.Point(8, 92);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(64, 12);
			this.lblUser.TabIndex = 2;
			this.lblUser.Text = "ユーザ";
			// 
			// txtUser
			// 
			this.txtUser.Location = new System.Drawing.Point(76, 88);
			this.txtUser.Name = "txtUser";
			this.txtUser.Size = new System.Drawing.Size(120, 19);
			this.txtUser.TabIndex = 3;
			this.txtUser.Text = "admin";
			this.ttpConfHelp.SetToolTip(this.txtUser, "認証のためのユーザ名。");
			// 
			// lblPasswd
			// 
			this.lblPasswd.Location = new System.Drawing.Point(8, 116);
			this.lblPasswd.Name = "lblPasswd";
			this.lblPasswd.Size = new System.Drawing.Size(64, 12);
			this.lblPasswd.TabIndex = 4;
			this.lblPasswd.Text = "パスワード";
			// 
			// txtPasswd
			// 
			this.txtPasswd.Location = new System.Drawing.Point(76, 112);
			this.txtPasswd.Name = "txtPasswd";
			this.txtPasswd.PasswordChar = '*';
			this.txtPasswd.Size = new System.Drawing.Size(120, 19);
			this.txtPasswd.TabIndex = 4;
			this.ttpConfHelp.SetToolTip(this.txtPasswd, "認証のパスワード。省略時は応答入力。");
			// 
			// cmdOk
			// 
			this.cmdOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdOk.Location = new System.Drawing.Point(482, 369);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(68, 20);
			this.cmdOk.TabIndex = 10;
			this.cmdOk.Text = "OK";
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(554, 369);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(68, 20);
			this.cmdCancel.TabIndex = 11;
			this.cmdCancel.Text = "キャンセル";
			// 
			// lblIVal
			// 
			this.lblIVal.Location = new System.Drawing.Point(8, 20);
			this.lblIVal.Name = "lblIVal";
			this.lblIVal.Size = new System.Drawing.Size(64, 12);
			this.lblIVal.TabIndex = 8;
			this.lblIVal.Text = "インターバル";
			// 
			// spnIVal
			// 
			this.spnIVal.Location = new System.Drawing.Point(76, 16);
			this.spnIVal.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.spnIVal.Name = "spnIVal";
			this.spnIVal.Size = new System.Drawing.Size(52, 19);
			this.spnIVal.TabIndex = 0;
			this.spnIVal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnIVal, "接続確認を行う間隔。0だと自動確認しません。");
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(128, 20);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 12);
			this.label5.TabIndex = 4;
			this.label5.Text = "秒";
			this.ttpConfHelp.SetToolTip(this.label5, "接続確認を行う間隔。0だと自動確認しません。");
			// 
			// lblAlign
			// 
			this.lblAlign.Location = new System.Drawing.Point(8, 20);
			this.lblAlign.Name = "lblAlign";
			this.lblAlign.Size = new System.Drawing.Size(64, 16);
			this.lblAlign.TabIndex = 12;
			this.lblAlign.Text = "初期位置";
			// 
			// cmbAlign
			// 
			this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAlign.Items.AddRange(new object[] {
			"Windows標準",
			"前回終了時座標",
			"右下",
			"右上",
			"左下",
			"左上"});
			this.cmbAlign.Location = new System.Drawing.Point(76, 16);
			this.cmbAlign.Name = "cmbAlign";
			this.cmbAlign.Size = new System.Drawing.Size(120, 20);
			this.cmbAlign.TabIndex = 0;
			this.ttpConfHelp.SetToolTip(this.cmbAlign, "起動時の画面配置。");
			// 
			// chkMin
			// 
			this.chkMin.Location = new System.Drawing.Point(209, 20);
			this.chkMin.Name = "chkMin";
			this.chkMin.Size = new System.Drawing.Size(88, 16);
			this.chkMin.TabIndex = 1;
			this.chkMin.Text = "最小化状態";
			this.ttpConfHelp.SetToolTip(this.chkMin, "起動時に最小化する。");
			// 
			// spnTOut
			// 
			this.spnTOut.Location = new System.Drawing.Point(76, 40);
			this.spnTOut.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.spnTOut.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			-2147483648});
			this.spnTOut.Name = "spnTOut";
			this.spnTOut.Size = new System.Drawing.Size(52, 19);
			this.spnTOut.TabIndex = 1;
			this.spnTOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnTOut, "モデムからの返信を待つ時間。");
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(128, 44);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(20, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "秒";
			this.ttpConfHelp.SetToolTip(this.label1, "モデムからの返信を待つ時間。");
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(128, 69);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 12);
			this.label2.TabIndex = 10;
			this.label2.Text = "ミリ秒";
			this.ttpConfHelp.SetToolTip(this.label2, "受信時の無処理時間。設定すると通信エラーを抑止できることがある。");
			// 
			// spnSleep
			// 
			this.spnSleep.Location = new System.Drawing.Point(76, 65);
			this.spnSleep.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.spnSleep.Name = "spnSleep";
			this.spnSleep.Size = new System.Drawing.Size(52, 19);
			this.spnSleep.TabIndex = 2;
			this.spnSleep.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnSleep, "受信時の無処理時間。設定すると通信エラーを抑止できることがある。");
			// 
			// chkMsg
			// 
			this.chkMsg.Location = new System.Drawing.Point(8, 64);
			this.chkMsg.Name = "chkMsg";
			this.chkMsg.Size = new System.Drawing.Size(140, 16);
			this.chkMsg.TabIndex = 4;
			this.chkMsg.Text = "エラーメッセージ非表示";
			this.ttpConfHelp.SetToolTip(this.chkMsg, "モデムとの接続でエラーになってもメッセージボックスを表示しない。");
			// 
			// chkTray
			// 
			this.chkTray.Location = new System.Drawing.Point(8, 41);
			this.chkTray.Name = "chkTray";
			this.chkTray.Size = new System.Drawing.Size(140, 16);
			this.chkTray.TabIndex = 2;
			this.chkTray.Text = "タスクトレイに表示する";
			this.ttpConfHelp.SetToolTip(this.chkTray, "アイコンをタスクトレイに表示し、タスクバーに表示しない。");
			this.chkTray.CheckedChanged += new System.EventHandler(this.chkTray_CheckedChanged);
			// 
			// chkLog
			// 
			this.chkLog.Location = new System.Drawing.Point(8, 0);
			this.chkLog.Name = "chkLog";
			this.chkLog.Size = new System.Drawing.Size(124, 16);
			this.chkLog.TabIndex = 1;
			this.chkLog.Text = "通信ログを記録する";
			this.ttpConfHelp.SetToolTip(this.chkLog, "通信情報ログを定期的に取得してテキストファイルに累積する。");
			this.chkLog.CheckedChanged += new System.EventHandler(this.chkLog_CheckedChanged);
			// 
			// spnLog
			// 
			this.spnLog.Enabled = false;
			this.spnLog.Location = new System.Drawing.Point(8, 20);
			this.spnLog.Maximum = new decimal(new int[] {
			999,
			0,
			0,
			0});
			this.spnLog.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.spnLog.Name = "spnLog";
			this.spnLog.Size = new System.Drawing.Size(40, 19);
			this.spnLog.TabIndex = 2;
			this.spnLog.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnLog, "通信情報ログの取得頻度");
			this.spnLog.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			// 
			// chkLogUniq
			// 
			this.chkLogUniq.Enabled = false;
			this.chkLogUniq.Location = new System.Drawing.Point(8, 44);
			this.chkLogUniq.Name = "chkLogUniq";
			this.chkLogUniq.Size = new System.Drawing.Size(104, 16);
			this.chkLogUniq.TabIndex = 3;
			this.chkLogUniq.Text = "同一行をマージ";
			this.ttpConfHelp.SetToolTip(this.chkLogUniq, "連続する同内容の行は１つに纏める");
			// 
			// cmbModem
			// 
			this.cmbModem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbModem.Location = new System.Drawing.Point(76, 16);
			this.cmbModem.Name = "cmbModem";
			this.cmbModem.Size = new System.Drawing.Size(224, 20);
			this.cmbModem.TabIndex = 0;
			this.ttpConfHelp.SetToolTip(this.cmbModem, "モデムの種類。modemmon.xmlを編集することで追加できます。");
			// 
			// cmbCode
			// 
			this.cmbCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCode.Items.AddRange(new object[] {
			"S-JIS",
			"EUC",
			"UTF-8"});
			this.cmbCode.Location = new System.Drawing.Point(76, 40);
			this.cmbCode.Name = "cmbCode";
			this.cmbCode.Size = new System.Drawing.Size(72, 20);
			this.cmbCode.TabIndex = 1;
			this.ttpConfHelp.SetToolTip(this.cmbCode, "Web設定画面のエンコード。");
			// 
			// chkDebug
			// 
			this.chkDebug.Location = new System.Drawing.Point(168, 64);
			this.chkDebug.Name = "chkDebug";
			this.chkDebug.Size = new System.Drawing.Size(128, 16);
			this.chkDebug.TabIndex = 5;
			this.chkDebug.Text = "デバック用エラー表示";
			this.ttpConfHelp.SetToolTip(this.chkDebug, "modemmon.xmlテスト用エラーメッセージを表示する。");
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(48, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(55, 16);
			this.label4.TabIndex = 22;
			this.label4.Text = "回に１回";
			this.ttpConfHelp.SetToolTip(this.label4, "通信情報ログの取得頻度");
			// 
			// spnRetry
			// 
			this.spnRetry.Location = new System.Drawing.Point(76, 89);
			this.spnRetry.Maximum = new decimal(new int[] {
			99,
			0,
			0,
			0});
			this.spnRetry.Name = "spnRetry";
			this.spnRetry.Size = new System.Drawing.Size(52, 19);
			this.spnRetry.TabIndex = 3;
			this.spnRetry.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnRetry, "情報取得に失敗した時に内部的にリトライする回数。");
			this.spnRetry.Value = new decimal(new int[] {
			3,
			0,
			0,
			0});
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(128, 117);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(32, 12);
			this.label9.TabIndex = 30;
			this.label9.Text = "ミリ秒";
			this.ttpConfHelp.SetToolTip(this.label9, "リトライ時の待ち時間。");
			// 
			// spnSleep2
			// 
			this.spnSleep2.Location = new System.Drawing.Point(76, 113);
			this.spnSleep2.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.spnSleep2.Name = "spnSleep2";
			this.spnSleep2.Size = new System.Drawing.Size(52, 19);
			this.spnSleep2.TabIndex = 4;
			this.spnSleep2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.ttpConfHelp.SetToolTip(this.spnSleep2, "リトライ時の待ち時間。");
			this.spnSleep2.Value = new decimal(new int[] {
			500,
			0,
			0,
			0});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(128, 93);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(20, 12);
			this.label11.TabIndex = 32;
			this.label11.Text = "回";
			this.ttpConfHelp.SetToolTip(this.label11, "情報取得に失敗した時に内部的にリトライする回数。");
			// 
			// chkPC
			// 
			this.chkPC.Location = new System.Drawing.Point(8, 0);
			this.chkPC.Name = "chkPC";
			this.chkPC.Size = new System.Drawing.Size(164, 16);
			this.chkPC.TabIndex = 0;
			this.chkPC.Text = "ﾊﾟﾌｫｰﾏﾝｽｶｳﾝﾀを表示する";
			this.ttpConfHelp.SetToolTip(this.chkPC, "NetWork Interfaceのﾊﾟﾌｫｰﾏﾝｽカウンタを表示する。");
			this.chkPC.CheckedChanged += new System.EventHandler(this.chkPC_CheckedChanged);
			// 
			// cmbInstance
			// 
			this.cmbInstance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbInstance.Enabled = false;
			this.cmbInstance.Location = new System.Drawing.Point(76, 20);
			this.cmbInstance.Name = "cmbInstance";
			this.cmbInstance.Size = new System.Drawing.Size(224, 20);
			this.cmbInstance.TabIndex = 1;
			this.ttpConfHelp.SetToolTip(this.cmbInstance, "カウンター対象のインスタンスを選択する。");
			this.cmbInstance.SelectedIndexChanged += new System.EventHandler(this.cmbInstance_SelectedIndexChanged);
			// 
			// cmbCounter
			// 
			this.cmbCounter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbCounter.Enabled = false;
			this.cmbCounter.Location = new System.Drawing.Point(76, 44);
			this.cmbCounter.Name = "cmbCounter";
			this.cmbCounter.Size = new System.Drawing.Size(224, 20);
			this.cmbCounter.TabIndex = 2;
			this.ttpConfHelp.SetToolTip(this.cmbCounter, "カウント対象を選択する。");
			this.cmbCounter.SelectedIndexChanged += new System.EventHandler(this.cmbCounter_SelectedIndexChanged);
			// 
			// grpPcMax
			// 
			this.grpPcMax.Controls.Add(this.label14);
			this.grpPcMax.Controls.Add(this.numPcMax);
			this.grpPcMax.Controls.Add(this.rbFix);
			this.grpPcMax.Controls.Add(this.rbAuto);
			this.grpPcMax.Location = new System.Drawing.Point(8, 68);
			this.grpPcMax.Name = "grpPcMax";
			this.grpPcMax.Size = new System.Drawing.Size(296, 44);
			this.grpPcMax.TabIndex = 3;
			this.grpPcMax.TabStop = false;
			this.grpPcMax.Text = "最大値";
			this.ttpConfHelp.SetToolTip(this.grpPcMax, "プログレスバーの最大値指定");
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(184, 20);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(36, 16);
			this.label14.TabIndex = 3;
			this.label14.Text = "Mbps";
			// 
			// numPcMax
			// 
			this.numPcMax.Location = new System.Drawing.Point(128, 17);
			this.numPcMax.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numPcMax.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numPcMax.Name = "numPcMax";
			this.numPcMax.Size = new System.Drawing.Size(52, 19);
			this.numPcMax.TabIndex = 2;
			this.numPcMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numPcMax.Value = new decimal(new int[] {
			1,
			0,
			0,
			0});
			// 
			// rbFix
			// 
			this.rbFix.Location = new System.Drawing.Point(75, 20);
			this.rbFix.Name = "rbFix";
			this.rbFix.Size = new System.Drawing.Size(48, 16);
			this.rbFix.TabIndex = 1;
			this.rbFix.Text = "固定";
			this.ttpConfHelp.SetToolTip(this.rbFix, "指定値を最大値とする。");
			this.rbFix.CheckedChanged += new System.EventHandler(this.rbFix_CheckedChanged);
			// 
			// rbAuto
			// 
			this.rbAuto.Location = new System.Drawing.Point(8, 20);
			this.rbAuto.Name = "rbAuto";
			this.rbAuto.Size = new System.Drawing.Size(56, 16);
			this.rbAuto.TabIndex = 0;
			this.rbAuto.Text = "オート";
			this.ttpConfHelp.SetToolTip(this.rbAuto, "下りリンク速度を最大値とする。");
			// 
			// ckRepStart
			// 
			this.ckRepStart.Location = new System.Drawing.Point(8, 21);
			this.ckRepStart.Name = "ckRepStart";
			this.ckRepStart.Size = new System.Drawing.Size(64, 16);
			this.ckRepStart.TabIndex = 0;
			this.ckRepStart.Text = "開始日";
			this.ttpConfHelp.SetToolTip(this.ckRepStart, "指定日以降の履歴ログをレポートの対象にする。");
			this.ckRepStart.CheckedChanged += new System.EventHandler(this.ckRepStart_CheckedChanged);
			// 
			// ckRepEnd
			// 
			this.ckRepEnd.Location = new System.Drawing.Point(8, 46);
			this.ckRepEnd.Name = "ckRepEnd";
			this.ckRepEnd.Size = new System.Drawing.Size(64, 16);
			this.ckRepEnd.TabIndex = 2;
			this.ckRepEnd.Text = "終了日";
			this.ttpConfHelp.SetToolTip(this.ckRepEnd, "指定日以前の履歴ログをレポートの対象にする。");
			this.ckRepEnd.CheckedChanged += new System.EventHandler(this.ckRepEnd_CheckedChanged);
			// 
			// ckCutSnd
			// 
			this.ckCutSnd.Location = new System.Drawing.Point(4, 16);
			this.ckCutSnd.Name = "ckCutSnd";
			this.ckCutSnd.Size = new System.Drawing.Size(64, 16);
			this.ckCutSnd.TabIndex = 0;
			this.ckCutSnd.Text = "切断時";
			this.ttpConfHelp.SetToolTip(this.ckCutSnd, "切断発生時に指定のサウンドを鳴らす。");
			this.ckCutSnd.CheckedChanged += new System.EventHandler(this.ckSnd_CheckedChanged);
			// 
			// btnCutSndRef
			// 
			this.btnCutSndRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCutSndRef.Enabled = false;
			this.btnCutSndRef.Location = new System.Drawing.Point(343, 12);
			this.btnCutSndRef.Name = "btnCutSndRef";
			this.btnCutSndRef.Size = new System.Drawing.Size(52, 23);
			this.btnCutSndRef.TabIndex = 2;
			this.btnCutSndRef.Text = "参照...";
			this.ttpConfHelp.SetToolTip(this.btnCutSndRef, "WAVファイルを指定する画面を開く。");
			this.btnCutSndRef.Click += new System.EventHandler(this.btnSndRef_Click);
			// 
			// txtCutSndPath
			// 
			this.txtCutSndPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCutSndPath.Enabled = false;
			this.txtCutSndPath.Location = new System.Drawing.Point(72, 14);
			this.txtCutSndPath.Name = "txtCutSndPath";
			this.txtCutSndPath.Size = new System.Drawing.Size(268, 19);
			this.txtCutSndPath.TabIndex = 1;
			this.ttpConfHelp.SetToolTip(this.txtCutSndPath, "WAVファイルへのパス。");
			// 
			// btnCutSndTest
			// 
			this.btnCutSndTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCutSndTest.Enabled = false;
			this.btnCutSndTest.Image = ((System.Drawing.Image)(resources.GetObject("btnCutSndTest.Image")));
			this.btnCutSndTest.Location = new System.Drawing.Point(397, 12);
			this.btnCutSndTest.Name = "btnCutSndTest";
			this.btnCutSndTest.Size = new System.Drawing.Size(24, 23);
			this.btnCutSndTest.TabIndex = 3;
			this.ttpConfHelp.SetToolTip(this.btnCutSndTest, "WAVファイルを鳴らしてみる。");
			this.btnCutSndTest.Click += new System.EventHandler(this.btnSndTest_Click);
			// 
			// ckConSnd
			// 
			this.ckConSnd.Location = new System.Drawing.Point(4, 41);
			this.ckConSnd.Name = "ckConSnd";
			this.ckConSnd.Size = new System.Drawing.Size(64, 16);
			this.ckConSnd.TabIndex = 4;
			this.ckConSnd.Text = "回復時";
			this.ttpConfHelp.SetToolTip(this.ckConSnd, "接続状態になった時に指定のサウンドを鳴らす。");
			this.ckConSnd.CheckedChanged += new System.EventHandler(this.ckConSnd_CheckedChanged);
			// 
			// btnConSndRef
			// 
			this.btnConSndRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConSndRef.Enabled = false;
			this.btnConSndRef.Location = new System.Drawing.Point(343, 37);
			this.btnConSndRef.Name = "btnConSndRef";
			this.btnConSndRef.Size = new System.Drawing.Size(52, 23);
			this.btnConSndRef.TabIndex = 6;
			this.btnConSndRef.Text = "参照...";
			this.ttpConfHelp.SetToolTip(this.btnConSndRef, "WAVファイルを指定する画面を開く。");
			this.btnConSndRef.Click += new System.EventHandler(this.btnConSndRef_Click);
			// 
			// txtConSndPath
			// 
			this.txtConSndPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.txtConSndPath.Enabled = false;
			this.txtConSndPath.Location = new System.Drawing.Point(72, 39);
			this.txtConSndPath.Name = "txtConSndPath";
			this.txtConSndPath.Size = new System.Drawing.Size(268, 19);
			this.txtConSndPath.TabIndex = 5;
			this.ttpConfHelp.SetToolTip(this.txtConSndPath, "WAVファイルへのパス。");
			// 
			// btnConSndTest
			// 
			this.btnConSndTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnConSndTest.Enabled = false;
			this.btnConSndTest.Image = ((System.Drawing.Image)(resources.GetObject("btnConSndTest.Image")));
			this.btnConSndTest.Location = new System.Drawing.Point(397, 37);
			this.btnConSndTest.Name = "btnConSndTest";
			this.btnConSndTest.Size = new System.Drawing.Size(24, 23);
			this.btnConSndTest.TabIndex = 7;
			this.ttpConfHelp.SetToolTip(this.btnConSndTest, "WAVファイルを鳴らしてみる。");
			this.btnConSndTest.Click += new System.EventHandler(this.btnConSndTest_Click);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(168, 44);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(56, 16);
			this.label15.TabIndex = 13;
			this.label15.Text = "不透明度";
			this.ttpConfHelp.SetToolTip(this.label15, "メイン画面を透けさせたい場合は少ない値にします。");
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(276, 44);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(16, 12);
			this.label16.TabIndex = 15;
			this.label16.Text = "%";
			this.ttpConfHelp.SetToolTip(this.label16, "接続確認を行う間隔。0だと自動確認しません。");
			// 
			// chkTP
			// 
			this.chkTP.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.chkTP.Location = new System.Drawing.Point(344, 372);
			this.chkTP.Name = "chkTP";
			this.chkTP.Size = new System.Drawing.Size(104, 16);
			this.chkTP.TabIndex = 13;
			this.chkTP.Text = "背景の透明化";
			this.ttpConfHelp.SetToolTip(this.chkTP, "メイン画面の背景を透明にします。");
			this.chkTP.Visible = false;
			// 
			// cmbStyle
			// 
			this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStyle.Location = new System.Drawing.Point(30, 17);
			this.cmbStyle.Name = "cmbStyle";
			this.cmbStyle.Size = new System.Drawing.Size(82, 20);
			this.cmbStyle.TabIndex = 0;
			this.ttpConfHelp.SetToolTip(this.cmbStyle, "メイン画面の表示スタイル。");
			this.cmbStyle.SelectedIndexChanged += new System.EventHandler(this.cmbStyle_SelectedIndexChanged);
			// 
			// spnOpacity
			// 
			this.spnOpacity.Location = new System.Drawing.Point(229, 40);
			this.spnOpacity.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.spnOpacity.Name = "spnOpacity";
			this.spnOpacity.Size = new System.Drawing.Size(44, 19);
			this.spnOpacity.TabIndex = 3;
			this.spnOpacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.spnOpacity.Value = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.ttpConfHelp.SetToolTip(this.spnOpacity, "メイン画面を透けさせたい場合は少ない値にします。");
			// 
			// cmbWidth
			// 
			this.cmbWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbWidth.Items.AddRange(new object[] {
			"大",
			"中",
			"小"});
			this.cmbWidth.Location = new System.Drawing.Point(143, 16);
			this.cmbWidth.Name = "cmbWidth";
			this.cmbWidth.Size = new System.Drawing.Size(40, 20);
			this.cmbWidth.TabIndex = 1;
			this.ttpConfHelp.SetToolTip(this.cmbWidth, "メイン画面の横幅の種類。");
			this.cmbWidth.SelectedIndexChanged += new System.EventHandler(this.cmbWidth_SelectedIndexChanged);
			// 
			// cmbOutput
			// 
			this.cmbOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbOutput.Items.AddRange(new object[] {
			"XMLファイル",
			"レジストリ"});
			this.cmbOutput.Location = new System.Drawing.Point(57, 369);
			this.cmbOutput.Name = "cmbOutput";
			this.cmbOutput.Size = new System.Drawing.Size(87, 20);
			this.cmbOutput.TabIndex = 9;
			this.ttpConfHelp.SetToolTip(this.cmbOutput, "設定情報をどこに保存するか。");
			// 
			// ckOpen
			// 
			this.ckOpen.Location = new System.Drawing.Point(8, 20);
			this.ckOpen.Name = "ckOpen";
			this.ckOpen.Size = new System.Drawing.Size(96, 20);
			this.ckOpen.TabIndex = 0;
			this.ckOpen.Text = "最小化解除";
			this.ttpConfHelp.SetToolTip(this.ckOpen, "切断やエラー発生時に自動的に最小化を解除しメイン画面を表示する。");
			// 
			// btnColor
			// 
			this.btnColor.Enabled = false;
			this.btnColor.Location = new System.Drawing.Point(29, 39);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(83, 22);
			this.btnColor.TabIndex = 3;
			this.btnColor.Text = "背景色指定";
			this.ttpConfHelp.SetToolTip(this.btnColor, "メイン画面の背景色を指定する。");
			this.btnColor.UseVisualStyleBackColor = true;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// ckColor
			// 
			this.ckColor.AutoSize = true;
			this.ckColor.Location = new System.Drawing.Point(8, 42);
			this.ckColor.Name = "ckColor";
			this.ckColor.Size = new System.Drawing.Size(15, 14);
			this.ckColor.TabIndex = 2;
			this.ttpConfHelp.SetToolTip(this.ckColor, "メイン画面の背景色指定を有効にする。");
			this.ckColor.UseVisualStyleBackColor = true;
			this.ckColor.CheckedChanged += new System.EventHandler(this.ckColor_CheckedChanged);
			// 
			// ckBalloon
			// 
			this.ckBalloon.AutoSize = true;
			this.ckBalloon.Enabled = false;
			this.ckBalloon.Location = new System.Drawing.Point(8, 46);
			this.ckBalloon.Name = "ckBalloon";
			this.ckBalloon.Size = new System.Drawing.Size(63, 16);
			this.ckBalloon.TabIndex = 1;
			this.ckBalloon.Text = "バルーン";
			this.ttpConfHelp.SetToolTip(this.ckBalloon, "状態が変化したときにバルーンを表示して通知する。");
			this.ckBalloon.UseVisualStyleBackColor = true;
			// 
			// lblTOut
			// 
			this.lblTOut.Location = new System.Drawing.Point(8, 44);
			this.lblTOut.Name = "lblTOut";
			this.lblTOut.Size = new System.Drawing.Size(64, 12);
			this.lblTOut.TabIndex = 13;
			this.lblTOut.Text = "タイムアウト";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(64, 12);
			this.label3.TabIndex = 17;
			this.label3.Text = "Sleep";
			// 
			// hlpConf
			// 
			this.hlpConf.HelpNamespace = "MODEMMON.CHM";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 20);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(64, 16);
			this.label6.TabIndex = 24;
			this.label6.Text = "モデム";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 44);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(64, 16);
			this.label7.TabIndex = 26;
			this.label7.Text = "エンコード";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 92);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(64, 12);
			this.label8.TabIndex = 27;
			this.label8.Text = "ﾘﾄﾗｲ回数";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 116);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(64, 12);
			this.label10.TabIndex = 31;
			this.label10.Text = "ﾘﾄﾗｲSleep";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cmbCode);
			this.groupBox1.Controls.Add(this.cmbModem);
			this.groupBox1.Controls.Add(this.txtUser);
			this.groupBox1.Controls.Add(this.txtPasswd);
			this.groupBox1.Controls.Add(this.lblPasswd);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.lblUser);
			this.groupBox1.Controls.Add(this.txtURL);
			this.groupBox1.Controls.Add(this.lblURL);
			this.groupBox1.Location = new System.Drawing.Point(4, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(308, 140);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "接続情報";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.spnIVal);
			this.groupBox2.Controls.Add(this.lblIVal);
			this.groupBox2.Controls.Add(this.lblTOut);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.spnTOut);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label11);
			this.groupBox2.Controls.Add(this.spnSleep2);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.spnRetry);
			this.groupBox2.Controls.Add(this.spnSleep);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(4, 152);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(168, 140);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "確認タイミングと調整";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.chkMin);
			this.groupBox3.Controls.Add(this.cmbAlign);
			this.groupBox3.Controls.Add(this.lblAlign);
			this.groupBox3.Controls.Add(this.chkDebug);
			this.groupBox3.Controls.Add(this.chkMsg);
			this.groupBox3.Controls.Add(this.chkTray);
			this.groupBox3.Controls.Add(this.label15);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.spnOpacity);
			this.groupBox3.Location = new System.Drawing.Point(316, 4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(308, 88);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "表示";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.chkLog);
			this.groupBox4.Controls.Add(this.label4);
			this.groupBox4.Controls.Add(this.chkLogUniq);
			this.groupBox4.Controls.Add(this.spnLog);
			this.groupBox4.Location = new System.Drawing.Point(176, 152);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(136, 140);
			this.groupBox4.TabIndex = 2;
			this.groupBox4.TabStop = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.grpPcMax);
			this.groupBox5.Controls.Add(this.cmbCounter);
			this.groupBox5.Controls.Add(this.label13);
			this.groupBox5.Controls.Add(this.cmbInstance);
			this.groupBox5.Controls.Add(this.label12);
			this.groupBox5.Controls.Add(this.chkPC);
			this.groupBox5.Location = new System.Drawing.Point(316, 98);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(308, 118);
			this.groupBox5.TabIndex = 5;
			this.groupBox5.TabStop = false;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 48);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(64, 12);
			this.label13.TabIndex = 11;
			this.label13.Text = "カウンター";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 24);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(64, 12);
			this.label12.TabIndex = 9;
			this.label12.Text = "インスタンス";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.dtpRepEnd);
			this.groupBox6.Controls.Add(this.ckRepEnd);
			this.groupBox6.Controls.Add(this.dtpRepStart);
			this.groupBox6.Controls.Add(this.ckRepStart);
			this.groupBox6.Location = new System.Drawing.Point(316, 224);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(196, 68);
			this.groupBox6.TabIndex = 6;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "グラフ期間";
			// 
			// dtpRepEnd
			// 
			this.dtpRepEnd.Enabled = false;
			this.dtpRepEnd.Location = new System.Drawing.Point(76, 44);
			this.dtpRepEnd.Name = "dtpRepEnd";
			this.dtpRepEnd.Size = new System.Drawing.Size(112, 19);
			this.dtpRepEnd.TabIndex = 3;
			// 
			// dtpRepStart
			// 
			this.dtpRepStart.Enabled = false;
			this.dtpRepStart.Location = new System.Drawing.Point(76, 20);
			this.dtpRepStart.Name = "dtpRepStart";
			this.dtpRepStart.Size = new System.Drawing.Size(112, 19);
			this.dtpRepStart.TabIndex = 1;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.btnConSndRef);
			this.groupBox7.Controls.Add(this.ckConSnd);
			this.groupBox7.Controls.Add(this.txtConSndPath);
			this.groupBox7.Controls.Add(this.btnConSndTest);
			this.groupBox7.Controls.Add(this.ckCutSnd);
			this.groupBox7.Controls.Add(this.btnCutSndRef);
			this.groupBox7.Controls.Add(this.txtCutSndPath);
			this.groupBox7.Controls.Add(this.btnCutSndTest);
			this.groupBox7.Location = new System.Drawing.Point(200, 298);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(424, 66);
			this.groupBox7.TabIndex = 8;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "通知音";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.Add(this.ckWhite);
			this.groupBox9.Controls.Add(this.btnColor);
			this.groupBox9.Controls.Add(this.ckColor);
			this.groupBox9.Controls.Add(this.cmbWidth);
			this.groupBox9.Controls.Add(this.label19);
			this.groupBox9.Controls.Add(this.label18);
			this.groupBox9.Controls.Add(this.cmbStyle);
			this.groupBox9.Location = new System.Drawing.Point(4, 298);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(192, 66);
			this.groupBox9.TabIndex = 3;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "フォームスタイル（要再起動）";
			// 
			// ckWhite
			// 
			this.ckWhite.AutoSize = true;
			this.ckWhite.Location = new System.Drawing.Point(122, 41);
			this.ckWhite.Name = "ckWhite";
			this.ckWhite.Size = new System.Drawing.Size(60, 16);
			this.ckWhite.TabIndex = 4;
			this.ckWhite.Text = "白文字";
			this.ckWhite.UseVisualStyleBackColor = true;
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(121, 21);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(20, 12);
			this.label19.TabIndex = 10;
			this.label19.Text = "幅";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 20);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(20, 12);
			this.label18.TabIndex = 9;
			this.label18.Text = "枠";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(6, 372);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(48, 15);
			this.label20.TabIndex = 10;
			this.label20.Text = "保存先：";
			// 
			// groupBox10
			// 
			this.groupBox10.Controls.Add(this.ckBalloon);
			this.groupBox10.Controls.Add(this.ckOpen);
			this.groupBox10.Location = new System.Drawing.Point(516, 224);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new System.Drawing.Size(108, 68);
			this.groupBox10.TabIndex = 7;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "通知";
			// 
			// ssConf
			// 
			this.ssConf.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ttlblMsg});
			this.ssConf.Location = new System.Drawing.Point(0, 394);
			this.ssConf.Name = "ssConf";
			this.ssConf.Size = new System.Drawing.Size(626, 22);
			this.ssConf.SizingGrip = false;
			this.ssConf.TabIndex = 14;
			this.ssConf.Text = "statusStrip1";
			// 
			// ttlblMsg
			// 
			this.ttlblMsg.Name = "ttlblMsg";
			this.ttlblMsg.Size = new System.Drawing.Size(0, 17);
			// 
			// frmConfig
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(626, 416);
			this.ControlBox = false;
			this.Controls.Add(this.ssConf);
			this.Controls.Add(this.groupBox10);
			this.Controls.Add(this.cmbOutput);
			this.Controls.Add(this.label20);
			this.Controls.Add(this.groupBox9);
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.Controls.Add(this.chkTP);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.hlpConf.SetHelpKeyword(this, "_RESOURCE/hlp_conf.htm");
			this.hlpConf.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmConfig";
			this.hlpConf.SetShowHelp(this, true);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			((System.ComponentModel.ISupportInitialize)(this.spnIVal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnTOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnSleep)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnRetry)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnSleep2)).EndInit();
			this.grpPcMax.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numPcMax)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.spnOpacity)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.ssConf.ResumeLayout(false);
			this.ssConf.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// On OK, each validation step that fails shows a message and leaves the dialog open. On
		/// success, every control is saved and the dialog closes with OK.
		/// </summary>
		private void cmdOk_Click(object sender, System.EventArgs e)
		{
			// 入力チェック。
			String sMsg = "";

			// Only length is tested, so a value of spaces passes.
			if (txtURL.Text.Length == 0) {
				sMsg = lblURL.Text;
			} else if (txtUser.Text.Length == 0) {
				sMsg = lblUser.Text;
			}
			// URL is checked before user, so only the first missing field is reported. The date
			// check runs only when both are filled, and sMsg stays non-empty on any error, which
			// skips the save below.
			if (sMsg.Length > 0) {
				sMsg += "は必須入力です。";
				MessageBox.Show(sMsg, "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            //期間の整合性確認
            else if ( (ckRepStart.Checked == true) && 
                 (ckRepEnd.Checked == true) &&
                 (dtpRepStart.Value > dtpRepEnd.Value) ){
                sMsg = "開始日が終了日より後の日付になっています。";
                MessageBox.Show(sMsg, "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

			if (sMsg.Length == 0) {
				// Every setting is assigned from the controls, so the saved result reflects the
				// whole dialog and not only the fields the user changed.
				MdmReg reg = new MdmReg();

				// SelectedValue is only non-null when the caller has bound a data source to the
				// public cmbModem; with no binding this line throws before anything is saved.
				reg.modemName = cmbModem.SelectedValue.ToString();
				reg.code = cmbCode.SelectedIndex;
				reg.url = txtURL.Text;
				reg.user = txtUser.Text;
				reg.passwd = txtPasswd.Text;
				// The spin boxes keep their default of zero decimal places, so the decimal-to-int
				// cast drops nothing.
				reg.interval = (int)spnIVal.Value;
				reg.timeout = (int)spnTOut.Value;
				reg.sleep = (int)spnSleep.Value;
				reg.align = cmbAlign.SelectedIndex;
				reg.min = chkMin.Checked;
				reg.msg = chkMsg.Checked;
				reg.tray = chkTray.Checked;
				reg.log = chkLog.Checked;
				reg.lognum = (int)spnLog.Value;
				reg.loguniq = chkLogUniq.Checked;
				reg.debug = chkDebug.Checked;
				reg.retryNum = (int)spnRetry.Value;
				reg.sleep2 = (int)spnSleep2.Value;
				reg.pc = chkPC.Checked;
				// When counters were unavailable, the instance and counter lists are empty, so
				// empty names are saved.
				reg.InstanceName = cmbInstance.Text;
				reg.CounterName = cmbCounter.Text;
				// pcauto is 0 for automatic and 1 for fixed, matching how the constructor reads it
				// back into rbAuto and rbFix.
				if (rbAuto.Checked) {
					reg.pcauto = 0;
				} else {
					reg.pcauto = 1;
				}
				// numPcMax is saved even in automatic mode, so the fixed value survives switching
				// modes.
				reg.pcmax = (int)numPcMax.Value;
				reg.reps_b = ckRepStart.Checked;
				// Only year, month and day are kept; the constructor rebuilds the pickers from
				// these three fields, so the time of day is lost.
				reg.reps_y = dtpRepStart.Value.Year;
				reg.reps_m = dtpRepStart.Value.Month;
				reg.reps_d = dtpRepStart.Value.Day;
				reg.repe_b = ckRepEnd.Checked;
				reg.repe_y = dtpRepEnd.Value.Year;
				reg.repe_m = dtpRepEnd.Value.Month;
				reg.repe_d = dtpRepEnd.Value.Day;
                reg.snd_b = ckCutSnd.Checked;
				reg.sndPath = txtCutSndPath.Text;
                reg.sndcon_b = ckConSnd.Checked;
				reg.sndconPath = txtConSndPath.Text;
				reg.opacity = (int)spnOpacity.Value;
				reg.transparency = chkTP.Checked;
				reg.style = cmbStyle.SelectedIndex;
				reg.width = cmbWidth.SelectedIndex;
				// Reads the bXml property below, which turns the output combo selection into true
				// or false.
				reg.bXml = this.bXml;
				reg.bOpen = ckOpen.Checked;
				reg.bBalloon = ckBalloon.Checked;
				reg.BackColor_b = ckColor.Checked;
				reg.BackColor = btnColor.BackColor;
				reg.StrWhite_b = ckWhite.Checked;

				// The save happens before the modemenv.xml question, so answering No still keeps
				// the new settings; the file then takes priority on the next load.
				reg.SvConfig();
				// 環境より設定ファイルを優先してしまうので
				// modemenv.xmlが存在する時は削除する
				// そのままでは、次回読込時と操作の結果に違和感が出てしまうため
				if (reg.bXml == false) {
					// The relative path is resolved against the current working directory.
					if (System.IO.File.Exists(MdmReg.FN_XML_ENV)) {
						sMsg = "modemenv.xmlが存在します。削除しますか？\r\n削除しなかった場合、次回読込時にはmodemenv.xmlの内容が優先されます。";
						DialogResult dlgRes = MessageBox.Show(sMsg, "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (dlgRes == DialogResult.Yes) {
							// Deleting the file happens only after the new settings are already
							// written, so a failure here does not undo the save.
							System.IO.File.Delete(MdmReg.FN_XML_ENV);
						}
					}
				}

				// Assigning DialogResult closes a modal dialog by itself; Cancel needs no handler
				// because cmdCancel carries DialogResult.Cancel.
				this.DialogResult = DialogResult.OK;
				// Reached only on the success path; every error path above returns to the open
				// dialog.
				this.Close();
			}
		}


		/// <summary>
		/// ﾌｫｰﾑｽﾀｲﾙの関連項目で不整合が発生しないか確認し
		/// 不整合があれば元に戻す
		/// </summary>
		private void styleCtrl()
		{
			// Index 2 of cmbWidth and of cmbStyle are the third entries as listed: width "小" and
			// style "ツール型"; they must stay in that position for this check to hold.
			if (cmbWidth.SelectedIndex == 2) {
				// Runs only when the narrowest width is selected. Example: width index 2 with
				// style 0 shows the error and resets the width to index 1, while width 2 with
				// style 2 passes.
				int iStyle = cmbStyle.SelectedIndex;
				if (iStyle != 2) {
					// ダイアログ生成時にも cmbStyle.SelectedIndexChanged は動作するため、
					// メッセージボックスはダイアログ生成前に表示されることがある
					MessageBox.Show("幅「小」は「ツール型」でしか指定できません。", "入力エラー" , MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Setting the width back to index 1 fires cmbWidth_SelectedIndexChanged again,
					// which re-enters this method; with index 1 the check no longer matches, so
					// there is no loop.
					cmbWidth.SelectedIndex = 1;
				}
			}
		}


		/// <summary>
		/// The log frequency and the merge option matter only when logging is on, so they follow
		/// its check box.
		/// </summary>
		private void chkLog_CheckedChanged(object sender, System.EventArgs e)
		{
			spnLog.Enabled = chkLog.Checked;
			chkLogUniq.Enabled = chkLog.Checked;
		}


		/// <summary>
		/// The two combo boxes start disabled in the designer and become usable only through this
		/// handler. The constructor triggers it when it loads a checked value.
		/// </summary>
		private void chkPC_CheckedChanged(object sender, System.EventArgs e)
		{
			cmbInstance.Enabled = chkPC.Checked;
			cmbCounter.Enabled = chkPC.Checked;
			grpPcMax.Enabled = chkPC.Checked;
		}


		/// <summary>
		/// ｲﾝｽﾀﾝｽの一覧表示のﾍﾟｰｼﾞにおいて
		/// 対象と異なるｲﾝｽﾀﾝｽを選択すると
		/// そのｲﾝｽﾀﾝｽで可能なｶｳﾝﾀの一覧を作成する
		/// 
		/// リスト更新前はリストクリアにより SelectIndexChanged を
		/// 発生させてしまうため抑止する。
		/// リストにない値はインスタンスのやり直しのために何もしない
		/// </summary>
		private void cmbInstance_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Ignored while a list is being rebuilt; otherwise a new instance triggers a fresh
			// counter list for it.
			if (!bInit) {
				// Stores the user's new instance first, because initCounter reads g_instance to
				// query the counters.
				g_instance = cmbInstance.Text;
				initCounter();
			}
		}


		/// <summary>
		/// ｶｳﾝﾀの一覧表示のﾍﾟｰｼﾞにおいて、対象と異なるｶｳﾝﾀを選択すると元画面の値を変更する
		/// リスト更新前はリストクリアにより SelectIndexChanged を
		/// 発生させてしまうため抑止する。
		/// リストにない値はｶｳﾝﾀのやり直しのために何もしない
		/// </summary>
		private void cmbCounter_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!bInit) {
				// Only initCounter reads g_counter, to reselect a counter. The saved counter name
				// is taken from cmbCounter.Text in cmdOk_Click.
				g_counter = cmbCounter.Text;
			}
		}


		/// <summary>
		/// rbAuto has no handler of its own. Choosing it unchecks rbFix, which fires this handler
		/// and disables the fixed value.
		/// </summary>
		private void rbFix_CheckedChanged(object sender, System.EventArgs e)
		{
			numPcMax.Enabled = rbFix.Checked;
		}


		private void ckRepStart_CheckedChanged(object sender, System.EventArgs e)
		{
			dtpRepStart.Enabled = ckRepStart.Checked;
		}


		private void ckRepEnd_CheckedChanged(object sender, System.EventArgs e)
		{
			dtpRepEnd.Enabled = ckRepEnd.Checked;
		}


		/// <summary>
		/// Wired only to ckCutSnd, despite its general name.
		/// </summary>
		private void ckSnd_CheckedChanged(object sender, System.EventArgs e)
		{
			// The path box and both buttons are enabled together with the check box.
			txtCutSndPath.Enabled = btnCutSndRef.Enabled = btnCutSndTest.Enabled = ckCutSnd.Checked;
		}


		/// <summary>
		/// The disconnect and reconnect browse buttons share showSndFileDlg and differ only in the
		/// text box they pass.
		/// </summary>
		private void btnSndRef_Click(object sender, System.EventArgs e)
		{
			showSndFileDlg(txtCutSndPath);
		}


		private void ckConSnd_CheckedChanged(object sender, System.EventArgs e)
		{
			// Same rule as ckSnd_CheckedChanged, applied to the reconnect sound controls.
			txtConSndPath.Enabled = btnConSndRef.Enabled = btnConSndTest.Enabled = ckConSnd.Checked;
		}


		private void btnConSndRef_Click(object sender, System.EventArgs e)
		{
			showSndFileDlg(txtConSndPath);
		}


		/// <summary>
		/// The style and width changes both run the same check, so the rule holds whichever combo
		/// box the user changes.
		/// </summary>
		private void cmbStyle_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			styleCtrl();
		}


		private void cmbWidth_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			styleCtrl();
		}
		

		/// <summary>
		/// The balloon option is offered only when the tray icon is enabled.
		/// </summary>
		private void chkTray_CheckedChanged(object sender, System.EventArgs e)
		{
			ckBalloon.Enabled = chkTray.Checked;
		}


		/// <summary>
		/// The colour button is usable only while the custom background colour is enabled.
		/// </summary>
		private void ckColor_CheckedChanged(object sender, System.EventArgs e)
		{
			btnColor.Enabled = ckColor.Checked;
		}


		/// <summary>
		/// Writes the chosen file path into whichever text box is passed in.
		/// </summary>
		private void showSndFileDlg(TextBox tbox)
		{
			// ﾌｧｲﾙ選択ﾀﾞｲｱﾛｸﾞを開く
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.DefaultExt = "wav";
			// The chosen file must exist; a cancelled dialog leaves the text box as it was.
			ofd.CheckFileExists = ofd.CheckPathExists = true;
			ofd.Filter = "WAVファイル(*.wav)|*.wav|すべてのファイル|*.*";
			DialogResult res = ofd.ShowDialog();

			if (res == DialogResult.OK) {
				tbox.Text = ofd.FileName;
			}
		}


		/// <summary>
		/// A new clsSound is created on each click and given the path currently typed, even if that
		/// path has not been saved yet.
		/// </summary>
		private void btnSndTest_Click(object sender, System.EventArgs e)
		{
			// An empty path plays nothing.
			if (txtCutSndPath.Text.Length > 0) {
				clsSound snd = new clsSound();
				snd.playSound(txtCutSndPath.Text);
			}
		}


		private void btnConSndTest_Click(object sender, System.EventArgs e)
		{
			if (txtConSndPath.Text.Length > 0) {
				clsSound snd = new clsSound();
				snd.playSound(txtConSndPath.Text);
			}
		}


		/// <summary>
		/// The ColorDialog is a designer component, so the last colour it held is replaced here by
		/// the button's current colour before it opens.
		/// </summary>
		private void btnColor_Click(object sender, System.EventArgs e)
		{
			// The dialog starts at the current colour, and the button's own background holds the
			// chosen colour that is saved.
			cdlgColor.Color = btnColor.BackColor;
			if (cdlgColor.ShowDialog() == DialogResult.OK) {
				btnColor.BackColor = cdlgColor.Color;
			}
		}


		/// <summary>
		/// The first entry means XML; any other choice, including no selection (-1), means the
		/// registry.
		/// </summary>
		public bool bXml{
			// Compared against index 0 only, so any other index means false.
			get {
				if (cmbOutput.SelectedIndex != 0) {
					return false;
				}
				return true;
			}
		}
	}
}
