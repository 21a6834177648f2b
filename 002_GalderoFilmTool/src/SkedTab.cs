/*
 * Runs the schedule editing tab. It builds the designer control, binds its fields to the current
 * schedule item through Snarfer, and shows the schedule's entries in a grid driven by a lazily
 * created FTSkedEntriesBehavior. Entries arrive from dropped items (non-entries get new schedule
 * entries made for them) and from the banner and day-break commands or links. They leave through
 * RemoveSelectedItems and Delete. Several of these paths set Behavior.DisableRefresh while
 * SkedUtil changes the schedule, then clear it and refresh once in a finally block. AttachedItems,
 * rebuilt on each ItemBagCache update, decides which attribute changes refresh the grid. Init must
 * run first, because it creates the DesCtrl that Grid and the handlers read.
 */
using System;
using System.Collections;

using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Galdero.Util;
using static Galdero.Util.CmdEvents;
using Galdero.Util.Conflicts;

namespace Galdero.FilmTool {
    public class SkedTab : EditTabWithList {

        /// <summary>
        /// This delay in milliseconds is passed to Behavior.Refresh when an attached ft_bdsheet_10
        /// item changes. Banner and day-break changes refresh with zero delay.
        /// </summary>
        protected int _delay_refresh_ms = 2000;
        
        /// <summary>
        /// Created on the first read of Behavior. AddToList and CanModify read this field directly,
        /// and in CanModify it can still be null.
        /// </summary>
        protected FTSkedEntriesBehavior _behavior = null;

        /// <summary>
        /// Created in Init. Grid, LabelHint and the event handlers read its controls, so they have
        /// nothing to work on before Init runs.
        /// </summary>
        public Galdero.FilmTool.Designer.designer_sked DesCtrl = null;

        public SkedTab(IDockManager dockmgr, ViewMgrBase mgr)
            : base(dockmgr, mgr) {
        }

        // IListTab:

        protected override IGridListBehavior Behavior {
            get {
                try {
                    // The behavior is built only once. It is initialised with this tab and the
                    // current Grid, and its ItemBagCache.Updated event is hooked so that
                    // AttachedItems follows the cache. Exceptions are logged and null is returned,
                    // which is why callers check Behavior for null.
                    if (_behavior == null) {
                        _behavior = new FTSkedEntriesBehavior();
                        _behavior.Init(this, Grid);
                        _behavior.ItemBagCache.Updated += new EventHandler(ItemBagCache_Updated);
                    }
                    return _behavior;
                } catch (Exception xc) {
                    Diag.LogException(xc);
                    return null;
                }
            } // get
        } // Behavior

        protected FTSkedEntriesBehavior SkedBehavior {
            get {
                return Behavior as FTSkedEntriesBehavior;
            }
        } // SkedBehavior

        protected override string EditType {
            get {
                return "ft_schedule_10"; 
            }
        }

        protected override string ListRel {
            get { return "ft_schedule_10_list_schedule_10_schedule_entries"; }
        }

        // The item type, for making new ones in this tab
        protected override string ListItemType {
            get {
                return "ft_schedule_entry_10"; 
            }
        } // ListItemType

        protected override UltraGridEx Grid {
            get {
                // Before Init creates DesCtrl there is no grid, and null is returned.
                if (DesCtrl == null) {
                    return null;
                }
                return DesCtrl._SCHED_ENTRY_GRID;
            }
        }

