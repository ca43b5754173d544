/*
 * Tests the history list, the outage graph and the daily and numeric reports against a fixed
 * two-day log of starts, connects, drops, an error and exits. openHist writes that log, builds
 * frmHist and calls its private mkRepCSV to make the report work file. frmLinkRep2, frmReport and
 * frmLinkRep are then created while the history form is still open. Their tables, chart items and
 * status texts are checked against values worked out from LOG.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MODEMMON;
using Xunit;

namespace MODEMMN.Tests
{
	// 履歴・グラフ・切断レポート・数値レポート
	public class HistTests
	{
		/// <summary>
		/// The columns are time, event, downlink kbps, IP, message, uplink kbps and SN margin, and
		/// rows other than connects leave the numbers empty. The 18:00 connect on the 10th has a
		/// new IP, so it counts as a drop. The ERR at 10:00 on the 11th does not count as one.
		/// </summary>
		private static readonly string[] LOG = {
			"2026/12/10 08:00:00,起動,,,モデムモニターを起動しました。,,",
			"2026/12/10 08:00:05,接続,12000,203.0.113.5,接続しました。,1000,12",
			"2026/12/10 12:30:00,切断,,,切断しました。,,",
			"2026/12/10 12:31:00,接続,11000,203.0.113.6,接続しました。,1000,11",
			"2026/12/10 18:00:00,接続,10000,203.0.113.7,接続しました。,900,11",
			"2026/12/10 22:00:00,終了,,,モデムモニターを終了します。,,",
			"2026/12/11 09:00:00,起動,,,モデムモニターを起動しました。,,",
			"2026/12/11 09:00:05,接続,10000,203.0.113.7,接続しました。,900,11",
			"2026/12/11 10:00:00,ERR,,,The operation has timed out,,",
			"2026/12/11 10:00:30,接続,10000,203.0.113.7,接続しました。,900,11",
			"2026/12/11 15:10:00,切断,,,切断しました。,,",
			"2026/12/11 15:20:00,接続,12000,203.0.113.8,接続しました。,1000,12",
			"2026/12/11 20:00:00,終了,,,モデムモニターを終了します。,," };

		// 履歴画面を開き、レポート用の作業ファイルを作る（リンクを押した時と同じ）
		private static frmHist openHist(MdmReg reg, MdmXml mxml)
		{
			Env.WriteHist(LOG);
			DataSet ds = new DataSet();
			mxml.ldXML(ds);
			DataView dv = new DataView(ds.Tables[0]);
			dv.Sort = "ModemName";
			mxml.ldModemInfo(dv, "DR202C");
			frmHist frm = new frmHist(mxml, new MdmWReq(reg, mxml), reg);
			// The report forms below depend on the work file this private call makes, the same
			// file that clicking the link would make.
			Assert.True((bool)Env.Call(frm, "mkRepCSV"));
			return frm;
		}

		[Fact]
		public void HistoryListColoursStates()
		{
			MdmXml mxml = new MdmXml();
			using (frmHist frm = openHist(Env.Conf(), mxml)) {
				ListView lv = (ListView)Env.Get(frm, "lvwHist");
				Assert.Equal(LOG.Length, lv.Items.Count);
				Func<int, Color> col = i => lv.Items[i].SubItems[1].ForeColor;
				Assert.Equal(Color.Green, col(1));
				Assert.Equal(Color.Red, col(2));
				// Row 4 is red like a drop because its IP differs from the connect before it.
				Assert.Equal(Color.Red, col(4));
				Assert.Equal(Color.Orange, col(8));
				Assert.Equal(Color.Black, col(0));
				Assert.Equal("11", lv.Items[4].SubItems[6].Text);
			}
		}

		[Fact]
		public void GraphCountsDropsPerDayAndHour()
		{
			MdmReg reg = Env.Conf();
			MdmXml mxml = new MdmXml();
			using (frmHist hist = openHist(reg, mxml))
			using (frmLinkRep2 frm = new frmLinkRep2(mxml, null, reg)) {
				Assert.Equal("", frm.strErr);
				DsGraph ds = (DsGraph)Env.Get(frm, "dsGrp");
				var days = ds.TCNT.Select("NDATE IS NOT NULL", "DDATE").Select(r => ((DateTime)r["DDATE"]).Day + ":" + r["NDATE"]);
				// The 10th has the 12:30 drop and the 18:00 IP change, and the 11th has only the
				// 15:10 drop.
				Assert.Equal(new[] { "10:2", "11:1" }, days);
				var hours = ds.TCNT.Select("NHOUR IS NOT NULL", "DDATE").Select(r => ((DateTime)r["DDATE"]).ToString("dd HH") + ":" + r["NHOUR"]);
				Assert.Equal(new[] { "10 12:1", "10 18:1", "11 15:1" }, hours);
				// 同じ値の繰り返しは描かない
				var links = ds.THIST.Select("NLINK IS NOT NULL", "DDATE").Select(r => r["NLINK"]);
				Assert.Equal(new object[] { 12000, 11000, 10000, 12000 }, links);
				var opts = ds.THIST.Select("NOPT1 IS NOT NULL", "DDATE").Select(r => r["NOPT1"]);
				// In LOG, SN margin runs 12, 11, 11, 11, 11, 12, and dropping the equal repeats
				// leaves 12, 11, 12.
				Assert.Equal(new object[] { 12.0, 11.0, 12.0 }, opts);
			}
		}

		[Fact]
		public void GraphClickShowsThePointAndClosingSavesThePeriod()
		{
			MdmReg reg = Env.Conf();
			MdmXml mxml = new MdmXml();
			using (frmHist hist = openHist(reg, mxml))
			using (frmLinkRep2 frm = new frmLinkRep2(mxml, null, reg)) {
				frm.Show();
				Application.DoEvents();
				ZenbeLix.GrpCtrl grp = (ZenbeLix.GrpCtrl)Env.Get(frm, "grpCtrl");
				// 目盛り線の幅はＹ軸の位置から描写最大Ｘまで
				Assert.Equal((int)Env.Get(grp, "p_max_x"), (int)Env.Get(grp, "p_zero_x") + (int)Env.Get(grp, "p_size_x"));
				ZenbeLix.GrpParam gp = grp.Graphs[0];
				DataRowView first = ((DataView)gp.DataSource)[0];
				// 最初の棒の中ほどを押す
				int x = (int)typeof(ZenbeLix.GrpCtrl).GetMethod("calcX", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grp, new object[] { first["DDATE"] });
				Env.Call(grp, "GrpCtrl_MouseDown", grp, new MouseEventArgs(MouseButtons.Left, 1, x, grp.Height - 40, 0));
				misaRo.GrpPopup pop = (misaRo.GrpPopup)Env.Get(grp, "grpPopup");
				Assert.True(pop.Visible);
				// The first row is the 10th, with its 2 drops.
				Assert.Equal(2, pop.num);
				Assert.Equal("切断回数(日単位)", pop.graphName);
				Assert.Equal(new DateTime(2026, 12, 10), pop.date);

				// 閉じるとグラフ期間を保存する
				((CheckBox)Env.Get(frm, "ckStart")).Checked = true;
				((DateTimePicker)Env.Get(frm, "dtpStart")).Value = new DateTime(2026, 12, 11);
				frm.Close();
			}
			// Closing the form with its start date set saved that date as reps.
			Assert.Equal(new DateTime(2026, 12, 11), new MdmReg().reps);
		}

		[Fact]
		public void ReportSumsMonitorAndConnectedTimePerDay()
		{
			MdmXml mxml = new MdmXml();
			using (frmHist hist = openHist(Env.Conf(), mxml))
			using (frmReport frm = new frmReport()) {
				Assert.Equal("", frm.strErr);
				DataTable t2 = ((dsHist)Env.Get(frm, "dsHist1")).Table2;
				Assert.Equal(2, t2.Rows.Count);
				// The 10th is monitored from 08:00 to 22:00, which is 14 h. Connected time loses
				// the 5 s before the first connect and the 60 s drop from 12:30 to 12:31.
				Assert.Equal(14L * 3600, t2.Rows[0]["NMON"]);
				Assert.Equal(14L * 3600 - 5 - 60, t2.Rows[0]["NCONN"]);
				Assert.Equal(2L, t2.Rows[0]["NCNT"]);
				// The 11th runs from 09:00 to 20:00, which is 11 h. Connected time loses 5 s and
				// the 600 s from 15:10 to 15:20, and the ERR row takes nothing off.
				Assert.Equal(11L * 3600, t2.Rows[1]["NMON"]);
				Assert.Equal(11L * 3600 - 5 - 600, t2.Rows[1]["NCONN"]);
				Assert.Equal(1L, t2.Rows[1]["NCNT"]);
				// The totals are 14 h plus 11 h, and 2 plus 1 drops.
				Assert.Equal("25時間00分00秒", ((StatusBarPanel)Env.Get(frm, "sbpMonD")).Text);
				Assert.Equal("3回", ((StatusBarPanel)Env.Get(frm, "sbpCntD")).Text);
				// 棒グラフも表と同じ回数
				var items = ((jp.or.sev.chart.forms.Chart)Env.Get(frm, "grRep")).Items;
				Assert.Equal(new[] { 2.0, 1.0 }, items.Select(i => i.Value));
			}
		}

		[Fact]
		public void ReportPeriodLimitsTheDays()
		{
			MdmXml mxml = new MdmXml();
			// A report start on the 11th leaves only that day in the daily table.
			MdmReg reg = Env.Conf(r => { r.reps_b = true; r.reps_y = 2026; r.reps_m = 12; r.reps_d = 11; });
			using (frmHist hist = openHist(reg, mxml))
			using (frmReport frm = new frmReport()) {
				Assert.Equal("", frm.strErr);
				DataTable t2 = ((dsHist)Env.Get(frm, "dsHist1")).Table2;
				Assert.Single(t2.Rows);
				Assert.Equal(new DateTime(2026, 12, 11), t2.Rows[0]["DDATE"]);
			}
		}

		[Fact]
		public void NumericReportShowsChangesOfTheChosenValue()
		{
			MdmXml mxml = new MdmXml();
			MdmReg reg = Env.Conf();
			using (frmHist hist = openHist(reg, mxml))
			using (frmLinkRep frm = new frmLinkRep(mxml, new MdmWReq(reg, mxml))) {
				ComboBox cmb = (ComboBox)Env.Get(frm, "cmbColumn");
				var chart = (jp.or.sev.chart.forms.Chart)Env.Get(frm, "grRep");
				Func<int, double[]> show = i => {
					cmb.SelectedIndex = i;
					Env.Call(frm, "btnView_Click", null, EventArgs.Empty);
					return chart.Items.Select(it => it.Value).ToArray();
				};
				// Each column keeps only its changes: downlink 12000, 11000, 10000, 12000; uplink
				// 1000, 900, 1000; SN margin 12, 11, 12. The chart's title follows the chosen
				// column.
				Assert.Equal(new[] { 12000.0, 11000, 10000, 12000 }, show(0));
				Assert.Equal(new[] { 1000.0, 900, 1000 }, show(1));
				Assert.Equal(new[] { 12.0, 11, 12 }, show(2));
				Assert.Equal("SNマージン遷移：", chart.Title);
			}
		}
	}
}
