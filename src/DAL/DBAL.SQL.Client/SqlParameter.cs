namespace DBAL.SQL.Client
{
	public class SqlParameter
	{
		public SqlParameter(string parameterName, object value)
		{
			ParameterName = parameterName;
			Value = value;
		}

		public string ParameterName { get; }
		public object Value { get; }
	}
}
