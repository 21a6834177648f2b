// Component ".Util\Defines.cs"
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Galdero.Util
{
    #region interfaces

    /// <summary>
    /// An element that takes text, an image index, and enabled and visible state from outside.
    /// SetClick hooks up its click and RemoveClick removes it, and the settable Router routes it.
    /// AddSubItem takes another IRoutedUI, so elements nest inside each other. Tag is an untyped
    /// object, so readers must cast it back themselves.
    /// </summary>
    public interface IRoutedUI
    {
        // behavior
        void SetText(string text);
        void SetImageIdx(int idx);
        void SetClick();
        void RemoveClick();
        EventRouter Router
        {
            get;
            set;
        }
        void AddSubItem(IRoutedUI sub);
        void Enable(bool enable);
        bool Visible
        {
            get;
            set;
        }
        void MakeSpacer();
        object Tag
        {
            get;set;
        }
    }

    /// <summary>
    /// UpdateState takes no element while Test takes one, so a single UpdateState can serve a batch
    /// of Test calls. Run it first, since by its own comment the tests read the state it refreshes.
    /// </summary>
    public interface IRoutedUITests
    {
        void UpdateState();   // updates any state that tests depend on
        bool Test(IRoutedUI ui);
    }

    /// <summary>
    /// Tab and Grid are read-only, so Init, which takes the ITab and the UltraGridEx, is the only
    /// member through which a caller hands them over. DisableRefresh and FindFilter are the only
    /// settable properties in this interface.
    /// </summary>
    public interface IGridListBehavior
    {
        void Init(ITab tab, UltraGridEx grid);
        ITab Tab
        {
            get;
        }
        UltraGridEx Grid
        {
            get;
        }
        System.Data.DataTable BindingTable
        {
            get;
        }
        Item FindItem(string guid);
        IDataStore DataStore
        {
            get;
        }
        bool DisableRefresh
        {
            get;
            set;
        }

        /// <summary>
        /// The four Refresh overloads cover no arguments, a delay in milliseconds, a set of guids
        /// to select with a flag to scroll to them, and delay and selection together.
        /// </summary>
        void Refresh(int milliseconds);
        void Refresh();
        void Refresh(string[] sel_guids, bool scroll_to_sel);
        void Refresh(string[] sel_guids, int milliseconds, bool scroll_to_sel);

        void UpdateRowVisible(Infragistics.Win.UltraWinGrid.UltraGridRow row);
        void UpdateRowsVisible();
        void InitRow(Item item, Infragistics.Win.UltraWinGrid.UltraGridRow row);
        ItemBagCache ItemBagCache
        {
            get;
        }
        void DefaultLayout();
        bool CanSelectAll();
        void SelectAll();
        /// <summary>
        /// DoCreateNew and DoEdit share the Object-in, Object-out shape of IViewPane.AddNew and
        /// Modify. RemoveSelectedGuids returns the IDataObject type that IViewPane's Cut, Copy and
        /// Delete return, while DoPaste takes its guids as strings rather than as an IDataObject.
        /// </summary>
        Object DoCreateNew(Object hint);
        Object DoEdit(Object hint);
        bool HasModalEditor
        {
            get;
        }
        void DoPaste(string[] guids);
        DialogResult ThrowDeleteWarning();
        IDataObject RemoveSelectedGuids(bool deleting, bool select_next);
        string DragDropKey
        {
            get;
        }
        void HandleDroppedGuids(DragEventArgs dea, string list);
        bool ValidDea(DragEventArgs dea, out string val);
        Item ItemFromSelEvent(Item item);

        string Name
        {
            get;
        }
        string ImgKey
        {
            get;
        }
        /// <summary>
        /// Besides the binding table, the ResStr properties name the same seven actions as
        /// IViewPane's Can methods that have a menutext out parameter: AddNew, FindRef, Modify,
        /// Cut, Copy, Paste and Delete.
        /// </summary>
        string BindingTableResStr
        {
            get;
        }
        string CanAddNewResStr
        {
            get;
        }
        string CanFindRefResStr
        {
            get;
        }
        string CanModifyResStr
        {
            get;
        }
        string CanCutResStr
        {
            get;
        }
        string CanCopyResStr
        {
            get;
        }
        string CanPasteResStr
        {
            get;
        }
        string CanDeleteResStr
        {
            get;
        }

        void HandleIdleEvent();
        string FindFilter
        {
            get;set;
        }
        void FindFilterChanged();
        void MakeVisible(string[] guids);
        bool TargetPane
        {
            get;
        }
        bool ScrollBumping
        {
            get;
        }
    }

    /// <summary>
    /// A store of items addressed by guid strings and grouped under table names. Attributes are
    /// read and written by guid, table and key; child lists by parent guid, table and relation
    /// name; and meta entries by key and related table.
    /// </summary>
    public interface IDataStore
    {
        int Count
        {
            get;
        }
        ItemEvents Events
        {
            get;
        }
        ArrayList FindItems_ByTable(string strtable);
        int TableCount(string strtable);
        string TableNameFromKeyCol(string key);
        StringBag GetColsAsStringBag(string strtable);
        ArrayList FindItems_ByAttrKey(string strtable, string attrkey);
        ArrayList FindItems_ByAttrKeyVal(string strtable, string attrkey, object val);

        int AttrKeyValCount(string strtable, string attrkey, object val);

        Hash FindItems_ByAttrKeyVal_HashMarker(string strtable, string strcol,
                object attrval, object hash_default_value);

        Item NewItemFromDeepHash(DeepHash deep);
        bool HasMeta(string key, string related_table);
        void SetMeta(string key, object val, string related_table);
        string GetMetaString(string key, string related_table);
        Item GetMetaLink(string key, string related_table);
        Item GetMetaAsItem(string key, string related_table);
        string [] GetMetaKeys(string related_table);
        ArrayList GetMetasAsItems(string related_table);
        Type GetAttrType(string strtable, string attrkey);
        void ResetLang(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        /// <summary>
        /// XML goes both ways through Hash: ToXML returns the text and hands a status Hash back
        /// through an out parameter, and FromXML reads an XmlElement and returns a Hash.
        /// </summary>
        string ToXML(out Hash status);
        Hash FromXML(System.Xml.XmlElement node);
        void Prep(Doc.DocStoreEvents StoreEvents);
        void ClearDS();
        void CreateDS();
        bool Empty
        {
            get;
        }
        System.Data.DataSet RawDS
        {
            get;
        }
        void PurgeItem(string guid);
        void PurgeRemovedItems(string strtable);
        ArrayList GetMetasAsItemGuids(string related_table);
        bool Exists(string guid);
        string[] GimmeAllTheGuidsAsArr();
        Item GetItem(string guid);
        string FindItemGuid_ByUniqueAttrKeyVal(string strtable, string attrkey,
                                                          object val);
        bool HasTableEntry(string guid, string strtable);

        bool BlockItemEvents
        {
            get;
            set;
        }

        /// <summary>
        /// SetAttr and the plain Get...Attr readers take guid, table and key in that order, and the
        /// two date-string readers put AppRoot in front of them. GetDateTimeAttr returns a bool and
        /// delivers the date through dt.
        /// </summary>
        void SetAttr(string guid, string strtable,
                    string attrkey, object val);

        object GetAttr(string guid, string strtable,
                    string attrkey);

        string GetStringAttr(string guid, string strtable,
                                string subkey);
        bool GetBoolAttr(string guid, string strtable,
                                string subkey);
        bool GetDateTimeAttr(string guid, string strtable,
                                string attrkey, out DateTime dt);

        string GetDateTimeAttrAsShortDateString(AppRoot root, string guid, string strtable,
                                string subkey);

        string GetDateTimeAttrAsLongDateString(AppRoot root, string guid, string strtable,
                                string subkey);

        ArrayList GetList(string parentguid, string strtable, string strrel);
        /// <summary>
        /// Lists are addressed by parentguid, strtable and strrel. Duplicates are the caller's
        /// choice: the single-guid AddToList and RemoveFromList take checkdupes, the array
        /// AddToList takes no such flag, and ListCleanDupes works on a whole list. SetList also
        /// comes with an order_matters flag.
        /// </summary>
        void SetList(string parentguid, string strtable, string strrel,
                                            string [] childguids);
        void SetList(string parentguid, string strtable, string strrel,
                                            string [] childguids, bool order_matters);
        void ClearList(string parentguid, string strtable, string strrel);
        void AddToList(string parentguid, string strtable, string strrel,
                                                    string [] childguids);
        void AddToList(string parentguid, string strtable, string strrel, 
                                                string guid, bool checkdupes);
        void RemoveFromList(string parentguid, string strtable, string strrel,
                                                string guid, bool checkdupes);
        bool ListContains(string parentguid, string strtable, string strrel,
                                            string childguid);
        void ListCleanDupes(string parentguid, string strtable, string strrel);
        /// <summary>
        /// CalcBackLinks and CalcBackList each come with and without container_guids, and all four
        /// return a DeepHash. FindCachedBackMappings starts from an Item leaf and returns a string
        /// array.
        /// </summary>
        DeepHash CalcBackLinks(string str_table, string str_link);
        DeepHash CalcBackLinks(string str_table,
                       ArrayList container_guids, string str_link);
        DeepHash CalcBackList(string str_table, string list_rel);
        DeepHash CalcBackList(string str_table,
                ArrayList container_guids, string list_rel);
        string [] FindCachedBackMappings(Item leaf,
                                string str_table, string list_rel);
        string [] StringAttrValsFromGuids(string [] guids,
                        string str_table, string str_attrkey);
    }

    public interface IOwnerDrawItem
    {
        void DrawItem(DrawItemEventArgs dea);
    }

    /// <summary>
    /// An item's view of its store. The attribute and list members repeat IDataStore's with the
    /// leading guid argument dropped, and Container returns the IDataStore itself. ListCleanDupes
    /// has no counterpart here.
    /// </summary>
    public interface Item
    {
        string GUID
        {
            get;
        }
        IDataStore Container
        {
            get;
        }
        void SetAttr(string strtable, string subkey, object val);
        object GetAttr(string strtable, string subkey);
        string GetStringAttr(string strtable, string subkey);
        bool GetBoolAttr(string strtable, string subkey);
        bool GetDateTimeAttr(string strtable, string subkey, out DateTime dt);

        string GetDateTimeAttrAsShortDateString(AppRoot root, string strtable,
                                string subkey);

        string GetDateTimeAttrAsLongDateString(AppRoot root, string strtable,
                                string subkey);

        bool AttrEquals(string strtable, string subkey, object testval);
        bool HasTableEntry(string strtable);
        DeepHash CopyAttrs();
        void SetAttrs(DeepHash deep);
        bool DisplayableHint
        {
            get;
        }
        bool CanRemove
        {
            get;
        }
        bool CanPurge
        {
            get;
        }
        bool CanCut
        {
            get;
        }
        bool CanCopy
        {
            get;
        }
        bool CanPaste
        {
            get;
        }

        bool Hidden
        {
            get;
            set;
        }
        bool Readonly
        {
            get;
            set;
        }
        bool Removed
        {
            get;
            set;
        }
        bool Purged
        {
            get;
            set;
        }
        /// <summary>
        /// Display, AssureProps, ResetProps and ResetLang all take the AppRoot and SchemaDisp pair
        /// that IDataStore.ResetLang takes. The second Display overload adds a prop name in front
        /// of them.
        /// </summary>
        string Display(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        string Display(string prop, AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        string ItemType
        {
            get;
        }
        ItemProps Props
        {
            get;
        }
        void AssureProps(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        void ResetProps(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        void ResetLang(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo);
        Item GetLink(string strtable, string subkey);
        void Purge();
        ArrayList GetList(string strtable, string strrel);
        void SetList(string strtable, string strrel, string[] childguids);

        void SetList(string strtable, string strrel,
                            string[] childguids, bool order_matters);

        void AddToList(string strtable, string strrel, string[] childguids);
        void AddToList(string strtable, string strrel, string childguid, bool checkdupes);
        void RemoveFromList(string strtable, string strrel, string childguid, bool checkdupes);
        void ClearList(string strtable, string strrel);
        bool ListContains(string strtable, string strrel, string childguid);


        /*
         * These are for abstracted ui properties, which right
         * now is just the main manager content tree
         * ; the indirection is to make views & storage independent
         * from a single ui element definition.
         */
        Hash GetOpts();
        void SetOpts(Hash opts);
    }

    /// <summary>
    /// EditItemChanged uses the plain EventHandler delegate, whose EventArgs carry no item, so a
    /// subscriber reads CurEditItem to learn which item is now being edited.
    /// </summary>
    public interface IBackLinkHost
    {
        // This is to be used by editor windows to show correct information
        // when clicking on BackLink hostlinks

        Item CurEditItem
        {
            get;
        }
        string BackRefDisplaySep
        {
            get;
        }
        string BackRefPre
        {
            get;
        }
        string BackRefNoRefs
        {
            get;
        }
        string FigureBackRefDisplay(Item item);
        event EventHandler EditItemChanged;
    }

    /// <summary>
    /// Apart from Root, UpdateStyle and ResetLang, every member matches a public WinForms Control
    /// member by name and type. A Control subclass that declares this interface therefore already
    /// meets them through inheritance, and Control's get-set properties satisfy the get-only ones
    /// here.
    /// </summary>
    public interface IControl
    {
        AppRoot Root
        {
            get;
            set;
        }
        /// <summary>
        /// Takes the same ControlStyles and bool as Control.SetStyle, which is protected and so out
        /// of reach of callers outside the control.
        /// </summary>
        void UpdateStyle(System.Windows.Forms.ControlStyles styles,bool val);
        void ResetLang();
        Color ForeColor
        {
            get;
            set;
        }
        Color BackColor
        {
            get;
            set;
        }
        int Top
        {
            get;
        }
        int Left
        {
            get;
        }
        int Width
        {
            get;
        }
        int Height
        {
            get;
        }
        Point Location
        {
            get;
            set;
        }
        Rectangle Bounds
        {
            get;
        }
        void Invalidate();
        void Update();
        void SuspendLayout();
        void ResumeLayout();
    }

    /// <summary>
    /// Commands come in pairs by name: CanSelectAll, CanAddNew, CanFindRef, CanModify, CanCut,
    /// CanCopy, CanPaste, CanDelete and CanExportXls each match an action of the same name. All but
    /// CanSelectAll and CanExportXls also hand back menu text through menutext.
    /// </summary>
    public interface IViewPane
    {
        ViewMgrBase ViewMgr
        {
            get;
        }
        Control Ctrl
        {
            get;
            set;
        }
        void Attach(Control parent);
        ViewPaneInfo ViewPaneInfo
        {
            get;
            set;
        }
        AppRoot Root
        {
            get;
        }
        ItemSel CurSel
        {
            get;
        }
        bool CanSelectAll();
        bool CanAddNew(out string menutext);     // "New..."
        bool CanFindRef(out string menutext);     // "Find Reference..."
        bool CanModify(out string menutext);     // "Edit..."
        bool CanCut(out string menutext);
        bool CanCopy(out string menutext);
        bool CanPaste(out string menutext);
        bool CanDelete(out string menutext);
        void SelectAll();
        Object AddNew(Object hint);
        Object FindRef(Object hint);
        Object Modify(Object hint);
        /// <summary>
        /// Cut, Copy and Delete return IDataObject, the WinForms data-transfer type that Paste
        /// accepts.
        /// </summary>
        IDataObject Cut();
        IDataObject Copy();
        void Paste(IDataObject obj);
        IDataObject Delete();


        bool CanExportXls();
        void ExportXls();
    }

    public interface IViewPaneDispatch
    {
        IRoutedUITests UITests
        {
            get;
        }
        /// <summary>
        /// ActivePaneID is a long, the same type IDockArea.DockedIdx takes as viewpane_id.
        /// </summary>
        long ActivePaneID
        {
            get;
        }
        ViewPaneInfo ViewPaneInfo
        {
            get;
        }
        bool InBulkUpdate
        {
            get;
        }
    }

    /// <summary>
    /// Dockable is settable here, and IDockable.AddTab and RemoveTab take an ITab, so the two types
    /// refer to each other. Title, Focus, DefaultRect, Prep and DockMgr also appear on IDockable,
    /// where Title and DockMgr gain setters. A class implementing both interfaces gets one member
    /// per shared name unless it implements them explicitly.
    /// </summary>
    public interface ITab : IViewPane
    {
        IDockManager DockMgr
        {
            get;
        }
        IDockable Dockable
        {
            get;set;
        }
        UltraTabEx TabWrapper
        {
            get;
        }
        void Prep();
        void Init();
        void InitTabPage();
        string Title
        {
            get;
        }
        void Focus();
        void Enable();
        Rectangle DefaultRect
        {
            get;
        }
        /// <summary>
        /// BroadcastSel takes either a single Item or an ItemSel, the type that IViewPane.CurSel
        /// returns.
        /// </summary>
        void BroadcastSel(Item item);
        void BroadcastSel(ItemSel sel);
        NavStep GetNavStep();
    }

    public interface IRender
    {
        void Render(System.Drawing.Graphics g);
        void RenderBackground(System.Drawing.Graphics g);
    }

    #endregion

    #region OTHER !!

    #region misc enums

    /// <summary>
    /// The twelve names match, one for one, properties of the WinForms MenuItem class, from
    /// BarBreak to Visible. As a plain enum they are numbered 0 to 11 in this order.
    /// </summary>
    public enum MenuItemProps
    {
        BarBreak,
        Break,
        Checked,
        Enabled,
        DefaultItem,
        MergeOrder,
        MergeType,
        OwnerDraw,
        RadioCheck,
        Shortcut,
        ShowShortcut,
        Visible,
    };

    /// <summary>
    /// Values run 0 to 9 in declaration order, and reference is the only member without the ui_
    /// prefix. Inserting a member renumbers every member after it, which matters wherever these
    /// numbers are stored or compared.
    /// </summary>
    public enum PropTests
    {
        ui_requires_canselectall,
        ui_requires_doc,
        ui_requires_candock,
        ui_requires_canundock,
        ui_requires_canmoveup,
        ui_requires_canmovedown,
        ui_requires_satdll,
        ui_always_disabled,
        ui_requires_can_export_xls,
        reference,
    }

    /// <summary>
    /// All is 0, so an unset SelectionRange field or default(SelectionRange) reads as All, not
    /// None.
    /// </summary>
    public enum SelectionRange
    {
        All,
        Named,
        None,
    }

    #endregion

    #region dock & tab
    /// <summary>
    /// Left is 0 and therefore the default; NotFound is the last member, 4.
    /// </summary>
    public enum DockHint
    {
        Left,
        Right,
        Undocked,
        WhereEver,
        NotFound,
    };

    /// <summary>
    /// docked is 0, so a DockState that was never assigned reads as docked.
    /// </summary>
    public enum DockState
    {
        docked,
        undocked,
        off
    };

    /// <summary>
    /// These are positions 0 to 3, not flags. dock is index 2 here but bit 1 in
    /// DockableToolbarEnable, and close has no bit there, so neither enum converts to the other by
    /// value or by shifting.
    /// </summary>
    public enum DockableToolbarIndex
    {
        up,
        down,
        dock,
        close
    };

    /// <summary>
    /// The composites are built from dock 1, up 2 and down 4. all (7) is every button, top (5) is
    /// dock with down, bottom (3) is dock with up, and single and undocked equal dock alone.
    /// Because several names share the value 1, Enum.ToString on 1 may print any of them.
    /// </summary>
    [Flags]
    public enum DockableToolbarEnable
    {
        none     = 0,
        dock     = 1,
        up       = 2,
        down     = 4,
        all      = 7,
        top      = 5,
        bottom   = 3,
        single   = 1,
        undocked = 1
    };

    /// <summary>
    /// inside is outside minus one, 8 - 1 = 7, which is top | bottom | center. So (region &amp;
    /// DockRegion.inside) != 0 holds for any of the three in-area regions and fails for outside and
    /// none.
    /// </summary>
    [Flags]
    public enum DockRegion
    {
        none    = 0,
        top     = 1,
        bottom  = 2,
        center  = 4,
        outside = 8,  // outside of a dockarea
        inside  = outside - 1
    };

    public enum GridListMode
    {
        Normal,
        LinkedSelection,
    }

    /// <summary>
    /// FocusTab finds a tab by index or by tab-type string, each with or without doselect, and
    /// TabIdx maps a type string to an index. Enable takes a DockableToolbarEnable mask.
    /// </summary>
    public interface IDockable : IViewPane
    {
        IDockManager DockMgr
        {
            get;
            set;
        }
        void Init(NavPopupBase npb);
        void Prep();
        DockState State
        {
            get;
            set;
        }
        bool AllowStateChange
        {
            get;
            set;
        }
        void SetupDragDrop();
        string Title
        {
            get;
            set;
        }
        void HeaderVisible(bool visible);
        bool FindVisible
        {
            get;
            set;
        }
        TextBox FindTextBox
        {
            get;
        }
        void UpdateLabel();
        void Enable(DockableToolbarEnable enable);
        void Focus();
        Rectangle DefaultRect
        {
            get;
        }
        void UpdateDefaultRect();
        void MoveUp();
        void MoveDown();
        void CMEnable(ViewPaneInfo cmhost);
        void MakeActive(ViewPaneInfo vpinfo);
        void MakeInactive(ViewPaneInfo vpinfo);
        void AddTab(ITab tab);
        void RemoveTab(ITab tab);
        void FocusTab(int tabidx);
        void FocusTab(int tabidx, bool doselect);
        void FocusTab(string str_tab_type);
        void FocusTab(string str_tab_type, bool doselect);
        int TabIdx(string str_tab_type);
        int TabCount
        {
            get;
        }
        void PushTabToHistory(ITab tab);
    }

    /// <summary>
    /// Dockables in an area are addressed by position: FocusDockable, HideDockable and the Move
    /// methods take idx_in_dockarea, and DockedIdx turns a pane id into that position. DockedTabIdx
    /// returns a position and hands back a tab index through tabidx, the pair that
    /// FocusDockable(int, int) takes. GetDockingRegion maps a screen point to DockRegion flags.
    /// </summary>
    public interface IDockArea : IViewPane
    {
        void HammerLayout();
        void Dock(IDockable dockable);
        void FocusDockable(int idx_in_dockarea);
        void FocusDockable(int idx_in_dockarea, int tabidx);
        void FocusDockable(int idx_in_dockarea, int tabidx, bool doselect);
        void HideDockable(IDockable dockable);
        void HideDockable(int idx_in_dockarea);
        int MoveDownByDockedIdx(int idx_in_dockarea);
        int MoveUpByDockedIdx(int idx_in_dockarea);
        int DockedTabIdx(string str_tab_type, out int tabidx);
        int DockedIdx(long viewpane_id);
        int DockedCount {
            get;
        }
        IDockable GetDockableByIdx(int idx);
        DockRegion GetDockingRegion(Point screen_point);
    }

    /// <summary>
    /// HideUndocked accepts either a DockEntry or an IDockable, each with a nukeform flag. Dock
    /// comes with and without a position idx, and DockableAreaIdx maps a screen point to an area
    /// index.
    /// </summary>
    public interface IDockManager : IViewPane
    {
        Hash Undocked
        {
            get;
        }
        int DockableAreaIdx(Point screen_source);
        void ActivateDockable(IDockable dockable);
        void FocusDockable(IDockable dockable);
        void FocusDockable(IDockable dockable, int tabidx);
        void FocusDockable(IDockable dockable, int tabidx, bool doselect);
        void HideUndocked(DockEntry entry, bool nukeform);
        void HideUndocked(IDockable sec, bool nukeform);
        void Dock(IDockable dockable);
        void Dock(int idx, IDockable dockable);
        void Undock(IDockable dockable);
        void Hide(IDockable dockable);
        void MoveUp(IDockable dockable);
        void MoveDown(IDockable dockable);
        void Nuke(IDockable dockable);
        void Untab(ITab tab);
        void HandleFreshTab(string str_tab_type, IDockable dockme);
    }
    #endregion

    #region snarf

    /// <summary>
    /// Backed by long. Each base member is one bit, made by shifting the member before it left by
    /// one, so inserting or moving a member shifts every later bit and every composite built from
    /// them.
    /// </summary>
    [Flags]
    public enum SnarfOpts : long
    {
        /// <summary>
        /// none is 1, bit 0, not 0. A zero SnarfOpts therefore matches no member, and HasFlag(none)
        /// is true only when bit 0 is set.
        /// </summary>
        none                      = 1,
        cleardata                 = none                      << 1,
        /// <summary>
        /// Worked through: cleardata 2, attrchange 4, textbox_binding 8, textbox_touchy 64,
        /// label_text 256, combo_binding 1024, checkbox_binding 16384, radio_text 65536, form_text
        /// 524288, link_text 2097152.
        /// </summary>
        attrchange                = cleardata                 << 1,

        textbox_binding           = attrchange                << 1,
        textbox_validation        = textbox_binding           << 1,
        textbox_fixedlabel        = textbox_validation        << 1,
        textbox_touchy            = textbox_fixedlabel        << 1,

        textbox_dlg_init          = textbox_touchy            << 1,
        
        label_text                = textbox_dlg_init          << 1,
        label_autosize            = label_text                << 1,
        
        combo_binding             = label_autosize            << 1,
        combo_validation          = combo_binding             << 1,
        combo_touchy              = combo_validation          << 1,

        checkbox_text             = combo_touchy              << 1,
        checkbox_binding          = checkbox_text             << 1,
        checkbox_dlg_init         = checkbox_binding          << 1,

        radio_text                = checkbox_dlg_init         << 1,
        radio_binding             = radio_text                << 1,
        radio_dlg_init            = radio_binding             << 1,

        form_text                 = radio_dlg_init            << 1,

        button_text               = form_text                 << 1,

        link_text                 = button_text               << 1,

        ultra_cal_combo_binding    = link_text                  << 1,
        ultra_cal_combo_validation = ultra_cal_combo_binding    << 1,
        ultra_cal_combo_touchy     = ultra_cal_combo_validation << 1,

        /// <summary>
        /// auto_tab_order is 1 &lt;&lt; 25 = 33554432, the last bit of the base chain.
        /// </summary>
        auto_tab_order            = ultra_cal_combo_touchy << 1,

        /// <summary>
        /// binding = 8 | 1024 | 16384 | 4194304 = 4211720. radio_binding (131072) is not part of
        /// it, nor of any composite or alias below.
        /// </summary>
        binding                 = textbox_binding    |
                                      combo_binding  |
                                      checkbox_binding |
                                      ultra_cal_combo_binding,
        /// <summary>
        /// touchy = 64 | 4096 | 16777216 = 16781376 and validation = 16 | 2048 | 8388608 = 8390672.
        /// setup_events joins the two into 25172048.
        /// </summary>
        touchy                  = textbox_touchy |
                                      combo_touchy |
                                      ultra_cal_combo_touchy,

        validation              = textbox_validation |
                                      combo_validation |
                                      ultra_cal_combo_validation,

        /// <summary>
        /// The single-widget names keep only their binding bit, so textbox, combo and
        /// ultra_cal_combo carry no validation or touchy bit. checkbox also adds checkbox_text, for
        /// 8192 | 16384 = 24576.
        /// </summary>
        textbox                   = textbox_binding,

        combo                     = combo_binding,

        ultra_cal_combo           = ultra_cal_combo_binding,

        label                     = label_text  | label_autosize,

        checkbox                  = checkbox_text | checkbox_binding,

        form                      = form_text,

        button                    = button_text,

        link                      = link_text,

        /// <summary>
        /// init = 41445128. It holds the textbox, combo, ultra_cal_combo and checkbox bindings,
        /// label text and autosize, checkbox, form, button and link text, and auto_tab_order. It
        /// has no cleardata, attrchange, validation, touchy, dlg_init or radio bit.
        /// </summary>
        init                      = textbox | combo | ultra_cal_combo | label |
                                    checkbox | form | button | link |
                                    auto_tab_order,
        /// <summary>
        /// dialog_init and dialog_init_no_binding differ only in textbox_dlg_init,
        /// checkbox_dlg_init and radio_dlg_init, 128 | 32768 | 262144 = 294912. Neither holds a
        /// *_binding bit.
        /// </summary>
        dialog_init               = label_text | checkbox_text | radio_text |
                                    form_text | button_text | link_text |
                                    textbox_dlg_init | checkbox_dlg_init |
                                    radio_dlg_init | auto_tab_order,
        dialog_init_no_binding    = label_text | checkbox_text | radio_text |
                                    form_text | button_text | link_text |
                                    auto_tab_order,

        /// <summary>
        /// dialog_result = 8 | 16384 | 33554432 = 33570824: the textbox and checkbox bindings plus
        /// tab order.
        /// </summary>
        dialog_result             = textbox_binding | checkbox_binding |
                                    auto_tab_order,

        setup_events              = validation | touchy,

        // The Snarfer's own names for the members above.
        nuke                      = cleardata,
        /// <summary>
        /// An alias has the same value as its member, so combining the two adds nothing (bind |
        /// textbox_binding is still 8). Enum.ToString or GetName on such a value may return either
        /// name.
        /// </summary>
        snarf                     = attrchange,
        bind                      = textbox_binding,
        validate                  = textbox_validation,
        text                      = textbox_fixedlabel,
        single                    = textbox_dlg_init,
        pic                       = label_autosize,
        combobind                 = combo_binding,
        combovalidate             = combo_validation,
        combotouchy               = combo_touchy,
        checktext                 = checkbox_text,
        checkbind                 = checkbox_binding,
        bool1                     = checkbox_dlg_init,
        radiotext                 = radio_text,
        radiobool                 = radio_dlg_init,
        windowtext                = form_text,
        buttontext                = button_text,
        linktext                  = link_text,
        calbind                   = ultra_cal_combo_binding,
        calvalidate               = ultra_cal_combo_validation,
        caltouchy                 = ultra_cal_combo_touchy,
        tableaddress              = auto_tab_order,

        // Requests the Snarfer has no branch for: it walks no grids or search widgets, and
        // combos without a binding get no list anyway.
        SetGridColLabels          = auto_tab_order            << 1,
        /// <summary>
        /// These extend the chain past auto_tab_order. SetGridColLabels is 1 &lt;&lt; 26, and
        /// DELAY_LIST_STUFF_FOR_UNBOUND_CONTROLS is 1 &lt;&lt; 30 = 1073741824, the highest bit the
        /// enum uses.
        /// </summary>
        SetGridFieldNames         = SetGridColLabels          << 1,
        SetSearchClauseProps      = SetGridFieldNames         << 1,
        SetSearchTypeWidgets      = SetSearchClauseProps      << 1,
        DELAY_LIST_STUFF_FOR_UNBOUND_CONTROLS = SetSearchTypeWidgets << 1,

        // The editors' names for the steps of an edit tab: events once at Init, captions and
        // bindings on a language change, bindings for a new item, values for a changed item.
        SetButtonProps            = button,
        /// <summary>
        /// SetEditProps is textbox, which is textbox_binding alone (8). Among the editor names,
        /// validation and touchy bits come only from EVENTS and FOR_INIT, both of which equal
        /// setup_events.
        /// </summary>
        SetEditProps              = textbox,
        SetCheckBoxProps          = checkbox,
        SetComboProps             = combo,
        SetHighLevelLabels        = label,
        HighLevelControlDefaults  = binding,
        SetDataOnly               = attrchange,
        ClearData                 = cleardata,

        FOR_INIT                  = setup_events,
        EVENTS                    = setup_events,
        ALL_WIDGETS               = init,
        INITIALIZE                = init,
        /// <summary>
        /// RESOURCES = 256 | 8192 | 65536 | 524288 | 1048576 | 2097152 = 3744000, the six *_text
        /// bits; textbox_fixedlabel is not among them.
        /// </summary>
        RESOURCES                 = label_text | checkbox_text | radio_text | form_text |
                                    button_text | link_text,
        CONSTS                    = RESOURCES,
        /// <summary>
        /// CONTROLS = 512 | 33554432 = 33554944.
        /// </summary>
        CONTROLS                  = label_autosize | auto_tab_order,
        /// <summary>
        /// OVERWRITE, FOR_DISPLAY and RESET_BINDINGS_FORCED all equal binding, so code that
        /// receives one of them cannot tell which name the caller used.
        /// </summary>
        OVERWRITE                 = binding,
        FOR_DISPLAY               = binding,
        RESET_BINDINGS_FORCED     = binding,
        DATA                      = attrchange,
        REFRESH_VALUES            = attrchange,
        CLEAR_VALUES              = cleardata,
        /// <summary>
        /// ALL_SNARF is dialog_init, so despite its name it holds no binding, validation, touchy,
        /// cleardata or attrchange bit.
        /// </summary>
        ALL_SNARF                 = dialog_init
    }
    #endregion

    #region DiagMode
    /// <summary>
    /// NoDebugOrTrace is 0, so an unset DiagMode means neither kind of output.
    /// </summary>
    public enum DiagMode
    {
        NoDebugOrTrace,
        DebugOutput,
        TraceOutput
    }

    #endregion

    #endregion
}
