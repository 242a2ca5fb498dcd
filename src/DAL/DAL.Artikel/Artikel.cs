using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Artikel
{
	/// <summary>
	/// Ein Artikel mit seinen Preislisten und Staffelpreisen (ARTIKEL, PREISLISTEN, ARTIKELSTAFFELPREIS).
	/// </summary>
	public class Artikel
	{
		private readonly FirmenStammdaten firmenStammdaten;
		private ArtikelItem artikel;
		private ArtikelstaffelpreiseItem staffelpreise;

		public Artikel(FirmenStammdaten firmenStammdaten)
		{
			this.firmenStammdaten = firmenStammdaten;
		}

		public bool Empty => artikel == null;

		public List<PreislisteItem> Preislisten { get; } = new List<PreislisteItem>();

		/// <summary>Die geladenen Staffelpreise, sonst neue.</summary>
		public ArtikelstaffelpreiseItem Artikelstaffelpreise => staffelpreise ?? (staffelpreise = new ArtikelstaffelpreiseItem { ID = Guid.NewGuid(), Neu = true });

		public static explicit operator ArtikelItem(Artikel artikel) => artikel.artikel;

		public void Refresh(string artikelnummer, FetchDirection richtung)
		{
			DataTable artikelTabelle = firmenStammdaten.Tabelle("SELECT * FROM $ARTIKEL$ WHERE Artikelnummer " + (richtung == FetchDirection.equal ? "=" : ">=")
				+ " @Artikelnummer ORDER BY Artikelnummer", new SqlParameter("@Artikelnummer", artikelnummer));
			artikel = artikelTabelle.Rows.Count == 0 ? null : new ArtikelItem(artikelTabelle.Rows[0], firmenStammdaten.Konstanten);
			Preislisten.Clear();
			staffelpreise = null;
			if (artikel == null) return;

			var artikelID = new SqlParameter("@ArtikelID", artikel.ID);
			foreach (DataRow row in firmenStammdaten.Tabelle("SELECT * FROM $PREISLISTEN$ WHERE ArtikelID = @ArtikelID", artikelID).Rows)
				Preislisten.Add(new PreislisteItem { ID = (Guid)row["ID"], Preisliste = (Guid)row["Preisliste"], Verkaufspreis = FirmenDaten.Wert<double>(row["Verkaufspreis"]), GültikkeitAb = FirmenDaten.Wert<DateTime>(row["GültigAb"]) });
			DataTable staffel = firmenStammdaten.Tabelle("SELECT * FROM $ARTIKELSTAFFELPREIS$ WHERE ArtikelID = @ArtikelID", artikelID);
			if (staffel.Rows.Count > 0)
			{
				staffelpreise = new ArtikelstaffelpreiseItem { ID = (Guid)staffel.Rows[0]["ID"] };
				foreach (PropertyInfo preis in ArtikelstaffelpreiseItem.Spalten)
					preis.SetValue(staffelpreise, FirmenDaten.Wert<double>(staffel.Rows[0][preis.Name]));
			}
		}

		/// <summary>Der Eintrag des Artikels in dieser Preisliste; wo es keinen gibt, ein neuer (anlegen) oder null.</summary>
		public PreislisteItem Preisliste(KonstantenItemView preisliste, bool anlegen)
		{
			PreislisteItem eintrag = Preislisten.FirstOrDefault(p => p.Preisliste == preisliste.ID);
			if (eintrag == null && anlegen)
				eintrag = new PreislisteItem { ID = Guid.NewGuid(), Preisliste = preisliste.ID, Detached = true };
			return eintrag;
		}

		public void Update()
		{
			firmenStammdaten.Ausfuehren("UPDATE $ARTIKEL$ SET Verkaufspreis = @Verkaufspreis, Einstandspreis = @Einstandspreis WHERE ID = @ID",
				new SqlParameter("@Verkaufspreis", artikel.Verkaufspreis), new SqlParameter("@Einstandspreis", artikel.Einstandspreis), new SqlParameter("@ID", artikel.ID));

			foreach (PreislisteItem eintrag in Preislisten)
			{
				firmenStammdaten.Ausfuehren(eintrag.Detached
					? "INSERT INTO $PREISLISTEN$ (ID, ArtikelID, Preisliste, Verkaufspreis, GültigAb) VALUES (@ID, @ArtikelID, @Preisliste, @Verkaufspreis, @GueltigAb)"
					: "UPDATE $PREISLISTEN$ SET Verkaufspreis = @Verkaufspreis, GültigAb = @GueltigAb WHERE ID = @ID",
					new SqlParameter("@ID", eintrag.ID), new SqlParameter("@ArtikelID", artikel.ID), new SqlParameter("@Preisliste", eintrag.Preisliste),
					new SqlParameter("@Verkaufspreis", eintrag.Verkaufspreis), new SqlParameter("@GueltigAb", eintrag.GültikkeitAb));
				eintrag.Detached = false;
			}

			if (staffelpreise == null) return;
			IEnumerable<string> spalten = ArtikelstaffelpreiseItem.Spalten.Select(p => p.Name);
			List<SqlParameter> parameter = ArtikelstaffelpreiseItem.Spalten.Select(p => new SqlParameter("@" + p.Name, p.GetValue(staffelpreise))).ToList();
			parameter.Add(new SqlParameter("@ID", staffelpreise.ID));
			parameter.Add(new SqlParameter("@ArtikelID", artikel.ID));
			firmenStammdaten.Ausfuehren(staffelpreise.Neu
				? "INSERT INTO $ARTIKELSTAFFELPREIS$ (ID, ArtikelID, " + string.Join(", ", spalten) + ") VALUES (@ID, @ArtikelID, @" + string.Join(", @", spalten) + ")"
				: "UPDATE $ARTIKELSTAFFELPREIS$ SET " + string.Join(", ", spalten.Select(s => s + " = @" + s)) + " WHERE ID = @ID",
				parameter.ToArray());
			staffelpreise.Neu = false;
		}
	}
}
