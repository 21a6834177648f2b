/*
 * Wraps a 1024-bit RSA provider with the text and key-blob handling that license files need. A key
 * comes from XML, from a strong-name key blob parsed by FigureParams, or is freshly generated.
 * CombineSigPlain and DecomposeSigPlain pack and unpack a 172-character Base64 signature followed
 * by the plain text, encrypted through RijndaelUtil with the signature as password. OrigToCookie
 * and CookieToOrig encrypt with the C: volume serial as the password instead. Plain text becomes
 * bytes through a lazily created UTF-16 encoding, so subclasses sign and verify the same bytes.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// RSA1024Util provides convenience key handling methods.
	/// </summary>
	public class RSA1024Util
	{
		/// <summary>
		/// The magic sits at offset 8 in a private key blob and at offset 20 in a strong-name
		/// public key, which carries a 12-byte header before the blob.
		/// </summary>
		public const int _magic_priv_idx = 8;
		public const int _magic_pub_idx = 20; 
		public const int _magic_size = 4;
		/// <summary>
		/// A 1024-bit key signs to 128 bytes, and Base64 encodes them as 43 groups of 4, giving 172
		/// characters.
		/// </summary>
		protected const int _siglen = 172;

		protected const string _GalderoKeyBlock = "GalderoKeyBlock";
		protected const string _StartKey = "<" + _GalderoKeyBlock + ">";
		protected const string _EndKey = "</" + _GalderoKeyBlock + ">";
		public const string _whitespace = @"\s+";
		private const string Stamp = "83A31E8E-DFCD-4561-9992-0A73DDAC16B1";

		protected RSACryptoServiceProvider _rsa;

		//----------CTOR 
		public RSA1024Util()
		{
			CtorFromXml(null);
		}

		public RSA1024Util(string xmlkey)
		{
			CtorFromXml(xmlkey);
		}

		public RSA1024Util(byte[] snkbuf)
		{
			CtorFromSnkBuf(snkbuf);
		}

		protected void CtorFromXml(string xmlkey)
		{
			// Inits new random key-pair
			_rsa = new RSACryptoServiceProvider(1024);

			// The provider already holds a random key pair, which an XML key replaces; null or
			// empty XML keeps the random pair.
			if(xmlkey == null || xmlkey.Length < 1)
				return;

			_rsa.FromXmlString(xmlkey);
		}

		protected void CtorFromSnkBuf(byte[] snkbuf)
		{
			if(snkbuf == null || snkbuf.Length < 1)
			{
				CtorFromXml(null);
				return;
			}

			RSAParameters rsaparam = FigureParams(snkbuf);

			CspParameters cspparam = new CspParameters();
			cspparam.KeyNumber = (int)KeyNumber.Signature;

			_rsa = new RSACryptoServiceProvider(1024, cspparam);
			_rsa.ImportParameters(rsaparam);
		}

		// PROPS
		protected RSACryptoServiceProvider RSA
		{
			get
			{				
				return _rsa;
			}
		}

		protected Encoding _pt_enc = null;
		public Encoding PlainTextEnc
		{
			get
			{
				// UTF-16 little-endian gives two bytes per UTF-16 unit, so "AB" becomes four bytes
				// before hashing or Base64.
				if(_pt_enc == null)
					// .NET specifies an int 2 byte encoding
					_pt_enc = new UnicodeEncoding();

				return _pt_enc;
			}
		}

		protected SHA1CryptoServiceProvider _sha = null;
		protected SHA1CryptoServiceProvider SHA
		{
			get
			{
				if(_sha == null)
					_sha = new SHA1CryptoServiceProvider();
				return _sha;
			}
		}

		public byte[] PlainTextToByte(string s)
		{
			if(s == null || s.Length < 1)
				return null;

			return PlainTextEnc.GetBytes(s);
		}

		public string ByteToPlainText(byte[] bytes)
		{
			if(bytes == null || bytes.Length < 1)
				return null;

			return PlainTextEnc.GetString(bytes);
		}

		public string PrivKeyXml
		{
			get
			{
				return RSA.ToXmlString(true);
			}
		}

		public string PubKeyXml
		{
			get
			{
				return RSA.ToXmlString(false);
			}
		}

		public static bool SnkBufIsPubLength(byte[] keypair)
		{
			if(keypair == null)
				return false;

			// 160 bytes is a 1024-bit strong-name public key: 20 bytes before the magic, 4 magic,
			// 4 bit length, 4 exponent and 128 modulus.
			return keypair.Length == 160;
		}

		/// <summary>
		/// CheckRSA1 verifies the byte string RSA1,
		/// used as magic symbol of the public key blob.
		/// </summary>
		/// <param name="pubkey">public-key blob (stored as .snk file</param>
		/// <returns>boolean indicating whether the blob has MS RSA1 prefix</returns>
		public static bool CheckRSA1(byte[] pubkey)
		{
			byte[] ba_magic = { 0x52 /*R*/, 0x53 /*S*/, 0x41 /*A*/, 0x31 /*1*/ };

			return CheckMagic(pubkey, ba_magic, _magic_pub_idx);
		}

		public static bool CheckRSA2(byte[] pubkey)
		{
			byte[] ba_magic = { 0x52 /*R*/, 0x53 /*S*/, 0x41 /*A*/, 0x32 /*2*/ };

			return CheckMagic(pubkey, ba_magic, _magic_priv_idx);
		}

		protected static bool CheckMagic(byte[] keypair, byte[] check, int idx)
		{
			// BlockCopy returns null when the array cannot supply 4 bytes at idx, so null or short
			// input yields false instead of throwing.
			byte[] ba = ByteUtil.BlockCopy(keypair, idx, _magic_size);

			if(ba == null)
				return false;

			for(int j=0 ; j < _magic_size; j++)
				if(check[j] != ba[j])
					return false;
			return true;
		}

		public static RSAParameters FigureParams(byte[] keypair)
		{
			RSAParameters rsaparam = new RSAParameters();

			if(keypair == null || keypair.Length < 1)
				return rsaparam;

			bool isPubKeyOnly = SnkBufIsPubLength(keypair);

			if(isPubKeyOnly)
			{
				if(!CheckRSA1(keypair))
					return rsaparam;
			}
			else
			{
				if(!CheckRSA2(keypair))
					return rsaparam;
			}

			int off = isPubKeyOnly
				? _magic_pub_idx
				: _magic_priv_idx;

			// After the magic come a 4-byte bit length, a 4-byte exponent and a 128-byte modulus,
			// then in private blobs P, Q, DP, DQ and InverseQ at 64 bytes each and D at 128. For a
			// private blob this puts the exponent at 16, the modulus at 20, P at 148, Q at 212, DP
			// at 276, DQ at 340, InverseQ at 404 and D at 468 through 596. For a public key, the
			// exponent is at 28 and the modulus spans 32 through 160.
			int lprev = off
					+ _magic_size;
			int lBitlen = 4;

			int lsExponent = lprev + lBitlen;
			int lExponent = 4;

			int lsModulus = lsExponent + lExponent;
			int lModulus = 128;

			int lsPbyte = lsModulus + lModulus;
			int lPbyte = 64;

			int lsQbyte = lsPbyte + lPbyte;
			int lQbyte = 64;

			int lsDPbyte = lsQbyte + lQbyte;
			int lDPbyte = 64;

			int lsDQbyte = lsDPbyte + lDPbyte;
			int lDQbyte = 64;

			int lsQinvbyte = lsDQbyte + lDQbyte;
			int lQinvbyte = 64;

			int lsDbyte = lsQinvbyte + lQinvbyte;
			int lDbyte = 128;

			rsaparam.Exponent = ByteUtil.BlockCopy(keypair, lsExponent, lExponent);
			// Blob integers are little-endian while RSAParameters expects big-endian, so each
			// copied field is reversed.
			Array.Reverse(rsaparam.Exponent);

			rsaparam.Modulus = ByteUtil.BlockCopy(keypair, lsModulus, lModulus);
			Array.Reverse(rsaparam.Modulus);

			if(isPubKeyOnly)
				return rsaparam;

			// A private blob shorter than 596 bytes makes BlockCopy return null somewhere below,
			// and Array.Reverse then throws.
			rsaparam.P = ByteUtil.BlockCopy(keypair, lsPbyte, lPbyte);
			Array.Reverse(rsaparam.P);
			rsaparam.Q = ByteUtil.BlockCopy(keypair, lsQbyte, lQbyte);
			Array.Reverse(rsaparam.Q);
			rsaparam.DP = ByteUtil.BlockCopy(keypair, lsDPbyte, lDPbyte);
			Array.Reverse(rsaparam.DP);
			rsaparam.DQ = ByteUtil.BlockCopy(keypair, lsDQbyte, lDQbyte);
			Array.Reverse(rsaparam.DQ);
			rsaparam.InverseQ = ByteUtil.BlockCopy(keypair, lsQinvbyte, lQinvbyte);
			Array.Reverse(rsaparam.InverseQ);
			rsaparam.D = ByteUtil.BlockCopy(keypair, lsDbyte, lDbyte);
			Array.Reverse(rsaparam.D);

			return rsaparam;
		}

		public string CombineSigPlain(string sig, string plain)
		{
			if(sig == null || sig.Length != _siglen)
				return "";

			if(plain == null || plain.Length < 1)
				return "";

			// Plain text goes to UTF-16 bytes and then to Base64 before encryption;
			// DecomposeSigPlain undoes these steps in reverse, so the extra Rijndael arguments
			// must match there.
			byte[] bplain = PlainTextEnc.GetBytes(plain);

			string scontent = ByteUtil.ByteToBase64String(bplain);

			// Encrypt using the RSA signature as key
			string sencrypted = RijndaelUtil.Encrypt(scontent, sig, "FF", "123456789ABCDEF0");

			// The output is the 172 signature characters followed directly by the Base64
			// ciphertext, which DecomposeSigPlain splits at _siglen.
			return sig + sencrypted;
		}

		protected RijndaelUtil _ru = null;

		protected RijndaelUtil RU
		{
			get
			{
				if(_ru == null)
					_ru = new RijndaelUtil();
				return _ru;
			}
		}

		protected static string RemoveWS(string str)
		{
			try
			{
				if(str == null || str.Length < 1)
					return null;
				
				// Replace all whitspace with zero length string.
				str = Regex.Replace(str, _whitespace, "");
				return str;
			}
			catch(Exception e)
			{
				Trace.WriteLine(e.Message);
				return null;
			}
		}

		protected string FindCombinedKeyContent(string orig)
		{
			// Strip off superfluous whitespace. Doing so is
			// probably bad for security, but convenient.
			// It makes the RSA key much easier to find in the
			// galderokey.xml file.
			orig = RemoveWS(orig);
			if(orig == null || orig.Length < 1)
				return null;

			// Example: after whitespace removal, "x<GalderoKeyBlock>ABC</GalderoKeyBlock>" gives
			// ix 1, which moves past the 17-character start tag to 18. With ne at 21, the result
			// is "ABC". The last end tag is used, so an earlier end tag stays inside the content.
			int ne = orig.LastIndexOf(_EndKey);
			int ix = orig.IndexOf(_StartKey);
			if(ix < 0)
				// const key == last resort
				return orig;

			// Searching starting from the end of the start key
			ix += _StartKey.Length;
			if(ix >= orig.Length)
				// const key == last resort
				return orig;

			if(ne < ix)
				// end precedes start  or  no end key
				return orig;

			string scombo = orig.Substring(ix, (ne - ix));
			return scombo;
		}

		public bool DecomposeSigPlain(string combined, out string sig, out string plain, out string diagmsg)
		{
			sig = "";
			plain = "";
			diagmsg = null;

			try
			{
				// Strip off superfluous whitespace. Doing so is
				// probably bad for security, but convenient.
				// It makes the RSA key much easier to find in the
				// galderokey.xml file.
				combined = FindCombinedKeyContent(combined);
				if(combined == null || combined.Length < _siglen + 1)
					return false;

				sig = combined.Substring(0, _siglen);

				string sencrypted = 
					combined.Substring(_siglen, combined.Length - _siglen);

				// Decrypt using the RSA signature as key
				string scontent = 
					RijndaelUtil.Decrypt(sencrypted, sig, "FF", "123456789ABCDEF0");

				// If decryption returns null, Base64StringToByte passes null on and GetString
				// throws; the catch reports this through diagmsg.
				byte[] bplain = ByteUtil.Base64StringToByte(scontent);

				plain = 
					PlainTextEnc.GetString(bplain);
			}
			catch(Exception e)
			{
				diagmsg = e.Message;
				return false;
			}
			return true;
		}

		[DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation")]
		static extern long GetVolumeInformation(
			string PathName,
			StringBuilder VolumeNameBuffer,
			UInt32 VolumeNameSize,
			ref UInt32 VolumeSerialNumber,
			ref UInt32 MaximumComponentLength,
			ref UInt32 FileSystemFlags,
			StringBuilder FileSystemNameBuffer,
			UInt32 FileSystemNameSize);

		public string GetVolumeSerial(string strDriveLetter)
		{
			try
			{
				uint serNum = 0;
				uint maxCompLen = 0;
				StringBuilder VolLabel = new StringBuilder(256);
				UInt32 VolFlags = new UInt32();
				StringBuilder FSName = new StringBuilder(256);
				// A drive letter becomes a root path, so "C" is queried as C:\.
				strDriveLetter += @":\";
				long Ret = GetVolumeInformation(strDriveLetter,
					VolLabel, (uint)VolLabel.Capacity, ref serNum,
					ref maxCompLen, ref VolFlags, FSName,
					(uint)FSName.Capacity);
				return Convert.ToString(serNum);
			}
			catch
			{
				// Any exception yields the literal "Unknown", which GetIdent passes on as the
				// encryption password.
				return "Unknown";
			}
		}

		protected string GetIdent()
		{
			try
			{
				// Use serial number of C-drive. It would be good to
				// have a more portable identifier, but we don't
				// have that.
				// Estimate: 4 bytes ~ 4G and exclude 0
				string ident = GetVolumeSerial("C");

				if(ident == null || ident.Length < 1)
					return "Unknown";

				return ident;
			}
			catch
			{
				return "Unknown";
			}
		}

		public string OrigToCookie(string orig)
		{
			if(orig == null || orig.Length < 1)
				return null;

			string ident = GetIdent();

			if(ident == null || ident.Length < 1)
				return null;

			// The cookie is encrypted with this machine's C: volume serial, so it decrypts back to
			// orig only where CookieToOrig sees the same serial.
			return RijndaelUtil.Encrypt(orig, ident, "FF", "123456789ABCDEF0");
		}

		public string CookieToOrig(string cookie)
		{
			if(cookie == null || cookie.Length < 1)
				return null;

			string ident = GetIdent();

			if(ident == null || ident.Length < 1)
				return null;

			return RijndaelUtil.Decrypt(cookie, ident, "FF", "123456789ABCDEF0");
		}
	}
}
