using DBAL.SQL.Client;

namespace DAL.Common.DBAL
{
	public class Database
	{
		public Database(SqlConnection serverConnection)
		{
			ServerConnection = serverConnection;
		}

		public SqlConnection ServerConnection { get; }
	}
}
