/*
 * Reads a small CSS-like style string of name:value pairs separated by semicolons and turns it
 * into System.Drawing fonts and colors. ToHash splits the string into a Hash. The font helpers
 * read font-size, font-family, font-weight and font-style from it, and ToFont combines the
 * results. Each helper logs and swallows exceptions, and missing or unusable values fall back to
 * ArtFactory.SmallFont or Color.White. The two str_ classes only hold property names and values as
 * constants and have protected constructors.
 */
#region Using Directives

using System;
using System.Drawing;
using Galdero.Util;

#endregion


namespace Galdero.Util
{

public class str_csslite_keys
  {
  #region Constants

  public const string font_weight = "font-weight";
  public const string font_size = "font-size";
  public const string font_family = "font-family";
  public const string font_style = "font-style";
  public const string font_stretch = "font-stretch";
  public const string font_size_adjust = "font-size-adjust";
  public const string font_variant = "font-variant";
  public const string color = "color";
  public const string background_color = "background-color";
  public const string opacity = "opacity";
  public const string word_spacing = "word-spacing";
  public const string letter_spacing = "letter-spacing";
  public const string text_align = "text-align";
  public const string text_transform = "text-transform";
  public const string text_indent = "text-indent";
  public const string vertical_align = "vertical-align";
  public const string text_decoration = "text-decoration";
  public const string ddo_char_set = "ddo-char-set";
  public const string white_space = "white-space";
  public const string unicode_bidi = "unicode-bidi";
  public const string line_height = "line_height";
  public const string background_repeat = "background-repeat";
  public const string background_attachment = "background-attachment";

  #endregion

  protected str_csslite_keys(){}
  }
  

public class str_csslite_vals
  {
  #region Constants

  public const string normal = "normal";
  public const string inherit = "inherit";
  public const string rgb = "rgb";
  public const string lighter = "lighter";
  public const string bold = "bold";
  public const string bolder = "bolder";
  public const string italic = "italic";
  public const string oblique = "oblique";
  #endregion

  protected str_csslite_vals(){}
  }


public class CssLite
  {
  /// <summary>
  /// Example: "font-size:12pt;font-weight:bold" holds two entries, font-size and font-weight.
  /// </summary>
  protected const char _entrysep = ';';
  protected const char _fieldsep = ':';


  protected CssLite()
    {
    }

  public static Hash ToHash(String buf)
    {
    try 
      {
    	// Null or empty input gives null, which the Hash overloads treat as no style.
    	if (buf == null || buf.Length < 1)
	    	return null;
    	return UtilMisc.HashFromString(buf, _entrysep, _fieldsep);
      }
    catch (Exception ex)
      {
      Diag.LogException(ex);
    	return null;
    	}
    }
    

  public static Font ToFont(String buf)
    {
    try 
      {
	    Hash hash = ToHash(buf);
	    return ToFont(hash);
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return null;
    	}
    }


	public static bool ToBackgroundColor(Hash hash, out Color color)
	  {
	  // White is the result whenever no color is found, including after an exception.
	  color = Color.White;
  	try 
      {
    	if (CssLite.ToColor(hash, str_csslite_keys.background_color, out color))
    	  return true;
    	return false;
      }
    catch (Exception ex)
      {
      Diag.LogException(ex);
    	return false;
      }
    }


	public static bool ToColor(Hash hash, String key, out Color color)
	  {
	  color = Color.White;
  	try 
      {
    	if (hash == null)
	    	return false;
    	// A missing or empty key returns false and leaves color as White.
    	String value = hash.SafeGetStr(key);
    	if (value == null || value.Length < 1)
      		return false;
    	color = UtilUI.StringToColor(value);
    	return true;
    	}
    catch (Exception ex)
      {
      Diag.LogException(ex);
    	return false;
    	}
    }
    
    
  public static Font ToFont(Hash hash)
    {
    try 
      {
    	// A null or empty hash goes straight to the SmallFont fallback.
    	if (hash != null && hash.Count >= 1)
    		{
    		FontStyle fs = CssLite.ToFontStyle(hash);
    		FontFamily ff = CssLite.ToFontFamily(hash);
    		GraphicsUnit gu;
    		float size = CssLite.ToFontSize(hash, out gu);
    		// Style, family and size each have their own fallback, so the result can mix given and
    		// default values, such as a bold font in SmallFont's family.
    		if (ff != null && size >= 0 && size >= 0)
    			{
    			Font f = new Font(ff, size, fs, gu);
    			if (f != null)
    				return f;
    			}
    		}
    	return ArtFactory.SmallFont;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return ArtFactory.SmallFont;
    	}
    }


