/*
 * Drives the grid list of a schedule's entries, where each row shows fields of the item attached
 * to an entry, such as a breakdown sheet, banner or day break. DefaultLayout adds the
 * attached-field columns, sorts by the entry index and hands off to CreateLayout, which picks a
 * thick or thin row layout from the schedule's options. Refresh only records a request;
 * HandleIdleEvent later renumbers the entries and then either rebinds the grid or just reapplies
 * layout and selection, depending on whether MustRefresh sees a changed set of entry GUIDs.
 * Editing and drawing both resolve an entry to its attached item and branch on that item's type.
 */
using System;
using System.Collections; 
using System.Drawing;
using System.Windows.Forms;

using Galdero.Util;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace Galdero.FilmTool
{
    public class FTSkedEntriesBehavior : GridListBehaviorBase, IGridListBehavior
    {
        public override bool TargetPane { get { return true; } }

        public override bool ScrollBumping { get { return true; } }

        /// <summary>
        /// AddBdSheetCols runs before the sort and CreateLayout because the row layout later looks
        /// those attached-field columns up by key in DataBand.Columns.
        /// </summary>
        public override void DefaultLayout()
        {
            try
            {
                if (!Sanity) return;

                AddBdSheetCols();

                DefaultLayout_Pre();

                DataBand.SortedColumns.Clear();
                // The second argument false makes the sort on the entry index ascending, so rows
                // follow the schedule's numbering.
                DataBand.SortedColumns.Add("ft_schedule_entry_10_index",false);
                DataBand.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                DataBand.Override.AllowRowFiltering = DefaultableBoolean.False;
                DataBand.Override.HeaderClickAction = HeaderClickAction.Select;
                CreateLayout();
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        public virtual void AddBdSheetCols()
        {
            try
            {
                // The int/ext column acts as a marker: if it exists the whole set is treated as
                // added, so repeated DefaultLayout calls, such as the one made on each idle
                // refresh that needs no rebind, do not add duplicate columns.
                if (DataBand.Columns.Exists(AttachedEntryProp("ft_bdsheet_10_int_ext")))
                    return;
                
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_scenes"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_int_ext"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_set"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_day_night"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_sheet_id"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_synopsis"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_calc_pagecount_display"));
                DataBand.Columns.Add(AttachedEntryProp("ft_bdsheet_10_calc_cast_id_list_display"));
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Builds the bound column key for a field of the attached item by prefixing it; for
        /// example "ft_bdsheet_10_set" becomes
        /// "guid_schedule_entry_10_attached_item_field_ft_bdsheet_10_set". A null or empty key
        /// yields null.
        /// </summary>
        protected string AttachedEntryProp(string str_key)
        {
            try
            {
                if (str_key == null || str_key.Length < 1) return null;
                return "guid_schedule_entry_10_attached_item_field_" + str_key;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }

        /// <summary>
        /// Switches the band to row-layout mode with no band header, column headers or labels; rows
        /// are drawn at alpha 60 with transparent borders and a spacing of 2 after each row, and
        /// the grid caption is cleared.
        /// </summary>
        public virtual void CreateLayout()
        {
            try
            {
                Layout.Override.RowAppearance.AlphaLevel = 60;
                Layout.Override.RowAppearance.BorderAlpha = Alpha.Transparent;
                DataBand.UseRowLayout = true;

                FormatRowLayout();

                DataBand.Override.RowSpacingAfter = 2;
                DataBand.Override.RowSpacingBefore = 0;
                DataBand.Header.Caption = "";
                DataBand.HeaderVisible = false;
                DataBand.ColHeadersVisible = false;
                DataBand.RowLayoutLabelPosition = LabelPosition.None;

                Grid.Text = "";

            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Only the exact option values "fts_skedopts_layout_thin_1" and
        /// "fts_skedopts_layout_thick_1" choose a layout; a missing schedule, missing options, a
        /// missing key or any other value falls through to the thick layout.
        /// </summary>
        protected void FormatRowLayout()
        {
            try
            {
                if (Schedule != null)
                {
                    Hash skedopts = Schedule.GetOpts();
                    if (skedopts != null)
                    {
                        bool bfound;
                        string str_skedopts_layout_string = Opts.GetStringOpt(skedopts, "ft_skedopts_layout_string", out bfound);
                        if (bfound)
                        {
                            switch (str_skedopts_layout_string)
                            {
                                case "fts_skedopts_layout_thin_1":
                                    FormatRowLayout_Thin();
                                    return;
                                case "fts_skedopts_layout_thick_1":
                                    FormatRowLayout_Thick();
                                    return;
                            }
                        }
                    }
                }

                FormatRowLayout_Thick();
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Positions all eight attached-field columns in two groups, told apart by the third
        /// numeric argument: 0 for scenes, int/ext, set, day/night and sheet id, and 2 for
        /// synopsis, page count and cast list.
        /// </summary>
        protected void FormatRowLayout_Thick()
        {
            try
            {
                ColumnsCollection cols = DataBand.Columns;

                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_scenes")],-1, 0, 0, 2, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_int_ext")],-1, 2, 0, 1, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_set")],-1, 3, 0, 4, 2, -1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_day_night")],-1, 7, 0, 2, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_sheet_id")],-1, 9, 0, 2, 2, -1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_synopsis")],-1, 0, 2, 7, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_calc_pagecount_display")],-1, 9, 2, 1, 2, -1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_calc_cast_id_list_display")],-1, 7, 2, 2, 2, -1, -1);
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Positions only five columns, all in the group whose third numeric argument is 0; the
        /// cast list takes the values the sheet id has in the thick layout, and sheet id, synopsis
        /// and page count are not positioned here.
        /// </summary>
        protected void FormatRowLayout_Thin()
        {
            try
            {
                ColumnsCollection cols = DataBand.Columns;

                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_scenes")],-1, 0, 0, 2, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_int_ext")],-1, 2, 0, 1, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_set")],-1, 3, 0, 4, 2, -1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_day_night")],-1, 7, 0, 2, 2, 1, -1);
                FormatRowLayout(cols[AttachedEntryProp("ft_bdsheet_10_calc_cast_id_list_display")],-1, 9, 0, 2, 2, -1, -1);
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Returns the entry's stored index as a double; a null entry or row, or an index attribute
        /// that does not unbox to int, gives 0.0.
        /// </summary>
        protected double GetSortVal(Item entry, UltraGridRow row)
        {
            try
            {
                if (entry == null) return 0.0;
                if (row == null) return 0.0;

                int index = (int)entry.GetAttr("ft_schedule_entry_10","ft_schedule_entry_10_index");
                return Convert.ToDouble(index);
            }
            catch (Exception ex) { Diag.LogException(ex); return 0.0; }
        }

        /// <summary>
        /// Row colours from SkedEntryColors are set after base.InitRow, so they come later in order
        /// than anything the base sets.
        /// </summary>
        public override void InitRow(Item entry, UltraGridRow row)
        {
            try
            {
                base.InitRow(entry, row);

                Color c_text,c_bg,c_unused,c_border;
                SkedEntryColors.FigureColorsFromEntry(Root,entry,out c_text,out c_bg,out c_unused,out c_border);
                SetRowColors(row,c_text,c_bg,c_unused,c_border);
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        public override string DragDropKey { get { return "fts_ddkey_gridlist_skedentries"; } }

        /// <summary>
        /// Creates no item itself: it fires the add-new edit event keyed to the breakdown-sheet
        /// grid list and returns null in every case.
        /// </summary>
        public object DoCreateNew(object hint)
        {
            try
            {
                if (!Sanity) return null;

                ViewMgr.Events.FireEvent(Tab.ViewPaneInfo,"ft_edit_addnew","fts_gridlist_bd_sheets",null);
                return null;
            }
            catch (Exception ex) { Diag.LogException(ex); return null; }
        }

        public Item ItemFromSelEvent(Item item) { return null; }

        /// <summary>
        /// Answers Yes without showing any dialog, so deleting entries goes ahead unprompted.
        /// </summary>
        public override DialogResult ThrowDeleteWarning()
        {
            try
            {
                return DialogResult.Yes;
            } catch (Exception ex) { Diag.LogException(ex); return DialogResult.No; }
        }

        protected override Image GetBackgroundImage()
        {
            try
            {
                return UtilUI.GridListLargeImage(Root,"fts_gridlist_bd_sheets");
            } catch (Exception ex) { Diag.LogException(ex); return null; }
        }

        /// <summary>
        /// Breakdown-sheet entries go to the base edit with the entry itself rather than the
        /// attached sheet; banners are edited in place and returned; day breaks are edited but the
        /// method still returns null, as do other types and entries with no attached item.
        /// </summary>
        public override object DoEdit(object hint)
        {
            try
            {                
                Item entry;
                Item attached;
                string attached_itemtype;
                FigureEditState(hint,out entry, out attached, out attached_itemtype);
                if( attached == null)
                    return null;

                switch(attached_itemtype)
                {
                    case "ft_bdsheet_10":
                        return base.DoEdit(entry);
   

                    case "ft_banner_10":
                        BannerUtil.EditBannerText(Tab.Ctrl,Root,ViewMgr.SchemaDisp,attached,"fts_banner_caption_edit");
                        return attached;
                    case "ft_daybreak_10":
                        DayBreakUtil.EditDayBreak(Tab.Ctrl,Root,ViewMgr.SchemaDisp,attached, "fts_daybreak_dlg_caption_edit");
                        break;
                }

   

                return null;
            } catch (Exception ex) { Diag.LogException(ex);  return null; }
        }


               
        public override string Name { get { return "fts_gridlist_schedule_entries"; } }
        public virtual string ImgKey { get { return "bdsheet.bmp"; } }
        public override string BindingTableResStr { get { return "ft_schedule_entry_10"; } }
        public virtual string CanAddNewResStr { get { return "fts_schedule_entry_addnew"; } }
        public virtual string CanModifyResStr { get { return "fts_schedule_entry_modify"; } }
        public virtual string CanCutResStr { get { return "fts_schedule_entry_cut"; } }
        public virtual string CanCopyResStr { get { return "fts_schedule_entry_copy"; } }
        public virtual string CanPasteResStr { get { return "fts_schedule_entry_paste"; } }
        public virtual string CanDeleteResStr { get { return "fts_schedule_entry_delete"; } }

        /// <summary>
        /// The outs are cleared before the try, so each early return and any exception leave the
        /// unresolved ones null. A hint is used only if it is an Item of type ft_schedule_entry_10;
        /// otherwise the grid's active item is used.
        /// </summary>
        public void FigureEditState(object hint, out Item entry, out Item attached, out string attached_itemtype)
        {
            entry = null;
            attached = null;
            attached_itemtype = null;
            try
            {
                if (!Sanity) return;
                if( Grid == null) return;
                                
                if (hint != null)
                {
                    entry = hint as Item;
               }

                if (entry == null || !entry.ItemType.Equals("ft_schedule_entry_10"))
                {
                    entry = Grid.ActiveItem;
                    if (entry == null) return;
                }

                attached = SkedEntryUtil.GetAttachedItem(entry);
                if (attached == null) return;

                attached_itemtype = attached.ItemType;
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }



        /// <summary>
        /// Passes no hint, so it always works from the grid's active item. Only a breakdown-sheet
        /// attachment maps to a command, "ft_activate_bdsheet", which Slabs.Key2Type turns into
        /// BreakdownSheetTab; a null type matches no case and gives null.
        /// </summary>
        public override string NonModalEditCmd 
        {
            get
            {
                try
                {
                    string attached_itemtype;
                    Item entry = null;
                    Item attached = null;
                    FigureEditState(null,out entry, out attached,out attached_itemtype);
                    switch(attached_itemtype)
                    {
                        case "ft_bdsheet_10":
                            return "ft_activate_bdsheet";
                    }
                    
                    return null;
                } catch (Exception ex) { Diag.LogException(ex);  return null; }
            }
        }


        /// <summary>
        /// Created on first use for the schedule's entry list on the current tab, then reused by
        /// later calls.
        /// </summary>
        public override ItemBagCache ItemBagCache
        {
            get{
                if( _itembagcache == null)
                    _itembagcache = new ItemBagCache(Tab as EditTabWithList,"ft_schedule_10","ft_schedule_10_list_schedule_10_schedule_entries");
                return _itembagcache;
            }
        }
        protected ItemBagCache _itembagcache;

        /// <summary>
        /// Accepts only a draw call in a phase GetPhasesForRow allows, on a RowUIElement whose row
        /// maps to an item; a failed check returns false and can leave row set while entry is still
        /// null.
        /// </summary>
        protected override bool WillDrawRow(DrawPhase drawPhase, ref UIElementDrawParams drawParams, out UltraGridRow row, out Item entry)
        {
            row = null;
            entry = null;
            try
            {
                if( drawParams.Element == null)
                    return false;
                
                if ( (drawPhase & GetPhasesForRow(ref drawParams)) == 0)
                    return false;

                RowUIElement elem_row = drawParams.Element as RowUIElement;
                if( elem_row == null)
                    return false;                

                row = elem_row.Row;
                if( row == null)
                    return false;                

                entry = Grid.ItemFromRow(row);
                if( entry == null)
                    return false;

                return true;
            } catch (Exception ex) { Diag.LogException(ex);  return false; }
        }

        /// <summary>
        /// Custom painting covers only banner and day-break rows, with the row's selection state
        /// passed to the helpers; breakdown-sheet rows and rows with no attached item return false
        /// and get no painting here.
        /// </summary>
        protected override bool DrawRow(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            try
            {
                UltraGridRow row;
                Item entry;
                if (!WillDrawRow(drawPhase, ref drawParams, out row, out entry))
                    return false;

                Item attached = SkedEntryUtil.GetAttachedItem(entry);
                if( attached == null)
                    return false;

                bool bsel = row.Selected;

                switch(attached.ItemType)
                {
                    case "ft_banner_10":
                        return BannerUtil.DrawBanner(Root,drawPhase,ref drawParams,row,attached,bsel);
                    case "ft_daybreak_10":
                        return DayBreakUtil.DrawDayBreak(Root,drawPhase,ref drawParams,row,entry,attached,bsel);
                }

                return false;
            } catch (Exception ex) { Diag.LogException(ex);  return false; }
        }

        protected override DrawPhase GetPhasesForRow(ref UIElementDrawParams drawParams)
        {        
            return DrawPhase.BeforeDrawElement; // we don't want BeforeDrawChildElements -- it is causing the repaint problem.
        }
        
        /// <summary>
        /// The schedule is the owning tab's current edit item; null when the tab is not an
        /// EditTabWithList.
        /// </summary>
        protected Item Schedule
        {
            get
            {
                EditTabWithList tab = Tab as EditTabWithList;
                if( tab == null) return null;
                Item ret = tab.CurEditItem;
                return ret;
            }
        }

        /// <summary>
        /// Passing -1 asks for renumbering from the start, because HandleIdleEvent raises any start
        /// index below 1 to 1.
        /// </summary>
        public override void Refresh(string[] sel_guids,bool scroll_to_sel)
        {
            Refresh(sel_guids,scroll_to_sel,-1);
        }

        /// <summary>
        /// Only stores the arguments and bumps the counter, so each call overwrites the previous
        /// one's selection, scroll flag and start index. For example, Refresh(g, true, 5) followed
        /// by Refresh(g2, false, -1) before the next idle renumbers from 1 and selects g2.
        /// </summary>
        public void Refresh(string[] sel_guids, bool scroll_to_sel, int one_based_idx)
        {
            try
            {
                _refresh_sel_guids = sel_guids;
                _refresh_scroll_to_sel = scroll_to_sel;
                _refresh_renumber_obidx = one_based_idx;
                _refresh_counter++;
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }

        /// <summary>
        /// Pending refresh requests; HandleIdleEvent only checks whether it is above zero and
        /// clears it after each pass.
        /// </summary>
        protected int _refresh_counter = 0;
        /// <summary>
        /// One-based entry index where renumbering starts; -1 means no start was given.
        /// </summary>
        protected int _refresh_renumber_obidx = -1;

        /// <summary>
        /// Refresh only records a request, and the work happens here on idle so that several
        /// Refresh calls in a row collapse into one renumber and redraw. A request made while refresh
        /// is disabled waits for a later idle turn. The finally block always resets the counter and
        /// start index, even when a step throws, so a failed pass is not retried on every idle tick.
        /// </summary>
        public override void HandleIdleEvent()
        {                      
            DateTime start_time = DateTime.Now;
            Cursor csr = Cursor.Current;

            if( DisableRefresh) 
                return;

            try
            {
                if ( _refresh_counter < 1)
                    return;

                if( _refresh_renumber_obidx < 1)
                    _refresh_renumber_obidx = 1;

                Cursor.Current = Cursors.WaitCursor;

                bool was_clean= false;
                // The clean flag is read before renumbering and set back afterwards, so a document
                // that was clean before this pass is still marked clean after it.
                if( Root.DocMgr != null && Root.DocMgr.HasUserDoc == true && Root.DocMgr.UserDoc.Clean)
                    was_clean = true;

                Root.Winapp.StatusMessage("fts_status_recalc_sked");
                // Days off are worked out first because RenumberEntries takes them as input.
                Galdero.Util.Conflicts.ConflictData days_off = SkedUtil.FigureDaysOff(Root,Schedule);
                SkedUtil.RenumberEntries(Root,Schedule,_refresh_renumber_obidx,days_off);

                // syncronize the grid with the backing data...
                if( MustRefresh())
                    base.Refresh(_refresh_sel_guids,_refresh_scroll_to_sel);
                else
                {
                    // The entry set is unchanged, so reapplying layout and reselecting is done
                    // instead of a full rebind.
                    DefaultLayout();
                    base.SelectAndScroll(_refresh_sel_guids,_refresh_scroll_to_sel);
                }

                if( was_clean)
                {
                    Root.DocMgr.UserDoc.Clean = true;
                }

                Diag.LogTimeElapsed(start_time,"Sched Entries Refresh");
            }
            catch (Exception ex) { Diag.LogException(ex); }
            finally 
            {                
                Cursor.Current = csr;
                _refresh_counter = 0;
                _refresh_renumber_obidx = -1;
            }
        }

        /// <summary>
        /// Created on first access so callers never see null.
        /// </summary>
        protected Galdero.Util.StringBag CachedEntries
        {
            get
            {
                if( _cached_entries == null)
                    _cached_entries = new StringBag();
                return _cached_entries; 
            }
        }

        /// <summary>
        /// A null item forgets the cached schedule and empties the cache; otherwise the cache is
        /// replaced by the given entry list.
        /// </summary>
        protected void CacheSchedData(Item item, ArrayList entries)
        {
            try
            {
                if( item == null)
                {
                    _cached_schedule_guid = null;
                    CachedEntries.Clear();
                    return;
                }
                _cached_schedule_guid = item.GUID;
                CachedEntries.Clear();
                CachedEntries.Put(entries);
            }
            catch (Exception ex) { Diag.LogException(ex); }
        }


        /// <summary>
        /// Returns false only when the schedule GUID matches the cached one, the entry list is
        /// non-empty, its count equals the cache count and each non-empty GUID in it is in the
        /// cache. Order is ignored: cached a,b,c against c,a,b gives false, against a,b,d gives
        /// true. Both outcomes re-cache the current list, and an exception answers true.
        /// </summary>
        protected bool MustRefresh()
        {
            try
            {
                Item sked = Schedule;
                ArrayList entries = null;
                // Before anything is cached the GUID is compared with null, which fails, so the
                // first check after start-up always asks for a rebind.
                if( sked != null && sked.GUID.Equals(_cached_schedule_guid))
                {
                    entries = SkedUtil.GetEntries(sked);
                    if( entries != null && entries.Count >= 1 && CachedEntries.Count == entries.Count)
                    {
                        bool changed = false;
                        for(int i=0; i<entries.Count; i++)
                        {
                            string guid = entries[i] as string;
                            if( guid != null && guid.Length >= 1)
                            {
                                if( !CachedEntries.Contains(guid))
                                {
                                    changed = true;
                                    break;
                                }
                            }
                        }
                        if( !changed)
                        {
                            CacheSchedData(sked,entries);
                            return false;
                        }
                    }
                }
                
                CacheSchedData(sked,entries);
                return true;

            } catch (Exception ex) { Diag.LogException(ex); return true; }
        }

        protected string _cached_schedule_guid=null;
        protected StringBag _cached_entries=null;

        /// <summary>
        /// A row's position is the entry's stored schedule index, found by GUID; an empty GUID, an
        /// unknown item or a failure gives -1.
        /// </summary>
        protected override int RowIdx(string guid, UltraGridRow row)
        {
            try
            {
                if (guid == null || guid.Length < 1) return -1;
                Item item = FindItem(guid);
                if (item == null) return -1;
                int ret = (int)item.GetAttr("ft_schedule_entry_10", "ft_schedule_entry_10_index");
                return ret;
            }
            catch (Exception ex) { Diag.LogException(ex); return -1; }
        }


    }
}
