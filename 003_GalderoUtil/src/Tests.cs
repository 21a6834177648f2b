/*
 * Provides predicates over an Item that share one delegate shape. TestCase binds one predicate to
 * fixed arguments so it can later be run against any item with a single call. Most predicates
 * ignore some of the parameters the shape carries.
 */
namespace Galdero.Util
{
  public class Tests
  {
    protected Tests() { }

    public delegate bool BoolTest(Item i, string strparam1, string strparam2, object objparam);

    public static bool HasTableEntry(Item i, string strtable, string strparam2, object objparam)
    {
      return i.HasTableEntry(strtable);
    }

    public static bool HasAttrKey(Item i, string strtable, string attrkey, object objparam)
    {
      // True when any attribute value exists under that table and key, whatever the value is.
      object val = i.GetAttr(strtable, attrkey) as object;
      if (val == null)
        return false;
      return true;
    }

    public static bool AttrEquals(Item i, string strtable, string attrkey, object val)
    {
      return i.AttrEquals(strtable, attrkey, val);
    }

    public static bool CanCutItem(Item i, string strparam1, string strparam2, object objparam)
    {
      return i.CanCut;
    }

    public static bool CanCopyItem(Item i, string strparam1, string strparam2, object objparam)
    {
      return i.CanCopy;
    }

    public static bool CanPasteItem(Item i, string strparam1, string strparam2, object objparam)
    {
      return i.CanPaste;
    }

    public static bool CanRemoveItem(Item i, string strparam1, string strparam2, object objparam)
    {
      return i.CanRemove;
    }

    public static bool CanPurgeItem(Item i, string strparam1, string strparam2, object objparam)
    {
      return i.CanPurge;
    }

  }



  public class TestCase
  {
    public string StrParam1 = null;
    public string StrParam2 = null;
    public object Obj = null;
    public Tests.BoolTest Handler = null;
    protected object[] Args = null;

    public TestCase(Tests.BoolTest b, string strparam1, string strparam2, object obj)
    {
      this.StrParam1 = strparam1;
      this.StrParam2 = strparam2;
      this.Obj = obj;
      // b.Invoke is read here, so a null b throws at construction.
      this.Handler = new Tests.BoolTest(b.Invoke);
    }

    public bool Test(Item i)
    {
      // Passes the arguments stored at construction along with the item.
      bool ret = Handler(i, StrParam1, StrParam2, Obj);
      return ret;
    }

  }


}
