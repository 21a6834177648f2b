/*
 * Saves an XmlDocument to a file through gzip compression and loads it back the same way.
 */
using System.IO;
using System.IO.Compression;
using System.Xml;

namespace Galdero.Compress.GZip
{
	/// <summary>
	/// GzipHelper reads and writes gzip-compressed XML documents.
	/// </summary>
	public class GzipHelper
	{
		// CTOR idiom
		protected GzipHelper() {}

		public static void GzipFile(XmlDocument xmldoc, string fullpath)
		{
			// Create overwrites an existing file; the GZipStream is disposed first, which writes
			// its end before the file closes.
			using(FileStream fstream = new FileStream(fullpath, FileMode.Create, FileAccess.Write))
			using(GZipStream zstream = new GZipStream(fstream, CompressionMode.Compress))
				xmldoc.Save(zstream);
		}

		public static void GunzipFile(XmlDocument xmldoc, string fullpath)
		{
			// Open throws when the file is missing.
			using(FileStream fstream = new FileStream(fullpath, FileMode.Open, FileAccess.Read))
			using(GZipStream zstream = new GZipStream(fstream, CompressionMode.Decompress))
				xmldoc.Load(zstream);
		}
	}
}
