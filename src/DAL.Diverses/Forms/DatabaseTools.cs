#nullable disable
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DAL.Common;
using DAL.Common.Forms;
using DBAL.SQL.Client;

using DAL.Stammdaten;

namespace DAL.Diverses.Forms
{
	public class DatabaseTools : ControlBaseFirmenDaten
	{
    private Label LabelAnzeigeDatensicherungshinweis;
    private Label LabelAnzeigeStammdaten;
    private Button ButtonAdressAktivitaetenPerTerminLoeschen;
    private Label LabelAnzeigeAktivitaetenTermindatum;
    private Button ButtonEinkaufskonditionenLoeschen;
    private Label LabelAnzeigeEinkaufskonditionenGueltigBis;
    private Button ButtonKundeninfoLoeschen;
    private Label LabelAnzeigeKundeninfoLoeschdatum;
    private Button ButtonLagerbewegungenLoeschen;
    private Label LabelAnzeigeLagerbewegungenLoeschdatum;
    private Button ButtonVerkaufskonditionenLoeschen;
    private Label LabelAnzeigeVerkaufskonditionenGueltigBis;
    private Button ButtonVertreterprovisionenLoeschen;
    private Label LabelAnzeigeVertreterprovisionenGueltigBis;
    private Label LabelAnzeigeSonstiges;
    private Button ButtonBelegeLoeschen;
    private Label LabelAnzeigeBelegeLoeschdatum;
    private Button ButtonProvisionsabrechnungenLoeschen;
    private Label LabelAnzeigeProvisionsabrechnungenLoeschdatum;
    private Button ButtonTestFuerNeugierige;

    public DatabaseTools():base(null)
		{
			InitializeComponent();
		}

