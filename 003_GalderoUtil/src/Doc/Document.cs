/*
 * Provides the shared base for a document: a DocStore that holds its location, a data store of
 * items created by the subclass, a table of named parts and a dirty flag. The constructor runs
 * InitDocStore before InitItems because the item store is prepared with the store's events. Both
 * call abstract members from the base constructor, before any subclass constructor body has run.
 * Item changes and URI changes both set Dirty, while ClearData empties the items and the store and
 * leaves the document clean with no URI.
 */
#region Using Directives
using System;
using Galdero.Util;
using Galdero.Util.Doc;
#endregion

namespace Galdero.Util.Doc
{

public abstract class Document
  {
  #region Data

  protected AppRoot Root;

  protected DocStore _store;
  protected DocStoreEvents _store_events;
  protected bool _dirty;
  protected bool _usecompression;
  protected Hash _parts;
  protected IDataStore _items;
  
  #endregion

  #region Properties
  public abstract DocType DocType { get; }
  #endregion
  
  #region Construction
  
  /// <summary>
  /// Failures are logged instead of thrown, so a document may end up with a null _items; Empty
  /// copes with that case.
  /// </summary>
  public Document(AppRoot root) 
    {
    #region Exception Handling
    try 
      {
      #endregion

      _items = null;
		  _usecompression = false;
		  Root = root;
		  _parts = new Hash();
		
		  // This is set before InitDocStore, whose URI assignment then marks the document dirty,
		  // so a new document starts dirty.
		  _dirty = false;

		  InitDocStore();

  	  InitItems();

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
    	}
      #endregion
    }
  
  public abstract void NewDocument();
  
  
  #endregion
  
  #region Methods
  
  public DocStore Store
    {
    get { return _store; }
    }
  
  
  public DocStoreEvents StoreEvents
    {
    get { return _store_events; }
    }


  // convenience accessors
  public System.Uri URI
    {
    get 
      {
      if (_store == null)
        return null;
      return _store.URI;
      }
    // Needs a store. Every assignment, including null, fires the change event and marks the
    // document dirty.
    set
      {
      _store.URI = value;
      StoreEvents.UriChangedEvent();
      Dirty = true;
      }
    }
    
    
  public bool Dirty
    {
    get 
      {
      return _dirty;
      }
    set
      {
      _dirty = value;
      // Only a move to clean is logged; Clean's setter changes the same flag without logging.
      if (_dirty == false)
        Diag.LogLine("Setting doc clean");
      }
    }

  public bool Clean
    {
    get 
      {
      return !_dirty;
      }
    set
      {
      _dirty = !value;
      }
    }
    
  public abstract System.Uri DefaultUnsavedURI();
    

  public virtual bool UseCompression
    {
    get 
      {
      return _usecompression;
      }
    }




  public virtual object GetPart(DocParts enpart)
    {
    // Parts are keyed by the enum value's ToString(), so each member of DocParts names one slot.
    return _parts.SafeGetObj(enpart.ToString());
    }
    
    
  protected virtual void SetPart(DocParts enpart, object  obj)
    {
    _parts.SafeSetObj(enpart.ToString(), obj);
    }
  
  
  
	protected virtual void InitDocStore()
	  {
    #region Exception Handling
    try 
      {
      #endregion
    	_store = new DocStore(this.DocType);
    	_store_events = new DocStoreEvents(_store);
    	this.URI = DefaultUnsavedURI();

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return;
    	}
      #endregion
	  }




  public virtual void Close()
    {
    #region Exception Handling
    try 
      {
      #endregion

		  this.ClearData();

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return;
    	}
      #endregion
    }




  public virtual void ClearData()
    {
    #region Exception Handling
    try 
      {
      #endregion

      Items.ClearDS();
    	_store.ClearData();
    	// URI is cleared before Dirty is set to false, because the URI setter would otherwise
    	// leave the document dirty.
    	this.URI = null;
      this.Dirty = false;

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return;
    	}
      #endregion
    }//ClearData




  public virtual bool Empty
    {
    get 
      {
      if (Items == null)
        return true;
      if (Items.Empty)
        return true;
      return false;
      }
    }




  /// <summary>
  /// An empty name is ignored. A relative name is taken from the current folder. A string that is
  /// not a valid URI throws, is logged, and leaves URI unchanged.
  /// </summary>
  public void SetFileURI(string abs_fname)
    {
    #region Exception Handling
    try 
      {
      #endregion

      if (abs_fname == null || abs_fname.Length < 1) 
    	  return;
    	URI = new Uri(System.IO.Path.GetFullPath(abs_fname));

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return;
    	}
      #endregion
    }




  public void SetURI(Uri uri)
    {
    if (uri == null) 
    	return;
    URI = uri;
    }




  public string DisplayName
    {
    get 
      {
      #region Exception Handling
      try 
        {
        #endregion
  
    Uri uri = this.URI;
    if (uri == null)
      return "";
    string disp;
    if (uri.IsFile == true)
      {
      string fpath = uri.LocalPath;
      if (fpath == null || fpath.Length < 1)
        return "";
      disp = System.IO.Path.GetFileNameWithoutExtension(fpath);
      }
    else
      disp = uri.ToString();
    if (disp == null || disp.Length < 1)
      return "";
    return disp;
        #region Exception Handling
        }//try
      catch (Exception ex)
        {
    	  Diag.LogException(ex);
        return "";
    	  }
        #endregion
      }//get
    }




  public IDataStore Items
    {
    get { return _items; }
    }




  protected virtual void InitItems()
    {
    #region Exception Handling
    try 
      {
      #endregion

      _items = CreateDataStore();
      Items.Prep(StoreEvents);
      // Any item change marks the document dirty through UserItemChanged, which subclasses can
      // override.
      Items.Events.ItemChanged += new ItemEvents.Handler(UserItemChanged);

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return;
    	}
      #endregion
    }//InitItems



    
  protected virtual void UserItemChanged(Item item, string param1, string param2)
    {
    Dirty = true;
    }
    
    
  /// <summary>
  /// Called from the base constructor through InitItems.
  /// </summary>
  protected abstract IDataStore CreateDataStore();
  
  
  #endregion
  }//Document




}//namespace
