using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DAL.Diverses.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class CheckDatabaseTests
	{
		private const string Geloescht = "'11111111-0000-0000-0000-000000000001'";
		private const string Aktiv = "'11111111-0000-0000-0000-000000000002'";

		private static readonly string[] AdressenSpalten =
		{
			"AKTIVITAETEN.Kontakt", "ANGEBOTE.KundenID", "ARCHIVANGEBOTE.KundenID", "AUFTRÄGE.KundenID", "ARCHIVAUFTRÄGE.KundenID",
			"BESTELLUNGEN.KundenID", "BESTELLVORSCHLAG.LieferantID", "MATERIAL.KundenID", "PROVISIONEN.VertreterID", "KUNDENZUSATZDATEN.KontaktID",
			"LIEFERANTENZUSATZDATEN.KontaktID", "MITARBEITERZUSATZDATEN.KontaktID", "KUNDENINFO.KundenID", "RECHNUNGSANSCHRIFTEN.KundenID",
			"RECHNUNGSANSCHRIFTEN.AnschriftID", "ANSPRECHPARTNER.KontaktID", "ANSPRECHPARTNER.AnsprechpartnerID", "EINKAUFSPREISE.Lieferant",
			"EINKAUFSKONDITIONEN.LieferantID", "VERKAUFSKONDITIONEN.KundeID", "VERTRETERPROVISIONEN.VertreterID", "VERTRETERPROVISIONEN.KundeID",
		};

		private static readonly string[] ArtikelTabellen =
		{
			"ARTIKELBATCHNUMMER", "EINKAUFSPREISE", "ARTIKELFREMDSPRACHE", "PREISLISTEN", "ARTIKELSTAFFELPREIS", "ARTIKELZUSATZDATEN",
			"BESTELLVORSCHLAG", "LAGERMENGEN", "EINKAUFSKONDITIONEN", "VERKAUFSKONDITIONEN", "STÜCKLÄNGEN",
		};

		private static readonly (string Positionen, string Kopf, string Spalte)[] PositionenMitKopf =
		{
			("ANGEBOTSPOSITIONEN", "ANGEBOTE", "Auftrag"), ("ARCHIVANGEBOTSPOSITIONEN", "ARCHIVANGEBOTE", "Auftrag"), ("AUFTRAGSPOSITIONEN", "AUFTRÄGE", "Auftrag"),
			("ARCHIVAUFTRAGSPOSITIONEN", "ARCHIVAUFTRÄGE", "Auftrag"), ("BESTELLPOSITIONEN", "BESTELLUNGEN", "Auftrag"), ("MATERIALPOSITIONEN", "MATERIAL", "Auftrag"),
			("BELEGE_AB_POSITIONEN", "BELEGE_AB", "BelegID"), ("BELEGE_AN_POSITIONEN", "BELEGE_AN", "BelegID"), ("BELEGE_BE_POSITIONEN", "BELEGE_BE", "BelegID"),
			("BELEGE_LI_POSITIONEN", "BELEGE_LI", "BelegID"), ("BELEGE_RE_POSITIONEN", "BELEGE_RE", "BelegID"),
		};

		private static string Kopf(string positionen) => $"'22222222-0000-0000-0000-{Array.FindIndex(PositionenMitKopf, p => p.Positionen == positionen):D12}'";

		private static string Leer(string id) =>
			"INSERT INTO $ADRESSEN$ (ID, Matchcode, Titel, Anrede, Zuname, Vorname, Strasse, Land, PLZ, Ort, Name2, Name3, Gelöscht) VALUES (" + id + ", '', '', '', '', '', '', '', '', '', '', '', 0)";

		[Fact]
		public void PruefungLoeschtDatenGeloeschterAdressenUndArtikelUndLegtKonstantenEinmalAn()
		{
			using (var firma = new Firma())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			using (var meldungen = new Meldungen())
			{
				firma.Sql("INSERT INTO $ADRESSEN$ (ID, Matchcode, Gelöscht) VALUES (" + Geloescht + ", 'WEG', 1) INSERT INTO $ADRESSEN$ (ID, Matchcode, Gelöscht) VALUES (" + Aktiv + ", 'DA', 0)");
				firma.Sql(Leer("'11111111-0000-0000-0000-000000000003'") + " " + Leer("'00000000-0000-0000-0000-000000000000'"));
				firma.Sql("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, Gelöscht) VALUES (" + Geloescht + ", 'A1', 1) INSERT INTO $ARTIKEL$ (ID, Artikelnummer, Gelöscht) VALUES (" + Aktiv + ", 'A2', 0)");
				foreach (string spalte in AdressenSpalten.Concat(ArtikelTabellen.Select(t => t + ".ArtikelID")))
				{
					string[] teil = spalte.Split('.');
					firma.Sql($"INSERT INTO ${teil[0]}$ (ID, {teil[1]}) VALUES (NEWID(), {Geloescht}) INSERT INTO ${teil[0]}$ (ID, {teil[1]}) VALUES (NEWID(), {Aktiv})");
				}
				// je Tabelle eine Position mit ihrem eigenen Kopf (jeder Kopf hat eine andere ID) und eine ohne: nur diese geht
				foreach (var (positionen, kopf, spalte) in PositionenMitKopf)
					firma.Sql($"INSERT INTO ${kopf}$ (ID) VALUES ({Kopf(positionen)}) INSERT INTO ${positionen}$ (ID, {spalte}) VALUES (NEWID(), {Kopf(positionen)}) INSERT INTO ${positionen}$ (ID, {spalte}) VALUES (NEWID(), NEWID())");
				firma.Sql("UPDATE $AUFTRAGSPOSITIONEN$ SET Bestellmenge = 5, Liefermenge = 2");

				Fenster.Klicken(fenster, 0, "ButtonCheckDatabase");
				long konstanten = firma.Anzahl("$KONSTANTEN$");
				Fenster.Klicken(fenster, 0, "ButtonCheckDatabase");

				foreach (string spalte in AdressenSpalten.Concat(ArtikelTabellen.Select(t => t + ".ArtikelID")))
				{
					string[] teil = spalte.Split('.');
					Assert.True(firma.Anzahl($"${teil[0]}$ WHERE {teil[1]} = {Geloescht}") == 0, spalte);
					Assert.True(firma.Anzahl($"${teil[0]}$ WHERE {teil[1]} = {Aktiv}") == 1, spalte);
				}
				Assert.Equal(0, firma.Anzahl("$ADRESSEN$ WHERE ID = '11111111-0000-0000-0000-000000000003'"));
				Assert.Equal(3, firma.Anzahl("$ADRESSEN$"));
				foreach (var (positionen, _, spalte) in PositionenMitKopf)
					Assert.Equal(new[] { Kopf(positionen).Trim('\'') }, firma.Liste($"SELECT {spalte} FROM ${positionen}$"));
				Assert.Equal(1, firma.Anzahl("$AUFTRAGSPOSITIONEN$ WHERE Liefermenge = 2"));

				Assert.Equal(20, konstanten);
				Assert.Equal(20, firma.Anzahl("$KONSTANTEN$"));
				Assert.Equal(7, firma.Anzahl("$KONSTANTEN$ WHERE Kennung = 'ETIKETTNR'"));
				Assert.Equal(8, firma.Anzahl("$KONSTANTEN$ WHERE Kennung = 'PROGSCHALTER' AND Wert = '01.01.2000'"));
				Assert.Equal("N", firma.Wert("SELECT Wert FROM $KONSTANTEN$ WHERE ID = '00000000-0000-0000-0000-000000000502'"));
				Assert.Equal(new[] { "GALLELIN Datenpfad Lautet: C:\\GalleLin Daten", "Datenbank erfolgreich überprüft!" }, meldungen.Texte.Take(2));
				Assert.Equal(4, meldungen.Texte.Count);
				Assert.True(fenster.Controls.Find("ButtonCheckDatabase", true).Single().Enabled);
			}
		}

		[Fact]
		public void PruefungSetztBeiSelsatroLiefermengeAufBestellmenge()
		{
			using (var firma = new Firma())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			using (new Meldungen())
			{
				firma.Sql("INSERT INTO $KONSTANTEN$ (ID, Kennung, Wert, Nummer) VALUES (NEWID(), 'PRJSCHALTER', 'GalleLin SELSATRO', 1)");
				foreach (var (kopf, positionen) in new[] { ("ANGEBOTE", "ANGEBOTSPOSITIONEN"), ("AUFTRÄGE", "AUFTRAGSPOSITIONEN"), ("BESTELLUNGEN", "BESTELLPOSITIONEN") })
					firma.Sql($"INSERT INTO ${kopf}$ (ID, KundenID) VALUES ({Aktiv}, {Aktiv}) INSERT INTO ${positionen}$ (ID, Auftrag, Bestellmenge, Liefermenge) VALUES (NEWID(), {Aktiv}, 5, 0)");

				Fenster.Klicken(fenster, 0, "ButtonCheckDatabase");

				Assert.Equal(5.0, firma.Wert("SELECT Liefermenge FROM $ANGEBOTSPOSITIONEN$"));
				Assert.Equal(5.0, firma.Wert("SELECT Liefermenge FROM $AUFTRAGSPOSITIONEN$"));
				Assert.Equal(5.0, firma.Wert("SELECT Liefermenge FROM $BESTELLPOSITIONEN$"));
			}
		}

		[Fact]
		public void DatenbankaenderungenBenennenAlteSpaltenUndTabellenUmUndLassenDasNeueSchema()
		{
			using (var firma = new Firma())
			{
				var pruefung = new CheckDatabaseControl(firma.Daten);
				foreach (string spalte in new[] { "ADRESSEN.Art", "ADRESSEN.Gruppe", "EINKAUFSPREISE.Einkaufspreisteile", "EINKAUFSPREISE.Einstandspreisteile", "ARTIKEL.Garantierpreis", "ARTIKELZUSATZDATEN.Kalkulatinszeit" })
					firma.Sql("ALTER TABLE $" + spalte.Replace(".", "$ ADD ") + " float");
				firma.Sql("EXEC SP_RENAME '$ARTIKELBATCHNUMMER$', '$ARTIKELBATCHNUMMERNEU$' CREATE TABLE $ADRESSEN$_WerbeCodes (ID uniqueidentifier)");
				firma.Sql("ALTER TABLE $KONSTANTEN$ ADD Garantierpreis float"); // der alte Name in einer anderen Tabelle benennt nichts um

				pruefung.DATENBANKAENDERUNGENprüfen();
				var katalog = firma.Katalog();
				pruefung.DATENBANKAENDERUNGENprüfen();

				Assert.Subset(new HashSet<string>(katalog), new HashSet<string> { "T1_ADRESSEN.Adressart", "T1_ADRESSEN.Adressgruppe", "T1_EINKAUFSPREISE.Lieferant_Einkaufspreis",
					"T1_EINKAUFSPREISE.Lieferant_Einstandspreis", "T1_ARTIKEL.Garantiepreis", "T1_ARTIKELZUSATZDATEN.Kalkulationszeit", "T1_ARTIKELBATCHNUMMER.ArtikelID" });
				Assert.DoesNotContain(katalog, s => s.Contains("NEU") || s.Contains("WerbeCodes") || s.EndsWith(".Art") || s.EndsWith("teile"));
				Assert.Equal(katalog, firma.Katalog());
			}
		}

		[Fact]
		public void ArtikeltabellenWerdenAngelegtWoSieFehlen()
		{
			using (var firma = new Firma())
			{
				var pruefung = new CheckDatabaseControl(firma.Daten);
				firma.Sql("DROP TABLE $ARTIKELFREMDSPRACHE$ DROP TABLE $ARTIKELSTAFFELPREIS$ INSERT INTO $ARTIKELBATCHNUMMER$ (ID) VALUES (NEWID())");

				pruefung.ArtikelTabellenPruefen();
				pruefung.AktivitätenBemerkungColumnVergroessern();

				var katalog = firma.Katalog();
				Assert.Contains("T1_ARTIKELFREMDSPRACHE.Sprache", katalog);
				Assert.Contains("T1_ARTIKELSTAFFELPREIS.Preis10", katalog);
				Assert.DoesNotContain("T1_ARTIKELBATCHNUMMER.Batchnummer", katalog);
				Assert.Equal(1, firma.Anzahl("$ARTIKELBATCHNUMMER$"));
			}
		}

		[Fact]
		public void SkriptLoeschtLeereAdressen()
		{
			using (var firma = new Firma())
			using (var meldungen = new Meldungen())
			{
				firma.Sql(Leer(Geloescht) + " " + Leer("'00000000-0000-0000-0000-000000000000'"));
				firma.Sql("INSERT INTO $ADRESSEN$ (ID, Zuname) VALUES (" + Aktiv + ", 'Meier')");

				new CheckDatabaseControl(firma.Daten).SqlScriptsAusfuehren();

				Assert.Equal(new[] { "00000000-0000-0000-0000-000000000000", Aktiv.Trim('\'') }, firma.Liste("SELECT ID FROM $ADRESSEN$ ORDER BY ID"));
				Assert.Equal(new[] { "CommanText", "Leere Adressen erfolgreich gelöscht!" }, meldungen.Texte);
			}
		}
	}
}
