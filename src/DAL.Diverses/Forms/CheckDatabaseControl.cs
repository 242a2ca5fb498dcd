/*
 * Runs a fixed sequence of repair and migration steps against the company database held in
 * _FirmenDaten when the user clicks the button. Most steps build a T-SQL batch with $NAME$ table
 * placeholders, resolve them through Tabellennamen.ReplaceTablenames and run it on the shared
 * server connection. Those steps mostly delete rows that point at addresses or articles flagged
 * Gelöscht, or position rows whose header no longer exists. Other steps go through the business
 * objects row by row instead: they recalculate due dates, invoice dates, order values and stock
 * movements, writing back only values that differ. Several steps are gated by fixed calendar
 * cutoffs and run only while today is before them.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakte;
using DAL.Auftrag;
using DAL.Artikel;
using DAL.Rechnungsjournal;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using DAL.Konstante;
using DBAL.SQL.Client;
using System.Collections;
using Teslab.BlinkLabel;

namespace DAL.Diverses.Forms
{
	/// <summary>
	/// Maintenance panel built on the company-data control base. Every step casts _FirmenDaten to
	/// FirmenStammdaten with as and dereferences the result at once, so a value of any other type
	/// ends in a NullReferenceException at the first step.
	/// </summary>
	public class CheckDatabaseControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		/// <summary>
		/// Starts the whole check. It is disabled while the steps run, so a second click cannot
		/// start an overlapping run.
		/// </summary>
		private System.Windows.Forms.Button ButtonCheckDatabase;
		/// <summary>
		/// Blinking status text. It is hidden at rest and made visible only for the duration of the
		/// click handler.
		/// </summary>
		private Teslab.BlinkLabel.BlinkLabel LabelProgrammState;
		/// <summary>
		/// Docked strip at the top that hosts the button and the status label.
		/// </summary>
		private Teslab.AutoScalePanel.AutoScalePanel Panel;

		//Hilfsstruktur
		private struct lagerbewegung
		{
			/// <summary>
			/// Fields map one-to-one onto the columns and parameters of the INSERT in
			/// BewegungsätzeErstellen. Adding a column therefore means a new field, a column name,
			/// a placeholder and a Parameters.Add call, all kept in step.
			/// </summary>
			public System.Guid ID;
			public System.Guid Satzart;
			public DateTime Datum;
			public System.Guid Lager;
			public string ZusatzID;
			public string Lagerplatz;
			public Guid LieferantID;
			public int Auftragsnummer;
			public System.Guid Warengruppe;
			public string ArtikelBezeichnung;
			public string Teilenummer;
			/// <summary>
			/// Holds the delivered quantity negated, so a delivery lowers the per-article sum that
			/// is rebuilt into the stock table afterwards.
			/// </summary>
			public double Menge;
			public double EK_Preis;
			/// <summary>
			/// Kept as text because the header's exchange rate is stored through ToString rather
			/// than as a number.
			/// </summary>
			public string Währungskurs;
			public Guid VerrechnungsmengeEinheit;
			public double Verrechnungsmenge;
			public double EK_Faktor;
			public double Nachschlag;
			public double Zuschlag;
			public double VK_Preis;
			public double Konditionenrabatt;
			public double Sonderrabatt;
			public int Wareneinkaufskonto;
			public int Kundenauftrag;
			public Guid ArtikelID;
		}

		/// <summary>
		/// Parameterless form used by the designer. It passes null as the company data to the base
		/// constructor.
		/// </summary>
		public CheckDatabaseControl() : base(null)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runtime constructor. fd must be a FirmenStammdaten for any of the check steps to work,
		/// because each step casts to that type.
		/// </summary>
		public CheckDatabaseControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Designer layout: the panel holds the button and the status label, which starts hidden.
		/// HeaderText and ProgID are handed to the base control, and the button's Click is wired to
		/// DatenbankPruefenStarten_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.ButtonCheckDatabase = new System.Windows.Forms.Button();
            this.LabelProgrammState = new Teslab.BlinkLabel.BlinkLabel();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.ButtonCheckDatabase);
			this.Panel.Controls.Add(this.LabelProgrammState);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(624, 56);
			this.Panel.TabIndex = 0;
			// 
			// ButtonCheckDatabase
			// 
            this.ButtonCheckDatabase.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.ButtonCheckDatabase.Location = new System.Drawing.Point(23, 33);
			this.ButtonCheckDatabase.Name = "ButtonCheckDatabase";
			this.ButtonCheckDatabase.Size = new System.Drawing.Size(247, 24);
			this.ButtonCheckDatabase.TabIndex = 206;
			this.ButtonCheckDatabase.Text = "Datenbanküberprüfung starten";
			this.ButtonCheckDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ButtonCheckDatabase.UseVisualStyleBackColor = false;
			this.ButtonCheckDatabase.Click += new System.EventHandler(DatenbankPruefenStarten_Click);
			// 
			// LabelProgrammState
			// 
            this.LabelProgrammState.Blinken = true;
            this.LabelProgrammState.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelProgrammState.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelProgrammState.ForeColor = System.Drawing.Color.Red;
			this.LabelProgrammState.Location = new System.Drawing.Point(297, 33);
			this.LabelProgrammState.Name = "LabelProgrammState";
			this.LabelProgrammState.Size = new System.Drawing.Size(327, 24);
			this.LabelProgrammState.TabIndex = 202;
			this.LabelProgrammState.Text = "Programm arbeitet......";
			this.LabelProgrammState.Visible = false;
			// 
			// CheckDatabaseControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Datenbank überprüfen";
			this.Name = "CheckDatabaseControl";
			this.ProgID = "P910:";
			this.Size = new System.Drawing.Size(624, 512);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// This control has no view lists to load, so the override does nothing in either design or
		/// run mode.
		/// </summary>
		public override void InitViewLists()
		{
			if (this.DesignMode == false)
			{
			}
		}

		/// <summary>
		/// Deletes address rows whose matchcode, title, salutation, name, street, country,
		/// postcode, city and both extra name fields are all empty strings. A row with any
		/// non-empty field in that list is kept, and the row with the all-zero ID is left alone.
		/// </summary>
		public void ADRESSENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "	DELETE FROM $ADRESSEN$ WHERE Matchcode = ''\n"
				+ "		AND Titel = '' \n"
				+ "		AND Anrede = '' \n"
				+ "        AND Zuname = '' \n"
				+ "		AND Vorname = '' \n"
				+ "		AND Strasse = '' \n"
				+ "        AND Land = '' \n"
				+ "		AND PLZ = '' \n"
				+ "        AND Ort = '' \n"
				+ "		AND Name2 = '' \n"
				+ "		AND Name3 = '' \n"
				+ "        AND ID<> '{00000000-0000-0000-0000-000000000000}' \nEND";
			// The $…$ placeholders must be resolved to real table names before execution. The same
			// resolve-then-ExecuteSQLQuery pair recurs in every SQL step of this control.
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes activities whose Kontakt is an address with a non-zero Gelöscht flag. The
		/// address rows themselves stay untouched here.
		/// </summary>
		public void AKTIVITAETENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $AKTIVITAETEN$ WHERE Kontakt IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

        /// <summary>
        /// Widens the remark column to nvarchar(3000) NOT NULL. SQL Server rejects the ALTER if the
        /// column still holds NULLs or values longer than the new size, and that exception
        /// propagates to the click handler.
        /// </summary>
        public void AktivitätenBemerkungColumnVergroessern()
        {
            string sSQL = "ALTER TABLE $AKTIVITAETEN$ ALTER COLUMN Bemerkung nvarchar(3000) not null";
            sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
            (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
        } 

		/// <summary>
		/// Deletes offers whose customer is an address flagged Gelöscht. Their positions are
		/// removed only by ANGEBOTSPOSITIONENprüfen, which matches positions against the offers
		/// that still exist.
		/// </summary>
		public void ANGEBOTEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ANGEBOTE$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Correlated NOT EXISTS: a position survives only if some offer has the ID in its Auftrag
		/// column. A position with a NULL Auftrag never matches, so it is deleted as well.
		/// </summary>
		public void ANGEBOTSPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ANGEBOTSPOSITIONEN$ where not exists(SELECT an.ID \n" 
				+ "FROM $ANGEBOTE$ as an \n" 
				+ "WHERE $ANGEBOTSPOSITIONEN$.Auftrag = an.ID) \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Runs two deletes in one batch. The first covers rows whose owning contact is flagged
		/// Gelöscht, the second rows whose referenced contact person is flagged Gelöscht.
		/// </summary>
		public void ANSPRECHPARTNERprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ANSPRECHPARTNER$ WHERE KontaktID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "DELETE FROM $ANSPRECHPARTNER$ WHERE AnsprechpartnerID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Same rule as for live offers, applied to the archived offers table.
		/// </summary>
		public void ARCHIVANGEBOTEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARCHIVANGEBOTE$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n"
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes archived offer positions whose Auftrag matches no archived offer ID. As with
		/// live positions, a NULL Auftrag also counts as unmatched.
		/// </summary>
		public void ARCHIVANGEBOTSPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARCHIVANGEBOTSPOSITIONEN$ where not exists(SELECT aan.ID \n" 
				+ "FROM $ARCHIVANGEBOTE$ as aan \n" 
				+ "WHERE $ARCHIVANGEBOTSPOSITIONEN$.Auftrag = aan.ID) \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Deletes archived orders whose customer address is flagged Gelöscht.
		/// </summary>
		public void ARCHIVAUFTRÄGEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARCHIVAUFTRÄGE$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes archived order positions whose header is missing from the archived orders table.
		/// </summary>
		public void ARCHIVAUFTRAGSPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARCHIVAUFTRAGSPOSITIONEN$ where not exists(SELECT aauf.ID \n" 
				+ "FROM $ARCHIVAUFTRÄGE$ as aauf \n" 
				+ "WHERE $ARCHIVAUFTRAGSPOSITIONEN$.Auftrag = aauf.ID) \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Drops batch-number rows for articles flagged Gelöscht, leaving the row with the all-zero
		/// article ID alone. The table may first have been created by ArtikelTabellenPruefen.
		/// </summary>
		public void ARTIKEL_BATCHNUMMERprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARTIKELBATCHNUMMER$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Purchase prices are cleaned in two separate batches. The first removes prices of deleted
		/// articles, the second prices whose Lieferant is a deleted address.
		/// </summary>
		public void ARTIKEL_EINKAUFSPREISEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $EINKAUFSPREISE$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);

			sSQL = "BEGIN \n" 
				+ "DELETE FROM $EINKAUFSPREISE$ WHERE Lieferant in (SELECT ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}
		
		/// <summary>
		/// Removes foreign-language article texts belonging to articles flagged Gelöscht.
		/// </summary>
		public void ARTIKEL_FREMDSPACHEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARTIKELFREMDSPRACHE$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes price-list rows of articles flagged Gelöscht.
		/// </summary>
		public void ARTIKEL_Preislistenprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $PREISLISTEN$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes tiered-price rows of articles flagged Gelöscht.
		/// </summary>
		public void ARTIKEL_STAFFELPREISEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARTIKELSTAFFELPREIS$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes additional article data for articles flagged Gelöscht.
		/// </summary>
		public void ARTIKEL_ZUSATZDATENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $ARTIKELZUSATZDATEN$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Creates three article child tables if they are missing. Each CREATE sits behind a
		/// sysobjects lookup filtered to user tables, so a rerun does nothing when the table
		/// already exists. Each table carries a foreign key to the article table, which must
		/// therefore exist first.
		/// </summary>
		public void ArtikelTabellenPruefen()
		{
			String SQL = "/****** Objekt:  Table [$ARTIKELBATCHNUMMER$]    Skriptdatum: 05/29/2008 17:00:40 ******/ "
	 				+ "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELBATCHNUMMER$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) "
					+ "BEGIN "
					+ "CREATE TABLE [$ARTIKELBATCHNUMMER$]( "
					+ "	[ID] [uniqueidentifier] NOT NULL, "
					+ "	[ArtikelID] [uniqueidentifier] NOT NULL, "
					+ "	[Batchnummer] [int] NOT NULL, "
					+ "	[Artikelnummer] [nvarchar](20) COLLATE Latin1_General_CI_AS NOT NULL, "
					+ "	[MatchCode] [nvarchar](45) COLLATE Latin1_General_CI_AS NOT NULL, "
					+ "	[Bezeichnung] [nvarchar](1000) COLLATE Latin1_General_CI_AS NOT NULL, "
					+ "	[ErstelltAm] [datetime] NOT NULL, "
					+ "	CONSTRAINT [PK_$ARTIKELBATCHNUMMER$] PRIMARY KEY  CLUSTERED "
					+ "	( "
					+ "		[ID] "
					+ "	)  ON [PRIMARY] , "
					+ "	CONSTRAINT [FK_$ARTIKELBATCHNUMMER$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY  "
					+ "	( "
					+ "		[ArtikelID] "
					+ "	) REFERENCES [$ARTIKEL$] ( "
					+ "		[ID] "
					+ "	)  "
					+ ") ON [PRIMARY]  END";
			// The placeholders also appear inside the primary and foreign key constraint names, so
			// those names are built from the same resolved text.
			SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(SQL);

			SQL = "/****** Objekt:  Table [$ARTIKELFREMDSPRACHE$]    Skriptdatum: 05/29/2008 17:00:40 ******/ "
	 			+ "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELFREMDSPRACHE$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) "
				+  "BEGIN "
				+  "CREATE TABLE [$ARTIKELFREMDSPRACHE$]( "
				+ "	[ID] [uniqueidentifier] NOT NULL, "
				+ "	[ArtikelID] [uniqueidentifier] NOT NULL, "
				+ "	[Sprache] [uniqueidentifier] NOT NULL , "
				+ "	[Bezeichnung] [nvarchar](1000) COLLATE Latin1_General_CI_AS NOT NULL, "
				+ "	[VerpackungsmengeEinheit] [nvarchar](4) COLLATE Latin1_General_CI_AS NOT NULL, "
				+ "	[VerrechnungsmengeEinheit] [nvarchar](4) COLLATE Latin1_General_CI_AS NOT NULL, "
				+ "	CONSTRAINT [PK_$ARTIKELFREMDSPRACHE$] PRIMARY KEY  CLUSTERED "
				+ "	( "
				+ "		[ID] "
				+ "	)  ON [PRIMARY] , "
				+ "	CONSTRAINT [FK_$ARTIKELFREMDSPRACHE$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY "
				+ "	( "
				+ "		[ArtikelID] "
				+ "	) REFERENCES [$ARTIKEL$] ( "
				+ "		[ID] "
				+ "	)"
				+ ") ON [PRIMARY] END";
			SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(SQL);

			// Ten quantity-threshold and price pairs, all NOT NULL floats. Every row must
			// therefore supply all twenty values, even for unused tiers.
			SQL = "/****** Objekt:  Table [$ARTIKELSTAFFELPREIS$]    Skriptdatum: 05/29/2008 17:00:40 ******/ "
				+ "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELSTAFFELPREIS$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) "
				+ "BEGIN "
				+ "CREATE TABLE [$ARTIKELSTAFFELPREIS$]( "
				+ "	[ID] [uniqueidentifier] NOT NULL, "
				+ "	[ArtikelID] [uniqueidentifier] NOT NULL, "
				+ "	[Ab_Menge1] [float] NOT NULL , "
				+ "	[Preis1] [float] NOT NULL , "
				+ "	[Ab_Menge2] [float] NOT NULL , "
				+ "	[Preis2] [float] NOT NULL , "
				+ "	[Ab_Menge3] [float] NOT NULL , "
				+ "	[Preis3] [float] NOT NULL , "
				+ "	[Ab_Menge4] [float] NOT NULL , "
				+ "	[Preis4] [float] NOT NULL , "
				+ "	[Ab_Menge5] [float] NOT NULL , "
				+ "	[Preis5] [float] NOT NULL , "
				+ "	[Ab_Menge6] [float] NOT NULL , "
				+ "	[Preis6] [float] NOT NULL , "
				+ "	[Ab_Menge7] [float] NOT NULL , "
				+ "	[Preis7] [float] NOT NULL , "
				+ "	[Ab_Menge8] [float] NOT NULL , "
				+ "	[Preis8] [float] NOT NULL , "
				+ "	[Ab_Menge9] [float] NOT NULL , "
				+ "	[Preis9] [float] NOT NULL , "
				+ "	[Ab_Menge10] [float] NOT NULL , "
				+ "	[Preis10] [float] NOT NULL , "
				+ "	CONSTRAINT [PK_$ARTIKELSTAFFELPREIS$] PRIMARY KEY  CLUSTERED "
				+ "	( "
				+ "		[ID] "
				+ "	)  ON [PRIMARY] , "
				+ "	CONSTRAINT [FK_$ARTIKELSTAFFELPREIS$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY "
				+ "	( "
				+ "		[ArtikelID] "
				+ "	) REFERENCES [$ARTIKEL$] ( "
				+ "		[ID] "
				+ "	)"
				+ ") ON [PRIMARY] END ";
			SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(SQL);
		}

		/// <summary>
		/// Aligns open items, customer info and customer accounts with the current order headers.
		/// It loads each whole table once into memory, refreshes every given header through one
		/// reused AuftragKopfzeile, looks up the matching row by invoice number, and issues a
		/// single-row UPDATE only when a date actually differs.
		/// </summary>
		public void AufträgeChecken(System.Collections.ArrayList Aufträge)
		{
			string sSQL = "SELECT * FROM $OFFENEPOSTEN$";
			DataAdapterBase opRows = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
			opRows.SelectCommand.CommandText = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);

			// Update SQL is stored on the same adapter that loaded the table. Its parameters are
			// cleared and rebound for each row that needs a write.
			sSQL = "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum=@Beleg_Datum, Fällig=@Fällig WHERE ID=@ID";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			opRows.UpdateCommand.CommandText = sSQL;

			System.Data.DataTable dtOP = new DataTable();
			dtOP = opRows.Fill(dtOP);
			// Setting the sort makes DefaultView.Find search Beleg_Nummer. Find returns -1 when no
			// row matches, and if several rows share the number only the one Find returns is
			// handled.
			dtOP.DefaultView.Sort = "Beleg_Nummer";

			DataAdapterBase iRows = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
			iRows.SelectCommand.CommandText = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENINFO$");

			System.Data.DataTable dtInfo = new DataTable();
			dtInfo = iRows.Fill(dtInfo);
			// Customer info is keyed by Rechnungsnummer, so the lookup below uses that column
			// instead of Beleg_Nummer.
			dtInfo.DefaultView.Sort = "Rechnungsnummer";

			sSQL = "UPDATE $KUNDENINFO$ SET Rechnungsdatum=@Beleg_Datum WHERE Rechnungsnummer=@RENR AND KundenID=@KUNDENID";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			iRows.UpdateCommand.CommandText = sSQL;

			DataAdapterBase kontoRows = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
			kontoRows.SelectCommand.CommandText = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENKONTEN$");

			System.Data.DataTable dtKonto = new DataTable();
			dtKonto = kontoRows.Fill(dtKonto);
			dtKonto.DefaultView.Sort = "Beleg_Nummer";

			sSQL = "UPDATE $KUNDENKONTEN$ SET Beleg_Datum=@Beleg_Datum WHERE ID=@ID";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			kontoRows.UpdateCommand.CommandText = sSQL;

			bool isChanged = false;
			// One header object is reused for the whole loop. Refresh reloads it for each view
			// item, and the cast exposes its current data as a KopfzeileItem.
			AuftragKopfzeile verwaltung = new AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), false);
			foreach(KopfzeileItemView kopfzeile in Aufträge)
			{
				verwaltung.Refresh(kopfzeile, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
				KopfzeileItem auftrag = (KopfzeileItem)verwaltung;
				if(auftrag != null)
				{
					// The flag is reset before each of the three tables, so a change in one table
					// never triggers an update in another.
					isChanged = false;
					int rowIndex = dtOP.DefaultView.Find(kopfzeile.Rechnungsnummer);
					if(rowIndex >= 0)
					{
						DataRow drOP = dtOP.DefaultView[rowIndex].Row;
						DateTime opBelegdatum = Convert.ToDateTime(drOP["Beleg_Datum"]);
						DateTime opFaelligkeit = Convert.ToDateTime(drOP["Fällig"]);

						// The due date starts from the value date when ValutadatumJN is set,
						// otherwise from the invoice date, and adds the largest of the three
						// payment-term day counts. Example: Tage1=10, Tage2=30, Tage3=0 on an
						// invoice dated the 1st gives the 31st.
						DateTime faelligkeit = auftrag.ValutadatumJN ? auftrag.Valutadatum : auftrag.Rechnungsdatum;				
						ZahlungsbedingungenItemView zb = new ZahlungsbedingungenItemView(auftrag.Zahlungsbedingung);							
						int tage = Math.Max(zb.Tage1, zb.Tage2);
						tage = Math.Max(zb.Tage3, tage);
						faelligkeit = faelligkeit.AddDays(tage);

						// CompareTo includes the time of day, so identical dates with different
						// times still count as a change.
						if(opBelegdatum.CompareTo(kopfzeile.Rechnungsdatum) != 0)
						{
							opBelegdatum = kopfzeile.Rechnungsdatum;
							isChanged = true;
						}

						if(opFaelligkeit.CompareTo(faelligkeit)!=0)
						{
							opFaelligkeit = faelligkeit;
							isChanged = true;
						}
						if(isChanged == true)
						{
							opRows.UpdateCommand.Parameters.Clear();
							opRows.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", opBelegdatum));
							opRows.UpdateCommand.Parameters.Add(new SqlParameter("@Fällig", opFaelligkeit));
							// The ID is sent as a string, so the server converts it when comparing
							// with the ID column.
							opRows.UpdateCommand.Parameters.Add(new SqlParameter("@ID", Convert.ToString(drOP["ID"])));
							opRows.UpdateCommand.ExecuteNonQuery();
						}
					}

					isChanged = false;
					rowIndex = dtInfo.DefaultView.Find(kopfzeile.Rechnungsnummer);
					if(rowIndex >= 0)
					{
						DataRow drInfo = dtInfo.DefaultView[rowIndex].Row;
						DateTime rechnungsdatum = Convert.ToDateTime(drInfo["Rechnungsdatum"]);
						if(rechnungsdatum.CompareTo(kopfzeile.Rechnungsdatum) != 0)
						{
							rechnungsdatum = kopfzeile.Rechnungsdatum;
							isChanged = true;
						}
						if(isChanged == true)
						{
							iRows.UpdateCommand.Parameters.Clear();
							iRows.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", rechnungsdatum));
							// The invoice number is converted to int and the customer ID to
							// string. The WHERE uses both, so every row with that pair gets the
							// new date.
							iRows.UpdateCommand.Parameters.Add(new SqlParameter("@RENR", Convert.ToInt32(drInfo["Rechnungsnummer"])));
							iRows.UpdateCommand.Parameters.Add(new SqlParameter("@KUNDENID", Convert.ToString(drInfo["KundenID"])));
							iRows.UpdateCommand.ExecuteNonQuery();
						}
					}

					isChanged = false;
					rowIndex = dtKonto.DefaultView.Find(kopfzeile.Rechnungsnummer);
					if(rowIndex >= 0)
					{
						DataRow drKunden = dtKonto.DefaultView[rowIndex].Row;
						DateTime rechnungsdatum = Convert.ToDateTime(drKunden["Beleg_Datum"]);
						if(rechnungsdatum.CompareTo(kopfzeile.Rechnungsdatum) != 0)
						{
							rechnungsdatum = kopfzeile.Rechnungsdatum;
							isChanged = true;
						}
						if(isChanged == true)
						{
							kontoRows.UpdateCommand.Parameters.Clear();
							kontoRows.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", rechnungsdatum));
							kontoRows.UpdateCommand.Parameters.Add(new SqlParameter("@ID", Convert.ToString(drKunden["ID"])));
							kontoRows.UpdateCommand.ExecuteNonQuery();
						}
					}
				}
				// Repaints the status label after each order, because the loop runs on the UI
				// thread and would otherwise leave it unpainted.
				LabelProgrammState.Refresh();
			}
		}

		/// <summary>
		/// Deletes orders whose customer address is flagged Gelöscht.
		/// </summary>
		public void AUFTRÄGEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $AUFTRÄGE$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes order positions whose Auftrag matches no order. The row with the all-zero
		/// position ID is excluded from the delete.
		/// </summary>
		public void AUFTRAGSPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $AUFTRAGSPOSITIONEN$ where not exists(SELECT auf.ID \n" 
				+ "FROM $AUFTRÄGE$ as auf \n" 
				+ "WHERE $AUFTRAGSPOSITIONEN$.Auftrag = auf.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Recomputes the stored net value of every offer, order and purchase order. Each kind uses
		/// its own header class, and the record is written back only when the stored double differs
		/// from the recomputed one.
		/// </summary>
		private void AuftragswerteÜberprüfen()
		{
			Kopfzeilenart[] kopfzeilenarten = new Kopfzeilenart[] { Kopfzeilenart.Angebot, Kopfzeilenart.Auftrag, Kopfzeilenart.Bestellung };
			foreach(Kopfzeilenart art in kopfzeilenarten)
			{
				foreach(KopfzeileItemView verwaltungsnummer in _FirmenDaten.KopfzeileViewList(art))
				{
					Kopfzeile verwaltung;
					switch(art)
					{
						case Kopfzeilenart.Auftrag:
							verwaltung = new AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), false);
							break;
						case Kopfzeilenart.Bestellung:
							verwaltung = new BestellKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten));
							break;
						case Kopfzeilenart.Angebot:
							verwaltung = new AngebotKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), false);
							break;
						default:
							continue;
					}
					verwaltung.Refresh(verwaltungsnummer, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
					KopfzeileItem auftrag = (KopfzeileItem)verwaltung;
					// All three kinds are recomputed with the same calculation basis argument. The
					// comparison is an exact double equality, so tiny rounding differences also
					// trigger an Update.
					double neuerWert = verwaltung.NettoAuftragswert(Berechnungsgrundlage.vonAngebotspositionen);
					if(auftrag.Auftragswert != neuerWert)
					{
						auftrag.Auftragswert = neuerWert;
						verwaltung.Update();
					}
				}
			}
		}

		/// <summary>
		/// Removes AB document positions whose BelegID points to no AB document header, except the
		/// all-zero ID row.
		/// </summary>
		public void BELEGE_POSITIONEN_ABprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BELEGE_AB_POSITIONEN$ where not exists(SELECT b.ID \n" 
				+ "FROM $BELEGE_AB$ as b \n" 
				+ "WHERE $BELEGE_AB_POSITIONEN$.BelegID = b.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Same orphan rule for the AN document positions.
		/// </summary>
		public void BELEGE_POSITIONEN_ANprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BELEGE_AN_POSITIONEN$ where not exists(SELECT b.ID \n" 
				+ "FROM $BELEGE_AN$ as b \n" 
				+ "WHERE $BELEGE_AN_POSITIONEN$.BelegID = b.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Same orphan rule for the BE document positions.
		/// </summary>
		public void BELEGE_POSITIONEN_BEprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BELEGE_BE_POSITIONEN$ where not exists(SELECT b.ID \n" 
				+ "FROM $BELEGE_BE$ as b \n" 
				+ "WHERE $BELEGE_BE_POSITIONEN$.BelegID = b.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Same orphan rule for the LI document positions.
		/// </summary>
		public void BELEGE_POSITIONEN_LIprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BELEGE_LI_POSITIONEN$ where not exists(SELECT b.ID \n" 
				+ "FROM $BELEGE_LI$ as b \n" 
				+ "WHERE $BELEGE_LI_POSITIONEN$.BelegID = b.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Same orphan rule for the RE document positions.
		/// </summary>
		public void BELEGE_POSITIONEN_REprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BELEGE_RE_POSITIONEN$ where not exists(SELECT b.ID \n" 
				+ "FROM $BELEGE_RE$ as b \n" 
				+ "WHERE $BELEGE_RE_POSITIONEN$.BelegID = b.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Deletes purchase orders whose KundenID is an address flagged Gelöscht.
		/// </summary>
		public void BESTELLUNGENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BESTELLUNGEN$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes purchase-order positions whose Auftrag matches no purchase order, except the
		/// all-zero ID row.
		/// </summary>
		public void BESTELLUNGSPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BESTELLPOSITIONEN$ where not exists(SELECT be.ID \n" 
				+ "FROM $BESTELLUNGEN$ as be \n" 
				+ "WHERE $BESTELLPOSITIONEN$.Auftrag = be.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// One batch removes order suggestions both for deleted articles and for deleted suppliers.
		/// </summary>
		public void BESTELLVORSCHLAGprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $BESTELLVORSCHLAG$ WHERE ArtikelID IN (Select ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "DELETE FROM $BESTELLVORSCHLAG$ WHERE LieferantID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
		sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Purchase conditions are cleaned in two batches: first by deleted supplier address, then
		/// by deleted article.
		/// </summary>
		public void EINKAUFSKONDITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $EINKAUFSKONDITIONEN$ WHERE LieferantID in (SELECT ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
			
			sSQL = "BEGIN \n" 
				+ "DELETE FROM $EINKAUFSKONDITIONEN$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Schema migrations that rename old column and table names and drop an obsolete table.
		/// Each step checks the catalog first, so it is a no-op once applied, and each runs as its
		/// own batch so that one finished rename does not block the next.
		/// </summary>
		public void DATENBANKAENDERUNGENprüfen()
		{
			String strSQL = " ";

			// The literal in the select list only feeds EXISTS. The real test is the table name
			// plus column name in the WHERE, compared after placeholder resolution.
			strSQL = "if (exists (select 'Gruppe' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$ADRESSEN$' and c.name = 'Art')) begin EXEC SP_RENAME '$ADRESSEN$.Art', 'Adressart' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "if (exists (select 'Einkaufspreisteile' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$EINKAUFSPREISE$' and c.name = 'Einkaufspreisteile')) begin EXEC SP_RENAME '$EINKAUFSPREISE$.Einkaufspreisteile', 'Lieferant_Einkaufspreis' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "if (exists (select 'Einstandspreisteile' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$EINKAUFSPREISE$' and c.name = 'Einstandspreisteile')) begin EXEC SP_RENAME '$EINKAUFSPREISE$.Einstandspreisteile', 'Lieferant_Einstandspreis' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "if (exists (select 'Garantierpreis' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$ARTIKEL$' and c.name = 'Garantierpreis')) begin EXEC SP_RENAME '$ARTIKEL$.Garantierpreis', 'Garantiepreis' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "if (exists (select 'Gruppe' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$ADRESSEN$' and c.name = 'Gruppe')) begin EXEC SP_RENAME '$ADRESSEN$.Gruppe', 'Adressgruppe' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "if (exists (select 'Kalkulatinszeit' from syscolumns as c, sysobjects as o where c.id = o.id and o.name = '$ARTIKELZUSATZDATEN$' and c.name = 'Kalkulatinszeit')) begin EXEC SP_RENAME '$ARTIKELZUSATZDATEN$.Kalkulatinszeit', 'Kalkulationszeit' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			// SP_RENAME raises an error if the target table name already exists. That exception
			// ends the whole check, because the click handler has no catch.
			strSQL = "if (exists (select * from sysobjects as o where o.name = '$ARTIKELBATCHNUMMERNEU$')) begin EXEC SP_RENAME '$ARTIKELBATCHNUMMERNEU$', '$ARTIKELBATCHNUMMER$' end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			// Drops the extra table only when it exists, so repeated runs are harmless.
			strSQL = "if (exists (select * from sysobjects as o where o.name = '$ADRESSEN$_WerbeCodes')) begin DROP TABLE $ADRESSEN$_WerbeCodes end ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);
		}

		/// <summary>
		/// Maintains the constants table. It first runs some cutoff-gated deletions and renames,
		/// then makes sure the data-path row exists and is non-empty and shows its value. Finally
		/// it inserts the label-file, project-switch, program-switch and test defaults, each only
		/// when its Kennung and Nummer pair is missing.
		/// </summary>
		public void KONSTANTENprüfen()
		{
            // Runs only before a fixed cutoff. It deletes path constants 98 and 99 so that the
            // insert below recreates number 99 with the default value.
            if (DateTime.Today < new DateTime(2025, 06, 30))
            {
                String sSQL =
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 98) != 0" +
                        "BEGIN \n" +
                        "DELETE FROM $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 98 \n" +
                        "END \n" +
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 99) != 0" +
                        "BEGIN \n" +
                        "DELETE FROM $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 99 \n" +
                        "END ";
                sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
                (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
            }
            String strDefaultPfad;
            String strDatenPath;
            String strSQL;
			strDefaultPfad = @"C:\GalleLin Daten";
			strDatenPath = @"C:\ML-GalleLin Daten";
			// Inserts path constant 99 only if absent. The doubled backslash in the C# literal
			// becomes a single backslash in the stored value.
			strSQL = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 99) = 0" 
				+ "BEGIN INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES" 
				+ "(NEWID(), 'PFADNAMEN', 'Pfadname für GalleLin Datenverzeichnis', 'C:\\GalleLin Daten', 99, 0) END ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			strSQL = "SELECT Wert FROM $KONSTANTEN$ WHERE Kennung = 'PFADNAMEN' AND Nummer = 99";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			// ExecuteScalar returns the first column of the first row, cast to String here for the
			// empty-value test below.
			strDatenPath = (String)(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteScalar(strSQL);
			if (strDatenPath == "")
			{
				strSQL = "UPDATE $KONSTANTEN$ SET Wert='#GalleLinDatenPath#' WHERE Kennung = 'PFADNAMEN' AND NUMMER =99";
				// An empty stored value is replaced with the default path both in the database and
				// in the value shown to the user.
				strSQL = strSQL.Replace("#GalleLinDatenPath#", strDefaultPfad);
				strDatenPath = strDefaultPfad;
				strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
				(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);
			}

			// Shows the data path that is now in effect, so the operator can confirm it.
			MessageBox.Show("GALLELIN Datenpfad Lautet: " + strDatenPath, "Datenbanküberprüfung", MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
            // Cutoff-gated removal of program switch 1.
            if (DateTime.Today < new DateTime(2025, 04, 30))
            {
                String sSQL = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 1) != 0" +
                    "\tBEGIN \n" +
                    "\t\tDELETE FROM $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 1 \n" +
                    "    END ";
                sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
                (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
            }

            // Cutoff-gated rewording of switches 10, 110 and 120. The IF guards make it touch only
            // rows that exist.
            if (DateTime.Today < new DateTime(2025, 04, 30))
            {
                String sSQL =
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 10) != 0" +
                    "\tBEGIN \n" +
                    "\t\tUPDATE $KONSTANTEN$ SET Bezeichnung = 'Aktivitäten löschen, wenn Termin älter als ... ist' where Kennung = 'PROGSCHALTER' AND Nummer = 10 \n" +
                    "\tEND \n" +
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 110) != 0" +
                    "\tBEGIN \n" +
                    "\t\tUPDATE $KONSTANTEN$ SET Bezeichnung = 'Kundeninfos löschen, die älter als ... sind' where Kennung = 'PROGSCHALTER' AND Nummer = 110 \n" +
                    "\tEND \n" +
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 120) != 0" +
                    "\tBEGIN \n" +
                    "\t\tUPDATE $KONSTANTEN$ SET Bezeichnung = 'Lagerbewegungen löschen, die älter als ... sind' where Kennung = 'PROGSCHALTER' AND Nummer = 120 \n" +
                    "\tEND \n";
                sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
                (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
            }

			// Seven label-file constants, each inserted only if its number is missing. Existing
			// rows keep their current values, even if those differ from the defaults here.
			strSQL =
                    "IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 1) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Schlaufenetikett', 'C:\\GalleLin Daten\\Dateien\\ETIK1.CSV', 1, 0) \n" +
						"\tEND \n" +

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 2) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Etikettenaufkleber', 'C:\\GalleLin Daten\\Dateien\\ETIK2', 2, 0) \n" +
						"\tEND \n" +

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 3) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Schlaufenetikett 2', 'C:\\GalleLin Daten\\Dateien\\ETIK3', 3, 0) \n" +
						"\tEND \n" + 

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 4) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Etikettenaufkleber 2', 'C:\\GalleLin Daten\\Dateien\\ETIK4', 4, 0) \n" +
						"\tEND \n" +

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 5) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Globale Etikettendatei', 'C:\\GalleLin Daten\\Dateien\\ETIK5.DBF', 5, 0) \n" +
						"\tEND \n" +

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 6) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Etikettendatei im DBF-Format', 'C:\\GalleLin Daten\\Dateien\\ETIK6.DBF', 6, 0) \n" +
						"\tEND \n" +

					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'ETIKETTNR' AND Nummer = 7) = 0 " +
						"\tBEGIN \n" +
						"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
						"\t\tVALUES(NEWID(), 'ETIKETTNR', 'Etikettendatei im CSV-Format', 'C:\\GalleLin Daten\\Dateien\\ETIK7.DBF', 7, 0) \n" +
						"\tEND ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			// Switch 101 gets a fresh NEWID, but switch 102 uses a fixed ID. If that ID is already
			// taken by some other row, the insert fails with a key violation.
			strSQL =
						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 101) = 0 " +
							"\tBEGIN \n" +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
							"\t\tVALUES(NEWID(), 'PRJSCHALTER', 'Liefermenge anzeigen J/N', 'J', 101, 0) \n" +
							"\tEND " +

						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 102) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES('{00000000-0000-0000-0000-000000000502}', 'PRJSCHALTER', 'Auftragsbezeichnung anzeigen J/N', 'N', 102, 0) " +
							"\tEND ";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);

			// Program-switch defaults, most of them deletion cut-off dates stored as text. A
			// number that already exists is skipped, so user-edited values survive.
			strSQL =
						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 10) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Aktivitäten löschen, wenn Termin älter als ... ist', '01.01.2000', 10, 0) " +
							"\tEND " +
						" IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 15) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'BELEGE (AB, AN, BE, LI, RE) löschen, wenn Belegdatum älter als ... ist', '01.01.2000', 15, 0) " +
							"\tEND " +
						" IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 50) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Einkaufskonditionen löschen, wenn Gültig bis älter', '01.01.2000', 50, 0) " +
							"\tEND " +
						" IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 110) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Kundeninfos löschen, die älter als .. sind', '01.01.2000', 110, 0) " +
							"\tEND " +
						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 120) = 0 " +
							"\tBEGIN \n" +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Lagerbewegungen löschen, die älter als ... sind', '01.01.2000', 120, 0) \n" +
							"\tEND \n" +
						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 160) = 0 " +
							"\tBEGIN \n" +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) \n" +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Provisionsabrechnungen löschen, wenn Rechnungsdatum älter als ... ist', '01.01.2000', 160, 0) \n" +
							"\tEND \n" +
						" IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 220) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Verkaufskonditionen löschen, wenn Gültig bis älter', '01.01.2000', 220, 0) " +
							"\tEND " +
						" IF (select count(*) from $KONSTANTEN$ where Kennung = 'PROGSCHALTER' AND Nummer = 222) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'PROGSCHALTER', 'Vertreterprovision löschen, wenn Gültig bis älter', '01.01.2000', 222, 0) " +
							"\tEND";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);
            // Two test constants inserted only when missing.
            strSQL =
					"IF (select count(*) from $KONSTANTEN$ where Kennung = 'TESTEINTRAG' AND Nummer = 1) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'TESTEINTRAG', 'Testeintrag für MLTEST', 'Bravo', 1, 0) " +
							"\tEND " +
						"IF (select count(*) from $KONSTANTEN$ where Kennung = 'TESTEINTRAG' AND Nummer = 2) = 0 " +
							"\tBEGIN " +
							"\t\tINSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) " +
							"\t\tVALUES(NEWID(), 'TESTEINTRAG', 'Löschdatum, kleiner als', '2000.01.01', 2, 0) " +
							"\tEND";
			strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);
		}

		/// <summary>
		/// Returns the Wert of the first row matching Kennung and number, or an empty string when
		/// no row matches or any exception occurs, in which case a warning box is shown. The int
		/// number is spliced into the text, while Kennung is passed as a parameter.
		/// </summary>
		private String KonstantenWertLesen(String Kennung, int KonstantenNummer)
		{
			string strWert = "";
			string strSQL = "SELECT Wert FROM $KONSTANTEN$ WHERE Kennung=@Kennung AND Nummer=#KONSTNR#";
			strSQL = strSQL.Replace("#KONSTNR#", KonstantenNummer.ToString());
			try 
			{
				SqlCommand cmdCommand = new SqlCommand();
				cmdCommand.CommandText = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
				cmdCommand.Connection = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection;
				// Allows up to 300 seconds before the command times out.
				cmdCommand.CommandTimeout = 300;
				cmdCommand.Parameters.Add(new SqlParameter("@Kennung", Kennung));
				IDataReader rowReader = cmdCommand.ExecuteReader();
				if (rowReader.Read())
				{
					strWert = System.Convert.ToString(rowReader["Wert"]);
				}
				rowReader.Close();
			}
			catch
			{
				MessageBox.Show("Fehler beim Lesen von Konstanten", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			return (strWert);
		}

		/// <summary>
		/// Copies payment amount and paid date from every open item of all addresses into the
		/// invoice-journal rows with the same invoice number. It builds a new adapter and command
		/// for each item.
		/// </summary>
		public void KorrekturRechnungsJournal_OP()
		{
			OffenePostenViewList ops = _FirmenDaten.OffenePostenViewList(true, KontakteItemView.AlleAdressen);
			foreach (OffenePostenItemView op in ops)
			{
				String SQL = "UPDATE $RECHNUNGSJOURNAL$ SET Zahlung=@Zahlung, BezahltAm=@BezahltAm WHERE Rechnungsnummer=@Rechnungsnummer";
				SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
				DataAdapterBase da = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
				da.UpdateCommand.CommandText = SQL;
				da.UpdateCommand.Parameters.Clear();
				da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Zahlung", op.Zahlung));
				da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@BezahltAm", op.Bezahlt));
				da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Rechnungsnummer", op.Beleg_Nummer));
				da.UpdateCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Writes each order's Auftragsart ID, as a string, into all customer-info rows with that
		/// order's invoice number. It reuses one header object and one command for the whole list.
		/// </summary>
		public void KorrekturBelegArt_Kundeninfo(System.Collections.ArrayList Aufträge)
		{
			DataAdapterBase da = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
			AuftragKopfzeile verwaltung = new AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), false);
			String SQL = "UPDATE $KUNDENINFO$ SET Auftragsart=@Auftragsart WHERE Rechnungsnummer=@RENR";
			SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
			da.UpdateCommand.CommandText = SQL;
			foreach (KopfzeileItemView kopfzeile in Aufträge)
			{
				verwaltung.Refresh(kopfzeile, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
				KopfzeileItem auftrag = (KopfzeileItem) verwaltung;
				// Only orders whose refreshed item converts to non-null are written.
				if (auftrag != null)
				{
					da.UpdateCommand.Parameters.Clear();
					da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Auftragsart", System.Convert.ToString(auftrag.Auftragsart.ID)));
					da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@RENR", auftrag.Rechnungsnummer));
					da.UpdateCommand.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Removes customer extra data for addresses flagged Gelöscht.
		/// </summary>
		public void KUNDENDATENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $KUNDENZUSATZDATEN$ WHERE KontaktID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes customer info rows for addresses flagged Gelöscht.
		/// </summary>
		public void KUNDENINFOprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $KUNDENINFO$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// When the version project switch contains a specific marker substring (case-sensitive
		/// IndexOf), every article is flagged as a stock article without any filter.
		/// </summary>
		private void LagerArtikelJ()
		{
			if ((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Projektschalter(ProjektschalterID.GalleLinVersion).IndexOf("CALLAREL") != -1)
			{
				string sSQL = "UPDATE $ARTIKEL$ SET Lagerartikel=1";
				sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
				(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
			}
		}
		
		/// <summary>
		/// Creates missing stock movements for the given orders and then rebuilds the stock table
		/// from all movements. A position gets a movement only when no existing movement has both
		/// its article number and the order's number. All new movements are collected first and
		/// inserted afterwards.
		/// </summary>
		private void BewegungsätzeErstellen(System.Collections.ArrayList Aufträge)
		{
			Guid bewegungsArt = System.Guid.Empty;
			// Scans the order-format constants for number 41. If several match, the last one wins,
			// and if none matches the movement type stays Guid.Empty.
			for (int i=0;i<((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten[KonstantenKennung.AUFTRAGSFORMATE]).Count;i++)
			{
				if ((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten[KonstantenKennung.AUFTRAGSFORMATE][i].Nummer == 41)
					bewegungsArt = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten[KonstantenKennung.AUFTRAGSFORMATE][i].ID;
			}
			DataAdapterBase da = new DataAdapterBase((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection);
			// A single header object, refreshed for each view item, supplies the position list of
			// the current order.
			AuftragKopfzeile auftrag = new AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), true);
			String SQL = "INSERT INTO $LAGERBEWEGUNGEN$ (ID,Satzart,Datum,Lager,ZusatzID,Lagerplatz,LieferantID,Auftragsnummer,Warengruppe,ArtikelBezeichnung,Teilenummer,Menge,EK_Preis,Währungskurs,VerrechnungsmengeEinheit,Verrechnungsmenge,EK_Faktor,Nachschlag,Zuschlag,VK_Preis,Konditionenrabatt,Sonderrabatt,Wareneinkaufskonto,Kundenauftrag,ArtikelID) VALUES (@ID,@Satzart,@Datum,@Lager,@ZusatzID,@Lagerplatz,@LieferantID,@Auftragsnummer,@Warengruppe,@ArtikelBezeichnung,@Teilenummer,@Menge,@EK_Preis,@Währungskurs,@VerrechnungsmengeEinheit,@Verrechnungsmenge,@EK_Faktor,@Nachschlag,@Zuschlag,@VK_Preis,@Konditionenrabatt,@Sonderrabatt,@Wareneinkaufskonto,@Kundenauftrag,@ArtikelID)";
			SQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(SQL);
			da.InsertCommand.CommandText = SQL;

			System.Collections.ArrayList bewegungen = new System.Collections.ArrayList();
			foreach (KopfzeileItemView kopfzeile in Aufträge)
			{
				auftrag.Refresh(kopfzeile, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
				bool gleich = false;
				foreach (PositionszeileItem position in auftrag.PositionszeileList)
				{
					gleich = false;
					// The existing-movement check reads only movements that were already stored
					// before this run. Two positions of the same article in one order therefore
					// both get a movement. The cost grows with positions times existing movements.
					foreach (LagerbewegungItemView lagerview in _FirmenDaten.LagerbewegungViewList)
					{
						if (position.Artikel.ArtikelnummerView == lagerview.Artikelnummer
							&& kopfzeile.Verwaltungsnummer == lagerview.Auftragsnummer)
						{
							gleich = true;
						}
					}
					if (gleich == false)
					{
						DAL.Artikel.Artikel artikel = new DAL.Artikel.Artikel(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten);
						artikel.Refresh(position.Artikel.ArtikelnummerDB, FetchDirection.equal);
						ArtikelItem artikelItem = (ArtikelItem) artikel;

						// Positions whose article cannot be loaded are skipped without any
						// movement.
						if (artikelItem != null)
						{
							lagerbewegung lb = new lagerbewegung();
							lb.ID = System.Guid.NewGuid();
							lb.Satzart = bewegungsArt;
							lb.Datum = position.Datum;
							lb.Lager = artikelItem.Lager.ID;
							lb.ZusatzID = "";
							lb.Lagerplatz = artikelItem.Lagerplatz;
							lb.LieferantID = position.Lieferant.ID;
							lb.Auftragsnummer = kopfzeile.Verwaltungsnummer;
							lb.Warengruppe = artikelItem.Warengruppe.ID;
							lb.ArtikelBezeichnung = artikelItem.Bezeichnung;
							lb.Teilenummer = artikelItem.Teilenummer;
							// Example: a delivered quantity of 5 becomes Menge -5, lowering that
							// article's stock by 5 in the rebuild below.
							lb.Menge = position.Liefermenge *(-1);
							lb.EK_Preis = artikelItem.Einkaufspreis;
							lb.Währungskurs = kopfzeile.Waehrungskurs.ToString();
							lb.VerrechnungsmengeEinheit = position.VerrechnungsmengeEinheit.ID;
							lb.Verrechnungsmenge = position.Verrechnungsmenge;
							lb.EK_Faktor = artikelItem.EK_Faktor;
							lb.Nachschlag = 0;
							lb.Zuschlag = 0;
							lb.VK_Preis = artikelItem.Verkaufspreis;
							lb.Konditionenrabatt = position.Konditionenrabatt;
							lb.Sonderrabatt = position.Sonderrabatt;
							lb.Wareneinkaufskonto = artikelItem.Wareneinkaufskonto.Nummer;
							lb.Kundenauftrag = 0;
							lb.ArtikelID = position.Artikel.ID;
							bewegungen.Add(lb);
						}
					}
				}
			}
			
			// Inserts run only after collection, so the duplicate check above never sees rows
			// added in this call.
			foreach(lagerbewegung lag in bewegungen)
			{
				da.InsertCommand.Parameters.Clear();
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ID", lag.ID));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Satzart", lag.Satzart));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Datum", lag.Datum));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Lager", lag.Lager));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ZusatzID", lag.ZusatzID));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Lagerplatz", lag.Lagerplatz));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@LieferantID", lag.LieferantID));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Auftragsnummer", lag.Auftragsnummer));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Warengruppe", lag.Warengruppe));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtikelBezeichnung", lag.ArtikelBezeichnung));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Teilenummer", lag.Teilenummer));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Menge", lag.Menge));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@EK_Preis", lag.EK_Preis));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Währungskurs", lag.Währungskurs));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@VerrechnungsmengeEinheit", lag.VerrechnungsmengeEinheit));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Verrechnungsmenge", lag.Verrechnungsmenge));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@EK_Faktor", lag.EK_Faktor));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Nachschlag", lag.Nachschlag));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Zuschlag", lag.Zuschlag));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@VK_Preis", lag.VK_Preis));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Konditionenrabatt", lag.Konditionenrabatt));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Sonderrabatt", lag.Sonderrabatt));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Wareneinkaufskonto", lag.Wareneinkaufskonto));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Kundenauftrag", lag.Kundenauftrag));
				da.InsertCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtikelID", lag.ArtikelID));
				da.InsertCommand.ExecuteNonQuery();
			}

			// L A G E R M E N G E N   E R S T E L L E N
            (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames("DELETE FROM $LAGERMENGEN$"));
			SqlCommand cmd = new SqlCommand();
			// One row per article and store with the summed movements. Example: movements +10, -5
			// and -2 give a stock of 3.
			String Query = "INSERT INTO $LAGERMENGEN$ SELECT NEWID() AS ID, ArtikelID, Lager AS LagerID, SUM(Menge) AS Bestand FROM $LAGERBEWEGUNGEN$ GROUP BY ArtikelID, Lager ";
			Query = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(Query);
			cmd.CommandText = Query;
			cmd.Connection = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Removes stock rows of articles flagged Gelöscht.
		/// </summary>
		public void LAGERMENGENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $LAGERMENGEN$ WHERE ArtikelID IN (Select ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes supplier extra data for addresses flagged Gelöscht.
		/// </summary>
		public void LIEFERANTENDATENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $LIEFERANTENZUSATZDATEN$ WHERE KontaktID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes material records whose customer address is flagged Gelöscht.
		/// </summary>
		public void MATERIALERFASSUNGprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $MATERIAL$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes material positions whose header is missing, except the all-zero ID row.
		/// </summary>
		public void MATERIALERFASSUNGPOSITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $MATERIALPOSITIONEN$ where not exists(SELECT mat.ID \n" 
			    + "FROM $MATERIAL$ as mat \n" 
				+ "WHERE $MATERIALPOSITIONEN$.Auftrag = mat.ID) \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000' \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes employee extra data for addresses flagged Gelöscht.
		/// </summary>
		public void MITARBEITERDATENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $MITARBEITERZUSATZDATEN$ WHERE KontaktID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Recomputes the due date of the open item behind each order. Orders from both
		/// AuftragViewList variants are loaded into separate header objects and held in memory
		/// until all are processed.
		/// </summary>
		private void OP_Faelligkeit_neuberechnen()
		{
			System.Collections.ArrayList kopfzeilen = new System.Collections.ArrayList();
			KopfzeileItemViewList aufträge = _FirmenDaten.AuftragViewList(false);
			foreach (KopfzeileItemView auftrag in aufträge)
			{
				DAL.Auftrag.AuftragKopfzeile verwaltung =
					new DAL.Auftrag.AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), false);
				verwaltung.Refresh(auftrag, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
				kopfzeilen.Add(verwaltung);
			}
			aufträge = _FirmenDaten.AuftragViewList(true);
			foreach (KopfzeileItemView auftrag in aufträge)
			{
				DAL.Auftrag.AuftragKopfzeile verwaltung =
					new DAL.Auftrag.AuftragKopfzeile((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten), true);
				verwaltung.Refresh(auftrag, (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Konstanten);
				kopfzeilen.Add(verwaltung);
			}
			foreach (AuftragKopfzeile verwaltung in kopfzeilen)
			{
				KopfzeileItem auftrag = (KopfzeileItem) verwaltung;
				
				DAL.Konstante.ZahlungsbedingungenItemView zb =
					new DAL.Konstante.ZahlungsbedingungenItemView(auftrag.Zahlungsbedingung);
				// Here only Tage3 is added to the base date. Example: invoice on the 1st with
				// Tage3 = 14 gives a due date of the 15th.
				DateTime faellig = auftrag.ValutadatumJN ? auftrag.Valutadatum : auftrag.Rechnungsdatum;
				faellig = faellig.AddDays(zb.Tage3);
				
				DAL.Rechnungsjournal.OffenePosten op = new DAL.Rechnungsjournal.OffenePosten((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten));
				op.Refresh(auftrag.Rechnungsnummer);
				// Orders without an open item are skipped. An open item is saved only when its due
				// date really changes.
				if (op.Empty == false)
				{
					OffenePostenItem offenerPosten = (OffenePostenItem)op;
					if (offenerPosten.Fällig.CompareTo(faellig) != 0)
					{
						offenerPosten.Fällig = faellig;
						op.Update();
					}
				}
			}
		}

		/// <summary>
		/// Removes commission rows whose representative is an address flagged Gelöscht.
		/// </summary>
		public void PROVISIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $PROVISIONEN$ WHERE VertreterID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Deletes billing-address rows where either the customer or the billing address itself is
		/// flagged Gelöscht.
		/// </summary>
		public void RECHNUNGSANSCHRIFTENprüfen()
		{
			string sSQL =
				"BEGIN \n" 
				+ "DELETE FROM $RECHNUNGSANSCHRIFTEN$ WHERE KundenID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "DELETE FROM $RECHNUNGSANSCHRIFTEN$ WHERE AnschriftID IN (Select ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Sets Liefermenge equal to Bestellmenge on every row of the order, offer and
		/// purchase-order position tables, without any filter.
		/// </summary>
		public void SetLiefermengeToBestellmenge()
		{
			string sSQL = "UPDATE $AUFTRAGSPOSITIONEN$ SET Liefermenge = Bestellmenge";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);

			sSQL = "UPDATE $ANGEBOTSPOSITIONEN$ SET Liefermenge = Bestellmenge";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);

			sSQL = "UPDATE $BESTELLPOSITIONEN$ SET Liefermenge = Bestellmenge";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Removes piece-length rows of articles flagged Gelöscht.
		/// </summary>
		public void STUECKLAENGENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $STÜCKLÄNGEN$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Sales conditions are removed in two batches: first by deleted customer, then by deleted
		/// article.
		/// </summary>
		public void VERKAUFSKONDITIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $VERKAUFSKONDITIONEN$ WHERE KundeID in (SELECT ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
			
			sSQL = "BEGIN \n" 
				+ "DELETE FROM $VERKAUFSKONDITIONEN$ WHERE ArtikelID in (SELECT ID FROM $ARTIKEL$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Representative commissions are removed when either the representative or the customer is
		/// flagged Gelöscht.
		/// </summary>
		public void VERTRETERPROVISIONENprüfen()
		{
			string sSQL = "BEGIN \n" 
				+ "DELETE FROM $VERTRETERPROVISIONEN$ WHERE VertreterID in (SELECT ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
			
			sSQL = "BEGIN \n" 
				+ "DELETE FROM $VERTRETERPROVISIONEN$ WHERE KundeID in (SELECT ID FROM $ADRESSEN$ WHERE Gelöscht <> 0 \n" 
				+ "AND ID <> '00000000-0000-0000-0000-000000000000') \n" 
				+ "END";
			sSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(sSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(sSQL);
		}

		/// <summary>
		/// Runs an SQL script stored as an embedded resource of this assembly, decoded with the
		/// system default encoding. If no resource has that name, GetManifestResourceStream returns
		/// null and the StreamReader constructor throws.
		/// </summary>
		public void SqlScriptsAusfuehren()
		{
            var assembly = Assembly.GetExecutingAssembly();
            string strSQL;
            using (var reader = new StreamReader(assembly.GetManifestResourceStream("DAL.Diverses.SqlScripts.LeereAdressenLoeschen.sql"), Encoding.Default))
                strSQL = reader.ReadToEnd();
            MessageBox.Show("CommanText", "Datenbankprüfung", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            // The script's own $…$ placeholders are resolved just like the inline SQL in the other
            // steps.
            strSQL = (_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Tabellennamen.ReplaceTablenames(strSQL);
			(_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Database.ServerConnection.ExecuteSQLQuery(strSQL);
            MessageBox.Show("Leere Adressen erfolgreich gelöscht!", "Datenbankprüfung", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

        }

		/// <summary>
		/// Runs the complete check on the UI thread. It disables the button, shows the blinking
		/// label and the wait cursor, then calls the steps in fixed order. An exception in any step
		/// stops the remaining steps; the UI is still restored, but the success message is skipped.
		/// </summary>
		private void DatenbankPruefenStarten_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor oldCursor = this.Cursor;
            ButtonCheckDatabase.Enabled = false;
			LabelProgrammState.Visible = true;
            LabelProgrammState.Blinken = true;
            LabelProgrammState.Refresh();
			this.Cursor = Cursors.WaitCursor;
			try
			{
                // Schema renames run first, while the old column names are still present for later
                // steps to find under their new names.
                if (DateTime.Today < new DateTime(2026, 12, 31))
                {
                    DATENBANKAENDERUNGENprüfen();
                }
				KONSTANTENprüfen();
				// Each positions step removes rows whose header is already gone when it runs, and
				// it is paired with its header cleanup step.
				ANGEBOTSPOSITIONENprüfen();
				ANGEBOTEprüfen();
				ARCHIVANGEBOTSPOSITIONENprüfen();
				ARCHIVANGEBOTEprüfen();
				AUFTRAGSPOSITIONENprüfen();
				AUFTRÄGEprüfen();
				ARCHIVAUFTRAGSPOSITIONENprüfen();
				ARCHIVAUFTRÄGEprüfen();
				BELEGE_POSITIONEN_ABprüfen();
				BELEGE_POSITIONEN_ANprüfen();
				BELEGE_POSITIONEN_BEprüfen();
				BELEGE_POSITIONEN_LIprüfen();
				BELEGE_POSITIONEN_REprüfen();
				BESTELLUNGSPOSITIONENprüfen();
				BESTELLUNGENprüfen();
				BESTELLVORSCHLAGprüfen();
				LAGERMENGENprüfen();
				MATERIALERFASSUNGPOSITIONENprüfen();
				MATERIALERFASSUNGprüfen();
				PROVISIONENprüfen();
				KUNDENDATENprüfen();
				LIEFERANTENDATENprüfen();
				MITARBEITERDATENprüfen();
				KUNDENINFOprüfen();
				RECHNUNGSANSCHRIFTENprüfen();
				ANSPRECHPARTNERprüfen();
				AKTIVITAETENprüfen();
				// Address cleanup by empty fields runs after all steps that remove dependents of
				// flagged addresses.
				ADRESSENprüfen();
				// The gated table creation runs before the article child-table deletes, so those
				// deletes find their tables.
				if (DateTime.Today < new DateTime(2025, 7, 31)) ArtikelTabellenPruefen();
				ARTIKEL_BATCHNUMMERprüfen();
				ARTIKEL_EINKAUFSPREISEprüfen();
				ARTIKEL_FREMDSPACHEprüfen();
				ARTIKEL_Preislistenprüfen();
				ARTIKEL_STAFFELPREISEprüfen();
				ARTIKEL_ZUSATZDATENprüfen();
				EINKAUFSKONDITIONENprüfen();
				VERKAUFSKONDITIONENprüfen();
				VERTRETERPROVISIONENprüfen();
				STUECKLAENGENprüfen();

                if (DateTime.Today < new DateTime(2007, 06, 1))
                {
                    OP_Faelligkeit_neuberechnen();
                }
				// The marker is searched in the version project switch, and only a match triggers
				// the delivery-quantity overwrite.
				bool blnSelsatro = ((_FirmenDaten as DAL.Stammdaten.FirmenStammdaten).Projektschalter(ProjektschalterID.GalleLinVersion).IndexOf("SELSATRO") != -1);
				if (blnSelsatro) this.SetLiefermengeToBestellmenge();
				if (DateTime.Today < new DateTime(2008, 5, 1)) AuftragswerteÜberprüfen();
                if (DateTime.Today < new DateTime(2025, 12, 31))
                {
                    AktivitätenBemerkungColumnVergroessern();
                }
			}
			finally
			{
				// Restores the label, cursor and button whether the steps finished or threw.
				LabelProgrammState.Blinken = false;
				LabelProgrammState.Visible = false;
				this.Cursor = oldCursor;
				ButtonCheckDatabase.Enabled = true;
			}
			// Reached only when no step threw, because the finally block does not catch the
			// exception.
			MessageBox.Show("Datenbank erfolgreich überprüft!", "Datenbankprüfung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}



	}
}
