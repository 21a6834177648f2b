/*
 * Static byte helpers that return null for null or empty input instead of calling the framework.
 * BlockCopy also returns null when source has fewer than idx + size bytes; otherwise it returns a
 * new array of size bytes.
 */
using System;

namespace Galdero.Compress.Crypto
{
	/// <summary>
	/// ByteUtil provides static byte handling utilities.
	/// </summary>
	public class ByteUtil
	{
		// CTOR -------------------------------------
		protected ByteUtil() {}

		// STATIC -------------------------------
		public static byte[] Base64StringToByte(string s)
		{
			if (s == null || s.Length < 1)
				return null;

			return Convert.FromBase64String(s);
		}

		public static string ByteToBase64String(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 1)
				return null;

			return Convert.ToBase64String(bytes);
		}

		public static byte[] BlockCopy(byte[] source, int idx, int size)
		{
			if (source == null || source.Length < idx + size)
				return null;

			byte[] target = new Byte[size];

			Buffer.BlockCopy(source, idx, target, 0, size);

			return target;
		}
	}
}
