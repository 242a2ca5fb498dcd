using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DAL.Firmendaten;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Basis der Programmteile: die Firmendaten, Kopfzeile (ProgID, HeaderText) und die Menüeinträge für das Hauptfenster.
	/// </summary>
	public class ControlBaseFirmenDaten : UserControl
	{
		protected FirmenDaten _FirmenDaten;

		public ControlBaseFirmenDaten(FirmenDaten fd)
		{
			_FirmenDaten = fd;
		}

		public string HeaderText { get; set; }
		public string ProgID { get; set; }
		public List<MenuItem> MenuItems { get; } = new List<MenuItem>();

		public virtual void InitViewLists()
		{
		}

		protected void AddMenuItem(string text, EventHandler click, Shortcut shortcut)
		{
			MenuItems.Add(new MenuItem(text, click, shortcut));
		}
	}
}
