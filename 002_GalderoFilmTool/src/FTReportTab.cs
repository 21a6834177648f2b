/*
 * Shows a generated report for the selected item of type "t_report_10" and lets the user rebuild
 * it, export it, print it and set its day range. Selections from a GridListTab reach SingleSel,
 * which stores the item and calls UpdateReport. UpdateReport fills the designer control from the
 * item's props, links a default schedule if none is linked, syncs the category combo and rebuilds
 * the report. RefreshReport puts the new report in _cached_report and RunReport shows it in the
 * viewer; the export and print handlers all read that cached report. Init must run before anything
 * else, because DesCtrl, _bdcatcombo and the toolbar buttons are created there and most members
 * use them without a null check.
 */
#region

using System;
using System.Windows.Forms;
using Galdero.Util;
using static Galdero.Util.CmdEvents;
using Galdero.Util.Conflicts;
using Galdero.Util.Designer;
using Galdero.Util.Report;
using Galdero.FilmTool.Designer;

#endregion

namespace Galdero.FilmTool
{
    public class FTReportTab : EditTab
    {
        /// <summary>
        /// Zoom values for the viewer; RunReport applies _zoom_hundredpct once, to the first report
        /// it shows.
        /// </summary>
        public const int _zoom_pagewidth = -1;
        public const int _zoom_wholepage = -2;
        public const int _zoom_hundredpct = 1;

        /// <summary>
        /// Created in Init and null before it; AuxToolBar and the Range* properties dereference it
        /// directly.
        /// </summary>
        protected designer_report_tab DesCtrl;
        /// <summary>
        /// Wraps the category combo box on the options panel; built and prepared in Init, and used
        /// by ResetLang, Enable and UpdateReport.
        /// </summary>
        protected BDCatCombo_ForReports _bdcatcombo = null;
        /// <summary>
        /// The report last built by RefreshReport, or null when none was built or the data was
        /// cleared; export and print use this object and do not rebuild it.
        /// </summary>
        protected ReportBase _cached_report = null;
        /// <summary>
        /// Stays true until RunReport has shown one report, so the zoom is forced to 100% only once
        /// and later runs leave it as it is.
        /// </summary>
        protected bool _firstreport = true;

        public FTReportTab(IDockManager dockmgr, ViewMgrBase mgr) :
            base(dockmgr, mgr) { }

        /// <summary>
        /// The setter calls AssureProps on the new value, so it must not be given null; ClearData
        /// clears the backing field _curedititem directly for that reason.
        /// </summary>
        public override Item CurEditItem
        {
            get { return _curedititem; }
            set
            {
                _curedititem = value;
                _curedititem.AssureProps(Root, ViewMgr.SchemaDisp);
            }
        }

