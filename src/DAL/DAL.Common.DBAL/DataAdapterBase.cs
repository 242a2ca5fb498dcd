using System.Data;
using DBAL.SQL.Client;

namespace DAL.Common.DBAL
{
	/// <summary>
	/// Lese-, Änderungs- und Einfügebefehl auf einer Verbindung.
	/// </summary>
	public class DataAdapterBase
	{
		public DataAdapterBase(SqlConnection connection)
		{
			SelectCommand = new SqlCommand { Connection = connection };
			UpdateCommand = new SqlCommand { Connection = connection };
			InsertCommand = new SqlCommand { Connection = connection };
		}

		public SqlCommand SelectCommand { get; }
		public SqlCommand UpdateCommand { get; }
		public SqlCommand InsertCommand { get; }

		public DataTable Fill(DataTable table)
		{
			using (IDataReader reader = SelectCommand.ExecuteReader())
				table.Load(reader);
			return table;
		}
	}
}
