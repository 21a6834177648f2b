/*
 * Builds enum types at runtime in a dynamic assembly and caches them under string keys. EmitBase
 * creates the assembly and module. Each BuildEnum variant collects literal names and values from a
 * different source: a hashtable, a resource-backed int enum, a string array or a table column.
 * Each asks BuildEnum_Pre for an EnumBuilder under an unused name, adds literals through
 * DefineLiteral and hands the builder to Bakery.Bake, which finishes the type and records it.
 * MakeStale forgets the keys but keeps the names, so the next build under a key gets a new type
 * name. Errors are logged and turned into null results.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;

namespace Galdero.Util
{
	/// <summary>
	/// Caches finished types through two tables, bakery key to type name and type name to Type, so
	/// a key can be pointed at a newer type while every name already baked stays recorded.
	/// </summary>
	public class Bakery
	{
		private EmitBase _emit = null;
		/// <summary>
		/// Maps each bakery key to the ToString of the last type baked under it; MakeStale empties
		/// it.
		/// </summary>
		private Hash _key2name = null;
		/// <summary>
		/// Maps type name to Type and is never cleared here, so names baked before a MakeStale
		/// still count as taken in GenUniqueTypeName.
		/// </summary>
		private Hash _name2type = null;
		protected EmitBase Emit { get { return _emit; } }
		protected Hash Key2Name
		{
			get
			{
				if (_key2name == null)
					_key2name = new Hash();
				return _key2name;
			}
		}
		protected Hash Name2Type
		{
			get
			{
				if (_name2type == null)
					_name2type = new Hash();
				return _name2type;
			}
		}

		#region construction

		public Bakery(EmitBase emit)
		{
			_emit = emit;
		}

		#endregion

		#region Get, Set, Query

		/// <summary>
		/// Empty keys and null types are ignored. Baking again under an existing key overwrites
		/// that key's name, while the older name stays in Name2Type.
		/// </summary>
		protected void Set(string bakerykey, Type t)
		{
			if (bakerykey == null || bakerykey.Length < 1)
				return;
			if (t == null)
				return;
			Key2Name.SafeSetObj(bakerykey, t.ToString());
			Name2Type.SafeSetObj(t.ToString(), t);
		}

		/// <summary>
		/// Resolves in two steps, key to name and then name to Type; an empty or unknown key gives
		/// null, so after MakeStale every key misses.
		/// </summary>
		public Type Get(string bakerykey)
		{
			if (bakerykey == null || bakerykey.Length < 1)
				return null;
			string str = Key2Name.SafeGetStr(bakerykey);
			if (str == null || str.Length < 1)
				return null;
			Type t = (Type)Name2Type.SafeGetObj(str);
			return t;
		}

		/// <summary>
		/// True exactly when Get would return a non-null Type.
		/// </summary>
		public bool Contains(string bakerykey)
		{
			if (bakerykey == null || bakerykey.Length < 1)
				return false;
			string str = Key2Name.SafeGetStr(bakerykey);
			if (str == null || str.Length < 1)
				return false;
			Type t = (Type)Name2Type.SafeGetObj(str);
			if (t == null)
				return false;
			return true;
		}

		/// <summary>
		/// Returns reqname untouched when no baked type has that name. Otherwise, if reqname is
		/// also a bakery key, it starts from the name that key last resolved to, then increments
		/// the tail until Name2Type lacks it, so a second build of "Colors" gets the first
		/// incremented variant not yet taken.
		/// </summary>
		public string GenUniqueTypeName(string reqname)
		{
			if (Name2Type.Contains(reqname) == false)
				return reqname;
			if (Key2Name.Contains(reqname))
				reqname = Key2Name.SafeGetStr(reqname);
			while (Name2Type.Contains(reqname))
			{
				reqname = UtilMisc.IncrementStringTail(reqname);
			}
			return reqname;
		}

		/// <summary>
		/// CreateType completes the builder, and only a type that was created is recorded; on
		/// failure the exception is logged and nothing is stored.
		/// </summary>
		public Type Bake(string bakerykey, EnumBuilder enbuild)
		{
			if (bakerykey == null || bakerykey.Length < 1)
				return null;
			if (enbuild == null)
				return null;
			try
			{
				Type t = enbuild.CreateType();
				Set(bakerykey, t);
				return t;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		#endregion

		#region staleness
		/// <summary>
		/// Forgets every key but keeps all names, so Get and Contains miss until types are baked
		/// again, and those new types get fresh names.
		/// </summary>
		public void MakeStale()
		{
			Key2Name.Clear();
		}
		#endregion
	}

	public class EmitBase
	{
		private AssemblyBuilder _dynbuild = null;
		private ModuleBuilder _modbuild = null;
		private Bakery _bakery = null;

		protected AssemblyBuilder DynBuild
		{
			get { return _dynbuild; }
		}

		protected ModuleBuilder ModBuild
		{
			get { return _modbuild; }
		}

		/// <summary>
		/// Created on first use and bound to this EmitBase.
		/// </summary>
		protected Bakery Bakery
		{
			get
			{
				if (_bakery == null)
					_bakery = new Bakery(this);
				return _bakery;
			}
		}

		#region bakery

		public bool BakeryContains(string bakerykey)
		{
			if (Bakery.Contains(bakerykey))
				return true;
			return false;
		}

		public Type BakeryGet(string bakerykey)
		{
			return Bakery.Get(bakerykey);
		}

		public void MakeBakeryStale()
		{
			Bakery.MakeStale();
		}
		#endregion



		#region construction

		public EmitBase(string strname)
		{
			Ctor(strname, AssemblyBuilderAccess.Run);
		}

		public EmitBase(string strname, AssemblyBuilderAccess access)
		{
			Ctor(strname, access);
		}

		/// <summary>
		/// An empty name leaves both builders null, so later BuildEnum calls fail inside their try
		/// blocks and return null. Run gets an in-memory module; any other access gets a module
		/// file named strname plus ".mod".
		/// </summary>
		public void Ctor(string strname, AssemblyBuilderAccess access)
		{
			try
			{
				if (strname == null || strname.Length < 1)
					return;

				AssemblyName assemblyname = new AssemblyName();
				assemblyname.Name = strname;

				_dynbuild = AppDomain.CurrentDomain.DefineDynamicAssembly(
					assemblyname, access);

				if (access == AssemblyBuilderAccess.Run)
				{
					_modbuild = _dynbuild.DefineDynamicModule(strname);					
				}
				else
				{
					_modbuild = _dynbuild.DefineDynamicModule(strname, strname + ".mod");
				}
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Shared first step of every builder: it requires a value-type underlying type, picks an
		/// unused type name through the bakery and opens a public enum with it. The chosen name may
		/// differ from reqname, which is logged; callers still bake under reqname as the key.
		/// </summary>
		protected EnumBuilder BuildEnum_Pre(string reqname, Type underlying)
		{
			if (reqname == null || reqname.Length < 1)
				return null;
			if (underlying == null)
				return null;
			if (underlying.IsValueType == false)
			{
				Diag.LogWarning("Underlying type passed to buildenum is not a value type");
				return null;
			}

			string enname = Bakery.GenUniqueTypeName(reqname);
			if (String.Equals(enname, reqname) == false)
			{
				Diag.LogLine("Rebaking enum " + reqname+ " to " + enname);
			}

			EnumBuilder enbuild = ModBuild.DefineEnum(enname, TypeAttributes.Public, underlying);
			return enbuild;
		}

		/// <summary>
		/// Each hashtable key becomes a literal with its value. Every value must have exactly the
		/// underlying type, so one long value in an int build makes the whole call return null. A
		/// null value throws and ends in the catch.
		/// </summary>
		public Type BuildEnum(Hash hash, Type underlying, string enname)
		{
			try
			{
				if (hash == null)
					return null;
				EnumBuilder enbuild = BuildEnum_Pre(enname, underlying);
				if (enbuild == null)
					return null;
				IDictionaryEnumerator de = hash.GetDictEnumerator();
				while (de.MoveNext())
				{
					string lit = (string)de.Key;
					object val = de.Value;
					if (val.GetType() != underlying)
					{
						Diag.LogWarning("Underlying type does not match type in hashtable");
						return null;
					}
					DefineLiteral(enbuild, lit, val);
				}
				return Bakery.Bake(enname, enbuild);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Builds a display enum parallel to an int key enum with the same values. Each literal
		/// name is the resource string for the key name, falling back to the key itself; key Red=2
		/// with resource text "Rouge" yields Rouge=2.
		/// </summary>
		public Type BuildEnum_FromResKeys(AppRoot root, Type enkeytype, string enname)
		{
			try
			{
				if (root == null)
					return null;
				if (enkeytype == null)
					return null;
				if (enkeytype.IsEnum == false)
					return null;
				if (Enum.GetUnderlyingType(enkeytype) != typeof(int))
					return null;
				EnumBuilder enbuild = BuildEnum_Pre(enname, typeof(int));
				if (enbuild == null)
					return null;

				// Enum.GetNames and Enum.GetValues list entries in the same order, so index i
				// pairs a name with its value.
				string[] keys = Enum.GetNames(enkeytype);
				int[] vals = (int[])Enum.GetValues(enkeytype);
				for(int i=0; i<keys.Length; ++i)
				{
					string key = keys[i];
					if (key == null || key.Length < 1)
						continue;
					string str = root.ResStr(key);
					if (str == null || str.Length < 1)
						str = key;

					int val = vals[i];
					DefineLiteral(enbuild, str, val);
				}
				return Bakery.Bake(enname, enbuild);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Numbers literals by position after the default. With keys {"a","def","b"} and default
		/// "def" the result is def=0, a=1, b=2; empty entries and the default are skipped without
		/// using up a number.
		/// </summary>
		public Type BuildEnum_FromStringArr(string[] keysarr, string str_defaultkey, string enname)
		{
			try
			{
				if (keysarr == null || keysarr.Length < 1)
					return null;
				if (str_defaultkey == null || str_defaultkey.Length < 1)
					return null;
				if (enname == null || enname.Length < 1)
					return null;
				EnumBuilder enbuild = BuildEnum_Pre(enname, typeof(int));
				if (enbuild == null)
					return null;

				// insert the default first, so it has value 0
				DefineLiteral(enbuild, str_defaultkey, 0);
				int i=1;
				foreach(string str in keysarr)
				{
					if (str == null || str.Length < 1)
						continue;
					if (String.Equals(str, str_defaultkey))
						continue;
					DefineLiteral(enbuild, str, i++);
				}
				return Bakery.Bake(enname, enbuild);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Uses the same numbering as the string-array version, but the keys come from a string
		/// column of every item in the table, in the order FindItems_ByTable returns their ids.
		/// Missing items and empty values are skipped.
		/// </summary>
		public Type BuildEnum_FromStringCol(IDataStore items, 
			string strtable, string strcol, 
			string str_defaultkey,
			string enname)
		{
			try
			{
				if (items == null)
					return null;
				if (strtable == null || strtable.Length < 1)
					return null;
				if (strcol == null || strcol.Length < 1)
					return null;
				if (enname == null || enname.Length < 1)
					return null;
				if (str_defaultkey == null || str_defaultkey.Length < 1)
					return null;
				Type gettype = items.GetAttrType(strtable, strcol);
				// A null column type is rejected here too, since it is not typeof(string).
				if (gettype != typeof(string))
				{
					Diag.LogWarning("can't build enum from non-string keys");
					return null;
				}
				ArrayList tables = items.FindItems_ByTable(strtable);
				if (tables == null)
					return null;
				EnumBuilder enbuild = BuildEnum_Pre(enname, typeof(int));
				if (enbuild == null)
					return null;

				// insert the default first, so it has value 0
				DefineLiteral(enbuild, str_defaultkey, 0);
				int i=1;
				foreach(string dbid in tables)
				{
					Item item = items.GetItem(dbid);
					if (item == null)
						continue;
					string k = (string)item.GetAttr(strtable, strcol);
					if (k == null || k.Length < 1)
						continue;
					if (String.Equals(k, str_defaultkey))
						continue;
					DefineLiteral(enbuild, k, i++);
				}
				return Bakery.Bake(enname, enbuild);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Literal names are trimmed before use, with a warning. A null builder, a null value or an
		/// empty name defines nothing and only logs.
		/// </summary>
		protected void DefineLiteral(EnumBuilder enbuild, string literal, object val)
		{
			if (enbuild != null && val != null 
				&& literal != null && literal.Length >= 1)
			{
				string temp = literal.Trim();
				if (temp != literal)
					Diag.LogWarning("Trimmed whitespace from ends of literal " + literal);
				enbuild.DefineLiteral(temp, val);
			}
			else
			{
				Diag.LogWarning("Problem defining enum literal");
			}
		}

		#endregion

	}
}
