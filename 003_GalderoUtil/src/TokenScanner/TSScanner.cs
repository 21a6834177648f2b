using System;
using System.IO;

namespace Galdero.Util.TokenScanner {
	#region TSScanner class
	/// <summary>
	/// Definition of the TSScanner object.
	/// </summary>
	public class TSScanner {
		/// <summary>Constant for the scanFlags field</summary>
		public const int NoConcatDelims		=0x1;	// if set, consecutive delims don't put an empty tok between

		/// <summary>Initialization methods - init the data at the beginning of each level</summary>
		public VoidProc			scanInit;		

		/// <summary>The scan method itself</summary>
		public CharsProc		scanScan;
		
		/// <summary>Delimiter characters</summary>
		public String			scanDelim;
		
		/// <summary>Quote caracters</summary>
		public String			scanQuote;
		
		/// <summary>Escape characters</summary>
		public String			scanEscape;
		
		/// <summary>End of token chars</summary>
		public String			scanEos;
		
		/// <summary>Internal flags for us</summary>
		public	int				scanFlags;
		
		/// <summary>Delegate to qualify a matcher func as a void return</summary>
		public delegate void VoidProc();
		
		/// <summary>Delegate to qualify a matcher func as a cahrs return</summary>
		public delegate Chars CharsProc();


		/// <summary>
		/// Sets up a default instance.
		/// Members are public to avoid having to maintain getters and setters.
		/// </summary>
		public TSScanner() {
			// Defaults give whitespace-separated tokens with single or double quotes and a
			// backslash escape, ending at CR or LF.
			SetDefaults();
		}
		protected void SetDefaults() {
			scanInit	= null;
			scanScan	= new CharsProc(CanonScan);
			scanDelim	= " \t";
			scanQuote	= "\"'";
			scanEscape	= "\\";
			scanEos		= "\n\r";
			scanFlags	= 0;
		}

		/// <summary>
		/// Create instance
		/// </summary>
		/// <param name="vp">Void proc</param>
		/// <param name="sp">Scan proc</param>
		/// <param name="delim">List of delimiter characters</param>
		/// <param name="quote">List of quote characters</param>
		/// <param name="escape">List of escape characters</param>
		/// <param name="eos">List of end-of-stream characters</param>
		/// <param name="flags">initial flags</param>
		public TSScanner(VoidProc vp, CharsProc sp, string delim, string quote, string escape, string eos, int flags) {
			// Null strings are allowed here. Search treats a null set as matching nothing, so for
			// example a null escape set disables escaping.
			scanInit	= vp;
			scanScan	= sp;
			scanDelim	= delim;
			scanQuote	= quote;
			scanEscape	= escape;
			scanEos		= eos;
			scanFlags	= flags;
		}


        /// <summary>
        /// Initialize the scanner with a string to scan
        /// </summary>
        /// <param name="str">String to scan</param>
        public void Init(string str) {
            // Resets the position and any pending empty-token marker, so each Init starts a fresh
            // scan. A null input scans as "".
            if (str == null) str = "";
            _buf = str;
            CurPos = 0;
            emptyToken = 0;
            if (scanInit != null)
                scanInit();
        }
        public string _buf = "";
        #region Delimiter matcher
        /// <summary>
        /// Test for delimiter
        /// </summary>
        /// <param name="s">String to check</param>
        /// <param name="c">Char to check</param>
        /// <returns>true if matched, false otherwise</returns>
        protected bool Search(string s, char c) {
			if(s == null)
				return false;
			// A char matches if it appears anywhere in the set string.
			return !(s.IndexOf(c) == -1);
		}
		
		public bool IsScanDelim(char c) { return Search(scanDelim, c); }
		#endregion
		
		#region Quote matcher
		public bool IsScanQuote(char c) { return Search(scanQuote, c); }
		#endregion
		
		#region Escape matcher
		public bool IsScanEscape(char c) { return Search(scanEscape, c); }
		#endregion
		
		#region Stream matcher
        /// <summary>
        /// Test for end of stream
        /// </summary>
        /// <param name="c">Char to check</param>
        /// <returns></returns>
        public bool IsScanEos(char c) {
			// '\0' always ends a token. CharFromBuf returns '\0' past the end, which is how the
			// end of the buffer is detected.
			if(c == '\0') return true;
			return Search(scanEos, c);
		}
        #endregion

