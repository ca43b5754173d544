// Stand-in for the Jet OLE DB text driver, which Mono lacks (its System.Data.OleDb throws, even
// from a finalizer). Compiled into MODEMMN so that these types take the place of Mono's. Reads
// [name#csv] from the connection's Data Source folder with no header row (F1, F2, ...), guesses
// each column's type from its values as Jet does (integers, dates, text; empty is NULL), and
// carries out the SELECT lists, WHERE (cDate(#..#), IS [NOT] NULL, AND) and ORDER BY that the
// history forms send.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	public class OleDbConnection : DbConnection
	{
		private ConnectionState p_state = ConnectionState.Closed;

		public override string ConnectionString { get; set; } = "";
		public override string Database { get { return ""; } }
		public override string DataSource
		{
			get {
				DbConnectionStringBuilder b = new DbConnectionStringBuilder();
				b.ConnectionString = ConnectionString;
				object o;
				// Backslashes become slashes, and a missing Data Source gives ".". The real
				// OleDbConnection returns the value as written, or an empty string when none is
				// set.
				return b.TryGetValue("Data Source", out o) ? o.ToString().Replace('\\', '/') : ".";
			}
		}
		/// <summary>
		/// Fixed at 4.0 in this stub. The real class reports the version the provider returns.
		/// </summary>
		public override string ServerVersion { get { return "4.0"; } }
		public override ConnectionState State { get { return p_state; } }
		/// <summary>
		/// Only the state flag changes here. The real Open starts a session with the provider in
		/// the connection string and throws when it cannot.
		/// </summary>
		public override void Open() { p_state = ConnectionState.Open; }
		public override void Close() { p_state = ConnectionState.Closed; }
		public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
		protected override DbCommand CreateDbCommand() { return new OleDbCommand() { Connection = this }; }
	}

	public class OleDbCommand : DbCommand
	{
		private static readonly Regex RX_SELECT = new Regex(
			@"^\s*SELECT\s+(?<list>.+?)\s+FROM\s+\[(?<table>[^\]]+)\](?:\s+WHERE\s+(?<where>.+?))?(?:\s+ORDER\s+BY\s+(?<order>.+?))?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex RX_DATE = new Regex(@"^\(?\s*(\w+)\s*(>=|<=|<>|=|>|<)\s*cDate\(#(.+?)#\)\s*\)?$", RegexOptions.IgnoreCase);
		private static readonly Regex RX_NULL = new Regex(@"^\(?\s*(\w+)\s+is\s+(not\s+)?NULL\s*\)?$", RegexOptions.IgnoreCase);

		public new OleDbConnection Connection { get; set; }
		public override string CommandText { get; set; } = "";
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection { get { return Connection; } set { Connection = (OleDbConnection)value; } }
		/// <summary>
		/// Reading Parameters throws here, whereas the real OleDbCommand always has a parameter
		/// collection.
		/// </summary>
		protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
		protected override DbTransaction DbTransaction { get; set; }
		public override void Cancel() { }
		public override void Prepare() { }
		/// <summary>
		/// Throws in this stub, unlike the real OleDbCommand, which runs the statement through the
		/// provider and returns the affected row count.
		/// </summary>
		public override int ExecuteNonQuery() { throw new NotSupportedException(); }
		public override object ExecuteScalar() { throw new NotSupportedException(); }
		protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			Match m = RX_SELECT.Match(CommandText);
			if (!m.Success)
				throw new InvalidOperationException("SQL構文エラー: " + CommandText);
			DataTable src = readText(Path.Combine(Connection.DataSource, m.Groups["table"].Value.Replace('#', '.')));

			IEnumerable<DataRow> rows = src.Rows.Cast<DataRow>();
			if (m.Groups["where"].Success)
				foreach (string cond in Regex.Split(m.Groups["where"].Value, @"\s+AND\s+", RegexOptions.IgnoreCase))
					rows = rows.Where(filter(src, cond.Trim()));
			if (m.Groups["order"].Success)
				foreach (string col in m.Groups["order"].Value.Split(',').Reverse())
					rows = rows.OrderBy(r => r[src.Columns[col.Trim()].Ordinal], Comparer<object>.Create(compare));

			// SELECT の列を作る（列名・定数・*）
			DataTable dst = new DataTable("Table");
			List<Func<DataRow, object>> getters = new List<Func<DataRow, object>>();
			foreach (string item in m.Groups["list"].Value.Split(',')) {
				string[] w = Regex.Split(item.Trim(), @"\s+AS\s+", RegexOptions.IgnoreCase);
				if (w[0] == "*") {
					foreach (DataColumn c in src.Columns) {
						int ord = c.Ordinal;
						dst.Columns.Add(c.ColumnName, c.DataType);
						getters.Add(r => r[ord]);
					}
					continue;
				}
				string name = (w.Length > 1) ? w[1] : w[0];
				int num;
				if (int.TryParse(w[0], out num)) {
					dst.Columns.Add(name, typeof(int));
					getters.Add(r => num);
				} else {
					DataColumn c = src.Columns[w[0]];
					if (c == null)
						throw new InvalidOperationException("列 " + w[0] + " はありません。");
					int ord = c.Ordinal;
					dst.Columns.Add(name, c.DataType);
					getters.Add(r => r[ord]);
				}
			}
			foreach (DataRow r in rows.ToList())
				dst.Rows.Add(getters.Select(f => f(r)).ToArray());
			return dst.CreateDataReader();
		}

		private static int compare(object a, object b)
		{
			// NULL は先頭
			if (a == DBNull.Value || b == DBNull.Value)
				return (a == DBNull.Value ? 0 : 1) - (b == DBNull.Value ? 0 : 1);
			return ((IComparable)a).CompareTo(b);
		}

		private static Func<DataRow, bool> filter(DataTable src, string cond)
		{
			Match m = RX_NULL.Match(cond);
			if (m.Success) {
				int ord = src.Columns[m.Groups[1].Value].Ordinal;
				bool not = m.Groups[2].Success;
				return r => (r[ord] == DBNull.Value) != not;
			}
			m = RX_DATE.Match(cond);
			if (m.Success) {
				int ord = src.Columns[m.Groups[1].Value].Ordinal;
				string op = m.Groups[2].Value;
				DateTime d = DateTime.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
				return r => {
					if (r[ord] == DBNull.Value)
						return false;
					int c = Convert.ToDateTime(r[ord]).CompareTo(d);
					switch (op) {
						case ">=": return c >= 0;
						case "<=": return c <= 0;
						case ">": return c > 0;
						case "<": return c < 0;
						case "=": return c == 0;
						default: return c != 0;
					}
				};
			}
			throw new InvalidOperationException("条件式を解釈できません: " + cond);
		}

		// テキストファイルを F1, F2, ... の列で読み込み、値から列の型を決める
		private static DataTable readText(string path)
		{
			List<string[]> lines = new List<string[]>();
			foreach (string line in File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS")))
				if (line.Length > 0)
					lines.Add(line.Split(','));
			int cols = lines.Count > 0 ? lines.Max(l => l.Length) : 1;

			DataTable t = new DataTable();
			for (int i = 0; i < cols; i++) {
				IEnumerable<string> vals = lines.Where(l => i < l.Length && l[i].Length > 0).Select(l => l[i]);
				int n;
				DateTime d;
				Type type = typeof(string);
				if (vals.Any() && vals.All(v => int.TryParse(v, out n)))
					type = typeof(int);
				else if (vals.Any() && vals.All(v => DateTime.TryParse(v, out d)))
					type = typeof(DateTime);
				t.Columns.Add("F" + (i + 1).ToString(), type);
			}
			foreach (string[] l in lines) {
				DataRow r = t.NewRow();
				for (int i = 0; i < l.Length; i++)
					if (l[i].Length > 0)
						r[i] = l[i];
				t.Rows.Add(r);
			}
			return t;
		}
	}

	public class OleDbDataAdapter : DbDataAdapter
	{
		public new OleDbCommand SelectCommand
		{
			get { return (OleDbCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}
	}
}
