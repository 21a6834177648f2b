using System;

namespace Galdero.Util
{
	/// <summary>
	/// Pseudo namespace that holds standard io methods
	/// converted from c
	/// </summary>
	public class Stdio
	{
		/// <summary>
		/// Constant for EOF indicator
		/// </summary>
		public const int EOF = -1;
		
		
		/// <summary>
		/// Not instantiable - protection from default implicit constructor execution
		/// </summary>
		protected Stdio() {}


		// overloaded versions of lib methods

		/// <summary>
		/// Copy the first object into the second
		/// </summary>
		/// <param name="source">Source</param>
		/// <param name="dest">Destination</param>
		public static void strcpy(Chars source, Chars dest) {
			if(source == null) return;
			if(dest == null) return;

			// Only the text from the source's current index up to its first '\0' is copied.
			string strval = source.ToString();

			dest.Set(strval);
			dest.Idx = source.Idx;
		}

		/// <summary>
		/// Compare two Chars objects
		/// </summary>
		/// <param name="a">First to compare</param>
		/// <param name="b">Second to compare</param>
		/// <returns>Standard strcmp return</returns>
		public static int strcmp(Chars a, Chars b) {
			// Null sorts before any non-null value and two nulls compare equal, so callers never
			// get an exception for null input.
			if(a == null && b == null) return 0;
			if(a == null && b != null)	return -1;   // null is 'smaller' than non null
			if(a != null && b == null)	return 1;    // non null is 'bigger' than null
			return a.ToString().CompareTo(b.ToString());
		}

		/// <summary>
		/// Compare two char[] objects
		/// </summary>
		/// <param name="a">First to compare</param>
		/// <param name="b">Second to compare</param>
		/// <returns>Standard strcmp return</returns>
		public static int strcmp(char[] a, char[] b) {
			// A null array is compared as "", so null and empty compare equal.
			string stra = CharArrToString(a);
			if(stra == null) stra = "";
			string strb = CharArrToString(b);
			if(strb == null) strb = "";
			return stra.CompareTo(strb);
		}





		/// <summary>
		/// Compare two char[] objects, up to some number of chars
		/// </summary>
		/// <param name="a"></param>
		/// <param name="b"></param>
		/// <param name="n"></param>
		/// <returns></returns>
		public static int strncmp(char[] a, char[] b, int n) {
			string stra = CharArrToString(a);
			string strb = CharArrToString(b);
			return strncmp(stra, strb, n);
		}

		
		/// <summary>
		/// Compare two Chars objects, up to some number of chars
		/// </summary>
		/// <param name="a">First to compare</param>
		/// <param name="b">Second to compare</param>
		/// <param name="n">Number of chars to check</param>
		/// <returns>Standard strcmp return</returns>
		public static int strncmp(Chars a, Chars b, int n) {
			if(a == null && b == null) return 0;
			if(a == null && b != null)	return -1;   // null is 'smaller' than non null
			if(a != null && b == null)	return 1;    // non null is 'bigger' than null
			return strncmp(a.ToString(), b.ToString(), n);
		}


		/// <summary>
		/// Compare to string objects, up to some number of chars
		/// </summary>
		/// <param name="strA">First to compare</param>
		/// <param name="strB">Second to compare</param>
		/// <param name="n">Number of chars to check</param>
		/// <returns>Standard strcmp return</returns>
		public static int strncmp(string strA, string strB, int n) {
			// Both strings are cut to n chars before comparing. For example, "abcd" and "abxx"
			// with n = 2 give 0.
			if(strA == null) strA = "";
			if(strB == null) strB = "";

			// chop things
			if(strA.Length >= n)
				strA = strA.Substring(0, n);
			if(strB.Length >= n)
				strB = strB.Substring(0, n);

			// string.CompareTo is culture-sensitive, so ordering can differ from a byte-wise C
			// strcmp.
			return strA.CompareTo(strB);
		}


		/// <summary>
		/// Check to see if the character is a digit
		/// </summary>
		/// <param name="i">Character code to check</param>
		/// <returns>true if character is digit, false otherwise</returns>
		public static bool isdigit(int i) {
			// Codes outside 0..65535 map to '\0', so they test false instead of throwing.
			char c = IntToChar(i);
			return isdigit(c);
		}

