/*
 * Groups six width/height pairs for laying out entries; FTUIUtil builds and reorients these
 * values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.FilmTool
{
	public struct SBLAYOUT
	{
		public Size _EntrySize;
		public Size _EntryBorder;
		public Size _EntryBuffer;
		public Size _EntryBookends;
		public Size _EntryCurIdx;
		public Size _EntryCurIdxBuf;
	}
}	//  of  namespace Galdero.FilmTool
