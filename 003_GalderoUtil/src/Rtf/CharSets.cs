using System;
using System.Collections;
using System.IO;
using System.Text;

using Galdero.Util.TokenScanner;
using Stdc = Galdero.Util.TokenScanner.TSScanner;



namespace Galdero.Util.Rtf {
	/// <summary>
	/// Character set maps used by the RTF reader.
	/// </summary>
	public class CharSets {
		#region Constructor
		/// <summary>
		/// Construct an instance
		/// </summary>
		public CharSets() {
			Init();
		}
		#endregion
		#region CharSet maps
		public const int charSetSize = 256;
		public int autocharsetFlags;

		#region Font map params
		public string genCharSetFile = null;
		public int[] genCharCode = new int[charSetSize];
		public int haveGenCharSet = 0;

		public string symCharSetFile = null;
		public int[] symCharCode = new int[charSetSize];
		public int haveSymCharSet = 0;
		#endregion

		/// <summary>
		/// Set a map
		/// </summary>
		/// <param name="name">File name or control word name</param>
		/// <param name="csId">Character set id, a constant from above</param>
		public void SetMap(string name, int csId) {
			switch(csId) {
				case 0:
					genCharSetFile = name;
					break;
				case 1:
					symCharSetFile = name;
					break;
			}
		}
		#endregion

		#region Init
		protected void Init() {
			autocharsetFlags = 3;

			genCharSetFile = null;
			haveGenCharSet = 0;

			symCharSetFile = null;
			haveSymCharSet = 0;
		}

		public void ReadMaps(Chars rtfTextBuf) {
			ReadMap(rtfTextBuf, genCharSetFile, 0, "-gen");
			ReadMap(rtfTextBuf, symCharSetFile, 1, "-sym");
		}

		public void ReadMap(Chars rtfTextBuf, string fname, int code, string def_append) {
			if(fname == null || fname.Length < 1) {
				if(rtfTextBuf == null) return;
				fname = rtfTextBuf.ToString(1) + def_append;
			}
			if(!RTFReadCharSetMap(fname, code)) {
				RtfReader.Panic("ReadCharSetMaps: Cannot read charset map " + fname);
			}
		}



		protected void SetMap(int[] arr, int csId) {
			switch(csId) {
				case 0:
					genCharCode = arr;
					break;
				case 1:
					symCharCode = arr;
					break;
			}
		}

		protected int[] FigureArr(int csId) {
			switch(csId) {
				case 0:
					return genCharCode;
				case 1:
					return symCharCode;
			}
			return null;
		}

		/// <summary>
		/// Character code translation
		/// </summary>
		/// <param name="file">Name of the file or builtin charset to translate</param>
		/// <param name="csId">ID of the charset</param>
		/// <returns>true if succeeded, false otherwise</returns>
		public bool RTFReadCharSetMap(string file, int csId) {
			// first test in the builtin
			int[] builtIn = null;
			bool found = false;
			if(!GenerateBuiltIn) {
				builtIn = FindBuiltinCharSet(file);
				if(builtIn != null) {
					SetMap(builtIn, csId);
					found = true;
				}
			}
			
			if(!found) {
				// otherwise, read from disk
				builtIn = FigureArr(csId);
				if(builtIn == null) {
					return false;
				}
				
				if(!RTFReadCharSetMap_Disk(file, csId, builtIn)) {
					return false;
				}
			}

			// any file is marked processed
			if(csId == 0)
				haveGenCharSet = 1;
			else if(csId == 1)
				haveSymCharSet = 1;
		
			return true;
		}



