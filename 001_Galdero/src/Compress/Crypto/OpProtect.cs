/*
 * Gates loading, saving and cookie handling on a signed license record bound to this machine. A
 * license text holds a signature followed by encrypted data. Validator splits it and checks the
 * signature against the strong-name public key of this assembly, and UserInfo parses the
 * dash-separated fields so date fields can be compared with today. A cookie is that text encrypted
 * with the C: volume serial, so CookieToOrig only recovers it on a volume with the same serial.
 * OrigToCookie checks install expiry, purchase date and future folder timestamps before issuing a
 * cookie; Cookie checks the registration expiry before Save gzips.
 */
using System;
using System.IO;
using System.Xml;
using Galdero.Compress.GZip;


namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// OpProtect checks whether a cookie is compatible with the DLL.
	/// </summary>
	public class OpProtect
	{
		private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

		public OpProtect()
		{
		}

		// Checks cookie; throws with msg if it is not valid.
		public bool Cookie(string cookie, string msg)
		{
			// Remember original message.
			string the_msg = msg;

			if(cookie != null && cookie.Length >= 1)
			{
				Validator validator = new Validator(GetPubKey());
				
				string signature;
				string sorig;
				string cookieOrig = validator.CookieToOrig(cookie);
				// DecomposeSigPlain overwrites msg with its diagnostic, which is null unless it
				// caught an exception; if it fails, that value rather than the caller's text goes
				// into the thrown exception.
				if(validator.DecomposeSigPlain(cookieOrig, out signature, out sorig, out msg))
				{
					msg = the_msg;
					if(validator.VerifySignature(sorig, signature))
					{
						UserInfo userinfo = new UserInfo(sorig);
						if(userinfo.Valid())
						{
							System.DateTime licExpiry = DateTime.MaxValue;
							// Passes only when RegExpiry parses and today is strictly before it; a
							// missing or unparsable date, or an expiry equal to today, falls
							// through to the throw.
							if(userinfo.GetDateField(UserFieldIdx.RegExpiry, out licExpiry)
								&& DateTime.Today < licExpiry)
								return true;
						}
					}
				}
			}
			throw new Exception(msg);
		}

		public bool Open(bool bDecompress,
			XmlDocument xmldoc, FileInfo finfo, string fullpath)
		{
			if(! bDecompress)
			{
				FileStream fstream = finfo.OpenRead();
				xmldoc.Load(fstream);
				fstream.Close();
			}
			else
			{
				GzipHelper.GunzipFile(xmldoc, fullpath);
			}
			return true;
		}

		// Only "protect" the essential, small .gzi file from obvious hacking
		public bool Save(bool bCompress, XmlDocument xmldoc,
			FileInfo finfo, string fullpath, string cookie, string msg)
		{
			// Uncompressed saves skip the license check; only the gzip path requires a valid
			// cookie.
			if(! bCompress)
			{
				FileStream fstream = finfo.Create();
				xmldoc.Save(fstream);
				fstream.Close();
				return true;
			}
			if(! Cookie(cookie, msg))
				return false;

			GzipHelper.GzipFile(xmldoc, fullpath);
			return true;
		}

		// Semi-special verification method.
		protected string CookieToOrig(string cookie)
		{
			// A default Validator is enough here because cookie decryption uses only the volume
			// serial, not the RSA key.
			Validator validator = new Validator();
			return validator.CookieToOrig(cookie);
		}

		public string[] GrabUserInfo(string cookie)
		{
			string cookieOrig = CookieToOrig(cookie);
			if(cookieOrig == null || cookieOrig.Length < 1)
				return null;
			
			Validator validator = new Validator(GetPubKey());
			
			string signature;
			string sorig;
			string msg = "Key Verification Failed";
			// With this out order, the signature lands in sorig and the decoded license text in
			// signature, and the calls below use them in that sense.
			if(! validator.DecomposeSigPlain(cookieOrig, out sorig, out signature, out msg))
				return null;

			if(! validator.VerifySignature(signature, sorig))
				return null;
			
			UserInfo userinfo = new UserInfo(signature);

			if(! userinfo.Valid())
				return null;
			
			return userinfo.Fields;
		}

		protected byte[] GetPubKey()
		{
			System.Reflection.AssemblyName asmname =
				System.Reflection.Assembly.GetAssembly(this.GetType()).GetName();
			
			byte [] pubkey = asmname.GetPublicKey();
			return pubkey;
		}

		public string OrigToCookie(string orig, string msg)
		{
			Validator validator = new Validator(GetPubKey());
				
			string signature;
			string sorig;

			if(validator.DecomposeSigPlain(orig, out signature, out sorig, out msg))
			{
				if(validator.VerifySignature(sorig, signature))
				{
					UserInfo userinfo = new UserInfo(sorig);
					if(userinfo.Valid())
					{
						DateTime installExpiry = DateTime.MaxValue;
						if(userinfo.GetDateField(UserFieldIdx.InstallExpiry, out installExpiry))
						{
							DateTime purchaseDate = DateTime.MinValue;
							if(userinfo.GetDateField(UserFieldIdx.PurchaseDate, out purchaseDate))
							{
								DateTime today = DateTime.Today;
								// Today must lie within purchaseDate and installExpiry, both ends
								// inclusive, and no checked folder may carry a timestamp ahead of
								// the clock.
								if(today <= installExpiry
									&& today >= purchaseDate
									&& ! TimeTravellingUser() )
									return validator.OrigToCookie(orig);
							}
						}
					}
				}
			}
			throw new Exception(msg);
		}

		// The system time can be rolled back to circumvent trial thresholds.
		// Folder time-stamps lying in the future reveal such a roll-back.
		protected bool TimeTravellingUser()
		{
			try
			{
				// An exception from the folder lookup or the scan is traced and counted as no
				// roll-back, so it does not block a cookie.
				string[] commonFolders =
				{
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.Recent),
					System.Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache)
				};
				
				foreach(string path in commonFolders)
					if(TimeTravellingUser(path))
						return true;
				
				return false;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
				return false;
			}
		}

		// Checks the folder itself and then its direct subfolders.
		protected bool TimeTravellingUser(string path)
		{
			try
			{
				if(! System.IO.Directory.Exists(path))
					return false;

				// UTC now is compared with UTC stamps, so a time-zone change alone is not read as
				// a roll-back.
				DirectoryInfo baseInfo = new DirectoryInfo(path);
				if(baseInfo == null)
					return false;
					
				// Check base directory before resorting to subdirs.
				if(DateTime.UtcNow < baseInfo.LastAccessTimeUtc)
					return true;
				if(DateTime.UtcNow < baseInfo.LastWriteTimeUtc)
					return true;

				// Only immediate subfolders are scanned, not deeper levels.
				DirectoryInfo [] subdirs = baseInfo.GetDirectories();
				if(subdirs == null || subdirs.Length < 1)
					return false;
				foreach(DirectoryInfo info in subdirs)
				{
					if(info == null)
						continue;
					
					if(DateTime.UtcNow < info.LastAccessTimeUtc)
						return true;
					if(DateTime.UtcNow < info.LastWriteTimeUtc)
						return true;
				}
				return false;
			}
			catch(Exception e)
			{
				System.Diagnostics.Trace.WriteLine(e.Message);
				return false;
			}
		}
	}
}
