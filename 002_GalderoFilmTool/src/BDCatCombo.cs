/*
 * Binds a WinForms ComboBox to the breakdown category items in the edit tab's data store and keeps
 * the combo's selection and the current edit item in step, both ways. Prep subscribes to
 * SelectedIndexChanged and fills the list. ResetCatCombo records each category's combo index in
 * Bdcat2Idx. EditItemToCatCombo uses ReadFromEditItem to push the item's category into the combo,
 * and CatComboToEditItem uses WriteToEditItem to pull the selection back out. Both hooks do
 * nothing here, so subclasses supply the real reading and writing. The shared _updating_combo flag
 * stops either direction from re-entering through the selection-changed event.
 */
namespace Galdero.FilmTool
{

using System;
using System.Windows.Forms;
using Galdero.Util;

using imagelist = System.Windows.Forms.ImageList;
using cb        = System.Windows.Forms.ComboBox;
using common    = System.Windows.Forms.CommonDialog;
using filedialog = System.Windows.Forms.FileDialog;
using openfile   = System.Windows.Forms.OpenFileDialog;
using savefile   = System.Windows.Forms.SaveFileDialog;
using eventargs  = System.EventArgs;
using resman = System.Resources.ResourceManager;



public class BDCatCombo
{
    protected ComboBox _combo = null;
    protected EditTab  _et    = null;

    /// <summary>
    /// Root, UserItems and CurEditItem are all read through EditTab and are null while no edit tab
    /// is set.
    /// </summary>
    protected Galdero.Util.AppRoot Root
    {
        get {
            if (EditTab == null) return null;
            return EditTab.Root;
        }
    }

    public ComboBox CatCombo
    {
        get { return _combo; }
    }

    public EditTab EditTab
    {
        get { return _et; }
    }

    protected IDataStore UserItems
    {
        get {
            if (EditTab == null) return null;
            return EditTab.UserItems;
        }
    }

    protected Item CurEditItem
    {
        get {
            if (EditTab == null) return null;
            return EditTab.CurEditItem;
        }
    }

    /// <summary>
    /// True only when the combo, edit tab, root, data store and current edit item are all non-null.
    /// FigureEnable and the subclass hooks use it as their precondition.
    /// </summary>
    protected bool Sanity
    {
        get {
            if (CatCombo == null) return false;
            if (EditTab == null) return false;
            if (Root == null) return false;
            if (UserItems == null) return false;
            if (CurEditItem == null) return false;
            return true;
        }
    }

    /// <summary>
    /// Maps a category item's GUID to the combo index it was added at. It is created on first
    /// access and is cleared and refilled by ResetCatCombo.
    /// </summary>
    protected Hash _bdcat2idx = null;
    public Hash Bdcat2Idx
    {
        get {
            if (_bdcat2idx == null)
                _bdcat2idx = new Hash();
            return _bdcat2idx;
        }
    }

    /// <summary>
    /// Index of the blank entry. It stays -1 until ResetCatCombo finds at least one category item,
    /// and SetCatComboToEmpty does nothing while it is negative.
    /// </summary>
    protected int _catcombo_empty_idx = -1;
    /// <summary>
    /// Set while this class changes the selection itself, so the SelectedIndexChanged handler and
    /// the two sync methods ignore that change.
    /// </summary>
    public bool _updating_combo = false;

    public BDCatCombo(EditTab et, ComboBox c)
    {
        try {
        _combo   = c;
        _et      = et;
        } catch (Exception ex) { Diag.LogException(ex); }
    }



    // ---------- public  methods ---------- 

    public virtual void Prep()
    {
        try {
        if (CatCombo == null) return;
        // Each call adds another subscription to the event.
        CatCombo.SelectedIndexChanged += new EventHandler(CatComboSelIndexChanged);
        ResetCatCombo();
        } catch (Exception ex) { Diag.LogException(ex); }
    }

    public void SetCatComboToEmpty()
    {
        try {
        if (CatCombo.Items.Count < 1)
            return;
        if (_updating_combo) return;
        // The flag is raised before the empty-index check, and the finally clears it on every
        // return path, including the early one.
        _updating_combo = true;
        if (_catcombo_empty_idx < 0) return;
        // Setting SelectedIndex raises SelectedIndexChanged, which returns at once because the
        // flag is set.
        CatCombo.SelectedIndex = _catcombo_empty_idx;
        } catch (Exception ex) { Diag.LogException(ex); }
        finally { _updating_combo = false; }
    }

    // this is like Sanity but it checks for 'enabling' criteria, too.
    public virtual bool FigureEnable()
    {
        try {
        if (!Sanity)
            return false;
        return true;
        } catch (Exception ex) {
            Diag.LogException(ex); return false; } 
    }

    public void EnableCatCombo()
    {
        try {
        // When enabled and the list is empty, it rebuilds the list and then selects the edit
        // item's category. When disabled, it first selects the blank entry and then disables the
        // combo.
        bool e = FigureEnable();
        if (e) {
            CatCombo.Enabled = true;
            if (CatCombo.Items.Count < 1) {
                ResetCatCombo();
                EditItemToCatCombo();
            }
            return;
        }
        SetCatComboToEmpty();
        CatCombo.Enabled = false;
        } catch (Exception ex) { Diag.LogException(ex); }
    }

