/*
 * Builds PropertyDescriptor objects that expose an Item's attributes, option-hash entries,
 * calculated values and linked items to component-model binding, each configured by a
 * PropDescParams. PropDescFactory.Create reads the t_proptype parameter and adds one matching
 * descriptor to a list. For t_linked it adds a link descriptor, a display-text descriptor and one
 * descriptor per extra linked field. Values flow through GetValue/GetData and SetValue/SetData
 * into Params.Item, while DisplayableString gives a text form that subclasses replace. Linked
 * descriptors find their partner by the t_linked_prop parameter in the same item's Props, so the
 * link descriptor must sit in that list for display and field descriptors to show anything.
 */
namespace Galdero.Util
{
   using System;
   using System.Reflection;
   using System.ComponentModel;

   /// <summary>
   /// Default descriptor: reads and writes one attribute, picked by Params.StrTable and
   /// Params.StrColumn, on Params.Item. It also holds the reflection-driven validation entry points
   /// and the option-hash helpers that subclasses use.
   /// </summary>
   public class PropDescBase : PropertyDescriptor
   {
      public const string t_displayablestring = "DisplayableString";

      /// <summary>
      /// Stays null when the constructor gets null params or params with a null Root, or when
      /// setting up the display text throws; members check for null and fall back to empty, false
      /// or null results.
      /// </summary>
      public PropDescParams Params;

