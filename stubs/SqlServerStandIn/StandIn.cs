// SQL Server stand-in: Microsoft SQL Server, on which GalleLin runs, can't be had here. This ADO.NET provider
// stands in for it: its connection opens a SQLite file through Mono.Data.Sqlite, its command runs the T-SQL
// that GalleLin sends (batches, BEGIN ... END, IF, SP_RENAME, ALTER COLUMN, CREATE TABLE ... ON [PRIMARY],
// NEWID(), object_id, OBJECTPROPERTY, sysobjects, syscolumns) on SQLite. A real installation names
// System.Data.SqlClient in App.config instead.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	public sealed class StandInFactory : DbProviderFactory
	{
		public static readonly StandInFactory Instance = new StandInFactory();

		public override DbConnection CreateConnection() => new StandInConnection();
	}

	public sealed class StandInConnection : DbConnection
	{
		internal readonly SqliteConnection Sqlite = new SqliteConnection();

		static StandInConnection() => SqliteFunction.RegisterFunction(typeof(NewId));

		public override string ConnectionString { get; set; }
		public override string Database => "main";
		public override string DataSource => Sqlite.DataSource;
		public override string ServerVersion => Sqlite.ServerVersion;
		public override ConnectionState State => Sqlite.State;
		public override void ChangeDatabase(string databaseName) => Sqlite.ChangeDatabase(databaseName);
		public override void Close() => Sqlite.Close();
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Sqlite.BeginTransaction(isolationLevel);
		protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };

		public override void Open()
		{
			Sqlite.ConnectionString = ConnectionString + ";BinaryGUID=False";
			Sqlite.Open();
			// SQL Server's catalogue views over SQLite's: a table's id is its rowid in sqlite_master
			new SqliteCommand("CREATE TEMP VIEW sysobjects AS SELECT rowid AS id, name FROM main.sqlite_master WHERE type = 'table';"
				+ "CREATE TEMP VIEW syscolumns AS SELECT o.id, c.name FROM sysobjects o, pragma_table_info(o.name) c", Sqlite).ExecuteNonQuery();
		}
	}

	[SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
	public sealed class NewId : SqliteFunction
	{
		public override object Invoke(object[] args) => Guid.NewGuid().ToString();
	}

	public sealed class StandInCommand : DbCommand
	{
		private static readonly Regex Token = new Regex(@"\s+|/\*.*?\*/|--[^\n]*|(N?'(?:[^']|'')*'|\[[^\]]*\]|\d+(?:\.\d+)?|[@\w$#]+|<>|!=|<=|>=|\S)", RegexOptions.Singleline);
		private static readonly string[] Anfang = { "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "IF", "BEGIN", "END" };
		private readonly SqliteCommand parameterHalter = new SqliteCommand();
		private List<string> t;
		private int i, geaendert;
		private SqliteDataReader leser;

		public override string CommandText { get; set; }
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		protected override DbConnection DbConnection { get; set; }
		protected override DbParameterCollection DbParameterCollection => parameterHalter.Parameters;
		protected override DbTransaction DbTransaction { get; set; }
		public override void Cancel() { }
		public override void Prepare() { }
		protected override DbParameter CreateDbParameter() => new SqliteParameter();

		public override int ExecuteNonQuery()
		{
			Ausfuehren()?.Dispose();
			return geaendert;
		}

		public override object ExecuteScalar()
		{
			using (DbDataReader r = Ausfuehren())
				return r != null && r.Read() ? r.GetValue(0) : null;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ausfuehren();

		// runs the batch; the reader of its last SELECT is handed back
		private SqliteDataReader Ausfuehren()
		{
			t = Zerlegen(CommandText);
			i = geaendert = 0;
			leser = null;
			while (i < t.Count)
				Anweisung(true);
			return leser;
		}

		// tokens with T-SQL's own spellings turned into SQLite's
		private static List<string> Zerlegen(string sql)
		{
			var tokens = new List<string>();
			foreach (Match m in Token.Matches(sql))
			{
				string s = m.Groups[1].Value;
				if (s == "") continue;
				if (s.StartsWith("N'")) s = s.Substring(1);
				s = Regex.Replace(s, @"^'\{([0-9a-fA-F-]{36})\}'$", g => "'" + g.Groups[1].Value.ToLowerInvariant() + "'");
				// a date 'yyyy-dd-mm hh:mm:ss.mmm' as SQL Server reads it under DATEFORMAT dmy, in the form DateTime parameters are stored in
				s = Regex.Replace(s, @"^'(\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3})'$", g => "'" + DateTime.ParseExact(g.Groups[1].Value, "yyyy-dd-MM HH:mm:ss.fff", CultureInfo.InvariantCulture)
					.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "'");
				if (s.StartsWith("[")) s = Regex.IsMatch(s, @"^\[\w+\]$") ? s.Trim('[', ']') : "\"" + s.Trim('[', ']') + "\"";
				tokens.Add(s);
			}
			for (int k = tokens.Count - 1; k >= 0; k--)
			{
				string w = tokens[k].ToUpperInvariant();
				string naechstes = k + 1 < tokens.Count ? tokens[k + 1].ToUpperInvariant() : "";
				if (w == "CLUSTERED" || w == "NONCLUSTERED")
					tokens.RemoveAt(k);
				else if (w == "COLLATE" || (w == "ON" && naechstes == "PRIMARY") || (w == "DBO" && naechstes == "."))
					tokens.RemoveRange(k, 2);
			}
			return tokens;
		}

		private bool Ist(string wort) => i < t.Count && string.Equals(t[i], wort, StringComparison.OrdinalIgnoreCase);

		// ALTER COLUMN inside ALTER TABLE starts no statement
		private bool IstAnfang() => Anfang.Contains(t[i].ToUpperInvariant()) && !(Ist("ALTER") && i + 1 < t.Count && t[i + 1].ToUpperInvariant() == "COLUMN");

		private void Anweisung(bool ausfuehren)
		{
			if (Ist("BEGIN"))
			{
				i++;
				while (i < t.Count && !Ist("END"))
					Anweisung(ausfuehren);
				i++;
			}
			else if (Ist("IF"))
			{
				List<string> bedingung = Stueck(++i, true);
				bool wahr = ausfuehren && Convert.ToInt64(Befehl(new[] { "SELECT", "CASE", "WHEN" }.Concat(bedingung).Concat(new[] { "THEN", "1", "ELSE", "0", "END" }).ToList()).ExecuteScalar()) == 1;
				Anweisung(wahr);
			}
			else
			{
				List<string> anweisung = Stueck(i, false);
				if (ausfuehren) Ausfuehren(anweisung);
			}
		}

		// the tokens from 'start' up to the next statement at bracket depth 0 (a condition also ends at SELECT)
		private List<string> Stueck(int start, bool bedingung)
		{
			int tiefe = 0;
			i = start + (bedingung ? 0 : 1);
			while (i < t.Count)
			{
				if (t[i] == "(") tiefe++;
				else if (t[i] == ")") tiefe--;
				else if (tiefe == 0 && (IstAnfang() || (bedingung && Ist("SELECT"))))
					break;
				i++;
			}
			return t.GetRange(start, i - start);
		}

		private void Ausfuehren(List<string> a)
		{
			string befehl = a[0].ToUpperInvariant();
			if ((befehl == "EXEC" || befehl == "EXECUTE") && a[1].ToUpperInvariant() == "SP_RENAME")
			{
				string[] namen = a.Where(s => s.StartsWith("'")).Select(s => s.Trim('\'').Replace("[", "").Replace("]", "")).ToArray();
				string[] alt = namen[0].Split('.');
				a = (alt.Length == 2 ? $"ALTER TABLE \"{alt[0]}\" RENAME COLUMN \"{alt[1]}\" TO \"{namen[1]}\"" : $"ALTER TABLE \"{alt[0]}\" RENAME TO \"{namen[1]}\"").Split(' ').ToList();
			}
			else if (befehl == "ALTER" && a.Count > 5 && a[3].ToUpperInvariant() == "ALTER")
				// SQLite keeps no column length: a changed column only has to exist
				a = new List<string> { "SELECT", a[5], "FROM", a[2], "WHERE", "0" };

			SqliteCommand cmd = Befehl(a);
			if (a[0].ToUpperInvariant() == "SELECT")
			{
				leser?.Dispose();
				leser = cmd.ExecuteReader();
			}
			else
				geaendert += cmd.ExecuteNonQuery();
		}

		private SqliteCommand Befehl(List<string> tokens)
		{
			string sql = string.Join(" ", tokens);
			sql = Regex.Replace(sql, @"object_id \( '\[?([^'\]]*)\]?' \)", "( SELECT id FROM sysobjects WHERE name = '$1' )", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"OBJECTPROPERTY \( (\w+) , 'IsUserTable' \)", "( $1 IN ( SELECT id FROM sysobjects ) )", RegexOptions.IgnoreCase);
			var cmd = new SqliteCommand(sql, ((StandInConnection)Connection).Sqlite) { CommandTimeout = CommandTimeout };
			foreach (SqliteParameter p in parameterHalter.Parameters)
				if (tokens.Contains(p.ParameterName, StringComparer.OrdinalIgnoreCase))
					cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
			return cmd;
		}
	}
}
