using DAL.Common;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Konstante;

namespace DAL.Stammdaten
{
	public class FirmenStammdaten : FirmenDaten
	{
		public FirmenStammdaten(Database database, Tabellennamen tabellennamen) : base(database, tabellennamen)
		{
			Konstanten = new Konstanten(this);
		}

		public Konstanten Konstanten { get; }

		/// <summary>Der Wert des Projektschalters, "" wo es ihn nicht gibt.</summary>
		public string Projektschalter(ProjektschalterID id)
		{
			foreach (KonstantenItemView schalter in Konstanten[KonstantenKennung.PRJSCHALTER])
				if (schalter.Nummer == (int)id)
					return schalter.Wert ?? "";
			return "";
		}
	}
}
