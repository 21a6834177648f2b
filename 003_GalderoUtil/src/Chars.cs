using System;

namespace Galdero.Util
{

	/// <summary>
	/// An updated version of CharPtr that makes charbuffers
	/// behave more like the true c version.
	/// </summary>
	public class Chars : ICloneable {
		/// <summary>
		/// Get the davta field
		/// </summary>
		public char[] Data {
			// Returns the live array rather than a copy, so a caller that writes into it changes
			// this instance.
			get {return _data;}
		}

		/// <summary>
		/// Char array and current index into it.
		/// Valid index may be -1 to indicate unset
		/// </summary>
		protected char[]	_data	= null;

		/// <summary>
		/// Char array and current index into it.
		/// Valid index may be -1 to indicate unset
		/// </summary>
		protected int		_idx	= 0;
	
		/// <summary>
		/// Construct a default instance
		/// </summary>
		public Chars() {
			// A default instance has no buffer, so Empty() is true and ToString() returns null.
			_idx = 0;
			_data = null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="str">String to construct from</param>
		public Chars(string str) { Set(str); }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="chars">Char array to construct from</param>
		public Chars(char[] chars) { Set(chars); }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="numchars">Construct an instance of this length, init'd to nulls</param>
		public Chars(int numchars) {
			// A count of zero or less leaves the buffer null instead of creating an empty array.
			string s = null;
			if(numchars > 0)
				s = new string('\0', numchars);
			Set(s);
		}

		/// <summary>
		/// Get or set the current index into the char array
		/// </summary>
		public int Idx {
			get {return _idx;}
			set {_idx = value;}
		}
		

		/// <summary>
		/// Check another index for validity
		/// </summary>
		/// <param name="idx">Index to check</param>
		/// <returns>true if valid, false otherwise</returns>
		public bool ValidIdx(int idx) {
			// A null or zero-length buffer has no valid index, so every index check fails.
			if(_data == null || _data.Length < 1)
				return false;
			if(idx < 0 || idx >= _data.Length)
				return false;
			return true;
		}

		/// <summary>
		/// Check this objects index for validity
		/// </summary>
		/// <returns>true if valid, false otherwise</returns>
		public bool AtValidIdx {
			get {return ValidIdx(_idx);}
		}


		/// <summary>
		/// Equivalent to !(Data && Data[0])
		/// </summary>
		/// <returns>true if empty, false otherwise</returns>
		public bool Empty() {return Empty(Idx);}

		/// <summary>
		/// Equivalent to !(Data && Data[idx])
		/// </summary>
		/// <param name="start_idx">Index to check</param>
		/// <returns>true if null, false otherwise</returns>
		public bool Empty(int start_idx) {
			// ValidIdx already rejects a null or empty buffer. The checks that follow only add the
			// C-style rule that a '\0' at the index means empty.
			if(!ValidIdx(start_idx))
				return true;

			if(_data == null) return true;
			if(_data.Length < 1) return true;
			if(_data[start_idx] == '\0') return true;
			return false;
		}

		// overloaded versions of standard methodss

		/// <summary>
		/// Get the length of the char array, not counting the null byte.
		/// </summary>
		public int Length {
			// This counts to the end of the array, not to the first '\0'. For example, "ab\0\0" at
			// index 0 gives 4, while ToString() gives "ab".
			get {
				if(Empty())
					return 0;
				return _data.Length - Idx;
			}
		}

		/// <summary>
		/// Compare the entire array (not all the way to the null)
		/// </summary>
		/// <param name="check">Char array to compare</param>
		/// <returns>true if equal, otherwise false</returns>
		public bool Equals(char[] check) {
			// Converting check stops at its first '\0', so trailing nulls in check do not affect
			// the result.
			if(Empty()) {
				if(check == null || check.Length < 1)
					return true;
				return false;
			}

			Chars check2 = new Chars(check);
			return Equals(check2.ToString());
		}

		/// <summary>
		/// Compare the other object to this object
		/// </summary>
		/// <param name="check">Chars to compare</param>
		/// <returns>true if equal, otherwise false</returns>
		public bool Equals(Chars check) {
			if(Empty()) {
				if(check == null)
					return true;
				if(check.Empty())
					return true;
				return false;
			}

			return Equals(check.ToString());
		}

		/// <summary>
		/// Compare this string to the other (not null)
		/// </summary>
		/// <param name="check">String to compare</param>
		/// <returns>true if equal, otherwise false</returns>
		public bool Equals(string check) {
			// A null string and an empty string count as equal on both sides.
			string str = ToString();
			if(str == null || str.Length < 1) {
				if(check == null || check.Length < 1)
					return true;
				return false;
			}

			return str.Equals(check);
		}

		/// <summary>
		/// Get the char at a predetermined index
		/// </summary>
		/// <param name="idx">Index to check</param>
		/// <returns>Character at the index specified</returns>
		public char Get(int idx) {
			// Returns '\0' for an index past the end, for a negative index, or when there is no
			// buffer, so a reader can stop on '\0' as it would in C.
			if(Empty(idx))
				return '\0';
			if(!ValidIdx(idx))
				return '\0';
			return _data[idx];
		}

		/// <summary>
		/// Get the char at the current index
		/// </summary>
		/// <returns>Character at the index</returns>
		public char Get() { return Get(Idx); }

		/// <summary>
		/// Set the bytes to a byte buffer
		/// </summary>
		/// <param name="bytes">Byte array to set from</param>
		public virtual void Set(byte[] bytes) {
			// The array is reused when the length matches, so any Chars sharing it through Data
			// sees the new contents. Each byte becomes the char with the same value, in the range
			// 0 to 255.
			_idx = 0;
			if(bytes == null || bytes.Length < 1) {
				_data = null;
				return;
			}
			if(_data == null || bytes.Length != _data.Length) {
				_data = new char[bytes.Length];
			}
			
			for(int i = 0; i < bytes.Length; ++i) {
				_data[i] = Convert.ToChar(bytes[i]);
			}
		}

		/// <summary>
		/// Set the char array
		/// </summary>
		/// <param name="chars">Char array to set from</param>
		public void Set(char[] chars) {
			// The array is held by reference, not copied, and the index goes back to the start.
			_idx  = 0;
			_data = chars;
		}
		
		/// <summary>
		/// Set the char array from a string
		/// </summary>
		/// <param name="str">String to set from</param>
		public void Set(string str) {
			// A null string leaves the buffer null, while "" produces a zero-length array. Both
			// read as Empty().
			_data = null;
			if(str != null) {
				_data = str.ToCharArray();
			}
			_idx = 0;
		}

		/// <summary>
		/// Set the char array from a Chars
		/// </summary>
		/// <param name="source">Chars to set from</param>
		public void Set(Chars source) {
			// A null source leaves this instance unchanged. Otherwise the two instances share one
			// array, so a write through either is seen by both.
			if(source == null) return;
			_data = source.Data; // data member is safe to access in our class
			_idx = source.Idx;
		}

		/// <summary>
		/// Mark the char at the current index
		/// </summary>
		/// <param name="c">Character to set</param>
		public void Mark(char c) {
			// An invalid index is logged and ignored instead of throwing.
			if(AtValidIdx && _data != null && _data.Length >= 1) {
				_data[Idx] = c;
				return;
			}
			Diag.LogLine("Invalid state in Chars.Mark()");
		}
		
		/// <summary>
		/// Mark the char at the supplied index
		/// </summary>
		/// <param name="c">Character to set</param>
		/// <param name="idx">Index to set at</param>
		public void Mark(char c, int idx) {
			if(ValidIdx(idx) && _data != null && _data.Length >= 1) {
				_data[idx] = c;
				return;
			}
			Diag.LogLine("Invalid idx passed to Chars.Mark()");
		}
		

		/// <summary>
		/// Advance the index.
		/// </summary>
		/// <returns>true if still at a valid index, else false</returns>
		public bool Advance() {
			// The index moves even when it passes the end. The return value is the only sign that
			// it has left the buffer.
			++_idx;
			return AtValidIdx;
		}

		/// <summary>
		/// Convert the data (from the current index forward) to a string
		/// </summary>
		/// <returns>String containing the data at (and forward of) the current index</returns>
		public override string ToString() {return ToString(Idx);}
			
		/// <summary>
		/// Convert the data from the specified index forward to a string
		/// </summary>
		/// <param name="start_idx">Index to convert from</param>
		/// <returns></returns>
		public string ToString(int start_idx) {
			// Returns null for an invalid index and "" when the index sits on '\0'. Otherwise the
			// result runs to the first '\0', so "ab\0c" read from 0 gives "ab".
			if(!ValidIdx(start_idx))
				return null;
			if(_data == null) return null;
			if(_data.Length < 1) return "";
			if(_data[start_idx] == '\0') return "";
			
			int len = 0;
			for(int i = start_idx; i < _data.Length; ++i) {
				if(_data[i] == '\0') break;
				++len;
			}
			
			if(len == 0)
				return "";

			return new string(_data, start_idx, len);
		}

		/// <summary>
		/// Set the char at our index to the return value of source.get(), then advance both pointers
		/// </summary>
		/// <param name="source">Char* to read</param>
		public void MarkAndAdvance(Chars source) {
			// Both indexes advance even when the source is exhausted. In that case Get() returns
			// '\0', so a '\0' is written.
			Mark(source.Get());
			Advance();
			source.Advance();
		}

		/// <summary>
		/// Create a duplicate - clone the internal array
		/// </summary>
		/// <returns>Cloned Chars instance</returns>
		public object Clone() {
			// A buffer whose first char is '\0' clones to an empty instance, even if later chars
			// hold data.
			if(Empty(0))
				return new Chars();
			
			char[] copy = new char[_data.Length];
			_data.CopyTo(copy, 0);
			Chars ch = new Chars(copy);
			// The copy keeps the current index, so the clone reads from the same position as the
			// original.
			ch.Idx = Idx; // reset, since we are clonign from somewhere in the middle
			return ch;
		}

		/// <summary>
		/// Clear out internal data, indices.
		/// (Free our reference to the buffer and reset the index)
		/// </summary>
		public void Clear() {
			// Only this reference is dropped. Any other Chars sharing the array keeps it.
			_data = null;
			_idx  = 0;
		}
	} // end of Chars class


} // end of Galdero.Util namespace
