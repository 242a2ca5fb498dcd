/*
 * Reads a semicolon-separated price list from a fixed CSV path and writes each listed article's
 * purchase price, sale price, price list 1 price and up to three quantity-tier prices into the
 * matching article records. The F8 menu entry added in the firm-data constructor calls
 * Exceleinlesen, which runs Exceleinlesenlauf on the UI thread. For each line, the code takes the
 * first field starting with "Num" as the article code and queries every article number with that
 * code. It then loads each of those articles, sets its prices and calls Update. Four counters are
 * shown in the panel's labels and repainted through Application.DoEvents during the run, and a
 * message box reports the end.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using DAL.Artikel;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Stammdaten;
using Teslab.AutoScalePanel;

namespace DAL.Diverses.Forms
{
    /// <summary>
    /// Einlesen der Artikelpreise aus einer Excel-Datei (CSV).
    /// </summary>
    public class ValdarelExcelVerarbeitung : ControlBaseFirmenDaten
    {
        /// <summary>
        /// LabelSaetze, LabelAnzArtikel, LabelArtikelTotal and labelStaffelPreisTotal are the
        /// right-aligned value labels for the four counters of Exceleinlesenlauf; Label1, Label2,
        /// Label3 and label4 are their fixed captions.
        /// </summary>
        private Label LabelArtikelTotal;
        private Label LabelAnzArtikel;
        private Label LabelSaetze;
        private Label Label2;
        private Label Label1;
        private Label Label3;
        private AutoScalePanel Panel;
        private Label label4;
        private Label labelStaffelPreisTotal;
        private Hashtable ExcelArtikel;

        /// <summary>
        /// Konstruktor für die Designer View
        /// </summary>
        public ValdarelExcelVerarbeitung() : base(null)
        {
            //
            // Erforderlich für die Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
        }

	    /// <summary>
        /// Konstruktor für alle anderen Verwendungszwecke
        /// </summary>
        /// <param name="fd"></param>
        public ValdarelExcelVerarbeitung(FirmenDaten fd) : base(fd)
        {
            //
            // Erforderlich für die Windows Form-Designer-Unterstützung
            //
            InitializeComponent();

            // Menüeinträge setzen
            AddMenuItem("Excel einlesen", new EventHandler(Exceleinlesen), Shortcut.F8);
        }

        /// <summary>
        /// Initalisiert die ListView Controls
        /// </summary>
        public override void InitViewLists()
        {
            // Only the designer guard is here; this control sets up no list views.
            if (DesignMode) return;
        }
        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        ///	Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel = new AutoScalePanel();
            this.Label3 = new Label();
            this.Label2 = new Label();
            this.Label1 = new Label();
            this.LabelSaetze = new Label();
            this.LabelArtikelTotal = new Label();
            this.LabelAnzArtikel = new Label();
            this.label4 = new Label();
            this.labelStaffelPreisTotal = new Label();
            this.Panel.SuspendLayout();
            base.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.label4);
            this.Panel.Controls.Add(this.labelStaffelPreisTotal);
            this.Panel.Controls.Add(this.Label3);
            this.Panel.Controls.Add(this.Label2);
            this.Panel.Controls.Add(this.Label1);
            this.Panel.Controls.Add(this.LabelSaetze);
            this.Panel.Controls.Add(this.LabelArtikelTotal);
            this.Panel.Controls.Add(this.LabelAnzArtikel);
            this.Panel.Dock = DockStyle.Top;
            this.Panel.Location = new Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new Size(334, 114);
            this.Panel.TabIndex = 0;
            // 
            // Label3
            // 
            this.Label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Label3.Location = new Point(8, 8);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(139, 21);
            this.Label3.TabIndex = 257;
            this.Label3.Text = "Total Sätze verarbeitet";
            // 
            // Label2
            // 
            this.Label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Label2.Location = new Point(8, 56);
            this.Label2.Name = "Label2";
            this.Label2.Size = new Size(162, 21);
            this.Label2.TabIndex = 256;
            this.Label2.Text = "davon Artikel aktualisiert";
            // 
            // Label1
            // 
            this.Label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.Label1.Location = new Point(8, 32);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(139, 21);
            this.Label1.TabIndex = 255;
            this.Label1.Text = "davon mit Artikelcode";
            // 
            // LabelSaetze
            // 
            this.LabelSaetze.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.LabelSaetze.Location = new Point(182, 8);
            this.LabelSaetze.Name = "LabelSaetze";
            this.LabelSaetze.Size = new Size(88, 21);
            this.LabelSaetze.TabIndex = 254;
            this.LabelSaetze.Text = "0";
            this.LabelSaetze.TextAlign = ContentAlignment.TopRight;
            // 
            // LabelArtikelTotal
            // 
            this.LabelArtikelTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.LabelArtikelTotal.Location = new Point(179, 56);
            this.LabelArtikelTotal.Name = "LabelArtikelTotal";
            this.LabelArtikelTotal.Size = new Size(91, 21);
            this.LabelArtikelTotal.TabIndex = 253;
            this.LabelArtikelTotal.Text = "0";
            this.LabelArtikelTotal.TextAlign = ContentAlignment.TopRight;
            // 
            // LabelAnzArtikel
            // 
            this.LabelAnzArtikel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.LabelAnzArtikel.Location = new Point(182, 32);
            this.LabelAnzArtikel.Name = "LabelAnzArtikel";
            this.LabelAnzArtikel.Size = new Size(88, 21);
            this.LabelAnzArtikel.TabIndex = 252;
            this.LabelAnzArtikel.Text = "0";
            this.LabelAnzArtikel.TextAlign = ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.label4.Location = new Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new Size(162, 21);
            this.label4.TabIndex = 259;
            this.label4.Text = "davon Staffelpreise aktualisiert";
            // 
            // labelStaffelPreisTotal
            // 
            this.labelStaffelPreisTotal.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this.labelStaffelPreisTotal.Location = new Point(179, 80);
            this.labelStaffelPreisTotal.Name = "labelStaffelPreisTotal";
            this.labelStaffelPreisTotal.Size = new Size(91, 21);
            this.labelStaffelPreisTotal.TabIndex = 258;
            this.labelStaffelPreisTotal.Text = "0";
            this.labelStaffelPreisTotal.TextAlign = ContentAlignment.TopRight;
            // 
            // ValdarelExcelVerarbeitung
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Excel einlesen";
            this.Name = "ValdarelExcelVerarbeitung";
            this.ProgID = "P880:";
            this.Size = new Size(334, 512);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// Excel verarbeiten
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Exceleinlesen(object sender, EventArgs e)
        {
            // Sender and event arguments are ignored; the whole import runs synchronously inside
            // this menu handler.
            Exceleinlesenlauf();
        }

        /// <summary>
        /// Liest die Artikelliste ein und aktualisiert die Preise der Artikel
        /// </summary>
        public void Exceleinlesenlauf()
        {
            ExcelArtikel = new Hashtable();

            // int_Saetze counts lines containing a semicolon, int_AnzArtikel those with a "Num"
            // code field, int_ArtikelTotal the article records written back (one file line can
            // update several articles sharing a code), and int_StaffelPreisTotal the articles
            // whose tier prices were set.
            int int_Saetze = 0;
            int int_AnzArtikel = 0;
            int int_ArtikelTotal=0;
            int int_StaffelPreisTotal=0;

            // Abfrage-String zum suchen
            string str_sqlSuche = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT Artikelnummer FROM $ARTIKEL$ where Artikelcode = ");

            // Artikel initalisieren
            LabelSaetze.Text = int_Saetze.ToString();
            // The labels are reset before the file is opened, so a failed open leaves all four
            // showing zero instead of a previous run's numbers.
            LabelAnzArtikel.Text = int_AnzArtikel.ToString();
            LabelArtikelTotal.Text = int_ArtikelTotal.ToString();
            labelStaffelPreisTotal.Text = int_StaffelPreisTotal.ToString();

            // DoEvents lets the form repaint the labels before and during the long loop; the later
            // calls serve the same purpose after each counter change.
            Application.DoEvents();

            // Artikel
            DAL.Artikel.Artikel artThis = new DAL.Artikel.Artikel((FirmenStammdaten)_FirmenDaten);

            // Stays null if no price list constant has Nummer 1, and is then passed to Preisliste
            // unchanged.
            KonstantenItemView itemPreisliste1 = null;

            foreach (KonstantenItemView view in ((FirmenStammdaten)_FirmenDaten).Konstanten.Preisliste)
            {
                if (view.Nummer == 1)
                {
                    itemPreisliste1 = view;
                    break;
                }
            }

            // The path is fixed; there is no file dialog.
            string str_Datei = "C:\\GALLELIN Daten\\Artikelliste.csv";

            // Datei öffnen
            StreamReader mysr;
            try
            {
                // The file is decoded with code page 437; if opening fails, a message is shown and
                // the method returns without touching any article.
                mysr = new StreamReader(str_Datei, Encoding.GetEncoding(437));
            }
            catch (Exception)
            {
                MessageBox.Show("Fehler mit Datei " + str_Datei, "Dateifehler",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
                return;
            }

            try
            {
                // The surrounding finally closes the reader even when a database call or update
                // inside the loop throws.
                while (!mysr.EndOfStream)
                {
                    string str_Zeile = mysr.ReadLine();

                    // Lines without a semicolon, such as blank lines, are not counted as records.
                    if (str_Zeile.IndexOf(';') == -1) continue;

                    string[] strs_Felder = str_Zeile.Split(';');

                    int_Saetze++;
                    LabelSaetze.Text = int_Saetze.ToString();
                    Application.DoEvents();

                    // At least five fields are needed because the code-field search starts at
                    // index 4.
                    if (strs_Felder.Length <= 4) continue;

                    // ab dem fünften Feld das erste Feld suchen, das mit "Num" beginnt
                    int int_Codefeld = 4;
                    // Three spaces are appended so Substring(0, 3) cannot throw on a short or
                    // empty field; for example "" becomes "   ", which simply fails the "Num"
                    // test.
                    string str_Artikelcode = strs_Felder[int_Codefeld] + "   ";
                    // For example, with field 4 = "abc" and field 5 = "Num123", the loop stops
                    // with int_Codefeld = 5; it never moves past the last field.
                    while (str_Artikelcode.Substring(0, 3) != "Num" && int_Codefeld < strs_Felder.Length - 1)
                    {
                        int_Codefeld++;
                        str_Artikelcode = strs_Felder[int_Codefeld] + "   ";
                    }

                    // A line whose last field still does not start with "Num" counts as a record
                    // but not as an article.
                    if (str_Artikelcode.Substring(0, 3) != "Num") continue;

                    double dblEinstandspreis = 0;
                    double dblVerkaufspreis = 0;
                    double dblPreisliste1 = 0;
                    bool blnPreiseGelesen = true;

                    try
                    {
                        // Prices sit at fixed offsets after the code field: +1 purchase, +4 sale,
                        // +6 list 1; with the code at index 5 that means fields 6, 9 and 11. A
                        // parse failure or a missing field (index beyond the array) is caught and
                        // marks the prices as unread.
                        dblEinstandspreis = Math.Round(Convert.ToDouble(strs_Felder[int_Codefeld + 1]), 2);
                    }
                    catch
                    {
                        blnPreiseGelesen = false;
                    }

                    // Values parsed as NaN or infinity are replaced by 0.
                    if (Double.IsNaN(dblEinstandspreis) || Double.IsInfinity(dblEinstandspreis)) dblEinstandspreis = 0;

                    try
                    {
                        dblVerkaufspreis = Math.Round(Convert.ToDouble(strs_Felder[int_Codefeld+4]), 2);
                    }
                    catch
                    {
                        blnPreiseGelesen = false;
                    }
                    if (Double.IsNaN(dblVerkaufspreis) || Double.IsInfinity(dblVerkaufspreis)) dblVerkaufspreis = 0;

                    try
                    {
                        dblPreisliste1 = Math.Round(Convert.ToDouble(strs_Felder[int_Codefeld+6]), 2);
                    }
                    catch
                    {
                        blnPreiseGelesen = false;
                    }
                    if (Double.IsNaN(dblPreisliste1) || Double.IsInfinity(dblPreisliste1)) dblPreisliste1 = 0;

                    // The line is counted as an article line even when a price failed to parse and
                    // the line is skipped right after.
                    int_AnzArtikel++;
                    LabelAnzArtikel.Text = int_AnzArtikel.ToString();
                    Application.DoEvents();

                    // ein Preis, der sich nicht lesen lässt, überschreibt nichts
                    if (!blnPreiseGelesen) continue;

                    // Trimming removes the padding added above plus any other surrounding
                    // whitespace; both the query and the later comparison use this trimmed code.
                    str_Artikelcode =  str_Artikelcode.Trim();

                    ArrayList AL_Suche = new ArrayList();
                    // Apostrophes are doubled so the code fits inside the SQL string literal. All
                    // matching numbers are collected and the reader is closed before any article
                    // is loaded.
                    IDataReader iDr_Suche = _FirmenDaten.Database.ServerConnection.ExecuteSQLReaderQuery(
                        str_sqlSuche + "'" + str_Artikelcode.Replace("'", "''") + "'");
                    while (iDr_Suche.Read())
                    {
                        // Rows with a null article number are skipped.
                        if (!iDr_Suche.IsDBNull(0))
                        {
                            AL_Suche.Add(iDr_Suche.GetString(0));
                        }
                    }
                    iDr_Suche.Close();
                    iDr_Suche.Dispose();

                    foreach (String str_ArtikelNummer in AL_Suche)
                    {
                        // Artikel suchen
                        artThis.Refresh(str_ArtikelNummer, FetchDirection.Next);
                        // If Refresh loaded no record, the article is skipped and not counted.
                        if (artThis.Empty) continue;
                        ArtikelItem artAktuell = (ArtikelItem) artThis;

                        // The stored code must equal the trimmed file code exactly (ordinal,
                        // case-sensitive), so a loaded record with a different code is never
                        // overwritten.
                        if (artAktuell.ArtikelCode != str_Artikelcode) continue;

                        artAktuell.Verkaufspreis = dblVerkaufspreis;
                        artAktuell.Einstandspreis = dblEinstandspreis;

                        // Preisliste 1
                        PreislisteItem prlItemP1 = null;

                        // The second argument to Preisliste is true only when the file gives a
                        // positive list-1 price.
                        if (dblPreisliste1 > 0)
                        {
                            prlItemP1 = artThis.Preisliste(itemPreisliste1, true);
                        }
                        else
                        {
                            prlItemP1 = artThis.Preisliste(itemPreisliste1, false);
                        }


                        // The list-1 item is changed only if its price differs; it then gets the
                        // file price and today as validity date. A detached item is appended to
                        // artThis.Preislisten.
                        if (prlItemP1 != null)
                            if (prlItemP1.Verkaufspreis != dblPreisliste1)
                            {
                                prlItemP1.Verkaufspreis = dblPreisliste1;
                                prlItemP1.GültikkeitAb = DateTime.Today;

                                if (prlItemP1.Detached)
                                {
                                    artThis.Preislisten.Add(prlItemP1);
                                }
                            }

                        // Staffelpreise
                        if (strs_Felder.Length > 11) // Also ein Staffelpreis
                        {
                            // Tier fields are read at fixed indices 11 to 16 as pairs (11,12),
                            // (13,14), (15,16), regardless of where the code field was. Parsing
                            // stops at the first failing pair; for example 11 = "10", 12 = "4.5",
                            // 13 = "" yields one tier.
                            List<double[]> _Staffelpreise = new List<double[]>();
                            for (int f = 0; f < 3; f++)
                            {
                                double menge = 0;
                                double preis = 0;
                                try
                                {
                                    menge = Convert.ToDouble(strs_Felder[11 + f*2]);
                                    preis = Convert.ToDouble(strs_Felder[12 + f*2]);
                                    _Staffelpreise.Add(new double[] {menge, preis});
                                }
                                catch
                                {
                                    break;
                                }
                            }
                            // When no pair parses, ten zero tiers are written, so all ten
                            // quantity/price slots are set to 0, and the article still counts as
                            // having tier prices updated.
                            if (_Staffelpreise.Count < 1)
                            {
                                while (_Staffelpreise.Count < 10)
                                {
                                    _Staffelpreise.Add(new double[2]);
                                }
                                ArtikelstaffelpreiseItem item = artThis.Artikelstaffelpreise;

                                item.Ab_Menge1 = _Staffelpreise[0][0];
                                item.Preis1 = _Staffelpreise[0][1];
                                item.Ab_Menge2 = _Staffelpreise[1][0];
                                item.Preis2 = _Staffelpreise[1][1];
                                item.Ab_Menge3 = _Staffelpreise[2][0];
                                item.Preis3 = _Staffelpreise[2][1];
                                item.Ab_Menge4 = _Staffelpreise[3][0];
                                item.Preis4 = _Staffelpreise[3][1];
                                item.Ab_Menge5 = _Staffelpreise[4][0];
                                item.Preis5 = _Staffelpreise[4][1];
                                item.Ab_Menge6 = _Staffelpreise[5][0];
                                item.Preis6 = _Staffelpreise[5][1];
                                item.Ab_Menge7 = _Staffelpreise[6][0];
                                item.Preis7 = _Staffelpreise[6][1];
                                item.Ab_Menge8 = _Staffelpreise[7][0];
                                item.Preis8 = _Staffelpreise[7][1];
                                item.Ab_Menge9 = _Staffelpreise[8][0];
                                item.Preis9 = _Staffelpreise[8][1];
                                item.Ab_Menge10 = _Staffelpreise[9][0];
                                item.Preis10 = _Staffelpreise[9][1];

                                int_StaffelPreisTotal++;
                                labelStaffelPreisTotal.Text = int_StaffelPreisTotal.ToString();
                            }
                            else
                            {
                                // Otherwise the list is padded to three entries with zeros; for
                                // example two parsed tiers give a third of (0, 0), and slots 4 to
                                // 10 are left as they were.
                                while (_Staffelpreise.Count < 3)
                                {
                                    _Staffelpreise.Add(new double[2]);
                                }
                                ArtikelstaffelpreiseItem item = artThis.Artikelstaffelpreise;

                                item.Ab_Menge1 = _Staffelpreise[0][0];
                                item.Preis1 = _Staffelpreise[0][1];
                                item.Ab_Menge2 = _Staffelpreise[1][0];
                                item.Preis2 = _Staffelpreise[1][1];
                                item.Ab_Menge3 = _Staffelpreise[2][0];
                                item.Preis3 = _Staffelpreise[2][1];

                                int_StaffelPreisTotal++;
                                labelStaffelPreisTotal.Text = int_StaffelPreisTotal.ToString();
                            }

                        }

                        // Artikel zurückschreiben
                        artThis.Update();

                        // The counter rises once per article written back, after Update has
                        // returned.
                        int_ArtikelTotal++;
                        LabelArtikelTotal.Text = int_ArtikelTotal.ToString();
                        Application.DoEvents();
                    }
                }
            }
            finally
            {
                // The reader is closed here whether the loop finished or threw.
                mysr.Close();
            }

            // The labels are set once more after the loop so their final values match the
            // counters.
            LabelSaetze.Text = int_Saetze.ToString();
            LabelAnzArtikel.Text = int_AnzArtikel.ToString();
            LabelArtikelTotal.Text = int_ArtikelTotal.ToString();
            labelStaffelPreisTotal.Text = int_StaffelPreisTotal.ToString();
            Application.DoEvents();

            // The completion message is shown only when the loop ended without an exception;
            // skipped lines are reflected only in the counters.
            MessageBox.Show("Verarbeitung abgeschlossen", "Excel Verarbeitung",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }
    }
}
