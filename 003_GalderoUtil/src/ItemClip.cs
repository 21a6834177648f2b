/*
 * Moves item GUIDs through the clipboard as one comma-separated string in the Text format.
 * Arr2DataObj and Item2DataObj pack one or more GUIDs into a DataObject; DataObj2Arr and
 * ArrFromClipboard unpack them, accepting the text only if every entry parses as a Guid, and
 * return null otherwise.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Class that maps items from/to DataObject
	/// </summary>
	public class ItemClip
	{
		protected ItemClip()
		{
		}

		//
		//	static methods that map into clip board type/format
		//

		public static IDataObject Arr2DataObj(string[] guids)
		{
			try	{
				// Null or empty input produces no DataObject, rather than one holding empty text.
				if ( null == guids || guids.Length < 1 ) { return null; }
				DataObject				obj = new System.Windows.Forms.DataObject();
				string					s = UtilMisc.ArrToCommaString(guids);
				obj.SetData(System.Windows.Forms.DataFormats.Text, s);
				return obj;
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		public static string[] ArrFromClipboard()
		{
			try	{
				IDataObject				obj = ClipboardHelper.GetDataObject();
				string[]				arr = DataObj2Arr(obj);
				return arr;
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		public static string[] DataObj2Arr(IDataObject obj)
		{
			try	{
				if ( null == obj ) { return null; }
				if ( !obj.GetDataPresent(System.Windows.Forms.DataFormats.Text) ) { return null; }
				string	s = obj.GetData(System.Windows.Forms.DataFormats.Text) as string;
				if ( null == s || s.Length < 1 ) { return null; }
				string[]	a = UtilMisc.RemoveWSandSplitComma(s);
				if ( null == a || a.Length < 1 ) { return null; }
				// Each entry is parsed only to validate it. A non-GUID entry throws
				// FormatException, which the catch turns into a quiet null, so ordinary text on
				// the clipboard yields null without anything being passed to Diag.
				foreach( string g in a )   { System.Guid check_guid = new System.Guid(g); }
				return a;
			} catch( System.Exception e ) {
				if ( e is System.FormatException ) { return null; } // Not a guid list
				Diag.LogException(e);
				return null;
			}
		}

		public static IDataObject Item2DataObj(Item item)
		{
			try	{
				if ( null == item ) { return null; }
				string	id	= item.GUID;
				string[] arr = new String[1];
				arr[0] = id;
				return Arr2DataObj(arr);
			} catch( System.Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

	}
}
