/*
 * Label control; parsing and drawing are inherited whole from DrawText.
 */
namespace Galdero.Util.Report
{
	public class DrawLabel : DrawText
	{
		public DrawLabel() {}
	}
}
