/*
 * Runs an edit tab for items of type t_location_10 on top of the conflict-aware edit tab base.
 * Init wires the availability button to open the conflict data editor for the current item. It
 * also links the contact text box to the contacts grid list and the contact activation command.
 * The resource properties supply the label, image, context menu, add-new and activate keys.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using ActiveReports;

using Galdero.Util.Designer;
using Galdero.Util.Conflicts;

namespace Galdero.Util {
	public class LocationTab : EditTabWithConflicts {
		// ==========================================
		public LocationTab(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr) {
		}
		#region Init and Tie functions

		public override void Init() {
			try {
				base.Init();
				DesCtrl.GeneralCtrl._BTN_AVAIL.Click+=new EventHandler(AvailClick);
				
				
				// Links the contact text box to the t_contact_10 field, with its tooltip, label,
				// target grid list, activation command and image.
				PrepLinkedTextBox(GeneralCtrl.TextBoxContact, "t_contact_10", "fts_contact_link_tooltip", GeneralCtrl.LabelContact, "ts_gridlist_contacts", "ft_activate_contact", "contact.bmp");
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}

		}
		protected override System.Windows.Forms.Control CreateDesignerControl() {
			try {
				return new designer_location_tab();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
				return null;
			}
		}
		#endregion


		/// <summary>
		/// Null when the control is missing or is not a designer_location_tab.
		/// </summary>
		protected designer_location_tab DesCtrl {
			get {
				return Ctrl as designer_location_tab;
			}
		}
		protected designer_location_general GeneralCtrl {
			get {
				if( DesCtrl==null ) return null;
				return DesCtrl.GeneralCtrl;
			}
		}
		#region Res fcns

		protected override string EditItemType { 
			get { return "t_location_10"; } 
		}
		protected override string ResKeyLabel { 
			get { return "ts_location_label"; } 
		}
		protected override string ResKeyBmp { 
			get { return "location.bmp"; } 
		}
		protected override string ResKeyContextMenu { 
			get { return "ts_cm_location"; } 
		}
		protected override string ResKeyAddNew { 
			get { return "ts_location_addnew"; } 
		}
		protected override string ResKeyActivate { 
			get { return "ft_activate_location"; } 
		}
		#endregion // ResFcns

		#region Update

		/// <summary>
		/// Puts the cursor in the name box with its text selected.
		/// </summary>
		public override void Focus() {
			try {
				if( DesCtrl==null ) return;
				GeneralCtrl.TextBoxName.Focus();
				GeneralCtrl.TextBoxName.SelectAll();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// After the base update, the name text is selected so typing replaces it.
		/// </summary>
		public override void UpdateEditItem() {
			try {
				base.UpdateEditItem();

				GeneralCtrl.TextBoxName.SelectAll();
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}
		}
		/// <summary>
		/// Contact linked to the current item through its guid_location_10_contact field. Null when
		/// nothing is being edited.
		/// </summary>
		protected Item CurLocationContact {
			get {
				if( CurEditItem==null ) return null;
				Item item=CurEditItem.GetLink("t_location_10", "guid_location_10_contact");
				return item;
			}
		}
		#endregion

		// ==========================================
		protected void AvailClick(Object sender, EventArgs ea) {
			// Opens the conflict data dialog for the current item against
			// t_location_10_conflict_data. Does nothing without an item or a control.
			try {
				if( CurEditItem==null ) return;
				if( Ctrl==null ) return;

				ConflictDataDlg.EditConflict(Root, Ctrl, CurEditItem, "t_location_10", "t_location_10_conflict_data");
			}
			catch(Exception ex) {
				Diag.LogException(ex);
			}

		}
		// ==========================================


	}
}
