namespace Galdero.Util
{
  /// <summary>
  /// Property description strings
  /// </summary>
  public class str_props
  {
    /// <summary>
    /// default property description
    /// </summary>
    public const string ts_nodesc    = "ts_nodesc";

    /// <summary>
    /// The private constructor both blocks instances and stops any class outside this type from
    /// deriving from it.
    /// </summary>
    private str_props()
    {
    }
  }

  /// <summary>
  /// Property types are used to classify the properties of objects.
  /// these types are useful in understanding how to handle a property.
  /// </summary>
  public class str_proptypes
  {
    /// <summary>
    /// normal property type which is a normal value rather than
    /// a look-up value (e.g., t_reskey).
    /// </summary>
    /// <example>
    /// 
    /// [t_defval("")]
    /// [t_proptype("normal")]
    /// [t_description("location_addr2")]
    /// [t_validate_nonnegative_integer("true")]
    /// public string location_addr2
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.addr2].ToString();
    ///   }
    ///   
    ///   set
    ///   {
    ///     stringRow[(int)CI.addr2]=(value != null) ? value : "";
    ///   }
    /// }
    /// 
    /// </example>
    public const string t_normal           = "t_normal";
    /// <summary>
    /// property look up a external table.
    /// </summary>
    /// <example>
    /// 
    /// [t_defval("")]
    /// [t_proptype("reskey")]
    /// [t_description("contact")]
    /// [t_pick_from_table("contacts")]
    /// [t_pick_from_reskey_col("contact_id")]
    /// [t_displaycol("fullName")]
    /// [t_displayfallback("str_contacts_ui.fts_contact_name_fallback")]
    /// public string contact
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.contact];
    ///   }
    ///       
    ///   set
    ///   {
    ///     stringRow[(int)CI.contact]=(value != null) ? value : "";
    ///   }
    /// }
    /// 
    /// </example>
    public const string t_reskey           = "t_reskey";
    /// <summary>
    /// linked property, a look up field that dynamically
    /// affects the value of another element in the record,
    /// i.e., e.g., t_reskey ==> "t_linked".
    /// </summary>
    /// <example>
    /// 
    /// [t_defval("")]
    /// [t_proptype("linked")]
    /// [t_description("contact_name")]
    /// [t_readonly("true")]
    /// public string contact_name
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.contact_name];
    ///   }
    ///   
    ///   set
    ///   {
    ///     stringRow[(int)CI.contact_name]=(value != null) ? value : "";
    ///   }
    /// }
    /// 
    /// </example>
    public const string t_linked           = "t_linked";
    /// <summary>
    /// property lookup information that formats its result from a linked field,
    /// usually this is a t_linked property but t_reskey's are allowed with
    /// the exception of t_reskey's over t_linked fields.
    /// </summary>
    /// <example>
    /// 
    /// // a t_linked column that is used to display the time
    /// [t_defval("")]
    /// [t_proptype("linked")]
    /// [t_description("start_time")]
    /// public string start_time
    /// {
    ///  get
    ///  {
    ///    return item[(int)CI.start_time];
    ///  }
    ///  
    ///  set
    ///  {
    ///    stringRow[(int)CI.start_time]=(value != null) ? value : "";
    ///  }
    /// }
    /// 
    /// // the t_linked_display_text that displays the time linked field
    /// [t_defval("")]
    /// [t_proptype("linked_display_text")]
    /// [t_propdesc_display("@_field_(start_time,TimeOfDay)")]
    /// [t_description("start_time_linked_display_text")]
    /// [t_readonly("true")]
    /// public string start_time_disp
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.start_time_disp];
    ///   }
    /// }
    /// 
    /// </example>
    public const string t_linked_display_text = "t_linked_display_text";
    /// <summary>
    /// display a linked field using a "filter" for displaying the text
    /// </summary>
    /// <example>
    /// 
    /// [t_defval("")]
    /// [t_proptype("linked")]
    /// [t_description("contact_name")]
    /// [t_readonly("true")]
    /// public string contact_name
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.contact_name];
    ///   }
    /// }
    /// 
    /// [t_defval("")]
    /// [t_proptype("linked_field")]
    /// [t_description("contact_name_linked_field")]
    /// [t_linked_prop("money_due")]
    /// [t_linked_field_col("total_due")]
    /// [t_readonly("true")]
    /// [t_method("InvoiceFilter,Test")]
    /// public decimal money_due_total_due_linked_field
    /// {
    ///   get
    ///   {
    ///     return ComputeDueTotal();
    ///   }
    /// }    
    /// 
    /// </example>
    public const string t_linked_field = "t_linked_field";
    /// <summary>
    /// a calculated attribute, generally returns a calculated result by
    /// performing a computation over rows in a filter function and in
    /// some cases performs and output format based on an offset column in
    /// an array.
    /// </summary>
    /// <example>
    /// <code>
    /// [t_proptype("calculated")]
    /// [t_description("a calculated result")]
    /// [t_displayfallback("<br />")]
    /// public CalcResult[] CalcResult
    /// {
    ///   get
    ///   {
    ///     CalcResult[] results=ComputeResult();
    ///     return results;
    ///   }
    /// }
    /// </code>
    /// </example>
    public const string t_calculated           = "t_calculated";
    /// <summary>
    /// dynamic resource enum filter types taken from one column of a datatable
    /// </summary>
    /// <example>
    /// <code>
    /// [t_defval("")]
    /// [t_proptype("dynresenum_tablecol")]
    /// [t_description("filter_type")]
    /// [t_pick_from_table("filter_types")]
    /// [t_pick_from_reskey_col("id")]
    /// [t_displaycol("type")]
    /// public string filter_type
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.filter_type].ToString();
    ///   }
    ///   
    ///   set
    ///   {
    ///     stringRow[(int)CI.filter_type]=(value != null) ? value : "";
    ///   }
    /// }
    /// </code>
    /// </example>
    public const string t_dynresenum_tablecol = "t_dynresenum_tablecol";
    /// <summary>
    /// dynamic resource enum filter types taken from list of elements
    /// </summary>
    /// <example>
    /// <code>
    /// [t_defval("")]
    /// [t_proptype("dynresenum_list")]
    /// [t_description("filter_type")]
    /// [t_dyntype_keys("_fts_filter_type")]
    /// [t_dyntype_disp("First char=,Any char=_,Any char of=[]")]
    /// public string filter_type // enumerable type t_dynrefenum_list
    /// {
    ///   get
    ///   {
    ///     return stringRow[(int)CI.filter_type].ToString();
    ///   }
    /// 
    ///   set
    ///   {
    ///     stringRow[(int)CI.filter_type]=(value != null) ? value : "";
    ///   }
    /// }
    /// </code>
    /// </example>
    public const string t_dynresenum_list      = "t_dynresenum_list";

    //
    // optional property types
    //
    /// <summary>
    /// optional boolean; does not add an entry into the dataset unless
    /// the reskey is bound.  Use this for read-only reports to parameterize
    /// options to the report in a reasonable way.
    /// </summary>
    public const string t_bool_opt             = "t_bool_opt";
    /// <summary>
    /// similar to t_bool_opt but does not add an entry into the dataset unless
    /// the reskey is bound.  Use this for read-only reports to parameterize
    /// options to the report in a reasonable way.
    /// </summary>
    public const string t_string_opt           = "t_string_opt";
    /// <summary>
    /// similar to t_bool_opt but does not add an entry into the dataset unless
    /// the reskey is bound.  Use this for read-only reports to parameterize
    /// options to the report in a reasonable way.
    /// </summary>
    public const string t_reskey_opt           = "t_reskey_opt";
    /// <summary>
    /// allows desired optional field enum
    /// </summary>
    public const string t_dynresenum_list_opt  = "t_dynresenum_list_opt";

    /// <summary>
    /// The protected constructor keeps this property type holder from being instantiated directly.
    /// </summary>
    protected str_proptypes()
    {
    }
  }
}
