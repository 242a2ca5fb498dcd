using System;
using System.Collections;
using DAL.Diverses.Forms;
using Xunit;

namespace GalleLin.Tests
{
	/// <summary>
	/// Die Korrekturen von CheckDatabaseControl über Aufträgen, offenen Posten, Kundeninfo und Rechnungsjournal.
	/// </summary>
	public class AuftragTests
	{
		private const string Zahlungsbedingung = "'44444444-0000-0000-0000-000000000001'";
		private const string Auftragsart = "'44444444-0000-0000-0000-000000000002'";
		private const string Kunde = "'55555555-0000-0000-0000-000000000001'";

		private static Firma MitAuftraegen()
		{
			var firma = new Firma();
			firma.Sql($"INSERT INTO $KONSTANTEN$ (ID, Kennung, Wert, Nummer) VALUES ({Zahlungsbedingung}, 'ZAHLUNGSBEDINGUNG', '10;30;20', 1)");
			firma.Sql($"INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer) VALUES ({Auftragsart}, 'AUFTRAGSFORMATE', 41)");
			firma.Sql("INSERT INTO $AUFTRÄGE$ (ID, Verwaltungsnummer, Rechnungsnummer, Rechnungsdatum, ValutadatumJN, Valutadatum, Zahlungsbedingung, Auftragsart) "
				+ $"VALUES (NEWID(), 1, 100, '2024-03-01', 1, '2024-03-10', {Zahlungsbedingung}, {Auftragsart})");
			firma.Sql("INSERT INTO $AUFTRÄGE$ (ID, Verwaltungsnummer, Rechnungsnummer, Rechnungsdatum, ValutadatumJN, Valutadatum, Zahlungsbedingung, Auftragsart) "
				+ $"VALUES (NEWID(), 2, 101, '2024-05-02', 0, '2024-03-10', {Zahlungsbedingung}, {Auftragsart})");
			firma.Sql($"INSERT INTO $AUFTRÄGE$ (ID, Verwaltungsnummer, Rechnungsnummer, Rechnungsdatum, Zahlungsbedingung, Auftragsart) VALUES (NEWID(), 3, 102, '2024-07-01', {Zahlungsbedingung}, {Auftragsart})");
			foreach (int rechnung in new[] { 100, 101 })
				firma.Sql($"INSERT INTO $OFFENEPOSTEN$ (ID, KundenID, Beleg_Nummer, Beleg_Datum, Fällig, Betrag, Zahlung, Bezahlt) VALUES (NEWID(), {Kunde}, {rechnung}, '2000-01-01', '2000-01-01', 100, {(rechnung == 100 ? 50 : 100)}, '2024-0{rechnung - 98}-02')");
			firma.Sql($"INSERT INTO $KUNDENINFO$ (ID, KundenID, Rechnungsnummer, Rechnungsdatum) VALUES (NEWID(), {Kunde}, 100, '2000-01-01')");
			firma.Sql("INSERT INTO $KUNDENKONTEN$ (ID, Beleg_Nummer, Beleg_Datum) VALUES (NEWID(), 100, '2000-01-01')");
			return firma;
		}

		private static DateTime Datum(Firma firma, string abfrage) => (DateTime)firma.Wert(abfrage);

		[Fact]
		public void AuftraegeCheckenSetztBelegdatumUndFaelligkeitNachZahlungsbedingung()
		{
			using (Firma firma = MitAuftraegen())
			{
				new CheckDatabaseControl(firma.Daten).AufträgeChecken(new ArrayList(firma.Daten.AuftragViewList(false)));

				Assert.Equal(new DateTime(2024, 3, 1), Datum(firma, "SELECT Beleg_Datum FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = 100"));
				Assert.Equal(new DateTime(2024, 4, 9), Datum(firma, "SELECT Fällig FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = 100"));
				Assert.Equal(new DateTime(2024, 5, 2), Datum(firma, "SELECT Beleg_Datum FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = 101"));
				Assert.Equal(new DateTime(2024, 6, 1), Datum(firma, "SELECT Fällig FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = 101"));
				Assert.Equal(new DateTime(2024, 3, 1), Datum(firma, "SELECT Rechnungsdatum FROM $KUNDENINFO$"));
				Assert.Equal(new DateTime(2024, 3, 1), Datum(firma, "SELECT Beleg_Datum FROM $KUNDENKONTEN$"));
			}
		}

		[Fact]
		public void RechnungsjournalUebernimmtZahlungAllerOffenenPostenAuchAusgeglichener()
		{
			using (Firma firma = MitAuftraegen())
			{
				foreach (int rechnung in new[] { 100, 101, 102 })
					firma.Sql($"INSERT INTO $RECHNUNGSJOURNAL$ (ID, Rechnungsnummer, Zahlung) VALUES (NEWID(), {rechnung}, 0)");
				firma.Sql($"INSERT INTO $OFFENEPOSTEN$ (ID, KundenID, Beleg_Nummer, Betrag, Zahlung) VALUES (NEWID(), {Kunde}, 102, 100, 0)"); // unbezahlt

				new CheckDatabaseControl(firma.Daten).KorrekturRechnungsJournal_OP();

				Assert.Equal(50.0, firma.Wert("SELECT Zahlung FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = 100"));
				Assert.Equal(new DateTime(2024, 2, 2), Datum(firma, "SELECT BezahltAm FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = 100"));
				Assert.Equal(100.0, firma.Wert("SELECT Zahlung FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = 101"));
				Assert.Equal(1, firma.Anzahl("$RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = 102 AND BezahltAm IS NULL"));
			}
		}

		[Fact]
		public void KundeninfoErhaeltDieAuftragsartDesAuftrags()
		{
			using (Firma firma = MitAuftraegen())
			{
				new CheckDatabaseControl(firma.Daten).KorrekturBelegArt_Kundeninfo(new ArrayList(firma.Daten.AuftragViewList(false)));

				Assert.Equal(new Guid(Auftragsart.Trim('\'')), firma.Wert("SELECT Auftragsart FROM $KUNDENINFO$ WHERE Rechnungsnummer = 100"));
			}
		}
	}
}
