using System.Data;
using DAL.Firmendaten;

namespace DAL.Lagerbuchhaltung
{
	public class LagerbewegungItemView
	{
		internal LagerbewegungItemView(DataRow row)
		{
			Artikelnummer = FirmenDaten.Wert<string>(row["Artikelnummer"]);
			Auftragsnummer = FirmenDaten.Wert<int>(row["Auftragsnummer"]);
		}

		public string Artikelnummer { get; }
		public int Auftragsnummer { get; }
	}
}
