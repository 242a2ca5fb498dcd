using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DAL.Stammdaten;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalleLin.Tests
{
	/// <summary>
	/// Eine Firma auf einer neuen Datenbankdatei, geöffnet wie vom Programm (Tabellenpräfix T1_).
	/// </summary>
	public sealed class Firma : IDisposable
	{
		public readonly string Datei = Path.GetTempFileName();
		public readonly FirmenStammdaten Daten;

		public Firma()
		{
			File.Delete(Datei);
			Daten = Program.Oeffnen("SqlServerStandIn", "Data Source=" + Datei, "T1_");
		}

		public void Sql(string sql) => Daten.Database.ServerConnection.ExecuteSQLQuery(Daten.Tabellennamen.ReplaceTablenames(sql));

		public object Wert(string sql) => Daten.Database.ServerConnection.ExecuteScalar(Daten.Tabellennamen.ReplaceTablenames(sql));

		/// <summary>Die Zeilen der Abfrage, ihre Felder durch Punkte getrennt.</summary>
		public List<string> Liste(string sql)
		{
			var liste = new List<string>();
			using (IDataReader leser = Daten.Database.ServerConnection.ExecuteSQLReaderQuery(Daten.Tabellennamen.ReplaceTablenames(sql)))
				while (leser.Read())
					liste.Add(string.Join(".", Enumerable.Range(0, leser.FieldCount).Select(i => Convert.ToString(leser.GetValue(i)))));
			return liste;
		}

		/// <summary>Alle Tabellen mit ihren Spalten als "TABELLE.Spalte".</summary>
		public List<string> Katalog() => Liste("SELECT o.name, c.name FROM sysobjects o, syscolumns c WHERE c.id = o.id ORDER BY o.name, c.name");

		public long Anzahl(string tabelleUndBedingung) => Convert.ToInt64(Wert("SELECT count(*) FROM " + tabelleUndBedingung));

		public void Dispose()
		{
			Daten.Database.ServerConnection.Dispose();
			File.Delete(Datei);
		}
	}

	public static class Fenster
	{
		/// <summary>Zeigt das Hauptfenster mit dieser Registerkarte und klickt den Knopf.</summary>
		public static void Klicken(Form fenster, int karte, string knopf)
		{
			fenster.Controls.OfType<TabControl>().Single().SelectedIndex = karte;
			fenster.Show();
			((Button)fenster.Controls.Find(knopf, true).Single()).PerformClick();
		}
	}

	/// <summary>
	/// Beantwortet Meldungsfenster, indem ein Timer ihren Knopf klickt, und hält ihre Texte fest.
	/// </summary>
	public sealed class Meldungen : IDisposable
	{
		public readonly List<string> Texte = new List<string>();
		private readonly Queue<DialogResult> antworten;
		private readonly HashSet<Form> beantwortet = new HashSet<Form>();
		private readonly Timer timer = new Timer { Interval = 50 };

		public Meldungen(params DialogResult[] antworten)
		{
			this.antworten = new Queue<DialogResult>(antworten);
			timer.Tick += Beantworten;
			timer.Start();
		}

		private void Beantworten(object sender, EventArgs e)
		{
			foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !beantwortet.Contains(f)).ToList())
			{
				DialogResult antwort = antworten.Count > 0 ? antworten.Peek() : DialogResult.OK;
				Button knopf = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == antwort.ToString()); // Monos Knöpfe: "OK", "Yes", "No"
				if (knopf == null) continue; // die Knöpfe stehen erst, wenn das Fenster gezeigt wird
				beantwortet.Add(box);
				if (antworten.Count > 0) antworten.Dequeue();
				Texte.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
				knopf.PerformClick();
			}
		}

		public void Dispose() => timer.Dispose();
	}
}
