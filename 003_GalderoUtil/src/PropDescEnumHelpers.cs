/*
 * Generates and caches the keys and display enum types that dynamic enum descriptors read from
 * their params. Each helper's Setup reads the pick parameters and records the default value.
 * VisitBakery then either reuses both types already in the root's bakery or builds new ones
 * through EnumResKeys.GenEnResKeys, from a resource key list or from a table column. Either way
 * Setup_Post stores the pair under t_dyntype_keys and t_dyntype_disp. A forced bake skips the
 * cache, which is how DynEnumBase.Rebake refreshes after language or data changes.
 */
using System;
using System.ComponentModel;
using System.Reflection.Emit;

namespace Galdero.Util
{
	public abstract class DynResHelper
	{
		protected DynResHelper()
		{
		}

		/// <summary>
		/// The keys come from the resource list named by the keys-enum bakery key.
		/// </summary>
		protected static void VisitBakery(PropDescParams pdp, 
			bool forcebake,
			string bakery_keysenum,
			string bakery_dispenum,
			string str_defaultkey
			)
		{
			if (BakeryHasBread(pdp, forcebake, bakery_keysenum, bakery_dispenum))
				return;
			string[] keys = UtilMisc.ArrFromKey(bakery_keysenum, pdp.Root);
			Type keysenum;
			Type dispenum;
			EnumResKeys.GenEnResKeys(pdp.Root, 
				bakery_keysenum,
				bakery_dispenum,
				keys,
				str_defaultkey,
				out keysenum, out dispenum);
			Setup_Post(pdp, keysenum, dispenum);
		}

		protected static void VisitBakery(PropDescParams pdp, 
			bool forcebake,
			string bakery_keysenum,
			string bakery_dispenum,
			string picktable, 
			string pickcol,
			string str_defaultkey
			)
		{
			// Builds from the pick table's column in the item's own container instead of from a
			// resource list.
			if (BakeryHasBread(pdp, forcebake, bakery_keysenum, bakery_dispenum))
				return;
			Type keysenum;
			Type dispenum;
			EnumResKeys.GenEnResKeys(pdp.Root,
				pdp.Item.Container,
				picktable, 
				pickcol,
				str_defaultkey,
				out keysenum, out dispenum);
			Setup_Post(pdp, keysenum, dispenum);
		}

		/// <summary>
		/// Reuses cached types only when both are found; a forced bake or either one missing means
		/// they are generated again. On a hit it also stores the pair, so callers can return at
		/// once.
		/// </summary>
		protected static bool BakeryHasBread(PropDescParams pdp, 
			bool forcebake,
			string bakery_keysenum, 
			string bakery_dispenum)
		{
			if (forcebake)
				return false;
			Type keysenum = pdp.Root.Emit.BakeryGet(bakery_keysenum);
			Type dispenum = pdp.Root.Emit.BakeryGet(bakery_dispenum);
			if (keysenum == null || dispenum == null)
				return false;
			Setup_Post(pdp, keysenum, dispenum);
			return true;
		}

		protected static void Setup_Post(PropDescParams pdp, Type keys, Type disp)
		{
			pdp.SetParamObj(Galdero.Util.keys.t_dyntype_keys, keys);
			pdp.SetParamObj(Galdero.Util.keys.t_dyntype_disp, disp);
		}
	}

	public class DynResHelperList : DynResHelper
	{
		protected DynResHelperList()
		{
		}

		public static void Setup(PropDescParams pdp)
		{
			if (pdp == null)
				return;
			Setup(pdp, false);
		}

		/// <summary>
		/// DefaultValue is set before the bakery is visited, so it is refreshed even when cached
		/// enums are reused. A missing reslist parameter ends the call silently.
		/// </summary>
		public static void Setup(PropDescParams pdp, bool forcebake)
		{
			try
			{
				string bakery_keysenum, bakery_dispenum;
				FigureBakeryKeys(pdp, out bakery_keysenum, out bakery_dispenum);
				if (bakery_keysenum == null || bakery_keysenum.Length < 1)
					return;
				if (bakery_dispenum == null || bakery_dispenum.Length < 1)
					return;
				string str_defaultkey = FigureDefaultKey(pdp, bakery_keysenum);
				if (str_defaultkey == null || str_defaultkey.Length < 1)
				{
					Diag.LogWarning("Serious problem - can't make default enumeration key!");
					return;
				}

				pdp.DefaultValue = str_defaultkey;
				VisitBakery(pdp, forcebake, bakery_keysenum, bakery_dispenum, str_defaultkey);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// The display key is derived from the keys key, so "colors" gives "colors_display".
		/// </summary>
		public static void FigureBakeryKeys(PropDescParams pdp, out string bakery_keysenum, out string bakery_dispenum)
		{
			bakery_keysenum = null;
			bakery_dispenum = null;
			bakery_keysenum = pdp.GetParamString(Galdero.Util.keys.t_pick_from_reslist);
			if (bakery_keysenum == null || bakery_keysenum.Length < 1)
				return;
			bakery_dispenum = bakery_keysenum + "_display";
		}

		/// <summary>
		/// Falls back to the first entry of the resource list when no default is configured; an
		/// empty list throws, which Setup's catch logs.
		/// </summary>
		public static string FigureDefaultKey(PropDescParams pdp, string bakery_keysenum)
		{
			string str_defaultkey = pdp.GetParamString(Galdero.Util.keys.t_res_default);
			if (str_defaultkey == null || str_defaultkey.Length < 1)
			{
				Diag.LogWarning("Cannot find default resource key for " + bakery_keysenum);
				string[] keys = UtilMisc.ArrFromKey(bakery_keysenum, pdp.Root);
				if (keys != null)
					str_defaultkey = keys[0];
			}
			return str_defaultkey;
		}
	}

	public class DynResHelperTableCol : DynResHelper
	{
		protected DynResHelperTableCol()
		{
		}

		public static void Setup(PropDescParams pdp)
		{
			if (pdp == null)
				return;
			Setup(pdp, false);
		}

		/// <summary>
		/// The keys enum is cached under the column name and the display enum under that name's
		/// resource text. DefaultValue becomes the id of the item whose column holds the default
		/// key, because DynEnumTableCol stores ids.
		/// </summary>
		public static void Setup(PropDescParams pdp, bool forcebake)
		{
			try
			{
				string reskeycolumn = pdp.GetParamString(keys.t_pick_from_reskey_col);
				if (reskeycolumn == null || reskeycolumn.Length < 1)
					return;
				string tablename = pdp.GetParamString(keys.t_pick_from_table);
				if (tablename == null || tablename.Length < 1)
					return;
				string disp_bakery_key = pdp.Root.ResStr(reskeycolumn);
				if (disp_bakery_key == null || disp_bakery_key.Length < 1)
					return;
				string str_defaultkey = pdp.GetParamString(keys.t_res_default);
				if (str_defaultkey == null || str_defaultkey.Length < 1)
					return;

				string destid = pdp.Item.Container.FindItemGuid_ByUniqueAttrKeyVal(tablename, reskeycolumn, str_defaultkey);
				pdp.DefaultValue = destid;

				VisitBakery(pdp, forcebake, reskeycolumn, disp_bakery_key, tablename, reskeycolumn, str_defaultkey);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

	}
}
