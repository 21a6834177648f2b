using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

namespace Galdero.Util
{
	/// <summary>
	/// subclass provides:
	/// a grid of user's items (somehow constrained-- children of node, or of the tree for example)
	/// plus a grid of items associated with the selected user item (matching its item type, related by 'ChildHint'
	/// to be a child of the parent instance id); along with the ability to edit mapping between user items and
	/// these "associated" items.
	/// </summary>
	public abstract class EditTabWithList : EditTab
	{
		protected abstract string EditType { get; }
		protected abstract string ListRel { get; }
		protected abstract string ListItemType { get; }
		
		protected abstract IGridListBehavior Behavior { get; }
		protected abstract UltraGridEx Grid { get; }
		protected abstract void DefaultEditState();
		protected abstract void DefaultFocusedControl();
		public abstract void UpdateEditItem(Item edititem);
		protected abstract void HandleEditItemChanged(Item edit_item);
		public abstract void ResetLang();
		public abstract string[] RemoveSelectedItems();
		public abstract void AddToList(string[] sel_guids, bool scroll_to_sel);

		///////////////////////////////
		public EditTabWithList(IDockManager dockmgr, ViewMgrBase mgr)
			:
			base(dockmgr, mgr)
		{
		}

		//////////////////////////////////////////////
		// this is overridden because of derived methods that handle things like contentschanged and
		// reaction to user selections _before_ the edit content is displayed.
		public override Item CurEditItem
		{
			get
			{
				return _curedititem;
			}
			set
			{
				try
				{
					// The field is stored even when null, so setting null clears the edit item
					// without calling UpdateEditItem.
					_curedititem = value;

					if (_curedititem != null)
					{
						// Properties are assured before the derived class sees the item, so
						// UpdateEditItem can rely on them.
						_curedititem.AssureProps(this.Root, this.ViewMgr.SchemaDisp);
						UpdateEditItem(_curedititem);
					}
				}
				catch (Exception ex)
				{
					Diag.LogException(ex);
				}
			}
		}

