/*
 * Sorts, tracks and selects items held in a data store. Comparers order Item objects, or guid
 * strings resolved through an IDataStore, either by one text column or by a scene column split
 * into number and text. The guid comparers resolve each guid to an Item and hand off to their base
 * comparer, which reads the column values. DataStoreItem reads and writes one item's attributes,
 * lifecycle flags, lists and display text through its store, and returns a neutral default when it
 * has no store. ItemSel keeps a state of All, None or Named, plus a bag of guids used only in the
 * Named state; its permission properties ask each selected item.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Xml.Serialization;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;
using Galdero.Compress;

namespace Galdero.Util
{
/// <summary>
/// Orders Item objects by one string attribute read with GetStringAttr from the given table and
/// column. Non-empty values are compared with string.CompareTo, which is culture-sensitive; any
/// exception is logged and the pair is treated as equal.
/// </summary>
public class
ItemAlphaComparer : IComparer
{
	protected string StrTable = null;
	protected string StrColumn = null;

	public
	ItemAlphaComparer( string str_table, string str_column )
	{
		this.StrTable = str_table;
		this.StrColumn = str_column;
	}

	public virtual int
	Compare( object A, object B )
	{
		try
		{
			Item a = A as Item;
			Item b = B as Item;

			if (a == null && b == null) { return 0; }
			// A null or non-Item argument counts as less than a real item, so such entries gather
			// at the start of an ascending sort.
			if (a == null) { return -1; }
			if (b == null) { return +1; }

			string str_a = a.GetStringAttr( this.StrTable,
				this.StrColumn );
			string str_b = b.GetStringAttr( this.StrTable,
				this.StrColumn );

			// Null and empty attribute values are equal to each other and less than any text, so
			// "" sorts before "A".
			if ((str_a == null || str_a.Length < 1) &&
				(str_b == null || str_b.Length < 1)) { return 0; }
			if (str_a == null || str_a.Length < 1) { return -1; }
			if (str_b == null || str_b.Length < 1) { return +1; }

			return str_a.CompareTo( str_b );
		}
		catch (Exception ex)
		{
			// Returning 0 lets the sort carry on, treating the failing pair as equal instead of
			// aborting.
			Diag.LogException( ex );
			return 0;
		}
	}
}


/// <summary>
/// Sorts guid strings instead of items: each guid is resolved through the store, and the resulting
/// items are ordered by the base class's attribute rule.
/// </summary>
public class
ItemGuidAlphaComparer : ItemAlphaComparer
{
	private IDataStore Items = null;

	public
	ItemGuidAlphaComparer( IDataStore items, string str_table,
	string str_column ) : base( str_table, str_column )
	{
		this.Items = items;
	}


	public override int
	Compare( object A, object B )
	{
		try
		{
			// Without a store every pair compares equal, which leaves their relative order to the
			// sort algorithm.
			if (this.Items == null) { return 0; }
			string guid_a = A as string;
			string guid_b = B as string;

			// A non-string argument becomes a null guid; whatever GetItem returns is passed on,
			// and a null item sorts first in the base comparison.
			Item a = this.Items.GetItem( guid_a );
			Item b = this.Items.GetItem( guid_b );

			return base.Compare( a, b );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return 0;
		}
	}
}




// compares bare scene strings: first by their leading number,
// then by the alphabetic part that follows it

public class
SceneComparer : IComparer
{
	public virtual int
	Compare( object objA, object objY )
	{
		try
		{
			string A = objA as string;
			string Y = objY as string;

			bool evil_empty_string;
			// Null or empty inputs are settled by UtilMisc.CheckEmptyStringsForComparer before any
			// parsing happens.
			int cockamamie_results =
				UtilMisc.CheckEmptyStringsForComparer(
					A, Y, out evil_empty_string );

			// When the helper reports an empty input, its result is final and neither string is
			// decomposed.
			if (evil_empty_string)
			{
				return cockamamie_results;
			}

			int num_a, num_y;
			string str_a, str_y;

			UtilMisc.DecomposeIntAndAlpha( A, out num_a, out str_a );
			UtilMisc.DecomposeIntAndAlpha( Y, out num_y, out str_y );

			// The numeric parts are compared as integers, so with numbers 3 and 12 the 3 sorts
			// first, even though "12" precedes "3" as text.
			if (num_a != num_y)
			{
				return num_a.CompareTo( num_y );
			}

			// Only when the numbers tie does the remaining text decide, and a null remainder is
			// treated as empty so it sorts before any letter.
			if (str_a == null) { str_a = ""; }
			if (str_y == null) { str_y = ""; }
			return str_a.CompareTo( str_y );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return 0;
		}
	}
}

	

// this is used to sort items by 2 key columns, where one
// key is numeric and one is alphabetic

public class
ItemSceneComparer : SceneComparer
{
	/// <summary>
	/// The scene column is compared with the number-then-text rule, and the alpha column breaks
	/// ties with plain string comparison.
	/// </summary>
	protected string StrTable = null;
	protected string StrSceneColumn = null;
	protected string StrAlphaColumn = null;

	public
	ItemSceneComparer( string str_table, string str_scene_column,
	string str_alpha_column )
	{
		this.StrTable = str_table;
		this.StrSceneColumn = str_scene_column;
		this.StrAlphaColumn = str_alpha_column;
	}

	public override int
	Compare( object A, object B )
	{
		try
		{
			Item a = A as Item;
			Item b = B as Item;

			if (a == null && b == null) { return 0; }
			if (a == null) { return -1; }
			if (b == null) { return +1; }

			string str_scene_a = a.GetStringAttr(
				this.StrTable, this.StrSceneColumn );
			if (str_scene_a == null) { str_scene_a = ""; }
			string str_scene_b = b.GetStringAttr(
				this.StrTable, this.StrSceneColumn );
			if (str_scene_b == null) { str_scene_b = ""; }

			// base.Compare is a non-virtual call into SceneComparer's string logic. Calling
			// Compare here would re-enter this override, which would see both strings as non-Items
			// and return 0.
			int collation = base.Compare( str_scene_a, str_scene_b );
			if (collation != 0) { return collation; }


			string str_a = a.GetStringAttr( this.StrTable,
				this.StrAlphaColumn );
			// Null secondary values become empty, so when the scene values tie, an item with no
			// alpha value sorts before one with text.
			if (str_a == null) { str_a = ""; }
			string str_b = b.GetStringAttr( this.StrTable,
				this.StrAlphaColumn );
			if (str_b == null) { str_b = ""; }

			return str_a.CompareTo( str_b );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return 0;
		}
	}
}

/// <summary>
/// Resolve guids an extract data from the scene items.
/// </summary>
public class
ItemGuidSceneComparer : ItemSceneComparer
{
	/// <summary>
	/// Store used to turn each guid argument into an Item before the scene and alpha columns are
	/// compared.
	/// </summary>
	private IDataStore Items = null;

	public
	ItemGuidSceneComparer( IDataStore items, string str_table,
	string str_scene_column,
	string str_alpha_column ) : base( str_table, str_scene_column,
		str_alpha_column )
	{
		this.Items = items;
	}

	public override int
	Compare( object A, object B )
	{
		try
		{
			if (this.Items == null) { return 0; }
			string guid_a = A as string;
			string guid_b = B as string;

			Item a = this.Items.GetItem( guid_a );
			Item b = this.Items.GetItem( guid_b );

			// This goes to ItemSceneComparer, which in turn calls SceneComparer, so a guid pair
			// passes through store lookup, then the scene column, then the alpha column.
			return base.Compare( a, b );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return 0;
		}
	}
}




/// <summary>
/// Holds one multicast ItemChanged event whose handlers receive an item and two string parameters.
/// </summary>
public class
ItemEvents
{
	public delegate void Handler( Item item, string param1,
			string param2 );
	public event Handler ItemChanged;

	public void
	FireEvent( Item item, string param1, string param2 )
	{
		// Invoking the event with no subscribers would throw NullReferenceException, so this check
		// makes firing with no listeners do nothing; subscribed handlers run synchronously on the
		// caller's thread.
		if (ItemChanged != null)
		{
			ItemChanged( item, param1, param2 );
		}
	}
}




/// <summary>
/// An Item backed by a DataStore. The guid identifies the item in the store, and the common row
/// holds generic columns such as the item type and the hidden, read-only, removed and purged flags.
/// </summary>
public class
DataStoreItem : Item
{
	private string _guid;
	private DataStore _ds;
	private DataRow _row;
	/// <summary>
	/// Cached property descriptions, built by ResetProps for one root and display schema and
	/// rebuilt by AssureProps when either changes.
	/// </summary>
	protected ItemProps _itemprops;


	public string GUID
	{
		get
		{
			return this._guid;
		}
	}

	protected DataStore DS
	{
		get
		{
			return this._ds;
		}
	}

	/// <summary>
	/// ItemType and the flag properties read and write this row directly instead of looking the
	/// guid up in the store, so replacing it redirects them.
	/// </summary>
	public DataRow CommonRow
	{
		get
		{
			return this._row;
		}

		set
		{
			this._row = value;
		}
	}

	public
	DataStoreItem( DataStore ds, string guid,
			DataRow commonrow )
	{
		this._guid = guid;
		this._ds = ds;
		this._row = commonrow;
	}

	public IDataStore Container
	{
		get
		{
			return this.DS;
		}
	}

	public bool
	HasTableEntry( string strtable )
	{
		if (this.DS == null) { return false; }
		return this.DS.HasTableEntry( this.GUID, strtable );
	}


	public void
	SetAttr( string strtable, string subkey, object val )
	{
		if (this.DS == null) { return; }
		// Writes through Row.SetAttr with the store, table and guid; without a store the write is
		// silently dropped.
		Row.SetAttr( this.DS, strtable, this.GUID, subkey, val );
	}

	public object
	GetAttr( string strtable, string subkey )
	{
		if (this.DS == null) { return null; }
		return this.DS.GetAttr( this.GUID, strtable, subkey );
	}

	public string
	GetStringAttr( string strtable, string subkey )
	{
		// Each typed getter returns a neutral default (empty string, false, null or
		// DateTime.MinValue) when the item has no store, so a caller cannot tell a missing store
		// from an empty value.
		if (this.DS == null) { return ""; }
		return this.DS.GetStringAttr( this.GUID, strtable, subkey );
	}

	public bool
	GetBoolAttr( string strtable, string subkey )
	{
		if (this.DS == null) { return false; }
		return this.DS.GetBoolAttr( this.GUID, strtable, subkey );
	}

	public bool
	GetDateTimeAttr( string strtable, string subkey,
			out DateTime dt )
	{
		// dt is assigned before the store check because an out parameter must be set on every
		// return path.
		dt = DateTime.MinValue;

		if (this.DS == null) { return false; }
		return this.DS.GetDateTimeAttr( this.GUID, strtable,
				subkey, out dt );
	}

	public string
	GetDateTimeAttrAsShortDateString( AppRoot root,
	string strtable, string subkey )
	{
		if (this.DS == null) { return ""; }
		return this.DS.GetDateTimeAttrAsShortDateString( root, this.GUID,
				strtable, subkey );
	}

	public string
	GetDateTimeAttrAsLongDateString( AppRoot root,
	string strtable, string subkey )
	{
		if (this.DS == null) { return ""; }
		return this.DS.GetDateTimeAttrAsLongDateString( root,
				this.GUID, strtable, subkey );
	}

	public Item
	GetLink( string strtable, string subkey )
	{
		// Treats the string attribute as the guid of another item. The store's own lookup is tried
		// first, and the root is asked only if that gives null; an empty link or any exception
		// yields null.
		try
		{
			if (this.DS == null) { return null; }
			
			string link = GetStringAttr( strtable, subkey );
			if (link == null || link.Length < 1) { return null; }

			// try closed-dataset method
			Item link_thing = DS.GetItem( link );
			if (link_thing != null) { return link_thing; }

			// try open-dataset method
			link_thing = DS.Root.FindItem( link );
			return link_thing;
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return null;
		}
	}

	public bool
	AttrEquals( string strtable, string subkey, object testval )
	{
		if (this.DS == null) { return false; }
		object val = GetAttr( strtable, subkey );
		if (val == null)
		{
			// A missing attribute matches only a null test value.
			if (testval == null) { return true; }
			return false;
		}

		// object.Equals compares type as well as value, so a stored int 1 does not equal a testval
		// of long 1.
		if (object.Equals( testval, val )) { return true; }

		return false;
	}

	public DeepHash
	CopyAttrs()
	{
		if (this.DS == null) { return null; }
		// Returns whatever DeepHash the store builds for this guid with GetItemFull, or null
		// without a store.
		DeepHash deep = DS.GetItemFull( this.GUID );
		return deep;
	}

	public void
	SetAttrs( DeepHash deep )
	{
		try
		{
			if (deep == null) { return; }

			// The outer keys are table names and the values are Hash maps of subkey to value; each
			// inner pair is written with SetAttr.
			IDictionaryEnumerator table_enum = deep.GetDictEnumerator();
			while (table_enum.MoveNext())
			{
				string strtable = table_enum.Key as string;
				// Entries with an empty table name, or a value that is not a Hash, are skipped
				// rather than failing the whole copy.
				if (strtable == null || strtable.Length < 1)
				{
					continue;
				}

				Hash temphash = table_enum.Value as Hash;
				if (temphash == null)
				{
					continue;
				}

				IDictionaryEnumerator item_enum =
						temphash.GetDictEnumerator();
				while (item_enum.MoveNext())
				{
					string subkey = item_enum.Key as string;
					if (subkey == null || subkey.Length < 1)
					{
						continue;
					}

					object val = item_enum.Value;

					SetAttr( strtable, subkey, val );
				}
			}
		}
		catch (Exception ex)
		{
			// An exception stops the walk, but attributes written before it stay written.
			Diag.LogException( ex );
		}
	}

	public string
	ItemType
	{
		get
		{
			if (this.DS == null) { return null; }
			return Row.GetStringAttr( CommonRow,
					"t_common_10_item_type" );
		}
	}

	public bool
	CanRemove
	{
		get
		{
			if (this.DS == null) { return false; }

			// These flag checks run before CanRemoveHelper, so a removed, read-only or purged item
			// is refused without asking the helper.
			if (Removed) { return false; }
			if (Readonly) { return false; }
			if (Purged) { return false; }
			return CanRemoveHelper.Invoke( this );
		}
	}

	public bool
	CanPurge
	{
		get
		{
			if (this.DS == null) { return false; }

			// Purging is only possible after removal, so an item goes live, then Removed, then
			// Purged.
			if (!Removed) { return false; }
			if (Readonly) { return false; }
			if (Purged) { return false; }
			return CanPurgeHelper.Invoke( this );
		}
	}

	public bool
	CanCut
	{
		get
		{
			if (this.DS == null) { return false; }

			if (Removed) { return false; }
			if (Readonly) { return false; }
			if (Purged) { return false; }
			return CanCutHelper.Invoke( this );
		}
	}

	public bool
	CanCopy
	{
		get
		{
			if (this.DS == null) { return false; }

			// Unlike cut and remove, copying does not check Readonly, so read-only items can still
			// be copied.
			if (Removed) { return false; }
			if (Purged) { return false; }
			return CanCopyHelper.Invoke( this );
		}
	}

	public bool
	CanPaste
	{
		get
		{
			if (this.DS == null) { return false; }

			// Pasting rules out only purged items here; removed and read-only items are left to
			// CanPasteHelper.
			if (Purged) { return false; }
			return CanPasteHelper.Invoke( this );
		}
	}

	public bool
	Hidden
	{
		get
		{
			if (this.DS == null) { return false; }
			return Row.GetBoolAttr( CommonRow,
					"t_common_10_ishidden" );
		}

		set
		{
			if (this.DS == null) { return; }
			Row.SetAttr( this.DS, CommonRow,
					"t_common_10_ishidden", value );
		}
	}

	public bool
	Readonly
	{
		get
		{
			if (this.DS == null) { return false; }
			return Row.GetBoolAttr( CommonRow,
					"t_common_10_isreadonly" );
		}

		set
		{
			if (this.DS == null) { return; }
			Row.SetAttr( this.DS, CommonRow,
					"t_common_10_isreadonly", value );
		}
	}

	public bool
	Removed
	{
		get
		{
			if (this.DS == null) { return false; }
			return Row.GetBoolAttr( CommonRow,
					"t_common_10_isremoved" );
		}

		set
		{
			if (this.DS == null) { return; }
			Row.SetAttr( this.DS, CommonRow,
					"t_common_10_isremoved", value );
		}
	}

	public bool
	Purged
	{
		get
		{
			if (this.DS == null) { return false; }
			return Row.GetBoolAttr( CommonRow,
					"t_common_10_ispurged" );
		}

		set
		{
			if (this.DS == null) { return; }
			Row.SetAttr( this.DS, CommonRow,
					"t_common_10_ispurged", value );
		}
	}


	/// <summary>
	/// A hint to the controlling program regarding whether or not
	/// a non-specialized generic gui can display this item in a list,
	/// tree, or other essentially linear container.
	///
	/// Removed and hidden items return false.
	/// </summary>
	public bool
	DisplayableHint
	{
		get
		{
			try
			{
				if (this.DS == null) { return false; }

				if (Removed) { return false; }
				if (Hidden) { return false; }

				return true;
			}
			catch (Exception ex)
			{
				Diag.LogException( ex );
				return false;
			}
		}
	}

	/// <summary>
	/// Column whose property supplies the item's display text. It is computed by FigureDisplayCol
	/// and reused while it stays non-empty, even if a later call passes a different dispinfo.
	/// </summary>
	protected string DisplayCol = null;
	protected void
	FigureDisplayCol( Layout.SchemaDisp dispinfo )
	{
		if (this.DS == null) { return; }

		this.DisplayCol = UtilMisc.FigureDisplayCol( this,
			dispinfo );
	}

	public string
	Display( string prop, AppRoot root, Layout.SchemaDisp dispinfo )
	{
		try
		{
			// Looks up one named property in the cached ItemProps, which AssureProps rebuilds
			// first if the root or schema changed; an unknown property gives an empty string.
			if (prop == null || prop.Length < 1) { return ""; }
			if (root == null) { return ""; }
			if (dispinfo == null) { return ""; }

			AssureProps( root, dispinfo );

			PropDescBase filler = Props.FindProp( prop )
					as PropDescBase;
			if (filler == null) { return ""; }

			return filler.DisplayableString;
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return "";
		}
	}

	public string
	Display( AppRoot root, Layout.SchemaDisp dispinfo )
	{
		try
		{
			if (this.DS == null) { return ""; }

			// Display text comes from the schema's preferred column if possible, then from
			// UtilMisc.FigureDisplayFallback, and finally from the raw item type.
			if (root != null && dispinfo != null)
			{
				if (this.DisplayCol == null ||
						this.DisplayCol.Length < 1)
				{
					FigureDisplayCol( dispinfo );
				}

				if (this.DisplayCol != null &&
						this.DisplayCol.Length >= 1)
				{
					AssureProps( root, dispinfo );

					if (Props != null)
					{
						PropDescBase preferred =
							Props.FindProp(
								this.DisplayCol )
							as PropDescBase;

						if (preferred != null)
						{
							string ret = preferred.
								DisplayableString;
							// An empty string from the preferred column falls through to the
							// fallback instead of being returned.
							if (ret != null &&
								ret.Length >= 1)
							{
								return ret;
							}
						}
					}
				}
			}

			string result = UtilMisc.FigureDisplayFallback( this, root,
				dispinfo );
			if (result == null || result.Length < 1)
			{
				Diag.LogWarning( "Can't find fallback string " +
						"for item " + this.GUID +
						", returning item type " +
						this.ItemType.ToString() );
				// Used as a last resort when neither the preferred column nor the fallback gives
				// any text.
				result = this.ItemType;
			}

			return result;
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return "";
		}
	}


	public ArrayList
	GetList( string strtable, string strrel )
	{
		if (this.DS == null) { return null; }
		// The list methods forward to the store with this item's guid as the parent of a named
		// relation in the given table.
		return this.DS.GetList( this.GUID, strtable, strrel );
	}

	public void
	SetList( string strtable, string strrel, string[] childguids,
	bool order_matters )
	{
		if (this.DS == null) { return; }
		DS.SetList( this.GUID, strtable, strrel, childguids,
				order_matters );
	}

	public void
	SetList( string strtable, string strrel, string[] childguids )
	{
		if (this.DS == null) { return; }
		DS.SetList( this.GUID, strtable, strrel, childguids );
	}

	public void
	AddToList( string strtable, string strrel, string[] childguids )
	{
		if (this.DS == null) { return; }
		DS.AddToList( this.GUID, strtable, strrel, childguids );
	}

	public void
	AddToList( string strtable, string strrel, string childguid, bool checkdupes )
	{
		if (this.DS == null) { return; }
		DS.AddToList( this.GUID, strtable, strrel, childguid, checkdupes );
	}

	public void
	RemoveFromList( string strtable, string strrel, string childguid, bool checkdupes )
	{
		if (this.DS == null) { return; }
		DS.RemoveFromList( this.GUID, strtable, strrel, childguid, checkdupes );
	}

	public void
	ClearList( string strtable, string strrel )
	{
		if (this.DS == null) { return; }
		DS.ClearList( this.GUID, strtable, strrel );
	}

	public bool
	ListContains( string strtable, string strrel, string childguid )
	{
		if (this.DS == null) { return false; }
		return DS.ListContains( this.GUID, strtable, strrel, childguid );
	}

	public void
	ListCleanDupes( string strtable, string strrel )
	{
		if (this.DS == null) { return; }
		DS.ListCleanDupes( this.GUID, strtable, strrel );
	}


	public ItemProps
	Props
	{
		get
		{
			// Null until ResetProps or AssureProps has run, and always null when the item has no
			// store.
			if (this.DS == null) { return null; }
			return this._itemprops;
		}
	}

	public void
	ResetProps( AppRoot root, Layout.SchemaDisp dispinfo )
	{
		if (this.DS == null) { return; }
		this._itemprops = new ItemProps( root, dispinfo, this );
	}

	public void
	AssureProps( AppRoot root, Layout.SchemaDisp dispinfo )
	{
		if (this.DS == null) { return; }
		if (root == null) { return; }
		if (dispinfo == null) { return; }

		// Root and dispinfo are compared by reference through object casts, which bypasses any
		// overloaded equality, so an equal but different instance still triggers a rebuild.
		if (        this._itemprops != null &&
				(object) this._itemprops.Root == (object) root &&
				(object) this._itemprops.DispInfo == (object) dispinfo) { return; }

		ResetProps( root, dispinfo );
	}

	public void
	ResetLang( AppRoot root, Layout.SchemaDisp dispinfo )
	{
		if (this.DS == null) { return; }
		// Rebuilds only props that were built before; items whose props were never built stay
		// without them.
		if (this._itemprops == null) { return; }

		ResetProps( root, dispinfo );
	}


	public void
	Purge()
	{
		try
		{
			if (!this.CanPurge)
			{
				return;
			}

			// References to this guid are purged before the item itself, and only after CanPurge
			// has passed.
			DS.PurgeRefs( this.GUID );
			DS.PurgeItem( this.GUID );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
		}
	}

	public Hash
	GetOpts()
	{
		try
		{
			// Options are kept as one serialized string in the common table. Opts.StringToOpts
			// turns it into a Hash, and an empty string gives null rather than an empty Hash.
			string opts = GetStringAttr( "t_common_10",
					"t_common_10_opts" );
			if (opts == null || opts.Length < 1) { return null; }

			return Opts.StringToOpts( opts );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return null;
		}
	}

	public void
	SetOpts( Hash hash )
	{
		try
		{
			string opts = Opts.OptsToString( hash );
			// A null serialization is stored as an empty string, which GetOpts reads back as null.
			if (opts == null) { opts = ""; }
			SetAttr( "t_common_10", "t_common_10_opts", opts );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
		}
	}
}




/// <summary>
/// A selection over the items of one IDataStore. State records whether all items, none, or only the
/// guids in Bag are selected; SelAll and SelNone discard the bag.
/// </summary>
public class
ItemSel : ICloneable
{
	private IDataStore _items;
	private StringBag _bag;
	private SelectionRange _state;

	public object
	Clone()
	{
		// The clone shares the store but gets its own bag with the same guids, so later changes to
		// either selection's bag leave the other alone.
		ItemSel ret = new ItemSel( this.Items );
		StringBag bag = new StringBag();
		string[] vals = this.Bag.GetValues();
		if (vals != null) { bag.Put( vals ); }
		ret.Bag = bag;
		ret.State = this.State;
		
		return ret;
	}

	protected IDataStore
	Items
	{
		get
		{
			return this._items;
		}

		set
		{
			this._items = value;
		}
	}

	protected StringBag
	Bag
	{
		get
		{
			// Creates an empty bag on demand, so after SelAll or SelNone set it to null, code
			// reading Bag still gets an object.
			if (this._bag == null) { this._bag = new StringBag(); }
			return this._bag;
		}

		set
		{
			this._bag = value;
		}
	}

	protected SelectionRange
	State
	{
		get
		{
			return this._state;
		}

		set
		{
			this._state = value;
		}
	}


	public
	ItemSel( IDataStore items )
	{
		this.Items = items;

		// Without a store the selection starts as None; with a store it starts as All.
		if (this.Items == null) { SelNone(); return; }
		SelAll();
	}


	public long
	Count
	{
		get
		{
			if (this.State == SelectionRange.None) { return 0; }

			if (this.State == SelectionRange.All)
			{
				if (this.Items == null) { return 0; }
				// In the All state the count comes from the store, so items added to the store
				// later are counted without touching the selection.
				return this.Items.Count;
			}

			Diag.DebugAssert( (this.State ==
					SelectionRange.Named), "Bad " +
					"state in ItemSel" );

			if (this.Bag == null) { return 0; }
			return this.Bag.Count;
		}
	}

	public void
	SelAll()
	{
		this.State = SelectionRange.All;
		this.Bag = null;
	}

	public void
	SelNone()
	{
		this.State = SelectionRange.None;
		this.Bag = null;
	}


	public bool
	IsSel( string guid )
	{
		if (this.State == SelectionRange.None) { return false; }

		if (this.State == SelectionRange.Named)
		{
			return IsSelInBag( guid );
		}

		if (this.State == SelectionRange.All)
		{
			// Even when all items are selected, the guid must exist in the store, so an unknown
			// guid is never reported as selected.
			if (Items.Exists( guid )) { return true; }
			return false;
		}

		return false;
	}


	public bool
	IsSel( string[] guids )
	{
		// A null or empty array counts as not selected; otherwise every guid in it must be
		// selected.
		if (guids == null || guids.Length == 0) { return false; }

		if (this.State == SelectionRange.None) { return false; }

		if (this.State == SelectionRange.Named)
		{
			return IsSelInBag( guids );
		}

		if (this.State == SelectionRange.All)
		{
			foreach (string guid in guids)
			{
				if (!IsSel( guid )) { return false; }
			}

			return true;
		}

		return false;
	}


	private bool
	IsSelInBag( string[] guids )
	{
		if (guids == null || guids.Length == 0) { return false; }

		foreach (string guid in guids)
		{
			if (!IsSelInBag( guid )) { return false; }
		}

		return true;
	}
	
	private bool
	IsSelInBag( string guid )
	{
		if (!this.Bag.Contains( guid )) { return false; }
		return true;
	}


	public bool
	SelectNamed( string guid )
	{
		// Coming from All or None the bag was cleared, so the result is just this guid; from Named
		// the guid joins those already selected.
		this.State = SelectionRange.Named;
		this.Bag.Put( guid );

		return true;
	}

	public bool
	SelectNamed( string[] guids )
	{
		if (guids == null || guids.Length == 0) { return false; }

		bool rval = true;
		foreach (string guid in guids)
		{
			rval &= SelectNamed( guid );
		}

		this.State = SelectionRange.Named;	
		return rval;
	}

	public bool
	SelectNamed( ArrayList guids )
	{
		try
		{
			if (guids == null || guids.Count < 1) { return false; }
			string[] guidstr = new string[ guids.Count ];
			for (int i=0; i < guids.Count; i++)
			{
				// Any non-string element makes the cast throw, and then nothing is selected,
				// because the conversion finishes before SelectNamed is called.
				guidstr[i] = ((string) guids[i]);
			}

			return SelectNamed( guidstr );
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return false;
		}
	}


	public bool
	SelIfAttrDefined( string strtable, string attrkey )
	{
		// Selects every item that has the attribute key and switches to Named; when nothing
		// matches, the selection becomes None and false is returned.
		string[] itemsattrs = ItemsAttrDefined( strtable, attrkey );
		if (itemsattrs == null || itemsattrs.Length == 0)
		{
			SelNone();
			return false;
		}

		// Matches are added to whatever the bag already holds, which is nothing after SelAll or
		// SelNone.
		Bag.Put( itemsattrs );
		this.State = SelectionRange.Named;
		return true;
	}

	private string[]
	ItemsAttrDefined( string strtable, string attrkey )
	{
		if (Items == null) { return null; }

		ArrayList guids = Items.FindItems_ByAttrKey( strtable,
				attrkey );
		if (guids == null || guids.Count == 0) { return null; }

		// ToArray with typeof(string) builds a typed array and throws if the store returned a
		// non-string entry.
		string[] acsaguids = (string[]) guids.ToArray( typeof( string ) );
		return acsaguids;
	}


	public bool
	SelByAttrVal( string strtable, string attrkey, string val )
	{
		if (this.Items == null) { return false; }

		string[] itemsattrs = ItemsAttrValDefined( strtable, attrkey,
				val );
		if (itemsattrs == null || itemsattrs.Length == 0)
		{
			SelNone();
			// Unlike SelIfAttrDefined, finding no match still returns true, after clearing the
			// selection.
			return true;
		}

		Bag.Put( itemsattrs );
		this.State = SelectionRange.Named;
		return true;
	}

	private string[]
	ItemsAttrValDefined( string strtable, string attrkey,
			string val )
	{
		ArrayList guids = Items.FindItems_ByAttrKeyVal( strtable, attrkey,
				val );
		if (guids == null) { return null; }

		string[] acsaguids = (string[]) guids.ToArray( typeof( string ) );
		return acsaguids;
	}

	
	/// <summary>
	/// Rejects any enum value outside the three known states.
	/// </summary>
	private bool
	IsStateSane()
	{
		switch (this.State)
		{
			case SelectionRange.All: { return true; }
			case SelectionRange.Named: { return true; }
			case SelectionRange.None: { return true; }
			default: { return false; }
		}
	}

	private bool
	CanSubSel()
	{
		if (this.State == SelectionRange.None) { return false; }

		return IsStateSane();
	}

	public bool
	SubSelIfAttrDefined( string strtable, string attrkey )
	{
		if (!CanSubSel()) { return false; }

		// When all items are selected, narrowing to items with the attribute is the same as
		// selecting those items afresh.
		if (this.State == SelectionRange.All)
		{
			return SelIfAttrDefined( strtable,
					attrkey );
		}

		if (this.State != SelectionRange.Named)
		{
			Diag.LogWarning( "State bug in ItemSel" );
			return false;
		}

		string[] itemsattrs = ItemsAttrDefined( strtable, attrkey );
		// From Named, the current bag is intersected with the matching guids.
		bool retval = DoSubSel( itemsattrs );

		return retval;
	}


	public bool
	SubSelByAttrVal( string strtable, string attrkey, string val )
	{
		if (!CanSubSel()) { return false; }

		if (this.State == SelectionRange.All)
		{
			return SelByAttrVal( strtable, attrkey,
					val );
		}


		if (this.State != SelectionRange.Named)
		{
			Diag.LogWarning( "State bug in ItemSel" );
			return false;
		}

		string[] itemsattrs = ItemsAttrValDefined( strtable, attrkey,
				val );
		return DoSubSel( itemsattrs );
	}


	public bool
	SubSelByDisplayableHint()
	{
		try
		{
			if (!CanSubSel()) { return false; }

			string[] candidates = null;
			// The candidates are captured before any removal, so the loop walks a fixed list while
			// RemoveFromSel changes the state.
			if (this.State == SelectionRange.All)
			{
				candidates = Items.GimmeAllTheGuidsAsArr();
			}
			else if (this.State == SelectionRange.Named)
			{
				candidates = CurSel();
			}

			if (candidates == null) { return false; }
			if (candidates.Length < 1) { return false; }

			bool retval = false;
			foreach (string guid in candidates)
			{
				Item item = Items.GetItem( guid );
				// Only items that are found and not displayable are removed; a guid the store
				// cannot resolve stays selected. The result is true if at least one item was
				// removed.
				if (item != null && !item.DisplayableHint)
				{
					RemoveFromSel( guid );
					retval = true;
				}
			}

			return retval;
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return false;
		}
	}

	protected bool
	DoSubSel( string[] subsel )
	{
		// A null sub-selection means no item matched, so nothing survives the intersection.
		if (subsel == null)
		{
			SelNone();
			return true;
		}

		StringBag subbag = new StringBag( subsel );

		string[] cursel = this.Bag.GetValues();
		if (cursel == null) { return false; }
		// Keeps only guids present in both sets, so bag {a, b, c} with sub-selection {b, c, d}
		// leaves {b, c}.
		foreach (string sel in cursel)
		{
			if (!subbag.Contains( sel ))
			{
				this.Bag.Remove( sel );
			}
		}

		return true;
	}


	public void
	InverseSel()
	{
		// All and None simply swap; only a Named selection needs the store's guid list.
		if (this.State == SelectionRange.All)
		{ 
			SelNone();
			return;
		}

		if (this.State == SelectionRange.None)
		{ 
			SelAll();
			return;
		}

		Diag.DebugAssert( (this.State ==
				SelectionRange.Named), "Bad " +
				"state in ItemSel" );
		if (this.State != SelectionRange.Named) { return; }

		StringBag inversebag = new StringBag();
		string[] allguids = Items.GimmeAllTheGuidsAsArr();
		if (allguids != null && allguids.Length > 0)
		{
			foreach (string guid in allguids)
			{
				if (!this.Bag.Contains( guid ))
				{
					inversebag.Put( guid );
				}
			}
		}

		// The new bag holds each store guid that was not selected before. If there is none, the
		// state stays Named with an empty bag, which HasNoSel treats as no selection.
		this.Bag = inversebag;
	}


	public string[]
	CurSel()
	{
		// Returns the store's full guid list for All, null for None, and the bag's values for
		// Named.
		if (this.State == SelectionRange.All)
		{
			string[] allguids = Items.GimmeAllTheGuidsAsArr();
			return allguids;
		}

		if (this.State == SelectionRange.None) { return null; }

		return this.Bag.GetValues();
	}


	public bool
	HasNoSel
	{
		get
		{
			if (this.State == SelectionRange.None) { return true; }
			// An empty Named bag counts as no selection, matching the empty bag that InverseSel
			// can leave.
			if (this.State == SelectionRange.Named &&
					this.Bag.Count == 0) { return true; }

			return false;	
		}
	}

	public bool
	HasSingleSel
	{
		get
		{
			if (HasNoSel) { return false; }

			if (this.State == SelectionRange.All)
			{
				// In the All state the answer depends on the store's size, so All with exactly one
				// stored item is a single selection.
				if (Items.Count == 1) { return true; }
				return false;
			}

			if (this.Bag.Count == 1) { return true; }

			return false;	
		}
	}

	public bool
	HasAnySel
	{
		get
		{
			if (HasNoSel) { return false; }

			if (this.State == SelectionRange.All)
			{
				if (Items.Count > 0) { return true; }
				return false;
			}

			if (this.Bag.Count > 0) { return true; }

			return false;	
		}
	}

	public bool
	HasMultiSel
	{
		get
		{
			if (HasNoSel) { return false; }

			if (this.State == SelectionRange.All)
			{
				if (Items.Count > 1) { return true; }
				return false;
			}

			if (this.Bag.Count > 1) { return true; }

			return false;	
		}
	}


	public void
	AddToSel( string guid )
	{
		if (guid == null || guid.Length < 1) { return; }

		// Adding to an all-items selection changes nothing; adding to an empty selection starts a
		// Named one holding this guid.
		if (this.State == SelectionRange.All)
		{ 
			return;
		}

		if (this.State == SelectionRange.None)
		{ 
			SelectNamed( guid );
			return;
		}

		Diag.DebugAssert( (this.State ==
				SelectionRange.Named), "Bad " +
				"state in ItemSel" );
		if (this.State != SelectionRange.Named) { return; }

		this.Bag.Put( guid );
	}


	public void
	RemoveFromSel( string guid )
	{
		if (this.State == SelectionRange.None) { return; }

		if (this.State == SelectionRange.Named)
		{
			this.Bag.Remove( guid );
			// Emptying a Named bag drops the selection back to None.
			if (this.Bag.Count == 0)
			{
				SelNone();
			}
			return;
		}

		if (this.State != SelectionRange.All)
		{
			Diag.LogWarning( "Bad state in ItemSel" );
			return;
		}

		// From All, the guid is first selected alone and then the selection is inverted: with
		// store items g1, g2 and g3, removing g2 gives bag {g2}, and InverseSel then yields {g1,
		// g3}.
		SelectNamed( guid );
		InverseSel();
	}


	public Item
	GetSelItem( string guid )
	{
		if (this.State == SelectionRange.None) { return null; }

		// Existence in the store is checked first, so a guid that is still in the bag but gone
		// from the store returns null.
		if (!Items.Exists( guid )) { return null; }

		if (this.State == SelectionRange.All)
		{
			return Items.GetItem( guid );
		}

		if (this.State != SelectionRange.Named) { return null; }

		if (!this.Bag.Contains( guid )) { return null; }
		return Items.GetItem( guid );
	}


	protected bool
	BoolTestSel( Tests.BoolTest test )
	{
		// Applies the test to each selected item, skipping guids that do not resolve, and returns
		// false at the first failure; a None selection gives false.
		string[] guids = CurSel();
		if (guids == null) { return false; }

		foreach (string guid in guids)
		{
			Item item = GetSelItem( guid );
			if (item == null) { continue; }

			if (!test( item, "", "", null ))
			{
				return false;
			}
		}

		return true;
	}


	public void
	MarkAttrBool( string strtable, string key, bool b )
	{
		if (key == null || key.Length < 1) { return; }
		if (strtable == null || strtable.Length < 1) { return; }

		string[] guids = CurSel();
		if (guids == null) { return; }

		foreach (string guid in guids)
		{
			Item item = GetSelItem( guid );
			if (item == null) { continue; }
			// Writes the same boolean to each selected item that still exists in the store.
			item.SetAttr( strtable, key, b );
		}
	}


	public void
	MarkRemoved( bool b )
	{
		// This is the same common-table column that DataStoreItem.Removed reads, so the whole
		// selection is marked at once.
		string item_removed_col = "t_common_10_isremoved";

		MarkAttrBool( "t_common_10", item_removed_col, b );
	}


	public bool
	CanCut
	{
		get
		{
			// These properties ask each selected item through the Tests delegates, so one failing
			// item blocks the action for the whole selection.
			return BoolTestSel( new Tests.BoolTest( Tests.CanCutItem ) );
		}
	}

	public bool
	CanCopy
	{
		get
		{
			return BoolTestSel( new Tests.BoolTest( Tests.CanCopyItem ) );
		}
	}

	public bool
	CanPaste
	{
		get
		{
			return BoolTestSel( new Tests.BoolTest( Tests.CanPasteItem ) );
		}
	}

	public bool
	CanRemove
	{
		get
		{
			return BoolTestSel( new Tests.BoolTest( Tests.CanRemoveItem ) );
		}
	}

	public bool
	CanPurge
	{
		get
		{
			return BoolTestSel( new Tests.BoolTest( Tests.CanPurgeItem ) );
		}
	}


	public string
	ToGuidString()
	{
		try
		{
			// Returns null for an empty selection; otherwise the selected guids are joined by
			// UtilMisc.ArrToCommaString.
			if (HasNoSel) { return null; }
			string[] guidstr = CurSel();
			string catted = UtilMisc.ArrToCommaString( guidstr );
			return catted;
		}
		catch (Exception ex)
		{
			Diag.LogException( ex );
			return null;
		}
	}
}

}
