/*
 * Builds SBLAYOUT values and derives horizontal and vertical variants from an existing one. The
 * two builders copy six size pairs straight into a new struct. MakeHorizLayout and MakeVertLayout
 * take the original and a second layout by value, overwrite every field of that second copy from
 * the original, and return it. So the incoming contents of damage never reach the result, and the
 * caller's variables are not changed.
 */
using System.Drawing;

using Infragistics.Win.UltraWinGrid;

namespace Galdero.FilmTool
{
	public class FTUIUtil
	{
		protected FTUIUtil()
		{

		}


		// SBDrawing Helpers

		public static SBLAYOUT SBLayoutFromSizes( Size entrysize, Size entrybuffer, Size entryborder, Size entrybookends, Size entrycuridx, Size entrycuridxbuf )
		{
			SBLAYOUT slf;
			slf._EntrySize = entrysize;
			slf._EntryBuffer = entrybuffer;
			slf._EntryBorder = entryborder; 
			slf._EntryBookends = entrybookends;
			slf._EntryCurIdx = entrycuridx;
			slf._EntryCurIdxBuf = entrycuridxbuf;					// A fixed area surrounding _EntryCurIdx
			return slf;
		}

		public static SBLAYOUT SBLayoutFromInts( int entrysizeX, int entrysizeY, int entrybufferX, int entrybufferY, int entryborderX, int entryborderY, 
												 int entrybookendsX, int entrybookendsY, int entrycuridxX, int entrycuridxY, int entrycuridxbufX, int entrycuridxbufY )
		{
			SBLAYOUT slf;
			slf._EntrySize = new Size(entrysizeX, entrysizeY);
			slf._EntryBuffer = new Size(entrybufferX, entrybufferY);
			slf._EntryBorder = new Size(entryborderX, entryborderY); 
			slf._EntryBookends = new Size(entrybookendsX, entrybookendsY);
			slf._EntryCurIdx = new Size(entrycuridxX, entrycuridxY);
			slf._EntryCurIdxBuf = new Size(entrycuridxbufX, entrycuridxbufY);					// A fixed area surrounding _EntryCurIdx
			return slf;
		}

		/// <summary>
		/// Sizes, border and bookends are kept as they are; only buffer width and index-buffer
		/// height are zeroed. For example, buffer 5x3 and index buffer 2x4 become 0x3 and 2x0.
		/// </summary>
		public static SBLAYOUT MakeHorizLayout(SBLAYOUT orig, SBLAYOUT damage)
		{
			damage._EntrySize = orig._EntrySize;
			damage._EntryCurIdx = orig._EntryCurIdx;
			damage._EntryBorder = orig._EntryBorder;
			damage._EntryBookends = orig._EntryBookends;
			damage._EntryBuffer.Width = 0;
			damage._EntryBuffer.Height = orig._EntryBuffer.Height;
			damage._EntryCurIdxBuf.Width = orig._EntryCurIdxBuf.Width;
			damage._EntryCurIdxBuf.Height = 0;

			return damage;
		}

		/// <summary>
		/// Swaps width and height of the entry and index sizes and zeroes the opposite buffer
		/// components. For example, entry 40x20 becomes 20x40, buffer 5x3 becomes 5x0, and index
		/// buffer 2x4 becomes 0x4.
		/// </summary>
		public static SBLAYOUT MakeVertLayout(SBLAYOUT orig, SBLAYOUT damage)
		{
			damage._EntrySize.Width = orig._EntrySize.Height;				// So an H+W -> W+H for just the ENTRIES
			damage._EntrySize.Height = orig._EntrySize.Width;
			damage._EntryCurIdx.Width = orig._EntryCurIdx.Height;			// So an H+W -> W+H for just the IDX's
			damage._EntryCurIdx.Height = orig._EntryCurIdx.Width;
			damage._EntryBorder = orig._EntryBorder;
			damage._EntryBookends = orig._EntryBookends;
			damage._EntryBuffer.Width = orig._EntryBuffer.Width;
			damage._EntryBuffer.Height = 0;
			damage._EntryCurIdxBuf.Width = 0;
			damage._EntryCurIdxBuf.Height = orig._EntryCurIdxBuf.Height;

			return damage;
		}
	}
}
