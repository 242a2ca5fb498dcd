using System;
using System.Data;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakte;
using DAL.Lagerbuchhaltung;
using DAL.Rechnungsjournal;
using DBAL.SQL.Client;

namespace DAL.Firmendaten
{
	/// <summary>
	/// Die Daten einer Firma: ihre Datenbank, ihre Tabellennamen und die Übersichtslisten.
	/// </summary>
	public class FirmenDaten
	{
		public FirmenDaten(Database database, Tabellennamen tabellennamen)
		{
			Database = database;
			Tabellennamen = tabellennamen;
		}

		public Database Database { get; }
		public Tabellennamen Tabellennamen { get; }

		public KopfzeileItemViewList AuftragViewList(bool archiv) => KopfzeileViewList(archiv ? "ARCHIVAUFTRÄGE" : "AUFTRÄGE");

		public KopfzeileItemViewList KopfzeileViewList(Kopfzeilenart art) =>
			KopfzeileViewList(art == Kopfzeilenart.Angebot ? "ANGEBOTE" : art == Kopfzeilenart.Auftrag ? "AUFTRÄGE" : "BESTELLUNGEN");

		private KopfzeileItemViewList KopfzeileViewList(string tabelle)
		{
			var liste = new KopfzeileItemViewList();
			foreach (DataRow row in Tabelle("SELECT * FROM $" + tabelle + "$ ORDER BY Verwaltungsnummer").Rows)
				liste.Add(new KopfzeileItemView(row));
			return liste;
		}

		/// <param name="mitAusgeglichenen">false: nur Posten, deren Zahlung unter dem Betrag liegt</param>
		/// <param name="kunde">KontakteItemView.AlleAdressen: alle Kunden</param>
		public OffenePostenViewList OffenePostenViewList(bool mitAusgeglichenen, KontakteItemView kunde)
		{
			string sql = "SELECT * FROM $OFFENEPOSTEN$ WHERE 1 = 1";
			if (!mitAusgeglichenen) sql += " AND Zahlung < Betrag";
			if (kunde != KontakteItemView.AlleAdressen) sql += " AND KundenID = @KundenID";
			var liste = new OffenePostenViewList();
			foreach (DataRow row in Tabelle(sql + " ORDER BY Beleg_Nummer", new SqlParameter("@KundenID", kunde.ID)).Rows)
				liste.Add(new OffenePostenItemView(row));
			return liste;
		}

		public DALItemViewList LagerbewegungViewList
		{
			get
			{
				var liste = new DALItemViewList();
				foreach (DataRow row in Tabelle("SELECT a.Artikelnummer, l.Auftragsnummer FROM $LAGERBEWEGUNGEN$ l JOIN $ARTIKEL$ a ON a.ID = l.ArtikelID").Rows)
					liste.Add(new LagerbewegungItemView(row));
				return liste;
			}
		}

		internal DataTable Tabelle(string sql, params SqlParameter[] parameter)
		{
			var da = new DataAdapterBase(Database.ServerConnection);
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(sql);
			da.SelectCommand.Parameters.AddRange(parameter);
			return da.Fill(new DataTable());
		}

		internal void Ausfuehren(string sql, params SqlParameter[] parameter)
		{
			var cmd = new SqlCommand { CommandText = Tabellennamen.ReplaceTablenames(sql), Connection = Database.ServerConnection };
			cmd.Parameters.AddRange(parameter);
			cmd.ExecuteNonQuery();
		}

		/// <summary>Der Wert einer Spalte, bei NULL der Vorgabewert des Typs.</summary>
		internal static T Wert<T>(object wert) => wert is DBNull ? default : (T)wert;
	}
}
