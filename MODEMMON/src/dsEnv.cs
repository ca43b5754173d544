using System;
using System.Data;

namespace MODEMMON
{
	/// <summary>
	/// 設定情報(modemenv.xml)のデータセット
	/// </summary>
	public class dsEnv : DataSet
	{
		// 数値(フラグ含む)の設定項目
		private static readonly string[] ENV_INT = {
			"Interval", "TimeOut", "Align", "Sleep", "Min", "Msg", "Tray", "Log", "LogNum", "LogUniq",
			"Code", "debug", "retry", "sleep2", "pc", "pcauto", "pcmax",
			"reps_b", "repe_b", "reps_y", "reps_m", "reps_d", "repe_y", "repe_m", "repe_d",
			"snd_b", "sndcon_b", "pxlocal_b", "opacity", "transparency", "style", "width", "open_b",
			"balloon", "color", "color_a", "color_r", "color_g", "color_b", "white_b" };
		// 文字列の設定項目
		private static readonly string[] ENV_STR = {
			"URL", "User", "ModemName", "category", "Instance", "Counter",
			"sndPath", "sndconPath", "pxuri" };

		public dsEnv()
		{
			DataSetName = "dsEnv";

			DataTable t = Tables.Add("xEnv");
			foreach (string s in ENV_STR)
				t.Columns.Add(s, typeof(string));
			foreach (string s in ENV_INT)
				t.Columns.Add(s, typeof(int));
			t.Columns.Add("passwd2", typeof(byte[]));

			t = Tables.Add("xTime");
			t.Columns.Add("Rhour", typeof(int));
			t.Columns.Add("Ohour", typeof(int));

			t = Tables.Add("xPoint");
			t.Columns.Add("X", typeof(int));
			t.Columns.Add("Y", typeof(int));
		}

		public DataTable xEnv { get { return Tables["xEnv"]; } }
		public DataTable xTime { get { return Tables["xTime"]; } }
		public DataTable xPoint { get { return Tables["xPoint"]; } }
	}
}
