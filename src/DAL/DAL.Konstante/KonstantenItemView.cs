using System;
using System.Data;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Konstante
{
	public class KonstantenItemView
	{
		internal KonstantenItemView(DataRow row)
		{
			ID = (Guid)row["ID"];
			Wert = FirmenDaten.Wert<string>(row["Wert"]);
			Nummer = FirmenDaten.Wert<int>(row["Nummer"]);
		}

		public Guid ID { get; }
		public string Wert { get; }
		public int Nummer { get; }
	}

	public class KonstantenItemViewList : DALItemViewList
	{
		public new KonstantenItemView this[int index] => (KonstantenItemView)base[index];
	}
}
