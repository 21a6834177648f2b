using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using Galdero.Compress;

namespace Galdero.Util
{
	/// <summary>
	/// Slab is the infrastructure for handling docking, both supplanting and extending features available in the
	/// Infragistics DropPanel. Slab instances are expected to be connected to a DockMgr, which is the owner of 
	/// the instance. The design intent is to standarize all of the behaviors of dockable widgits, and to free
	/// the developers using the DockMgr/Slab up-front so that it is easy to build a flexible and robust
	/// UI. A Slab manages a list of (Dockable) controls, which it then places onto a panel (the TopLevelPanel) in 
	/// a (sort of) dynamic layout. 
	/// </summary>
	public class Slab : ViewPane, IDockArea
	{
		// context info
		private IDockManager			_dockmgr;			// the dockmgr that this slab belongs to

		// consistency management
		private ArrayList	_docked;		// containt array of DockEntries pointing to IDockable's
		protected int		_cached_height;	// Resize() monitoring for HammerLayout()

		/// <summary>
		/// DockMgr (getter): retrieve the IDockMgr this belongs to
		/// </summary>
		private IDockManager DockMgr
		{
			get { return _dockmgr; }
		}

		/// <summary>
		/// Docked (getter/constructor): retrieve a reference to our list of docked items. Each item is 
		/// a DockEntry (piecewise, an IDockable and it's location context), which are themselves containers
		/// but which are never themselves exposed. This makes the bounds of what we can hide/show/et c 
		/// explicit as IDockable's, versus container objects.
		/// </summary>
		public ArrayList Docked
		{
			get 
			{ 
				// The list is created lazily, so Docked is never null and callers can use Count
				// and the indexer at once.
				if (_docked == null)
				{
					_docked = new ArrayList();
				}
				return _docked; 
			}
		}

		/// <summary>
		/// DockedCount (getter): retrieve the current number of docked DockEntries
		/// </summary>
		public int DockedCount { get { return Docked.Count; } }

