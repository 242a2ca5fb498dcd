using System;
using System.Data;
using DAL.Common;
using DAL.Firmendaten;

namespace DAL.Auftrag
{
	public enum Kopfzeilenart { Angebot, Auftrag, Bestellung }

	public enum Berechnungsgrundlage { vonAngebotspositionen }

	public class KopfzeileItemView
	{
		internal KopfzeileItemView(DataRow row)
		{
			ID = (Guid)row["ID"];
			Verwaltungsnummer = FirmenDaten.Wert<int>(row["Verwaltungsnummer"]);
			Rechnungsnummer = FirmenDaten.Wert<int>(row["Rechnungsnummer"]);
			Rechnungsdatum = FirmenDaten.Wert<DateTime>(row["Rechnungsdatum"]);
			Waehrungskurs = FirmenDaten.Wert<double>(row["Waehrungskurs"]);
		}

		public Guid ID { get; }
		public int Verwaltungsnummer { get; }
		public int Rechnungsnummer { get; }
		public DateTime Rechnungsdatum { get; }
		public double Waehrungskurs { get; }
	}

	public class KopfzeileItemViewList : DALItemViewList
	{
	}
}
