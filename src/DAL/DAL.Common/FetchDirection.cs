namespace DAL.Common
{
	/// <summary>
	/// equal: genau dieser Schlüssel; Next: dieser oder, wo es ihn nicht gibt, der nächsthöhere.
	/// </summary>
	public enum FetchDirection { equal, Next }
}
