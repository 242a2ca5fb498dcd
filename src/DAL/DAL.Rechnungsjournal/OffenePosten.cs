using System;
using System.Data;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Rechnungsjournal
{
	/// <summary>
	/// Der offene Posten einer Rechnung (OFFENEPOSTEN).
	/// </summary>
	public class OffenePosten
	{
		private readonly FirmenStammdaten firmenStammdaten;
		private OffenePostenItem offenerPosten;

		public OffenePosten(FirmenStammdaten firmenStammdaten)
		{
			this.firmenStammdaten = firmenStammdaten;
		}

		public bool Empty => offenerPosten == null;

		public static explicit operator OffenePostenItem(OffenePosten op) => op.offenerPosten;

		public void Refresh(int belegNummer)
		{
			DataTable dt = firmenStammdaten.Tabelle("SELECT * FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @Beleg_Nummer", new SqlParameter("@Beleg_Nummer", belegNummer));
			offenerPosten = dt.Rows.Count == 0 ? null : new OffenePostenItem { ID = (Guid)dt.Rows[0]["ID"], Fällig = FirmenDaten.Wert<DateTime>(dt.Rows[0]["Fällig"]) };
		}

		public void Update()
		{
			firmenStammdaten.Ausfuehren("UPDATE $OFFENEPOSTEN$ SET Fällig = @Faellig WHERE ID = @ID",
				new SqlParameter("@Faellig", offenerPosten.Fällig), new SqlParameter("@ID", offenerPosten.ID));
		}
	}

	public class OffenePostenItem
	{
		internal Guid ID { get; set; }
		public DateTime Fällig { get; set; }
	}

	public class OffenePostenItemView
	{
		internal OffenePostenItemView(DataRow row)
		{
			Beleg_Nummer = FirmenDaten.Wert<int>(row["Beleg_Nummer"]);
			Zahlung = FirmenDaten.Wert<double>(row["Zahlung"]);
			Bezahlt = FirmenDaten.Wert<DateTime>(row["Bezahlt"]);
		}

		public int Beleg_Nummer { get; }
		public double Zahlung { get; }
		public DateTime Bezahlt { get; }
	}

	public class OffenePostenViewList : DALItemViewList
	{
	}
}
