using System;

namespace Galdero.Util
{
  /// <summary>
  /// Property attribute keys.
  /// </summary>
  public class str_propattrs
  {
    /// <summary>property type</summary>
    public const string	t_proptype		    = "t_proptype";
    /// <summary>description</summary>
    public const string	t_description		    = "t_description";
    /// <summary>category</summary>
    public const string	t_category		    = "t_category";
    /// <summary>browsable</summary>
    public const string	t_browsable		    = "t_browsable";
    /// <summary>default value</summary>
    public const string	t_defval                    = "t_defval";
    /// <summary>read only</summary>
    public const string	t_readonly		    = "t_readonly";
    /// <summary>display column for t_reskey</summary>
    public const string	t_displaycol		    = "t_displaycol";
    /// <summary>display fallback for t_reskey</summary>
    public const string	t_displayfallback	    = "t_displayfallback";
    
    /// <summary>
    /// The linked property and linked field keys are used together in the linked field example in
    /// str_proptypes.
    /// </summary>
    public const string	t_linked_prop		    = "t_linked_prop";
    public const string	t_linked_fields		    = "t_linked_fields";
    public const string	t_linked_field_col	    = "t_linked_field_col";
    

    //
    // validation flags
    //
    // NOTE that if you add a validation type then you must add it to the
    // t_validation_attrs array below
    // 
    /// <summary>validation flag eighths</summary>
    public const string	t_validate_eighths	    = "t_validate_eighths";
    /// <summary>validation flag integer</summary>
    public const string	t_validate_integer	    = "t_validate_integer";
    /// <summary>validation flag nonnegative integer</summary>
    public const string	t_validate_nonnegative_integer = "t_validate_nonnegative_integer";
    /// <summary>validation flag multiline text</summary>
    public const string	t_validate_multiline_text   = "t_validate_multiline_text";
    /// <summary>validation flag singleline text</summary>
    public const string	t_validate_singleline_text  = "t_validate_singleline_text";
    /// <summary>validation flag unique</summary>
    public const string t_validate_unique           = "t_validate_unique";
    /// <summary>validation flag key-contraint whitespace</summary>
    public const string	t_validate_stripwhitespace  = "t_validate_stripwhitespace";
    /// <summary>currency code validation flag</summary>
    public const string	t_validate_currency_code    = "t_validate_currency_code";

    // select text upon enter
    /// <summary>select the text upon a text box's receiving focus</summary>
    public const string	t_select_upon_enter	    = "t_select_upon_enter";

    // "reskey" attributes
    /// <summary>reskey resource list</summary>
    public const string	t_pick_from_reslist	    = "t_pick_from_reslist";
    /// <summary>reskey data table</summary>
    public const string	t_pick_from_table	    = "t_pick_from_table";
    /// <summary>reskey data column</summary>
    public const string	t_pick_from_reskey_col	    = "t_pick_from_reskey_col";
    /// <summary>reskey default entry when not bound</summary>
    public const string	t_res_default		    = "t_res_default";

    // "dynresenum_list" attributes
    /// <summary>parallel array of display/keys to allow "dynamic resource enum"
    /// lookup in UI</summary>
    // developer's note: t_dyntype_keys's X-form is actually the base-name
    //                   of an X[] which is used to set the label's
    //                   enumerable string resources
    public const string	t_dyntype_keys		    = "t_dyntype_keys";
    /// <summary>parallel array of display text when attribute value is
    /// t_dynresenum_list</summary>
    public const string	t_dyntype_disp		    = "t_dyntype_disp";

    // "t_linked_display_text" attributes
    /// <summary>
    /// the form of a $(_field_X) when a "linked_display_text" field
    /// is generated in the UI!
    /// </summary>
    public const string	t_propdesc_display	    = "t_propdesc_display";
    /// <summary>
    /// a key within the t_propdesc_display to substitute value for the property
    /// descriptor under consideration in the UI.
    /// </summary>
    public const string	_display_text		    = "_display_text";
    /// <summary>
    /// a key within the t_propdesc_display to access a linked field.
    /// </summary>
    public const string	_field_			    = "_field_";

    /// <summary>
    /// class name (prepend with reference's namespace)
    /// </summary>
    public const string t_class                         = "t_class";
    /// <summary>
    /// method passed in a type and returns a Type[] used to filter display
    /// </summary>
    public const string t_method                        = "t_method";

    /// <summary>
    /// The protected constructor blocks direct instances; the static validation array below still
    /// belongs to the type.
    /// </summary>
    protected str_propattrs()
    {
    }

    //
    // attribute lists
    //
    /// <summary>
    /// only check array values in these constants.
    /// </summary>
    public static readonly string[] t_validation_attrs = {
      t_validate_eighths,               t_validate_integer,
      t_validate_nonnegative_integer,   t_validate_multiline_text,
      t_validate_singleline_text,       t_validate_stripwhitespace,
      t_validate_currency_code
    };
    
  }
}