		protected bool RTFReadCharSetMap_Disk(string file, int csId, int[] stdCodeArray) {
			if(stdCodeArray == null || stdCodeArray.Length < 1)
			   return false;
			
			if(file == null || file.Length < 1)
				return false;

			string myname = "RTFReadCharSetMap_Disk";
			
			if(!File.Exists(file)) {
				return false;
			}
			
			TextReader fp = File.OpenText(file);
			if(fp == null) {
				return false;
			}
			
			for(int i = 0; i < charSetSize; i++) {
				stdCodeArray[i] = 0;
			}

			TSScanner scanner = new TSScanner();
			scanner.scanEscape = null;

			// read a line at a time - save mem
			while( fp.Peek() != Stdio.EOF) { // hopefully peek() == EOF is cross platform
				string line = fp.ReadLine();
				if(line == null) break;
				line = line.Trim();
				if(line.Length < 1) continue;
				if(line[0] == '#') continue;

				scanner.Init(line);
				
				string szCharName = scanner.Scan();
				if(szCharName == null) continue;
				if(szCharName.Length < 1) continue;
				
				int charCode = StdCharCode(szCharName);
				if(charCode < 0) {
					RtfReader.Panic(
						myname + ": unknown character name: " + szCharName.ToString());
					continue;
				}
				
				Chars szCharVal = new Chars(scanner.Scan());
				
				if(szCharVal == null || szCharVal.Length < 1) {
					RtfReader.Panic(myname + ": malformed charset map line for character "
								+ szCharName.ToString());
					continue;
				}
				
				int val = 0; // the charset map value, as an int
				
				if (szCharVal.Get(1) == (char)0)
					val = szCharVal.Get(0);
				else {
					int radix = 10;
					if(szCharVal.Get(0) == '0') {
						if(szCharVal.Get(1) == 'x' || szCharVal.Get(1) == 'X') {
							radix = 16;
							szCharVal.Advance();
							szCharVal.Advance();
						}
					}
					
					for(val = 0; szCharVal.Get() != '\0'; szCharVal.Advance()) {
						val = val * radix + RtfUtil.CharToHex(szCharVal.Get());
					}
				}
				
				if(val >= charSetSize) {
					Diag.LogLine(myname + ": character val " + val
								+ " for " + szCharName.ToString() + " too high\n");
					int max = 255;
					RtfReader.Panic("maximum val is " + max);
					continue;
				}
				
				stdCodeArray[val] = charCode;
			}
			
			fp.Close();

			if(GenerateBuiltIn) {
				CreateBuiltIn(file, stdCodeArray);
			}
			return true;
		}

		public static StdChar stdChar = new StdChar();


		// names are c-style, more or less - they follow the standard
		// rtf 2-dec-hex definitions
		/// <summary>
		/// Implementation class to hide 'class' impl.
		/// </summary>
		/// <param name="code">Std char</param>
		/// <returns>char name</returns>
		public static Chars StdCharName(int code) {
			string str = stdChar.NameFromCode(code);
			if(str == null || str.Length < 1) return null;
			return new Chars(str);
		}
		
		
		/// <summary>
		/// Implementation class to hide 'class' impl.
		/// </summary>
		/// <param name="name">char name to test</param>
		/// <returns>code</returns>
		public static int StdCharCode(string name) {
			return stdChar.CodeFromName(name);
		}
		#endregion

		#region Generation functions
		protected bool GenerateBuiltIn = false;
		/// <summary>
		/// Create built-in charset
		/// </summary>
		public void CreateBuiltIns() {
			GenerateBuiltIn = true;
			RTFReadCharSetMap("ansi-gen", 0);
			RTFReadCharSetMap("ansi-sym", 1);
			
			RTFReadCharSetMap("mac-gen", 0);
			RTFReadCharSetMap("mac-sym", 1);

			RTFReadCharSetMap("pc-gen", 0);
			RTFReadCharSetMap("pc-sym", 1);
			
			RTFReadCharSetMap("pca-gen", 0);
			RTFReadCharSetMap("pca-sym", 1);
			GenerateBuiltIn = false;
		}
		
		/// <summary>
		/// the CharSets builtin table.
		/// </summary>
		/// <param name="fname">Name of the charset</param>
		/// <param name="vals">Values for entries in the char set - usually 256</param>
		public void CreateBuiltIn(string fname, int[] vals) {
			if(vals == null || vals.Length < 1) return;

			StringBuilder sb = new StringBuilder();

			string varname = fname.Replace('-', '_');
			
			sb.Append("// Auto generated code - do not edit!\r\n");
			sb.Append("// Charset for " + fname + "\r\n");
			sb.Append("int[] " + varname + " = new int[] {");

			for(int i = 0; i < vals.Length; i++) {
				if(i % 8 == 0) {
					sb.Append("\r\n\t\t");
				}
				sb.Append(vals[i].ToString("000"));
				sb.Append(", ");
			}

			// trim
			sb.Remove(sb.Length-2, 2);
			// close the aggregate init
			sb.Append(" }; \r\n");
			
			TextWriter sw = File.CreateText("c:\\tmp\\" + fname + ".cs");
			sw.Write(sb.ToString());
			sw.Close();
		}

		protected Hashtable _builtin = null;
		public Hashtable Builtin {
			get {
				if(_builtin == null) {
					_builtin = BuiltinCharSets.Create();
				}
				return _builtin;
			}
		}

		protected int[] FindBuiltinCharSet(string fname) {
			if(fname == null || fname.Length < 1) return null;
			if(!Builtin.Contains(fname)) return null;
			int[] ret = Builtin[fname] as int[];
			return ret;
		}
		#endregion
	} // end of CharSets class




} // end of Galdero.Util.Rtf
