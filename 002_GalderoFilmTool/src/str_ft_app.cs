/*
 * Holds constants for the configuration file name, the resource base name and a private stamp;
 * only derived classes can construct it.
 */
using Galdero.Util;

namespace Galdero.FilmTool
{
	public class str_ft_app
	{
		public const string fts_configdoc_name = "SFS_config.xml";

		public const string fts_resources = "Galdero.FilmTool.Resources.ft";  // must match assembly relative name

		private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

		protected str_ft_app()
		{
		}
	}
}
