namespace Galdero.Util
{
  /// <summary>
  /// Constants and strings.
  /// </summary>
  public class str_misc
  {
    // preferences/booleans
    public const string	ts_true				= "ts_true";
    /// <summary>
    /// The true and false keys are resource names for displayed text, not the boolean values
    /// themselves.
    /// </summary>
    public const string ts_false			= "ts_false";
    
    public const string	ts_none				= "ts_none";
    
    /// <summary>
    /// Like the other keys here, this value equals its name.
    /// </summary>
    public const string ts_unknown_item			= "ts_unknown_item";

    /// <summary>
    /// &lt;empty&gt; or equivalent
    /// </summary>
    public const string ts_menu_item_empty		= "ts_menu_item_empty";

    /// <summary>
    /// error loading menu
    /// </summary>
    public const string	ts_menu_loaderr		        = "ts_menu_loaderr";

    /// <summary>
    /// The fatal error message and its caption are two separate keys, fetched independently.
    /// </summary>
    public const string	ts_err_fatal			= "ts_err_fatal";
    public const string	ts_fatalerr_caption		= "ts_fatalerr_caption";
    
    
    /// <summary>
    /// message displayed when an image cannot load from an image report field
    /// </summary>
    public const string	ts_image_notfound		= "ts_image_notfound";
    

    //
    // header columns
    //
    
    public const string	ts_header_column_key		= "ts_header_column_key";
    /// <summary>
    /// The key and value header keys name the two columns of a key and value grid.
    /// </summary>
    public const string	ts_header_column_val		= "ts_header_column_val";

    /// <summary>
    /// resizing start
    /// </summary>
    public const string	ts_resizing		= "ts_resizing";

    //
    // Buttons
    //
    /// <summary>
    /// new
    /// </summary>
    public const string	ts_btn_new                      = "ts_btn_new";
    /// <summary>
    /// edit
    /// </summary>
    public const string	ts_btn_edit                     = "ts_btn_edit";
    /// <summary>
    /// delete
    /// </summary>
    public const string ts_btn_delete                   = "ts_btn_delete";
    /// <summary>
    /// import
    /// </summary>
    public const string ts_btn_import                   = "ts_btn_import";
    /// <summary>
    /// export
    /// </summary>
    public const string ts_btn_export                   = "ts_btn_export";
    /// <summary>
    /// select
    /// </summary>
    public const string ts_btn_select                   = "ts_btn_select";
    /// <summary>
    /// unselect
    /// </summary>
    public const string ts_btn_unselect                 = "ts_btn_unselect";
    
    // MRU lists
    /// <summary>
    /// MRU: 1
    /// </summary>
    public const string	ts_menu_mru_1			= "ts_menu_mru_1";
    /// <summary>
    /// MRU: 2
    /// </summary>
    public const string	ts_menu_mru_2			= "ts_menu_mru_2";
    /// <summary>
    /// MRU: 3
    /// </summary>
    public const string	ts_menu_mru_3			= "ts_menu_mru_3";
    /// <summary>
    /// MRU: 4
    /// </summary>
    public const string	ts_menu_mru_4			= "ts_menu_mru_4";
    /// <summary>
    /// MRU: messy empty constant
    /// </summary>
    public const string	ts_menu_nomru			= "ts_menu_nomru";
    /// <summary>
    /// MRU's spacer
    /// </summary>
    public const string	ts_menu_mru_spacer		= "ts_menu_mru_spacer";

    
    /// <summary>
    /// tooltip for following/opening a standard url link
    /// </summary>
    public const string	 ts_follow_link_tooltip		= "ts_follow_link_tooltip";

    /// <summary>
    /// The protected constructor blocks direct instances of this constants-only class.
    /// </summary>
    protected str_misc()
    {
    }
  }
  
  /// <summary>
  /// Schemes
  /// </summary>
  public class str_schemes
  {
    /// <summary>
    /// URI scheme names are written in lower case and without the trailing colon.
    /// </summary>
    public const string file                            = "file";
    public const string ftp                             = "ftp";
    public const string gopher                          = "gopher";
    public const string mailto                          = "mailto";
    public const string news                            = "news";

    /// <summary>
    /// The protected constructor keeps this scheme holder from being instantiated directly.
    /// </summary>
    protected str_schemes()
    {
    }
  }
  
  /// <summary>
  /// Day of week
  /// </summary>
  public class str_day_of_week
  {
    //
    // short versions
    //
    
    public const string ts_monday_short			    = "ts_monday_short";
    /// <summary>
    /// Short, singular and plural day keys are kept apart by suffix, so each form has its own
    /// resource entry.
    /// </summary>
    public const string ts_tuesday_short		    = "ts_tuesday_short";
    public const string ts_wednesday_short		    = "ts_wednesday_short";
    public const string ts_thursday_short		    = "ts_thursday_short";
    public const string ts_friday_short			    = "ts_friday_short";
    public const string ts_saturday_short		    = "ts_saturday_short";
    public const string ts_sunday_short			    = "ts_sunday_short";

    //
    // singular
    //
    
    public const string ts_monday			    = "ts_monday";
    public const string ts_tuesday			    = "ts_tuesday";
    public const string ts_wednesday			    = "ts_wednesday";
    public const string ts_thursday			    = "ts_thursday";
    public const string ts_friday			    = "ts_friday";
    public const string ts_saturday			    = "ts_saturday";
    public const string ts_sunday			    = "ts_sunday";

    //
    // plural
    //
    
    public const string ts_mondays			    = "ts_mondays";
    public const string ts_tuesdays			    = "ts_tuesdays";
    public const string ts_wednesdays			    = "ts_wednesdays";
    public const string ts_thursdays			    = "ts_thursdays";
    public const string ts_fridays			    = "ts_fridays";
    public const string ts_saturdays			    = "ts_saturdays";
    public const string ts_sundays			    = "ts_sundays";

    /// <summary>
    /// The protected constructor blocks direct instances of this class.
    /// </summary>
    protected str_day_of_week()
    {
    }
  }
}
