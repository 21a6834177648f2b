/*
 * Runs a dockable tab that shows a grid list. The list's data and commands come from a swappable
 * behavior object, which is looked up by resource key and cached per key. Init builds the designer
 * control and wires the buttons, grid, tab-leave and view-event handlers. SetBehavior then loads a
 * behavior, refreshes the grid and copies that behavior's find filter into the dock's shared find
 * box. A linked-selection mode shows a bottom OK/Cancel bar: OK fires the chosen item guids as a
 * view event, and both buttons switch back to the behavior that was active before. Context-menu
 * checks and actions ask the current behavior for resource strings and the grid for its selection
 * state.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;


using Galdero.Util.Designer;
using Galdero.Util.Layout;

namespace Galdero.Util {
	#region GridListTab
	public class GridListTabBase : Tab {
		// ============================================================================
		public GridListTabBase(IDockManager dockmgr, ViewMgrBase mgr)
			: base(dockmgr, mgr) {

		}

		/// <summary>
		/// Designer control created in Init. Every control getter below reads through it and
		/// returns null until it exists.
		/// </summary>
		protected designer_gridlist_tab _desctrl=null;
		/// <summary>
		/// Current grid mode. It starts as Normal and changes to LinkedSelection only in
		/// SetLinkedSelMode.
		/// </summary>
		protected GridListMode _mode=GridListMode.Normal;

		/// <summary>
		/// Reads the behavior from the grid. Setting null clears both the grid's behavior and its
		/// draw filter. A non-null value is handed this tab and the grid through its Init call.
		/// </summary>
		protected virtual IGridListBehavior Behavior {
			get {
				if( Grid==null ) return null;
				return Grid.Behavior;
			}
			set {
				if( Grid==null ) return;
				if( value==null ) {
					Grid.Behavior=null;
					Grid.DrawFilter=null;
				}
				else {
					value.Init(this, Grid);
				}
			}
		}
		/// <summary>
		/// Hook for subclasses to fill a behavior selector with the given key preselected. It does
		/// nothing here.
		/// </summary>
		protected virtual void ResetCombo(string reskey_init) {

		}
		/// <summary>
		/// Cache of behavior objects keyed by behavior key. It is created lazily by KeyToBehavior,
		/// so each behavior object is built at most once per tab.
		/// </summary>
		protected Hash _key2behavior=null;
		/// <summary>
		/// Name of the behavior that was active before the last SetBehavior call. ResetPrevBehavior
		/// switches back to it and then empties it.
		/// </summary>
		protected string _str_prev_behavior=null;
		/// <summary>
		/// While true, FindTextBox_TextChanged ignores edits to the find box and leaves the
		/// behavior's filter unchanged.
		/// </summary>
		protected bool _block_find_update=false;

		/// <summary>
		/// Behavior key that ResetLang uses when no behavior has been set yet.
		/// </summary>
		protected virtual string _default_behavior_reskey {
			get {
				return "ts_gridlist_metakeys";
			}
		}
		/// <summary>
		/// Reapplies localized texts. The select buttons and label keep their resource key in Tag.
		/// It then re-selects a behavior so the label and image follow the new language.
		/// </summary>
		public virtual void ResetLang() {
			try {
				SetLabelKey("ts_metakeys_label");
				SetImg("metakeys.bmp");
				SetContextMenu("ts_cm_gridlists");

				_BTN_SELECT_CANCEL.Text=Root.ResStr(_BTN_SELECT_CANCEL.Tag as string);
				_BTN_SELECT_OK.Text=Root.ResStr(_BTN_SELECT_OK.Tag as string);
				_GRID_SELECT._LABEL.Text=Root.ResStr(_GRID_SELECT._LABEL.Tag as string);
				Grid.Text="";

				string reskey_init=_default_behavior_reskey;
				// Keeps the current behavior across a language change instead of falling back to
				// the default key.
				if( Behavior!=null ) reskey_init=Behavior.Name;
				ResetCombo(reskey_init);
				SetBehavior(reskey_init);

			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}

		}
		// ============================================================================
		public virtual void ClearData() {
			try {
				Grid.DataSource=null;
				Grid.ClearUIMappings();
				Enable();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Asks the behavior to reload, recomputes enabled states and returns to normal mode, so a
		/// refresh also ends linked selection.
		/// </summary>
		public virtual void Refresh() {
			try {
				Behavior.Refresh();
				Enable();
				SetNormalMode();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		// ============================================================================
		public override void Focus() {
			try {
				if( Grid==null ) return;
				Grid.Focus();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		#region Init and tie functions

		/// <summary>
		/// Order matters here. The designer control must exist before ResetLang and the handler
		/// wiring, because every control getter reads through DesCtrl. The find box on the dock and
		/// the grid's find filter are switched on together.
		/// </summary>
		public override void Init() {
			try {

				_desctrl=new designer_gridlist_tab();
				SetControl(DesCtrl);
				ResetLang();

				_BTN_SELECT_OK.Click+=new EventHandler(BtnSelectOkClick);
				_BTN_SELECT_CANCEL.Click+=new EventHandler(BtnSelectCancelClick);
				Grid.AfterRowActivate+=new EventHandler(GridAfterRowActivate);

				// Leaving the tab page drops linked-selection mode.
				TabWrapper.TabPage.Leave+=new EventHandler(TabPage_Leave);
				ViewEvents.Subscribe("ft_edit_addnew", new CmdEvents.UI_handler(EditAddNew));

				ViewEvents.Subscribe("ft_gridlist_mode_linkedsel", new CmdEvents.UI_handler(SetLinkedSelMode));
				ViewEvents.Subscribe("ft_gridlist_mode_normal", new CmdEvents.UI_handler(SetNormalMode));
				ViewEvents.Subscribe("ft_gridlist_setbehavior", new CmdEvents.UI_handler(SetBehavior));

				ViewEvents.Subscribe("ft_edit_quickfind", new CmdEvents.UI_handler(QuickFind));
				Dockable.FindVisible=true;
				Dockable.FindTextBox.TextChanged+=new EventHandler(FindTextBox_TextChanged);
				Grid.EnableFindFilter=true;

				Enable();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		#endregion
		// ============================================================================
		protected virtual int DisplayedRowCount {
			// Count of the grid's rows collection. It is 0 when reading it throws, for example
			// before the grid exists.
			get {
				try {
					return Grid.Rows.Count;
				}
				catch(Exception ex) {
					Diag.LogException(ex);
					return 0;
				}
			}
		}
		#region CallBacks
		/// <summary>
		/// These callbacks adapt view command events to the parameterless methods above.
		/// </summary>
		public override void ResetLang(Object o, CmdEventArgs cmd) {
			try {
				ResetLang();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		public override void ClearData(Object o, CmdEventArgs cmd) {
			try {
				ClearData();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		public override void Refresh(Object o, CmdEventArgs cmd) {
			try {
				Refresh();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// When an item's attribute changes, the behavior re-evaluates whether that item's row is
		/// visible. The row's concatenated search text is refreshed only while find filtering is
		/// on. Items without a row in this grid are ignored.
		/// </summary>
		protected override void HandleAttrChange(Item item, string param1, string param2) {
			try {
				if( Grid==null ) return;
				UltraGridRow row=Grid.RowFromItem(item);
				if( row==null ) return;
				Behavior.UpdateRowVisible(row);
				if( Grid.EnableFindFilter==false ) return;
				Grid.UpdateConcatRow(row);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}

		}

		protected override void ChangeSel(ItemSel sel) {
			try {
				FilterSingleSel(sel);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// The behavior maps the selected item to the item this list actually shows, which may be a
		/// different one. That row becomes the active, selected row. The previous active row is
		/// deselected first so it is not left highlighted.
		/// </summary>
		protected override void SingleSel(Item item) {
			try {
				if( Grid==null ) return;
				if( item==null ) return;
				Item behavior_item=Behavior.ItemFromSelEvent(item);
				if( behavior_item==null ) return;

				UltraGridRow row=Grid.RowFromItem(behavior_item);
				if( row==null ) return;
				if( Grid.ActiveRow!=null ) Grid.ActiveRow.Selected=false;
				Grid.ActiveRow=row;
				Grid.ActiveRow.Selected=true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		#endregion


		#region Control safe getters

		public virtual designer_gridlist_tab DesCtrl {
			get{
				return _desctrl;
			}
		}
		/// <summary>
		/// OK starts disabled and is enabled when the grid has an editable or a deletable item.
		/// </summary>
		public override void Enable() {
			try {

				_BTN_SELECT_OK.Enabled=false;

				if( !HaveUserDoc || Grid.DataSource==null ) {
					if( this.Dockable.FindVisible ) {
						Dockable.FindTextBox.Enabled=false;
					}
				}
				if( this.Dockable.FindVisible ) {
					Dockable.FindTextBox.Enabled=true;
				}

				if( Grid.HaveEditableItem ) _BTN_SELECT_OK.Enabled=true;
				if( Grid.HaveDeleteableItem ) _BTN_SELECT_OK.Enabled=true;
				
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// The grid inside the designer control, or null before Init.
		/// </summary>
		protected UltraGridEx Grid {
			get{
				if( DesCtrl==null ) return null;
				return DesCtrl._GRID;
			}
		}

		protected designer_gridlist_select _GRID_SELECT {
			get {
				if( DesCtrl==null ) return null;
				return DesCtrl._GRID_SELECT;
			}
		}
		protected Panel _PANEL_BOTTOM {
			get {
				if( DesCtrl==null ) return null;
				return DesCtrl._PANEL_BOTTOM;
			}
		}
		protected Panel _PANEL_LEFT {
			get {
				if( DesCtrl==null ) return null;
				return DesCtrl._PANEL_LEFT;
			}
		}
		protected Panel _PANEL_TOP {
			get {
				if( DesCtrl==null ) return null;
				return DesCtrl._PANEL_TOP;
			}
		}
		/// <summary>
		/// The OK and Cancel buttons also need the select bar to exist; otherwise these getters
		/// return null.
		/// </summary>
		protected Button _BTN_SELECT_OK {
			get {
				if( DesCtrl==null ) return null;
				if( DesCtrl._GRID_SELECT==null ) return null;
				return DesCtrl._GRID_SELECT._BTN_OK;
			}
		}
		protected Button _BTN_SELECT_CANCEL {
			get {
				if( DesCtrl==null ) return null;
				if( DesCtrl._GRID_SELECT==null ) return null;
				return DesCtrl._GRID_SELECT._BTN_CANCEL;
			}
		}

		#endregion

		#region ContextMenu file fcns
		public override bool CanSelectAll() {
			try {
				if( Behavior==null ) return false;
				return Behavior.CanSelectAll();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Add-new is offered only when the behavior supplies an add-new resource string, a grid
		/// exists and a user document is open. A missing behavior throws inside the try and yields
		/// false.
		/// </summary>
		public override bool CanAddNew(out string menutext) {
			menutext=null;
			try {
				if( Behavior.CanAddNewResStr==null ) return false;
				if( Grid==null ) return false;
				if( !HaveUserDoc ) return false;
				menutext=Root.ResStr(Behavior.CanAddNewResStr);
				return true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Always false in this class. Subclasses can override it.
		/// </summary>
		public override bool CanFindRef(out string menutext) {
			menutext=null;
			try {
				return false;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Requires a modify resource string from the behavior and an editable item in the grid.
		/// </summary>
		public override bool CanModify(out string menutext) {
			menutext=null;
			try {

				if( Behavior.CanModifyResStr==null ) return false;
				if( Grid==null ) return false;

				if( Grid.HaveEditableItem ) {

					menutext=Root.ResStr(Behavior.CanModifyResStr);
					return true;
				}
				return false;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Only the can_remove flag from the grid's selection scan is used. The returned guids are
		/// not needed.
		/// </summary>
		public override bool CanCut(out string menutext) {
			menutext=null;
			try {
				if( Behavior.CanCutResStr==null ) return false;
				if( Grid==null ) return false;
				bool can_remove, can_copy;
				Grid.GetSelectedItemGuids(out can_remove, out can_copy);
				if( can_remove==false ) return false;
				menutext=Root.ResStr(Behavior.CanCutResStr);
				return true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Requires at least one selected guid and copy permission for the selection.
		/// </summary>
		public override bool CanCopy(out string menutext) {
			menutext=null;
			try {
				if( Behavior.CanCopyResStr==null ) return false;
				if( Grid==null ) return false;
				bool can_remove, can_copy;
				string[] sel_guids=Grid.GetSelectedItemGuids(out can_remove, out can_copy);
				if( sel_guids==null || sel_guids.Length<1 ) return false;
				if( can_copy==false ) return false;
				menutext=Root.ResStr(Behavior.CanCopyResStr);
				return true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Requires grid focus and a clipboard holding item guids. Every guid must resolve through
		/// the behavior to a pasteable item whose ItemType equals the behavior's binding table key.
		/// One failure rejects the whole set. Example: with two guids on the clipboard and the
		/// second unknown to the behavior, the result is false and menutext stays null.
		/// </summary>
		protected bool CanPaste(out string menutext, out string[] guids) {
			menutext=null;
			guids=null;
			try {

				if( Behavior.CanPasteResStr==null ) return false;
				if( !Grid.Focused ) return false;

				guids=ItemClip.ArrFromClipboard();
				if( guids==null || guids.Length<1 ) return false;
				Item item;
				foreach(string guid in guids) {
					item=Behavior.FindItem(guid);
					if( item==null ) return false;
					if( !item.CanPaste ) return false;

					if( !item.ItemType.Equals(Behavior.BindingTableResStr) ) return false;

				}
				menutext=Root.ResStr(Behavior.CanPasteResStr);
				return true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Public form that discards the guid list gathered by the protected overload.
		/// </summary>
		public override bool CanPaste(out string menutext) {
			menutext=null;
			try {
				string[] guids=null;
				bool result=CanPaste(out menutext, out guids);
				return result;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Uses the same remove check as CanCut, with the behavior's delete string.
		/// </summary>
		public override bool CanDelete(out string menutext) {
			menutext=null;
			try {

				if( Behavior.CanDeleteResStr==null ) return false;
				if( Grid==null ) return false;
				bool can_remove, can_copy;
				Grid.GetSelectedItemGuids(out can_remove, out can_copy);
				if( can_remove==false ) return false;
				menutext=Root.ResStr(Behavior.CanDeleteResStr);
				return true;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		#endregion
		#region ContextMenu Callbacks
		protected virtual void EditAddNew(Object o, CmdEventArgs cmd) {
			try {
				AddNew(cmd);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Takes the key from cmd.Param, else from the t_gridlist entry of a Hash in cmd.Obj, else
		/// keeps the current behavior name. SetBehavior runs only when the key differs, which
		/// avoids a reload. Example: with Param empty, Obj holding t_gridlist=X and current
		/// behavior Y, it switches to X.
		/// </summary>
		protected virtual void SetBehaviorFromCmd(CmdEventArgs cmd) {
			try {
				if( cmd==null ) return;
				string behaviorkey=cmd.Param;
				if( behaviorkey==null || behaviorkey.Length<1 ) {
					Hash h=cmd.Obj as Hash;
					if( h==null ) return;
					behaviorkey=h.SafeGetStr("t_gridlist");
				}
				if( behaviorkey==null || behaviorkey.Length<1 ) behaviorkey=Behavior.Name;
				if( Behavior.Name.Equals(behaviorkey)==false ) SetBehavior(behaviorkey);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		public override void SelectAll() {
			try {
				if( CanSelectAll()==false ) return;
				Behavior.SelectAll();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Without a command hint, one is built for the current behavior. Clearing the find box
		/// also empties the behavior's find filter through FindTextBox_TextChanged. An Item result
		/// is selected and, if the behavior has no modal editor, opened with DoEdit. Results that
		/// are not Items are returned unchanged.
		/// </summary>
		public override object AddNew(object hint) {
			try {
				if( Grid==null ) return null;

				CmdEventArgs cmd=hint as CmdEventArgs;
				if( cmd==null ) {
					cmd=CmdEventArgs.Create(this.ViewPaneInfo, Behavior.Name);
				}
				SetBehaviorFromCmd(cmd);
				Dockable.FindTextBox.Text="";

				object obj=Behavior.DoCreateNew(cmd);
				Item item=obj as Item;
				if( item==null ) return obj;

				Grid.SelectItem(item);
				if( Behavior.HasModalEditor==false ) Behavior.DoEdit(item);

				return obj;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		protected virtual void FindRef(Object o, CmdEventArgs cmd) {
			try {
				FindRef(cmd);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		public override object FindRef(object hint) {
			try {
				return null;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		protected virtual void Modify(Object o, CmdEventArgs cmd) {
			try {
				Modify(cmd);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Runs only with an editable item. The command's Param can switch behavior first, without
		/// the Hash fallback that AddNew uses. It edits the grid's active item and returns whatever
		/// DoEdit returns, or null.
		/// </summary>
		public override object Modify(object hint) {
			try {
				if( Grid==null ) return null;
				if( Grid.HaveEditableItem==false ) return null;

				CmdEventArgs cmd=hint as CmdEventArgs;
				if( cmd==null ) {
					cmd=CmdEventArgs.Create(this.ViewPaneInfo, Behavior.Name);
				}
				string behaviorkey=cmd.Param;
				if( behaviorkey==null || behaviorkey.Length<1 ) behaviorkey=Behavior.Name;
				if( behaviorkey.Equals(Behavior.Name)==false ) SetBehavior(behaviorkey);

				if( Grid.ActiveItem==null ) return null;

				object obj=Behavior.DoEdit(Grid.ActiveItem);
				return obj;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Cut and Delete differ only in the two flags passed to RemoveSelectedGuids: false,false
		/// here and true,true in Delete.
		/// </summary>
		public override IDataObject Cut() {
			try {
				IDataObject data=Behavior.RemoveSelectedGuids(false, false);
				return data;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Makes the same checks as CanCopy, then packs the selected guids into a clipboard data
		/// object through ItemClip. Nothing is removed.
		/// </summary>
		public override IDataObject Copy() {
			try {
				if( Grid==null ) return null;
				bool can_remove, can_copy;
				string[] sel_guids=Grid.GetSelectedItemGuids(out can_remove, out can_copy);
				if( sel_guids==null || sel_guids.Length<1 ) return null;
				if( can_copy==false ) return null;

				IDataObject data=ItemClip.Arr2DataObj(sel_guids);
				return data;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		public override IDataObject Delete() {
			try {
				IDataObject data=Behavior.RemoveSelectedGuids(true, true);
				return data;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		public override void Paste(IDataObject obj) {
		}

		#endregion

		/// <summary>
		/// Row activation recomputes the OK button state.
		/// </summary>
		protected virtual void GridAfterRowActivate(object sender, EventArgs ea) {
			try {
				Enable();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		#region LinkedSelMode
		public virtual GridListMode Mode {
			get {
				return _mode;
			}
			set {
				_mode=value;
			}
		}
		/// <summary>
		/// Needs a behavior key in Param; without one nothing changes. After the switch, an empty
		/// visible list triggers AddNew when CanAddNew allows it, before the select bar is shown.
		/// </summary>
		protected virtual void SetLinkedSelMode(Object o, CmdEventArgs cmd) {
			try {
				if(cmd==null) return;
				string behaviorkey=cmd.Param;

				if( behaviorkey==null || behaviorkey.Length<1 ) return;
				SetBehavior(behaviorkey);
				if( Grid.Rows.VisibleRowCount<1 ) {
					string _;
					if(CanAddNew(out _)) this.AddNew(null);
				}
				SetLinkedSelMode();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// The mode stays LinkedSelection until SetNormalMode runs. That happens on OK, Cancel,
		/// leaving the tab page, Refresh or a set-behavior command.
		/// </summary>
		public virtual void SetLinkedSelMode() {
			try {
				Mode=GridListMode.LinkedSelection;
				_PANEL_BOTTOM.Show();
				_GRID_SELECT.Show();

				TabWrapper.TabPage.Select();
				UtilUI.FlashControl(_GRID_SELECT._LABEL);
				UtilUI.MouseToCtrl(Grid);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// The key comes from Param, but when cmd.Obj is a Hash its t_subkey1 entry replaces it.
		/// Normal mode is restored before switching.
		/// </summary>
		protected virtual void SetBehavior(Object o, CmdEventArgs cmd) {
			try {
				AssureFocus();

				if( cmd==null ) return;
				SetNormalMode();

				string behaviorkey=cmd.Param;
				if( (cmd.Obj!=null) && (cmd.Obj is Hash) ) {
					Hash h=cmd.Obj as Hash;
					behaviorkey=h.SafeGetStr("t_subkey1");
				}
				SetBehavior(behaviorkey);
				
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		protected virtual void SetNormalMode(Object o, CmdEventArgs cmd) {
			try {
				SetNormalMode();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		public virtual void SetNormalMode() {
			try {
				Mode=GridListMode.Normal;
				_PANEL_BOTTOM.Hide();
				_GRID_SELECT.Hide();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// SetBehavior records the current name as the previous one again, so the field is emptied
		/// afterwards. This stops a later OK or Cancel from toggling back.
		/// </summary>
		protected virtual void ResetPrevBehavior() {
			try {
				if( _str_prev_behavior==null || _str_prev_behavior.Length<1 ) return;
				SetBehavior(_str_prev_behavior);
				_str_prev_behavior="";
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		protected virtual void BtnSelectOkClick(object sender, EventArgs ea) {
			BtnSelectOkClick();
		}
		/// <summary>
		/// Returns to normal mode first. With no selected rows it stops there and keeps the current
		/// behavior. Otherwise it fires ft_gridlist_linkedsel_chosen with the guids as payload,
		/// then restores the previous behavior.
		/// </summary>
		protected virtual void BtnSelectOkClick() {
			try {
				if( Grid==null ) return;

				SetNormalMode();

				string[] guids=Grid.GetSelectedItemGuids();
				if( guids==null || guids.Length<1 ) return;

				ViewEvents.FireEvent(this.ViewPaneInfo, "ft_gridlist_linkedsel_chosen", null, guids);

				ResetPrevBehavior();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		protected virtual void BtnSelectCancelClick(object sender, EventArgs ea) {
			try {
				SetNormalMode();
				ResetPrevBehavior();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		protected virtual void TabPage_Leave(Object sender, EventArgs ea) {
			try {
				SetNormalMode();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Lazily creates the key-to-behavior cache on first access.
		/// </summary>
		protected Hash KeyToBehavior {
			get {
				if(_key2behavior==null) {
					_key2behavior=new Hash();
				}
				return _key2behavior;
			}
		}
		/// <summary>
		/// Factory for subclasses. Returning null makes SetBehavior ignore the key.
		/// </summary>
		protected virtual IGridListBehavior NewBehaviorFromKey(string str_behavior) {
			return null;
		}
		/// <summary>
		/// Creates and caches a behavior on its first request; later requests return the cached
		/// instance. A null from the factory is not cached, so the factory is asked again next
		/// time.
		/// </summary>
		protected IGridListBehavior BehaviorFromKey(string str_behavior) {
			try {
				IGridListBehavior behavior=null;
				if(KeyToBehavior.Contains(str_behavior)==false) {
					behavior=NewBehaviorFromKey(str_behavior);
					if( behavior==null ) return null;
					KeyToBehavior.SafeSetObj(str_behavior, behavior);
					return behavior;
				}
				behavior=KeyToBehavior.SafeGetObj(str_behavior) as IGridListBehavior;
				return behavior;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Shows a wait cursor, and the finally block restores it even on early return. The
		/// previous name is recorded before lookup, so it changes even when the new key yields no
		/// behavior. After Init attaches the new behavior, the code reads it back through the
		/// Behavior property.
		/// </summary>
		public virtual void SetBehavior(string str_behavior_key) {
			System.Windows.Forms.Cursor cursor=Cursor.Current;
			try {
				Cursor.Current=Cursors.WaitCursor;
				if( str_behavior_key==null || str_behavior_key.Length<1 ) return;
				if( Behavior!=null ) _str_prev_behavior=Behavior.Name;

				IGridListBehavior behavior=BehaviorFromKey(str_behavior_key);
				if( behavior==null ) return;
				behavior.Init(this, Grid);

				SetLabelKey(str_behavior_key);
				SetImg(behavior.ImgKey);
				Refresh();

				// Setting the find box text fires FindTextBox_TextChanged, which writes the same
				// string back into Behavior.FindFilter.
				Dockable.FindTextBox.Text=Behavior.FindFilter;
				Behavior.FindFilterChanged();

				// Records this tab in the dock's history after a successful switch.
				Dockable.PushTabToHistory(this);
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
			finally {
				Cursor.Current=cursor;
			}
		}
		/// <summary>
		/// Builds an ft_gridlist_setbehavior command naming the current behavior. This matches the
		/// subscription in Init, so replaying the command restores this list.
		/// </summary>
		public override CmdEventArgs GetNavCmd() {
			try {
				if(Behavior==null) return null;
				CmdEventArgs cmd=CmdEventArgs.Create(this.ViewPaneInfo, "ft_gridlist_setbehavior", Behavior.Name);
				return cmd;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}

		#endregion
		#region Quick Find
		/// <summary>
		/// Pushes every find-box edit into the current behavior's filter unless updates are
		/// blocked.
		/// </summary>
		protected void FindTextBox_TextChanged(object sender, EventArgs ea) {
			try {
				if(_block_find_update) return;
				if(Behavior==null) return;
				string str=Dockable.FindTextBox.Text;
				Behavior.FindFilter=str;
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Focuses the find box and, when it holds text, selects that text so typing replaces it.
		/// </summary>
		public void QuickFind(Object o, CmdEventArgs cmd) {
			try {
				if( Dockable.FindVisible==false ) return;
				Dockable.FindTextBox.Focus();
				string str=Dockable.FindTextBox.Text;
				if(str==null || str.Length<1) return;
				Dockable.FindTextBox.SelectAll();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}

		#endregion
		#region ExcelExport

		/// <summary>
		/// Export is refused for the ts_gridlist_reports behavior and when no grid or behavior
		/// exists.
		/// </summary>
		public override bool CanExportXls() {
			try {
				if(Grid==null) return false;
				if(Behavior==null) return false;
				if(Behavior.Name.Equals("ts_gridlist_reports")) return false;
				return true;
			} catch(Exception ex) {
				Diag.LogException(ex);
				return false;
			}
		}
		/// <summary>
		/// Exports the grid using the behavior's data store and the view manager's schema display.
		/// </summary>
		public override void ExportXls() {
			try {
				if(Root==null) return;
				if(Behavior==null) return;
				if(ViewMgr==null) return;
				SchemaDisp schemadisp=ViewMgr.SchemaDisp;
				IDataStore ds=Behavior.DataStore;
				ExportUltraGridXls.Go(Root, ds, schemadisp, Grid);
			} catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		#endregion
	}

	#endregion

}
