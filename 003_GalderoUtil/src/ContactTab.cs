/*
 * Edit tab for items of type "t_contact_10": it gives the conflict-aware base its designer control
 * and resource keys, puts focus in the first-name box, and hooks two events of the general section
 * once the base has built the control. NameEchoed copies the display-name box into the item's
 * display-name attribute while BlockSnarfer is raised, so an attribute change handled meanwhile
 * does not re-snarf the form. The availability button opens the conflict dialog on the item's
 * conflict-data attribute.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Summary description for ContactTab.
	/// </summary>
	public class ContactTab : EditTabWithConflicts
	{
		public ContactTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr) {}
		protected override Control CreateDesignerControl()
		{
			// If building the designer fails, the error is logged and null is returned, and Init
			// passes that null on to SetControl.
			try { return new Designer.designer_contact_tab(); }
			catch (Exception e) { Diag.LogException(e); return null; }
		}

		// ------------- designer access ----------

		protected Designer.designer_contact_tab DesCtrl { get { return Ctrl as Designer.designer_contact_tab; } }
		protected Designer.designer_contact_general GeneralCtrl
		{
			get
			{
				if (DesCtrl == null) return null;
				return DesCtrl._GEN_CTRL;
			}
		}

		// ---------------- attrs everybody needs -------------
		protected override string EditItemType { get { return "t_contact_10"; } }
		protected override string ResKeyLabel { get { return "ts_contact_label"; } }
		protected override string ResKeyBmp { get { return "contact.bmp"; } }
		protected override string ResKeyContextMenu { get { return "ts_cm_contact"; } }
		protected override string ResKeyAddNew { get { return "fts_contact_addnew"; } }
		protected override string ResKeyActivate { get { return "ft_activate_contact"; } }


		public override void Focus()
		{
			try
			{
				if (DesCtrl == null) return;
				// The general page is selected first so the first-name box is on the visible page
				// when it takes focus.
				DesCtrl._GENERAL.Select();
				GeneralCtrl._TB_FNAME.Focus();
				GeneralCtrl._TB_FNAME.SelectAll();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public override void Init()
		{
			try
			{
				base.Init();
				// base.Init must run first because it creates the control that GeneralCtrl reads;
				// if that failed, GeneralCtrl is null and these subscriptions end in the logged
				// catch.
				GeneralCtrl.NameEchoed += new EventHandler(NameEchoed);
				GeneralCtrl._BTN_AVAIL.Click += new EventHandler(AvailClick);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		/// <summary>
		/// The echo is stopped while binding, and its flag set after, so the newly loaded name is not
		/// treated as a user edit.
		/// </summary>
		public override void UpdateEditItem()
		{
			try
			{
				GeneralCtrl.StopEcho();
				base.UpdateEditItem();
				GeneralCtrl.InitEchoFlag();
				GeneralCtrl._TB_FNAME.SelectAll();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected void NameEchoed(object sender, EventArgs ea)
		{
			try
			{
				if (CurEditItem == null) return;
				string disp = DesCtrl._GEN_CTRL._TB_DISPNAME.Text;
				if (disp == null) disp = "";
				BlockSnarfer = true;
				CurEditItem.SetAttr("t_contact_10", "t_contact_10_dispname", disp);
			}
			catch (Exception e) { Diag.LogException(e); }
			finally { BlockSnarfer = false; }
		}
		protected void AvailClick(object sender, EventArgs ea)
		{
			try
			{
				if (CurEditItem == null) return;
				if (Ctrl == null) return;
				Conflicts.ConflictDataDlg.EditConflict(
					Root, Ctrl, CurEditItem, "t_contact_10", "t_contact_10_conflict_data");
			}
			catch (Exception e) { Diag.LogException(e); }
		}
	}
}
