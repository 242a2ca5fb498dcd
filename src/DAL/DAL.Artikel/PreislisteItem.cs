using System;

namespace DAL.Artikel
{
	/// <summary>
	/// Der Preis eines Artikels in einer Preisliste; Detached: neu, noch nicht in der Datenbank.
	/// </summary>
	public class PreislisteItem
	{
		internal Guid ID { get; set; }
		internal Guid Preisliste { get; set; }
		public double Verkaufspreis { get; set; }
		public DateTime GültikkeitAb { get; set; }
		public bool Detached { get; internal set; }
	}
}
