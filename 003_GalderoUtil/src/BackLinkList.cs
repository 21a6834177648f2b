using System;
using System.Text;
using System.Collections;

using System.Windows.Forms;

namespace Galdero.Util
{
  /// <summary>
  /// Link label listing the items that refer back to the host's current edit item; each shown name
  /// is a link whose data is that Item.
  /// </summary>
  public class BackLinkList : LinkLabel
  {
    #region misc data
    protected AppRoot _root = null;

    protected string _strtable = null;
    protected string _strrel = null;

    // The list from which to get back references:
    protected IDataStore _items = null;
    
    protected IBackLinkHost _host = null;

    protected string[] _backrefs = null;
    #endregion

    public BackLinkList()
    {
    }

    #region public access
    public AppRoot Root
    {
      get { return _root; }
      set { _root = value; }
    }

    public Item CurEditItem
    {
      get 
      {
        if (_host == null)
          return null;
        return _host.CurEditItem;
      }
    }
    #endregion

    #region init\reset lang
    /// <summary>
    /// Fields are stored even when host is null, but then no change event is hooked and Sanity
    /// stays false, so nothing is ever listed.
    /// </summary>
    public void Init(IBackLinkHost host, AppRoot root, IDataStore items, string strtable, string strrel)
    {
      try
      {
        _root = root;

        _items = items;
        _strtable = strtable;
        _strrel = strrel;

        _host = host;
        if (host == null)
          return;

        // So we know when the BackRef list needs updating due to a new item being loaded in the 
        // edit window.
        host.EditItemChanged += new EventHandler(EditItemChanged);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public virtual void ResetLang()
    {
      try
      {
        Clear();
        // Rebuilds the list so the empty-list text and the names come out in the new language.
        EditItemChanged();
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }      
    }

    /// <summary>
    /// Shows the host's "no references" text, or an empty string without a host, and drops all
    /// links.
    /// </summary>
    public virtual void Clear()
    {
      try
      {
        // Show something in the UI:
        string strnorefs = "";
        if (_host != null)
          strnorefs = _host.BackRefNoRefs;
        if (strnorefs == null)
          strnorefs = "";
        Text = strnorefs;
        Links.Clear();
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
    #endregion

    // The user has changed the 'current' item of interest by changing the item in the edit info window.
    // We need to update the back ref list in the backrefs view.
    protected void EditItemChanged(object sender, EventArgs ea)
    {
      try
      {
        EditItemChanged();
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    #region back refs to ui
    // This can be made virtual and overriden for special backlink lists, like backlastmodlist
    public virtual void EditItemChanged()
    {
      try
      {
        BackRefsToUI();
      }

      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    // Add links to the backrefs by using LinkLabel.Links.Add() to indicate their beginning and end.
    // The displayed text then contains plain old text labels separated by the host's separator.
    protected virtual void BackRefsToUI()
    {
      try
      {
        Clear();

        // If no item or nothing in the store, must be first time through, or no document loaded. 
        // The references stay cleared.
        if (!Sanity)
        {
          return;
        }
        
        // Retrieve the backlinks from the current item of interest:
        _backrefs = _items.FindCachedBackMappings(CurEditItem, _strtable, _strrel);
        
        if (_backrefs == null || _backrefs.Length < 1)
        {
          return;
        }

        // The words we display are those read from each of the back reference objects.
        StringBuilder disp = new StringBuilder();
        // Every link offset below is measured after this prefix.
        disp.Append(_host.BackRefPre);

        // When we load each of the actual entities, we find out the displayed string, which we
        // use in the Length calculations and which we concat to the disp:
        ArrayList links = new ArrayList();
        bool bneedproc = false;
      
        for (int i = 0; i < _backrefs.Length; i ++)  
        {
          string tmp = _backrefs[i];

          // Back references name items by key; keys with no item, or whose item isn't displayable,
          // are skipped.
          Item item = _items.GetItem(tmp);

          // Process back relations if the item isn't deleted:
          if (item != null && item.DisplayableHint)
          {
            // Doing this here prevents invalid back ref items from being displayed as links
            string disp_link = _host.FigureBackRefDisplay(item);

            // Do we have a valid text display?
            // Don't put the seps where we have empty display elements, since we don't put any link.
            if (disp_link != null && disp_link.Length >= 1)
            {
              // The separator goes only between shown names, so skipped or empty entries leave no
              // stray separators.
              if (bneedproc)
                // User supplied separator
                disp.Append(_host.BackRefDisplaySep);

              // Start is where the name begins after any separator, and the end is start plus name
              // length: with prefix "Refs: " (6 chars) and name "Alpha", the link covers 6 to 11.
              int iprespos = disp.Length;
              int ipostpos = disp.Length + disp_link.Length;
              LinkData ld = new LinkData(iprespos, ipostpos, item);
              links.Add(ld);

              disp.Append(disp_link);
            
              // Adding separator at the beginning A,B,etc, not A,B,etc,
              bneedproc = true;
            }
          }
        }
        
        // Transfer output disp string. This prevents modification of the Text
        // when in the process of building the links.
        Text = disp.ToString();

        if (links.Count < 1)
          return;

        // Add links after; Links.Add takes a start and a length
        foreach (LinkData ld in links)
          Links.Add(ld.Start, ld.End - ld.Start, ld.Data);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    /// <summary>
    /// False when there is no host, edit item, non-empty store, or loaded user document; the list
    /// then stays cleared.
    /// </summary>
    protected virtual bool Sanity
    {
      get
      {
        if (_host == null)
          return false;

        if (CurEditItem == null)
          return false;
      
        if (_items == null)
          return false;

        if (_items.Empty)
          return false;

        if (_root == null)
          return false;

        if (_root.DocMgr == null)
          return false;

        if (!_root.DocMgr.HasUserDoc)
          return false;
      
        return true;
      }
    }
    #endregion
  }

  public struct LinkData
  {
    public int Start;
    public int End;
    public Object Data;

    public LinkData(int start, int end, object data)
    {
      Start = start;
      End = end;
      Data = data;
    }
  }
}
