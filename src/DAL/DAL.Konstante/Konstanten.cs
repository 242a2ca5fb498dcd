using System;
using System.Data;
using DAL.Firmendaten;
using DBAL.SQL.Client;

namespace DAL.Konstante
{
	public enum KonstantenKennung { AUFTRAGSFORMATE, PREISLISTE, PRJSCHALTER }

	public enum ProjektschalterID { GalleLinVersion = 1 }

	/// <summary>
	/// Die Konstanten der Firma (Tabelle KONSTANTEN).
	/// </summary>
	public class Konstanten
	{
		private readonly FirmenDaten firmenDaten;

		internal Konstanten(FirmenDaten firmenDaten)
		{
			this.firmenDaten = firmenDaten;
		}

		/// <summary>Die Konstanten einer Kennung, nach Nummer.</summary>
		public KonstantenItemViewList this[KonstantenKennung kennung] => Liste("Kennung = @Wert ORDER BY Nummer", kennung.ToString());

		/// <summary>Die Konstante mit dieser ID, sonst null.</summary>
		public KonstantenItemView this[Guid id]
		{
			get
			{
				KonstantenItemViewList liste = Liste("ID = @Wert", id);
				return liste.Count == 0 ? null : liste[0];
			}
		}

		public KonstantenItemViewList Preisliste => this[KonstantenKennung.PREISLISTE];

		private KonstantenItemViewList Liste(string bedingung, object wert)
		{
			var liste = new KonstantenItemViewList();
			foreach (DataRow row in firmenDaten.Tabelle("SELECT * FROM $KONSTANTEN$ WHERE " + bedingung, new SqlParameter("@Wert", wert)).Rows)
				liste.Add(new KonstantenItemView(row));
			return liste;
		}
	}
}
