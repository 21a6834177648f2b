/*
 * Carries the settings for one property descriptor: root, item, table, column, type and a
 * string-keyed parameter hash filled from a layout Info's attributes. PropDescBase and its
 * subclasses read these parameters, and CreateAttrs turns the same Info attributes into
 * component-model attributes through PropDescFactory.
 */
namespace Galdero.Util
{
   using System;

   public class PropDescParams : ICloneable
   {
      /// <summary>
      /// Source of both the parameter hash and the attribute list; never exposed directly.
      /// </summary>
      private Galdero.Util.Layout.Info Info;

      public AppRoot Root;
      public Item Item;

      public Type ColumnType;
      public string StrTable;
      public string StrColumn;

      /// <summary>
      /// Created on first access through Params, so the hash is never null for callers.
      /// </summary>
      private Hash m_params;

      /// <summary>
      /// The copy shares Root and Item but gets a cloned Info and rebuilds its parameters from it,
      /// so values set on this instance after construction are not carried over.
      /// </summary>
      public object Clone()
      {
         Galdero.Util.Layout.Info info = (Galdero.Util.Layout.Info)Info.Clone();
         PropDescParams clone = new PropDescParams(Root, this.Item, StrTable, StrColumn, ColumnType, info);
         return clone;
      }

      public Hash Params
      {
         get
         {
            if (m_params == null)
               m_params = new Hash();
            return m_params;
         }
      }

      public PropDescParams(AppRoot root, 
                            Item item, 
                            string strtable, 
                            string strcol, 
                            Type coltype, 
                            Galdero.Util.Layout.Info info)
      {
         Root = root;
         Item = item;
         StrTable = strtable;
         StrColumn = strcol;
         ColumnType = coltype;
         Info = info;

         // Set before BuildParams, which then copies the layout attributes and runs SetupPropType.
         DefaultValue = UtilMisc.MakeNonNull(coltype);
         BuildParams();
      }

      public void BuildParams()
      {
         if (Info == null)
            return;

         if (Info.Attrs == null)
            return;

         foreach (Galdero.Util.StringAttr attr in Info.Attrs)
         {
            string str_key = attr.Key;
            string str_val = attr.Val;
            Params.SafeSetStr(str_key, str_val);
         }
         
         PropDescParamsHelper.SetupPropType(this);
      }

      public string GetParamString(string paramkey)
      {
         return Params.SafeGetStr(paramkey);
      }

      public void SetParamString(string paramkey, string paramval)
      {
         Params.SafeSetStr(paramkey, paramval);
      }

      /// <summary>
      /// The default applies only when the key is absent; a key that is present is parsed by
      /// StringToBool.
      /// </summary>
      public bool GetParamBool(string paramkey, bool bdefault)
      {
         if (Params.Contains(paramkey) == false)
            return bdefault;
      
         string str = Params.SafeGetStr(paramkey);
         return UtilMisc.StringToBool(str);
      }

      public void SetParamBool(string paramkey, bool b)
      {
         Params.SafeSetStr(paramkey, b.ToString());
      }
   
      public long GetParamPositiveLong(string paramkey)
      {
         return Params.SafeGetPositiveLong(paramkey);
      }
   
      public void SetParamPositiveLong(string paramkey, long val)
      {
         Params.SafeSetPositiveLong(paramkey, val);
      }
   
      public void SetParamObj(string paramkey, object obj)
      {
         Params.SafeSetObj(paramkey, obj);
      }
      
      public object GetParamObj(string paramkey)
      {
         return Params.SafeGetObj(paramkey);
      }

      public string Display
      {
         get
         {
            return GetParamString("t_propdesc_display");
         }

         set
         {
            SetParamString("t_propdesc_display", value);
         }
      }

      public object DefaultValue
      {
         get
         {
            return GetParamObj("t_defval");
         }

         set
         {
            SetParamObj("t_defval", value);
         }
      }

      /// <summary>
      /// Default attributes go in first, then each layout attribute is applied in order.
      /// Unrecognized keys are also written into the parameters.
      /// </summary>
      public System.Attribute[] CreateAttrs()
      {
         Hash hash = new Hash();
         PropDescFactory.AddBaseAttrs(hash, this);

         Galdero.Util.Layout.Info info = Info;
         // With no layout info or attribute list, the defaults built above are dropped and null is
         // returned.
         if (info == null)
            return null;
      
         if (info.Attrs == null)
            return null;
      
         foreach (Galdero.Util.StringAttr attr in info.Attrs)
         {
            string str_key = attr.Key;
            string str_val = attr.Val;
            PropDescFactory.HandleDispInfoAttr(this, hash, str_key, str_val);
         }

         System.Attribute[] t_attrs = new System.Attribute[hash.Values.Count];
         hash.Values.CopyTo(t_attrs, 0);
      
         return t_attrs;
      }
   }
}
