namespace Galdero.Util
{
  /// <summary>
  /// export header fields
  /// </summary>
  public class str_t_csv_contacts_import
  {
    /// <summary>
    /// pass 1
    /// </summary>
    public const string ExportHeader	    = "First Name,Last Name,Middle Name,Name,Nickname,E-mail Address,Home Street,Home City,Home Postal Code,Home State,Home Country/Region,Home Phone,Home Fax,Mobile Phone,Personal Web Page,Business Street,Business City,Business Postal Code,Business State,Business Country/Region,Business Web Page,Business Phone,Business Fax,Pager,Company,Job Title,Department,Office Location,Notes";
    
    /// <summary>
    /// pass 1
    /// </summary>
    public const string FirstName		= "First Name";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Name			= "Name";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string LastName		= "Last Name";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string MidName			= "Middle Name";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Nickname		= "Nickname";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string EmailAddress		= "E-mail Address";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomeStreet		= "Home Street";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomeCity		= "Home City";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomePostalCode		= "Home Postal Code";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomeState		= "Home State";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomeCountry		= "Home Country/Region";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomePhone		= "Home Phone";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string HomeFax			= "Home Fax";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string MobilePhone		= "Mobile Phone";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string PersonalWebPage		= "Personal Web Page";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessStreet		= "Business Street";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessCity		= "Business City";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessPostalCode	= "Business Postal Code";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessState		= "Business State";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessCountry		= "Business Country/Region";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessWebPage		= "Business Web Page";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessPhone		= "Business Phone";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string BusinessFax		= "Business Fax";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Pager			= "Pager";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Company			= "Company";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string JobTitle		= "Job Title";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Department		= "Department";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string OfficeLocation		= "Office Location";
    /// <summary>
    /// pass 1
    /// </summary>
    public const string Notes			= "Notes";

    /// <summary>
    /// The protected constructor blocks direct instances; the header names above are matched as
    /// literal column text, so they must keep their exact spelling and case.
    /// </summary>
    protected str_t_csv_contacts_import()
    {
    }
  }
}
