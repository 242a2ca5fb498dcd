using System.Windows.Forms;

namespace Teslab.AutoScalePanel
{
	/// <summary>
	/// Teslabs Panel; die Programmteile nutzen nur, was Panel hat.
	/// </summary>
	public class AutoScalePanel : Panel
	{
	}
}
