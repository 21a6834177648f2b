namespace Galdero.Util
{
  /// <summary>
  /// Strings relating to the contacts user interface.
  /// </summary>
  public class str_t_contacts_ui
  {
    // dialog
    /// <summary>
    /// save and close button tooltip
    /// </summary>
    public const string	fts_condlg_saveclose = "fts_condlg_saveclose";
    /// <summary>
    /// save and close button image resource
    /// </summary>
    public const string	ft_condlg_saveclose_img = "saveclose.bmp";
    
    /// <summary>
    /// general tab
    /// </summary>
    public const string	fts_contacts_general = "fts_contacts_general";
    /// <summary>
    /// home tab
    /// </summary>
    public const string	fts_contacts_home = "fts_contacts_home";
    /// <summary>
    /// business tab
    /// </summary>
    public const string	fts_contacts_business = "fts_contacts_business";
    /// <summary>
    /// availability tab
    /// </summary>
    public const string	fts_contacts_avail = "fts_contacts_avail";
    /// <summary>
    /// other tab
    /// </summary>
    public const string	fts_contacts_other = "fts_contacts_other";
    
    /// <summary>
    /// name section title
    /// </summary>
    public const string	fts_condlg_groupbox_name = "fts_condlg_groupbox_name";
    /// <summary>
    /// first name label
    /// </summary>
    public const string	fts_condlg_fname = "fts_condlg_fname";
    /// <summary>
    /// middle initial label
    /// </summary>
    public const string	fts_condlg_mi = "fts_condlg_mi";
    /// <summary>
    /// last name label
    /// </summary>
    public const string	fts_condlg_lname = "fts_condlg_lname";
    /// <summary>
    /// display as label
    /// </summary>
    public const string	fts_condlg_disp = "fts_condlg_disp";
    /// <summary>
    /// job title label
    /// </summary>
    public const string	fts_condlg_job = "fts_condlg_job";
      
    /// <summary>
    /// phone section title
    /// </summary>
    public const string	fts_condlg_groupbox_tel = "fts_condlg_groupbox_tel";
    /// <summary>
    /// mobile phone label
    /// </summary>
    public const string	fts_condlg_mobile = "fts_condlg_mobile";
    /// <summary>
    /// home phone label
    /// </summary>
    public const string	fts_condlg_homephone = "fts_condlg_homephone";
    /// <summary>
    /// business phone label
    /// </summary>
    public const string	fts_condlg_bizphone = "fts_condlg_bizphone";
    /// <summary>
    /// business fax label
    /// </summary>
    public const string	fts_condlg_bizfax = "fts_condlg_bizfax";
      
    /// <summary>
    /// email section title
    /// </summary>
    public const string	fts_condlg_groupbox_email = "fts_condlg_groupbox_email";
    /// <summary>
    /// primary email label
    /// </summary>
    public const string	fts_condlg_email_prim = "fts_condlg_email_prim";
    /// <summary>
    /// other email label
    /// </summary>
    public const string	fts_condlg_email_other = "fts_condlg_email_other";
    /// <summary>
    /// sms email label
    /// </summary>
    public const string	fts_condlg_email_sms = "fts_condlg_email_sms";
    
    /// <summary>
    /// home address
    /// </summary>
    public const string	fts_condlg_homeaddr = "fts_condlg_homeaddr";
    /// <summary>
    /// home city
    /// </summary>
    public const string	fts_condlg_homecity = "fts_condlg_homecity";
    /// <summary>
    /// home state/province
    /// </summary>
    public const string	fts_condlg_homestateprov = "fts_condlg_homestateprov";
    /// <summary>
    /// home post code
    /// </summary>
    public const string	fts_condlg_homepostcode = "fts_condlg_homepostcode";
    /// <summary>
    /// home country
    /// </summary>
    public const string	fts_condlg_homecountry = "fts_condlg_homecountry";
      
    /// <summary>
    /// business company
    /// </summary>
    public const string	fts_condlg_bizcompany = "fts_condlg_bizcompany";
    /// <summary>
    /// business address
    /// </summary>
    public const string	fts_condlg_bizaddr = "fts_condlg_bizaddr";
    /// <summary>
    /// business city
    /// </summary>
    public const string	fts_condlg_bizcity = "fts_condlg_bizcity";
    /// <summary>
    /// business state/province
    /// </summary>
    public const string	fts_condlg_bizstateprov = "fts_condlg_bizstateprov";
    /// <summary>
    /// business post code
    /// </summary>
    public const string	fts_condlg_bizpostcode = "fts_condlg_bizpostcode";
    /// <summary>
    /// business country
    /// </summary>
    public const string	fts_condlg_bizcountry = "fts_condlg_bizcountry";
    
    /// <summary>
    /// other notes
    /// </summary>
    public const string	fts_condlg_other_notes = "fts_condlg_other_notes";

    //
    // contact display
    //
    /// <summary>
    /// contact fallback
    /// </summary>
    public const string	fts_contact_displayfallback = "fts_contact_displayfallback";

    //
    // menus and shortcuts
    //
    /// <summary>
    /// add new
    /// </summary>
    public const string	fts_contact_addnew = "fts_contact_addnew";
    /// <summary>
    /// modify
    /// </summary>
    public const string	fts_contact_modify = "fts_contact_modify";
    /// <summary>
    /// cut
    /// </summary>
    public const string	fts_contact_cut = "fts_contact_cut";
    /// <summary>
    /// copy
    /// </summary>
    public const string	fts_contact_copy = "fts_contact_copy";
    /// <summary>
    /// paste
    /// </summary>
    public const string	fts_contact_paste = "fts_contact_paste";
    /// <summary>
    /// delete
    /// </summary>
    public const string	fts_contact_delete = "fts_contact_delete";

    /// <summary>
    /// delete confirmation message
    /// </summary>
    public const string	fts_contact_delete_confirm = "fts_contact_delete_confirm";
    /// <summary>
    /// delete confirmation format spec
    /// </summary>
    public const string	fts_contact_delete_formatspec = "fts_contact_delete_formatspec";

    //
    // import and export
    //

    /// <summary>
    /// contacts import success message
    /// </summary>
    public const string	fts_contact_import_status = "fts_contact_import_status";
    /// <summary>
    /// contacts import success message
    /// </summary>
    public const string	fts_contact_import_status_formatspec = "fts_contact_import_status_formatspec";

    /// <summary>
    /// contacts export success message
    /// </summary>
    public const string	fts_contact_export_status = "fts_contact_export_status";
    /// <summary>
    /// contacts export success message
    /// </summary>
    public const string	fts_contact_export_status_formatspec = "fts_contact_export_status_formatspec";

    /// <summary>
    /// create new contact status
    /// </summary>
    public const string	fts_contact_import_creating = "fts_contact_import_creating";
    /// <summary>
    /// create new contact format spec
    /// </summary>
    public const string	fts_contact_import_creating_formatspec = "fts_contact_import_creating_formatspec";
    
    //
    // other
    //
    /// <summary>
    /// unknown contact
    /// </summary>
    public const string	fts_contact_name_fallback = "fts_contact_name_fallback";

    /// <summary>
    /// contact link tooltip
    /// </summary>
    public const string	fts_contact_link_tooltip = "fts_contact_link_tooltip";
    /// <summary>
    /// contact link label
    /// </summary>
    public const string	fts_contact_link_label = "fts_contact_link_label";

    /// <summary>
    /// The protected constructor blocks direct instances of this constants-only class while still
    /// letting it be derived from.
    /// </summary>
    protected str_t_contacts_ui()
    {
    }
  }
}
