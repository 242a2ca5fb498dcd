using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class ExcelTests : IDisposable
	{
		private const string Datei = "C:\\GALLELIN Daten\\Artikelliste.csv";
		private readonly string arbeitsordner = Environment.CurrentDirectory;
		private readonly CultureInfo kultur = CultureInfo.CurrentCulture;
		private readonly string ordner = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

		public ExcelTests()
		{
			Environment.CurrentDirectory = ordner;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE"); // wie GalleLins Anwender
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = arbeitsordner;
			Thread.CurrentThread.CurrentCulture = kultur;
			Directory.Delete(ordner, true);
		}

		private static Firma MitArtikeln()
		{
			var firma = new Firma();
			firma.Sql("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer) VALUES ('22222222-0000-0000-0000-000000000001', 'PREISLISTE', 1)");
			firma.Sql("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, Artikelcode, Verkaufspreis, Einstandspreis) VALUES ('33333333-0000-0000-0000-000000000001', '1000', 'Num123', 1, 1)");
			firma.Sql("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, Artikelcode, Verkaufspreis, Einstandspreis) VALUES ('33333333-0000-0000-0000-000000000002', '2000', 'Num123', 1, 1)");
			firma.Sql("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, Artikelcode, Verkaufspreis, Einstandspreis) VALUES ('33333333-0000-0000-0000-000000000003', '3000', 'Num777', 1, 1)");
			firma.Sql("INSERT INTO $PREISLISTEN$ (ID, ArtikelID, Preisliste, Verkaufspreis) VALUES (NEWID(), '33333333-0000-0000-0000-000000000001', '22222222-0000-0000-0000-000000000001', 15)");
			firma.Sql("INSERT INTO $ARTIKELSTAFFELPREIS$ (ID, ArtikelID, Ab_Menge1, Preis1, Ab_Menge5) VALUES (NEWID(), '33333333-0000-0000-0000-000000000001', 1, 1, 7)");
			return firma;
		}

		private static string[] Zaehler(Form fenster) =>
			new[] { "LabelSaetze", "LabelAnzArtikel", "LabelArtikelTotal", "labelStaffelPreisTotal" }.Select(n => fenster.Controls.Find(n, true).Single().Text).ToArray();

		[Fact]
		public void ExcelEinlesenSetztPreisePreislisteUndStaffelpreiseAllerArtikelDesCodes()
		{
			File.WriteAllLines(Datei, new[]
			{
				"Artikelliste ohne Semikolon",
				"1;Blech;x;x;Num123;12,34;x;x;20,5;x;18;10;17,5;50;16;;",
				"2;Rohr;x;x;x;Num999;3,5",
				"3;kurz;x",
				"4;Stab;x;x;Num777;12,3.4;x;x;20,5;x;18",
			}, Encoding.GetEncoding(437));
			using (Firma firma = MitArtikeln())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			using (var meldungen = new Meldungen())
			{
				fenster.Menu.MenuItems.Cast<MenuItem>().Single(m => m.Shortcut == Shortcut.F8).PerformClick();

				Assert.Equal(new[] { "4", "3", "2", "2" }, Zaehler(fenster));
				Assert.Equal(new[] { "1000.20,5.12,34", "2000.20,5.12,34", "3000.1.1" }, firma.Liste("SELECT Artikelnummer, Verkaufspreis, Einstandspreis FROM $ARTIKEL$ ORDER BY Artikelnummer"));
				Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001.18", "33333333-0000-0000-0000-000000000002.18" },
					firma.Liste("SELECT ArtikelID, Verkaufspreis FROM $PREISLISTEN$ WHERE Preisliste = '22222222-0000-0000-0000-000000000001' ORDER BY ArtikelID"));
				Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001.10.17,5.50.16.0.0.7", "33333333-0000-0000-0000-000000000002.10.17,5.50.16.0.0.0" },
					firma.Liste("SELECT ArtikelID, Ab_Menge1, Preis1, Ab_Menge2, Preis2, Ab_Menge3, Preis3, Ab_Menge5 FROM $ARTIKELSTAFFELPREIS$ ORDER BY ArtikelID"));
				Assert.Equal(3, firma.Anzahl("$ARTIKEL$ WHERE Einkaufspreis IS NULL AND EK_Faktor IS NULL"));
				Assert.Equal(new[] { "Verarbeitung abgeschlossen" }, meldungen.Texte);
			}
		}

		[Fact]
		public void OhneDateiWirdDerFehlerGemeldetUndNichtsGeaendert()
		{
			using (Firma firma = MitArtikeln())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			using (var meldungen = new Meldungen())
			{
				fenster.Menu.MenuItems.Cast<MenuItem>().Single().PerformClick();

				Assert.Equal(new[] { "Fehler mit Datei " + Datei }, meldungen.Texte);
				Assert.Equal(3, firma.Anzahl("$ARTIKEL$ WHERE Verkaufspreis = 1"));
				Assert.Equal(new[] { "0", "0", "0", "0" }, Zaehler(fenster));
			}
		}
	}
}