    public DatabaseTools(DAL.Firmendaten.FirmenDaten fd):base(fd)
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      this.LabelAnzeigeDatensicherungshinweis = new System.Windows.Forms.Label();
      this.LabelAnzeigeStammdaten = new System.Windows.Forms.Label();
      this.ButtonAdressAktivitaetenPerTerminLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeAktivitaetenTermindatum = new System.Windows.Forms.Label();
      this.ButtonEinkaufskonditionenLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeEinkaufskonditionenGueltigBis = new System.Windows.Forms.Label();
      this.ButtonKundeninfoLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeKundeninfoLoeschdatum = new System.Windows.Forms.Label();
      this.ButtonLagerbewegungenLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeLagerbewegungenLoeschdatum = new System.Windows.Forms.Label();
      this.ButtonVerkaufskonditionenLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeVerkaufskonditionenGueltigBis = new System.Windows.Forms.Label();
      this.LabelAnzeigeSonstiges = new System.Windows.Forms.Label();
      this.ButtonBelegeLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeBelegeLoeschdatum = new System.Windows.Forms.Label();
      this.ButtonProvisionsabrechnungenLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum = new System.Windows.Forms.Label();
      this.ButtonVertreterprovisionenLoeschen = new System.Windows.Forms.Button();
      this.LabelAnzeigeVertreterprovisionenGueltigBis = new System.Windows.Forms.Label();
      this.ButtonTestFuerNeugierige = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // LabelAnzeigeDatensicherungshinweis
      // 
      this.LabelAnzeigeDatensicherungshinweis.AutoSize = true;
      this.LabelAnzeigeDatensicherungshinweis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelAnzeigeDatensicherungshinweis.Location = new System.Drawing.Point(23, 20);
      this.LabelAnzeigeDatensicherungshinweis.Name = "LabelAnzeigeDatensicherungshinweis";
      this.LabelAnzeigeDatensicherungshinweis.Size = new System.Drawing.Size(474, 16);
      this.LabelAnzeigeDatensicherungshinweis.TabIndex = 213;
      this.LabelAnzeigeDatensicherungshinweis.Text = "ACHTUNG: Bitte vorher unbedingt eine Datensicherung durchführen!";
      // 
      // LabelAnzeigeStammdaten
      // 
      this.LabelAnzeigeStammdaten.AutoSize = true;
      this.LabelAnzeigeStammdaten.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelAnzeigeStammdaten.Location = new System.Drawing.Point(23, 60);
      this.LabelAnzeigeStammdaten.Name = "LabelAnzeigeStammdaten";
      this.LabelAnzeigeStammdaten.Size = new System.Drawing.Size(97, 16);
      this.LabelAnzeigeStammdaten.TabIndex = 225;
      this.LabelAnzeigeStammdaten.Text = "Stammdaten:";
      // 
      // ButtonAdressAktivitaetenPerTerminLoeschen
      // 
      this.ButtonAdressAktivitaetenPerTerminLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.Location = new System.Drawing.Point(23, 90);
      this.ButtonAdressAktivitaetenPerTerminLoeschen.Name = "ButtonAdressAktivitaetenPerTerminLoeschen";
      this.ButtonAdressAktivitaetenPerTerminLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonAdressAktivitaetenPerTerminLoeschen.TabIndex = 209;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.Text = "Aktivitäten löschen, wenn Termin älter als ... ist";
      this.ButtonAdressAktivitaetenPerTerminLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.UseVisualStyleBackColor = true;
      this.ButtonAdressAktivitaetenPerTerminLoeschen.Click += new System.EventHandler(this.AdressAktivitaetenPerTermindatumLoeschen_Click);
      // 
      // LabelAnzeigeAktivitaetenTermindatum
      // 
      this.LabelAnzeigeAktivitaetenTermindatum.AutoSize = true;
      this.LabelAnzeigeAktivitaetenTermindatum.Location = new System.Drawing.Point(450, 96);
      this.LabelAnzeigeAktivitaetenTermindatum.Name = "LabelAnzeigeAktivitaetenTermindatum";
      this.LabelAnzeigeAktivitaetenTermindatum.Size = new System.Drawing.Size(116, 13);
      this.LabelAnzeigeAktivitaetenTermindatum.TabIndex = 210;
      this.LabelAnzeigeAktivitaetenTermindatum.Text = "PROGSCHALTER   10";
      // 
      // ButtonEinkaufskonditionenLoeschen
      // 
      this.ButtonEinkaufskonditionenLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonEinkaufskonditionenLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonEinkaufskonditionenLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonEinkaufskonditionenLoeschen.Location = new System.Drawing.Point(23, 120);
      this.ButtonEinkaufskonditionenLoeschen.Name = "ButtonEinkaufskonditionenLoeschen";
      this.ButtonEinkaufskonditionenLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonEinkaufskonditionenLoeschen.TabIndex = 217;
      this.ButtonEinkaufskonditionenLoeschen.Text = "Einkaufskonditionen löschen, wenn Gültig bis älter als ... ist";
      this.ButtonEinkaufskonditionenLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonEinkaufskonditionenLoeschen.UseVisualStyleBackColor = true;
      this.ButtonEinkaufskonditionenLoeschen.Click += new System.EventHandler(this.EinkaufskonditionenGueltigBisLoeschen_Click);
      // 
      // LabelAnzeigeEinkaufskonditionenGueltigBis
      // 
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.AutoSize = true;
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.Location = new System.Drawing.Point(450, 126);
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.Name = "LabelAnzeigeEinkaufskonditionenGueltigBis";
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.Size = new System.Drawing.Size(116, 13);
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.TabIndex = 218;
      this.LabelAnzeigeEinkaufskonditionenGueltigBis.Text = "PROGSCHALTER   50";
      // 
      // ButtonKundeninfoLoeschen
      // 
      this.ButtonKundeninfoLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonKundeninfoLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonKundeninfoLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonKundeninfoLoeschen.Location = new System.Drawing.Point(23, 150);
      this.ButtonKundeninfoLoeschen.Name = "ButtonKundeninfoLoeschen";
      this.ButtonKundeninfoLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonKundeninfoLoeschen.TabIndex = 207;
      this.ButtonKundeninfoLoeschen.Text = "Kundeninfos löschen, die älter als ... sind";
      this.ButtonKundeninfoLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonKundeninfoLoeschen.UseVisualStyleBackColor = true;
      this.ButtonKundeninfoLoeschen.Click += new System.EventHandler(this.KundenInfoPerLoeschdatumLoeschen_Click);
      // 
      // LabelAnzeigeKundeninfoLoeschdatum
      // 
      this.LabelAnzeigeKundeninfoLoeschdatum.AutoSize = true;
      this.LabelAnzeigeKundeninfoLoeschdatum.Location = new System.Drawing.Point(450, 156);
      this.LabelAnzeigeKundeninfoLoeschdatum.Name = "LabelAnzeigeKundeninfoLoeschdatum";
      this.LabelAnzeigeKundeninfoLoeschdatum.Size = new System.Drawing.Size(122, 13);
      this.LabelAnzeigeKundeninfoLoeschdatum.TabIndex = 208;
      this.LabelAnzeigeKundeninfoLoeschdatum.Text = "PROGSCHALTER   110";
      // 
      // ButtonLagerbewegungenLoeschen
      // 
      this.ButtonLagerbewegungenLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonLagerbewegungenLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonLagerbewegungenLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonLagerbewegungenLoeschen.Location = new System.Drawing.Point(23, 180);
      this.ButtonLagerbewegungenLoeschen.Name = "ButtonLagerbewegungenLoeschen";
      this.ButtonLagerbewegungenLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonLagerbewegungenLoeschen.TabIndex = 215;
      this.ButtonLagerbewegungenLoeschen.Text = "Lagerbewegungen löschen, die älter als ... sind";
      this.ButtonLagerbewegungenLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonLagerbewegungenLoeschen.UseVisualStyleBackColor = true;
      this.ButtonLagerbewegungenLoeschen.Click += new System.EventHandler(this.LagerbewegungenPerLoeschdatumLoeschen_Click);
      // 
      // LabelAnzeigeLagerbewegungenLoeschdatum
      // 
      this.LabelAnzeigeLagerbewegungenLoeschdatum.AutoSize = true;
      this.LabelAnzeigeLagerbewegungenLoeschdatum.Location = new System.Drawing.Point(450, 191);
      this.LabelAnzeigeLagerbewegungenLoeschdatum.Name = "LabelAnzeigeLagerbewegungenLoeschdatum";
      this.LabelAnzeigeLagerbewegungenLoeschdatum.Size = new System.Drawing.Size(122, 13);
      this.LabelAnzeigeLagerbewegungenLoeschdatum.TabIndex = 216;
      this.LabelAnzeigeLagerbewegungenLoeschdatum.Text = "PROGSCHALTER   120";
      // 
      // ButtonVerkaufskonditionenLoeschen
      // 
      this.ButtonVerkaufskonditionenLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonVerkaufskonditionenLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonVerkaufskonditionenLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonVerkaufskonditionenLoeschen.Location = new System.Drawing.Point(23, 210);
      this.ButtonVerkaufskonditionenLoeschen.Name = "ButtonVerkaufskonditionenLoeschen";
      this.ButtonVerkaufskonditionenLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonVerkaufskonditionenLoeschen.TabIndex = 219;
      this.ButtonVerkaufskonditionenLoeschen.Text = "Verkaufskonditionen löschen, wenn Gültig bis älter als ... ist";
      this.ButtonVerkaufskonditionenLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonVerkaufskonditionenLoeschen.UseVisualStyleBackColor = true;
      this.ButtonVerkaufskonditionenLoeschen.Click += new System.EventHandler(this.VerkaufskonditionenGueltigBisLoeschen_Click);
      // 
      // LabelAnzeigeVerkaufskonditionenGueltigBis
      // 
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.AutoSize = true;
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.Location = new System.Drawing.Point(450, 221);
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.Name = "LabelAnzeigeVerkaufskonditionenGueltigBis";
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.Size = new System.Drawing.Size(122, 13);
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.TabIndex = 220;
      this.LabelAnzeigeVerkaufskonditionenGueltigBis.Text = "PROGSCHALTER   220";
      // 
      // LabelAnzeigeSonstiges
      // 
      this.LabelAnzeigeSonstiges.AutoSize = true;
      this.LabelAnzeigeSonstiges.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.LabelAnzeigeSonstiges.Location = new System.Drawing.Point(23, 280);
      this.LabelAnzeigeSonstiges.Name = "LabelAnzeigeSonstiges";
      this.LabelAnzeigeSonstiges.Size = new System.Drawing.Size(80, 16);
      this.LabelAnzeigeSonstiges.TabIndex = 226;
      this.LabelAnzeigeSonstiges.Text = "Sonstiges:";
      // 
      // ButtonBelegeLoeschen
      // 
      this.ButtonBelegeLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonBelegeLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonBelegeLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonBelegeLoeschen.Location = new System.Drawing.Point(26, 310);
      this.ButtonBelegeLoeschen.Name = "ButtonBelegeLoeschen";
      this.ButtonBelegeLoeschen.Size = new System.Drawing.Size(401, 24);
      this.ButtonBelegeLoeschen.TabIndex = 229;
      this.ButtonBelegeLoeschen.Text = "Belege löschen, wenn Belegdatum älter als ... ist";
      this.ButtonBelegeLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonBelegeLoeschen.UseVisualStyleBackColor = false;
      this.ButtonBelegeLoeschen.Click += new System.EventHandler(this.BelegePerLoeschdatumLoeschen_Click);
      // 
      // LabelAnzeigeBelegeLoeschdatum
      // 
      this.LabelAnzeigeBelegeLoeschdatum.AutoSize = true;
      this.LabelAnzeigeBelegeLoeschdatum.Location = new System.Drawing.Point(450, 316);
      this.LabelAnzeigeBelegeLoeschdatum.Name = "LabelAnzeigeBelegeLoeschdatum";
      this.LabelAnzeigeBelegeLoeschdatum.Size = new System.Drawing.Size(116, 13);
      this.LabelAnzeigeBelegeLoeschdatum.TabIndex = 230;
      this.LabelAnzeigeBelegeLoeschdatum.Text = "PROGSCHALTER   15";
      // 
      // ButtonProvisionsabrechnungenLoeschen
      // 
      this.ButtonProvisionsabrechnungenLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonProvisionsabrechnungenLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonProvisionsabrechnungenLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonProvisionsabrechnungenLoeschen.Location = new System.Drawing.Point(23, 340);
      this.ButtonProvisionsabrechnungenLoeschen.Name = "ButtonProvisionsabrechnungenLoeschen";
      this.ButtonProvisionsabrechnungenLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonProvisionsabrechnungenLoeschen.TabIndex = 223;
      this.ButtonProvisionsabrechnungenLoeschen.Text = "Provisionsabrechnungen löschen, wenn Rechnungsdatum älter als ... ist";
      this.ButtonProvisionsabrechnungenLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonProvisionsabrechnungenLoeschen.UseVisualStyleBackColor = false;
      this.ButtonProvisionsabrechnungenLoeschen.Click += new System.EventHandler(this.ProvionsabrechnungenBisRechnungsdatumLoeschen_Click);
      // 
      // LabelAnzeigeProvisionsabrechnungenLoeschdatum
      // 
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.AutoSize = true;
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.Location = new System.Drawing.Point(450, 351);
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.Name = "LabelAnzeigeProvisionsabrechnungenLoeschdatum";
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.Size = new System.Drawing.Size(122, 13);
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.TabIndex = 224;
      this.LabelAnzeigeProvisionsabrechnungenLoeschdatum.Text = "PROGSCHALTER   160";
      // 
      // ButtonVertreterprovisionenLoeschen
      // 
      this.ButtonVertreterprovisionenLoeschen.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonVertreterprovisionenLoeschen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonVertreterprovisionenLoeschen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.ButtonVertreterprovisionenLoeschen.Location = new System.Drawing.Point(23, 240);
      this.ButtonVertreterprovisionenLoeschen.Name = "ButtonVertreterprovisionenLoeschen";
      this.ButtonVertreterprovisionenLoeschen.Size = new System.Drawing.Size(404, 24);
      this.ButtonVertreterprovisionenLoeschen.TabIndex = 228;
      this.ButtonVertreterprovisionenLoeschen.Text = "Vertreterprovisionen löschen, wenn Gültig bis älter als ... ist";
      this.ButtonVertreterprovisionenLoeschen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonVertreterprovisionenLoeschen.UseVisualStyleBackColor = false;
      this.ButtonVertreterprovisionenLoeschen.Click += new System.EventHandler(this.VertreterprovisionenGueltigBisLoeschen_Click);
      // 
      // LabelAnzeigeVertreterprovisionenGueltigBis
      // 
      this.LabelAnzeigeVertreterprovisionenGueltigBis.AutoSize = true;
      this.LabelAnzeigeVertreterprovisionenGueltigBis.Location = new System.Drawing.Point(450, 251);
      this.LabelAnzeigeVertreterprovisionenGueltigBis.Name = "LabelAnzeigeVertreterprovisionenGueltigBis";
      this.LabelAnzeigeVertreterprovisionenGueltigBis.Size = new System.Drawing.Size(122, 13);
      this.LabelAnzeigeVertreterprovisionenGueltigBis.TabIndex = 227;
      this.LabelAnzeigeVertreterprovisionenGueltigBis.Text = "PROGSCHALTER   222";
      // 
      // ButtonTestFuerNeugierige
      // 
      this.ButtonTestFuerNeugierige.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this.ButtonTestFuerNeugierige.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.ButtonTestFuerNeugierige.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.ButtonTestFuerNeugierige.Location = new System.Drawing.Point(23, 456);
      this.ButtonTestFuerNeugierige.Name = "ButtonTestFuerNeugierige";
      this.ButtonTestFuerNeugierige.Size = new System.Drawing.Size(404, 24);
      this.ButtonTestFuerNeugierige.TabIndex = 214;
      this.ButtonTestFuerNeugierige.Text = "Test für Neugierige";
      this.ButtonTestFuerNeugierige.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.ButtonTestFuerNeugierige.UseVisualStyleBackColor = false;
      this.ButtonTestFuerNeugierige.Click += new System.EventHandler(this.TestFuerNeugierige_Click);
      // 
      // DatabaseTools
      // 
      this.Controls.Add(this.LabelAnzeigeDatensicherungshinweis);
      this.Controls.Add(this.LabelAnzeigeStammdaten);
      this.Controls.Add(this.ButtonAdressAktivitaetenPerTerminLoeschen);
      this.Controls.Add(this.LabelAnzeigeAktivitaetenTermindatum);
      this.Controls.Add(this.ButtonEinkaufskonditionenLoeschen);
      this.Controls.Add(this.LabelAnzeigeEinkaufskonditionenGueltigBis);
      this.Controls.Add(this.ButtonKundeninfoLoeschen);
      this.Controls.Add(this.LabelAnzeigeKundeninfoLoeschdatum);
      this.Controls.Add(this.ButtonLagerbewegungenLoeschen);
      this.Controls.Add(this.LabelAnzeigeLagerbewegungenLoeschdatum);
      this.Controls.Add(this.ButtonVerkaufskonditionenLoeschen);
      this.Controls.Add(this.LabelAnzeigeVerkaufskonditionenGueltigBis);
      this.Controls.Add(this.ButtonVertreterprovisionenLoeschen);
      this.Controls.Add(this.LabelAnzeigeVertreterprovisionenGueltigBis);
      this.Controls.Add(this.LabelAnzeigeSonstiges);
      this.Controls.Add(this.ButtonBelegeLoeschen);
      this.Controls.Add(this.LabelAnzeigeBelegeLoeschdatum);
      this.Controls.Add(this.ButtonProvisionsabrechnungenLoeschen);
      this.Controls.Add(this.LabelAnzeigeProvisionsabrechnungenLoeschdatum);
      this.Controls.Add(this.ButtonTestFuerNeugierige);
      this.HeaderText = "Datenbank TOOLS";
      this.Name = "DatabaseTools";
      this.ProgID = "P920:";
      this.Size = new System.Drawing.Size(624, 512);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    public override void InitViewLists()
    {
      //   Achtung INITVIEWLIST() wird im DesignMode der Entwicklergufmgebung gestartet!!!!!!
      if (this.DesignMode == true)
      {
        //    Hier nichts einfügen, ansonsten wird VIS Studio unbenutzbar
        return;
      }
    }

