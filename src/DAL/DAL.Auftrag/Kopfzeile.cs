using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DAL.Artikel;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Kontakte;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Auftrag
{
	/// <summary>
	/// Ein Vorgang (Angebot, Auftrag, Bestellung): Kopfzeile und Positionen.
	/// </summary>
	public class Kopfzeile
	{
		private readonly FirmenStammdaten firmenStammdaten;
		private readonly string kopfzeilen;
		private readonly string positionen;
		private KopfzeileItem kopfzeile;

		protected Kopfzeile(FirmenStammdaten firmenStammdaten, string kopfzeilen, string positionen)
		{
			this.firmenStammdaten = firmenStammdaten;
			this.kopfzeilen = kopfzeilen;
			this.positionen = positionen;
		}

		public List<PositionszeileItem> PositionszeileList { get; } = new List<PositionszeileItem>();

		public KonstantenItemView Auftragsart => kopfzeile.Auftragsart;

		public static explicit operator KopfzeileItem(Kopfzeile kopfzeile) => kopfzeile.kopfzeile;

		public void Refresh(KopfzeileItemView view, Konstanten konstanten)
		{
			var id = new SqlParameter("@ID", view.ID);
			DataTable kopf = firmenStammdaten.Tabelle("SELECT * FROM $" + kopfzeilen + "$ WHERE ID = @ID", id);
			kopfzeile = kopf.Rows.Count == 0 ? null : new KopfzeileItem(kopf.Rows[0], konstanten);
			PositionszeileList.Clear();
			foreach (DataRow row in firmenStammdaten.Tabelle("SELECT p.*, a.Artikelnummer FROM $" + positionen + "$ p LEFT JOIN $ARTIKEL$ a ON a.ID = p.ArtikelID WHERE p.Auftrag = @ID", id).Rows)
				PositionszeileList.Add(new PositionszeileItem
				{
					Artikel = new ArtikelItemView { ID = FirmenDaten.Wert<Guid>(row["ArtikelID"]), ArtikelnummerDB = FirmenDaten.Wert<string>(row["Artikelnummer"]) },
					Datum = FirmenDaten.Wert<DateTime>(row["Datum"]),
					Lieferant = new KontakteItemView { ID = FirmenDaten.Wert<Guid>(row["Lieferant"]) },
					Bestellmenge = FirmenDaten.Wert<double>(row["Bestellmenge"]),
					Liefermenge = FirmenDaten.Wert<double>(row["Liefermenge"]),
					Verrechnungsmenge = FirmenDaten.Wert<double>(row["Verrechnungsmenge"]),
					VerrechnungsmengeEinheit = konstanten[FirmenDaten.Wert<Guid>(row["VerrechnungsmengeEinheit"])],
					Einzelpreis = FirmenDaten.Wert<double>(row["Einzelpreis"]),
					Konditionenrabatt = FirmenDaten.Wert<double>(row["Konditionenrabatt"]),
					Sonderrabatt = FirmenDaten.Wert<double>(row["Sonderrabatt"]),
				});
		}

		/// <summary>Summe der Positionen: Bestellmenge mal Einzelpreis, abzüglich Konditionen- und Sonderrabatt in Prozent.</summary>
		public double NettoAuftragswert(Berechnungsgrundlage berechnungsgrundlage) =>
			PositionszeileList.Sum(p => p.Bestellmenge * p.Einzelpreis * (1 - p.Konditionenrabatt / 100) * (1 - p.Sonderrabatt / 100));

		public void Update()
		{
			firmenStammdaten.Ausfuehren("UPDATE $" + kopfzeilen + "$ SET Auftragswert = @Auftragswert WHERE ID = @ID",
				new SqlParameter("@Auftragswert", kopfzeile.Auftragswert), new SqlParameter("@ID", kopfzeile.ID));
		}
	}

	public class AuftragKopfzeile : Kopfzeile
	{
		public AuftragKopfzeile(FirmenStammdaten firmenStammdaten, bool archiv)
			: base(firmenStammdaten, archiv ? "ARCHIVAUFTRÄGE" : "AUFTRÄGE", archiv ? "ARCHIVAUFTRAGSPOSITIONEN" : "AUFTRAGSPOSITIONEN")
		{
		}
	}

	public class AngebotKopfzeile : Kopfzeile
	{
		public AngebotKopfzeile(FirmenStammdaten firmenStammdaten, bool archiv)
			: base(firmenStammdaten, archiv ? "ARCHIVANGEBOTE" : "ANGEBOTE", archiv ? "ARCHIVANGEBOTSPOSITIONEN" : "ANGEBOTSPOSITIONEN")
		{
		}
	}

	public class BestellKopfzeile : Kopfzeile
	{
		public BestellKopfzeile(FirmenStammdaten firmenStammdaten) : base(firmenStammdaten, "BESTELLUNGEN", "BESTELLPOSITIONEN")
		{
		}
	}
}
