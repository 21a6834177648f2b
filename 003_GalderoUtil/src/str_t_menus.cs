/*
 * Collects the menu resource keys as string constants whose values match their field names. They
 * are grouped by top-level menu, edit status messages, view languages, contacts, report, help,
 * debug and shortcuts. The class holds no state and no methods; callers only read these constants.
 * C# copies a const's value into each compiled caller, so a changed value takes effect elsewhere
 * only after those callers are rebuilt. The protected constructor allows no instance outside the
 * class and its subclasses.
 */
namespace Galdero.Util
{
  /// <summary>
  /// Resource strings for menus.
  /// </summary>
  public class str_t_menus
  {
    //
    // top-level
    //
    public const string ts_menu_file		= "ts_menu_file";
    /// <summary>
    /// Top-level menu keys. Each value is the exact text of its field name, so a key can be rebuilt
    /// from the name or matched against it; two fields sharing a value would be indistinguishable
    /// to any lookup.
    /// </summary>
    public const string ts_menu_edit		= "ts_menu_edit";
    public const string ts_menu_view		= "ts_menu_view";
    public const string	ts_menu_import		= "ts_menu_import";
    public const string	ts_menu_export		= "ts_menu_export";
    public const string	ts_menu_contact		= "ts_menu_contact";
    public const string	ts_menu_report		= "ts_menu_report";
    public const string ts_menu_help		= "ts_menu_help";
    

    //
    // file
    //
    public const string ts_menu_filenew		= "ts_menu_filenew";
    /// <summary>
    /// File menu keys. ts_menu_fileexport_xls is its own string, distinct from ts_menu_fileexport,
    /// so a lookup for one never returns the other's entry.
    /// </summary>
    public const string	ts_menu_filenewdoc	= "ts_menu_filenewdoc";
    public const string	ts_menu_fileopen	= "ts_menu_fileopen";
    public const string	ts_menu_fileclose	= "ts_menu_fileclose";
    public const string	ts_menu_filesave	= "ts_menu_filesave";
    public const string	ts_menu_filesaveas	= "ts_menu_filesaveas";
    public const string	ts_menu_filepublish	= "ts_menu_filepublish";
    public const string	ts_menu_fileprint	= "ts_menu_fileprint";
    public const string	ts_menu_fileimport	= "ts_menu_fileimport";
    public const string	ts_menu_fileexport	= "ts_menu_fileexport";
    public const string	ts_menu_fileexport_xls	= "ts_menu_fileexport_xls";
    public const string	ts_menu_fileexit	= "ts_menu_fileexit";

    
    //
    // edit
    //
    public const string ts_menu_editadd		= "ts_menu_editadd";
    /// <summary>
    /// Edit menu keys. Only add, findref, modify, cut, copy, paste and delete have a matching
    /// "cannot" status key below; clearclipboard, selectall and quickfind have none.
    /// </summary>
    public const string	ts_menu_editfindref	= "ts_menu_editfindref";
    public const string	ts_menu_editmodify	= "ts_menu_editmodify";
    public const string	ts_menu_editcut		= "ts_menu_editcut";
    public const string	ts_menu_editcopy	= "ts_menu_editcopy";
    public const string	ts_menu_editpaste	= "ts_menu_editpaste";
    public const string	ts_menu_editdelete	= "ts_menu_editdelete";
    public const string	ts_menu_editclearclipboard	= "ts_menu_editclearclipboard";
    public const string	ts_menu_editselectall	= "ts_menu_editselectall";
    public const string	ts_menu_quickfind	= "ts_menu_quickfind";

    /// <summary>
    /// cannot add item status
    /// </summary>
    public const string	ts_menu_editcannotadd   = "ts_menu_editcannotadd";
    /// <summary>
    /// cannot find selected (referenced) item status
    /// </summary>
    public const string	ts_menu_editcannotfindref   = "ts_menu_editcannotfindref";
    /// <summary>
    /// cannot modify selected item status
    /// </summary>
    public const string	ts_menu_editcannotmodify   = "ts_menu_editcannotmodify";
    /// <summary>
    /// cannot cut selected item status
    /// </summary>
    public const string	ts_menu_editcannotcut   = "ts_menu_editcannotcut";
    /// <summary>
    /// cannot copy selected item status
    /// </summary>
    public const string	ts_menu_editcannotcopy   = "ts_menu_editcannotcopy";
    /// <summary>
    /// cannot paste selected item status
    /// </summary>
    public const string	ts_menu_editcannotpaste   = "ts_menu_editcannotpaste";
    /// <summary>
    /// cannot delete selected item status
    /// </summary>
    public const string	ts_menu_editcannotdelete   = "ts_menu_editcannotdelete";
    
