using System;
using System.Reflection;

namespace DAL.Artikel
{
	public class ArtikelstaffelpreiseItem
	{
		/// <summary>Die Eigenschaften, die je eine gleichnamige Spalte von ARTIKELSTAFFELPREIS halten.</summary>
		internal static readonly PropertyInfo[] Spalten = typeof(ArtikelstaffelpreiseItem).GetProperties();

		internal Guid ID;
		internal bool Neu;

		public double Ab_Menge1 { get; set; }
		public double Preis1 { get; set; }
		public double Ab_Menge2 { get; set; }
		public double Preis2 { get; set; }
		public double Ab_Menge3 { get; set; }
		public double Preis3 { get; set; }
		public double Ab_Menge4 { get; set; }
		public double Preis4 { get; set; }
		public double Ab_Menge5 { get; set; }
		public double Preis5 { get; set; }
		public double Ab_Menge6 { get; set; }
		public double Preis6 { get; set; }
		public double Ab_Menge7 { get; set; }
		public double Preis7 { get; set; }
		public double Ab_Menge8 { get; set; }
		public double Preis8 { get; set; }
		public double Ab_Menge9 { get; set; }
		public double Preis9 { get; set; }
		public double Ab_Menge10 { get; set; }
		public double Preis10 { get; set; }
	}
}
