/*
 * Tests the modem definition lookup, reading values out of the modem's pages, and merging the
 * modem's log into modemLog.log. load() reads the definition XML sorted by ModemName and selects
 * one modem by name.
 */
using System.Data;
using System.IO;
using MODEMMON;
using Xunit;

namespace MODEMMN.Tests
{
	// モデム定義・値の取り出し・通信ログのマージ
	public class RuleTests
	{
		private static MdmXml load(string name)
		{
			DataSet ds = new DataSet();
			MdmXml mxml = new MdmXml();
			Assert.True(mxml.ldXML(ds));
			DataView dv = new DataView(ds.Tables[0]);
			dv.Sort = "ModemName";
			Assert.True(mxml.ldModemInfo(dv, name));
			return mxml;
		}

		[Fact]
		public void UnknownModemFallsBackToTheFirstWithWarning()
		{
			Env.Conf();
			// An unknown name still loads. It takes DR202C, the first definition, sets warn and
			// puts the name in ErrStr.
			MdmXml mxml = load("NOSUCH");
			Assert.True(mxml.warn);
			Assert.Contains("NOSUCH", mxml.ErrStr);
			Assert.Equal("DR202C", mxml.ModemName);
			Assert.Equal(1, mxml.optnum);
		}

		[Fact]
		public void MissingKeyFailsNamingThePageAndKey()
		{
			MdmReg reg = Env.Conf();
			// The status page lacks the IP address line, so GetStat fails and reports that page
			// and key.
			Env.Page("status.htm", "<html>回線状態：接続中<br>下りリンク速度：12000 kbps<br>上りリンク速度：1000 kbps<br></html>");
			MdmWReq req = new MdmWReq(reg, load("DR202C"));
			Assert.False(req.GetStat());
			Assert.Equal("status.htm", req.errUrl);
			Assert.Equal("IPアドレス：", req.errKey);
		}

		[Fact]
		public void LogUniqMergesRepeatedLines()
		{
			MdmReg reg = Env.Conf(r => r.loguniq = true);
			Dr202Log cLog = new Dr202Log(reg);
			// With loguniq set, the doubled keepalive line is written only once.
			Assert.True(cLog.AddLog("2026/12/14 09:00:00 PPP keepalive timeout\r\n2026/12/14 09:00:00 PPP keepalive timeout\r\n2026/12/14 09:01:00 PPP session established\r\n"));
			Assert.Equal(new[] {
				"2026/12/14 09:00:00 PPP keepalive timeout",
				"2026/12/14 09:01:00 PPP session established" },
				File.ReadAllLines(Path.Combine(Env.Dir, "modemLog.log"), Env.SJIS));
		}

		[Fact]
		public void RepeatedLastLineAtTheEndOfTheLogAddsNothing()
		{
			MdmReg reg = Env.Conf();
			string path = Path.Combine(Env.Dir, "modemLog.log");
			string[] lines = {
				"2026/12/14 09:00:05 PPP session established",
				"2026/12/14 09:30:00 PPP keepalive timeout",
				"2026/12/14 09:30:00 PPP keepalive timeout" };
			File.WriteAllLines(path, lines, Env.SJIS);
			Dr202Log cLog = new Dr202Log(reg);
			// Both fetched lines already end the file, even though its last line is doubled, so
			// nothing is appended.
			Assert.True(cLog.AddLog("2026/12/14 09:00:05 PPP session established\r\n2026/12/14 09:30:00 PPP keepalive timeout\r\n"));
			Assert.Equal(lines, File.ReadAllLines(path, Env.SJIS));
		}
	}
}