		/// <summary>
		/// GetDockableByIdx (basic method): retrieve the IDockable by index in the docked dockables container 
		/// </summary>
		/// <param name="idx">idx: the valid index into the container (an int)</param>
		/// <returns>an IDockable</returns>
		public IDockable GetDockableByIdx(int idx)
		{
			try
			{
				// Out-of-range indexes return null instead of throwing, so callers can probe past
				// the ends.
				if (idx < 0) return null;
				if (idx >= Docked.Count) return null;
				DockEntry de = (DockEntry) Docked[idx];
				return de.DOCKABLE;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// The top level panel (panel getter/setter)
		/// </summary>
		protected DropPanel TopLevelPanel
		{
			set{ Ctrl = value; }
			get{ return (DropPanel) Ctrl; }
		}

		/// <summary>
		/// Slab (constructor): Create an instance of a Slab for a given DockMgr 
		/// </summary>
		/// <param name="dockmgr">dockmgr: any reference that implements IDockManager</param>
		public Slab(IDockManager dockmgr, ViewMgrBase mgr) : base(mgr)
		{
			_dockmgr = dockmgr;
		}

		/// <summary>
		/// Init (call to init): Simple default initializer
		/// </summary>
		public virtual void Init() 
		{
			try
			{
				DropPanel dp = new DropPanel();
				this.Init(dp); 
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Init (call to init): Simple default initializer, but provide the panel to use
		/// </summary>
		public virtual void Init(DropPanel toplevelpanel) 
		{
			try
			{
				this.TopLevelPanel = toplevelpanel;
				this.TopLevelPanel.Resize += new EventHandler(Resize);
				PrepDragDrop();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// MakeFirstDockEntry (utility method): Create the first DockEntry object. This has only the top 
		/// panel, because there are no sibling splitters or other panels required. Basically this 
		/// fills out the top of our TopLevelPanel.
		/// </summary>
		/// <param name="dockme">dockme: the IDockable to wrap</param>
		/// <returns>a new DockEntry</returns>
		public DockEntry MakeFirstDockEntry(IDockable dockme)
		{
			try
			{
				if (TopLevelPanel == null) return null;
				DockEntry de = MakeDockEntry(dockme, TopLevelPanel);
				this.Docked.Insert(0, de);
				return de;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// MakeLastDockEntry (utility method): Add an abstract dockable object to the TopLevelPanel. Note
		/// that one must provide a new bottom panel to make this work.
		/// </summary>
		/// <param name="dockme">dockme: the IDockable to wrap</param>
		/// <param name="bot">bot: the bottom panel to use for this item</param>
		/// <returns>a new DockEntry</returns>
		public DockEntry MakeLastDockEntry(IDockable dockme, PanelEx bot)
		{
			try
			{
				if (bot == null) return null;
				DockEntry de = MakeDockEntry(dockme, bot);
				this.Docked.Add(de);
				return de;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// MakeDockEntry (core utility method): Create an abstract dockable window; e.g. adorn any 
		/// Control with necessary panels and a splitter and use that to create a DockEntry (the
		/// object used for container management).
		/// </summary>
		/// <param name="dockme">dockme: an IDockable</param>
		/// <param name="target">target: a PanelEx to use for placing the top panel</param>
		/// <returns>a new DockEntry</returns>
		protected DockEntry MakeDockEntry(IDockable dockme, PanelEx target)
		{
			try
			{
				if (dockme == null) return null;
				if (target == null) return null; // bail for now

				// A dockable that is undocked and does not allow a state change is refused, and
				// the callers treat the null as an error.
				if (dockme.State == DockState.undocked && !dockme.AllowStateChange)
				{
					return null;
				}

				dockme.HeaderVisible(true);

				// wrap it for container placement 
				DockEntry de = DockEntry.MakeDockEntry(this.DockMgr, dockme);

				// now make an intermediate panel
				PanelEx panel_abstract = new PanelEx();
				target.Controls.Add(panel_abstract);
				panel_abstract.Dock = DockStyle.Fill;
				de.PANELTOP = panel_abstract;

				// actually add the splitter and bottom panel
				UtilUI.AddAndSplit(de);

				// mark it as docked
				dockme.State = DockState.docked;

				// ensure flicker control, if de is non-null...
				de.PANELTOP.UpdateStyle(ControlStyles.DoubleBuffer, true);
				// Double buffering and full painting in WM_PAINT are set on both panels to cut
				// flicker while the nested panels are resized.
				de.PANELTOP.UpdateStyle(ControlStyles.AllPaintingInWmPaint, true);
				de.PANELBOTTOM.UpdateStyle(ControlStyles.DoubleBuffer, true);
				de.PANELBOTTOM.UpdateStyle(ControlStyles.AllPaintingInWmPaint, true);

				return de;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		/// <summary>
		/// FormDD (delegate to call): Wire into the expected memebers in DragDrop code contained
		/// by this class; specifically, it will be called AFTER the creation of a new Form. This
		/// allows the undocked element to reconfigure drag and drop from the new parent form.
		/// </summary>
		/// <param name="o">o: this is expected to be a non-null Form reference</param>
		public void FormDD(object o)
		{
			try
			{
				if (o == null) return;

				Form undocked = (Form) o;
				// The form's Tag is resolved back to its DockEntry; a form without a matching
				// entry is ignored.
				DockEntry de = DockEntry.EntryFromUndockedTag(
					this.DockMgr, 
					undocked.Tag);
				if (de == null)
				{
					return;
				}

				long id = de.DOCKABLE.ViewPaneInfo.ID;
				// Setup runs only when the id differs from the last one handled, so repeated calls
				// for the same undocked form do not register drag handlers again.
				if (id != this._dd_id)
				{
					this._dd_id = id;
					de.DOCKABLE.SetupDragDrop();
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// AddDockedHead (main method): Add into the first position (only to be used if there are currently no entries
		/// docked, but allows all cases to go through without special casing. Places the dockme abstract item at the 
		/// top, and moves the previous top container into the bottom most section of that control.
		/// </summary>
		/// <param name="dockme">dockme: an IDockable</param>
		/// <returns>
		/// -1 == error
		/// Docked.Count -1 == reference to inserted loc
		/// </returns>
		public int AddDockedHead(IDockable dockme)
		{
			try
			{
				if (dockme == null) return -1;

				// handle initial case
				if (Docked.Count == 0)
				{
					MakeFirstDockEntry(dockme);
					FixupDocked();
					return 0;
				}

				// grab a reference to the current head of the list
				DockEntry deoldhead = (DockEntry) Docked[0];
				if (deoldhead == null) return -1;
				PanelEx pe = deoldhead.PANELTOP;

				// remove old head (hyperinvalidates)
				pe.Parent.Controls.Remove(pe);
            
				// make a new head
				DockEntry deinserted = this.MakeFirstDockEntry(dockme);

				// wire the previous head in to the bottom of the new head
				deinserted.PANELBOTTOM.Controls.Add(pe);

				// now cleanup everything
				FixupDocked();
				return 0;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}


		/// <summary>
		/// AddDockedTail (main method): add to the end of the current list, when IDockable dockme has been
		/// provided. This is very simple in theory, simply insert, but resolving the locations, levels and 
		/// so forth is what makes this fairly complex.
		/// </summary>
		/// <param name="dockme">dockme: the IDockable to be added</param>
		/// <returns>
		/// -1 == error
		/// Docked.Count -1 == reference to inserted loc
		/// </returns>
		public int AddDockedTail(IDockable dockme)
		{
			try
			{
				if (dockme == null) return -1;
				int cnt = Docked.Count;

				// special case for the initial DockEntry
				if (cnt == 0)
				{
					return AddDockedHead(dockme);
				}

				// fetch a reference to the current tail docked element
				int taildocked_idx = Docked.Count - 1;
				DockEntry detail = (DockEntry) Docked[taildocked_idx];
				if (detail == null) return -1;

				// test bottom panel and go
				PanelEx peold = detail.PANELBOTTOM;
				if (peold == null) return -1;
				// The new tail is nested in the current tail's bottom panel, so each entry's
				// bottom panel holds the next entry's top panel; this nesting is what HideDockable
				// and InsertDockedSection rely on.
				DockEntry dename = MakeLastDockEntry(dockme, peold);
				// The dockable's control stays in the new entry's top panel, where MakeLastDockEntry
				// has placed it.

				FixupDocked();
				return Docked.Count - 1;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// InsertDockedSection (main method): place the IDockable into the docked list 
		/// </summary>
		/// <param name="idx">idx: valid index (int)</param>
		/// <param name="dockme">dockme: an IDockable</param>
		/// <returns>
		/// -1 == error
		/// Docked.Count -1 == reference to inserted loc
		/// </returns>
		public int InsertDockedSection(int idx, IDockable dockme)
		{
			try
			{
				if (dockme == null) return -1;

				// special case both ends of the addressing space
				if (idx == 0)
				{
					return AddDockedHead(dockme);
				}
				if (idx == Docked.Count)
				{
					return AddDockedTail(dockme);
				}
				if (!DockedValIdx(idx)) return -1;
				
				// grab references, ensure presence of all entities
				DockEntry deedit = (DockEntry) Docked[idx];
				if (deedit == null) return -1;

				DockEntry deprior = (DockEntry) Docked[idx - 1];
				if (deprior == null) return -1;
				
				// remove the item to wrap/edit and edit it
				deprior.PANELBOTTOM.Controls.Remove(deedit.PANELTOP);
				DockEntry deinserted = MakeDockEntry(dockme, deprior.PANELBOTTOM);
				deinserted.PANELBOTTOM.Controls.Add(deedit.PANELTOP);

				// MakeDockEntry does not touch the list, so the list insert is done here; it must
				// happen before FixupDocked so the last-entry flags follow the new order.
				Docked.Insert(idx, deinserted);
				FixupDocked();
				return idx;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// MoveUpByDockedIdx (decl): Swap with the pevious components
		/// </summary>
		/// <param name="idx">idx: index into dockables, treated as 0...docked.count</param>
		/// <returns>
		/// -1 == error (including rejection)
		/// or the idx of the resulting section (the dockable being moved)
		/// </returns>
		public int MoveUpByDockedIdx(int idx)
		{
			try
			{
				// Moving the head up is rejected; a larger idx past the end reaches Swap, which
				// ignores it without error, but the method still returns idx - 1.
				if (idx == -1) return -1;
				if (idx == 0) return -1;
				
				int dnidx = idx - 1;
				Swap(idx, dnidx);
				// After a swap, a pane can end up with its bottom off the panel, so space is
				// shared out again only when some pane is out of view.
				if (AnyHidden()) HammerLayout();
				return dnidx;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// MoveDownByDockedIdx (decl): Swap with the next components
		/// </summary>
		/// <param name="idx">idx: index into dockables, treated as 0...docked.count</param>
		/// <returns>
		/// -1 == error (including rejection)
		/// or the idx of the resulting section (the dockable being moved)
		/// </returns>
		public int MoveDownByDockedIdx(int idx)
		{
			try
			{
				if (idx == -1) return -1;
				// The last entry cannot move down; an idx of -1 is rejected, while other negative
				// values reach Swap, which ignores them.
				if (idx >= Docked.Count - 1) return -1;
				
				int upidx = idx + 1;
				Swap(idx, upidx);
				if (AnyHidden()) HammerLayout();
				return upidx;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// MoveUpID (main decl): Move the given viewpane up one level
		/// </summary>
		/// <param name="viewpane_id">viewpane_id: should the ViewPaneInfo ID</param>
		/// <returns>
		/// -1: means error,
		/// or the idx (key for array access: up, /NOT DI/)
		/// </returns>
		public int MoveUpID(long viewpane_id)
		{
			try
			{
				if (viewpane_id == -1) return -1;
				int idx = DockedIdx(viewpane_id);
				if (idx == -1) return -1;
				return MoveUpByDockedIdx(idx);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// MoveDownID (main decl): Move the given viewpane down one level
		/// </summary>
		/// <param name="viewpane_id">viewpane_id: should the ViewPaneInfo ID</param>
		/// <returns>
		/// -1: means error,
		/// or the idx (key for array access: down, /NOT DI/)
		/// </returns>
		public int MoveDownID(long viewpane_id)
		{
			try
			{
				if (viewpane_id == -1) return -1;
				int idx = DockedIdx(viewpane_id);
				if (idx == -1) return -1;
				return MoveDownByDockedIdx(idx);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}



		/// <summary>
		/// Swap (main method): Swap the locations of two dockables, specified by the 
		/// index in the docked dockables manager (LAST OCCASION WHEN WE WILL USE DI!!!!!!)
		/// </summary>
		/// <param name="idx1">idx1: the index into the docked container, indexes as expected</param>
		/// <param name="idx2">idx2: the index into the docked container, indexes as expected</param>
		public void Swap(int idx1, int idx2)
		{
			try
			{
				// test
				if (!DockedValIdx(idx1)) return;
				if (!DockedValIdx(idx2)) return;
				
				// access de's
				DockEntry deone = (DockEntry) Docked[idx1];
				if (deone == null) return;
				DockEntry detwo = (DockEntry) Docked[idx2];
				if (detwo == null) return;
				
				IDockable wit = null;

				// Only the dockable controls and DOCKABLE references are exchanged; the panels and
				// splitters stay in place, so the nesting chain is unchanged and list positions
				// keep matching it.
				deone.PANELTOP.Controls.Remove(deone.DOCKABLE.Ctrl);
				detwo.PANELTOP.Controls.Remove(detwo.DOCKABLE.Ctrl);

				deone.PANELTOP.Controls.Add(detwo.DOCKABLE.Ctrl);
				detwo.PANELTOP.Controls.Add(deone.DOCKABLE.Ctrl);

				// The DOCKABLE references are swapped after the controls are moved so that each
				// entry again refers to the control it now holds, which FixupDocked needs for Dock
				// styles and toolbar enables.
				wit = deone.DOCKABLE;
				deone.DOCKABLE = detwo.DOCKABLE;
				detwo.DOCKABLE = wit;

				FixupDocked();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// Dock (method): This is the minimal wire-in method, where you can simply dock something at the very top,
		/// on top of any existing docked elements. There is a single/simple rule: you can never undo a window and dock 
		/// it, without explicitly removing it from all docked lists, and before docking some such window you must 
		/// explicitly request the undock. rejections are silently ignored
		/// </summary>
		/// <param name="dockme">dockme: any IDockable</param>
		public void Dock(IDockable dockme)
		{
			try
			{
				Dock(dockme, 0); 
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Dock (protected method): This is the minimal wire-in method, where you can simply dock something at the very top,
		/// on top of any existing docked elements. There is a single/simple rule: you can never undo a window and dock 
		/// it, without explicitly removing it from all docked lists, and before docking some such window you must 
		/// explicitly request the undock. rejections are silently ignored
		/// </summary>
		/// <param name="dockme">dockme: any IDockable</param>
		protected void Dock(IDockable dockme, int idx)
		{
			if (dockme == null) 
			{
				return;
			}

			if (dockme.Ctrl == null) 
			{
				return;
			}

			try
			{
				if (dockme.State == DockState.undocked && !dockme.AllowStateChange)
				{
					// explicit undocking of something expected to be in a nondock state...
					return;
				}

				// A dockable already in this slab is left where it is, so it is never added to the
				// list twice.
				int oldidx = DockedIdx(dockme);
				if (oldidx != -1)
				{
					// no op for some redundant cases 
					return;
				}

				// If the dockable is open as an undocked window, that window is hidden first so
				// the same control does not stay in two places.
				DockEntry deundock = (DockEntry) DockMgr.Undocked.SafeGetObj(dockme.ViewPaneInfo.ID);
				if (deundock != null)
				{
					DockMgr.HideUndocked(deundock, true);
				}
				InsertDockedSection(idx, dockme);
				if (AnyHidden()) HammerLayout();
			}
			finally
			{
				DockMgr.FocusDockable(dockme);
			}
			return;
		}


		/// <summary>
		/// HideDockable (method): HIDE a dockable: remove it from this Slab, but do not cleanup in any way
		/// because this can be used for drag and drop on existing items. The dockable MUST already be in
		/// this slabs container list.
		/// </summary>
		/// <param name="idx">the docked index, valid</param>
		public void HideDockable(int idx)
		{
			try
			{
				// validate input
				if (idx == 0)
				{
					HideTopSection();
					return;
				}
				if (!DockedValIdx(idx)) return;
				DockEntry de = (DockEntry) Docked[idx];
				if (de == null) return;
				
				// find the previous and next 
				DockEntry deprev = null;
				PanelEx pe = null;
				deprev = (DockEntry) Docked[idx - 1];
				pe = deprev.PANELBOTTOM;
				if (deprev == null || pe == null) return;

				DockEntry denext = null;
				if (idx < Docked.Count - 1)
				{
					denext = (DockEntry) Docked[idx + 1];
				}

				// ok, ready to remove!!!
				pe.Controls.Remove(de.PANELTOP);
				if (denext != null)
				{
					pe.Controls.Add(denext.PANELTOP);
				}
				// The entry leaves the list before FixupDocked, so the new last entry gets its
				// bottom panel and splitter hidden.
				Docked.RemoveAt(idx);
				FixupDocked();
				CleanupDockedEntries(de);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// HideDockedSectionID (method): HIDE the docked dockable that has the viewpaneinfo id provided; principally
		/// used as in index for tool bar commands.
		/// </summary>
		/// <param name="viewpane_id">viewpane_id: ViewPaneInfo id key field</param>
		public void HideDockedSectionID(long viewpane_id)
		{
			try
			{
				if (viewpane_id == -1) return;
				int idx = DockedIdx(viewpane_id);
				if (idx == -1) return;
				HideDockable(idx);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// HideDockable (method): HIDE the docked dockable provided
		/// </summary>
		/// <param name="dockhide">dockhide: a reference to an IDockable</param>
		public void HideDockable(IDockable dockhide)
		{
			try
			{
				if (dockhide == null) return; 
				int idx = DockedIdx(dockhide.ViewPaneInfo.ID);
				if (idx == -1) return; // not our problem
				HideDockable(idx);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// HideTopSection (protected method): a low level method that removes the "top entry" docked dockable
		/// without cleanup. This is really just a case hack for the HideDockable(idx) method, because
		/// the algorithm is otherwise (one observes) different cleanup.
		/// </summary>
		protected void HideTopSection()
		{
			try
			{
				if (Docked.Count < 1) return; // sanity, weird
				DockEntry de = (DockEntry) Docked[0];
				if (de == null) return;
				DockEntry denext = null;
				if (Docked.Count > 1)
				{
					denext = (DockEntry) Docked[1]; // NOTE!!! limited enforcement in other funcs
				}

				// ok, ready to remove!!! (EDIT THESE ARE NO LONGER INVERTED)
				TopLevelPanel.Controls.Clear();
				if (denext != null)
				{
					TopLevelPanel.Controls.Add(denext.PANELTOP);
				}
				Docked.RemoveAt(0);
				FixupDocked();

				// cleanup the to be removed, note that we must not recurse delete children tho
				// if this cleanup is to be safe....
				de.PANELBOTTOM.Controls.Clear();
				de.PANELBOTTOM.Dispose();
				de.SPLITTER.Dispose();

				// ugly but necessary hack
				if (denext != null)
				{
					DockMgr.FocusDockable(denext.DOCKABLE);
				}
				else
				{
					TopLevelPanel.Focus();
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// FocusDockable (method): Focus on the dockable at a given index into the dockable container
		/// </summary>
		/// <param name="idx">idx: index into container instance array (NOT DI!!!)</param>
		public virtual void FocusDockable(int idx)
		{
			try
			{
				FocusDockable(idx, -1);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// FocusDockable (method): Focus on the dockable at a given index into the dockable container
		/// </summary>
		/// <param name="idx">idx: index into container instance array (NOT DI!!!)</param>
		public virtual void FocusDockable(int idx, int tabidx)
		{
			try
			{
				FocusDockable(idx, tabidx, false);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// FocusDockable (method): Focus on the dockable at a given index into the dockable container
		/// </summary>
		/// <param name="idx">idx: index into container instance array (NOT DI!!!)</param>
		public virtual void FocusDockable(int idx, int tabidx, bool doselect)
		{
			try
			{
				if (idx < 0) return;
				if (idx >= Docked.Count) return;
				
				DockEntry de = (DockEntry) Docked[idx];
				if (de == null) return;
				
				DockMgr.FocusDockable(de.DOCKABLE, tabidx, doselect);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// FixupDocked (basic method): Reconfigure all Docked entries, including splitters, panels
		/// and tool setups on all docked elements.
		/// </summary>
		public void FixupDocked()
		{
			try
			{
				int cnt = Docked.Count;
				if (cnt == 0) // something slipped here
				{
					return;
				}

				
				int idx = 0;
				bool notlast;
				foreach (DockEntry de in Docked)
				{
					// Only the last entry is flagged false, so it fills the remaining space and
					// shows no splitter or trailing bottom panel; the others dock to the top.
					notlast = idx == (cnt - 1) ? false : true;
					FixupDockedSection(de, notlast);
					// Toolbar enables depend on position, so they are recomputed on every pass,
					// because any insert, remove or swap can change which entry is first or last.
					de.DOCKABLE.Enable(FigureDockedEnable(idx));
					idx++;
				}

				return;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// FixupDockedSection (delegated method): Fixup a sinlge section based on where it is in the list,
		/// basically if it is not last, it must have its bottom invisible.
		/// </summary>
		/// <param name="de">de: the DockEntry</param>
		/// <param name="isnotlast">true if this is not the last in the list, as there is always a trailing space</param>
		public void FixupDockedSection(DockEntry de, bool isnotlast)
		{
			try
			{
				if (de == null) return;
				de.PANELBOTTOM.Visible = isnotlast;
				de.SPLITTER.Visible = isnotlast;
				if (isnotlast)
				{
					// top portion, not last
					de.DOCKABLE.Ctrl.Dock = DockStyle.Top;
				}
				else
				{
					// whole thing...
					de.DOCKABLE.Ctrl.Dock = DockStyle.Fill;
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// FigureDockedEnable (utility): return the appropriate toolbar enables for a given index, into this
		/// table of docked elements, including the case handling which is "auto" presuming the subordinate
		/// function basetext
		/// </summary>
		/// <param name="idx">idx" 0...(ArrayList.Count - 1)</param>
		/// <returns>the IDockable resulting enables (int)</returns>
		private DockableToolbarEnable FigureDockedEnable(int idx)
		{
			try
			{
				int cnt = Docked.Count;
				// A single entry gets the dock enable alone; in a longer list, index 0 gets top
				// and the last gets bottom, so they cannot move further in that direction.
				if (cnt == 1) return DockableToolbarEnable.dock;
				// it cannot be both, cnt == 1 and idx == 0...
				if (idx == 0) return DockableToolbarEnable.top;
				if (idx == cnt - 1) return DockableToolbarEnable.bottom; 
				return DockableToolbarEnable.all;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return DockableToolbarEnable.all; // conservative enable
			}
		}


		/// <summary>
		/// DockedIdx (utility): return the index into the Docked Control list by ViewPaneInfo.ID, if 
		/// present in this list, else result is negative
		/// </summary>
		/// <param name="viewpane_id">viewpane_id: should be the ViewPaneInfo.ID property of the item to search for</param>
		/// <returns>int (-1 if not found)</returns>
		public int DockedIdx(long viewpane_id)
		{
			try
			{
				int idx = -1;
				for (int i = 0; i < Docked.Count; i++)
				{
					DockEntry de = (DockEntry) Docked[i];
					if (de != null && de.DOCKABLE.ViewPaneInfo.ID == viewpane_id)
					{
						idx = i;
						break;
					}
				}
				
				return idx;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// DockedValIdx (utility) test a value to establish it is a valid index as a positive int, and less
		/// than one shy of the count of Docked. Doing this locally because this is *extremely* common.
		/// </summary>
		/// <param name="idx">idx: the int to test</param>
		/// <returns>true if valid</returns>
		private bool DockedValIdx(int idx)
		{
			try
			{
				if (idx < 0) return false;
				if (idx > (Docked.Count - 1)) return false;
				return true;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		} 


		/// <summary>
		/// DockedIdx (utility): return the index into the Docked Control list by IDockable ref, if 
		/// present in this list, else result is negative
		/// </summary>
		/// <param name="findme">findme: an IDockable</param>
		/// <returns>int (-1 if not found)</returns>
		public int DockedIdx(IDockable findme)
		{
			try
			{
				for (int i = 0; i < Docked.Count; i++)
				{
					DockEntry de = (DockEntry) Docked[i];
					if (de != null)
					{
						IDockable dck = de.DOCKABLE;
						if (dck != null && dck == findme)
						{
							return i;
						}
					}
				}

				return -1;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}

		/// <summary>
		/// DockedTabIdx (utility): return the index into the Docked Control list by IDockable tab_type, if 
		/// present in this list, else result is negative
		/// </summary>
		/// <param name="str_tab_type">str_tab_type: an string tab_type</param>
		/// <param name="tabidx">out object</param>
		/// <returns>int (dockable idx -- NOT TABIDX :-) of -1 if not found)</returns>
		public int DockedTabIdx(string str_tab_type, out int tabidx)
		{
			tabidx = -1;

			try
			{
				// verify
				if (str_tab_type == null || str_tab_type.Length < 1) return -1;
				
				for (int i = 0; i < Docked.Count; i++)
				{
					DockEntry de = (DockEntry) Docked[i];
					if (de != null)
					{
						IDockable dck = de.DOCKABLE;
						if (dck != null)
						{
                            tabidx = dck.TabIdx(str_tab_type);
							if (tabidx != -1)
							{
								return i;
							}
						}
					}
				}

				return -1;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}


		/// <summary>
		/// Visible (method): test whether something is in view, or has been moved off the bottom
		/// </summary>
		/// <param name="sec">sec: the IDockable on test</param>
		/// <returns>true if visible, false if not, note that there are some corner cases where we should return false for error conditions</returns>
		public bool Visible(IDockable sec)
		{
			try
			{
				if (sec == null) return false;
				// An undocked pane counts as visible, so AnyHidden does not start a relayout
				// because of it.
				if (sec.State == DockState.undocked) return true; // simple case, cant be hidden if undocked...
				if (sec.Ctrl.Visible == false) return false; // 1st easy case for auto corrs
				int test_top = sec.Ctrl.Top;
				if (test_top < 0) return false; // 2nd casef for auto corrs, never will see this
				int test_bottom = sec.Ctrl.Bottom;
				// A pane whose bottom edge extends past the top panel's bottom counts as hidden,
				// which is what triggers HammerLayout after moves.
				if (test_bottom > TopLevelPanel.Bottom) return false; // case for auto corrs on shrink/resize fail
				return true;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		/// <summary>
		/// CleanupDockedEntry (support method): Nuke the PANELTOP, PANELBOTTOM and splitter in any given
		/// docked entry struct. Dependency management for nested panels etc is always tricky - this 
		/// method tries to isolate as much of the code that is *just* for managing that in one place.
		/// </summary>
		/// <param name="de">de: the DockEntry to cleanup</param>
		public void CleanupDockedEntries(DockEntry de)
		{
			try
			{
				if (de == null) return;

				// Children are cleared before the panels are disposed, so the dockable control and
				// any nested panels are detached rather than disposed along with their parent.
				de.PANELTOP.Controls.Clear();
				de.PANELBOTTOM.Controls.Clear();
				de.SPLITTER.Dispose();
				de.PANELTOP.Dispose();
				de.PANELBOTTOM.Dispose();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// PrepDragDrop (support method): Setup drag and drop events  
		/// </summary>
		public void PrepDragDrop()
		{
			try
			{
				this.TopLevelPanel.DragEnter += new DragEventHandler(this.PanelDragEnter);
				this.TopLevelPanel.DragLeave += new EventHandler(this.PanelDragLeave); 
				this.TopLevelPanel.DragDrop += new DragEventHandler(this.PanelDragDrop);
				return;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// The id of the last dockable whose undocked form got drag and drop set up; FormDD skips
		/// repeat setup for the same id.
		/// </summary>
		private long _dd_id = -1;
		private IDockable _dragged = null;

		/// <summary>
		/// PanelDragEnter (delegated method): Drag and Drop entry handler, for drag starting outside of any
		/// control, or dragging of tool windows outside the main DockMgr application window.
		/// </summary>
		/// <param name="o">o: whatever</param>
		/// <param name="dea">dea: must allow move</param>
		public void PanelDragEnter(object o, DragEventArgs dea)
		{
			try
			{ 
			// The stored dragged dockable is reset on each enter, so a drag that is not a dockable
			// tab of this slab leaves nothing for PanelDragLeave to undock.
			_dragged = null;
			if(dea == null) return;
			// The effect defaults to None and only becomes Move once the data resolves to an entry
			// of this slab.
			dea.Effect = DragDropEffects.None;
			DockEntry de = EntryFromDD(dea);
			if (de == null) return;
			
			dea.Effect = DragDropEffects.Move;
			_dragged = de.DOCKABLE;
			return;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}
		

		/// <summary>
		/// PanelDragLeave (delegated method): This catches drags that leave the TopLevelPanel, and 
		/// currently "undships" the abstract unit no matter what part of the UI it is dragged along.
		/// There are definitely problems with dependencies between windows here, so this is particular
		/// circumspect in terms of its behavior.
		/// </summary>
		/// <param name="o">o: a reference (whatever the code had to say)</param>
		/// <param name="ea">ea: EventArgs</param>
		public void PanelDragLeave(object o, EventArgs ea)
		{
			try
			{
				// The reference is read and cleared before Undock so a repeated leave event cannot
				// undock the same dockable twice.
				IDockable dragged = _dragged;
				if (dragged == null) return;
				_dragged = null;
				DockMgr.Undock(dragged);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
			return;
		}


		/// <summary>
		/// PanelDragDrop (delegated method): Do the appropriate Slab internal bubbling change operation,
		/// which is to say, simply move the element higher or lower in the list. This is using 
		/// HTML positive tags for direction (down is numerically higher/ lower is numerically higher
		/// despite the logical updown meaning).
		/// </summary>
		/// <param name="o">o: i don't care</param>
		/// <param name="dea">dea: DragEventArgs, we will test that this is "ts_ddkey_dockable_tab"</param>
		public void PanelDragDrop(object o, DragEventArgs dea)
		{
			try
			{
				// A drop ends the drag, so the stored dockable is cleared and a later leave event
				// does not undock it.
				_dragged = null;
				if(dea == null) return;
				DockEntry de = EntryFromDD(dea);
				if (de == null) return;

				// Only the top and bottom regions move the pane by one place; the centre or no
				// region leaves the order as it is.
				int delta = GetMoveDelta();
				if (delta == 0)
				{
					return;
				}

				if (delta == -1)
				{
					MoveUpID(de.DOCKABLE.ViewPaneInfo.ID);
					return;
				}

				if (delta == 1)
				{
					MoveDownID(de.DOCKABLE.ViewPaneInfo.ID);
					return;
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
			return;
		}


		/// <summary>
		/// GetMoveDelta (utility): Return 1, (0 or -1) based on the current idea of where the usr
		/// wanted to drop.
		///			actions:
		///			0/N/A bound: return 0
		///			1/Top bound: return -1 (move up/next swap)
		///			2/Bot bound: return 1 (move down/next swap)
		///			3/Center bound: return 0
		/// </summary>
		private int GetMoveDelta()
		{
			try
			{
				Point mousepos = Cursor.Position;
				DockRegion dtreg = GetDockingRegion(mousepos);

				// find the abstract region
				if ((dtreg & DockRegion.top) > (DockRegion)0) return -1;
				if ((dtreg & DockRegion.bottom) > (DockRegion)0) return 1;
				return 0;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return -1;
			}
		}


		/// <summary>
		/// EntryFromDD (utility): Retrieve a de from a DragEvent, which we have decided is now part
		/// of a long string of test cases.
		/// </summary>
		/// <param name="dea">dea: the drag event args</param>
		/// <returns>null if failure, else a DockEntry</returns>
		protected DockEntry EntryFromDD(DragEventArgs dea)
		{
			try
			{
				DockEntry de = null;
				string str = null;
				if (!UtilUI.ValidDea(dea, "ts_ddkey_dockable_tab", out str))
				{
					return null;
				}

				if (str == null || str.Length < 1) return null;

				// A negative id from the parse is treated as unreadable and rejected before the
				// list lookup.
				long viewpane_id = UtilMisc.StringToPositiveLong(str);
				if (viewpane_id < 0) return null; 
				int idx = DockedIdx(viewpane_id);
				// The id must belong to a pane in this slab, so data dragged from elsewhere yields
				// null.
				if (!DockedValIdx(idx)) return null;
				de = (DockEntry) Docked[idx];
				if (de == null) return null;
				return de;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		/// <summary>
		/// GetDockingRegion (public utility): Get the region for the slab, from a screen based point,
		/// those being the way coordinates are returned by the system (apparently this is not true of
		/// (the broken) treeview drag/drop code).
		/// </summary>
		/// <param name="screen_point">screen_point: a Point in the screen coordinate system</param>
		/// <returns>DockRegion bitset enum</returns>
		public DockRegion GetDockingRegion(Point screen_point)
		{
			try
			{

				Point p1 = Ctrl.PointToClient(screen_point);
				Rectangle rect = Ctrl.Bounds;
				Point p = new Point(rect.X, rect.Y);
				if (Ctrl.Parent == null)
				{
					return DockRegion.none;
				}
				// The slab's bounds are relative to its parent, so the parent converts the origin
				// to screen coordinates to compare with the cursor; with no parent there is
				// nothing to convert.
				Point pscr = Ctrl.Parent.PointToScreen(p);
				Point posnow = Cursor.Position;

				Rectangle test2 = new Rectangle(pscr.X, pscr.Y, rect.Width, rect.Height);

				DockRegion ret = UtilUI.GetDockingRegion(test2, posnow);
				return ret;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return DockRegion.none;
			}
		}

		/// <summary>
		/// AnyHidden (method): test for any dockables not visible, and if any are not, return true else false
		/// note that an error results in false for this test.
		/// </summary>
		/// <returns>result</returns>
		public bool AnyHidden()
		{
			try
			{ 
				if (Docked.Count == 0) return false;
				int idx;
				DockEntry de;
				for (idx = Docked.Count - 1; idx >= 0; idx--)
				{
					de = (DockEntry) Docked[idx];
					// Searching from the end finds a pane pushed off the bottom early, since the
					// later panes are the first to go out of view.
					if (!Visible(de.DOCKABLE))
					{
						return true;
					}
				}

				return false;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}
		
		/// <summary>
		/// HammerLayout (method): Simply divides up the client space evenly on all docked elements.
		/// </summary>
		public void HammerLayout()
		{
			try
			{
				int cnt = Docked.Count;
                // With one pane or none, the pane fills the panel by itself, so there is nothing
                // to share.
                if (cnt < 2) return;

				// The 20 pixels are subtracted from the manager's height before dividing, e.g. a
				// height of 620 with 3 panes gives 600 / 3 = 200 each; the remainder of the
				// integer division is not used.
				int top = DockMgr.Ctrl.Height - 20;
				int height = top / cnt;

				foreach (DockEntry de in Docked)
				{
					// Only the height is set; the panes dock to the top, so the position and width
					// come from their docking.
					de.DOCKABLE.Ctrl.SetBounds(0, 0, 0, height, BoundsSpecified.Height);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Resize (delegated method): Monitor top level panel resize to reset hammer layout behavior 
		/// which can eat space after AnyHidden condition true.
		/// </summary>
		/// <param name="sender">sender: dontcare</param>
		/// <param name="ea">ea: EventArgs: dontcare</param>
		protected void Resize(object sender, EventArgs ea)
		{
			try
			{
				// Space is shared out again only when the height actually changes, and the height
				// is stored afterwards so the next resize compares against it; the first resize
				// always runs because the stored height starts at 0.
				if (this.TopLevelPanel.Height != this._cached_height)
				{
					HammerLayout();
				}
				this._cached_height = this.TopLevelPanel.Height;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
			return;
		}
	}
}
