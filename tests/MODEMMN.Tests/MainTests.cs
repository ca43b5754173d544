/*
 * Drives the main form through its menu items against the modem server set up by Env.Conf. It
 * checks the lines appended to modemhst.log, the labels, the display settings, the saved settings
 * and the copied modem log. The work files are deleted first, so the history holds only this
 * form's records, starting with the start line written when the form is constructed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MODEMMON;
using Xunit;

namespace MODEMMN.Tests
{
	// メイン画面：起動・回線確認・通信ログ・表示設定・終了
	public class MainTests
	{
		[Fact]
		public void StartWritesStartRecordAndShowsTitle()
		{
			Env.Conf();
			using (frmMain frm = new frmMain()) {
				Assert.StartsWith("モデムモニター 1.0", frm.Text);
				Assert.Contains(",起動,,,モデムモニターを起動しました。,,", Env.Hist().Last());
			}
		}

		[Fact]
		public void CheckRecordsConnectDropAndReconnect()
		{
			Env.Conf();
			using (frmMain frm = new frmMain()) {
				Env.Click(frm, "mnuCheck");
				// The first check records a connect from status.htm, plus the 12 from the SN
				// margin in line.htm.
				Assert.EndsWith(",接続,12000,203.0.113.5,接続しました。,1000,12", Env.Hist().Last());
				Assert.StartsWith("接続中", ((Label)Env.Get(frm, "lblStat")).Text);
				Assert.Equal("203.0.113.5", ((Label)Env.Get(frm, "lblIP")).Text);

				// 変化なしなら記録しない
				Env.Click(frm, "mnuCheck");
				// Only the start line and that one connect are there.
				Assert.Equal(2, Env.Hist().Length);

				// 確認の間に切断があった（IPが変わった）
				Env.Status("接続中", 12000, "203.0.113.9");
				// The same state and speed with a new IP counts as a reconnect and is recorded.
				Env.Click(frm, "mnuCheck");
				Assert.EndsWith(",接続,12000,203.0.113.9,接続しました。,1000,12", Env.Hist().Last());

				Env.Status("切断", 0, "");
				Env.Click(frm, "mnuCheck");
				Assert.EndsWith(",切断,,,切断しました。,,", Env.Hist().Last());
				Assert.StartsWith("切断", ((Label)Env.Get(frm, "lblStat")).Text);
			}
		}

		[Fact]
		public void UnreadableModemRecordsErrOnceAndShowsMessage()
		{
			// The modem server answers the wrong password with 401. Two failed checks write one
			// ERR line after the start line, yet show an エラー box each time.
			Env.Conf(r => { r.passwd = "wrong"; r.msg = false; r.debug = true; });
			Env.CloseBoxes();
			using (frmMain frm = new frmMain()) {
				Env.Click(frm, "mnuCheck");
				Env.Click(frm, "mnuCheck");
				string[] h = Env.Hist();
				Assert.Equal(2, h.Length);
				Assert.Contains(",ERR,,,", h[1]);
				Assert.Contains("401", h[1]);
				Assert.Equal(new[] { "エラー", "エラー" }, Env.Boxes);
			}
		}

		[Fact]
		public void EveryLogNumThCheckAppendsModemLogWithoutRepeats()
		{
			Env.Conf(r => { r.log = true; r.lognum = 2; });
			string path = Path.Combine(Env.Dir, "modemLog.log");
			using (frmMain frm = new frmMain()) {
				// With lognum 2, the modem log is copied on every second check: nothing after the
				// first, both lines after the second. After the page gains a line, the fourth
				// check appends only that new line.
				Env.Click(frm, "mnuCheck");
				Assert.False(File.Exists(path));
				Env.Click(frm, "mnuCheck");
				Env.Page("log.htm", "<pre>\r\n2026/12/14 09:00:00 ADSL link up 12000 kbps\r\n2026/12/14 09:00:05 PPP session established\r\n2026/12/14 09:10:00 PPP keepalive timeout\r\n</pre>");
				Env.Click(frm, "mnuCheck");
				Env.Click(frm, "mnuCheck");
			}
			Assert.Equal(new[] {
				"2026/12/14 09:00:00 ADSL link up 12000 kbps",
				"2026/12/14 09:00:05 PPP session established",
				"2026/12/14 09:10:00 PPP keepalive timeout" }, File.ReadAllLines(path, Env.SJIS));
		}

		[Fact]
		public void DisplaySettingsAreApplied()
		{
			Env.Conf(r => {
				r.opacity = 50; r.tray = true; r.style = 2; r.width = 1;
				r.BackColor_b = true; r.BackColor = Color.FromArgb(255, 0, 0, 128); r.StrWhite_b = true;
				r.pc = true; r.InstanceName = "lo"; r.CounterName = "Bytes Received/sec";
			});
			using (frmMain frm = new frmMain()) {
				// 表示するとMonoが既定フォントに合わせて拡大するので、幅は表示前に確かめる
				Assert.Equal(180, frm.Width);
				frm.Show();
				// The saved opacity of 50 appears as 0.5.
				Assert.Equal(0.5, frm.Opacity, 2);
				Assert.False(frm.ShowInTaskbar);
				Assert.True(((NotifyIcon)Env.Get(frm, "nicTray")).Visible);
				Assert.Equal(FormBorderStyle.FixedToolWindow, frm.FormBorderStyle);
				Assert.Equal(Color.FromArgb(255, 0, 0, 128).ToArgb(), frm.BackColor.ToArgb());
				Assert.Equal(Color.White, frm.ForeColor);
				Assert.True(((ProgressBar)Env.Get(frm, "pbPC")).Visible);
			}
		}

		[Fact]
		public void SettingsChangedInTheDialogAreApplied()
		{
			Env.Conf();
			using (frmMain frm = new frmMain()) {
				Env.OnOpen<frmConfig>(f => {
					((NumericUpDown)Env.Get(f, "spnOpacity")).Value = 60;
					((Button)Env.Get(f, "cmdOk")).PerformClick();
				});
				Env.Click(frm, "mnuConf");
				// The 60 set in the dialog takes effect at once as 0.6 and is saved.
				Assert.Equal(0.6, frm.Opacity, 2);
			}
			Assert.Equal(60, new MdmReg().opacity);
		}

		[Fact]
		public void ExitWritesEndRecordPositionAndTimes()
		{
			Env.Conf();
			frmMain frm = new frmMain();
			frm.Show();
			Env.Click(frm, "mnuCheck");
			frm.Location = new Point(30, 40);
			// Waiting more than a second lets rhour_s reach at least 1 on exit, while ohour_s
			// stays 0.
			System.Threading.Thread.Sleep(1100);
			Env.Click(frm, "mnuExit");
			// Runs pending window messages before the history and saved settings are checked.
			Application.DoEvents();

			Assert.EndsWith(",終了,,,モデムモニターを終了します。,,", Env.Hist().Last());
			MdmReg reg = new MdmReg();
			Assert.Equal(30, reg.point_x);
			Assert.Equal(40, reg.point_y);
			Assert.True(reg.rhour_s >= 1);
			Assert.Equal(0, reg.ohour_s);
		}
	}
}
