/*
 * Defines string constants that all start with 'ft_10_'. The protected constructor stops code
 * outside the class and its subclasses from creating instances, while the constants stay reachable
 * through the type name.
 */
namespace Galdero.FilmTool.Schemas
{
  // constants for the meta show
	public class str_meta_show
	{
		public const string title			              = "ft_10_show_title";
		public const string company		              = "ft_10_company";
      public const string prod_num          	    = "ft_10_prod_num";
		public const string block_num	              = "ft_10_block_num";
      public const string episode_num       	    = "ft_10_episode_num";
		public const string episode_name	          = "ft_10_episode_name";
		
      public const string default_currency      	= "ft_10_default_currency";
		
      /// <summary>
      /// Field names and values do not always match: title maps to ft_10_show_title and
      /// script_uri_pw_encrypted maps to ft_10_script_uri_pw_enc. Lookups must therefore use the
      /// constant, not a string built from the field name.
      /// </summary>
      public const string script_uri		          = "ft_10_script_uri";
		public const string script_uri_user		      = "ft_10_script_uri_user";
		public const string script_uri_pw_encrypted  = "ft_10_script_uri_pw_enc";
		public const string script_dated		      = "ft_10_script_dated";

		public const string prepared_by		          = "ft_10_prepared_by";
		public const string timing			            = "ft_10_show_timing";
		public const string othernotes		          = "ft_10_show_other_notes";
      public const string misc_one                 = "ft_10_misc_one";
      public const string misc_two                 = "ft_10_misc_two";
      public const string misc_three               = "ft_10_misc_three";
      public const string misc_four                = "ft_10_misc_four";
      public const string misc_five                = "ft_10_misc_five";

      protected str_meta_show() { }
  }
}
