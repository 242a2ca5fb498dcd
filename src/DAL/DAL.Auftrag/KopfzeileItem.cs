using System;
using System.Data;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Auftrag
{
	public class KopfzeileItem
	{
		internal KopfzeileItem(DataRow row, Konstanten konstanten)
		{
			ID = (Guid)row["ID"];
			Rechnungsnummer = FirmenDaten.Wert<int>(row["Rechnungsnummer"]);
			Rechnungsdatum = FirmenDaten.Wert<DateTime>(row["Rechnungsdatum"]);
			ValutadatumJN = FirmenDaten.Wert<bool>(row["ValutadatumJN"]);
			Valutadatum = FirmenDaten.Wert<DateTime>(row["Valutadatum"]);
			Zahlungsbedingung = konstanten[FirmenDaten.Wert<Guid>(row["Zahlungsbedingung"])];
			Auftragsart = konstanten[FirmenDaten.Wert<Guid>(row["Auftragsart"])];
			Auftragswert = FirmenDaten.Wert<double>(row["Auftragswert"]);
		}

		internal Guid ID { get; }
		public int Rechnungsnummer { get; }
		public DateTime Rechnungsdatum { get; }
		public bool ValutadatumJN { get; }
		public DateTime Valutadatum { get; }
		public KonstantenItemView Zahlungsbedingung { get; }
		public KonstantenItemView Auftragsart { get; }
		public double Auftragswert { get; set; }
	}

	public class PositionszeileItem
	{
		public DAL.Artikel.ArtikelItemView Artikel { get; set; }
		public DateTime Datum { get; set; }
		public DAL.Kontakte.KontakteItemView Lieferant { get; set; }
		public double Bestellmenge { get; set; }
		public double Liefermenge { get; set; }
		public double Verrechnungsmenge { get; set; }
		public KonstantenItemView VerrechnungsmengeEinheit { get; set; }
		public double Einzelpreis { get; set; }
		public double Konditionenrabatt { get; set; }
		public double Sonderrabatt { get; set; }
	}
}