      public PropDescBase(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(s, attrs)
      {
         // Exceptions here are logged and swallowed, so construction always succeeds even if
         // Params is left null.
         try
         {
            if (pd_params == null)
               return;

            if (pd_params.Root == null)
               return;

            String str_display = (String)pd_params.Display;
            // A missing or empty display text is filled from the resource string for the column
            // name; this writes into the passed params object, so any other holder of it sees the
            // change too.
            if ((str_display == null) || (str_display.Length < 1))
               pd_params.Display = pd_params.Root.ResStr(pd_params.StrColumn);

            Params = pd_params;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }
      #region PropertyDescriptor overrides
      /// <summary>
      /// Read-only only when the t_readonly parameter is present and parses true; with no Params
      /// the property counts as editable.
      /// </summary>
      public override bool IsReadOnly
      {
         get
         {
            if (Params == null)
               return false;

            return Params.GetParamBool("t_readonly", false);
         }
      }

      /// <summary>
      /// Always false, so binding code never treats a value as needing to be persisted through this
      /// descriptor.
      /// </summary>
      public override bool ShouldSerializeValue(Object obj)
      {
         return false;    
      }

      public override Type ComponentType
      {
         get
         {
            return null;
         }
      }

      public override bool CanResetValue(Object obj)
      {     
         return false;
      }

      /// <summary>
      /// Fallback order is the Display parameter, then the raw column name, then an empty string.
      /// </summary>
      public override String DisplayName
      {
         get
         {
            if (Params == null)
               return "";
         
            if (Params.Display == null)
            {
               if (Params.StrColumn != null)
                  return Params.StrColumn;
               return "";
            }

            return Params.Display;
         }
      }

      /// <summary>
      /// Comes straight from Params.ColumnType, which subclasses may overwrite after construction
      /// (PropDescBoolOpt sets it to bool).
      /// </summary>
      public override Type PropertyType
      {
         get
         {
            return Params.ColumnType;
         }
      }

      public override void ResetValue(Object obj)
      {
      }
      #endregion /* PropertyDescriptor overrides */

      /// <summary>
      /// The component argument is ignored; the value always comes from Params.Item, so one
      /// descriptor is bound to one item.
      /// </summary>
      public override Object GetValue(Object component)
      {
         return GetData();
      }

      /// <summary>
      /// Returns null when there are no params or no item; otherwise the item's attribute for the
      /// configured table and column.
      /// </summary>
      public virtual Object GetData()
      {
         if (Params == null)
            return null;
         
         if (Params.Item == null)
            return null;

         return Params.Item.GetAttr(Params.StrTable, Params.StrColumn);
      }

      /// <summary>
      /// The getter turns the current value into text with ToString, giving "" for null; the setter
      /// passes the raw string to SetData with no type conversion.
      /// </summary>
      public virtual string DisplayableString
      {
         get
         {
            object obj = GetValue(null);
            if (obj == null)
               return "";

            string str = obj.ToString();
            return str;
         }

         set
         {
            SetData(value);
         }
      }

      public override void SetValue(Object component, Object val)
      {
         // Convert.ToString maps null to an empty string, so a null incoming value and an empty
         // current value compare equal and nothing is written. Errors from GetValue or SetData are
         // logged and the write is dropped.
         try
         {
            // A bound control writes back what it shows even when nobody changed it (under Mono
            // every control is validated on close); the value already shown is no change.
            if (Convert.ToString(val) == Convert.ToString(GetValue(component)))
               return;
            SetData(val);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Null values and missing params or item are ignored, so this path can never clear an
      /// attribute to null.
      /// </summary>
      public virtual void SetData(Object val)
      {
         try
         {
            if (val == null)
               return;

            if (Params == null)
               return;
         
            if (Params.Item == null)
               return;

            Params.Item.SetAttr(Params.StrTable, Params.StrColumn, val);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }


      /// <summary>
      /// Empty hook for subclasses that rebuild language-dependent text.
      /// </summary>
      public virtual void ResetLang()
      {
      }

      /// <summary>
      /// Only string-typed properties are checked; any other type passes at once. An exception
      /// anywhere in the loop fails validation.
      /// </summary>
      public virtual bool TestValidation(string input)
      {
         try
         {
            if (PropertyType != typeof(System.String))
               return true;

            bool b = true;
            // Each validation name from str_propattrs.t_validation_attrs runs only if the
            // same-named parameter is set true. All enabled checks run and their results are
            // ANDed, so one false fails the input. For example, with t_validate_integer=true the
            // input goes to t_validate_integer.
            foreach (string attr in str_propattrs.t_validation_attrs)
               if ((attr != null) && 
                   (attr.Length >= 1) &&
                   Params.GetParamBool(attr, false))
                     b &= HandleValidationAttr(attr, input);         
                  
            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return false;
         }
      }

      /// <summary>
      /// Runs the public method on this instance whose name equals the attribute, passing the input
      /// as the single argument; the result counts as pass or fail.
      /// </summary>
      public virtual bool HandleValidationAttr(string attr, string input)
      {
         try
         {
            if ((attr == null) || (attr.Length < 1))
               return true;

            MethodInfo mi = this.GetType().GetMethod(attr);
            // A name with no matching method counts as passing, as do a null result and any
            // exception, so only an explicit false fails.
            if (mi == null)
               return true;

            object[] y = new Object[1];
            y[0] = input;

            object x = mi.Invoke(this, y);
            if (x == null)
               return true;

            // A non-bool return makes this cast throw, which the catch below turns into a pass.
            bool b = (bool)x;
            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Accepts an empty string or a whole number from 0 to 7: "5" passes, while "8" fails at the
      /// upper bound. A negative result from StringToPositiveInt fails at the lower bound.
      /// </summary>
      public virtual bool t_validate_eighths(string s)
      {
         try
         {
            if (PropertyType != typeof(System.String))
               return true;

            if ((s == null) || (s.Length < 1))
               return true;

            int n = UtilMisc.StringToPositiveInt(s);
            if (n < 0)
               return false;

            if (n > 7)
               return false;

            return true;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// int.Parse throws on text that is not a 32-bit integer, and the catch turns that into
      /// false: "12" passes, "1.5" and "99999999999" fail. Empty input passes.
      /// </summary>
      public virtual bool t_validate_integer(string s)
      {
         try
         {
            if (PropertyType != typeof(System.String))
               return true;

            if ((s == null) || (s.Length < 1))
               return true;

            // The parsed number is discarded; only whether parsing throws matters.
            int.Parse(s);
            return true;
         }
         catch 
         {
            return false;
         }
      }

      /// <summary>
      /// Passes empty input and any text for which StringToPositiveInt gives a result of zero or
      /// more; a negative result fails.
      /// </summary>
      public virtual bool t_validate_nonnegative_integer(string s)
      {
         try
         {
            bool b = true;

            if (PropertyType != typeof(System.String))
               return true;

            if ((s == null) || (s.Length < 1))
               return true;

            int n = UtilMisc.StringToPositiveInt(s);
            if (n < 0)
               b = false;

            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Returns true on every path, so enabling this check never rejects input.
      /// </summary>
      public virtual bool t_validate_multiline_text(string s)
      {
         try
         {
            bool b = true;

            if (PropertyType != typeof(System.String))
               return true;

            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Like the multiline check, this accepts every input.
      /// </summary>
      public virtual bool t_validate_singleline_text(string s)
      {
         try
         {
            bool b = true;

            if (PropertyType != typeof(System.String))
               return true;

            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Takes no argument and returns true.
      /// </summary>
      public virtual bool t_validate_unique()
      {
         try
         {
            bool b = true;
            
            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Returns true on every path.
      /// </summary>
      public virtual bool t_validate_stripwhitespace(string s)
      {
         try
         {
            bool b = true;

            if (PropertyType != typeof(System.String))
               return true;

            // no test here...

            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Empty input passes; otherwise the text must be accepted by UtilCurrency.IsCode. An
      /// exception counts as passing.
      /// </summary>
      public virtual bool t_validate_currency_code(string s)
      {
         try
         {
            if (PropertyType != typeof(System.String))
               return true;
         
            if ((s == null) || (s.Length < 1))
               return true;
         
            return UtilCurrency.IsCode(s);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return true;
         }
      }

      /// <summary>
      /// Checks the whole chain Params, Item, Root, Item.Props and Props.DispInfo, so callers can
      /// dereference Params.Item.Props.DispInfo after a true result.
      /// </summary>
      public virtual bool StateSane()
      {
         if (Params == null)
            return false;

         if (Params.Item == null)
            return false;

         if (Params.Root == null)
            return false;

         if (Params.Item.Props == null)
            return false;

         if (Params.Item.Props.DispInfo == null)
            return false;

         return true;
      }

      /// <summary>
      /// Finds, in the same item's property list, the descriptor named by the t_linked_prop
      /// parameter. The factory sets that name to the original link column.
      /// </summary>
      protected PropDescLink GetLinkedProp()
      {
         try
         {
            String link_prop = Params.GetParamString("t_linked_prop");
            if ((link_prop == null) || (link_prop.Length < 1))
               return null;

            // The "as" cast gives null both when no such property exists and when it is not a
            // PropDescLink.
            PropDescLink linked_prop = Params.Item.Props.FindProp(link_prop) as PropDescLink;
            return linked_prop;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }

      /// <summary>
      /// Looks up an item by id, first in the owning item's container and then across the whole
      /// root; an empty id gives null.
      /// </summary>
      protected virtual Item FindItem(string guid)
      {
         try
         {
            if ((guid == null) || (guid.Length < 1))
               return null;

            Item item = Params.Item.Container.GetItem(guid);
            if (item != null)
               return item;

            item = Params.Root.FindItem(guid);

            return item;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }

      /// <summary>
      /// Turns a resource key into display text. A null or empty key becomes "ts_unknown_item".
      /// When no resource text is found, the key itself is returned, so "ts_red" with no entry
      /// shows as "ts_red".
      /// </summary>
      protected string DisplayFromResKey(string reskey)
      {
         try
         {
            if ((reskey == null) || (reskey.Length == 0))
               reskey = "ts_unknown_item";

            if (Params != null)
               if (Params.Root != null)
               {
                  string str_display = Params.Root.ResStr(reskey);
                  if ((str_display != null) && (str_display.Length >= 1))
                     return str_display;
               }

            return reskey;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return "";
         }
      }

      /// <summary>
      /// Removes this column's entry from the item's option hash and stores the hash back with
      /// SetOpts; nothing happens when the item has no option hash.
      /// </summary>
      protected void RemoveOpt()
      {
         try
         {
            if (StateSane() == false)
               return;

            Hash hash = Params.Item.GetOpts();
            if (hash == null)
               return;

            Opts.RemoveOpt(hash, this.Params.StrColumn);
            Params.Item.SetOpts(hash);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Stores a value under this column in the item's option hash, keyed by StrColumn; a null
      /// value removes the entry instead.
      /// </summary>
      protected void SetOpt(object val)
      {
         try
         {
            if (StateSane() == false)
               return;

            if (val == null)
            {
               RemoveOpt();
               return;
            }

            // An item without an option hash gets a new one, which SetOpts then attaches.
            Hash hash = Params.Item.GetOpts();
            if (hash == null)
               hash = new Hash();

            Opts.SetOpt(hash, Params.StrColumn, val);
            Params.Item.SetOpts(hash);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Reads this column's boolean option. found reports whether an entry existed; the result is
      /// false when state is not sane, when there is no hash or on error.
      /// </summary>
      protected bool GetBoolOpt(out bool found)
      {
         found = false; // Out parameter, must init

         try
         {
            if (StateSane() == false)
               return false;

            Hash hash = Params.Item.GetOpts();
            if (hash == null)
               return false;

            bool b = Opts.GetBoolOpt(hash, Params.StrColumn, out found);
            return b;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return false;
         }
      }

      /// <summary>
      /// Same lookup as GetBoolOpt for a string option, giving "" when state or hash is missing or
      /// on error.
      /// </summary>
      protected string GetStringOpt(out bool found)
      {
         found = false; // Out parameter, must init

         try
         {
            if (StateSane() == false)
               return "";

            Hash hash = Params.Item.GetOpts();
            if (hash == null)
               return "";

            string s = Opts.GetStringOpt(hash, Params.StrColumn, out found);
            return s;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return "";
         }
      }
   } /* class PropDescBase */

   /// <summary>
   /// Exposes a boolean stored in the item's option hash under the column name instead of in a
   /// table attribute.
   /// </summary>
   public class PropDescBoolOpt : PropDescBase
   {
      public PropDescBoolOpt(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(pd_params, s, attrs)
      {
         if (pd_params == null)
            return;

         // Runs after the base constructor, so PropertyType reports bool from here on and
         // TestValidation passes every input at once.
         pd_params.ColumnType = typeof(bool);
      }

      public override Object GetData()
      {
         try
         {
            if (StateSane() == false)
               return false;

            bool found = false;

            // found is discarded, so an unset option reads as false here; only DisplayableString
            // tells unset apart from false.
            Object obj = GetBoolOpt(out found);
            return obj;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return false;
         }
      }

      /// <summary>
      /// Accepts a bool, or a string that counts as true only when it equals Boolean.TrueString
      /// exactly: "True" stores true, "true" or "yes" store false. An empty string changes nothing,
      /// and any other type stores false.
      /// </summary>
      public override void SetData(Object obj)
      {
         try
         {
            if (obj == null)
               return;

            bool b = false;
         
            if (obj is bool) 
            {
               b = (bool)obj;
            }
            else if (obj is string) 
            {
               string str_data = obj as string;
               if ((str_data == null) || (str_data.Length < 1))
                  return;

               b = str_data.Equals(System.Boolean.TrueString);
            }
         
            SetOpt(b);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// An option that was never set shows as "" rather than false; a stored value shows as the
      /// resource text for ts_true or ts_false.
      /// </summary>
      public override string DisplayableString 
      {
         get
         {
            try
            {
               if (StateSane() == false)
                  return "";

               bool found = false;
            
               bool b = GetBoolOpt(out found);
               if (found == false)
                  return "";

               string reskey = b ? "ts_true" : "ts_false";
               string ret = Params.Root.ResStr(reskey);
               return ret;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return "";
            }
         }

         // A one-character value clears the option. Any other value goes to UtilMisc.StringToBool
         // with Root and is stored as a bool.
         set
         {
            try
            {
               if (StateSane() == false)
                  return;

               if (value == null)
                  return;
            
               if (value.Length == 1)    // Blank
               {
                  RemoveOpt();
                  return;
               }
            
               bool b = UtilMisc.StringToBool(value, Params.Root);
               SetOpt(b);
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
            }
         }
      }
   }

   /// <summary>
   /// Read-only value computed on each read by a static method named in the t_class and t_method
   /// parameters, called with the root and the item.
   /// </summary>
   public class PropDescCalculated : PropDescBase
   {
      /// <summary>
      /// Filled once CachedMethod resolves the method and reused on later reads.
      /// </summary>
      protected MethodInfo _cached_method = null;
      public PropDescCalculated(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(pd_params, s, attrs)
      {
      }

      /// <summary>
      /// Type name from the t_class parameter; null on error.
      /// </summary>
      protected string StrType
      {
         get
         {
            try
            {
               string s = Params.GetParamString("t_class");
               return s;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return null;
            }
         }
      }

      /// <summary>
      /// Method name from the t_method parameter; null on error.
      /// </summary>
      protected string StrMethod
      {
         get
         {
            try
            {
               string s = Params.GetParamString("t_method");
               return s;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return null;
            }
         }
      }

      /// <summary>
      /// Resolves the type first in Root.MainAssembly, then through Type.GetType, and caches the
      /// method found. While the type cannot be resolved, null is returned and the lookup is tried
      /// again on the next read.
      /// </summary>
      protected MethodInfo CachedMethod
      {
         get
         {
            try
            {
               if (_cached_method == null)
               {
                  Type type = Params.Root.MainAssembly.GetType(StrType);
                  if (type == null)
                     type = Type.GetType(StrType);

                  if (type == null)
                     return null;
            
                  _cached_method = type.GetMethod(StrMethod);
               }

               return _cached_method;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return null;
            }
         }
      }

      /// <summary>
      /// Calls the cached method with (Root, Item) as its two arguments; a missing method or any
      /// exception gives null.
      /// </summary>
      protected Object Invoke()
      {
         try
         {
            if (CachedMethod == null)
               return null;

            object[] y = new Object[2];
            y[0] = Params.Root;
            y[1] = Params.Item;
         
            // The null target means only a static method can succeed; anything else throws and
            // ends as a logged null.
            object x = CachedMethod.Invoke(null, y);
            return x;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }
   
      // Get value calculates based on method
      public override Object GetValue(Object component)
      {
         try
         {
            // When state is not sane a warning is logged and "" is returned rather than null.
            if (StateSane() == false)
            {
               Diag.LogWarning("Problem in PropDescCalculated.GetValue");
               return "";
            }

            // Get value dynamically _each_ time
            Object val = Invoke();
            return val;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return "";
         }
      }

      /// <summary>
      /// Text form of the freshly computed value, "" when the method gives null or throws.
      /// </summary>
      public override string DisplayableString
      {
         get
         {
            try{
               object obj = GetValue(null);
               if (obj == null)
                  return "";

               string str = obj.ToString();
               return str;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return "";
            }
         }

         set
         {
            // should never be called...
            Diag.LogWarning("Attempt to set displayable string in PropDescCalculated");
         }
      
      }

   
      // We CANNOT set a calculated value...this should never get called.
      public override void SetValue(Object component, Object val)
      {
      }
   }

   /// <summary>
   /// Maps the t_proptype parameter to a descriptor class and builds the component-model attributes
   /// for it.
   /// </summary>
   public class PropDescFactory
   {
      /// <summary>
      /// Integer ids for the known t_proptype strings, used only as switch labels below.
      /// </summary>
      private const int PROPTYPE_NORMAL = 0;
      private const int PROPTYPE_RESKEY = 1;
      private const int PROPTYPE_CALCULATED = 2;
      private const int PROPTYPE_DYNRESENUM_TABLECOL = 3;
      private const int PROPTYPE_DYNRESENUM_LIST = 4;
      private const int PROPTYPE_BOOL_OPT = 5;
      private const int PROPTYPE_STRING_OPT = 6;
      private const int PROPTYPE_RESKEY_OPT = 7;
      private const int PROPTYPE_DYNRESENUM_LIST_OPT = 8;

      /// <summary>
      /// Shared table from t_proptype text to id, filled on the first Create call.
      /// </summary>
      private static System.Collections.Hashtable _static_proptype_hash = null;

      protected PropDescFactory()
      {
      }
   
      /// <summary>
      /// Adds one descriptor for the params to proplist and returns true, or returns false on null
      /// arguments or error. "t_linked" is handled apart and may add several descriptors.
      /// </summary>
      public static bool Create(System.Collections.ArrayList proplist, PropDescParams pd_params)
      {
         if (_static_proptype_hash == null)
         {
            System.Collections.Hashtable hash = new System.Collections.Hashtable(20, 0.5f);
            hash.Add("t_normal"                , PROPTYPE_NORMAL);
            hash.Add("t_reskey"                , PROPTYPE_RESKEY);
            hash.Add("t_calculated"            , PROPTYPE_CALCULATED);
            hash.Add("t_dynresenum_tablecol"   , PROPTYPE_DYNRESENUM_TABLECOL);
            hash.Add("t_dynresenum_list"       , PROPTYPE_DYNRESENUM_LIST);
            hash.Add("t_bool_opt"              , PROPTYPE_BOOL_OPT);
            hash.Add("t_string_opt"            , PROPTYPE_STRING_OPT);
            hash.Add("t_reskey_opt"            , PROPTYPE_RESKEY_OPT);
            hash.Add("t_dynresenum_list_opt"   , PROPTYPE_DYNRESENUM_LIST_OPT);
            _static_proptype_hash = hash;
         }

         try
         {
            if (proplist == null)
               return false;

            if (pd_params == null)
               return false;

            // The linked case returns before the attributes below are built, because
            // CreateLinkedProp builds its own.
            String proptype = pd_params.GetParamString("t_proptype");
            if ((proptype != null) &&
                string.Equals(proptype, "t_linked"))
            {
               return CreateLinkedProp(proplist, pd_params);
            }

            System.Attribute[] attrs = pd_params.CreateAttrs();

            PropDescBase pd_init = null;

            object proptype_id = null;
            if (proptype != null)
               proptype_id = _static_proptype_hash[proptype];
         
            // A missing or unknown t_proptype maps to -1 and falls to the default branch, which
            // builds a plain PropDescBase.
            switch ((proptype_id != null) ? (int)proptype_id : -1)
            {
               case PROPTYPE_NORMAL:                  pd_init = new PropDescBase(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_RESKEY:                  pd_init = new PropDescResKey(pd_params, pd_params.StrColumn, attrs);  break;
               case PROPTYPE_CALCULATED:              pd_init = new PropDescCalculated(pd_params, pd_params.StrColumn, attrs);  break;
               case PROPTYPE_DYNRESENUM_TABLECOL:     pd_init = new DynEnumTableCol(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_DYNRESENUM_LIST:         pd_init = new DynEnumList(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_BOOL_OPT:                pd_init = new PropDescBoolOpt(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_STRING_OPT:              pd_init = new PropDescStringOpt(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_RESKEY_OPT:              pd_init = new PropDescResKeyOpt(pd_params, pd_params.StrColumn, attrs); break;
               case PROPTYPE_DYNRESENUM_LIST_OPT:     pd_init = new DynEnumListOpt(pd_params, pd_params.StrColumn, attrs); break;

               default:
                  pd_init = new PropDescBase(pd_params, pd_params.StrColumn, attrs);
                  break;
            }

            if (pd_init == null)
               return false;
         
            proplist.Add(pd_init);
            return true;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return false;
         }
      }

      /// <summary>
      /// Adds the link descriptor, its display-text companion, then one field descriptor per name
      /// in t_linked_fields. For example, column "owner" with fields that split into "name" and
      /// "city" gives owner, owner_display_text, owner_field_name and owner_field_city.
      /// </summary>
      protected static bool CreateLinkedProp(System.Collections.ArrayList proplist, PropDescParams pd_params)
      {
         try
         {
            if (pd_params == null)
               return false;
         
            if (proplist == null)
               return false;
         
            string col = pd_params.StrColumn;
            System.Attribute[] attrs = pd_params.CreateAttrs();

            PropDescLink pd_link = new PropDescLink(pd_params, col, attrs);
            if (pd_link == null)
               return false;

            proplist.Add(pd_link);


            // If the display descriptor cannot be built, false is returned although the link
            // descriptor has already been added.
            PropDescLinkDisplay pd_disp = CreateLinkedDisplay(pd_params);
            if (pd_disp == null)
               return false;

            proplist.Add(pd_disp);
         
            string additional_fields = pd_params.GetParamString("t_linked_fields");
            if ((additional_fields == null) || (additional_fields.Length < 1))
               return true;
         
            string[] cols = UtilMisc.RemoveWSandSplitComma(additional_fields);
            if ((cols == null) || (cols.Length < 1))
               return true;
         
            // Field names that yield no descriptor, such as empty ones, are skipped without
            // failing the whole link.
            foreach (string str_col in cols)
            {
               PropDescLinkField pd_field = CreateLinkedField(str_col, pd_params);
               if (pd_field != null)
                  proplist.Add(pd_field);
            }

            return true;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return false;
         }
      }

      protected static PropDescLinkDisplay CreateLinkedDisplay(PropDescParams pd_params_orig)
      {
         try
         {
            // Works on a copy so the changed parameters do not leak into the link descriptor; the
            // copy keeps the original StrColumn, and only the descriptor name gains
            // "_display_text".
            PropDescParams pd_params = (PropDescParams)pd_params_orig.Clone();
            string col = pd_params.StrColumn + "_display_text";

            pd_params.SetParamString("t_proptype", "t_linked_display_text");
            // Points the display descriptor at the link descriptor, which is registered under the
            // original column name.
            pd_params.SetParamString("t_linked_prop", pd_params_orig.StrColumn);

            System.Attribute[] attrs = pd_params.CreateAttrs();

            PropDescLinkDisplay pd_disp = new PropDescLinkDisplay(pd_params, col, attrs);
            return pd_disp;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }

      /// <summary>
      /// Builds the descriptor that shows one column of the linked item; an empty column name gives
      /// null.
      /// </summary>
      protected static PropDescLinkField CreateLinkedField(string str_col, PropDescParams pd_params_orig)
      {
         try
         {
            if ((str_col == null) || (str_col.Length < 1))
               return null;

            PropDescParams pd_params = (PropDescParams)pd_params_orig.Clone();
            string col = pd_params.StrColumn + "_field_" + str_col;

            pd_params.SetParamString("t_proptype", "t_linked_field");
            pd_params.SetParamString("t_linked_prop", pd_params_orig.StrColumn);
            // The copy does not carry the field list; it records only its own column in
            // t_linked_field_col.
            pd_params.SetParamString("t_linked_fields", null);
            pd_params.SetParamString("t_linked_field_col", str_col);

            System.Attribute[] attrs = pd_params.CreateAttrs();

            PropDescLinkField pd_disp = new PropDescLinkField(pd_params, col, attrs);
            return pd_disp;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }
   
      /// <summary>
      /// Turns one layout attribute into a component-model attribute for category, description or
      /// browsable. Any other key is stored as a parameter, so building attributes also updates the
      /// params.
      /// </summary>
      public static void HandleDispInfoAttr(PropDescParams pd_params, Hash hash, string key, string val)
      {
         try
         {
            if (hash == null)
               return;

            if ((key == null) || (key.Length < 1))
               return;

            switch (key)
            {
               case "t_category":
                  PropDescFactory.AddCatAttr(pd_params, hash, val);
                  break;
               case "t_description":
                  PropDescFactory.AddDescAttr(pd_params, hash, val);
                  break;
               case "t_browsable":
                  PropDescFactory.AddBrowsableAttr(hash, val);
                  break;
               default:
                  pd_params.SetParamString(key, val);
                  break;
            }
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Adds the default description, category and default-value attributes, which attributes from
      /// the layout may later replace.
      /// </summary>
      public static void AddBaseAttrs(Hash hash, PropDescParams pd_params)
      {
         try
         {
            if (hash == null)
               return;

            if (pd_params == null)
               return;
         
            AddDefaultDescAttr(hash, pd_params);
            AddDefaultCatAttr(hash, pd_params);
            AddDefaultValAttr(hash, pd_params);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      public static void AddBrowsableAttr(Hash hash, string val)
      {
         try
         {
            if (hash == null)
               return;
         
            bool b = UtilMisc.StringToBool(val);

            System.ComponentModel.BrowsableAttribute attr = new System.ComponentModel.BrowsableAttribute(b);
            // Stored under the attribute's type name, so each kind of attribute has a single slot
            // in the hash.
            hash.SafeSetObj(attr.GetType().ToString(), attr);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Adds a category from the resource text for val, or val itself; an empty result adds
      /// nothing.
      /// </summary>
      public static void AddCatAttr(PropDescParams pd_params, Hash hash, String val)
      {
         try
         {
            if (hash == null)
               return;
         
            String str_res = FigureRes(pd_params, val);
            if ((str_res == null) || (str_res.Length < 1))
               return;
         
            System.ComponentModel.CategoryAttribute attr = new System.ComponentModel.CategoryAttribute(str_res);
            hash.SafeSetObj(attr.GetType().ToString(), attr);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Adds a description the same way as AddCatAttr.
      /// </summary>
      public static void AddDescAttr(PropDescParams pd_params, Hash hash, string val)
      {
         try
         {
            if (hash == null)
               return;
         
            String str_res = FigureRes(pd_params, val);
            if ((str_res == null) || (str_res.Length < 1))
               return;
         
            System.ComponentModel.DescriptionAttribute attr = new System.ComponentModel.DescriptionAttribute(str_res);
            hash.SafeSetObj(attr.GetType().ToString(), attr);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      /// <summary>
      /// Resource text for val, falling back to val itself; null when params, val or Root is
      /// missing. For example, "ts_general" gives its resource text if one exists, else
      /// "ts_general".
      /// </summary>
      protected static string FigureRes(PropDescParams pd_params, string val)
      {
         try
         {
            if (pd_params == null)
               return null;
         
            if ((val == null) || (val.Length < 1))
               return null;
         
            AppRoot root = pd_params.Root;
            if (root == null)
               return null;
         
            string str_res = root.ResStr(val);
            if ((str_res == null) || (str_res.Length < 1))
               str_res = val;
         
            return str_res;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }
   
      public static void AddDefaultDescAttr(Hash hash, PropDescParams pd_params)
      {
         try
         {
            if (hash == null)
               return;

            if (pd_params == null)
               return;
         
            AppRoot root = pd_params.Root;
            if (root == null)
               return;

            // Falls back from the column's resource text to the ts_nodesc resource, then to a
            // fixed English sentence.
            String str_desctxt = root.ResStr(pd_params.StrColumn);
            if ((str_desctxt == null) || (str_desctxt.Length < 1))
            {
               str_desctxt = root.ResStr("ts_nodesc");
               if ((str_desctxt == null) || (str_desctxt.Length < 1))
                  str_desctxt = "* No description available";
            }

            System.ComponentModel.DescriptionAttribute t_attrs = new 
               System.ComponentModel.DescriptionAttribute(str_desctxt);
         
            if (t_attrs != null)
            {
               hash.SafeSetObj(t_attrs.GetType().ToString(), t_attrs);
            }
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }

      public static void AddDefaultCatAttr(Hash hash, PropDescParams pd_params)
      {
         try
         {
            if (hash == null)
               return;

            if (pd_params == null)
               return;
         
            AppRoot root = pd_params.Root;
            if (root == null)
               return;

            String str_cat = root.ResStr(pd_params.StrTable);
            // Only a null resource falls back to the table name; an empty resource string is kept
            // as an empty category.
            if (str_cat == null)
               str_cat = pd_params.StrTable;

            System.ComponentModel.CategoryAttribute t_attrs = new 
               System.ComponentModel.CategoryAttribute(str_cat);
         
            if (t_attrs != null)
            {
               hash.SafeSetObj(t_attrs.GetType().ToString(), t_attrs);
            }
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }
   
      public static void AddDefaultValAttr(Hash hash, PropDescParams pd_params)
      {
         try
         {
            if (hash == null)
               return;

            if (pd_params == null)
               return;
         
            // Uses the DefaultValue the params object set up from the column type.
            DefaultValueAttribute val_attrs = new DefaultValueAttribute(pd_params.DefaultValue);
            if (val_attrs != null)
               hash.SafeSetObj(val_attrs.GetType().ToString(), val_attrs);
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }
   }

   /// <summary>
   /// Holds the id of another item in a normal attribute and shows that item's display text.
   /// </summary>
   public class PropDescLink : PropDescBase
   {
      public PropDescLink(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(pd_params, s, attrs)
      {
      }

      public override string DisplayableString 
      {
         get
         {
            try
            {
               if (StateSane() == false)
                  return "";
         
               // The stored value must be a non-empty string id; anything else shows as "".
               string guid_linked = GetData() as string;
               if ((guid_linked == null) || guid_linked.Length < 1)
                  return "";
            
               Item linked_item = FindItem(guid_linked);
               if (linked_item == null)
                  return "";

               // Renders the linked item with the owning item's display info.
               string str = linked_item.Display(Params.Root, Params.Item.Props.DispInfo);
               
               if (str == null)
                  return "";
               
               return str;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return "";
            }
         }

         set
         {
            // we are read only, do not set...
            Diag.LogWarning("Atetmpt to set displayable string in PropDescLink");
         }
      }
   }


   /// <summary>
   /// Shows the linked item's display text as its own property and lets a string edit write back
   /// into the linked item.
   /// </summary>
   public class PropDescLinkDisplay : PropDescBase
   {
      public PropDescLinkDisplay(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(pd_params, s, attrs)
      {
      }
      /// <summary>
      /// Returns the display text from the linked descriptor, or "" with a warning when state is
      /// not sane.
      /// </summary>
      public override Object GetValue(Object component)
      {
         try
         {
            if (StateSane() == false)
            {
               Diag.LogWarning("Problem in PropDescLinkDisplay.GetValue");
               return "";
            }
            
            return DisplayableString;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return "";
         }
      }

      /// <summary>
      /// Writes the text into the column that displays the linked item, and only when that column's
      /// type is string. Every other case falls through to a warning and changes nothing.
      /// </summary>
      public override void SetValue(Object component, Object val)
      {
         try
         {
            if ((val != null) && (val.GetType() == typeof(string)))
            {
               string text_value = (string)val;

               if (StateSane() && (Params.Item != null))
               {
                  // StrColumn here is the original link column, because the factory keeps it in
                  // the copied params, so this fetches the item the link points to.
                  Item item_link = Params.Item.GetLink(Params.StrTable, Params.StrColumn);
                  if (item_link != null)
                  {
                     string item_type = item_link.ItemType;                
                     if ((item_type != null) && (item_type.Length >= 1))
                     {
                        // Makes sure the linked item has its properties before its display info is
                        // read.
                        item_link.AssureProps(Params.Root, Params.Item.Props.DispInfo);
                        string strcol = UtilMisc.FigureDisplayCol(item_link, item_link.Props.DispInfo);

                        if ((strcol != null) && (strcol.Length >= 1))
                        {
                           Type type_val = item_link.Container.GetAttrType(item_type, strcol);
                           if (type_val == typeof(string))
                           {
                              item_link.SetAttr(item_type, strcol, text_value);
                              return;
                           }
                        }
                     }
                  }
               }
            }

            Diag.LogWarning("Problem in PropDescLinkDisplay.SetValue()");
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
         }
      }
   
      public override string DisplayableString
      {
         get
         {
            try
            {
               if (StateSane() == false)
                  return "";

               PropDescLink pd_link = GetLinkedProp();
               if (pd_link == null)
                  return "";
               
               return pd_link.DisplayableString;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return "";
            }
         }

         set
         {
            // should never be called...
            Diag.LogWarning("Attempt to set displayable string in PropDescLinkDisplay");
         }
      }
   }

   /// <summary>
   /// Shows one column, named by t_linked_field_col, of the linked item as a read-only property.
   /// </summary>
   public class PropDescLinkField : PropDescBase
   {
      public PropDescLinkField(PropDescParams pd_params, String s, System.Attribute[] attrs) 
         : base(pd_params, s, attrs)
      {
      }

      public override Object GetValue(Object component)
      {
         try
         {
            if (StateSane() == false)
            {
               Diag.LogWarning("Problem in PropDescLinkField.GetValue");
               return "";
            }
            
            return DisplayableString;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return "";
         }
      }

      // should never be called...
      public override void SetValue(Object component, Object val)
      {
      }

      /// <summary>
      /// Follows the sibling link descriptor's stored id to the item it names; null at any missing
      /// step.
      /// </summary>
      protected Item FigureLinkedItem()
      {
         try
         {
            PropDescLink pd_link = GetLinkedProp();
            if (pd_link == null)
               return null;

            string guid_link = pd_link.GetData() as string;
            if ((guid_link == null) || (guid_link.Length < 1))
               return null;

            Item linked_item = FindItem(guid_link);
            return linked_item;
         }
         catch (Exception ex)
         {
            Diag.LogException(ex);
            return null;
         }
      }
      
      /// <summary> Get the _field_ from the _linked_item_ </summary>
      public override string DisplayableString
      {
         get
         {
            try
            {
               if (StateSane() == false)
                  return "";

               Item linked_item = FigureLinkedItem();
               if (linked_item == null)
                  return "";

               string col = Params.GetParamString("t_linked_field_col");
               if ((col == null) || (col.Length < 1))
                  return "";

               linked_item.AssureProps(Params.Root, Params.Item.Props.DispInfo);
               // Uses the linked item's own descriptor for that column, so its text follows that
               // descriptor's rules, such as a bool option showing ts_true or ts_false.
               PropDescBase pd_base = linked_item.Props.FindProp(col) as PropDescBase;
               if (pd_base == null)
                  return "";

               return pd_base.DisplayableString;
            }
            catch (Exception ex)
            {
               Diag.LogException(ex);
               return "";
            }
         }

         set
         {
            // should never be called...
            Diag.LogWarning("Attempt to set displayable string in PropDescLinkDisplay");
         }
      }
   }
}
