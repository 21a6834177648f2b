/*
 * Adds signing to Validator's verification. Text becomes UTF-16 bytes, which are SHA-1 hashed and
 * signed with PKCS#1 v1.5 by the loaded RSA key. Base64 turns the 128-byte result into the 172
 * characters that CombineSigPlain expects. Signing needs private parameters, so the key must come
 * from XML with private parts or from a private blob.
 */
using System.Security.Cryptography;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// Signer provides signature formatting based on an RSA key.
	/// </summary>
	public class Signer : Validator
	{
		protected RSAPKCS1SignatureFormatter _fmt = null;

		public Signer() : base() {}
		public Signer(string xmlkey) : base(xmlkey) {}
		public Signer(byte[] snkbuf) : base(snkbuf) {}
		
		protected RSAPKCS1SignatureFormatter Fmt
		{
			get
			{				
				if(_fmt == null)
				{
					_fmt = new RSAPKCS1SignatureFormatter(RSA);
					_fmt.SetHashAlgorithm("SHA1");
				}
				return _fmt;
			}
		}

		/// <summary>
		/// Updates both the verifier and the signer so they share the new key.
		/// </summary>
		public override void SetKey(AsymmetricAlgorithm key)
		{
			base.SetKey(key);
			Fmt.SetKey(key);
		}

		public byte[] SignToBytes(string str_orig)
		{
			byte[] b_orig = PlainTextToByte(str_orig);

			return SignToBytes(b_orig);
		}

		public byte[] SignToBytes(byte[] orig)
		{
			if(_rsa == null)
				return null;

			if(orig == null || orig.Length < 1)
				return null;

			// Hash starting offset zero, Length orig.Length
			byte[] hashbytes = SHA.ComputeHash(orig, 0, orig.Length);

			// Sign using .NET PK1 default: RSA1024SHA1
			return Fmt.CreateSignature(hashbytes);
		}

		public string SignToString(string str_orig)
		{
			byte[] b_orig = PlainTextToByte(str_orig);

			return SignToString(b_orig);
		}

		public string SignToString(byte[] orig)
		{
			byte[] signed = SignToBytes(orig);

			string s_signed = ByteUtil.ByteToBase64String(signed);

			return s_signed;
		}
	}
}
