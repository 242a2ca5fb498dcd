using System.Data;
using System.Data.Common;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// Die Verbindung zur Datenbank: die des in App.config genannten Providers, einmal geöffnet.
	/// </summary>
	public class SqlConnection : IDbConnection
	{
		private readonly DbConnection connection;

		public SqlConnection(string providerName, string connectionString)
		{
			connection = DbProviderFactories.GetFactory(providerName).CreateConnection();
			connection.ConnectionString = connectionString;
			connection.Open();
		}

		public int ExecuteSQLQuery(string sql) => Befehl(sql).ExecuteNonQuery();

		public object ExecuteScalar(string sql) => Befehl(sql).ExecuteScalar();

		public IDataReader ExecuteSQLReaderQuery(string sql) => Befehl(sql).ExecuteReader();

		private IDbCommand Befehl(string sql)
		{
			IDbCommand cmd = connection.CreateCommand();
			cmd.CommandText = sql;
			return cmd;
		}

		public string ConnectionString { get => connection.ConnectionString; set => connection.ConnectionString = value; }
		public int ConnectionTimeout => connection.ConnectionTimeout;
		public string Database => connection.Database;
		public ConnectionState State => connection.State;
		public IDbTransaction BeginTransaction() => connection.BeginTransaction();
		public IDbTransaction BeginTransaction(IsolationLevel il) => connection.BeginTransaction(il);
		public void ChangeDatabase(string databaseName) => connection.ChangeDatabase(databaseName);
		public void Close() => connection.Close();
		public IDbCommand CreateCommand() => connection.CreateCommand();
		public void Open() => connection.Open();
		public void Dispose() => connection.Dispose();
	}
}