        /// <summary>
        /// Test for a bit in the flags
        /// </summary>
        /// <param name="flags">Flags to test</param>
        /// <returns>true if the flag(s) are set, false otherwise</returns>
        public bool TestScanFlags(int flags) {
			// Every bit in flags must be set, not just any one of them.
			return ((scanFlags & flags) == flags);
		}
		
		/// <summary>
		/// Scan
		/// </summary>
		/// <returns>A string with the next token</returns>
		public string Scan() {
			// Returns null once the input is exhausted, or after a trailing delimiter when
			// NoConcatDelims is set.
			Chars retVal = scanScan() as Chars;
			if(retVal == null) return null;
			return retVal.ToString();
		}

		#region Token scanner & helpers
        public int CurPos, emptyToken;

        protected char CharFromBuf(int idx) {
            if (idx < 0)
                return '\0';
            if (idx >= _buf.Length)
                return '\0';
            // Positions past the buffer read as '\0', standing in for the C terminator.
            return _buf[idx]; // cheat instead of looking for null char
        }

        /// <summary>
        /// Do the token scan
        /// </summary>
        /// <returns>Chars containing the scanned token</returns>
        public Chars CanonScan() {
            // Worked example with the defaults: a "b c" d gives "a", then "b c", then "d", then
            // null.
            int searchstart = CurPos;
            int tokstart = 0;
            int tokidx = 0;
            // The buffer is sized one longer than the input so the closing '\0' always fits. Chars
            // are written at the same positions as the source, shifted left only by dropped quotes
            // and escapes.
            Chars tokenBuf = new Chars(_buf.Length + 1);
            char c;
            int quoting = 0;
            int escaping = 0;
            bool mark_one = false;


            // A trailing delimiter seen on the previous call makes this call return null once and
            // clear the marker.
            if (emptyToken != 0) {
                emptyToken = 0;
                return null;
            }

            // Without NoConcatDelims, leading delimiters are skipped. With it, a delimiter at the
            // start ends the token at once, so "a,,b" yields an empty token between "a" and "b".
            if (!TestScanFlags(NoConcatDelims))
                for (; IsScanDelim(CharFromBuf(searchstart)); ++searchstart)
                    ;
            /* skip delims at beginning - to pass any function */
            /* this code can be turned off to allow reporting */
            /* of empty tokens - requires user check                    */

            /* now we are all set to search for something       */
            /* the term starts at the original scanStart        */
            tokenBuf.Idx = tokidx = tokstart = searchstart;

            while (true) {
                c = CharFromBuf(searchstart);
                if (IsScanEos(c)) {
                    break;
                }

                // Set once any char is consumed, so an empty token between delimiters still
                // returns "" and not null.
                mark_one = true;
                // The char after an escape is copied literally, even if it is a quote or a
                // delimiter.
                if (escaping != 0) {
                    tokenBuf.Mark(CharFromBuf(searchstart), tokidx);
                    ++tokidx;
                    ++searchstart;
                    escaping = 0;
                    continue;
                }

                if (IsScanEscape(c)) /* skip escape, don't record */
                {
                    ++searchstart;
                    // Any nonzero value means the next char is escaped.
                    escaping = ('\\');
                    continue;
                }

                if (quoting != 0) {
                    // Only the quote char that opened the run closes it. Other quote chars and
                    // delimiters inside are kept as text.
                    if ((int)c == quoting)
                        quoting = 0;
                    else {
                        tokenBuf.Mark(CharFromBuf(searchstart), tokidx);
                        ++tokidx;
                    }
                    ++searchstart;
                    continue;
                }

                if (IsScanQuote(c)) {
                    ++searchstart;
                    quoting = (int)c;
                    continue;
                }

                // Only one delimiter is consumed here. Any further delimiters are skipped at the
                // start of the next call unless NoConcatDelims is set.
                if (IsScanDelim(c)) {
                    ++searchstart;
                    if (IsScanEos(CharFromBuf(searchstart)) &&
                        TestScanFlags(NoConcatDelims)) {
                        ++emptyToken;
                    }
                    break;
                }

                tokenBuf.Mark(CharFromBuf(searchstart), tokidx);
                ++tokidx;
                ++searchstart;
            }
            // Terminates the token so ToString stops here and ignores leftover source chars
            // further in the buffer.
            tokenBuf.Mark('\0', tokidx);
            CurPos = searchstart;
            tokenBuf.Idx = tokstart;
            // Null means the scan hit the end before consuming anything, for example on a second
            // call after the last token.
            if (!mark_one) return null;
            return tokenBuf;
        }
        #endregion
	} // end of TSScanner class
	#endregion

    } // end of Galdero.Util.TokenScanner namespace
