using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Galdero.Util.Rtf {
	/// <summary>
	/// Reads an RTF file into tokens. Each GetToken() sets rtfClass (rtfGroup, rtfText, rtfControl,
	/// rtfEOF or rtfUnknown for a control word it does not know), rtfMajor and rtfMinor (for a
	/// control word its major and minor code from Codes; for text the character as read and its
	/// standard character code), rtfParam and rtfTextBuf, the token as written. The font table,
	/// colour table and style sheet are read here and kept, not passed on as tokens. The state is
	/// static: one file is read at a time.
	/// </summary>
	public class RtfReader {
		protected RtfReader() {}

		#region Token state
		public static int		rtfClass	= (int) Codes.rtfUnknown;
		public static int		rtfMajor	= 0;
		public static int		rtfMinor	= 0;
		public static int		rtfParam	= (int) Codes.rtfNoParam;
		public static Chars		rtfTextBuf	= null;

		public static RTFStyle	styleList	= null;
		public static RTFColor	colorList	= null;
		public static CharSets	charSets	= null;

		protected static byte[]		_input		= null;
		protected static int		_pos		= 0;
		protected static Hashtable	_unknown	= null;
		protected static RTFStyle	_lastStyle	= null;
		protected static Hashtable	_symFonts	= null;	// font number -> true for a Symbol font
		protected static Stack		_fontStack	= null;	// font of each enclosing group
		protected static int		_curFont	= 0;
		protected static int		_defFont	= 0;
		#endregion

		#region Init
		/// <summary>
		/// Start reading a file; unknown control words go into unknown. False if there is no such
		/// file or it does not open as RTF does, with "{\rtf".
		/// </summary>
		public static bool Init(string file, Hashtable unknown) {
			if(file == null || file.Length < 1 || !File.Exists(file)) return false;
			_input = File.ReadAllBytes(file);
			if(Encoding.ASCII.GetString(_input, 0, Math.Min(5, _input.Length)) != "{\\rtf") {
				Panic("not an RTF file: " + file);
				return false;
			}
			_pos = 0;
			_unknown = unknown;
			styleList = _lastStyle = null;
			colorList = null;
			_symFonts = new Hashtable();
			_fontStack = new Stack();
			_curFont = _defFont = 0;
			charSets = new CharSets();
			charSets.ReadMaps(new Chars("\\ansi"));	// the default character set
			return true;
		}

		/// <summary>
		/// Share of the file read so far, 0 to 1.
		/// </summary>
		internal static double PctRead {
			get { return _input == null || _input.Length < 1 ? 1.0 : (double) _pos / _input.Length; }
		}
		#endregion

		#region Tokens
		/// <summary>
		/// Read the next token for the writer and return its class. The font and colour tables,
		/// the style sheet and optional (\*) destinations with an unknown control word are taken
		/// here; a character set word reads that set's maps.
		/// </summary>
		public static int GetToken() {
			for(;;) {
				Lex();
				if(rtfClass != (int) Codes.rtfControl) return rtfClass;
				switch(rtfMajor) {
					case (int) Codes.rtfCharSet:
						if(charSets.autocharsetFlags != 0) charSets.ReadMaps(rtfTextBuf);
						break;
					case (int) Codes.rtfDestination:
						switch(rtfMinor) {
							case (int) Codes.rtfFontTbl: ReadFontTbl(); continue;
							case (int) Codes.rtfColorTbl: ReadColorTbl(); continue;
							case (int) Codes.rtfStyleSheet: ReadStyleSheet(); continue;
						}
						break;
					case (int) Codes.rtfSpecialChar:
						if(rtfMinor != (int) Codes.rtfOptDest) break;
						Lex();
						if(rtfClass == (int) Codes.rtfUnknown) {
							SkipGroup();
							continue;
						}
						break;
				}
				return rtfClass;
			}
		}

		/// <summary>
		/// Skip the rest of the current group, its closing brace included.
		/// </summary>
		public static void SkipGroup() {
			int level = 1;
			while(level > 0) {
				Lex();
				if(rtfClass == (int) Codes.rtfEOF) return;
				if(rtfClass == (int) Codes.rtfGroup) level += rtfMajor == (int) Codes.rtfBeginGroup ? 1 : -1;
			}
		}

		/// <summary>
		/// A fault in the input or the charset maps; it is logged and reading goes on.
		/// </summary>
		public static void Panic(string msg) {
			Diag.LogLine("RTF reader: " + msg);
		}

		public static RTFColor GetColor(int num) {
			for(RTFColor color = colorList; color != null; color = color.rtfNextColor) {
				if(color.rtfCNum == num) return color;
			}
			return null;
		}

		protected static int ReadChar() {
			if(_input == null || _pos >= _input.Length) return Stdio.EOF;
			return _input[_pos++];
		}

		protected static bool IsLetter(int c) {
			return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
		}

		/// <summary>
		/// Read one token from the file.
		/// </summary>
		protected static void Lex() {
			rtfClass = (int) Codes.rtfUnknown;
			rtfMajor = rtfMinor = 0;
			rtfParam = (int) Codes.rtfNoParam;
			int c;
			do { c = ReadChar(); } while(c == '\r' || c == '\n' || c == 0);	// line ends are not text
			if(c == Stdio.EOF) {
				rtfClass = (int) Codes.rtfEOF;
				rtfTextBuf = new Chars("");
				return;
			}
			if(c == '{' || c == '}') {
				rtfClass = (int) Codes.rtfGroup;
				if(c == '{') {
					rtfMajor = (int) Codes.rtfBeginGroup;
					_fontStack.Push(_curFont);
				} else {
					rtfMajor = (int) Codes.rtfEndGroup;
					if(_fontStack.Count > 0) _curFont = (int) _fontStack.Pop();
				}
				rtfTextBuf = new Chars(((char) c).ToString());
				return;
			}
			if(c != '\\') {
				Text(c, ((char) c).ToString());
				return;
			}

			c = ReadChar();
			if(c == Stdio.EOF) {
				rtfClass = (int) Codes.rtfEOF;
				rtfTextBuf = new Chars("\\");
				return;
			}
			if(!IsLetter(c)) {	// a control symbol
				if(c == '\'') {
					int hi = ReadChar(), lo = ReadChar();
					Text(RtfUtil.CharToHex(hi) * 16 + RtfUtil.CharToHex(lo), "\\'" + (char) hi + (char) lo);
				} else if(c == '\\' || c == '{' || c == '}') {
					Text(c, "\\" + (char) c);
				} else {
					Control(c == '\r' || c == '\n' ? "par" : ((char) c).ToString(), "\\" + (char) c);
				}
				return;
			}

			StringBuilder word = new StringBuilder();
			while(IsLetter(c)) {
				word.Append((char) c);
				c = ReadChar();
			}
			StringBuilder text = new StringBuilder("\\").Append(word.ToString());
			bool neg = c == '-';
			if(neg) {
				text.Append('-');
				c = ReadChar();
			}
			if(c >= '0' && c <= '9') {
				int val = 0;
				while(c >= '0' && c <= '9') {
					val = val * 10 + (c - '0');
					text.Append((char) c);
					c = ReadChar();
				}
				rtfParam = neg ? -val : val;
			}
			if(c != ' ' && c != Stdio.EOF) _pos--;	// a space only ends the word
			if(word.ToString() == "bin" && rtfParam > 0) {	// binary data follows
				_pos = Math.Min(_pos + rtfParam, _input.Length);
			}
			Control(word.ToString(), text.ToString());
		}

		/// <summary>
		/// A text token; the standard character comes from the Symbol font map in a Symbol font.
		/// </summary>
		protected static void Text(int c, string text) {
			rtfClass = (int) Codes.rtfText;
			rtfMajor = c;
			int[] map = _symFonts.Contains(_curFont) ? charSets.symCharCode : charSets.genCharCode;
			rtfMinor = c >= 0 && c < map.Length ? map[c] : 0;
			rtfTextBuf = new Chars(text);
		}

		protected static void Control(string word, string text) {
			rtfTextBuf = new Chars(text);
			int[] code = Keywords[word] as int[];
			if(code == null) {
				if(_unknown != null) _unknown[word] = text;
				return;
			}
			rtfClass = (int) Codes.rtfControl;
			rtfMajor = code[0];
			rtfMinor = code[1];
			// the current font, for the charset of text
			if(rtfMajor == (int) Codes.rtfDefFont) {
				_defFont = _curFont = rtfParam;
			} else if(rtfMajor == (int) Codes.rtfCharAttr) {
				if(rtfMinor == (int) Codes.rtfFontNum) _curFont = rtfParam;
				else if(rtfMinor == (int) Codes.rtfPlain) _curFont = _defFont;
			}
		}
		#endregion

		#region Tables
		protected static bool IsGroupEnd(ref int depth) {
			if(rtfClass == (int) Codes.rtfGroup) depth += rtfMajor == (int) Codes.rtfBeginGroup ? 1 : -1;
			return depth < 1 || rtfClass == (int) Codes.rtfEOF;
		}

		/// <summary>
		/// Entries are "\fN ... name;", each in a group of its own or one after another. A font
		/// of the technical family or the symbol charset (2) reads through the Symbol font map.
		/// </summary>
		protected static void ReadFontTbl() {
			int depth = 1, entry = 0, num = 0;
			bool sym = false;
			StringBuilder name = new StringBuilder();
			for(;;) {
				Lex();
				if(IsGroupEnd(ref depth)) return;
				if(rtfClass == (int) Codes.rtfControl) {
					if(rtfMajor == (int) Codes.rtfCharAttr && rtfMinor == (int) Codes.rtfFontNum) {
						num = rtfParam;
						entry = depth;
						sym = false;
						name.Length = 0;
					} else if((rtfMajor == (int) Codes.rtfFontFamily && rtfMinor == (int) Codes.rtfFFTech)
						|| (rtfMajor == (int) Codes.rtfFontAttr && rtfMinor == (int) Codes.rtfFontCharSet && rtfParam == 2)) {
						sym = true;
					}
				} else if(rtfClass == (int) Codes.rtfText && depth == entry) {
					if(rtfMajor != ';') {
						name.Append((char) rtfMajor);
						continue;
					}
					if(sym || name.ToString().Trim() == "Symbol") _symFonts[num] = true;
					entry = 0;
				}
			}
		}

		/// <summary>
		/// Entries are "\redN\greenN\blueN;", numbered from 0; a component left out stays -1.
		/// </summary>
		protected static void ReadColorTbl() {
			int depth = 1, num = 0;
			RTFColor color = new RTFColor(), last = null;
			for(;;) {
				Lex();
				if(IsGroupEnd(ref depth)) return;
				if(rtfClass == (int) Codes.rtfControl && rtfMajor == (int) Codes.rtfColorName) {
					switch(rtfMinor) {
						case (int) Codes.rtfRed: color.rtfCRed = rtfParam; break;
						case (int) Codes.rtfGreen: color.rtfCGreen = rtfParam; break;
						case (int) Codes.rtfBlue: color.rtfCBlue = rtfParam; break;
					}
				} else if(rtfClass == (int) Codes.rtfText && rtfMajor == ';') {
					color.rtfCNum = num++;
					if(last == null) colorList = color;
					else last.rtfNextColor = color;
					last = color;
					color = new RTFColor();
				}
			}
		}

		/// <summary>
		/// Entries are "{\sN ... name;}" (\cs and \ds for character and section styles), added
		/// to styleList in the order read.
		/// </summary>
		protected static void ReadStyleSheet() {
			int depth = 1;
			RTFStyle style = null;
			StringBuilder name = new StringBuilder();
			for(;;) {
				Lex();
				bool begin = rtfClass == (int) Codes.rtfGroup && rtfMajor == (int) Codes.rtfBeginGroup;
				if(IsGroupEnd(ref depth)) return;
				if(begin && depth == 2) {
					style = new RTFStyle();
					name.Length = 0;
				}
				if(style == null || depth != 2) continue;
				if(rtfClass == (int) Codes.rtfControl) {
					if((rtfMajor == (int) Codes.rtfParAttr && rtfMinor == (int) Codes.rtfStyleNum)
						|| (rtfMajor == (int) Codes.rtfCharAttr && rtfMinor == (int) Codes.rtfCharStyleNum)
						|| (rtfMajor == (int) Codes.rtfSectAttr && rtfMinor == (int) Codes.rtfSectStyleNum)) {
						style.rtfSNum = rtfParam;
					}
				} else if(rtfClass == (int) Codes.rtfText) {
					if(rtfMajor != ';') {
						if(rtfMinor != 0) name.Append((char) rtfMinor);
						continue;
					}
					style.rtfSName = new Chars(name.ToString());
					if(_lastStyle == null) styleList = style;
					else _lastStyle.rtfNextStyle = style;
					_lastStyle = style;
					style = null;
				}
			}
		}
		#endregion

		#region Control words
		/// <summary>
		/// The control words of each major code (the index), in the order of their minor codes
		/// in Codes; "#" holds the place of a minor that has no word of its own.
		/// </summary>
		protected static readonly string[] ControlWords = {
			/* rtfVersion */ "rtf",
			/* rtfDefFont */ "deff",
			/* rtfCharSet */ "ansi mac pc pca",
			/* rtfDestination */ "fonttbl falt fontemb fontfile filetbl file colortbl stylesheet keycode revtbl "
				+ "info title subject author operator keywords comment version doccomm # nextfile template "
				+ "ftnsep ftnsepc ftncn aftnsep aftnsepc aftncn # pnseclvl header footer headerl headerr "
				+ "headerf footerl footerr footerf pntext pn pntxta pntxtb bkmkstart bkmkend pict object "
				+ "objclass objname objtime objdata objalias objsect result objitem objtopic do footnote "
				+ "atrfstart atrfend atnid atnauthor annotation atnref atntime atnicn field fldinst fldrslt "
				+ "datafield xe txe rxe tc NeXTGraphic",
			/* rtfFontFamily */ "fnil froman fswiss fmodern fscript fdecor ftech fbidi",
			/* rtfColorName */ "red green blue",
			/* rtfSpecialChar */ "vern creatim revtim printim buptim edmins yr mo dy hr min sec nofpages "
				+ "nofwords nofchars id chdate chdpl chdpa chtime chpgn sectnum chftn chatn chftnsep "
				+ "chftnsepc cell row par sect page column line softpage softcol softline softlheight tab "
				+ "emdash endash emspace enspace bullet lquote rquote ldblquote rdblquote | # ~ - _ * "
				+ "ltrmark rtlmark zwj zwnj chpict",
			/* rtfStyleAttr */ "additive sbasedon snext",
			/* rtfDocAttr */ "deftab hyphhotz hyphconsec hyphcaps hyphauto linestart fracwidth makebackup "
				+ "defformat psover doctemp deflang fet endnotes enddoc ftntj ftnbj aendnotes aenddoc aftntj "
				+ "aftnbj ftnstart aftnstart ftnrstpg ftnrestart ftnrstcont aftnrestart aftnrstcont ftnnar "
				+ "ftnnalc ftnnauc ftnnrlc ftnnruc ftnnchi aftnnar aftnnalc aftnnauc aftnnrlc aftnnruc "
				+ "aftnnchi paperw paperh psz margl margr margt margb facingp gutter margmirror landscape "
				+ "pgnstart widowctrl linkstyles notabind wraptrsp prcolbl noextrasprl nocolbal cvmme "
				+ "sprstsp sprsspbf otblrul transmf swpbdr brkfrm formprot allprot formshade formdisp "
				+ "printdata revprot revisions revprop revbar annotprot rtldoc ltrdoc",
			/* rtfSectAttr */ "sectd endnhere binfsxn binsxn ds sbknone sbkcol sbkpage sbkeven sbkodd cols "
				+ "colsx colno colsr colw linebetcol linemod linex linestarts linerestart lineppage linecont "
				+ "pgwsxn pghsxn marglsxn margrsxn margtsxn margbsxn guttersxn lndscpsxn titlepg headery "
				+ "footery pgnstarts pgncont pgnrestart pgnx pgny pgndec pgnucrm pgnlcrm pgnucltr pgnlcltr "
				+ "pgnhnsh pgnhnsp pgnhnsc pgnhnsm pgnhnsn vertalt vertalb vertalc vertalj rtlsect ltrsect",
			/* rtfTblAttr */ "trowd trgaph cellx clmgf clmrg trql trqr trqc trleft trrh trhdr trkeep rtlrow "
				+ "ltrrow trbrdrt trbrdrl trbrdrb trbrdrr trbrdrh trbrdrv clbrdrb clbrdrt clbrdrl clbrdrr "
				+ "clshdng clbghoriz clbgvert clbgfdiag clbgbdiag clbgcross clbgdcross clbgdkhor clbgdkvert "
				+ "clbgdkfdiag clbgdkbdiag clbgdkcross clbgdkdcross clcfpat clcbpat",
			/* rtfParAttr */ "pard s hyphpar intbl keep nowidctlpar keepn level noline pagebb sbys ql qr qj qc "
				+ "fi li ri sb sa sl slmult subdocument rtlpar ltrpar tx # tqr tqc tqdec tb tldot tlhyph "
				+ "tlul tlth tleq pnlvl pnlvlblt pnlvlbody pnlvlcont pnnumonce pnacross pnhang pnrestart "
				+ "pncard pndec pnucltr pnucrm pnlcltr pnlcrm pnord pnordt pnb pni pncaps pnscaps pnul "
				+ "pnuld pnuldb pnulnone pnulw pnstrike pncf pnf pnfs pnindent pnsp pnprev pnqc pnql pnqr "
				+ "pnstart brdrt brdrb brdrl brdrr brdrbtw brdrbar box brdrs brdrth brdrsh brdrdb brdrdot "
				+ "brdrdash brdrhair brdrw brdrcf brsp shading bghoriz bgvert bgfdiag bgbdiag bgcross "
				+ "bgdcross bgdkhoriz bgdkvert bgdkfdiag bgdkbdiag bgdkcross bgdkdcross cfpat cbpat",
			/* rtfCharAttr */ "plain b caps deleted dn sub nosupersub expnd expndtw kerning f fs i outl "
				+ "revised revauth revdttm scaps shad strike ul uld uldb ulnone ulw up super v cf cb rtlch "
				+ "ltrch cs cchs lang gray highlight",
			/* rtfPictAttr */ "macpict pmmetafile wmetafile dibitmap wbitmap wbmbitspixel wbmplanes "
				+ "wbmwidthbytes picw pich picwgoal pichgoal picscalex picscaley picscaled piccropt "
				+ "piccropb piccropl piccropr picbmp picbpp bin",
			/* rtfBookmarkAttr */ "bkmkcolf bkmkcoll",
			/* rtfNeXTGrAttr */ null,
			/* rtfFieldAttr */ "flddirty fldedit fldlock fldpriv fldalt",
			/* rtfTOCAttr */ "tcf tcl",
			/* rtfPosAttr */ "absw absh phmrg phpg phcol posx posnegx posxc posxi posxo posxr posxl pvmrg "
				+ "pvpg pvpara posy posnegy posyil posyt posyc posyb nowrap dxfrtext dfrmtxtx dfrmtxty # "
				+ "dropcapli dropcapt",
			/* rtfObjAttr */ "objemb objlink objautlink objsub objpub objicemb linkself objlock objupdate "
				+ "objh objw objsetsize objalign objtransy objcropt objcropb objcropl objcropr objscalex "
				+ "objscaley rsltrtf rsltpict rsltbmp rslttxt rsltmerge bkmkpub pubauto",
			/* rtfFNoteAttr */ "ftnalt",
			/* rtfKeyCodeAttr */ "alt shift ctrl fn",
			/* rtfACharAttr */ "ab acaps acf adn aexpnd af afs ai alang aoutl ascaps ashad astrike aul "
				+ "auld auldb aulnone aulw aup",
			/* rtfFontAttr */ "fcharset fprq cpg ftnil fttruetype",
			/* rtfFileAttr */ "fid frelative fosnum",
			/* rtfFileSource */ "fvalidmac fvaliddos fvalidntfs fvalidhpfs fnetwork",
			/* rtfDrawAttr */ null,
			/* rtfIndexAttr */ "xef bxe ixe"
		};

		protected static Hashtable _keywords = null;

		/// <summary>
		/// Control word -> int[] {major, minor}.
		/// </summary>
		protected static Hashtable Keywords {
			get {
				if(_keywords == null) {
					Hashtable keywords = new Hashtable();
					for(int major = 0; major < ControlWords.Length; major++) {
						if(ControlWords[major] == null) continue;
						string[] words = ControlWords[major].Split(' ');
						for(int minor = 0; minor < words.Length; minor++) {
							if(words[minor] == "#") continue;
							keywords.Add(words[minor], new int[] {major,
								major <= (int) Codes.rtfDefFont ? (int) Codes.rtfNoMinorNum : minor});
						}
					}
					_keywords = keywords;
				}
				return _keywords;
			}
		}
		#endregion
	} // end of RtfReader class
} // end of Galdero.Util.Rtf namespace
