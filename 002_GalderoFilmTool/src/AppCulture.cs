/*
 * Supplies the film tool's culture handling on top of CultureBase. It records the chosen culture
 * in the settings, names the resource set that strings come from, and supplies a fallback for
 * resource keys that the resource set cannot answer. The fallback looks the key up in the open
 * user document's item store. It returns an empty string when any link from the root to the store
 * is missing, when no row or value matches, or when an exception is thrown.
 */
using System;
using System.Resources;
using System.Windows.Forms;

using Galdero.Util;

namespace Galdero.FilmTool	{
	public class AppCulture : CultureBase  {

		public AppCulture ( AppRoot root ) : base ( root ) {}

		public AppCulture ( AppRoot root, String rfc1766, bool bMarkSettings ) : base ( root, rfc1766, bMarkSettings ) {}

		protected override void MarkSettings ()	{
			// Stores the culture code under the same settings key that FTAppRoot.Init reads back
			// at startup to restore the culture.
			_root.Settings.Set ( "ftset_culture", _rfc1766 );
		}

		public override String GetResourceSetName () {
			return "Galdero.FilmTool.Resources.ft";	// no .resx or .cs
		}

		protected override String GetStringFallback ( String resource ) {
			try	{
				if ( resource == null || resource.Length < 1 )	{
					return "";
				}
				if ( _root == null )	{
					return "";
				}
				if ( _root.DocMgr == null )	{
					return "";
				}
				if ( _root.DocMgr.UserDoc == null ) {
					return "";
				}
				IDataStore ds = _root.DocMgr.UserDoc.Items;
				if ( ds == null )	{
					return "";
				}
				// The key must match a unique attribute of a fallback row, and only that row's
				// GUID comes back. The value is then read from the same row through a second
				// lookup.
				String guid_row = ds.FindItemGuid_ByUniqueAttrKeyVal ( "t_reskey_fallback_10", "t_reskey_fallback_10_key", resource );
				if ( guid_row == null || guid_row.Length < 1 )	{
					return "";
				}
				Item item = ds.GetItem ( guid_row );
				if ( item == null )	{
					return "";
				}
				String fallback = item.GetStringAttr ( "t_reskey_fallback_10", "t_reskey_fallback_10_value" );
				if ( fallback == null )	{
					return "";
				}
				return fallback;
			} catch ( Exception e ) { Diag.LogException ( e ); return ""; }
		}
				
	} // AppCulture
}
// namespace Galdero.FilmTool
