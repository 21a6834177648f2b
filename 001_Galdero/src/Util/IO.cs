/*
 * Static entry points that create a new OpProtect for each call and forward the arguments
 * unchanged. Open and Save drop the boolean result, so callers learn of failures only through
 * exceptions. OrigToCookie returns the cookie or throws, and GrabUserInfo returns the field array
 * or null when any check fails.
 */
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using Galdero.Compress.GZip;
using Galdero.Compress.Crypto;

namespace Galdero.Util
{
	/// <summary>
	/// IO provides gzi and cookie file operations.
	/// </summary>
	public class IO
	{
		private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

		// CTOR idiom
		protected IO() {}

		public static void Open(bool bDecompress, XmlDocument xmldoc,
			FileInfo finfo, string fullpath)
		{
			OpProtect op = new OpProtect();

			op.Open(bDecompress, xmldoc, finfo, fullpath);
		}

		public static void Save(bool bCompress, XmlDocument xmldoc,
			FileInfo finfo, string fullpath, string cookie, string msg)
		{
			OpProtect op = new OpProtect();

			op.Save(bCompress, xmldoc, finfo, fullpath, cookie, msg);
		}

		public static string OrigToCookie(string orig, string msg)
		{
			OpProtect op = new OpProtect();

			return op.OrigToCookie(orig, msg);
		}

		public static string [] GrabUserInfo(string cookie)
		{
			OpProtect op = new OpProtect();
			return op.GrabUserInfo(cookie);
		}
	}
}
