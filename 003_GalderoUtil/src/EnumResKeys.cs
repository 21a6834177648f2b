/*
 * Builds a pair of runtime enum types through the application's EmitBase: a key enum from a list
 * of strings or a data column, and a display enum derived from it through resource keys. Both
 * overloads check their inputs, reject name pairs that clash with what the emitter's bakery
 * already holds, build the key enum and then the display enum from it, and on any failure log one
 * warning and return both types as null. The static helpers move values between such enums by
 * their integer value.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Resources;

using System.Windows.Forms;

namespace Galdero.Util
{
  /// <summary>
  // To create dynamic enums based on resource keys
  /// </summary>
  public class EnumResKeys
  {
    protected EnumResKeys()
    {

    }

    public static void GenEnResKeys(
      AppRoot root,
      string bakery_keysenum,
      string bakery_dispenum,
      string[] keysarr,
      string str_defaultkey,
      out Type enkeys,
      out Type endisp)
    {
      if (root == null)
        goto fail;

      if (keysarr == null || keysarr.Length < 1)
        goto fail;

      if (bakery_keysenum == null || bakery_keysenum.Length < 1)
        goto fail;

      if (bakery_dispenum == null || bakery_dispenum.Length < 1)
        goto fail;

      if (str_defaultkey == null || str_defaultkey.Length < 1)
        goto fail;

      EmitBase emit = root.Emit;
      if (emit == null)
        goto fail;

      // Both enum names are checked against the emitter's bakery before either type is built.
      if (BakeryConflict(emit, bakery_keysenum, bakery_dispenum))
        goto fail;

      enkeys = emit.BuildEnum_FromStringArr(keysarr, str_defaultkey, bakery_keysenum);
      if (enkeys == null)
        goto fail;

      // The display enum is built from the key enum, so it can only be made once the key enum
      // exists.
      endisp = emit.BuildEnum_FromResKeys(root, enkeys, bakery_dispenum);
      if (endisp == null)
        goto fail;

      return;

    // Out parameters must be assigned on every path, so the shared failure exit sets both to null
    // even if the key enum was already built.
    fail:
      Diag.LogWarning("couldn't create dynamic enums based on res keys");
      enkeys = null;
      endisp = null;
      return;
    }


    public static void GenEnResKeys(
      AppRoot root,
      IDataStore items,
      string strtable,
      string strcol,
      string str_defaultkey,
      out Type enkeys,
      out Type endisp)
    {
      if (root == null)
        goto fail;

      if (items == null)
        goto fail;

      if (strcol == null || strcol.Length < 1)
        goto fail;

      if (strtable == null || strtable.Length < 1)
        goto fail;

      if (str_defaultkey == null || str_defaultkey.Length < 1)
        goto fail;

      EmitBase emit = root.Emit;
      if (emit == null)
        goto fail;

      // The key enum is named after the column and the display enum after that column's resource
      // string, so a missing resource string fails the whole call.
      string bake_k = strcol;
      string bake_d = root.ResStr(strcol);

      if (bake_d == null || bake_d.Length < 1)
        goto fail;

      if (BakeryConflict(emit, bake_k, bake_d))
        goto fail;

      enkeys = null;
      endisp = null;

      enkeys = emit.BuildEnum_FromStringCol(
        items,
        strtable,
        strcol,
        str_defaultkey,
        bake_k);

      if (enkeys == null)
        goto fail;

      endisp = emit.BuildEnum_FromResKeys(
        root,
        enkeys,
        bake_d);

      if (endisp == null)
        goto fail;

      return;

    fail:
      Diag.LogWarning("couldn't create dynamic enums based on res keys");
      enkeys = null;
      endisp = null;
      return;
    }

    // thou shalt not trample thine own bakery
    protected static bool BakeryConflict(
      EmitBase emit,
      string k,
      string d)
    {
      // True when both names are the same or exactly one of them is already in the bakery; both
      // present or both absent count as no conflict.
      if (string.Equals(k, d))
        return true;

      bool kem = emit.BakeryContains(k);
      bool dem = emit.BakeryContains(d);

      if (!kem)
      {
        if (dem)
          return true;
      }

      if (kem && (!dem))
        return true;

      return false;
    }

    public static int ToInt(object dynenum)
    {
      try
      {
        // Unboxing succeeds for a boxed int or an enum whose underlying type is int; anything else
        // throws and yields 0.
        int i = (int)dynenum;
        return i;
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return 0;
      }
    }

    public static object FromInt(int i, Type t)
    {
      /* t was created by emit... there's
      got to be a better way than level of
      Int.ToString == e.ToString */
      try
      {
        // Enum.Parse accepts a numeric string, so the result has the value i in type t; on failure
        // a boxed int 0 is returned, not a value of t.
        object o = (Enum)Enum.Parse(t, i.ToString());
        return o;
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return 0;
      }

    }

    public static object MapEnum(Type sourcetype, Type targettype, object source)
    {
      try
      {
        // Mapping goes through the integer value, so source and target members are matched by
        // number, not by name.
        int i = EnumResKeys.ToInt(source);
        object o = (Enum)EnumResKeys.FromInt(i, targettype);
        return o;
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return 0;
      }
    }

    public static string MapEnumToString(Type sourcetype, Type targettype, object source)
    {
      try
      {
        int i = EnumResKeys.ToInt(source);
        object o = (Enum)EnumResKeys.FromInt(i, targettype);
        return o.ToString();
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return null;
      }
    }
  } // EnumResKeys
} // namespace Galdero.Util