  public static float ToFontSize(Hash hash, out GraphicsUnit gu)
    {
    gu = GraphicsUnit.Display;
    try 
      {
    	if (hash != null)
    		{
    		String sizestr = hash.SafeGetStr(str_csslite_keys.font_size);
    		// Example: "12pt" splits into the letters "pt" for the unit and the digits "12" for a
    		// size of 12. The unit is set before the size check, so a fallback size is still
    		// paired with the unit parsed from the string.
    		String guAlpha = UtilMisc.StripAllButVanillaAlpha(sizestr);
    		gu = UtilUI.StringToGraphicsUnit(guAlpha);

    		String sizeNum = UtilMisc.StripAllButDigitsAndDecimal(sizestr);
    		float size = UtilMisc.StringToPositiveFloat(sizeNum);
    		// Zero or an unparsable number falls back to SmallFont's size.
    		if (size > 0)
    			return size;
    		}
    	return ArtFactory.SmallFont.Size;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return ArtFactory.SmallFont.Size;
    	}
    }


  public static FontFamily ToFontFamily(Hash hash)
    {
    try 
      {
    	if (hash != null)
    		{
    		String family = hash.SafeGetStr(str_csslite_keys.font_family);
    		if (family != null && family.Length >= 1)
    			{
    			// An unknown family name makes the FontFamily constructor throw, and the catch
    			// then returns SmallFont's family.
    			FontFamily ff = new FontFamily(family);
    			if (ff != null)
    				return ff;
    			}
    		}
    	return ArtFactory.SmallFont.FontFamily;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return ArtFactory.SmallFont.FontFamily;
    	}
    }
    

	public static bool HaveWeight(Hash hash)
	  {
  	try 
      {
    	if (hash == null)
      		return false;
	  	String s = hash.SafeGetStr(str_csslite_keys.font_weight);
  		if (s == null || s.Length < 1)
      		return false;
   		// Only exact, case-sensitive matches count: "bold" and "bolder" do, while "Bold" or a
   		// numeric weight such as "700" does not.
   		if (String.Equals(s, str_csslite_vals.bold))
      		return true;
		if (String.Equals(s, str_csslite_vals.bolder))
      		return true;
    	return false;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
    	return false;
    	}
    }


	public static bool HaveItalic(Hash hash)
	  {
  	try 
      {
    	if (hash == null)
      		return false;
     	String s = hash.SafeGetStr(str_csslite_keys.font_style);
  		if (s == null || s.Length < 1)
      		return false;
   		// Both "italic" and "oblique" map to italic; any other value, including "normal", does
   		// not.
   		if (String.Equals(s, str_csslite_vals.italic))
      		return true;
    	if (String.Equals(s, str_csslite_vals.oblique))
      		return true;
    	return false;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
    	return false;
    	}
    }


  public static FontStyle ToFontStyle(Hash hash)
    {
  	try 
      {
    	if (hash == null)
    	  return FontStyle.Regular;
    	bool bItalic = CssLite.HaveItalic(hash);
    	bool bWeight = CssLite.HaveWeight(hash);
    	if (bItalic == false && bWeight == false)
    	  return FontStyle.Regular;
    	if (bItalic == true && bWeight == false)
    	  return FontStyle.Italic;
    	if (bItalic == false && bWeight == true)
    	  return FontStyle.Bold;
    	// Both flags combine into Bold | Italic; the four cases cover every combination of the two
    	// flags.
    	if (bItalic == true && bWeight == true)
    	  return FontStyle.Bold | FontStyle.Italic;
    	return FontStyle.Regular;
    	}
    catch (Exception ex)
      {
    	Diag.LogException(ex);
    	return FontStyle.Regular;
    	}
    }

  }//class

}//namespace

//######################################################################## End File
