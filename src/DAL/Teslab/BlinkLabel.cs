using System.Drawing;
using System.Windows.Forms;

namespace Teslab.BlinkLabel
{
	/// <summary>
	/// Ein Label, dessen Schrift blinkt: solange Blinken gesetzt und es sichtbar ist, wechselt sie zwischen ForeColor und BlinkFarbe.
	/// </summary>
	public class BlinkLabel : Label
	{
		private readonly Timer timer = new Timer { Interval = 500 };
		private Color farbe;

		public BlinkLabel()
		{
			farbe = base.ForeColor;
			timer.Tick += (sender, e) => base.ForeColor = Blinken && Visible && base.ForeColor == farbe ? BlinkFarbe : farbe;
			timer.Start();
		}

		public bool Blinken { get; set; }
		public Color BlinkFarbe { get; set; }

		public override Color ForeColor
		{
			get => farbe;
			set => base.ForeColor = farbe = value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