		public override void Refresh(object o, CmdEventArgs cmd)
		{
			try
			{
				// Old data is cleared before the behavior reloads, and Enable runs last so the
				// control state matches the new contents.
				ClearData(o, cmd);
				Behavior.Refresh();
				Enable();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}

		}
		public override void Enable()
		{
			try
			{
				bool enable = true;

				// The control is enabled only when there is both a user document and an item to
				// edit.
				if (!HaveUserDoc)
					enable = false;

				if (this.CurEditItem == null)
					enable = false;

				this.Ctrl.Enabled = enable;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public override void Focus()
		{
			try
			{
				// The focused control is set before the edit state so that state applies to the
				// control that now has focus.
				DefaultFocusedControl();

				DefaultEditState();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		//////////////////////////////////////
		// call to signal the proper behavior component that the user "opened" (double clicked) a selected item
		protected void GridListItemsSelected(object o, CmdEventArgs cmd)
		{
			try
			{
				// Opened items are only added when there is an item to attach them to.
				if (CurEditItem == null)
				{
					return;
				}
				if (Behavior == null)
				{
					return;
				}

				if (cmd == null)
				{
					return;
				}

				// A payload that is not a string array reaches AddToList as null.
				string[] sel_guids = cmd.Obj as string[];

				AddToList(sel_guids, true);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/////////////////////////
		protected override void ChangeSel(ItemSel sel)
		{
			try
			{
				// Selection changes go through the single-selection filter, so only one item can
				// become the edit item.
				FilterSingleSel(sel);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}



		/////////////////////////////
		// this method for overriding by the person deriving from this class.
		// he should return an item only if he wants the button psresses
		// (in the method SingleSel) to cause the edit contents to display.
		// if he doesnt want an item, he should return null.  the item is used
		// to specify the edit contents to the derived class's "EditEditableItemContent"
		// method.  the specific item need not be really used, but what can we do to get
		// around the fact that the generic EditTab class must use the item for its EditXXXContent method,
		// while the derived class (EditTabWithMultiRelated) uses a string)
		protected virtual Item FigureEditItem(Item item)
		{
			try
			{
				if (item == null)
					return null;

				// Only items whose type matches EditType become the edit item; all others return
				// null and leave the current edit item in place.
				if (item.ItemType.Equals(EditType))
					return item;

				return null;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/////////////////////////////////////
		// handy method that can be overridden
		// when the user presses a button, which causes a class-type specific item result (not a plain "Item")
		// this method is called.  
		// Generally--IF AN OVERRIDDEN METHOD IS CALLED FIRST-- THE ovrride can takeover the operation by
		// NOT calling this base method, and handling the operation worth stuff by itself inside the overridden method.
		// As long as that doesnt happen, this base method will look at the incoming item,
		// figure out whether this class cares about that type of class by calling "FigureEditItem"
		// which must be overriden as well; and if so, it will set the "CurEditItem" and call
		// methods such as EditNonEditableItemContent and EditEditableItemContent which must
		// be overridden also... to complete the act of "editing" an item
		protected override void SingleSel(Item item)
		{
			try
			{
				// unlike other edit tabs, this operation is different: do NOT
				// set the 'record cursor'... so call a more distant ancestor's impl
				base.SingleSel(item);

				// Items this tab does not edit stop here, after the base class has already seen
				// the selection.
				item = FigureEditItem(item);
				if (item == null)
					return;

				CurEditItem = item;
				// The edit state is reset only after CurEditItem has run its update, so the
				// derived class sees the new item.
				DefaultEditState();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}

		}
		
		////////////////////
		// various handling of commands from main appframe menu.
		// all the methods here ultimtely perform an action only
		// if we are the current dockmode...,
		public override void ResetLang(object o, CmdEventArgs cmd)
		{
			try
			{
				ResetLang();
			} 
			catch(Exception ex)
			{
				Diag.LogException(ex);
			} 
		}

		//////////////////////////////////////
		// responses to commands from the gui
		protected void DoubleClick(object sender, EventArgs ea)
		{
		}

				/////////////////////////////////////
		// misc functions
		//////////////////////////////

		public virtual bool HaveEditableItem
		{
			get
			{
				
				try
				{
					Item item = this.Grid.ActiveItem;
					if (item == null)
						return false;
					
					// An active item counts as editable only when it is writable and marked
					// displayable.
					if (item.Readonly)
						return false;

					if ( ! item.DisplayableHint)
						return false;

					return true;
				}
				catch (Exception ex)
				{
					Diag.LogException(ex);
					return false;
				}
			}
		}

		// for setting active item..usefult for tvnodes audit trail, when they set it accidenrally
		// when 'reconfiguing'
		public virtual UltraGridRow ActiveRow
		{
			get
			{
				try
				{
					if (!HaveUserDoc)
						return null;

					// Without a bound data source there are no rows, so the active row is neither
					// read nor set.
					if (Grid.DataSource == null)
						return null;
					
					UltraGridRow ret = Grid.ActiveRow;
					
					return ret;
				}
				
				catch (Exception ex)
				{
					Diag.LogException(ex);
					return null;
				}
			}
			set
			{
				try
				{
					if (!HaveUserDoc)
						return;

					if (Grid.DataSource == null)
						return;
					
					Grid.ActiveRow = value;

				}
				catch (Exception ex)
				{
					Diag.LogException(ex);
				}
			}
		}

		protected bool HaveSelection
		{
			get
			{
				if ( ! HaveUserDoc)
					return false;

				if (this.CurEditItem == null)
					return false;

				// Selected guids come from the grid, so an empty grid selection means nothing to
				// copy, cut or delete.
				if (Grid == null)
					return false;

				string[] guids = Grid.GetSelectedItemGuids();
				if (guids == null || guids.Length < 1)
					return false;

				return true;
			}
		}

		protected bool HaveEditableSelection
		{
			get
			{
				try
				{
					// This currently asks for no more than HaveSelection, so every selection
					// counts as editable.
					if (!HaveSelection)
						return false;

					return true;
				}
				catch (Exception ex)
				{
					Diag.LogException(ex);
					return false;
				}
			}
		}
		#region COMMANDS OVERRIDDEN FROM BASE
		////////////////////
		// follows are the overridden commands... sets and gets of entities

		#region COMMANDS BUT JUST HAVE TO RETURN TRUE OR FALSE
		public override bool CanSelectAll()
		{
			try
			{
				if (CurEditItem == null)
					return false;

				if (Behavior == null)
					return false;

				return Behavior.CanSelectAll();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}


		////////////////////
		// these can be enabled or disabled
		// IMPORTANT...they are always enabled for a single selection,
		// and getting a list of the valid selected guids and
		// the recording clip of them
		// this is because of the value derived from simply 'opening'
		public override bool CanAddNew(out string menutext)
		{
			// This tab never offers Add New or Find Ref; both always report false with no menu
			// text.
			menutext = null;
			try
			{
				return false;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public override bool CanFindRef(out string menutext)
		{
			menutext = null;
			try
			{
				return false;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}


		public override bool CanModify(out string menutext)
		{
			menutext = null;
			try
			{

				if (!HaveUserDoc)
					return false;

				if (CurEditItem == null)
					return false;

				if (!HaveEditableSelection)
					return false;

				// The menu text comes from the behavior, and it is null when there is no behavior.
				menutext = Root.ResStr(CanModifyResStr);
				return true;

			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public override bool CanCut(out string menutext)
		{
			menutext = null;
			try
			{

				if (!HaveEditableSelection)
					return false;

				menutext = Root.ResStr(CanCutResStr);
				return true;

			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public override bool CanCopy(out string menutext)
		{
			menutext = null;
			try
			{
				if (!HaveSelection)
					return false;


				menutext = Root.ResStr(CanCopyResStr);
				return true;

			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		protected bool CanPaste(out string menutext, out string[] guids)
		{
			menutext = null;
			guids = null;
			try
			{
				if (!HaveUserDoc)
					return false;

				// Paste is allowed only when every guid on the clipboard names a known, pasteable
				// item of the list type; one failure disables the whole paste.
				guids = ItemClip.ArrFromClipboard();
				if (guids == null || guids.Length < 1)
					return false;

				Item item;
				foreach (string guid in guids)
				{
					item = UserItems.GetItem(guid);

					if (item == null)
						return false;

					// either it doesnt exist yet (because we only copy items over to a new owner
					// when the user presses commit), or its type is the valid ptr avatar
					// or its specced to still be editted (which happens when creating
					// new parent-ptr combos)
					if (!item.CanPaste)
						return false;

					if (!item.ItemType.Equals(ListItemType))
						return false;
				}

				
				menutext = Root.ResStr(CanPasteResStr);
				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public override bool CanPaste(out string menutext)
		{
			menutext = null;
			try
			{
				if (!HaveUserDoc)
					return false;

				string[] guids = null;

				// The guids found here are dropped; Paste calls the two-argument form again to get
				// them.
				bool ret = CanPaste(out menutext, out guids);

				return ret;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		public override bool CanDelete(out string menutext)
		{
			menutext = null;
			try
			{

				if (!HaveEditableSelection)
					return false;

				menutext = Root.ResStr(CanDeleteResStr);
				return true;

			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		#endregion COMMANDS BUT JUST HAVE TO RETURN TRUE OR FALSE
		////////////////////
		// these actually do something..
		// RemoveAllItems method usually obvious, but here its different..SelectAll doesnt really
		// get rid of stuff...
		// BUT..we select everything, and there are cascaded things in the calc linsk editor
		// that actually check the state of the tree nodes...therefore it y makes sense to do
		// the select all...
		public override void SelectAll()
		{
			try
			{
				// Doing nothing here when there is no edit item or behavior keeps the menu state
				// and the action consistent.
				if (!CanSelectAll())
					return;

				Behavior.SelectAll();
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}



		public override object AddNew(object hint)
		{
			try
			{
				return null;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}



		public override object FindRef(object hint)
		{
			return null;
		}

		public override object Modify(object hint)
		{
			try
			{
				// A null hint does nothing and never reaches the behavior.
				if (hint == null)
					return null;

				return Behavior.DoEdit(hint);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}


		/////////////////////////////////
		// smart clipboard operation
		public override IDataObject Cut()
		{
			try
			{
				// Cut removes the items first and puts on the clipboard only the guids the removal
				// reports, so nothing is copied if nothing is removed.
				string[] guids = RemoveSelectedItems();
				if (guids == null || guids.Length < 1)
					return null;

				IDataObject obj = ItemClip.Arr2DataObj(guids);
				return obj;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}


		public override IDataObject Copy()
		{
			try
			{
				if (!HaveUserDoc)
					return null;

				if (Grid == null)
					return null;

				if (CurEditItem == null)
					return null;

				string[] guids = Grid.GetSelectedItemGuids();
				if (guids == null || guids.Length < 1)
					return null;


				IDataObject obj = ItemClip.Arr2DataObj(guids);
				return obj;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		public override void Paste(IDataObject obj)
		{
			try
			{
				if (!HaveUserDoc)
					return;

				string[] guids = null;

				string menutext = null;
				// The clipboard is read again here rather than from obj, so the same checks as the
				// menu state apply.
				if (!CanPaste(out menutext, out guids))
					return;
				
				// Pasted items are added to the list and scrolled into view.
				AddToList(guids, true);

			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public override IDataObject Delete()
		{
			try
			{
				// Delete returns a data object like Cut does, holding the removed guids, so the
				// caller can put them on the clipboard.
				string[] guids = RemoveSelectedItems();
				if (guids == null || guids.Length < 1)
					return null;

				IDataObject obj = ItemClip.Arr2DataObj(guids);
				return obj;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}
		#endregion COMMANDS OVERRIDDEN FROM BASE

		/////////////////////////////////////////
		// misc
		protected void SelItemsClick(object sender, EventArgs ea)
		{
			try
			{
				// The grid section is activated first so the next event switches the mode of the
				// active grid list.
				ViewEvents.FireEvent(this.ViewPaneInfo, "ft_section_activate", "ft_activate_gridlist");

				ViewEvents.FireEvent(this.ViewPaneInfo, "ft_gridlist_mode_linkedsel", Behavior.Name);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}



		////////////////////////
		protected bool Sanity
		{
			get
			{
				// True only when an edit item, grid, behavior and user document are all present.
				if (CurEditItem == null)
					return false;

				if (Grid == null)
					return false;

				if (Behavior == null)
					return false;

				if (!HaveUserDoc)
					return false;

				return true;
			}
		}

		///////////////////////////////
		protected virtual string[] ValidateDroppedGuids(string[] sel_guids)
		{
			try
			{
				if (sel_guids == null || sel_guids.Length < 1)
					return null;

				Item item;
				foreach (string guid in sel_guids)
				{
					// A single empty guid or an unknown item rejects the whole drop, and null is
					// returned.
					if (guid == null || guid.Length < 1)
						return null;

					// all guids MUST be gettable..dont even try to fghure out what type they are
					item = UserItems.GetItem(guid);
					if (item == null)
						return null;


					if (!item.ItemType.Equals(ListItemType))
						return null;

					// Valid items flagged as removed are restored, even if a later guid makes the
					// whole drop fail.
					if (item.Removed)
						item.Removed = false;
				}


				return sel_guids;
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}

		}


		///////////////////////
		protected override void HandleAttrChange(Item item, string key, string val)
		{
		try
			{
				// we must respond..
				if (item == null)
					return;

				if (CurEditItem == null)
					return;

				if (Behavior == null)
					return;


				// A change to the edit item itself goes to the derived class, and the grid is
				// repainted in case it shows that item's values.
				if (CurEditItem.GUID.Equals(item.GUID))
				{
					HandleEditItemChanged(item);
					Grid.Invalidate();
				}

				// is the changed thing a member of the list wrt the behavior..
				// if so update the grid  which we can do by simple invalidate
				else
				{
					// wrong type..get out
					if (!item.ItemType.Equals(ListItemType))
						return;

					if (Behavior.ItemBagCache == null)
						return;

					// a 'bag' is not the same as an item
					StringBag bag = Behavior.ItemBagCache.Bag;
					if (bag == null)
						return;

					// bz the grid always displays this we need to check
					// ONLY if the item is part of the list,
					if (bag.Contains(item.GUID))
						Grid.Invalidate();
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			} 
		}

		/////////////////////////
		// context menu stuff
		protected virtual string CanAddNewResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanAddNewResStr;
			}
		}

		protected virtual string CanModifyResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanModifyResStr;
			}
		}

		protected virtual string CanCutResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanCutResStr;
			}
		}


		protected virtual string CanCopyResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanCopyResStr;
			}
		}



		protected virtual string CanPasteResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanPasteResStr;
			}
		}


		protected virtual string CanDeleteResStr
		{
			get
			{
				if (Behavior == null)
					return null;

				return Behavior.CanDeleteResStr;
			}
		}
	}
}
