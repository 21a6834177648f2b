using System;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Galdero.Util {
	/// <summary>
	/// Subclass of a tab that knows how to talk to Editors like PUD, enabledisable controls,
	/// load up with an item and do itemchanged - this covers a lot of the bases. it also handles the lists
	/// of ones they want to be notified about
	/// </summary>
	public abstract class EditTab : Tab, IBackLinkHost {

		#region
		/// <summary>
		/// Fired when curedititem changes (saved and new!)
		/// </summary>
		public event EventHandler EditItemChanged;

		/// <summary>
		/// Current item being edited (if any)
		/// </summary>
		protected Item _curedititem = null;

		/// <summary>
		/// itemtypes we can display when jumping to pud using toolbar
		/// header tooltips (tblname is key) (type is contents)
		/// </summary>
		protected Hash _linkeditemtypes = null;

		/// <summary>
		/// tblname (key) gridlist it's supposed to jump to
		/// </summary>
		protected Hash _linkedgridlists = null; 

		/// <summary>
		/// key is tagname, value is the editor to go into when
		/// clicked - more or less eliminates need for custom handling
		/// </summary>
		protected Hash _linkededitors = null;

		public EditTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr) {
		}

		/// <summary>
		/// some idiom to generate a bunch of event...couple of fields to init,
		/// a firing routine etc. 
		/// </summary>
		protected virtual void OnEditItemChanged () {
			if (EditItemChanged != null) {
				EditItemChanged(this, EventArgs.Empty);
			}
		}
		

		/// <summary>
		/// derived controls should use this to trigger event when gui has made
		/// screwy changes or initializations...pud can then do linked items and
		/// whatnot using the orig regarding device for back compat
		/// </summary>
		public virtual Item CurEditItem {
			get {
				return _curedititem;
			}
			set {
				_curedititem = value;
				if (_curedititem != null) {
					// AssureProps runs before EditItemChanged fires, so handlers see the
					// properties already set. ViewMgr must not be null when a non-null item is
					// assigned.
					_curedititem.AssureProps(Root, ViewMgr.SchemaDisp);
				}
				// The event fires on every assignment, null and same value included.
				OnEditItemChanged();
			}
		}

		#region methods for editor to own links on edited item
		/// <summary>
		/// parse apart and often lowercase the tag
		/// </summary>
		/// <param name="tag"></param>
		/// <returns></returns>
		protected string FigureLinkProp(string tag) {
			try {
				if (tag == null || tag.Length < 1) {
					return null;
				}
				if (tag.EndsWith("_display_text")) {
					// For example, "client_display_text" becomes "client". A tag that is only
					// "_display_text" becomes empty and gives null.
					tag = tag.Substring(0, tag.IndexOf("_display_text"));
					if (tag == null || tag.Length < 1) {
						return null;
					}
				}
				return tag;
			} catch (System.Exception e) {
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// supports Link tags on txt controls. set item link based on editor tag.
		/// derived ones need to wire up barcodereader and dragdrop
		/// </summary>
		/// <param name="tb"></param>
		/// <param name="linkitem"></param>
		protected virtual void DoLinkItem(TextBox tb, Item linkitem) {
			try {
				if (tb == null) {
					return;
				}
				if (linkitem == null) {
					return;
				}
				if (CurEditItem == null) {
					return;
				}
				// The tag names the attribute written on the edited item's own type. Display-text
				// tags are mapped to the base attribute.
				string prop = tb.Tag as string;
				prop = FigureLinkProp(prop);
				if (prop == null || prop.Length < 1) {
					return;
				}
				CurEditItem.SetAttr(CurEditItem.ItemType, prop, linkitem.GUID);
				Enable();
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion

		#region methods that cache how editor may indicate link

		/// <summary>
		/// cache types that we've indicated we'll jump to 
		/// </summary>
		protected Hash LinkedItemTypes {
			get {
				if (_linkeditemtypes == null) {
					_linkeditemtypes = new Hash();
				}
				return _linkeditemtypes;
			}
		}

		/// <summary>
		/// cache gridlists that we've indicated we'll jump to by dblclick 
		/// on label 
		/// </summary>
		protected Hash LinkedGridLists {
			get {
				if (_linkedgridlists == null) {
					_linkedgridlists = new Hash();
				}
				return _linkedgridlists;
			}
		}

		/// <summary>
		/// cache commands to dispatch when user clicks on various
		/// links from this editor
		/// </summary>
		protected Hash LinkedEditors {
			get {
				if (_linkededitors == null) {
					_linkededitors = new Hash();
				}
				return _linkededitors;
			}
		}

		#region methods for making textlinks that respond to drag drop and that jump to the item
		/// <summary>
		/// simply wraps the most commonly encountered idioms for setting up link box - specify tagname, itemlist, 
		/// editcmd...
		/// </summary>
		/// <param name="tb"></param>
		/// <param name="itemtype"></param>
		/// <param name="editcmd"></param>
		protected void PrepLinkedTextBox(TextBox tb, string itemtype, string tooltip_resstr, Label label, string gridlist, string editcmd, string labelbmp) {
			try {
				if (tb == null) {
					return;
				}
				// Tag is required. It keys the linked type and editor hashes, and drag validation
				// reads it as a string.
				if (tb.Tag == null) {
					return;
				}
				string tagname = tb.Tag.ToString();
				if (tagname == null || tagname.Length < 1) {
					return;
				}
				if (itemtype == null || itemtype.Length < 1) {
					return;
				}
				tb.AllowDrop = true;
				tb.DragDrop += new DragEventHandler(LinkedTextBoxDragDrop);
				tb.DragEnter += new DragEventHandler(LinkedTextBoxDragEnter);
				tb.Click += new EventHandler(LinkedTextBoxClick);
				//set up info
				LinkedItemTypes.SafeSetStr(tagname, itemtype);
				// A null or empty editcmd is stored too. Clicking such a box then does nothing.
				LinkedEditors.SafeSetStr(tagname, editcmd);
				//wire tooltip 
				ViewMgr.ToolTip.SetTip(tb, tooltip_resstr);
				// The label, grid list and image are optional. Each missing one skips the wiring
				// after it.
				if (label == null) {
					return;
				}
				if (label.Tag == null) {
					return;
				}
				if (gridlist == null || gridlist.Length < 1) {
					return;
				}
				LinkedGridLists.SafeSetStr(
					label.Tag.ToString(),
					gridlist);
				label.Click += new EventHandler(LinkedLabelClick);
				if (labelbmp == null || labelbmp.Length < 1) {
					return;
				}
				UtilUI.SetLabelImg(Root, label, labelbmp);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		/// <summary>
		/// Return true if we recognize the type of item being dragged
		/// as one of the allowable linked types
		/// </summary>
		/// <param name="tb"></param>
		/// <returns></returns>
		protected virtual bool LinkedTextBoxValidDea(TextBox tb, DragEventArgs dea, out Item item) {
			item = null;
			try {
				if (tb == null) {
					return false;
				}
				if (dea == null) {
					return false;
				}
				// Only drags that offer exactly Move are accepted. Copy or combined effects are
				// rejected.
				if (!(dea.AllowedEffect == DragDropEffects.Move)) {
					return false;
				}
				if (CurEditItem == null) {
					return false;
				}
				if (CurEditItem.Readonly) {
					return false;
				}
				string strguids;
				if (!UtilUI.ValidDea(dea, "ts_ddkey_grid_default", out strguids)) {
					return false;
				}
				string[] arr = UtilMisc.TrimAndSplitComma(strguids);
				// Exactly one guid is required. A multi-row drag is refused outright, not cut down
				// to its first row.
				if (arr == null || arr.Length != 1) {
					return false;
				}
				string guid = arr[0];
				if (!UtilMisc.IsGuid(guid)) {
					return false;
				}
				if (UserItems == null) {
					return false;
				}
				item = UserItems.GetItem(guid);
				if (item == null) {
					return false;
				}
				// The dragged item's type must match the type recorded for this textbox's tag in
				// PrepLinkedTextBox.
				string strtype = LinkedItemTypes.SafeGetStr(tb.Tag as string);
				if (!item.ItemType.Equals(strtype)) {
					return false;
				}
				return true;
			} catch (Exception e) {
				Diag.LogException(e);
				return false;
			}

		}
		/// <summary>
		/// common handler for not even trying to allow drop
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="dea"></param>
		protected void LinkedTextBoxDragDrop(object sender, DragEventArgs dea) {
			try {
				TextBox tb = sender as TextBox;
				if (tb == null) {
					return;
				}
				Item item;
				if (!LinkedTextBoxValidDea(tb, dea, out item)) {
					return;
				}
				if (item == null) {
					return;
				}
				DoLinkItem(tb, item);
				// After a link is set, the tooltip changes to tell the user the link can be
				// followed.
				ViewMgr.ToolTip.SetTip(tb, "ts_follow_link_tooltip");
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// common handler for only allowing drops of correct type
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="dea"></param>
		protected void LinkedTextBoxDragEnter(object sender, DragEventArgs dea) {
			try {
				TextBox tb = sender as TextBox;
				Item item;
				if (!LinkedTextBoxValidDea(tb, dea, out item)) {
					// The effect is set on each DragEnter. A rejected drag shows no-drop, so
					// DragDrop does not fire for it.
					dea.Effect = DragDropEffects.None;
					return;
				}
				dea.Effect = DragDropEffects.Move;
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// label is linkable to respective gridlist
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		protected void LinkedLabelClick(object sender, EventArgs ea) {
			try {
				Label label = sender as Label;
				if (label == null) {
					return;
				}
				// A label with a null Tag throws here and is only logged. Labels wired by
				// PrepLinkedTextBox always have a Tag.
				string tblname = label.Tag.ToString();
				if (tblname == null  || tblname.Length < 1) {
					return;
				}
				string gridlist = LinkedGridLists.SafeGetStr(tblname);
				if (gridlist == null || gridlist.Length < 1) {
					return;
				}
				ViewEvents.FireEvent(
					ViewPaneInfo,
					"ft_gridlist_setbehavior",
					gridlist);
			} catch (Exception e) {
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// causes link to jump to 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		protected void LinkedTextBoxClick(object sender, EventArgs ea) {
			try {
				if (CurEditItem == null) {
					return;
				}
				if (UserItems == null) {
					return;
				}
				TextBox tb = sender as TextBox;
				if (tb == null) {
					return;
				}
				string tagname = tb.Tag.ToString();
				if (tagname == null || tagname.Length < 1) {
					return;
				}
				//see if there is an editor to be reckoned with
				string editcmd = LinkedEditors.SafeGetStr(tagname);
				if (editcmd == null || editcmd.Length < 1) {
					return;
				}
				tagname = FigureLinkProp(tagname);
				if (tagname == null || tagname.Length < 1) {
					return;
				}
				Item link = CurEditItem.GetLink(CurEditItem.ItemType, tagname);
				if (link == null) {
					return;
				}
				EditLinkedItem(editcmd, link);
			} catch (Exception e) {
				Diag.LogException(e);
			}

		}
		#endregion

		#endregion

		#endregion

		#region methods that show backrefs
		/// <summary>
		/// returns the string used to separate references 
		/// </summary>
		public virtual string BackRefDisplaySep {
			get {
				return ", ";
			}
		}

		/// <summary>
		/// a string that gets sprinkled in flush against each link
		/// </summary>
		public virtual string BackRefPre {
			get {
				return "*Scheduled in:  ";
			}
		}

		/// <summary>
		/// returned from the backref routines in the event there are no
		/// links
		/// </summary>
		public virtual string BackRefNoRefs {
			get {
				return "";
			}
		}

		/// <summary>
		/// Derived classes can override to get the display for the editor of 
		/// choice; defaults to toString
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public virtual string FigureBackRefDisplay(Item item) {
			try {
				if (item == null) {
					return "";
				}
				return item.Display(Root, ViewMgr.SchemaDisp);
			} catch (Exception e) {
				Diag.LogException(e);
				return "";
			}
		}

		/// <summary>
		/// Derived classes have to separately decide how to deal with this
		/// </summary>
		protected virtual string BackRefEditCmdParam {
			get {
				return "";
			}
		}

		/// <summary>
		/// handle a click back to bring up the link
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="lea"></param>
		protected virtual void BackRefClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs lea) {
			try {
				// An empty edit param turns off back-reference clicks. Derived classes opt in by
				// overriding it.
				if (BackRefEditCmdParam == null ||
					BackRefEditCmdParam.Length < 1) {
					return;
				}
				if (lea == null) {
					return;
				}
				if (lea.Link == null) {
					return;
				}
				Item scored_to = lea.Link.LinkData as Item;
				if (scored_to == null) {
					return;
				}
				ViewEvents.FireEvent(
					ViewPaneInfo, 
					"ft_section_activate", 
					BackRefEditCmdParam, true);
				// Activation comes before the selection broadcast so the target editor is live to
				// receive it.
				BroadcastSel(scored_to);

			} catch (Exception e) {
				Diag.LogException(e);
			}
		}
		#endregion
	}
}
