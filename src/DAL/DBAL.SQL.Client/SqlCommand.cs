using System;
using System.Collections.Generic;
using System.Data;

namespace DBAL.SQL.Client
{
	/// <summary>
	/// Ein SQL-Befehl mit Parametern; jede Ausführung legt einen Befehl auf <see cref="Connection"/> an.
	/// Ein Datum DateTime.MinValue (so liest die Datenschicht NULL) geht als NULL hinaus.
	/// </summary>
	public class SqlCommand
	{
		public string CommandText { get; set; }
		public IDbConnection Connection { get; set; }
		public int CommandTimeout { get; set; } = 30;
		public List<SqlParameter> Parameters { get; } = new List<SqlParameter>();

		public IDataReader ExecuteReader() => Befehl().ExecuteReader();

		public int ExecuteNonQuery() => Befehl().ExecuteNonQuery();

		private IDbCommand Befehl()
		{
			IDbCommand cmd = Connection.CreateCommand();
			cmd.CommandText = CommandText;
			cmd.CommandTimeout = CommandTimeout;
			foreach (SqlParameter p in Parameters)
			{
				IDbDataParameter parameter = cmd.CreateParameter();
				parameter.ParameterName = p.ParameterName;
				parameter.Value = p.Value == null || p.Value.Equals(DateTime.MinValue) ? DBNull.Value : p.Value;
				cmd.Parameters.Add(parameter);
			}
			return cmd;
		}
	}
}
