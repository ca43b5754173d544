/*
 * Runs each test from the program's build folder against a local HTTP listener from ModemStub,
 * which serves modem pages written into a temp folder, and offers reflection helpers for the
 * forms' private fields and handlers. Each test calls Conf first: it deletes the work files,
 * rewrites the pages to a connected state, starts the listener once for the whole run and saves
 * settings that point at it. All tests share these statics and files, so the assembly attribute
 * turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MODEMMON;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MODEMMN.Tests
{
	// テスト共通：プログラムのフォルダで、モデムの代替サーバーを相手に動かす
	static class Env
	{
		public static readonly string Dir = Path.GetDirectoryName(typeof(MdmReg).Assembly.Location);
		public static readonly string Pages = Path.Combine(Path.GetTempPath(), "modemmn-pages");
		/// <summary>
		/// Port 0 makes the system pick a free loopback port, and the probe stops at once so that
		/// the server started in Conf can bind the same port.
		/// </summary>
		public static readonly int Port = freePort();
		public static readonly Encoding SJIS = Encoding.GetEncoding("Shift_JIS");
		public static readonly List<string> Boxes = new List<string>();
		private static HttpListener g_modem;
		private static Timer g_boxTimer;

		public const string STATUS = "<html>回線状態：{0}<br>下りリンク速度：{1} kbps<br>上りリンク速度：1000 kbps<br>IPアドレス：{2}<br></html>";

		private static int freePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int p = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return p;
		}

		// モデムの画面を書き換える
		public static void Page(string name, string text)
		{
			File.WriteAllText(Path.Combine(Pages, name), text, Encoding.UTF8);
		}

		public static void Status(string stat, int speed, string ip)
		{
			Page("status.htm", string.Format(STATUS, stat, speed, ip));
		}

		// 作業ファイルを消し、代替モデムを接続中にして設定を保存する
		public static MdmReg Conf(Action<MdmReg> set = null)
		{
			Environment.CurrentDirectory = Dir;
			// File.Delete ignores missing files, so this also works on the first run, and each
			// test's history and logs start empty.
			foreach (string f in new[] { "modemhst.log", "modemenv.xml", "modemLog.log", "modemhst.csv" })
				File.Delete(Path.Combine(Dir, f));
			Directory.CreateDirectory(Pages);
			Status("接続中", 12000, "203.0.113.5");
			Page("line.htm", "SNマージン：12 dB");
			Page("log.htm", "<pre>\r\n2026/12/14 09:00:00 ADSL link up 12000 kbps\r\n2026/12/14 09:00:05 PPP session established\r\n</pre>");
			// The server starts only on the first Conf. Later page rewrites go into the same
			// folder it serves.
			if (g_modem == null)
				g_modem = ModemStub.Modem.Start(Port, Pages, "admin", "secret", "shift_jis");

			MdmReg reg = new MdmReg();
			reg.bXml = true;
			reg.url = "http://127.0.0.1:" + Port + "/";
			reg.user = "admin";
			reg.passwd = "secret";
			reg.interval = 0;
			reg.timeout = 5;
			reg.retryNum = 0;
			reg.msg = true;
			if (set != null)
				set(reg);
			reg.SvConfig();
			return reg;
		}

		public static string[] Hist()
		{
			return File.ReadAllLines(Path.Combine(Dir, "modemhst.log"), SJIS);
		}

		public static void WriteHist(params string[] lines)
		{
			File.WriteAllLines(Path.Combine(Dir, "modemhst.log"), lines, SJIS);
		}

		public static object Get(object o, string name)
		{
			// Finds only instance fields declared on the object's own type. An unknown name makes
			// GetField return null, and then this call throws.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public static object Call(object o, string name, params object[] args)
		{
			return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		public static void Click(object frm, string menu)
		{
			((ToolStripItem)Get(frm, menu)).PerformClick();
		}

		// 次に開いた T の画面で act を実行する
		public static void OnOpen<T>(Action<T> act) where T : Form
		{
			// A WinForms timer ticks in any message loop on this thread, so it also runs while the
			// next dialog is shown modally. It stops at the first visible T, so act runs only
			// once.
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate {
				T f = Application.OpenForms.OfType<T>().FirstOrDefault();
				if (f != null && f.Visible) {
					t.Stop();
					act(f);
				}
			};
			t.Start();
		}

		// 表示されたメッセージボックスを閉じて、その題名を Boxes に残す
		public static void CloseBoxes()
		{
			// Each call empties Boxes, but the timer is created only once and goes on closing
			// message boxes for all later tests.
			Boxes.Clear();
			if (g_boxTimer != null)
				return;
			g_boxTimer = new Timer();
			g_boxTimer.Interval = 100;
			g_boxTimer.Tick += delegate {
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
					if (f.GetType().FullName.Contains("MessageBox")) {
						Boxes.Add(f.Text);
						f.Close();
					}
				}
			};
			g_boxTimer.Start();
		}
	}
}
