using System.Text.RegularExpressions;

namespace DAL.Common
{
	/// <summary>
	/// Die Tabellen einer Firma: $NAME$ im SQL wird zu Tabellenpräfix + NAME.
	/// </summary>
	public class Tabellennamen
	{
		private readonly string tabellenpraefix;

		public Tabellennamen(string tabellenpraefix)
		{
			this.tabellenpraefix = tabellenpraefix;
		}

		public string ReplaceTablenames(string sql) => Regex.Replace(sql, @"\$(\w+)\$", m => tabellenpraefix + m.Groups[1].Value);
	}
}
