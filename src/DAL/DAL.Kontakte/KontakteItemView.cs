using System;

namespace DAL.Kontakte
{
	public class KontakteItemView
	{
		/// <summary>Steht für alle Adressen: kein Filter.</summary>
		public static readonly KontakteItemView AlleAdressen = new KontakteItemView();

		public Guid ID { get; set; }
	}
}