    //
    // view
    //
    public const string ts_menu_viewcontacts    = "ts_menu_viewcontacts";
    /// <summary>
    /// View menu keys. Contacts and reports each have a second key ending in _sc, which is a
    /// different string, so the two are looked up independently.
    /// </summary>
    public const string ts_menu_viewcontacts_sc = "ts_menu_viewcontacts_sc";
    public const string ts_menu_viewreports	= "ts_menu_viewreports";
    public const string ts_menu_viewreports_sc  = "ts_menu_viewreports_sc";
    /// <summary>
    /// Language menu key. The per-locale keys that follow write each culture in lower case with
    /// underscores, as en_us for en_US, and zh_chs and zh_cht for zh_CHS and zh_CHT.
    /// </summary>
    public const string	ts_menu_viewlanguage	= "ts_menu_viewlanguage";
    //  locale-specific
    /// <summary>
    /// locale: default
    /// </summary>
    public const string	ts_menu_view_lang_default   = "ts_menu_view_lang_default";
    /// <summary>
    /// locale: en
    /// </summary>
    public const string	ts_menu_view_lang_en	    = "ts_menu_view_lang_en";
    /// <summary>
    /// locale: en_US
    /// </summary>
    public const string	ts_menu_view_lang_en_us	    = "ts_menu_view_lang_en_us";
    /// <summary>
    /// locale: en_GB
    /// </summary>
    public const string	ts_menu_view_lang_en_gb	    = "ts_menu_view_lang_en_gb";
    /// <summary>
    /// locale: en_AU
    /// </summary>
    public const string	ts_menu_view_lang_en_au	    = "ts_menu_view_lang_en_au";
    /// <summary>
    /// locale: fr
    /// </summary>
    public const string	ts_menu_view_lang_fr	    = "ts_menu_view_lang_fr";
    /// <summary>
    /// locale: it
    /// </summary>
    public const string	ts_menu_view_lang_it	    = "ts_menu_view_lang_it";
    /// <summary>
    /// locale: es
    /// </summary>
    public const string	ts_menu_view_lang_es	    = "ts_menu_view_lang_es";
    /// <summary>
    /// locale: pt
    /// </summary>
    public const string	ts_menu_view_lang_pt	    = "ts_menu_view_lang_pt";
    /// <summary>
    /// locale: de
    /// </summary>
    public const string	ts_menu_view_lang_de	    = "ts_menu_view_lang_de";
    /// <summary>
    /// locale: ja
    /// </summary>
    public const string	ts_menu_view_lang_ja	    = "ts_menu_view_lang_ja";
    /// <summary>
    /// locale: zh
    /// </summary>
    public const string	ts_menu_view_lang_zh	    = "ts_menu_view_lang_zh";
    /// <summary>
    /// locale: zh_CHS
    /// </summary>
    public const string	ts_menu_view_lang_zh_chs    = "ts_menu_view_lang_zh_chs";
    /// <summary>
    /// locale: zh_CHT
    /// </summary>
    public const string	ts_menu_view_lang_zh_cht    = "ts_menu_view_lang_zh_cht";


    //
    // contacts
    //
    public const string ts_menu_contact_addnew	    = "ts_menu_contact_addnew";
    /// <summary>
    /// Contacts menu keys; only addnew has an _sc companion here.
    /// </summary>
    public const string ts_menu_contact_addnew_sc   = "ts_menu_contact_addnew_sc"; 
    public const string ts_menu_contact_import	    = "ts_menu_contact_import";
    public const string	ts_menu_contact_export	    = "ts_menu_contact_export";


    
    //
    // report
    //
    public const string	ts_menu_report_test	    = "ts_menu_report_test";
    

    //
    // help
    //
    public const string	ts_menu_helpcontents	    = "ts_menu_helpcontents";
    /// <summary>
    /// Help menu keys; helpcontents is the only one with an _sc companion.
    /// </summary>
    public const string	ts_menu_helpcontents_sc	    = "ts_menu_helpcontents_sc";
    public const string	ts_menu_helpabout	    = "ts_menu_helpabout";
    public const string	ts_menu_helpregister	    = "ts_menu_helpregister";


    //
    // debug
    //
    public const string	ts_menu_debug		    = "ts_menu_debug";
    /// <summary>
    /// Debug menu keys, numbered one to three in words, alongside the ts_menu_debug key.
    /// </summary>
    public const string ts_menu_debug_one	    = "ts_menu_debug_one";
    public const string	ts_menu_debug_two	    = "ts_menu_debug_two";
    public const string	ts_menu_debug_three	    = "ts_menu_debug_three";


    //
    // shortcuts
    //
    
    public const string ts_menu_shortcut_new      = "ts_menu_shortcut_new";
    /// <summary>
    /// Shortcut keys form their own group, separate from the _sc keys above. Undo has a shortcut
    /// key here but no menu key anywhere in this class.
    /// </summary>
    public const string ts_menu_shortcut_open     = "ts_menu_shortcut_open";
    public const string ts_menu_shortcut_delete   = "ts_menu_shortcut_delete";
    public const string ts_menu_shortcut_findref  = "ts_menu_shortcut_findref";
    public const string ts_menu_shortcut_modify   = "ts_menu_shortcut_modify";
    public const string ts_menu_shortcut_undo     = "ts_menu_shortcut_undo";
    public const string ts_menu_shortcut_cut      = "ts_menu_shortcut_cut";
    public const string ts_menu_shortcut_copy     = "ts_menu_shortcut_copy";
    public const string ts_menu_shortcut_paste    = "ts_menu_shortcut_paste";
    public const string ts_menu_shortcut_print    = "ts_menu_shortcut_print";
    public const string ts_menu_shortcut_save     = "ts_menu_shortcut_save";
    public const string	ts_menu_shortcut_selectall	= "ts_menu_shortcut_selectall";

    /// <summary>
    /// Protected rather than private, so a subclass can still be declared and instantiated, while
    /// other code reaches the constants only through the type name.
    /// </summary>
    protected str_t_menus()
    {
    }
  }
}