        /// <summary>
        /// Reapplies the label key, image, context menu and bound control values. With no current
        /// edit item, the snarf runs with null props. The grid is then refreshed, and the date
        /// combo's format is set from the root culture's short date pattern.
        /// </summary>
        public override void ResetLang() {
            try {
                SetLabelKey("fts_schedule_label");
                SetImg("schedule.bmp");
                SetContextMenu("fts_cm_schedule");
                ItemProps props = null;
                if (CurEditItem != null) {
                    props = CurEditItem.Props;
                }
                SnarfOpts dv_opts = (SnarfOpts.CONTROLS | SnarfOpts.CONSTS | SnarfOpts.OVERWRITE);
                Snarfer.SnarfControl(Root, props, DesCtrl, dv_opts);
                Behavior.Refresh();
                Grid.Text = Root.ResStr(Behavior.Name);
                if (Grid != null) {
                    Grid.Text = "";
                }
                DesCtrl._CALCOMBO_PRODSTART.Format = Root.Culture.ShortDateFormat;                           
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // ResetLang

        /// <summary>
        /// DesCtrl is created and attached as the tab control before the first snarf and ResetLang,
        /// because both read its controls. Handlers are wired next. Defaults and Enable run last,
        /// once every event is hooked.
        /// </summary>
        public override void Init() {
            try {
                DesCtrl = new Galdero.FilmTool.Designer.designer_sked();
                SetControl(DesCtrl);
                SnarfOpts dv_opts = (SnarfOpts.INITIALIZE | SnarfOpts.CONTROLS | SnarfOpts.EVENTS | SnarfOpts.RESOURCES);
                // This first pass uses null props with the INITIALIZE and EVENTS flags, which no
                // other snarf in this class uses.
                Snarfer.SnarfControl(Root, null, DesCtrl, dv_opts);            
                ResetLang();
                ListenForSelByType(typeof(GridListTab));
                DesCtrl._LINK_DAYS_OFF.Click += new EventHandler(DaysOffClick);
                DesCtrl._LINK_ADDBANNER.Click += new EventHandler(AddBannerClick);
                DesCtrl._LINK_ADDDAYBREAK.Click += new EventHandler(AddDayBreakClick);
                DesCtrl._LINK_AUTODAYBREAKS.Click += new EventHandler(AutoDayBreaksClick);
                DesCtrl._CALCOMBO_PRODSTART.AfterCloseUp += new EventHandler(CalComboAfterCloseUp);
                // The view-level new-daybreak and new-banner events reach the same AddDayBreak and
                // AddBanner methods as the link clicks above.
                ViewEvents.Subscribe("ft_schedule_newdaybreak", new UI_handler(AddDayBreak));
                ViewEvents.Subscribe("ft_schedule_newbanner", new UI_handler(AddBanner));
                ViewEvents.AddIdleEvent(new EventHandler(IdleEvent));
                LabelHint.Click += new EventHandler(LabelHintClick);
                UtilUI.SetLabelImg(Root, LabelHint, "bdsheet.bmp");
                Defaults();
                Enable();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // Init        

        // DesCtrl._LABEL_INFO
        protected Label LabelHint {
            get {
                return DesCtrl._LABEL_INFO;
            }
        }

        protected override void DefaultEditState() {
            try {
                DesCtrl._TB_SCHEDNAME.SelectAll();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // DefaultEditState

        /// <summary>
        /// A null item leaves the tab as it was. Otherwise AssureProps runs with the view's schema
        /// before the item's Props are snarfed into the control. The grid is then refreshed and the
        /// enable state recomputed.
        /// </summary>
        public override void UpdateEditItem(Item edititem) {
            try {
                if (edititem == null) {
                    return;
                }
                Galdero.Util.Layout.SchemaDisp schema = ViewMgr.SchemaDisp;
                edititem.AssureProps(Root, schema);
                SnarfOpts dv_opts = (SnarfOpts.OVERWRITE | SnarfOpts.CONSTS | SnarfOpts.RESOURCES);
                Snarfer.SnarfControl(Root, edititem.Props, DesCtrl, dv_opts);
                Behavior.Refresh();
                Enable();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // UpdateEditItem

        /// <summary>
        /// Returns null when the item, its options hash or the ft_skedopts_layout_string option is
        /// missing. Only an option reported as found has its value returned.
        /// </summary>
        protected string GetLayoutString(Item edit_item) {
            try {
                if (edit_item == null) {
                    return null;
                }
                Hash h = edit_item.GetOpts();
                if (h == null) {
                    return null;
                }
                bool found = false;
                string res = Opts.GetStringOpt(h, "ft_skedopts_layout_string", out found);
                if (!found) {
                    return null;
                }
                return res;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // GetLayoutString

        /// <summary>
        /// The grid is refreshed only while the layout combo has keyboard focus. When DesCtrl does
        /// not exist, nothing happens.
        /// </summary>
        protected void UpdateLayoutIfNecessary(Item edit_item) {
            try {
                if (DesCtrl == null) {
                    return;
                }
                if (!this.DesCtrl._COMBO_LAYOUT.Focused) {
                    return;
                }
                Behavior.Refresh();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // UpdateLayoutIfNecessary

        /// <summary>
        /// Only the DATA flag is used here, unlike the OVERWRITE passes in UpdateEditItem and
        /// ClearData. After that, a refresh may follow through UpdateLayoutIfNecessary.
        /// </summary>
        protected override void HandleEditItemChanged(Item edit_item) {
            try {
                if (edit_item == null) {
                    return;
                }
                Snarfer.SnarfControl(Root, edit_item.Props, DesCtrl, SnarfOpts.DATA);
                UpdateLayoutIfNecessary(edit_item);
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // HandleEditItemChanged

        /// <summary>
        /// CurEditItem is cleared first, so the null-props snarf, the refresh and Enable all see no
        /// current schedule.
        /// </summary>
        public override void ClearData(object o, CmdEventArgs cmd) {
            try {
                CurEditItem = null;
                Snarfer.SnarfControl(Root, null, DesCtrl, SnarfOpts.OVERWRITE);
                Behavior.Refresh();
                Enable();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // ClearData

        protected override void DefaultFocusedControl() {
            try {
                if (DesCtrl == null) {
                    return;
                }
                DesCtrl._TB_SCHEDNAME.Focus();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        }

        /// <summary>
        /// This base-class overload throws away the minimum index that the two-argument version
        /// works out.
        /// </summary>
        protected override string[] ValidateDroppedGuids(string[] sel_guids) {
            int min_idx = 0;
            return ValidateDroppedGuids(sel_guids, out min_idx);
        }

        // Looks to see if the user has given us a set of appropriate guids.
        // If they wish to drop BDIs on the schedule, that's ok by us.
        // We make new schedule_entry items for the BDIs even though
        // the BDIs were never actually dragged.  That is to be expected, and
        // we clean up the extra schedule_entry items after receiving the drag
        // if it was not a MOVE.
        //
        // Also determines the minimum index the entries will be 
        // inserted at.
        //
        protected string[] ValidateDroppedGuids(string[] sel_guids, out int min_idx) {
            // Int32.MaxValue means no index has been found yet. AddToList turns a value still at
            // MaxValue into -1.
            min_idx = Int32.MaxValue;
            try {
                if (sel_guids == null || sel_guids.Length < 1) {
                    return null;
                }
                // The result holds one guid per input, in the same order. Each non-entry item is
                // swapped for the guid of the entry created for it.
                string[] res_guids = new string[sel_guids.Length];
                // New entries are numbered from the current entry count, raised to at least 1, and
                // the count goes up by one per entry created. Example: with 4 entries and two
                // dropped non-entry items, the new entries get indices 4 and 5.
                int entry_count = SkedUtil.EntryCount(CurEditItem);
                if (entry_count < 1) {
                    entry_count = 1;
                }
                for (int i = 0; i < sel_guids.Length; i++) {
                    string guid = sel_guids[i];
                    // One empty guid, unknown item or failed entry creation makes the whole drop
                    // return null.
                    if (guid == null || guid.Length < 1) {
                        return null;
                    }
                    Item item = UserItems.GetItem(guid);
                    if (item == null) {
                        return null;
                    }
                    // Items that are already schedule entries pass through unchanged. Their own
                    // index can lower min_idx.
                    if (item.ItemType.Equals(ListItemType)) {
                        res_guids[i] = item.GUID;
                        int e_idx = SkedEntryUtil.GetEntryIdx(item);
                        if (e_idx < min_idx) {
                            min_idx = e_idx;
                        }
                        continue;
                    }
                    Item new_item = NewSchedEntry(item, entry_count++);
                    if (new_item == null) {
                        return null;
                    }
                    if (entry_count < min_idx) {
                        min_idx = entry_count;
                    }
                    res_guids[i] = new_item.GUID;
                }
                return res_guids;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // ValidateDroppedGuids

        /// <summary> If the mouse is hovering over an entry in the
        /// schedule, returns its one-based idx.  Else returns -1. </summary>
        protected int FigureMouseHoverIdx(out double degrees) { 
            // degrees is set before the try, so the out parameter has a value on every path,
            // including the catch.
            degrees = 0;
            try {
                int idx = -1;
                Item item = Grid.NearestItem(out degrees);
                if (item != null) {
                    idx = SkedEntryUtil.GetEntryIdx(item);
                }
                return idx;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return -1;
            }
        } // FigureMouseHoverIdx

        // This function figures the insert point, dealing with various things
        // like what is selected, where the user is pointing, etc.
        protected int FigureInsertPoint() {
            // With no hovered entry, the point is one past the last entry. Over an entry, degrees
            // above 180 moves the point after it. Example: hovering entry 3 at 200 degrees gives
            // 4, and at 90 degrees gives 3. With 7 entries and no hover, the result is 8.
            try {
                double degrees = 0;
                int idx = FigureMouseHoverIdx(out degrees);
                if (idx < 1) {
                    idx = SkedUtil.EntryCount(CurEditItem) + 1;
                } else {
                    if (degrees > 180) {
                        idx += 1;
                    }
                }
                return idx;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return -1;
            }
        } // FigureInsertPoint

        public override void AddToList(string[] sel_guids,  bool scroll_to_sel) {
            int min_idx = Int32.MaxValue;
            int new_idx = -1;
            try {
                // Refresh is held off while the dropped guids are validated and moved, so the
                // finally block redraws the grid once.
                Behavior.DisableRefresh = true;
                Focus();
                sel_guids = ValidateDroppedGuids(sel_guids, out min_idx);
                if (sel_guids == null || sel_guids.Length < 1) {
                    return;
                }
                new_idx = FigureInsertPoint();
                // MoveEntries places every validated entry at the insert point, including entries
                // just created for dropped non-entry items.
                SkedUtil.MoveEntries(Root, CurEditItem, sel_guids, new_idx);
            } catch (Exception xc) {
                Diag.LogException(xc);
            } finally {
                if (Behavior != null) {
                    Behavior.DisableRefresh = false;
                    // new_idx is still -1 when the drop was rejected before the insert point was
                    // worked out, and -1 is then passed on as min_idx. Example: with min_idx 5 and
                    // an insert point of 3, 3 is passed. When no index came from either source, -1
                    // is passed.
                    if (new_idx < min_idx) {
                        min_idx = new_idx;
                    }
                    if (min_idx == Int32.MaxValue) {
                        // tell SkedBehavior we didn't get a specific idx
                        min_idx = -1;
                    }
                    _behavior.Refresh(sel_guids, scroll_to_sel, min_idx);
                }
            }
        } // AddToList

        /// <summary> Makes a new 'schedule_entry' with its attached 
        /// item being attach_item.  This function creates the item
        /// within the container of attach_item. </summary>
        protected Item NewSchedEntry(Item attach_item, int one_based_idx) {
            try {
                // When SkedEntryUtil refuses attach_item, the null result makes
                // ValidateDroppedGuids reject the whole drop.
                if (!SkedEntryUtil.CanAttachToSchedEntry(attach_item)) {
                    return null;
                }
                Item res = SkedEntryUtil.NewEntry(attach_item.Container, Root, attach_item, one_based_idx);
                return res;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // NewSchedEntry

        /// <summary>
        /// A lazily created bag of the guids of items attached to the current schedule's entries.
        /// HandleAttrChange checks it to decide on refreshes.
        /// </summary>
        protected StringBag AttachedItems {
            get {
                if (_attached_items == null) {
                    _attached_items = new StringBag();
                }
                return _attached_items;
            }
        } protected StringBag _attached_items = null;

        /// <summary>
        /// Rebuilt from scratch on every cache update. With no current schedule the bag stays
        /// empty, so no attribute change leads to a refresh.
        /// </summary>
        protected void ItemBagCache_Updated(object sender, EventArgs ea) {
            try {
                AttachedItems.Clear();
                if (CurEditItem == null) {
                    return;
                }
                ArrayList list = SkedUtil.GetAttachedItems(CurEditItem);
                AttachedItems.Put(list);
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // ItemBagCache_Updated

        /// <summary>
        /// Only the three listed item types go past the switch. Any other type returns once the
        /// base handler has run. UpdateBag is called on a dirty cache before the AttachedItems
        /// check. Example: an attached ft_bdsheet_10 change refreshes after 2000 ms, and an
        /// attached ft_banner_10 change refreshes at once.
        /// </summary>
        protected override void HandleAttrChange(Item item, string key, string val) {
            try {
                base.HandleAttrChange(item, key, val);
                int refresh_delay = 0;
                switch (item.ItemType) {
                    case "ft_bdsheet_10":
                        refresh_delay = _delay_refresh_ms;
                        break;
                    case "ft_banner_10":
                        refresh_delay = 0;
                        break;
                    case "ft_daybreak_10":
                        refresh_delay = 0;
                        break;
                    default:
                        return;
                } // switch
                if (Behavior.ItemBagCache.Dirty) {
                    Behavior.ItemBagCache.UpdateBag();
                }
                if (AttachedItems.Contains(item.GUID)) {
                    Behavior.Refresh(refresh_delay);
                }
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        }

        // =================== Days Off Support =================
        
        protected void DoDaysOffDlg() {
            // Any missing control, schedule, user document or behavior makes the method return
            // silently. The conflict dialog edits the schedule's ft_schedule_10_daysoff attribute.
            // The grid is refreshed afterwards either way.
            try {
                if (Ctrl == null) {
                    return;
                }
                if (CurEditItem == null) {
                    return;
                }
                if (!HaveUserDoc) {
                    return;
                }
                if (Behavior == null) {
                    return;
                }
                ConflictDataDlg.EditConflict(Root, Ctrl, CurEditItem, "ft_schedule_10", "ft_schedule_10_daysoff",
                    false, "fts_schedule_ui_days_off_caption");
                Behavior.Refresh();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // DoDaysOffDlg

        protected void DaysOffClick(object sender, EventArgs ea) {
            try {
                DoDaysOffDlg();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        }

        // one_based_idx is the desired index of the new entry.  Anything less
        // than 1 means at the end.
        protected void AddNewEntry(Item entry, int one_based_idx, ConflictData days_off) {
            try {
                if (entry == null) {
                    return;
                }
                if (one_based_idx < 1) {
                    SkedUtil.AddEntryToEnd(Root, CurEditItem, entry, days_off);
                } else {
                    SkedUtil.InsertAtIdx(Root, CurEditItem, entry, one_based_idx, days_off);
                }
                // After insertion, the new entry's row replaces the current selection. If the grid
                // has no row for it, the selection is left as it was. The finally block refreshes
                // in every case, including after an exception.
                UltraGridRow row = Grid.RowFromItem(entry);
                if (row == null) {
                    return;
                }
                Grid.Selected.Rows.Clear();
                row.Selected = true;
            } catch (Exception xc) {
                Diag.LogException(xc);
            } finally {
                if (Behavior != null) {
                    Behavior.Refresh();
                }
            }
        } // AddNewEntry

        /// <summary>
        /// The insert point is before the first selected row, or -1 when nothing is selected, which
        /// AddNewEntry treats as the end. Days off are computed before the entry is inserted and
        /// passed along. The banner text editor then opens on the entry's attached item. Read-only
        /// schedules are left untouched.
        /// </summary>
        public void AddBanner() {
            try {
                if (!Sanity) {
                    return;
                }
                if (CurEditItem.Readonly) {
                    return;
                }
                int display_idx = FigureInsertIdx();
                ConflictData days_off = SkedUtil.FigureDaysOff(Root, CurEditItem);
                Item entry = SkedEntryUtil.NewBannerEntry(CurEditItem.Container, Root, display_idx);
                AddNewEntry(entry, display_idx, days_off);
                BannerUtil.EditBannerText(Ctrl, Root, ViewMgr.SchemaDisp, SkedEntryUtil.GetAttachedItem(entry), "fts_banner_caption_new");
             } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddBanner
        /// <summary>
        /// Follows the same steps as AddBanner, but creates a day-break entry and opens the
        /// day-break editor on its attached item.
        /// </summary>
        public void AddDayBreak() {
            try {
                if (!Sanity) {
                    return;
                }
                if (CurEditItem.Readonly) {
                    return;
                }
                int display_idx = FigureInsertIdx();
                ConflictData days_off = SkedUtil.FigureDaysOff(Root, CurEditItem);
                Item entry = SkedEntryUtil.NewDayBreakEntry(CurEditItem.Container, Root, display_idx);
                AddNewEntry(entry, display_idx, days_off);
                DayBreakUtil.EditDayBreak(Ctrl, Root, ViewMgr.SchemaDisp, SkedEntryUtil.GetAttachedItem(entry), "fts_daybreak_dlg_caption_new");
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddDayBreak

        // Looks at what is selected and returns the one-based visible index of
        // the first selected row as the intended insertion point, or -1 if
        // nothing is selected.
        protected int FigureInsertIdx() {
            try {
                if (Grid == null) {
                    return -1;
                }
                UltraGridRow next_unselected = null;
                bool can_remove, can_copy;
                string[] sel_guids = Grid.GetSelectedItemGuids(out can_remove, out can_copy, out next_unselected);
                if (sel_guids == null || sel_guids.Length < 1) {
                    return -1;
                }
                // The row handed out is the one to land on after a removal, so the first selected
                // row is found from the first GUID, which follows display order.
                UltraGridRow first = Grid.RowFromGuid(sel_guids[0]);
                if (first == null) {
                    return -1;
                }
                // VisibleIndex is the grid's display position, which is zero-based. One is added
                // because callers expect a one-based index.
                return first.VisibleIndex + 1;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return -1;
            }
        } // FigureInsertIdx

        /// <summary> Removes the selected rows.  Returns the list of
        /// guids of the entries removed, or null if none were removed. </summary>
        public override string[] RemoveSelectedItems() {
            UltraGridRow next_unselected = null;
            try {
                if (!Sanity) {
                    return null;
                }
                if (CurEditItem == null) {
                    return null;
                }
                if (CurEditItem.Readonly) {
                    return null;
                }
                bool can_remove, can_copy;
                string[] sel_guids = Grid.GetSelectedItemGuids(out can_remove, out can_copy, out next_unselected);
                if (sel_guids == null || sel_guids.Length < 1) {
                    return null;
                }
                // Nothing is removed unless every selected entry can be removed.
                if (!can_remove) {
                    return null;
                }
                // The finally block runs on every exit, including the early returns above. So
                // refresh is turned back on and the grid redrawn even when nothing was removed.
                Behavior.DisableRefresh = true;
                // The Row is selected again in the finally block.
                // This way it gets selected after the refresh, which is 
                // what we want.                
                SkedUtil.RemoveEntries(Root, CurEditItem, sel_guids);
                return sel_guids;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            } finally {
                if (Behavior != null) {
                    Behavior.DisableRefresh = false;
                    Behavior.Refresh();
                }
                // The row next to the removed ones is selected after the refresh, because the
                // refresh would otherwise clear the selection.
                if (next_unselected != null) {
                    next_unselected.Selected = true;
                }
            }
        } // RemoveSelectedItems

        /// <summary>
        /// Handler for the ft_schedule_newbanner view event subscribed in Init. It runs the same
        /// path as the link click.
        /// </summary>
        protected void AddBanner(object o, CmdEventArgs cmd) {
            try {
                AddBanner();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddBanner

        /// <summary>
        /// Handler for the ft_schedule_newdaybreak view event subscribed in Init.
        /// </summary>
        protected void AddDayBreak(object o, CmdEventArgs cmd) {
            try {
                AddDayBreak();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddDayBreak

        protected void AddBannerClick(object sender, EventArgs ea) {
            try {
                AddBanner();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddBannerClick

        protected void AddDayBreakClick(object sender, EventArgs ea) {
            try {
                AddDayBreak();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // AddDayBreakClick

        // ================ ITab stuff ==================        

        public override CmdEventArgs GetNavCmd() {
            try {
                // Builds an ft_section_activate command for ft_activate_schedule from this pane's
                // info. If creation throws, null is returned.
                CmdEventArgs ea = CmdEventArgs.Create(ViewPaneInfo, "ft_section_activate", "ft_activate_schedule", true);
                return ea;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // GetNavCmd

        // ========== entry-rel stuff  =============

        protected void LabelHintClick(object sender, EventArgs ea) {
            try {
                // Fires ft_gridlist_setbehavior with fts_gridlist_bd_sheets for this view pane
                // when the info label is clicked.
                ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "fts_gridlist_bd_sheets");                        
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // LabelHintClick

        // ================= autocrap ================

        // Makes us be the selected sked tab if and only if we haven't made
        // edit items for this document yet and there is only
        // one sked offered.  This tracks the default behavior
        // of the dcp for schedule files.
        //
        protected void Defaults() {
            try {
                // Only runs while a user document is open and no schedule is being edited.
                // SingleSel receives whatever schedule FindDefaultSked returns, and nothing
                // happens when that is null.
                if (!HaveUserDoc) {
                    return;
                }
                if (CurEditItem != null) {
                    return;
                }
                Item sked = SkedUtil.FindDefaultSked(UserItems);
                if (sked == null) {
                    return;
                }
                SingleSel(sked);
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // Defaults

        /// <summary>
        /// This command-driven variant overrides the base handler and delegates to the
        /// parameterless Defaults.
        /// </summary>
        protected override void Defaults(object o, CmdEventArgs cmd) {
            try {
                Defaults();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // Defaults

        public override bool CanFindRef(out string menutext) {
            menutext = null;
            try {
                // Every path returns false and leaves menutext null.
                return false;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return false;
            }
        } // CanFindRef

        public override bool CanModify(out string menutext) {
            menutext = null;
            try {
                // Modify is allowed only when the base allows it and the behavior reports the
                // pointed item type as ft_banner_10 or ft_bdsheet_10. A true return keeps the
                // base's menutext, while the normal false path clears it. Example: a pointed
                // ft_daybreak_10 entry, or a null _behavior, gives false.
                bool can = base.CanModify(out menutext);
                if (can && _behavior != null) {
                    Item pointed;
                    Item rel;
                    string item_type;
                    _behavior.FigureEditState(null, out pointed,
                        out rel, out item_type);
                    if (item_type != null && item_type.Length >= 1) {
                        switch (item_type) {
                            case "ft_banner_10":
                                return true;
                            case "ft_bdsheet_10":
                                return true;
                        } // switch
                    }
                }
                menutext = null;
                return false;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return false;
            }
        } // CanModify

        protected void CalComboAfterCloseUp(object sender, EventArgs ea) {
            try {
                // Refreshes the grid after the _CALCOMBO_PRODSTART dropdown closes.
                if (Behavior == null) {
                    return;
                }
                Behavior.Refresh();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // CalComboAfterCloseUp

        protected void AutoDayBreaksClick(object sender, EventArgs ea) {
			try {
                // Refresh is held off while the automatic day-break dialog runs. The finally block
                // turns it back on with a single refresh when a schedule and behavior are present.
                if (CurEditItem == null) {
                    return;
                }
                if (Behavior == null) {
                    return;
                }
                Behavior.DisableRefresh = true;
                DayBreakUtil.AutoDaybreaksDlg(Ctrl, Root, CurEditItem);					
			}
			catch (Exception xc) {
                Diag.LogException(xc);
			}
			finally {
				if (CurEditItem != null && Behavior != null) {
					Behavior.DisableRefresh = false;
					Behavior.Refresh();
				}
			}
        } // AutoDayBreaksClick

        public override IDataObject Delete() {
            try {
                // RemoveSelectedItems first takes the entries out of the schedule. Each returned
                // guid's item is then marked Removed and purged. Every path returns null, so no
                // data object is handed back.
                string[] sel_guids = RemoveSelectedItems();
                if (sel_guids == null || sel_guids.Length < 1) {
                    return null;
                }
                foreach (string guid in sel_guids) {
                    Item item = UserItems.GetItem(guid);
                    if (item != null) {
                        item.Removed = true;
                        item.Purge();
                    }
                }
                return null;
            } catch (Exception xc) {
                Diag.LogException(xc);
                return null;
            }
        } // Delete

        protected void IdleEvent(object sender, EventArgs ea) {
            try {
                // Idle handler registered in Init. Each idle tick is passed on to the behavior.
                if (Behavior == null) {
                    return;
                }
                Behavior.HandleIdleEvent();
            } catch (Exception xc) {
                Diag.LogException(xc);
            }
        } // IdleEvent
    } // class SkedTab

} // namespace Galdero.FilmTool
