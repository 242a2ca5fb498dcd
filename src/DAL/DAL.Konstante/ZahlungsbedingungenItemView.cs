namespace DAL.Konstante
{
	/// <summary>
	/// Eine Zahlungsbedingung: ihr Wert hält die Tage als "Tage1;Tage2;Tage3".
	/// </summary>
	public class ZahlungsbedingungenItemView
	{
		public ZahlungsbedingungenItemView(KonstantenItemView zahlungsbedingung)
		{
			string[] tage = (zahlungsbedingung.Wert + ";;").Split(';');
			int.TryParse(tage[0], out int tage1);
			int.TryParse(tage[1], out int tage2);
			int.TryParse(tage[2], out int tage3);
			Tage1 = tage1;
			Tage2 = tage2;
			Tage3 = tage3;
		}

		public int Tage1 { get; }
		public int Tage2 { get; }
		public int Tage3 { get; }
	}
}
