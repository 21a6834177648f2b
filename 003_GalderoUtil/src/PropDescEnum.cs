/*
 * Exposes a stored key as an enum-typed property, so bound controls offer resource-translated
 * choices. Each descriptor relies on two generated enums kept in its params: a keys enum whose
 * literals are the raw keys, and a display enum. Reading turns the stored data into a key, parses
 * it in the keys enum and maps it to the display enum; writing runs the reverse. DynEnumList and
 * DynEnumListOpt store the key itself, while DynEnumTableCol stores the id of an item whose column
 * holds it. Rebake regenerates both enums when a key is missing or the language changes.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;

namespace Galdero.Util
{
	public abstract class DynEnumBase : PropDescBase, IListSource
	{
		protected ArrayList _list;

		public abstract void Rebake();
		public abstract string GetKeyFromData();
		public abstract void SetDataFromKey(string key);

		public DynEnumBase(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
		}

		/// <summary>
		/// Reports the display enum, so editors offer the translated literals.
		/// </summary>
		public override Type PropertyType
		{
			get
			{
				return (Type)Params.GetParamObj(keys.t_dyntype_disp);
			}
		}

		/// <summary>
		/// Returns boxed int 0, not an enum, when there is no item or key, or when the key is still
		/// undefined after one forced Rebake. The rebake covers keys added since the enums were
		/// last generated.
		/// </summary>
		public override object GetValue(object component)
		{
			if (Params == null)
				return 0;
			if (Params.Item == null)
				return 0;

			string res = GetKeyFromData();
			if (res == null || res.Length < 1)
				return 0;

			Type keysenum = (Type)Params.GetParamObj(keys.t_dyntype_keys);
			if (keysenum == null || !Enum.IsDefined(keysenum, res))
			{
				Rebake();
				keysenum = (Type)Params.GetParamObj(keys.t_dyntype_keys);
				if (keysenum == null || !Enum.IsDefined(keysenum, res))
					return 0;
			}
			Enum en1 = (Enum)Enum.Parse(keysenum, res);
			Type dispenum = (Type)Params.GetParamObj(keys.t_dyntype_disp);
			Enum en2 = (Enum)EnumResKeys.MapEnum(keysenum, dispenum, en1);
			return en2;
		}

		/// <summary>
		/// Null values and missing enum types leave the stored data unchanged.
		/// </summary>
		public override void SetValue(object component, object dynenum)
		{
			if (Params == null)
				return;
			if (Params.Item == null)
				return;

			if (dynenum == null)
				return;

			Type keysenum = (Type)Params.GetParamObj(keys.t_dyntype_keys);
			Type dispenum = (Type)Params.GetParamObj(keys.t_dyntype_disp);
			if (keysenum == null || dispenum == null)
				return;
			string keyval = EnumResKeys.MapEnumToString(dispenum, keysenum, dynenum);
			// A bound control writes back what it shows even when nobody changed it (under Mono
			// every control is validated on close); the key already shown is no change.
			if (keyval == GetKeyFromData())
				return;

			SetDataFromKey(keyval);
		}

		public bool ContainsListCollection
		{
			get { return false; }
		}

		/// <summary>
		/// Gives list controls the display enum's values; a missing or non-enum type yields an
		/// empty list. ContainsListCollection being false means this list holds the items
		/// themselves.
		/// </summary>
		public System.Collections.IList GetList()
		{
			Type t = (Type)Params.GetParamObj(keys.t_dyntype_disp);
			if (t == null || t.IsEnum == false)
				return new ArrayList();
			return Enum.GetValues(t);
		}

		/// <summary>
		/// The display literals come from resource strings, so a language change needs fresh enums.
		/// </summary>
		public override void ResetLang()
		{
			Rebake();
		}

		/// <summary>
		/// Shows the display-enum value's name, which is the translated literal. The 0 that
		/// GetValue returns on a miss is not an Enum and gives "".
		/// </summary>
		public override string DisplayableString
		{
			get
			{
				try
				{
					object obj = GetValue(null);
					if (obj == null)
						return "";
					if (obj is Enum == false)
						return "";
					Enum en = (Enum)obj;
					return en.ToString();
				}
				catch(Exception e)
				{
					Diag.LogException(e);
					return "";
				}
			}
			set
			{
				Diag.LogWarning("Atetmpt to set displayable string in DynEnumBase");
			}
		}
	}

	public class DynEnumList : DynEnumBase
	{
		public DynEnumList(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
            try
            {
                if (pd_params != null)
                    return;
                Diag.LogWarning("Problem creating property descriptor");
            }
            catch(Exception e)
            {
                Diag.LogException(e);
            }
		}

		public override void Rebake()
		{
            try
            {
                DynResHelperList.Setup(Params, true);
            }
            catch(Exception e)
            {
                Diag.LogException(e);
            }
		}

		public override string GetKeyFromData()
		{
			try
			{
				// Empty stored data falls back to Params.DefaultValue, which
				// DynResHelperList.Setup fills with the default key.
				string res = GetData() as string;
				if (res == null || res.Length < 1)
					res = Params.DefaultValue as string;
				return res;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return "";
			}
		}

		public override void SetDataFromKey(string key)
		{
			try
			{
				// An empty key stores the default key rather than nothing.
				if (key == null || key.Length < 1)
					key = Params.DefaultValue as string;
				SetData(key);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}
	}


	public class DynEnumListOpt : DynEnumList
	{
		public DynEnumListOpt(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
            if (pd_params == null)
                return;
			pd_params.ColumnType = typeof(string);
		}

		/// <summary>
		/// Invalid option data becomes "", which GetKeyFromData then replaces with the default key;
		/// errors give null.
		/// </summary>
		public override object GetData()
		{
			try
			{
				bool isvalid = false;
				string s = GetStringOpt(out isvalid);
				if (isvalid == false)
					return "";
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public override void SetData(object val)
		{
			try
			{
				SetOpt(val);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}
	}

	public class DynEnumTableCol : DynEnumBase
	{
		public DynEnumTableCol(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
			if (pd_params == null || pd_params.ColumnType != typeof(string))
			{
				Diag.LogWarning("Problem creating property descriptor");
			}
		}

		public override void Rebake()
		{
            try
            {
                DynResHelperTableCol.Setup(Params, true);
            }
            catch(Exception e)
            {
                Diag.LogException(e);
            }
		}

		/// <summary>
		/// The stored data is an item id, and the key is that item's value in the reskey column of
		/// the pick table. Any missing step gives null, which GetValue turns into 0.
		/// </summary>
		public override string GetKeyFromData()
		{
			try
			{
				string id = GetData() as string;

				if (id == null || id.Length < 1)
					return null;

				string fmt = Params.GetParamString(keys.t_pick_from_table);
				string reskeycolumn = Params.GetParamString(keys.t_pick_from_reskey_col);
				Item destitem = FindItem(id);

				if (destitem == null)
					return null;

				string res = destitem.GetAttr(fmt, reskeycolumn) as string;

				if (res == null || res.Length < 1)
					return null;
				return res;

			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Stores the id of the item whose reskey column equals key; an empty key leaves the data
		/// unchanged. An item without a container throws and is logged.
		/// </summary>
		public override void SetDataFromKey(string key)
		{
			try
			{
				if (key == null || key.Length < 1)
					return;

				Item it = Params.Item;

				string tablename = Params.GetParamString(keys.t_pick_from_table);
				string reskeycolumn = Params.GetParamString(keys.t_pick_from_reskey_col);
				string id = it.Container.FindItemGuid_ByUniqueAttrKeyVal(tablename, reskeycolumn, key);
				SetData(id);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}
	}

}
