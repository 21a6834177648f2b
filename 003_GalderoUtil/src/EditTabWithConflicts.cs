/*
 * Abstract base for edit tabs bound to one item of one type; subclasses supply the type string,
 * resource keys and designer control. Init builds the control and lets Snarfer set up its events,
 * and ResetLang then applies label, image and context menu and runs an init snarf. Selecting an
 * item of EditItemType makes it current and binds it with a binding snarf, and an attribute change
 * on an item with the same GUID re-snarfs in attrchange mode unless BlockSnarfer is set. The
 * clipboard, add, modify, delete and select-all commands report false, and their actions do
 * nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Summary description for EditTabWithConflicts.
	/// </summary>
	public abstract class EditTabWithConflicts : EditTab
	{
		/// <summary>
		/// Raised by a subclass while it writes attributes itself, so HandleEditItemChange skips
		/// re-snarfing during the write.
		/// </summary>
		protected bool BlockSnarfer = false;

		protected abstract string EditItemType { get; }
		protected abstract string ResKeyLabel { get; }
		protected abstract string ResKeyBmp { get; }
		protected abstract string ResKeyContextMenu { get; }
		protected abstract string ResKeyActivate { get; }
		protected abstract string ResKeyAddNew { get; }

		protected abstract Control CreateDesignerControl();

		// -------------- ENGINE ----------------

		public EditTabWithConflicts(IDockManager dockmgr, ViewMgrBase mgr) : base(dockmgr, mgr) { }

		public void ResetLang()
		{
			try
			{
				SetLabelKey(ResKeyLabel);
				SetImg(ResKeyBmp);
				SetContextMenu(ResKeyContextMenu);
				Snarf(SnarfOpts.init);
			}
			catch (Exception e) { Diag.LogException(e); }
		}

		public void Snarf(SnarfOpts opts)
		{
			try
			{
				// Enable runs first so the control is disabled when there is no current item;
				// props then stay null and Snarfer gets no item properties.
				Enable();
				ItemProps props = null;
				if (CurEditItem != null)
				{
					CurEditItem.AssureProps(Root, ViewMgr.SchemaDisp);
					props = CurEditItem.Props;
				}
				Snarfer.SnarfControl(Root, props, Ctrl, opts);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public override void Init()
		{
			try
			{
				Control ctrl = CreateDesignerControl();
				SetControl(ctrl);
				// Event setup runs with null props before ResetLang makes the init pass.
				Snarfer.SnarfControl(Root, null, ctrl, SnarfOpts.setup_events);
				ResetLang();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected override void ChangeSel(ItemSel sel)
		{
			try
			{
				FilterSingleSel(sel);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected override void SingleSel(Item item)
		{
			try
			{
				if (item == null) return;
				// Items of another type are ignored and the current item is left unchanged; props
				// are loaded against ViewMgr.SchemaDisp before binding.
				if (!item.ItemType.Equals(EditItemType)) return;
				_curedititem = item;
				_curedititem.AssureProps(Root, ViewMgr.SchemaDisp);
				UpdateEditItem();
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public override void Enable()
		{
			try
			{
				// Set true first and cleared only when there is no current item.
				Ctrl.Enabled = true;
				if (CurEditItem == null)
				{
					Ctrl.Enabled = false;
					return;
				}
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		public virtual void UpdateEditItem()
		{
			try
			{
				Snarf(SnarfOpts.binding);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected virtual void HandleEditItemChange()
		{
			try
			{
				if (BlockSnarfer) return;
				Snarf(SnarfOpts.attrchange);
			}
			catch (Exception e) { Diag.LogException(e); }
		}
		protected override void HandleAttrChange(Item item, string key, string val)
		{
			try
			{
				if (item == null) return;
				if (CurEditItem == null) return;
				bool bdo = false;
				// Only a change to the item being edited, matched by GUID, leads to a re-snarf.
				if (CurEditItem.GUID.Equals(item.GUID)) bdo = true;
				if (!bdo) return;
				HandleEditItemChange();
			}
			catch (Exception e) { Diag.LogException(e); }
		}

		// ---------------- 03 ActiveCmd ----------------

		protected override void Defaults(object o, CmdEventArgs cmd) {}

		public override void ResetLang(object o, CmdEventArgs cmd)
		{
			try { ResetLang(); }
			catch (Exception e) { Diag.LogException(e); }
		}
		public override void ClearData(object o, CmdEventArgs cmd)
		{
			try
			{
				// With the item dropped, the cleardata snarf runs on a disabled control with null
				// props; Refresh does the same.
				_curedititem = null;
				Snarf(SnarfOpts.cleardata);
			}
			catch (Exception e) { Diag.LogException(e); }

		}
		public override void Refresh(object o, CmdEventArgs cmd)
		{
			try { ClearData(o, cmd); }
			catch (Exception e) { Diag.LogException(e); }
		}


		// --------------- 04 Edit Commands -------------

		public override bool CanSelectAll() { return false; }
		public override bool CanAddNew(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override bool CanModify(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override bool CanCut(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override bool CanCopy(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override bool CanPaste(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override bool CanDelete(out string menutext)
		{
			menutext = null;
			try { return false; }
			catch (Exception e) { Diag.LogException(e); return false; }
		}
		public override object AddNew(object hint) { return null; }
		public override object Modify(object hint) { return null; }
		public override IDataObject Cut()
		{
			try { return null; }
			catch (Exception e) { Diag.LogException(e); return null; }
		}
		public override IDataObject Copy()
		{
			try { return null; }
			catch (Exception e) { Diag.LogException(e); return null; }
		}
		public override void Paste(IDataObject obj) { }
		public override IDataObject Delete()
		{
			try { return null; }
			catch (Exception e) { Diag.LogException(e); return null; }
		}

		public override CmdEventArgs GetNavCmd()
		{
			try
			{
				// Builds the navigation command that activates this section, labelled by the
				// subclass's ResKeyActivate.
				CmdEventArgs cmd = CmdEventArgs.Create(ViewPaneInfo,
					"ft_section_activate", ResKeyActivate, true);
				return cmd;
			}
			catch (Exception e) { Diag.LogException(e); return null; }
		}
	}
}