        #region tabbed ctrl
        /// <summary>
        /// Reapplies the tab label, image and all widget texts, then the combo's texts; it uses
        /// _bdcatcombo, so it only works after Init.
        /// </summary>
        public void ResetLang()
        {
            try
            {
                SetLabelKey("ts_report_label");
                SetImg("report.bmp");
                Snarf(SnarfOpts.ALL_WIDGETS);
                _bdcatcombo.ResetCatCombo();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Calls Enable first, then copies the current item's props into the designer control under
        /// the given options; with no item, null props are passed. The range text box is refreshed
        /// afterwards, because it shows range data in its own form rather than through the binding.
        /// </summary>
        public void Snarf(SnarfOpts opts)
        {
            try
            {
                Enable();

                ItemProps p = null;
                if (CurEditItem != null)
                {
                    // Props are assured before they are read, so p holds the item's full set
                    // rather than a partial one.
                    CurEditItem.AssureProps(Root, ViewMgr.SchemaDisp);
                    p = CurEditItem.Props;
                }

                Snarfer.SnarfControl(Root, p, DesCtrl, opts);
                UpdateRange();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        public override void Focus()
        {
            try
            {
                if (DesCtrl == null)
                    return;
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion tabbed ctrl

        #region toolbar
        /// <summary>
        /// The export and refresh buttons sit on a toolbar inside the report viewer, so this path
        /// is valid only once DesCtrl exists.
        /// </summary>
        protected designer_report_auxtoolbar AuxToolBar
        {
            get { return DesCtrl._REPORT_VIEWER._AUXTOOLBAR; }
        }

        protected virtual void InitAuxToolBarImages()
        {
            try
            {
                FigureImg(AuxToolBar._BTN_MAKE_REPORT, "report_refresh.bmp");
                FigureImg(AuxToolBar._BTN_PDF_EXPORT, "report_pdf_export.bmp");
                FigureImg(AuxToolBar._BTN_HTML_EXPORT, "report_html_export.bmp");
                FigureImg(AuxToolBar._BTN_XLS_EXPORT, "report_xls_export.bmp");
                FigureImg(AuxToolBar._BTN_RTF_EXPORT, "report_rtf_export.bmp");
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Points the button at the shared 32x32 image list and picks the index that matches the
        /// key; a null button or an empty key leaves the button unchanged.
        /// </summary>
        protected void FigureImg(Button b, string key)
        {
            try
            {
                if (b == null)
                    return;
                if (key == null || key.Length < 1)
                    return;

                b.ImageList = Root.ArtFactory.KeyedImages32x32.ImgList;
                b.ImageIndex = Root.ArtFactory.KeyedImages32x32.FigureImageIdxByKey(key);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected Button RangeAllBtn
        {
            get { return DesCtrl._OPTIONS._BTN_ALL_DAYS; }
        }

        protected Button RangeSelBtn
        {
            get { return DesCtrl._OPTIONS._BTN_SEL_DAYS; }
        }

        protected TextBox RangeTextBox
        {
            get { return DesCtrl._OPTIONS._TB_RANGE; }
        }
        #endregion toolbar

        #region editui
        /// <summary>
        /// Order matters: the designer control is created and set before anything reads DesCtrl;
        /// the combo is built before ResetLang calls ResetCatCombo; and the first FOR_INIT pass,
        /// with no item, runs before ResetLang refills the widget texts. The tab then listens for
        /// GridListTab selections and subscribes to print requests.
        /// </summary>
        public override void Init()
        {
            try
            {
                designer_report_tab desctrl = new designer_report_tab();
                DesCtrl = desctrl;
                SetControl(desctrl);

                _bdcatcombo = new BDCatCombo_ForReports(this, DesCtrl._OPTIONS._COMBO_CATEGORY);
                _bdcatcombo.Prep();

                // The XLS button is hidden, but its click handler is still attached below, so
                // making the button visible again is enough to enable that export.
                AuxToolBar._BTN_XLS_EXPORT.Visible = false;
                InitAuxToolBarImages();
                AuxToolBar._BTN_MAKE_REPORT.Click += new EventHandler(BtnRefreshClick);
                AuxToolBar._BTN_PDF_EXPORT.Click += new EventHandler(BtnPdfExportClick);
                AuxToolBar._BTN_HTML_EXPORT.Click += new EventHandler(BtnHtmlExportClick);
                AuxToolBar._BTN_XLS_EXPORT.Click += new EventHandler(BtnXlsExportClick);
                AuxToolBar._BTN_RTF_EXPORT.Click += new EventHandler(BtnRtfExportClick);
                RangeAllBtn.Click += new EventHandler(RangeAllClick);
                RangeSelBtn.Click += new EventHandler(RangeSelClick);

                Snarfer.SnarfControl(Root, null, desctrl, SnarfOpts.FOR_INIT);
                ResetLang();
                ListenForSelByType(typeof(GridListTab));
                PrepLinkedTextBox(DesCtrl._OPTIONS._TB_SCHED, "ft_schedule_10",
                    "fts_schedule_link_tooltip", DesCtrl._OPTIONS._LABEL_SELECT_SCHED,
                    "fts_gridlist_schedules", "ft_activate_schedule", "schedule.bmp");
                // Print requests raised through ViewEvents under "ft_print_request" reach
                // PrintRequest.
                ViewEvents.Subscribe("ft_print_request", new UI_handler(PrintRequest));
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion editui

        #region item sel/enable
        protected override void ChangeSel(ItemSel sel)
        {
            try
            {
                FilterSingleSel(sel);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Null items and items of any type other than "t_report_10" are ignored, so selecting
        /// another kind of row leaves the current report on screen.
        /// </summary>
        protected override void SingleSel(Item item)
        {
            try
            {
                if (item == null)
                    return;
                if (!item.ItemType.Equals("t_report_10"))
                    return;
                CurEditItem = item;
                UpdateReport();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// The whole control is disabled while no item is being edited; otherwise the category
        /// label follows the combo's enabled state.
        /// </summary>
        public override void Enable()
        {
            try
            {
                Ctrl.Enabled = true;
                if (CurEditItem == null)
                {
                    Ctrl.Enabled = false;
                    return;
                }
                _bdcatcombo.EnableCatCombo();
                DesCtrl._OPTIONS._LABEL_BDCAT.Enabled = _bdcatcombo.CatCombo.Enabled;
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion item sel/enable

        /// <summary>
        /// If the report item has no linked schedule, the default schedule found in UserItems is
        /// linked by writing its GUID. An existing link is never replaced, and nothing is written
        /// when there is no default schedule.
        /// </summary>
        protected void DefaultAssocSched()
        {
            try
            {
                if (CurEditItem == null)
                    return;
                Item sked = CurEditItem.GetLink("t_report_10", "guid_report_10_linked_one");
                if (sked != null)
                    return;
                sked = SkedUtil.FindDefaultSked(UserItems);
                if (sked == null)
                    return;
                CurEditItem.SetAttr("t_report_10", "guid_report_10_linked_one", sked.GUID);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// The schedule link and category are set before RefreshReport, because ReportFactory reads
        /// the edit item, and a report built earlier would miss a newly defaulted schedule.
        /// </summary>
        public void UpdateReport()
        {
            try
            {
                Snarf(SnarfOpts.FOR_DISPLAY);
                DefaultAssocSched();
                _bdcatcombo.EditItemToCatCombo();
                RefreshReport();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected void HandleEditItemChange()
        {
            try
            {
                Snarf(SnarfOpts.REFRESH_VALUES);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Only changes to the item being edited, matched by GUID, refresh the widgets. The report
        /// itself is not rebuilt here; that happens on the refresh button or the next selection.
        /// </summary>
        protected override void HandleConfigAttrChange(Item item, string key, string val)
        {
            try
            {
                if (item == null)
                    return;
                if (CurEditItem == null)
                    return;
                bool selected = false;
                if (CurEditItem.GUID.Equals(item.GUID))
                    selected = true;
                if (!selected)
                    return;
                HandleEditItemChange();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected override void Defaults(object o, CmdEventArgs cmd)
        {
        }

        public override void ResetLang(object o, CmdEventArgs cmd)
        {
            try
            {
                ResetLang();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// The item is cleared through the field so the setter's AssureProps is not called on null.
        /// The viewer document is disposed and the cached report dropped, then the CLEAR_VALUES
        /// snarf runs; through Enable it disables the control, since no item remains.
        /// </summary>
        public override void ClearData(object o, CmdEventArgs cmd)
        {
            try
            {
                _curedititem = null;
                if (Viewer.Document != null)
                {
                    Viewer.Document.Dispose();
                    Viewer.Document = null;
                    _cached_report = null;
                }
                Viewer.Update();
                Snarf(SnarfOpts.CLEAR_VALUES);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// A refresh only clears the tab; nothing is shown again until a report item is selected.
        /// </summary>
        public override void Refresh(object o, CmdEventArgs cmd)
        {
            try
            {
                ClearData(o, cmd);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        #region Edit menu FTToolForm clipb stuff (most not implemented)
        /// <summary>
        /// The tab offers no edit menu actions: every Can method reports false with null menu text,
        /// and the action methods return null or do nothing.
        /// </summary>
        public override bool CanSelectAll()
        {
            return false;
        }

        public override bool CanAddNew(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanFindRef(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanModify(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanCut(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanCopy(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanPaste(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override bool CanDelete(out string menutext)
        {
            menutext = null;

            try
            {
                return false;
            }
            catch (Exception x) { Diag.LogException(x); return false; }
        }

        public override Object AddNew(Object hint)
        {
            return null;
        }

        public override Object FindRef(Object hint)
        {
            return null;
        }

        public override Object Modify(Object hint)
        {
            return null;
        }

        public override IDataObject Cut()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }

        public override IDataObject Copy()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }

        public override void Paste(IDataObject obj)
        {
        }

        public override IDataObject Delete()
        {
            try
            {
                return null;
            }
            catch (Exception x) { Diag.LogException(x); return null; }
        }
        #endregion

        /// <summary>
        /// Builds the command that reactivates the report section when navigating back to this tab;
        /// logs and returns null if creation fails.
        /// </summary>
        public override CmdEventArgs GetNavCmd()
        {
            try
            {
                CmdEventArgs e = CmdEventArgs.Create(ViewPaneInfo,
                    "ft_section_activate",
                    "ft_activate_report", true);

                return e;
            }
            catch (Exception x)
            {
                Diag.LogException(x);
                return null;
            }
        }

        #region report
        /// <summary>
        /// The report name comes from the item's "t_report_10_name" attribute and is passed to
        /// ReportFactory; it is null when no item is selected.
        /// </summary>
        protected string CurReportName
        {
            get
            {
                if (CurEditItem == null)
                    return null;
                string name = CurEditItem.GetStringAttr("t_report_10", "t_report_10_name");
                return name;
            }
        }

        public ReportBase CachedReport
        {
            get { return _cached_report; }
        }

        /// <summary>
        /// The cache is cleared first, so when there is no user document, no item, or the factory
        /// throws, export and print see null instead of a report for another item. The generate tab
        /// is brought to the front before the new report is created and run.
        /// </summary>
        protected virtual void RefreshReport()
        {
            try
            {
                _cached_report = null;
                if (!HaveUserDoc)
                    return;
                if (CurEditItem == null)
                    return;

                DesCtrl._TABCTRL.SelectedTab = DesCtrl._TAB_GENERATE.Tab;
                _cached_report = ReportFactory.Create(Root, CurEditItem, UserItems, CurReportName);
                RunReport();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Null until Init has built DesCtrl and its report viewer; RunReport and ClearData check
        /// or use this.
        /// </summary>
        protected DataDynamics.ActiveReports.Viewer.Viewer Viewer
        {
            get
            {
                if (DesCtrl == null)
                    return null;
                if (DesCtrl._REPORT_VIEWER == null)
                    return null;
                return DesCtrl._REPORT_VIEWER._VIEWER;
            }
        }

        /// <summary>
        /// The wait cursor is restored in finally, so it is reset on the early returns and on
        /// exceptions too. With no cached report the viewer is blanked. Otherwise the report's
        /// document is attached to the viewer before RebaseControls and Run are called on the
        /// report.
        /// </summary>
        protected void RunReport()
        {
            Cursor oldcursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (Viewer == null)
                    return;
                if (CachedReport == null)
                {
                    Viewer.Document = null;
                    return;
                }

                Viewer.Document = CachedReport.Document;
                CachedReport.RebaseControls();
                CachedReport.Run(false);
                if (_firstreport)
                {
                    Viewer.ReportViewer.Zoom = _zoom_hundredpct;
                    _firstreport = false;
                }
            }
            catch (Exception x) { Diag.LogException(x); }
            finally
            {
                Cursor.Current = oldcursor;
            }
        }

        protected void BtnRefreshClick(object sender, EventArgs ea)
        {
            try
            {
                RefreshReport();
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Each export handler passes the cached report, as last built, to the matching
        /// ReportExport dialog; none of them rebuilds it first.
        /// </summary>
        protected void BtnPdfExportClick(object sender, EventArgs ea)
        {
            try
            {
                ReportExport.PdfExportDlg(Root, CachedReport);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected void BtnHtmlExportClick(object sender, EventArgs ea)
        {
            try
            {
                ReportExport.HtmlExportDlg(Root, CachedReport);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected void BtnXlsExportClick(object sender, EventArgs ea)
        {
            try
            {
                ReportExport.XlsExportDlg(Root, CachedReport);
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        protected void BtnRtfExportClick(object sender, EventArgs ea)
        {
            try
            {
                ReportExport.RtfExportDlg(Root, CachedReport);
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion report

        #region range
        /// <summary>
        /// Three outcomes: with no range data the text box shows the resource text for all days;
        /// with range data whose Display text is non-empty, that text is shown; in every other
        /// case, including no item, the box is emptied.
        /// </summary>
        protected void UpdateRange()
        {
            try
            {
                if (CurEditItem != null)
                {
                    ConflictData range = ConflictData.FromItem(CurEditItem,
                        "t_report_10", "t_report_10_range_data");
                    if (range == null)
                    {
                        RangeTextBox.Text = Root.ResStr("fts_reports_ui_tb_alldays");
                        return;
                    }

                    string disp = range.Display(Root);
                    if (disp != null && disp.Length >= 1)
                    {
                        RangeTextBox.Text = disp;
                        return;
                    }
                }
                RangeTextBox.Text = "";
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Stores an empty range string in the item's range attribute instead of opening the
        /// dialog.
        /// </summary>
        protected void RangeAllClick(object sender, EventArgs ea)
        {
            try
            {
                if (CurEditItem == null)
                    return;
                CurEditItem.SetAttr("t_report_10", "t_report_10_range_data", "");
            }
            catch (Exception x) { Diag.LogException(x); }
        }

        /// <summary>
        /// Opens the range dialog on the item's "t_report_10_range_data" attribute; the trailing
        /// strings are resource keys for the dialog's title, labels and checkbox.
        /// </summary>
        protected void RangeSelClick(object sender, EventArgs ea)
        {
            try
            {
                if (CurEditItem == null)
                    return;
                ConflictDataDlg.EditConflict(Root, Root.Winapp, CurEditItem,
                    "t_report_10", "t_report_10_range_data", false,
                    "fts_reports_ui_range_dlg_title",
                    "fts_reports_ui_range_dlg_dow_label",
                    "fts_reports_ui_range_dlg_detail_label",
                    "fts_reports_ui_range_dlg_checkbox");
            }
            catch (Exception x) { Diag.LogException(x); }
        }
        #endregion range

        /// <summary>
        /// Ignored without a user document. With no item or no built report, the grid list is
        /// switched to its report list and a message asks the user to pick a report; otherwise the
        /// cached document is printed as it stands, without a rebuild.
        /// </summary>
        protected void PrintRequest(object o, CmdEventArgs cmd)
        {
            try
            {
                if (!HaveUserDoc)
                    return;
                if (CurEditItem == null || CachedReport == null)
                {
                    ViewEvents.FireEvent(ViewPaneInfo, "ft_gridlist_setbehavior", "ts_gridlist_reports");
                    MessageBoxEx.Show(Root, "fts_reports_ui_select_report_to_print");
                    return;
                }
                CachedReport.Document.Print();
            }
            catch (Exception x) { Diag.LogException(x); }
        }
    }
}
