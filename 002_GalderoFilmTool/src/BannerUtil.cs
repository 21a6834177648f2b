/*
 * Creates, reads, edits and draws banner items, whose one text attribute (ft_banner_10 /
 * ft_banner_10_info) holds either a resource key or literal text. NewBannerFromResKey builds a
 * DeepHash through the two NewBannerHash overloads and passes it to the data store to make the
 * item. GetDisplayText resolves the stored value to displayable text, and DrawBanner paints that
 * text. EditBannerText prefills a ValEdit dialog with the current text and writes back the user's
 * entry. Every public method catches exceptions, logs them through Diag, and returns null, false
 * or nothing.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Galdero.Util.Layout;

using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// Extra Properties code for Banner item type
	/// </summary>

	public class BannerUtil
	{
		/// <summary>
		/// Upper limit on the characters EditBannerText stores; a 3000-character entry is cut to
		/// its first 2048.
		/// </summary>
		public const int MaxBannerTextLen = 2048;

		/// <summary>
		/// Protected constructor; every member is static, so no instance is needed.
		/// </summary>
		protected BannerUtil()
		{
		}

		/// <summary>
		/// Returns true only when root, row and banner are all non-null and drawing finished
		/// without an exception. Row is only null-checked, and drawParams is passed by reference
		/// straight through to SkedEntryUtil.DrawLargeText.
		/// </summary>
		public static bool DrawBanner(
			AppRoot root,
			DrawPhase drawPhase,
			ref UIElementDrawParams drawParams,
			UltraGridRow row,
			Item banner,
			bool selected)
		{
			try 
			{
				if (root == null)
					return false;

				if (row == null)
					return false;

				if (banner == null)
					return false;

				string txt;
				txt = GetDisplayText(root, banner);

				SkedEntryUtil.DrawLargeText(
					root,
					ref drawParams,
					selected,
					txt,
					"ftset_board_color_banner");

				return true;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Template for a new banner: sets the item type to ft_banner_10 and presets the info
		/// attribute to the fallback resource key, so a banner with no text of its own still shows
		/// that resource. Items is only null-checked here.
		/// </summary>
		public static DeepHash NewBannerHash(
			IDataStore items,
			AppRoot root)
		{
			try 
			{
				if (root == null)
					return null;
				
				if (items == null)
					return null;

				DeepHash h;
				h = new DeepHash();

				h.Set("t_common_10", "t_common_10_item_type", "ft_banner_10");
				h.Set("ft_banner_10", "ft_banner_10_info", "fts_banner_displayfallback");

				return h;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Same template, but the info attribute is overwritten with reskey. A null or empty reskey
		/// returns null instead of falling back to the default banner.
		/// </summary>
		public static DeepHash NewBannerHash(
			IDataStore items,
			AppRoot root,
			string reskey)
		{
			try 
			{
				if (items == null)
					return null;

				if (root == null)
					return null;

				if (reskey == null || reskey.Length < 1)
					return null;

				DeepHash h;
				h = NewBannerHash(items, root) as DeepHash;
				if (h == null)
					return null;

				h.Set("ft_banner_10", "ft_banner_10_info", reskey);

				return h;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// A null items or root makes NewBannerHash return null, so NewItemFromDeepHash is only
		/// reached with a usable store and hash.
		/// </summary>
		public static Item NewBannerFromResKey(
			IDataStore items,
			AppRoot root,
			string reskey)
		{
			try 
			{
				DeepHash h;
				h = NewBannerHash(items, root, reskey);
				if (h == null)
					return null;

				Item u;
				u = items.NewItemFromDeepHash(h);
				return u;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Null text is stored as an empty string, which GetDisplayText later maps to the fallback
		/// key. The item type is not checked.
		/// </summary>
		public static void SetText(Item banner, string text)
		{
			try 
			{
				if (banner == null)
					return;

				if (text == null)
					text = "";

				banner.SetAttr(
					"ft_banner_10", 
					"ft_banner_10_info", 
					text);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Resolves in two steps: a missing or empty value becomes the fallback key, then the
		/// result is looked up with ResStr. If the lookup gives nothing, the stored string itself
		/// is returned, so a stored literal such as "Lunch" with no matching resource is shown as
		/// "Lunch".
		/// </summary>
		public static string GetDisplayText(AppRoot root, Item banner)
		{
			try 
			{
				if (banner == null)
					return null;

				if (root == null)
					return null;

				string txt;				
				txt = banner.GetStringAttr("ft_banner_10", "ft_banner_10_info");
				if (txt == null || txt.Length < 1)
					txt = "fts_banner_displayfallback";

				string text;
				text = root.ResStr(txt); 
				if (text == null || text.Length < 1)
					text = txt;
				
				return text;
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Acts only on writable ft_banner_10 items. A cancelled dialog or an empty entry leaves
		/// the text unchanged, and an accepted entry replaces the stored resource key with literal
		/// text.
		/// </summary>
		public static void EditBannerText(
			Control parent,
			AppRoot root,
			SchemaDisp schemadisp,
			Item banner,
			string captionkey)
		{
			try 
			{
				if (parent == null)
					return;

				if (root == null)
					return;

				if (schemadisp == null)
					return;

				if (banner == null)
					return;

				if (banner.Readonly)
					return;

				if (!banner.ItemType.Equals("ft_banner_10"))
					return;

				// default is the current text

				string origlabel;
				origlabel = banner.Display(root, schemadisp);

				string dfttext;
				dfttext = root.ResStrOrLiteral(origlabel);

				ValEdit ve;
				ve = new ValEdit();

				// Captionkey goes to the dialog unchecked; dfttext is the current text, resolved
				// with ResStrOrLiteral.
				ve.ResetLang(root, captionkey, dfttext); 

				DialogResult rslt;
				rslt = ve.ShowDialog(parent);
				if (rslt != DialogResult.OK)
					return;

				string val;
				val = ve.DispVal;
				if (val == null || val.Length < 1)
					return;

				// limit the text size

				if (val.Length > MaxBannerTextLen)
					val = val.Substring(0, MaxBannerTextLen);

				// store the new value

				banner.SetAttr("ft_banner_10", "ft_banner_10_info", val);
			} 
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

	}
}
