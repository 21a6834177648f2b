/*
 * Defines schedule option keys whose values end in a type tag ('_bool' or '_string'), plus layout
 * identifiers whose values repeat their field names.
 */
namespace Galdero.FilmTool
{
	public class str_sked_opts
	{
		public const string trackonboard		= "ft_skedopts_trackonboard_bool";
		public const string allowhelddays	    = "ft_skedopts_allowhelddays_bool";
      public const string droppickup		    = "ft_skedopts_droppickup_bool";
  		public const string union_sag		    = "ft_skedopts_union_sag_bool";
  		public const string union_actorsequity= "ft_skedopts_union_actorsequity_bool";
		public const string lockid		        = "ft_skedopts_lockid_bool";
		public const string layout_string     = "ft_skedopts_layout_string";

      /// <summary>
      /// These three start with 'fts_' rather than 'ft_skedopts_', so they do not share the option
      /// keys' prefix.
      /// </summary>
      public const string fts_skedopts_layout_list = "fts_skedopts_layout_list";
		public const string fts_skedopts_layout_thin_1	  = "fts_skedopts_layout_thin_1";
		public const string fts_skedopts_layout_thick_1 = "fts_skedopts_layout_thick_1";

		protected str_sked_opts() { }
	}
}
