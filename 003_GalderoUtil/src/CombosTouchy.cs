namespace Galdero.Util
{
  using System;
  using System.Windows.Forms;
  using System.Collections;
  using Infragistics.Win.UltraWinTabControl;
  using Infragistics.Win;
  using Infragistics.Win.UltraWinGrid;
  using Infragistics.Win.UltraWinListBar;

  /// <summary>
  /// Pairs an integer value with a key for binding lists.
  /// </summary>
  public class ComboBindHelper
  {
    public int Enval;
    public string Key;
    public ComboBindHelper(int enval, string key)
    {
      Enval = enval;
      Key = key;
    }
  }

  public class Combo
  {
    protected Combo()
    {
    }

    // This takes place inside ValueChanged 
    public static void ComboValidation(ComboBox c)
    {
      if (c == null)
        return;
    }

    /// <summary>
    /// A null itemprops clears the binding. DataSource is reassigned only when it changes, so an
    /// unchanged list is not rebound and the selection kept.
    /// </summary>
    public static void ComboBind(ItemProps itemprops, ComboBox c, SnarfOpts opts)
    {
      try
      {
        if (c == null)
          return;
        if (itemprops == null) 
        {
          Snarfer.ClearBinding(c);
          return;
        }

        // Must find the corresponding databound list combo source
        DynEnumBase dep = Snarfer.DynEnumPropFromTag(itemprops, c);
        if (dep == null)
          return;
        
        if (c.DataSource != dep)
        {
          c.DataSource = dep;
          c.DisplayMember = "";
        }

        Snarfer.SetBinding(itemprops, c, "SelectedItem", opts);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    
    public static void ComboClearData(ComboBox c)
    {
      try
      {
        if (c == null)
          return;
        c.DataSource = null;
        c.Items.Clear();
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    // Call this when creating the combo to make it jumpy with the mouse and scrollable without
    // dropping down
    public static void ComboTouchy(ComboBox c)
    {
      try
      {
        if (c == null)
          return;
        c.KeyUp += new KeyEventHandler(KeyComboUpdate);

        // I think this will draw over the top of the KeyDown select bar... 
        // KeyDown events may take priority over MouseWheel, which is lower level..
        c.MouseWheel += new MouseEventHandler(MouseComboUpdate);
        c.DropDown += new EventHandler(ComboDropDown);
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    // Call via Idle events to get the selected item updated from the display
    public static void ComboDropDownHide(ComboBox c)
    {
      try
      {
                // There is no value sent with the idle event, so we have to update every one.
        ComboUpdate(c, EventArgs.Empty);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public static void KeyComboUpdate(object o, KeyEventArgs kea)
    {
      try
      {
        ComboUpdate(o, kea);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public static void MouseComboUpdate(object o, MouseEventArgs mea)
    {
      try
      {
        ComboUpdate(o, mea);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    /// <summary>
    /// Copies the combo's selected index back into the bound enum property when they differ. Only
    /// the first binding is used, and its source must be ItemProps or the cast throws and is
    /// logged.
    /// </summary>
    public static void ComboUpdate(object o, EventArgs ea)
    {
      try
      {
        if (o == null) return;
        ComboBox c = o as ComboBox;
        if (c == null)
          return;

        int index = c.SelectedIndex;

        // Unbound ComboBox
        if (c.DataBindings == null)
          return;

        if (c.DataBindings.Count < 1)
          return;

        // Get the enum and dyna combo box:
        Binding bind = c.DataBindings[0];
        if (bind == null)
          return;

        ItemProps props = (ItemProps)bind.DataSource;
        if (props == null)
          return;
      
        DynEnumBase dep = Snarfer.DynEnumPropFromTag(props, c);
        if (dep == null)
          return;

        // Writing only on a difference avoids setting an unchanged value.
        int curindex = (int)dep.GetValue(null);
        if (index != curindex)
        {
          dep.SetValue(null, index);
        }
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public static ArrayList ComboWatch
    {
      get
      {
        if (_combowatch == null)
          _combowatch = new ArrayList();
        return _combowatch;
      }
    }
    protected static ArrayList _combowatch = null;

    /// <summary>
    /// Runs on idle: a combo that was dropped down and is now closed is removed from the watch list
    /// and its selection pushed to the bound property.
    /// </summary>
    public static void CheckComboWatch(object o, EventArgs ea)
    {
      try
      {
        if (Galdero.Util.Combo.ComboWatch == null || Galdero.Util.Combo.ComboWatch.Count < 1)
          return;
        // Closed combos are gathered first because ComboWatch can't be changed while it is being
        // enumerated.
        ArrayList arrclosed = new ArrayList();
        foreach (ComboBox c in Galdero.Util.Combo.ComboWatch)
        {
          if (!c.DroppedDown)
            arrclosed.Add(c);
        }
        if (arrclosed.Count == 0) 
          return;
        foreach (ComboBox c in arrclosed)
        {
          Galdero.Util.Combo.ComboWatch.Remove(c);
          Galdero.Util.Combo.ComboDropDownHide(c);
        }
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public static void ComboDropDown(object o, EventArgs ea)
    {
      try
      {
        if (o == null)
          return;
        ComboBox c = (ComboBox)o;
        // A combo dropped twice before closing is added twice; CheckComboWatch's Remove takes one
        // entry per pass, so it is updated again on a later idle.
        Galdero.Util.Combo.ComboWatch.Add(c);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public static void ComboAttrChange(ItemProps itemprops, ComboBox c)
    {
      // Called from ControlSwizzler.SyncAttrToCtl
      try
      {
        // This is an enum representing the correct display index
        DynEnumBase dep = Snarfer.DynEnumPropFromTag(itemprops, c);
        if (dep == null)
          return;
        int index = (int)dep.GetValue(null);
        // An index outside the items, including -1, is logged and the selection left unchanged.
        if (index < 0 || index >= c.Items.Count)
        {
          Diag.LogWarning("Invalid index for ComboBox");
          return;
        }
        // Reset the selected value in the ComboBox
        c.SelectedIndex = index;
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    ///////////////////////////////////////////////////////////////////////////
    // Ultra Dropdown Helpers:
    public static void InitComboHideHandler()
    {
      // Due to a bug in the timer thread safety and garbage collection (Application.Idle works around this)
      // we can't use a timer to poll the combo boxes and see if they are dropped down to see if the user
      // has de-selected the box. Instead we will used the idle notification
      Application.Idle += new EventHandler(Combo.CheckComboWatch);
    }
  }
}
