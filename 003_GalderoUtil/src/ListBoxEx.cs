/*
 * List box whose items draw themselves, sort in place and show resize handles. Drawing is handed
 * to each item through IOwnerDrawItem. Sorting compares the items as IComparable and rewrites only
 * the tail that changed. A lazily created Resizing helper starts its timer on every resize and
 * paints the handles while it is active. The IControl members forward to the matching Control
 * members so other code can treat this list generically.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

namespace Galdero.Util
{
	public class ListBoxEx : ListBox, IControl
	{
    #region data
    public AppRoot Root
    {
      get {return _root;}
      set {_root = value;}
    }
    protected AppRoot _root = null;
    private ArrayList _sortme = null;
    // Also used as the generic control resizing onpaint helper, mainly to draw the 'handles'
    // that stretch the control in realtime.
    protected Resizing _resizing_helper = null;
    #endregion

		/// <summary>
		/// OwnerDrawFixed makes the list raise OnDrawItem for each visible item at one fixed
		/// height.
		/// </summary>
		public ListBoxEx()
		{
      // Items draw themselves via IOwnerDrawItem.DrawItem()
      DrawMode = DrawMode.OwnerDrawFixed;
		}

    #region draw items
    protected override void OnDrawItem(DrawItemEventArgs dea)
    {
      try
      {
        base.OnDrawItem (dea);

        int index = dea.Index;
        // The index can be -1 or stale, for instance while the list is empty, so it is
        // range-checked before Items is indexed.
        if (index < 0 || index >= Items.Count)
          return;

        // Call the instance drawing function to draw it's display.
        object o = Items[index];
        if (o == null)
          return;

        // Items that do not implement IOwnerDrawItem get only the base drawing.
        IOwnerDrawItem oi = o as IOwnerDrawItem;
        if (oi == null)
          return;
        oi.DrawItem(dea);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    #endregion

    #region sorting
    private ArrayList SortMe
    {
      get
      {
        if (_sortme == null)
          _sortme = new ArrayList();
        return _sortme;
      }
    }

    public void DoSort()
    {
      Sort();
    }

    /// <summary>
    /// Every item must implement IComparable; otherwise the foreach cast throws, the exception is
    /// logged and Items stay unchanged.
    /// </summary>
    protected override void Sort()
    {
      try
      {
        if (Items == null)
          return;
        if (Items.Count < 1)
          return;

        SortMe.Clear();
        foreach (IComparable pg in Items)
          SortMe.Add(pg);
        SortMe.Sort();

        // Finds the first position where the sorted copy differs by reference. For example [A, C,
        // B] sorts to [A, B, C], so spot is 1 and only Items[1] and Items[2] are rewritten.
        int spot = -1;
        for (int i = 0; i < SortMe.Count; i++)
        {
          if (SortMe[i] != Items[i])
          {
            spot = i;
            break;
          }
        }

        // A spot of -1 means the list was already in order, so no item is written.
        if (spot < 0)
          // All good:
          return;

        // Splay from the 'change' point.
        // We know the ones up to the spot are good.
        for (int j = spot; j < SortMe.Count; j++)
          Items[j] = SortMe[j];

        SortMe.Clear();
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    #endregion

    #region resizing of control
    protected override void OnPaint(PaintEventArgs pea)
    {
      base.OnPaint (pea);
      // Handles are painted over the list only while the helper reports itself active.
      if (Resizing.Active)
        Resizing.OnPaint(pea);
    }

    protected override void OnResize(EventArgs ea)
    {
      try
      {
        base.OnResize (ea);
        // Each size change restarts the helper's timer, which drives the live handle drawing.
        Resizing.StartResizeTimer();
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    #endregion   

    protected Resizing Resizing
    {
      get
      {
        // Created on first use and bound to this control, so the constructor needs no helper.
        if (_resizing_helper == null)
          _resizing_helper = new Resizing(this);
        return _resizing_helper;
      }
    }

    // This is for accessing the protected membership of ListBox from
    // Resizing class.
    public void UpdateStyle(ControlStyles styles, bool val)
    {
    	// SetStyle is protected on Control; this wrapper lets the Resizing helper change styles.
    	SetStyle(styles, val);
    }

    #region Implementation of IControl
    public virtual void ResetLang()
    {
      Resizing.ResetLang();
    }

    /// <summary>
    /// The explicit IControl members simply forward to the inherited Control members.
    /// </summary>
    int IControl.Top
    {get {return Top;}}

    int IControl.Left
    {get {return Left;}}

    int IControl.Width
    {get {return Width;}}

    int IControl.Height
    {get {return Height;}}

    System.Drawing.Point IControl.Location
    {
      get {return Location;}
      set {Location = value;}
    }
    System.Drawing.Rectangle IControl.Bounds
    {get { return Bounds;}}

    void IControl.Invalidate()
    {
      Invalidate();
    }

    void IControl.Update()
    {
      Update();
    }

    void IControl.SuspendLayout()
    {
      SuspendLayout();
    }

    void IControl.ResumeLayout()
    {
      ResumeLayout();
    }
    #endregion
  }
}
