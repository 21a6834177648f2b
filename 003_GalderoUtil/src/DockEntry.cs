/*
 * Pairs a dockable with the panels, splitter and modeless form that host it, tied to one dock
 * manager. Static helpers either build an entry or find an undocked one by a long id that can
 * arrive boxed in a control tag.
 */
using System;

using System.Windows.Forms;

namespace Galdero.Util
{
	public class DockEntry
	{
		public IDockable			DOCKABLE		= null;
		public PanelEx				PANELTOP		= null;
		public Splitter				SPLITTER		= null;
		public PanelEx				PANELBOTTOM		= null;
		public ModelessForm			MODELESS		= null;

		protected IDockManager			_dockmgr = null;
		public IDockManager DockMgr
		{
			get { return _dockmgr; }
		}
		
		///////////////////////////

		public DockEntry(IDockManager dockmgr)
		{
			_dockmgr = dockmgr;
		}

		public static DockEntry EntryFromUndockedTag(IDockManager dockmgr, object tag)
		{
			try
			{
				if (tag == null)
					return null;

				// Unboxing needs a boxed long exactly, so a boxed int throws; the catch logs it
				// and returns null.
				DockEntry ret = EntryFromUndockedID(dockmgr, (long)tag);

				return ret;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public static DockEntry EntryFromUndockedID(IDockManager dockmgr, long viewpane_id)
		{
			if (viewpane_id < 0)
				return null;

			if (dockmgr == null)
				return null;

			DockEntry ret = (DockEntry)dockmgr.Undocked.SafeGetObj(viewpane_id);

			return ret;
		}

		static public DockEntry MakeDockEntry(IDockManager dockmgr, IDockable dockme)
		{
			if (dockmgr == null)
				return null;

			if (dockme == null)
				return null;

			DockEntry de = new DockEntry(dockmgr);

			de.DOCKABLE = dockme;

			return de;
		}
		public static DockEntry MakeDockEntry(IDockManager dockmgr, IDockable dockme, string str_tab_type)
		{
			if (dockmgr == null)
				return null;

			if (str_tab_type == null || str_tab_type.Length < 1)
				return null;


			// The manager is told about the tab before the null check on dockme in the other
			// overload, so a null dockable still reaches HandleFreshTab but yields no entry.
			dockmgr.HandleFreshTab(str_tab_type, dockme);

			DockEntry de = MakeDockEntry(dockmgr, dockme);
			return de;
		}

	}
}