    public void ResetCatCombo()
    {
        try {
        if (Root == null) return;
        if (CatCombo == null) return;
        if (UserItems == null) return;

        // The items and the map are cleared together, so every index in Bdcat2Idx refers to the
        // current list.
        CatCombo.Items.Clear();
        Bdcat2Idx.Clear();

        System.Collections.ArrayList guids = UserItems.FindItems_ByTable("ft_bdcat_10");
        // With no category items the combo stays completely empty, without even the blank entry.
        if (guids == null || guids.Count < 1) return;

        // empty option
        //
        KeyedString ks = new KeyedString(Root, "", null);
        // The blank entry is added first, so it sits at index 0. Its KeyedString has a null Tag,
        // so BdCatFromCatCombo yields null for it.
        _catcombo_empty_idx = CatCombo.Items.Add(ks);

        Item item;
        // An item is skipped if its GUID is empty, it is missing, it is not displayable, or its
        // category string is empty. A skipped item gets no map entry, so CatComboIdxFromBdcatItem
        // returns -1 for it.
        foreach (string guid in guids) {
            if (guid == null || guid.Length < 1) continue;
            item = UserItems.GetItem(guid);
            if (item == null) continue;
            if (!item.DisplayableHint) continue;
            string cat_val = item.GetStringAttr("ft_bdcat_10", "ft_bdcat_10_category");
            if (cat_val == null || cat_val.Length < 1) continue;
            ks = new KeyedString(Root, cat_val, item);
            int newidx = CatCombo.Items.Add(ks);
            // For example, the first category kept is added at index 1, so its GUID maps to 1.
            Bdcat2Idx.SafeSetObj(item.GUID, newidx);
        }

        } catch (Exception ex) { Diag.LogException(ex); }
    }

    public int CatComboIdxFromBdcatItem(Item bdcat_item)
    {
        try {
        if (bdcat_item == null) return -1;
        object obj = Bdcat2Idx.SafeGetObj(bdcat_item.GUID);
        if (obj == null) return -1;
        // Stored values are the int indexes from ResetCatCombo, so the unboxing cast matches.
        int idx = (int) obj;
        return idx;
        } catch (Exception ex) { Diag.LogException(ex); return -1; }
    }

    // set the cat combo box to match the item.
    //
    public void EditItemToCatCombo()
    {
        try {
        if (_updating_combo)
            return;
        // The flag is raised before the null checks, and the finally lowers it on every return.
        _updating_combo = true;
        if (CatCombo == null) return;
        if (CurEditItem == null) return;
        Item bdcat = ReadFromEditItem ();
        int idx = CatComboIdxFromBdcatItem (bdcat);
        // A null category, or one that is not in the list, leaves the current selection unchanged.
        if (idx < 0) return;
        CatCombo.SelectedIndex = idx;
        } catch (Exception ex) { Diag.LogException(ex); }
        finally { _updating_combo = false; }
    }    

    public KeyedString KeyedStringFromCatCombo()
    {
        try {
        KeyedString ks = CatCombo.SelectedItem as KeyedString;
        return ks;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    public Item BdCatFromCatCombo()
    {
        try {
        KeyedString ks = KeyedStringFromCatCombo();
        Item item = ks.Tag as Item;
        return item;
        } catch (Exception ex) { Diag.LogException(ex); return null; }
    }

    // set the current edit item to match the cat combo box.
    //
    public void CatComboToEditItem()
    {
        try {
        if (_updating_combo)
            return;
        _updating_combo = true;
        if (CatCombo == null) return;
        if (CurEditItem == null) return;
        if (CatCombo.SelectedIndex < 0) return;
        Item cat = BdCatFromCatCombo();
        // Choosing an entry with no category item, such as the blank entry, does not clear the
        // edit item. Instead the combo is restored to the item's stored category. The flag must be
        // lowered first, because EditItemToCatCombo returns at once while it is set.
        if (cat == null) {
            _updating_combo = false;
            EditItemToCatCombo();
            return;
        }
        WriteToEditItem(cat);
        } catch (Exception ex) { Diag.LogException(ex); }
        finally { _updating_combo = false; }
    }

    // Set the current edit item to match the cat combo box.
    // This calls the protected override versions, and can be overridden.
    //
    public void CatComboSelIndexChanged(object sender, System.EventArgs ea)
    {
        try {
        // Ignores selection changes made by this class itself.
        if (_updating_combo)
            return;
        if (Root == null) return;
        CatComboToEditItem();
        } catch (Exception ex) { Diag.LogException(ex); }
    }

    public bool HaveUncategorized
    {
        get {
            // normally you dont have to have a category, so it's easy
            // to tell people that they need to have one, but it's not
            // enforcable. just give them the uncategorized in the cat combo.
            //
            KeyedString ks = KeyedStringFromCatCombo();
            // No selection, an entry without a category item, or an entry whose ResKey is
            // ft_cat_uncategorized all count as uncategorized.
            if (ks == null) return true;
            if (ks.Tag == null) return true;
            if (ks.ResKey.Equals("ft_cat_uncategorized"))
                return true;
            return false;
        }
    }

    public void Focus()
    {
        try {
            if (CatCombo == null) return;
            CatCombo.Focus();
            CatCombo.Select();
        } catch (Exception ex) { Diag.LogException(ex); }
    }



    // ---------- protected override methods ---------- 

    // override this to do something based on the cat combo box
    //
    public virtual void WriteToEditItem(Item bdcat)
    {
    }

    // override this to do something based on the current edit item
    //
    public virtual Item ReadFromEditItem()
    {
        // Returning null leaves the combo selection untouched in EditItemToCatCombo.
        return null;
    }
}


} // Galdero.FilmTool
