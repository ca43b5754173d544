using System;
using System.Data;

namespace MODEMMON
{
	/// <summary>
	/// 切断レポート(frmReport)・数値レポート(frmLinkRep)のデータセット
	/// Table：履歴(SELECT の列)、Table2：日付毎の集計
	/// </summary>
	public class dsHist : DataSet
	{
		public dsHist()
		{
			DataSetName = "dsHist";

			DataTable t = Tables.Add("Table");
			t.Columns.Add("DDATE", typeof(DateTime));
			t.Columns.Add("NCNT", typeof(int));
			t.Columns.Add("CSTAT", typeof(string));
			t.Columns.Add("NLINK", typeof(int));
			t.Columns.Add("CIP", typeof(string));
			// frmLinkRep は列番号で読む(I_USP=6 が F6、オプションが F7～)ので、SELECT の * の列を番号に合わせる
			t.Columns.Add("F5", typeof(string));
			for (int i = 6; i <= Dr202Hist.MAX_COLUMN; i++)
				t.Columns.Add("F" + i.ToString(), typeof(int));

			t = Tables.Add("Table2");
			t.Columns.Add("DDATE", typeof(DateTime));
			t.Columns.Add("NMON", typeof(long));
			t.Columns.Add("CMON", typeof(string));
			t.Columns.Add("NCONN", typeof(long));
			t.Columns.Add("CCONN", typeof(string));
			t.Columns.Add("NCNT", typeof(long));
			t.Columns.Add("NPAR", typeof(double));
		}

		public DataTable Table2 { get { return Tables["Table2"]; } }
	}
}
