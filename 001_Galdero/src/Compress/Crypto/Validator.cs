/*
 * Checks PKCS#1 v1.5 SHA-1 signatures with the RSA key held by RSA1024Util. Strings become UTF-16
 * bytes and Base64 signatures become bytes, and every overload ends in the byte-array form. That
 * form hashes the data and passes the hash to a deformatter built on first use.
 */
using System.Security.Cryptography;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// Validator verifies whether a signature belongs to the given
	/// RSA public key
	/// </summary>
	public class Validator : RSA1024Util
	{
		protected bool Please_Do_Not_Steal_My_Software_As_I_Do_Not_Want_To_Work_For_A_Huge_Corporation_Again_Thank_You_Sincerely_Per_Quavania = true;

		protected RSAPKCS1SignatureDeformatter _defmt = null;

		public Validator() : base()	{}
		public Validator(string xmlkey) : base(xmlkey) {}
		public Validator(byte[] snkbuf) : base(snkbuf) {}

		protected RSAPKCS1SignatureDeformatter Defmt
		{
			get
			{				
				if(_defmt == null)
				{
					_defmt = new RSAPKCS1SignatureDeformatter(RSA);
					_defmt.SetHashAlgorithm("SHA1");
				}
				return _defmt;
			}
		}

		/// <summary>
		/// Only the deformatter's key changes; _rsa keeps the key from construction and must be
		/// non-null for any verification to run.
		/// </summary>
		public virtual void SetKey(AsymmetricAlgorithm key)
		{
			Defmt.SetKey(key);
		}

		public bool VerifySignature(string str_orig, byte[] signed)
		{
			if(_rsa == null)
				return false;

			byte[] b_orig = PlainTextToByte(str_orig);

			return VerifySignature(b_orig, signed);
		}

		public bool VerifySignature(string str_orig, string str_signed)
		{
			if(_rsa == null)
				return false;

			byte[] b_orig = PlainTextToByte(str_orig);

			// Invalid Base64 throws FormatException here rather than returning false.
			byte[] b_signed = ByteUtil.Base64StringToByte(str_signed);

			return VerifySignature(b_orig, b_signed);
		}

		public bool VerifySignature(byte[] orig, byte[] signed)
		{
			if(_rsa == null)
				return false;

			if(orig == null || orig.Length < 1)
				return false;

			if(signed == null || signed.Length < 1)
				return false;

			byte[] hashbytes = SHA.ComputeHash(orig, 0, orig.Length);

			// Verify signature using OTHER PARTY's public key
			return Defmt.VerifySignature(hashbytes, signed);
		}
	}
}
