using System;
using System.IO;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// RijndaelUtil provides encryption using the Rijndael algorithm.
	/// </summary>
	public class RijndaelUtil
	{
		/// <summary>
		/// Key derivation uses PasswordDeriveBytes with SHA1 and 2 iterations. 256 bits means 32
		/// key bytes.
		/// </summary>
		public const string _hashalg = "SHA1";
		public const int _pwiter = 2;
		public const int _keysize = 256;

		protected static ICryptoTransform GetTransform(bool enc,
			string spw, string ssalt, string siv)
		{
			// Must be _same_ as public key fields
			AssemblyName asmname = Assembly.GetAssembly(typeof(RijndaelUtil).GetType()).GetName();
			byte [] pubkey = asmname.GetPublicKey();

			if(spw == null || spw.Length < 1)
				return null;

			if(ssalt == null || ssalt.Length < 1)
				return null;

			// siv must be exactly 16 characters; otherwise null is returned here, and Encrypt and
			// Decrypt return null too.
			if(siv == null || siv.Length != 16)
				return null;

			byte[] iv = Encoding.ASCII.GetBytes(siv);
			byte[] salt = Encoding.ASCII.GetBytes(ssalt);

			// Just any old hash function, since salt doesn't
			// have to be secure.
			PasswordDeriveBytes kg = 
				new PasswordDeriveBytes(spw, ByteUtil.BlockCopy(pubkey, 16, 16),
				_hashalg, _pwiter);

			// _keysize = 256 bits
			byte[] key = kg.GetBytes(32);

			// Default is CBC 
			RijndaelManaged rm = new RijndaelManaged();
			// CBC uses the default padding. Encryptor and decryptor must get the same key and IV,
			// or decryption fails with a padding error.
			rm.Mode = CipherMode.CBC;

			if(enc)
				return rm.CreateEncryptor(key, ByteUtil.BlockCopy(pubkey, 0, 16));

			return rm.CreateDecryptor(key, ByteUtil.BlockCopy(pubkey, 0, 16));
		}

		public static string Encrypt(string splain, string spw, string ssalt, string siv)
		{
			MemoryStream ms = null;
			CryptoStream cs = null;

			try
			{
				// Empty input returns null, not an empty cipher text.
				if(splain == null || splain.Length < 1)
					return null;

				ICryptoTransform ic = GetTransform(true, spw, ssalt, siv);
				if(ic == null)
					return null;

				ms = new MemoryStream();
				cs = new CryptoStream(ms, ic, CryptoStreamMode.Write);

				// Transform plain string to UTF8 bytes 
				byte[] bplain;
				bplain = Encoding.UTF8.GetBytes(splain);
				// Encrypt into MemoryStream
				cs.Write(bplain, 0, bplain.Length);
				// Writes the padded last block. Without it the array would lack the final 16
				// bytes.
				cs.FlushFinalBlock();
				// Extract encrypted bytes
				byte[] bcipher = ms.ToArray();

				// Convert encrypted bytes to base64 string.
				string scipher = Convert.ToBase64String(bcipher);

				return scipher;
			}
			finally
			{
				if(ms != null)
					ms.Close();
				if(cs != null)
					cs.Close();
			}
		}

		public static string Decrypt(string scipher, string spw, string ssalt, string siv)
		{
			MemoryStream ms = null;
			CryptoStream cs = null;

			try
			{
				if(scipher == null || scipher.Length < 1)
					return null;

				ICryptoTransform ic = GetTransform(false, spw, ssalt, siv);
				if(ic == null)
					return null;

				// Convert base64 into encrypted bytes
				byte[] bcipher = Convert.FromBase64String(scipher);
				ms = new MemoryStream(bcipher);
				cs = new CryptoStream(ms, ic, CryptoStreamMode.Read);

				// Setup array for plain bytes
				byte[] bplain = new Byte[bcipher.Length];

				// Decrypt from MemoryStream to plain byte array
				int nplain = cs.Read(bplain, 0, bplain.Length);

				// Convert plain bytes to UTF8 string.
				string splain = System.Text.Encoding.UTF8.GetString(bplain, 0, nplain);
				
				return splain;
			}
			finally
			{
				if(ms != null)
					ms.Close();
				if(cs != null)
					cs.Close();
			}
		}
	}
}