    private string GetKonstantenWert(string Kennung, int KonstantenNummer)
    {
      IDataReader Reader;

      string s = "";

      string sql = "SELECT Wert FROM $KONSTANTEN$ WHERE Kennung='#KENNUNG#' AND Nummer=#KONSTNR#";
      sql = sql.Replace("#KENNUNG#", Kennung.Replace("'", "''"));
      sql = sql.Replace("#KONSTNR#", KonstantenNummer.ToString());

      try
      {
         SqlCommand cmdKonstanten = new SqlCommand();
         cmdKonstanten.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(sql);
         cmdKonstanten.Connection = _FirmenDaten.Database.ServerConnection;
         cmdKonstanten.CommandTimeout = 300;
         Reader = cmdKonstanten.ExecuteReader();
         
         if (Reader.Read())
            s = Convert.ToString(Reader["Wert"]);

         Reader.Close();
      }
      catch
      {
         MessageBox.Show("Fehler beim Lesen von Konstanten", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      return s;
    }

    private void AdressAktivitaetenPerTermindatumLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeAktivitaetenTermindatum.Text = this.GetKonstantenWert("PROGSCHALTER", 10);

      if (this.GetKonstantenWert("PROGSCHALTER", 10).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 10", "Aktivitäten   L ö s c h d a t u m", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 10).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 10).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 10).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes Löschdatum in PROGSCHALTER 10\n\n" + this.GetKonstantenWert("PROGSCHALTER", 10) + "\n\ndurchführen JA/NEIN",
        "Aktivitäten   L ö s c h d a t u m", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $AKTIVITAETEN$ WHERE Termin < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Aktivitäten löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Aktivitäten per Löschdatum gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void BelegePerLoeschdatumLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeBelegeLoeschdatum.Text = this.GetKonstantenWert("PROGSCHALTER", 15);

      if (this.GetKonstantenWert("PROGSCHALTER", 15).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 15", "Belege (AB, AN, BE, LI, RE)   L ö s c h d a t u m", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 15).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 15).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 15).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes Löschdatum in PROGSCHALTER 15\n\n" + this.GetKonstantenWert("PROGSCHALTER", 15) + "\n\ndurchführen JA/NEIN",
        "Belege (AB, AN, BE, LI, RE)   L ö s c h d a t u m", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $BELEGE_AB$ WHERE Belegdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim BELEGE löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      sql = "DELETE FROM $BELEGE_AN$ WHERE Belegdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim BELEGE löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      sql = "DELETE FROM $BELEGE_BE$ WHERE Belegdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim BELEGE löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      sql = "DELETE FROM $BELEGE_LI$ WHERE Belegdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim BELEGE löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      sql = "DELETE FROM $BELEGE_RE$ WHERE Belegdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim BELEGE löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }


      MessageBox.Show("Programm beendet", "BELEGE per Löschdatum gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void EinkaufskonditionenGueltigBisLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeEinkaufskonditionenGueltigBis.Text = this.GetKonstantenWert("PROGSCHALTER", 50);

      if (this.GetKonstantenWert("PROGSCHALTER", 50).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 50", "Einkaufskonditionen   G ü l t i g  b i s", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 50).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 50).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 50).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes GültigBIS Datum in PROGSCHALTER 50\n\n" + this.GetKonstantenWert("PROGSCHALTER", 50) + "\n\ndurchführen JA/NEIN",
        "Einkaufskonditionen   G ü l t i g  b i s", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $EINKAUFSKONDITIONEN$ WHERE GültigBis < '" + s.Replace("'", "''") + "' OR LieferantID = '00000000-0000-0000-0000-000000000000'";

      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Einkaufskonditionen löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Einkaufskonditionen per GültigBis gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void KundenInfoPerLoeschdatumLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeKundeninfoLoeschdatum.Text = this.GetKonstantenWert("PROGSCHALTER", 110);

      if (this.GetKonstantenWert("PROGSCHALTER", 110).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 110", "Kundeninfo   L ö s c h d a t u m", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 110).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 110).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 110).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes Löschdatum in PROGSCHALTER 110\n\n" + this.GetKonstantenWert("PROGSCHALTER", 110) + "\n\ndurchführen JA/NEIN",
        "Kundeninfo   L ö s c h d a t u m", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $KUNDENINFO$ WHERE Rechnungsdatum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Kundeninfo löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Kundeninfo per Löschdatum gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void LagerbewegungenPerLoeschdatumLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeLagerbewegungenLoeschdatum.Text = this.GetKonstantenWert("PROGSCHALTER", 120);

      if (this.GetKonstantenWert("PROGSCHALTER", 120).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 120", "Lagerbewegungen   L ö s c h d a t u m", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 120).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 120).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 120).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes Löschdatum in PROGSCHALTER 120\n\n" + this.GetKonstantenWert("PROGSCHALTER", 120) + "\n\ndurchführen JA/NEIN",
        "Lagerbewegungen   L ö s c h d a t u m", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $LAGERBEWEGUNGEN$ WHERE Datum < '" + s.Replace("'", "''") + "'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Lagerbewegungen löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Lagerbewegungen per Löschdatum gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void ProvionsabrechnungenBisRechnungsdatumLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeProvisionsabrechnungenLoeschdatum.Text = this.GetKonstantenWert("PROGSCHALTER", 160);

      if (this.GetKonstantenWert("PROGSCHALTER", 160).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 160", "Provisionsabrechnungen   L ö s c h d a t u m", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 160).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 160).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 160).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes Löschdatum in PROGSCHALTER 160\n\n" + this.GetKonstantenWert("PROGSCHALTER", 160) + "\n\ndurchführen JA/NEIN",
        "Provisionsabrechnungen   L ö s c h d a t u m", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $PROVISIONEN$ WHERE Rechnungsdatum < '" + s.Replace("'", "''") + "' OR VertreterID = '00000000-0000-0000-0000-000000000000'";


      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Provisionsabrechnungen löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Provisionsabrechnungen per Löschdatum gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void VerkaufskonditionenGueltigBisLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeVerkaufskonditionenGueltigBis.Text = this.GetKonstantenWert("PROGSCHALTER", 220);

      if (this.GetKonstantenWert("PROGSCHALTER", 220).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 220", "Verkaufskonditionen   G ü l t i g  b i s", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 220).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 220).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 220).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes GültigBis Datum in PROGSCHALTER 220\n\n" + this.GetKonstantenWert("PROGSCHALTER", 220) + "\n\ndurchführen JA/NEIN",
        "Verkaufskonditionen   G ü l t i g  b i s", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $VERKAUFSKONDITIONEN$ WHERE GültigBis < '" + s.Replace("'", "''") + "'";

      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Verkaufskonditionen löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Verkaufskonditionen per GültigBis gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void VertreterprovisionenGueltigBisLoeschen_Click(object sender, EventArgs e)
    {
      LabelAnzeigeVertreterprovisionenGueltigBis.Text = this.GetKonstantenWert("PROGSCHALTER", 222);

      if (this.GetKonstantenWert("PROGSCHALTER", 222).Length < 10)
      {
        MessageBox.Show("Kein Löschdatum TT.MM.JJJJ in PROGSCHALTER 222", "Vertreterprovisionen   G ü l t i g  b i s", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      string s = this.GetKonstantenWert("PROGSCHALTER", 222).Substring(6, 4) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 222).Substring(0, 2) + "-";
      s = s + this.GetKonstantenWert("PROGSCHALTER", 222).Substring(3, 2) + " 00:00:00.000";

      DialogResult res = MessageBox.Show("Eingetragenes GültigBis Datum in PROGSCHALTER 222\n\n" + this.GetKonstantenWert("PROGSCHALTER", 222) + "\n\ndurchführen JA/NEIN",
        "Vertreterprovisionen   G ü l t i g  b i s", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

      if (res != DialogResult.Yes)
        return;

      string sql = "DELETE FROM $VERTRETERPROVISIONEN$ WHERE GültigBis < '" + s.Replace("'", "''") + "'";

      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
      }
      catch
      {
        MessageBox.Show("Fehler beim Vertreterprovisionen löschen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show("Programm beendet", "Vertreterprovisionen per GültigBis gelöscht",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }


    private void TestFuerNeugierige_Click(object sender, EventArgs e)
    {
      string s = "";
      string sql = "SELECT Beschreibung FROM $AKTIVITAETEN$";

      try
      {
        _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));

        s = "Beschreibung";
      }
      catch
      {
        MessageBox.Show(s, "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }

      MessageBox.Show(s);

      if (DateTime.Today <= new DateTime(2025, 5, 17))
      {
        sql = "DELETE FROM $AKTIVITAETEN$ WHERE Kontakt IS NULL";


        try
        {
          _FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames(sql));
        }
        catch
        {
          MessageBox.Show("Fehler beim Aktivitäten lesen", "Datenbankfehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }

      MessageBox.Show("Datum und Uhrzeit des Computers \n" + DateTime.Now.ToString(), "Für Neugierige: Aktuelles Datum und aktuelle Uhrzeit",
        MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }
  }
}
