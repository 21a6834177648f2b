/*
 * Chooses a color settings key for a schedule entry from the type of item attached to it, and
 * turns that key into text and background colors from the application settings. Sheets get a key
 * from a table indexed by their stored int_ext and day_night values. That table is parsed from the
 * "fts_schedule_figurecolors" resource and cached in a static field. Daybreaks and banners get
 * fixed keys, and every other case falls back to "ftset_board_color_custom".
 */
using System;
using System.Drawing;

using Galdero.Util;

namespace Galdero.FilmTool
{
    public class SkedEntryColors
    {
        #region constructor
        // static only
        protected SkedEntryColors()
        {
        }
        #endregion
        #region atrributes
        /// <summary>
        /// Parsed color table: null until the first sheet lookup, and it stays null, so the parse
        /// is retried on each lookup, while the resource is missing or empty.
        /// </summary>
        protected static DeepHash _figurecolors = null;
        protected static DeepHash SB_FigureColors
        {
            get
            {
                return _figurecolors;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Every out color first gets a fixed default, so all are assigned even on an early return
        /// or an exception. The sheet's key gives the text and background pair. The border is the
        /// second color of the "ftset_board_color_border" pair, whose first color goes to the third
        /// out parameter.
        /// </summary>
        public static void FigureColorsFromSheet(AppRoot root, Item sheet,
            out Color text, out Color bg, out Color unused, out Color border)
        {
            text = Color.Black;
            bg = Color.White;
            unused = Color.Gray;
            border = Color.Black;

            try
            {
                if ( sheet == null )
                    return;
                if ( root == null )
                    return;

                string str_key = SkedEntryColors.FigureColorsFromSheet(root, sheet);

                UtilUI.SettingsKeyToColorPair(root.Settings, str_key, out text, out bg);

                UtilUI.SettingsKeyToColorPair(root.Settings, 
                    "ftset_board_color_border", out unused, out border);            
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }

        /// <summary>
        /// Same as the sheet overload, but the key comes from the entry's attached item, so
        /// daybreaks and banners get their own colors.
        /// </summary>
        public static void FigureColorsFromEntry(AppRoot root, Item entry,
            out Color text, out Color bg, out Color unused, out Color border)
        {
            text = Color.Black;
            bg = Color.White;
            unused = Color.Gray;
            border = Color.Black;

            try
            {
                if ( entry == null )
                    return;
                if ( root == null )
                    return;

                string str_key = SkedEntryColors.FigureColorsFromEntry(root, entry);

                UtilUI.SettingsKeyToColorPair(root.Settings, str_key, out text, out bg);

                UtilUI.SettingsKeyToColorPair(root.Settings, 
                    "ftset_board_color_border", out unused, out border);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
            }
        }

        /// <summary>
        /// Resolves the item attached to the entry and picks its key; a null entry or an exception
        /// gives null.
        /// </summary>
        public static string FigureColorsFromEntry(AppRoot root, Item entry)
        {
            try
            {
                if ( entry == null )
                    return null;
                Item item = SkedEntryUtil.GetAttachedItem(entry);
                return SkedEntryColors.FigureColorsFromAttachedItem(root, item);
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return null;
            }
        }

        /// <summary>
        /// Chooses by the attached item's type; a null root or item, or any type not listed, gets
        /// the custom key.
        /// </summary>
        public static string FigureColorsFromAttachedItem(AppRoot root, Item attached_item)
        {
            try
            {
                if ( root != null && attached_item != null  )
                {
                    string type = attached_item.ItemType;
                    if (  type == "ft_bdsheet_10" )
                        return SkedEntryColors.FigureColorsFromSheet(root, attached_item);
                    else if (  type == "ft_daybreak_10")
                        return SkedEntryColors.FigureColorsFromDaybreak(root, attached_item);
                    else if ( type == "ft_banner_10" )
                        return SkedEntryColors.FigureColorsFromBanner(root, attached_item);
                }
                return "ftset_board_color_custom";
            }
            catch (Exception exc)
            {
                Diag.LogException(exc);
                return "ftset_board_color_custom";
            }
        }

        /// <summary>
        /// Parses the resource text into a DeepHash keyed first by int_ext value and then by
        /// day_night value, as SBColorsFromSheetItem reads it, and stores it in the static cache.
        /// </summary>
        protected static void FigureSBColors(AppRoot root, DeepHash deep)
        {
            if ( root == null )
                return;
            string res = root.ResStr("fts_schedule_figurecolors");
            if( res == null || res.Length < 1 )
                return;
            SkedEntryColors._figurecolors = UtilMisc.DeepFromString(res);
        }

        /// <summary>
        /// Both values must be non-empty, and the table is built on first use. A sheet holding
        /// "fts_sheet_int" and "fts_sheet_day" gets the key stored under that pair, or the custom
        /// key when the pair is absent or not a string.
        /// </summary>
        public static string SBColorsFromSheetItem(AppRoot root, string intext, string daynight)
        {
            if ( intext != null && intext.Length >= 1 
                && daynight != null && daynight.Length >= 1  )
            {
                if (  SkedEntryColors.SB_FigureColors == null )
                    SkedEntryColors.FigureSBColors(root, SkedEntryColors.SB_FigureColors);
                if( SkedEntryColors.SB_FigureColors != null )
                {
                    string color_key = SkedEntryColors.SB_FigureColors.Get(intext, daynight) as string;
                    if ( color_key != null && color_key.Length >= 1 )
                        return color_key;
                }
            }
            return "ftset_board_color_custom";
        }

        /// <summary>
        /// Uses the raw stored attribute values, not display text, so the resource table must be
        /// keyed by the same values that sheets store.
        /// </summary>
        public static string SBColorsFromSheetItem(AppRoot root, Item sheet_item)
        {
            if ( sheet_item != null 
                && sheet_item.ItemType.Equals("ft_bdsheet_10") )
            {
                string int_ext = sheet_item.GetStringAttr(
                    "ft_bdsheet_10", 
                    "ft_bdsheet_10_int_ext");
                string day_night = sheet_item.GetStringAttr(
                    "ft_bdsheet_10", 
                    "ft_bdsheet_10_day_night");
                return SkedEntryColors.SBColorsFromSheetItem(root, int_ext, day_night);
            }
            else
                return "ftset_board_color_custom";
        }

        protected static string FigureColorsFromSheet(AppRoot root, Item sheet_item)
        {
            return SkedEntryColors.SBColorsFromSheetItem(root, sheet_item);
        }

        /// <summary>
        /// Daybreak and banner keys are fixed, and their items are not inspected.
        /// </summary>
        protected static string FigureColorsFromDaybreak(AppRoot root, Item daybreak_item)
        {
            return "ftset_board_color_daybreak";
        }

        protected static string FigureColorsFromBanner(AppRoot root, Item banner_item)
        {
            return "ftset_board_color_banner";
        }
        #endregion

    }
}
