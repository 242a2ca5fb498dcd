using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Diverses.Forms;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace GalleLin
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			ConnectionStringSettings datenbank = ConfigurationManager.ConnectionStrings["GalleLin"];
			FirmenStammdaten firma = Oeffnen(datenbank.ProviderName, datenbank.ConnectionString, ConfigurationManager.AppSettings["Tabellenpraefix"]);
			Application.Run(Hauptfenster(firma));
		}

		/// <summary>
		/// Verbindet mit der Datenbank und legt in einer neuen Datenbank die Tabellen an.
		/// </summary>
		public static FirmenStammdaten Oeffnen(string providerName, string connectionString, string tabellenpraefix)
		{
			var firma = new FirmenStammdaten(new Database(new SqlConnection(providerName, connectionString)), new Tabellennamen(tabellenpraefix));
			if (Convert.IsDBNull(firma.Database.ServerConnection.ExecuteScalar(firma.Tabellennamen.ReplaceTablenames("SELECT object_id('$KONSTANTEN$')"))))
			{
				using (var schema = new StreamReader(typeof(Database).Assembly.GetManifestResourceStream("DAL.SqlScripts.GalleLinDatenbank.sql")))
					firma.Database.ServerConnection.ExecuteSQLQuery(firma.Tabellennamen.ReplaceTablenames(schema.ReadToEnd()));
			}
			return firma;
		}

		/// <summary>
		/// Das Hauptfenster: je Programmteil eine Registerkarte, ihre Menüeinträge in der Menüleiste.
		/// </summary>
		public static Form Hauptfenster(FirmenStammdaten firma)
		{
			var fenster = new Form { Text = "GalleLin", Size = new System.Drawing.Size(700, 620), Menu = new MainMenu() };
			var registerkarten = new TabControl { Dock = DockStyle.Fill };
			foreach (ControlBaseFirmenDaten programmteil in new ControlBaseFirmenDaten[] { new CheckDatabaseControl(firma), new DatabaseTools(firma), new ValdarelExcelVerarbeitung(firma) })
			{
				var karte = new TabPage(programmteil.ProgID + " " + programmteil.HeaderText);
				programmteil.Dock = DockStyle.Fill;
				karte.Controls.Add(programmteil);
				registerkarten.TabPages.Add(karte);
				programmteil.InitViewLists();
				fenster.Menu.MenuItems.AddRange(programmteil.MenuItems.ToArray());
			}
			fenster.Controls.Add(registerkarten);
			return fenster;
		}
	}
}
