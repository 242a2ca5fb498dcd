using System;
using System.Data;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Artikel
{
	public class ArtikelItem
	{
		internal ArtikelItem(DataRow row, Konstanten konstanten)
		{
			ID = (Guid)row["ID"];
			ArtikelCode = FirmenDaten.Wert<string>(row["Artikelcode"]);
			Bezeichnung = FirmenDaten.Wert<string>(row["Bezeichnung"]);
			Teilenummer = FirmenDaten.Wert<string>(row["Teilenummer"]);
			Lagerplatz = FirmenDaten.Wert<string>(row["Lagerplatz"]);
			Verkaufspreis = FirmenDaten.Wert<double>(row["Verkaufspreis"]);
			Einstandspreis = FirmenDaten.Wert<double>(row["Einstandspreis"]);
			Einkaufspreis = FirmenDaten.Wert<double>(row["Einkaufspreis"]);
			EK_Faktor = FirmenDaten.Wert<double>(row["EK_Faktor"]);
			Lager = konstanten[FirmenDaten.Wert<Guid>(row["Lager"])];
			Warengruppe = konstanten[FirmenDaten.Wert<Guid>(row["Warengruppe"])];
			Wareneinkaufskonto = konstanten[FirmenDaten.Wert<Guid>(row["Wareneinkaufskonto"])];
		}

		public Guid ID { get; }
		public string ArtikelCode { get; }
		public string Bezeichnung { get; }
		public string Teilenummer { get; }
		public string Lagerplatz { get; }
		public double Verkaufspreis { get; set; }
		public double Einstandspreis { get; set; }
		public double Einkaufspreis { get; }
		public double EK_Faktor { get; }
		public KonstantenItemView Lager { get; }
		public KonstantenItemView Warengruppe { get; }
		public KonstantenItemView Wareneinkaufskonto { get; }
	}

	/// <summary>
	/// Der Artikel einer Position: Artikelnummer wie gespeichert (DB) und wie angezeigt (View).
	/// </summary>
	public class ArtikelItemView
	{
		public Guid ID { get; set; }
		public string ArtikelnummerDB { get; set; }
		public string ArtikelnummerView => ArtikelnummerDB?.Trim();
	}
}
