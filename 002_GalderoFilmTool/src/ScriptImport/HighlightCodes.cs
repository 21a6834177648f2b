/*
 * Turns an RTF text colour and highlight colour into a script style. A static table, built on
 * first lookup, maps each packed colour pair to a category id. The table is read from resource
 * strings named "<id>_colorpair", one for each default breakdown category plus "ft_slugline". The
 * id found is then turned into a ScriptStyles value, and any miss gives Unknown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Galdero.Util;
using Galdero.Util.Rtf;

namespace Galdero.FilmTool.ScriptImport
{
	public class HighlightCodes
	{
		/// <summary>
		/// Keys are the packed long colour pair written as a decimal string, and values are
		/// category ids; the table stays null until BuildColorPairs runs with a root.
		/// </summary>
		protected static Hash _colorpairs=null;
		/// <summary>
		/// While false, ids are mapped through the switch below rather than through Enum.Parse.
		/// </summary>
		protected static bool UseEnumParse=false;

		protected HighlightCodes()
		{
		}

		public static ScriptStyles ColorpairToScriptStyle(AppRoot root,RTFColor rtf_fore,RTFColor rtf_highlight)
		{
			// With no foreground given the text is black, and with no highlight the pair uses white
			// as background, matching pairs configured with a black text or a white back.
			int fore=Color.Black.ToArgb();
			int highlight=Color.White.ToArgb();

			if(null!=rtf_fore)
				fore=rtf_fore.ToArgb();
			
			if(null!=rtf_highlight)
				highlight=rtf_highlight.ToArgb();

			long colorpair=UtilColor.ToColorPair(fore,highlight);
			return ColorpairToScriptStyle(root,colorpair);
		}

		public static ScriptStyles ColorpairToScriptStyle(AppRoot root,Color fore,Color back)
		{
			long colorpair=UtilColor.ToColorPair(fore,back);
			return ColorpairToScriptStyle(root,colorpair);
		}

		public static bool HaveColorPairs
		{
			get
			{
				// Becomes true once BuildColorPairs has run with a root, even if no pairs were
				// added, so an empty table is not rebuilt on later lookups.
				return null!=_colorpairs;
			}
		}

		public static void BuildColorPairs(AppRoot root)
		{
			if(null == root)
				return;
			
			// Clearing the table keeps a rebuild from leaving pairs behind from an earlier
			// resource set.
			if(null!= _colorpairs)
				_colorpairs.Clear();
			else
				_colorpairs=new Hash();
			
			string[] bdcats=BDCat.DefaultBDCategories(root);
			if(null == bdcats || 1 > bdcats.Length)
				return;

			ArrayList ids=new ArrayList(bdcats);
			// The scene heading is not among the categories, so its pair is added to the same
			// lookup here.
			ids.Add("ft_slugline");

			foreach(string id in ids)
			{
				string res_id=id+"_colorpair";

				string colorpair=root.ResStr(res_id);
				if(null == colorpair || 1 > colorpair.Length)
					continue;

				Color fore;
				Color back;
				if(!UtilUI.StringToColorPair(colorpair,out fore,out back))
					continue;

				// Plain black-on-white text is never entered, so it stays Unknown and is not taken
				// as a category.
				if(fore.Equals(Color.Black) && back.Equals(Color.White))
					continue;
				
				long lpair=UtilColor.ToColorPair(fore,back);
				_colorpairs.SafeSetStr(lpair.ToString(),id);
				
				// A pair with a white or black text colour is also entered with the other of the
				// two, so both match. For example, a configured white-on-red pair also adds black
				// on red under the same id.
				if(fore.Equals(Color.White))
				{
					lpair=UtilColor.ToColorPair(Color.Black,back);
					_colorpairs.SafeSetStr(lpair.ToString(),id);
				}
				else if(fore.Equals(Color.Black))
				{
					lpair=UtilColor.ToColorPair(Color.White,back);
					_colorpairs.SafeSetStr(lpair.ToString(),id);
				}
			}
		}

		public static ScriptStyles ColorpairToScriptStyle(AppRoot root,long colorpair)
		{
			try
			{
				if(null == root)
					return ScriptStyles.Unknown;

				if(!HaveColorPairs)
					BuildColorPairs(root);

				if(!HaveColorPairs)
					return ScriptStyles.Unknown;

				// The lookup key must be written the same way as in BuildColorPairs, as the
				// decimal string of the packed pair.
				string id=_colorpairs.SafeGetStr(colorpair.ToString());
				if(null == id || 1 > id.Length)
					return ScriptStyles.Unknown;

				if(UseEnumParse)
				{
					if(!Enum.IsDefined(typeof(ScriptStyles),id))
						return ScriptStyles.Unknown;

					return (ScriptStyles)Enum.Parse(typeof(ScriptStyles),id,false);
				}

				// Ids without a case here, including ones from extra categories, end up as
				// Unknown.
				switch(id)
				{
					case "ft_slugline": return ScriptStyles.ft_slugline;
					case "ft_cat_cast": return ScriptStyles.ft_cat_cast;
					case "ft_cat_extras": return ScriptStyles.ft_cat_extras;
					case "ft_cat_stunts": return ScriptStyles.ft_cat_stunts;
					case "ft_cat_vehicles": return ScriptStyles.ft_cat_vehicles;
					case "ft_cat_props": return ScriptStyles.ft_cat_props;
					case "ft_cat_fx": return ScriptStyles.ft_cat_fx;
					case "ft_cat_costumes": return ScriptStyles.ft_cat_costumes;
					case "ft_cat_makeup": return ScriptStyles.ft_cat_makeup;
					case "ft_cat_animals": return ScriptStyles.ft_cat_animals;
					case "ft_cat_music": return ScriptStyles.ft_cat_music;
					case "ft_cat_sound": return ScriptStyles.ft_cat_sound;
					case "ft_cat_setdressing": return ScriptStyles.ft_cat_setdressing;
					case "ft_cat_greenery": return ScriptStyles.ft_cat_greenery;
					case "ft_cat_specialequip": return ScriptStyles.ft_cat_specialequip;
					case "ft_cat_security": return ScriptStyles.ft_cat_security;
					case "ft_cat_labor": return ScriptStyles.ft_cat_labor;
					case "ft_cat_shot": return ScriptStyles.ft_cat_shot;
					case "ft_cat_opticalfx": return ScriptStyles.ft_cat_opticalfx;
					case "ft_cat_mechfx": return ScriptStyles.ft_cat_mechfx;
					case "ft_cat_compfx": return ScriptStyles.ft_cat_compfx;
					case "ft_cat_misc": return ScriptStyles.ft_cat_misc;
					case "ft_cat_notes": return ScriptStyles.ft_cat_notes;
					case "ft_cat_uncategorized": return ScriptStyles.ft_cat_uncategorized;
				}
				return ScriptStyles.Unknown;
			}
			catch(Exception e)
			{
				// Any failure during the build or the lookup is logged and reported as Unknown, so
				// the import carries on.
				Diag.LogException(e);
				return ScriptStyles.Unknown;
			}
		}
	} // class HighlightCodes
}	// namespace Galdero.FilmTool.ScriptImport
