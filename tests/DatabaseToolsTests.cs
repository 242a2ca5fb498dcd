using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class DatabaseToolsTests
	{
		private const string Leer = "'00000000-0000-0000-0000-000000000000'";
		private static readonly string[] Belege = { "BELEGE_AB", "BELEGE_AN", "BELEGE_BE", "BELEGE_LI", "BELEGE_RE" };

		private static Form Tools(Firma firma, int progschalter)
		{
			firma.Sql($"INSERT INTO $KONSTANTEN$ (ID, Kennung, Wert, Nummer) VALUES (NEWID(), 'PROGSCHALTER', '12.05.2020', {progschalter})");
			return Program.Hauptfenster(firma.Daten);
		}

		// vor, an und nach dem Löschdatum 12.05.2020, gespeichert wie ein DateTime-Parameter
		private static void Datiert(Firma firma, string tabelle, string spalte)
		{
			foreach (string datum in new[] { "2020-03-01", "2020-05-12", "2020-08-01" })
				firma.Sql($"INSERT INTO ${tabelle}$ (ID, {spalte}) VALUES (NEWID(), '{datum} 00:00:00')");
		}

		[Fact]
		public void BelegeAelterAlsDasLoeschdatumWerdenNachJaGeloescht()
		{
			using (var firma = new Firma())
			using (Form fenster = Tools(firma, 15))
			using (var meldungen = new Meldungen(DialogResult.Yes))
			{
				foreach (string tabelle in Belege)
					Datiert(firma, tabelle, "Belegdatum");

				Fenster.Klicken(fenster, 1, "ButtonBelegeLoeschen");

				foreach (string tabelle in Belege)
					Assert.Equal(new[] { "12.05.2020 00:00:00", "01.08.2020 00:00:00" }, firma.Liste($"SELECT Belegdatum FROM ${tabelle}$ ORDER BY Belegdatum"));
				Assert.Equal("12.05.2020", fenster.Controls.Find("LabelAnzeigeBelegeLoeschdatum", true).Single().Text);
				Assert.Equal(new[] { "Eingetragenes Löschdatum in PROGSCHALTER 15\n\n12.05.2020\n\ndurchführen JA/NEIN", "Programm beendet" }, meldungen.Texte);
			}
		}

		[Fact]
		public void NeinLoeschtNichts()
		{
			using (var firma = new Firma())
			using (Form fenster = Tools(firma, 15))
			using (var meldungen = new Meldungen(DialogResult.No))
			{
				foreach (string tabelle in Belege)
					Datiert(firma, tabelle, "Belegdatum");

				Fenster.Klicken(fenster, 1, "ButtonBelegeLoeschen");

				Assert.All(Belege, tabelle => Assert.Equal(3, firma.Anzahl($"${tabelle}$")));
				Assert.Single(meldungen.Texte);
			}
		}

		[Theory]
		[InlineData("ButtonAdressAktivitaetenPerTerminLoeschen", 10, "AKTIVITAETEN", "Termin", null)]
		[InlineData("ButtonEinkaufskonditionenLoeschen", 50, "EINKAUFSKONDITIONEN", "GültigBis", "LieferantID")]
		[InlineData("ButtonKundeninfoLoeschen", 110, "KUNDENINFO", "Rechnungsdatum", null)]
		[InlineData("ButtonLagerbewegungenLoeschen", 120, "LAGERBEWEGUNGEN", "Datum", null)]
		[InlineData("ButtonProvisionsabrechnungenLoeschen", 160, "PROVISIONEN", "Rechnungsdatum", "VertreterID")]
		[InlineData("ButtonVerkaufskonditionenLoeschen", 220, "VERKAUFSKONDITIONEN", "GültigBis", null)]
		[InlineData("ButtonVertreterprovisionenLoeschen", 222, "VERTRETERPROVISIONEN", "GültigBis", null)]
		public void KnopfLoeschtZeilenAelterAlsSeinLoeschdatum(string knopf, int progschalter, string tabelle, string datum, string leereID)
		{
			using (var firma = new Firma())
			using (Form fenster = Tools(firma, progschalter))
			using (var meldungen = new Meldungen(DialogResult.Yes))
			{
				Datiert(firma, tabelle, datum);
				if (leereID != null)
					firma.Sql($"INSERT INTO ${tabelle}$ (ID, {datum}, {leereID}) VALUES (NEWID(), '2022-01-01', {Leer})");

				Fenster.Klicken(fenster, 1, knopf);

				Assert.Equal(2, firma.Anzahl($"${tabelle}$"));
				Assert.Equal(0, firma.Anzahl($"${tabelle}$ WHERE {datum} < '2020-05-12'"));
				Assert.Contains("PROGSCHALTER " + progschalter + "\n\n12.05.2020", meldungen.Texte[0]);
				Assert.Equal("Programm beendet", meldungen.Texte[1]);
			}
		}

		[Fact]
		public void DatenbankfehlerWirdGemeldet()
		{
			using (var firma = new Firma())
			using (Form fenster = Tools(firma, 110))
			using (var meldungen = new Meldungen(DialogResult.Yes))
			{
				firma.Sql("DROP TABLE $KUNDENINFO$");

				Fenster.Klicken(fenster, 1, "ButtonKundeninfoLoeschen");

				Assert.Equal(new[] { "Fehler beim Kundeninfo löschen", "Programm beendet" }, meldungen.Texte.Skip(1));
			}
		}

		[Fact]
		public void OhneLoeschdatumWirdEsGemeldetUndNichtsGeloescht()
		{
			using (var firma = new Firma())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			using (var meldungen = new Meldungen())
			{
				Datiert(firma, "KUNDENINFO", "Rechnungsdatum");

				Fenster.Klicken(fenster, 1, "ButtonKundeninfoLoeschen");

				Assert.Equal(3, firma.Anzahl("$KUNDENINFO$"));
				Assert.Equal(new[] { "Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 110" }, meldungen.Texte);
			}
		}

		[Fact]
		public void TestFuerNeugierigeZeigtBeschreibungUndUhrzeit()
		{
			using (var firma = new Firma())
			using (Form fenster = Tools(firma, 10))
			using (var meldungen = new Meldungen())
			{
				Fenster.Klicken(fenster, 1, "ButtonTestFuerNeugierige");

				Assert.Equal("Beschreibung", meldungen.Texte[0]);
				Assert.StartsWith("Datum und Uhrzeit des Computers \n", meldungen.Texte[1]);
			}
		}
	}
}
