/*
 * Static wrappers around the Windows Forms clipboard that catch every exception and pass it to
 * Diag. A failed read returns null and a failed write is dropped, so callers must handle a null
 * data object.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Wrapper around the clipboard as shared singleton resource
	/// </summary>
	public class ClipboardHelper
	{
		//
		//	mutator
		//

		public static System.Windows.Forms.IDataObject GetDataObject()
		{
			try	{
				System.Windows.Forms.IDataObject	obj = System.Windows.Forms.Clipboard.GetDataObject();
				return obj;
			} catch( System.Exception e ) {
				Diag.LogLine("Clipboard service failure:  " + e.Message);
				return null;
			}

		}

		public static void SetDataObject(object data)
		{
			// Defaults persist to false, so the data is not asked to stay on the clipboard after
			// the application exits.
			SetDataObject(data, false);
		}

		public static void SetDataObject(object data, bool persist)
		{
			try	{
				System.Windows.Forms.Clipboard.SetDataObject(data, persist);
			} catch( System.Exception e ) {
				Diag.LogException(e);
			}
		}
	}
}
