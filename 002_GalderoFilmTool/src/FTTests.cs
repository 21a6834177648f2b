/*
 * Static predicates over a Galdero.Util.Item, each taking the same four arguments: an item, two
 * strings and an object. Three of them report whether the item has one particular table entry and
 * ignore their other arguments. SheetHasItem checks whether the item's GUID is listed in the sheet
 * item's bag, and returns false for any null input, a non-Item sheet or an exception.
 */
using System;
using Galdero.Util;

namespace Galdero.FilmTool
{
	public class FTTests : Galdero.Util.Tests
	{
		protected FTTests()
		{
		}

		public static bool HasBDCatTableEntry(Galdero.Util.Item i, string strparam1, string strparam2, object objparam)
		{
			return i.HasTableEntry("ft_bdcat_10");
		}

		public static bool HasBDITableEntry(Galdero.Util.Item i, string strparam1, string strparam2, object objparam)
		{
			return i.HasTableEntry("ft_bdi_10");
		}

		public static bool HasSheetTableEntry(Galdero.Util.Item i, string strparam1, string strparam2, object objparam)
		{
			return i.HasTableEntry("ft_bdsheet_10");
		}

		public static bool SheetHasItem(Item i, string strparam1, string strparam2, object sheet_item_obj)
		{
			try
			{
				if(sheet_item_obj==null) return false;
				Galdero.Util.Item sheet = sheet_item_obj as Galdero.Util.Item;
				if(sheet==null) return false;
				if(i==null) return false;
				
				string guid = i.GUID;
				if(sheet.ListContains("ft_bdsheet_10", "ft_bdsheet_10_list_sheet_10_itembag", guid)) return true; // Say the ItemBag has the GUID
				else return false;
			}
		    catch(Exception e)
		    {
				Galdero.Util.Diag.LogException(e);
				return false;
			}
		}
	}
}
