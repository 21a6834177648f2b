using System;
using System.Windows.Forms;
using System.IO;

using Galdero.FilmTool.Designer;
using Galdero.Util; // for ContactTab

namespace Galdero.FilmTool
{
/// <summary>
/// Edit tab for one breakdown item (type "ft_bdi_10"). Clipboard, add, find and modify commands are
/// all turned off here.
/// </summary>
public class BDIInfoTab : EditTab
{
	protected designer_bdi		DesCtrl;
	private BDCatCombo_ForBDI	_bdcatcombo = null;

	public BDIInfoTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr)
	{
	}

	public override void Init ()
	{
		try {
		designer_bdi des = new designer_bdi();
		DesCtrl = des;
		SetControl(des);
		
		// The category combo wraps a control of the designer, so it can only be built after the
		// designer exists. It must also exist before ResetLang, because ResetLang reaches Enable,
		// which calls into the combo.
		_bdcatcombo = new BDCatCombo_ForBDI(this, DesCtrl._COMBO_CATEGORY);
		_bdcatcombo.Prep();

		// The sheets listing the item follow the edit item, and a click opens the sheet. Joined
		// before ResetLang, so that even the first, empty list shows the host's no-sheets text.
		DesCtrl._BACKLINKS.Init(this, Root, UserItems, "ft_bdsheet_10", "ft_bdsheet_10_list_sheet_10_itembag");
		DesCtrl._BACKLINKS.LinkClicked += new LinkLabelLinkClickedEventHandler(BackRefClicked);

		const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps 
			| SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps 
			| SnarfOpts.SetGridColLabels | SnarfOpts.SetGridFieldNames 
			| SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps | SnarfOpts.SetSearchTypeWidgets;

		// Fixed language properties go on with no item props, before ResetLang also applies them
		// through Snarf.
		Snarfer.SnarfControl(Root, null, des, NESETLANG);
		// field checks (currency) and key handling, once
		Snarfer.SnarfControl(Root, null, des, SnarfOpts.FOR_INIT);

		ResetLang();
		
		ListenForSelByType(typeof(GridListTab));
		ListenForSelByType(typeof(BreakdownSheetTab));
		ListenForSelByType(typeof(MenuBreakdown));

		PrepLinkedTextBox(DesCtrl.TB_CONTACT, "t_contact_10", "fts_contact_link_tooltip", DesCtrl.LABEL_CONTACT, "ts_gridlist_contacts", "ft_activate_contact", "contact.bmp");

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	/// <summary>
	/// Enable runs first so the control state follows CurEditItem. Props are only assured when
	/// there is an edit item; otherwise null props are passed.
	/// </summary>
	public void Snarf(SnarfOpts opts)
	{
		try {
		Enable();

		ItemProps itemprops = null;
		if (CurEditItem != null) {
			CurEditItem.AssureProps(Root, ViewMgr.SchemaDisp);
			itemprops = CurEditItem.Props;
		}

		Snarfer.SnarfControl(Root, itemprops, DesCtrl, opts);
		
		} catch (Exception ex) {
			Diag.LogException(ex);
		}
	}

	public void UpdateEditItem()
	{
		try {
			// Control defaults are applied first, then the category combo is set from the edit
			// item.
			Snarf(SnarfOpts.HighLevelControlDefaults );
		
			// -- the list again, so categories made since (custom ones) are there
			_bdcatcombo.ResetCatCombo();
			_bdcatcombo.EditItemToCatCombo();

			// an aid to user , make fields easily replaceable
			DesCtrl.TB_DISPNAME.SelectAll();

	
		} catch (Exception e) {
			Diag.LogException(e);
		}
	}


	///////////////
	// Events

	protected void HandleEditItemChange() 
	{
		try {
			Snarf(SnarfOpts.SetDataOnly );
			
			} catch (Exception ex) {
			Diag.LogException(ex);
		}
	}
	// called from ViewMgrBase [one of many fn]
	protected override void HandleAttrChange(Item item, string key, string val)
	{
		try {
		if (item == null) {
			return;
		}
		if (CurEditItem == null) {
			return;
		}

		// a sheet's items or scenes changed, so its link may come, go or read differently
		if (item.ItemType.Equals("ft_bdsheet_10")) {
			DesCtrl._BACKLINKS.EditItemChanged();
		}

		// cur item or link item -- need to react for either
		bool am_cur_item = false; // curedit or a link such as contact

		// main item is current edit item, must reload
		if (CurEditItem.GUID.Equals(item.GUID)) {
			am_cur_item = true;
		} 
		
		// A breakdown item may have no primary contact, so the guid can be null.
		string contact_guid = CurEditItem.GetStringAttr("ft_bdi_10", "guid_bdi_10_primarycontact");
		if (contact_guid != null && contact_guid.Equals(item.GUID)) {
			am_cur_item = true;
		}		

		// am not my current edit item, or my contact
		if (!am_cur_item) {
			return;
		}

		HandleEditItemChange();	

		} catch (Exception ex) {
			Diag.LogException(ex);
		}
	}

	/// <summary>
	/// DesCtrl is null until Init has run. An item still uncategorized sends focus to the category
	/// combo first.
	/// </summary>
	public override void Focus()
	{
		try {
		if (DesCtrl == null) {	// control not created yet
			return;
		}

		if (_bdcatcombo.HaveUncategorized) {
			_bdcatcombo.Focus(); // kinda default
			return;
		}

		DesCtrl.TB_DISPNAME.Focus();
		DesCtrl.TB_DISPNAME.SelectAll();
		
		} catch (Exception ex) {
			Diag.LogException(ex);
		}
	}

	
	protected override void ChangeSel(ItemSel sel)
		{
		try {
		FilterSingleSel(sel);

		} catch (Exception e) {
			Diag.LogException(e);
		}
		}

	/// <summary>
	/// Selections of any other type are ignored, so the previous edit item stays loaded.
	/// </summary>
	protected override void SingleSel(Item item)
	{
		try {
		if (item == null) {
			return;
		}

		if (! item.ItemType.Equals("ft_bdi_10")) {
			return;
		}
		CurEditItem = item;

		UpdateEditItem();

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	/// <summary>
	/// The category combo is enabled whatever the edit item is. The whole control is disabled when
	/// there is no edit item.
	/// </summary>
	public override void Enable()
	{
		try {
		_bdcatcombo.EnableCatCombo();	//currently all are enabled, so no matter what CurEditItem is
				
		bool enable = ! (CurEditItem == null);
		// currently enabling / disabling child controls is up to the above function
		Ctrl.Enabled = enable;

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	//BaseImpl	virtual
	protected override void Defaults(object o, CmdEventArgs cmd)
	{		
	}

	// Langs / Localizer
	public void ResetLang()
	{
		try {
		// first, setup labels that always have same keys
		SetLabelKey("fts_bdi_label");
		SetImg("bdi.bmp");
		
		SetContextMenu("fts_cm_bdi");

		// lang helper, fixed set
		const SnarfOpts NESETLANG = SnarfOpts.SetButtonProps | SnarfOpts.SetEditProps | SnarfOpts.SetCheckBoxProps | SnarfOpts.SetComboProps | SnarfOpts.SetGridColLabels 
			| SnarfOpts.SetGridFieldNames | SnarfOpts.SetHighLevelLabels | SnarfOpts.SetSearchClauseProps 
			| SnarfOpts.SetSearchTypeWidgets;
		
		Snarf(NESETLANG);

		// Category
		_bdcatcombo.ResetCatCombo();

		DesCtrl._BACKLINKS.ResetLang();

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	#region Impl

	public override void ResetLang(object o, CmdEventArgs cmd)
	{
		try {
		ResetLang();	

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}

	public override void ClearData(object o, CmdEventArgs cmd)
	{
		try {
		// The edit item is cleared before Snarf, so Enable disables the control during the clear.
		CurEditItem = null;

		Snarf(SnarfOpts.ClearData);

		} catch (Exception e) {
			Diag.LogException(e);
		}
	}
	/// <summary>
	/// Refresh only clears; nothing is reloaded here.
	/// </summary>
	public override void Refresh(object o, CmdEventArgs cmd)
	{
		ClearData(o, cmd);
	}
	#endregion

	#region Edit Commands
	
	/////////////////
	// Edit Commands

	public override bool CanSelectAll()
		{
		return false;
		}
	
	//virtuals
	public override bool CanAddNew(out string menutext)
	{
		menutext = null;
		try {
			return false;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}
	}
	public override bool CanFindRef(out string menutext)
	{
		menutext = null;
		try {
		return false;
		
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}
	}
	public override bool CanModify(out string menutext)
	{
		menutext = null;
		try {
		return false;
			
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}
	}

	public override bool CanCut(out string menutext)
	{
		menutext = null;
		try {
			return false;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}
	}

	public override bool CanCopy(out string menutext)
	{
		menutext = null;
		try {
			return false;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}	
	}
	public override bool CanPaste(out string menutext)
	{
		menutext = null;
		try {
			return false;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}	
	}
	public override bool CanDelete(out string menutext)
	{
		menutext = null;
		try {
			return false;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return false;
		}	
	}
	public override object AddNew(object hint)
	{
		return null;
	}
	public override IDataObject Cut()
	{
		try {
			return null;
		
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}	
	}
	public override IDataObject Copy()
	{
		try {
			return null;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}	
	}
	public override void Paste(System.Windows.Forms.IDataObject obj)
	{
	}
	public override IDataObject Delete()
	{
		try {
			return null;
	
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}	
	}

	public override object FindRef(object hint)
	{
	return null;
	}
	public override object Modify(object hint)
	{
	return null;
	}
		
	
	#endregion

	protected Item CurBDIContact
	{
		get {
			if (CurEditItem == null) {
				return null;
			}
			Item contact = CurEditItem.GetLink("ft_bdi_10", "guid_bdi_10_primarycontact");
			return contact;
		}
	}

	public override CmdEventArgs GetNavCmd()
	{
		try {
		CmdEventArgs cmd = CmdEventArgs.Create(ViewPaneInfo, "ft_section_activate", "ft_activate_bdi", true);
		return cmd;	
		
		} catch (Exception e) {
			Diag.LogException(e);
			return null;
		}
	}

	/// <summary>
	/// Breakdown sheets are listed by their scenes text, and a missing value gives "". Every other
	/// type falls back to the base display.
	/// </summary>
	public override string FigureBackRefDisplay(Item item)
	{
		try{
		if (item == null) {
			return "";
		}
			// BD Sheets are displayed by Scene#s
			if (item.ItemType.Equals("ft_bdsheet_10")) {
				string res = item.GetStringAttr("ft_bdsheet_10", "ft_bdsheet_10_scenes");
				if (res == null) {
					res = "";
				}	
				return res;
			}


		//default, which should give display name
		return base.FigureBackRefDisplay(item);

		} catch (Exception e) {
		Diag.LogException(e);
		return "";
	}
	}
	public override string BackRefDisplaySep {
		get {
			// not used for display scenes, since no sep is used
			return ", ";
		}
	}

	/// <summary>
	/// Shown when no sheet lists the item. Mono's LinkLabel fails on a mouse move once its links
	/// are cleared under an empty text, so the list never shows "".
	/// </summary>
	public override string BackRefNoRefs {
		get {
			if (Root == null) {
				return "";
			}
			return Root.ResStr("fts_bdi_backlinks_none");
		}
	}

	protected override string BackRefEditCmdParam {
		get {
			return "ft_activate_bdsheet";
		}
	}
	
	/// <summary>
	/// Returns "" until Root is set.
	/// </summary>
	public override string BackRefPre
	{
		get {
		if (Root == null) {
			return "";
		}
			string resstr = Root.ResStr("fts_bdi_backlinks_pre");
			return resstr;
		}
	}

}
	
}
