using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GalleLin.Tests
{
	public class FensterTests
	{
		[Fact]
		public void HauptfensterZeigtDieDreiProgrammteileUndExcelEinlesenAufF8()
		{
			using (var firma = new Firma())
			using (Form fenster = Program.Hauptfenster(firma.Daten))
			{
				TabControl karten = fenster.Controls.OfType<TabControl>().Single();
				Assert.Equal(new[] { "P910: Datenbank überprüfen", "P920: Datenbank TOOLS", "P880: Excel einlesen" }, karten.TabPages.Cast<TabPage>().Select(k => k.Text));
				MenuItem excel = fenster.Menu.MenuItems.Cast<MenuItem>().Single();
				Assert.Equal("Excel einlesen", excel.Text);
				Assert.Equal(Shortcut.F8, excel.Shortcut);
			}
		}

		[Fact]
		public void StartAufBestehenderDatenbankLegtKeineTabellenNeuAn()
		{
			using (var firma = new Firma())
			{
				firma.Sql("INSERT INTO $KONSTANTEN$ (ID, Kennung) VALUES (NEWID(), 'DA')");
				var wieder = Program.Oeffnen("SqlServerStandIn", "Data Source=" + firma.Datei, "T1_");
				Assert.Equal(1L, wieder.Database.ServerConnection.ExecuteScalar("SELECT count(*) FROM T1_KONSTANTEN"));
				wieder.Database.ServerConnection.Dispose();
			}
		}
	}
}
