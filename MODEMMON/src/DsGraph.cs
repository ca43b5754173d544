using System;
using System.Data;

namespace MODEMMON
{
	/// <summary>
	/// グラフ表示(frmLinkRep2)のデータセット
	/// THIST：履歴(frmLinkRep2.DA_SELECT の列)、TCNT：切断回数の集計
	/// </summary>
	public class DsGraph : DataSet
	{
		public DsGraph()
		{
			DataSetName = "DsGraph";

			DataTable t = Tables.Add("THIST");
			t.Columns.Add("DDATE", typeof(DateTime));
			t.Columns.Add("NCNT", typeof(int));
			t.Columns.Add("CSTAT", typeof(string));
			t.Columns.Add("NLINK", typeof(int));
			t.Columns.Add("CIP", typeof(string));
			t.Columns.Add("NUPLINK", typeof(int));
			for (int i = 1; i <= MdmXml.MAX_OPT; i++)
				t.Columns.Add("NOPT" + i.ToString(), typeof(double));

			t = Tables.Add("TCNT");
			t.Columns.Add("DDATE", typeof(DateTime));
			t.Columns.Add("NDATE", typeof(int));
			t.Columns.Add("NHOUR", typeof(int));
		}

		public DataTable THIST { get { return Tables["THIST"]; } }
		public DataTable TCNT { get { return Tables["TCNT"]; } }
	}
}
