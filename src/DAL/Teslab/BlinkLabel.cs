using System.Drawing;
using System.Windows.Forms;

namespace Teslab.BlinkLabel
{
	/// <summary>
	/// Ein Label, dessen Schrift blinkt: solange Blinken gesetzt und es sichtbar ist, wird sie alle 500 ms abwechselnd
	/// in BlinkFarbe gezeigt und nicht gezeigt.
	/// </summary>
	public class BlinkLabel : Label
	{
		private readonly Timer timer = new Timer { Interval = 500 };
		private bool verborgen;

		public BlinkLabel()
		{
			timer.Tick += (sender, e) =>
			{
				verborgen = Blinken && Visible && !verborgen;
				Invalidate();
			};
			timer.Start();
		}

		public bool Blinken { get; set; }
		public Color BlinkFarbe { get; set; }

		// auch in einem Fenster, das ein Meldungsfenster sperrt, in der Farbe, nicht grau
		protected override void OnPaint(PaintEventArgs e)
		{
			if (!verborgen)
				TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Blinken ? BlinkFarbe : ForeColor, TextFormatFlags.WordBreak);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