		/// <summary>
		/// Check to see if the character is a digit
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>true if character is digit, false otherwise</returns>
		public static bool isdigit(char c) {
			return char.IsDigit(c);
		}


		/// <summary>
		/// Check to see if the character is an alphabetic
		/// </summary>
		/// <param name="i">Character code to check</param>
		/// <returns>true if character is alphabetic, false otherwise</returns>
		public static bool isalpha(int i) {
			char c = IntToChar(i);
			return isalpha(c);
		}

		/// <summary>
		/// Check to see if the character is an alphabetic
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>true if character is alphabetic, false otherwise</returns>
		public static bool isalpha(char c) {
			return char.IsLetter(c);
		}


		/// <summary>
		/// Check to see if the character is an upper
		/// </summary>
		/// <param name="i">Character code to check</param>
		/// <returns>true if character is upper, false otherwise</returns>
		public static bool isupper(int i) {
			char c = IntToChar(i);
			return isupper(c);
		}

		/// <summary>
		/// Check to see if the character is an upper
		/// </summary>
		/// <param name="c">Character to check</param>
		/// <returns>true if character is upper, false otherwise</returns>
		public static bool isupper(char c) {
			return char.IsUpper(c);
		}

		/// <summary>
		/// Convert to lower
		/// </summary>
		/// <param name="i">Character code to change</param>
		/// <returns>Lowercase version if convertible, or input code if not</returns>
		public static char tolower(int i) {
			char c = IntToChar(i);
			// An out-of-range code and a code of 0 both return '\0'.
			if(c == '\0') return '\0';
			return tolower(c);
		}

		/// <summary>
		/// Convert to lower
		/// </summary>
		/// <param name="c">Character to change</param>
		/// <returns>Lowercase version if convertible, or input char if not</returns>
		public static char tolower(char c) {
			return char.ToLower(c);
		}




		/// <summary>
		/// Get a character from the input stream.
		/// Compiles down to input.ReadByte()
		/// except it converts to char first.
		/// </summary>
		/// <param name="stream">Stream to read from</param>
		/// <param name="char_c">Output the readback character</param>
		/// <returns>Readback character code or EOF sentinel</returns>
		public static int getc(System.IO.Stream stream, out char char_c) {
			// char_c is '\0' for a null stream or at end of stream, where the return value is EOF
			// (-1). Check the return value, not char_c.
			char_c = '\0';
			if(stream == null) return EOF;
			// Only one byte is read, so each value is 0..255 and is not decoded as text.
			int c = stream.ReadByte();
			char_c = IntToChar(c);
			return c;
		}






		// Convert some types

		/// <summary>
		/// Convert character to integer, taking care of convert overflow and underflow exceptions
		/// </summary>
		/// <param name="c">Character to cast</param>
		/// <returns>Casted value</returns>
		public static int CharToInt(char c) {
			return Convert.ToInt32(c);
		}

		/// <summary>
		/// Convert integer to character, taking care of convert overflow and underflow exceptions
		/// </summary>
		/// <param name="i">Integer to cast</param>
		/// <returns>Casted value, or '\0' if not convertible</returns>
		public static char IntToChar(int i) {
			// The range is limited to 0..65535, the span Convert.ToChar accepts, so this never
			// throws.
			if(i < 0) return '\0';
			if(i > (int) ushort.MaxValue) return '\0';
			return Convert.ToChar(i);
		}

		/// <summary>
		/// Convert a char[] to a string
		/// </summary>
		/// <param name="chars">char[] to convert</param>
		/// <returns></returns>
		public static string CharArrToString(char[] chars) {
			if(chars == null) return null;
			if(chars.Length < 1) return "";
			return new string(chars);
		}

		/// <summary>
		/// Convert a string to a char[]
		/// </summary>
		/// <param name="s">String to convert</param>
		/// <returns>char[] created from the string</returns>
		public static char[] StringToCharArr(string s) {
			if(s == null) return null;
			return s.ToCharArray();
		}

	} // end of Stdio class

} // end of Galdero.Util namespace
