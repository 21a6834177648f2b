namespace Galdero.Util
{
  using Galdero.Compress;
  using System;
  using System.Collections;
  using System.Runtime.CompilerServices;

  using Infragistics.Win.UltraWinGrid;

/// <summary>
/// Container for Item Bags
/// </summary>
public class ItemBagCache
  {
  // Access to the current item being edited
  protected Item _curedititem = null;
  /// <summary>
  /// Get the current item being edited.
  /// </summary>
  /// <value>_edittab.CurEditItem, where _edittab is non-null, otherwise null.</value>
  public Item CurEditItem 
    {
    get 
      {
      // With no edit tab there is no current item, so UpdateBag clears the bag and HandleRow hides
      // every row.
      if (_edittab == null)
	{
	return null;
	} // end if
      return (_edittab.CurEditItem);
      }
    } // end property CurEditItem

  /// <summary>
  /// Construct an ItemBagCache object associated with the 
  /// specified edit tab, table, and table relationship.
  /// 
  /// An edit tab is an edit tab object (tab with a grid and 
  /// list in it).  If you are running a cache for a contact 
  /// phone grid, for instance, the cached item will likely be 
  /// either an animal contact, or a senior contact -- they are 
  /// the only types of edit tabs the contacts grid can display.  
  /// Whatever the cached item is, will become the current item 
  /// in the respective edit tab.
  /// 
  /// This would be either an animal contact tab, or a senior 
  /// contact tab.
  /// 
  /// The table and table relationship specifies the table in the 
  /// specified edit tab's current item that contains items we will 
  /// want to cache.  For a contact phone grid, then, this will be 
  /// the contact phone table (the alternative would have been contact 
  /// name).  And the table relationship will be the contact->phone 
  /// relationship (as opposed to, say, the contact->names one).
  /// 
  /// The parameters to this ctor fully define what is to be cached.
  /// </summary>
  /// <param name="edittab">The tab we will access.</param>
  /// <param name="table">The table in that tab to get item GUIDs from...</param>
  /// <param name="rel">...using this relationship specifier.</param>
  public ItemBagCache (EditTabWithList edittab, string table, string rel)
    {
    _edittab = edittab;
    _table = table;
    _rel = rel;
    }

  /// <summary>
  /// Private event handler object.
  /// </summary>
  private EventHandler _updated = null;
  /// <summary>
  /// Event notification to (perhaps) update dependent clients. 
  /// Fired when UpdateBag() has done its job.  
  /// Hook your event method code into this to cache dependent 
  /// stuff (then again, isn't that what this object is designed 
  /// to do in the first place?).
  /// </summary>
  public event EventHandler Updated
    {
    [MethodImpl(MethodImplOptions.Synchronized)]
    add { _updated+=value; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    remove { _updated-=value; }
    }
  
  protected EditTabWithList _edittab = null;
  protected string _table = null;
  protected string _rel = null;

  protected StringBag _bag = null;
  // Return a reference to the bag, creating it if necessary
  public StringBag Bag 
    {
    get 
      {
      if (_bag == null)
        {
        _bag = new StringBag();
        }
      return (_bag);
      }
    } // end bag
  
  // Dirty flag
  protected bool _dirty = true;
  /// <summary>
  /// Setting Dirty to true empties the bag at once; setting it to false leaves the contents alone.
  /// </summary>
  public bool Dirty
    {
    get { return (_dirty); }
    set 
      {
      _dirty = value;
      if (_dirty == true)
        // All cache items are now in the `dirty' state --- 
        // Pitch 'em out.
        Bag.Clear();
      }
    } // end Dirty

  /// <summary>
  /// Update the cache, and fire an event to notify others 
  /// (if there are others that are hooking into our event, and 
  /// if our object cares about the notification) that we 
  /// have updated.
  /// </summary>
  public void UpdateBag ()
    {
    try
      { 
      // Not dirty anymore
      Dirty = false;
      // Dirty is cleared before the list is read, so a failure below still counts as updated and
      // HandleRow will not retry until Dirty is set again.
      if (CurEditItem != null)
        {
        ArrayList alist = CurEditItem.GetList(_table, _rel);
        // An empty or null list falls through to Clear, so the bag never keeps GUIDs from a
        // previous item.
        if (alist != null && alist.Count >= 1)
          {
          Bag.Put(alist);
          return;
          }
        } // end if CurItem != null
      // Clear
      Bag.Clear();
      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    finally 
      {
      // Runs in finally, so listeners are told of an update even after an exception or the early
      // return.
      if (_updated != null)
        {
        _updated(this, EventArgs.Empty);
        }
      }
    } // end UpdateBag

  // Handle a row in the operation seen thru the event 
  // method
  public void HandleRow(Item item, UltraGridRow row)
    {
    try
      {
      // Null item or row leaves the row untouched and does not refresh the bag.
      if (item == null)
        {
        return;
        }
      if (row == null)
        {
        return;
        }

      // Update bag if dirty
      if (Dirty == true)
        {
        UpdateBag();
        }

      // Determine if OK to show
      if (!Bag.Contains(item.GUID))
        {
        // Hide them all
        row.Hidden = true;
        row.Selected = false;
        } // end if !Bag.Contains

      } // end try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      } // end catch
    } // end HandleRow

  } // end class ItemBagCache
} // end namespace Util
