/*
 * Turns parsed script text into key/value pairs, and later turns an intermediate XML buffer into
 * document items. SceneHeading, BreakdownItem, ShowTitle, General and Action return lists of
 * DictionaryEntry pairs, and BreakdownItem, General and Action also record breakdown names in
 * AllBdis by category and upper-case name. CreateItems then walks the XML depth by depth,
 * gathering each item element's columns into _cur and, at the element's end tag, writing show
 * metadata or a breakdown sheet. A sheet's breakdown names are resolved to item GUIDs through
 * AllBdis, so each item is created once. AllBdis must therefore be filled before CreateItems, and
 * names it lacks are skipped.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Xml;

using Galdero.Util;

namespace Galdero.FilmTool.ScriptImport
{



		public class ParseElem
		{

			# region depth logic

			/// <summary>
			/// These are the XmlTextReader.Depth values CreateItems switches on: 1 is an item
			/// element, 2 a column element inside it, and 3 the text inside a column. Nodes at
			/// depth 0 reach no handler.
			/// </summary>
			protected const int _depth_root   = 0;
			protected const int _depth_table  = 1;
			protected const int _depth_colkey = 2;
			protected const int _depth_colval = 3;

			# endregion



			# region ctor

			/// <summary>
			/// Supplies localized resource text to SafeAddKey and the user document whose Items
			/// store receives the created items.
			/// </summary>
			protected AppRoot Root    = null;

			public ParseElem(AppRoot root)
				{
					Root = root;
				}

			# endregion



			# region deep hash to remember bdis that we found

			/// <summary>
			/// Maps category key, then upper-case name, to an item GUID or to the empty GUID,
			/// meaning no item yet. Under ft_cat_uncategorized it can also map to the key of the
			/// category the name really belongs to.
			/// </summary>
			protected DeepHash _all_bdis = null;

			public DeepHash AllBdis
				{
					get
						{
							if(_all_bdis == null)
								{
									_all_bdis  = new DeepHash();
								}
							return _all_bdis;
						}
				}

			/// <summary>
			/// Drops the whole map, so the next AllBdis access starts an empty one and names seen
			/// earlier no longer resolve to their items.
			/// </summary>
			public void ResetAllBdis()
				{
					if(_all_bdis == null) return;
					_all_bdis.Clear();
					_all_bdis = null;
				}


			# endregion



			# region grok lines

			private char [] _phrase_delim = new char [] { ',', ';', '"', '.', ':' };
			/// <summary>
			/// Splits text into words for GetUpperPhrases; punctuation and whitespace both end a
			/// word.
			/// </summary>
			private char [] _word_delim   = new char [] { ',', ';', '"', '.', ':', ' ', '\t', '\n', '\r' };

			/// <summary>
			/// General and Action both hand the text to BdiSearch and get null when it holds no
			/// upper-case phrase.
			/// </summary>
			public ArrayList General(string data)
				{
					return BdiSearch(data);
				}


			public ArrayList Action(string data)
				{
					return BdiSearch(data);
				}




			/// <summary>
			/// Joins trimmed words with a single space; blank words and a null builder add nothing.
			/// </summary>
			protected void UpdatePhrase(StringBuilder sb, string word)
				{
					word = SafeTrim(word);
					if(word == null || word.Length < 1)
						{
							return;
						}

					if(sb == null) return;
					if(sb.Length < 1)
						{
							sb.Append(word);
							return;
						}

					sb.Append(" ");
					sb.Append(word);
				}



			/// <summary>
			/// Collects runs of consecutive words that UtilMisc.IsUpper accepts and joins each run
			/// into one phrase. For example, if JOHN and SMITH pass the test and Then and enters do
			/// not, Then JOHN SMITH enters yields JOHN SMITH. Returns the sorted phrases, or null
			/// for empty input or when none are found.
			/// </summary>
			protected string [] GetUpperPhrases(string data)
				{
					# region bail

					if(data == null || data.Length < 1) return null;

					# endregion

					string [] lines = UtilMisc.TrimAndSplit(data, _word_delim);
					StringBuilder sb = new StringBuilder();
					StringBag bag = new StringBag();

					bool getting_phrase = false;
					foreach(string word in lines)
						{
							bool this_is_upper = UtilMisc.IsUpper(word);

							if(getting_phrase && this_is_upper)
								{
									UpdatePhrase(sb, word);
								}
							else
							if(getting_phrase && !this_is_upper)
								{
									// A word that fails the test closes the current run and is not
									// itself kept.
									string phrase = sb.ToString();

									// The ignore list is checked against the whole joined phrase,
									// not against each word in it.
									if(!IgnoredPhrases.Contains(phrase))
										{
											bag.Put(phrase);
										}

									// Empties the builder so the next run starts fresh.
									sb.Remove(0, sb.Length);
									getting_phrase = false;
								}
							else
							if(!getting_phrase && this_is_upper)
								{
									getting_phrase = true;
									UpdatePhrase(sb, word);
								}
							else
							if(!getting_phrase)
								{
									// don't even care, continue
								}

						}

					// A run that reaches the end of the text has no following word to close it, so
					// it is flushed here.
					if(getting_phrase && sb.Length > 0)
						{
							string phrase = sb.ToString();

							if(!IgnoredPhrases.Contains(phrase))
								{
									bag.Put(phrase);
								}
						}

					if(bag.Count < 1) return null;

					// ArrayList.Sort uses the default comparer, so the phrases come back in
					// culture-sensitive alphabetical order.
					ArrayList arr  = new ArrayList(bag.GetValues());
					arr.Sort();

					return arr.ToArray(typeof(string)) as string [];
				}


			/// <summary>
			/// Built from _ig_phrase_list on first use; a later change to _ig_phrase_list has no
			/// effect while _ignored_phrases is already set.
			/// </summary>
			protected StringBag IgnoredPhrases
				{
					get
						{
							if(_ignored_phrases == null)
								{
									string [] words = UtilMisc.TrimAndSplitComma(_ig_phrase_list);
									_ignored_phrases = new StringBag(words);
								}
							return _ignored_phrases;
						}
				}

			protected string _ig_phrase_list = "A, AN, THE, IN, OF, WHEN";
			protected StringBag _ignored_phrases = null;



			/// <summary>
			/// Every phrase goes to the uncategorised category and, unless already recorded, is
			/// recorded with the empty GUID, meaning no item exists for it yet.
			/// </summary>
			protected ArrayList BdiSearch(string data)
				{

					string [] words  = GetUpperPhrases(data);

					if(words == null || words.Length < 1) return null;

					ArrayList arr = new ArrayList();
					string bdi_guid = Guid.Empty.ToString();

					foreach(string word in words)
						{
							AddDictEntry(arr, "ft_cat_uncategorized", word);
							// Only a first sighting is recorded, so a category key or GUID already
							// stored for the name by BreakdownItem or FigureBdiGuids is not
							// overwritten.
							if(!AllBdis.Contains("ft_cat_uncategorized", word))
								{
									AllBdis.Set("ft_cat_uncategorized", word, bdi_guid);
								}
						}


					return arr;
				}




			/// <summary>
			/// Normalizes the name before recording it: a trailing parenthetical is cut, then the
			/// rest is trimmed and upper-cased, so Gun (loaded) becomes GUN. Returns one pair of
			/// category key and name, or null when either is blank.
			/// </summary>
			public ArrayList BreakdownItem(string bdcat, string data)
				{

					# region bail

					if(bdcat == null || bdcat.Length < 1) return null;
					data = WhackFinalParen(data);
					data = SafeTrim(data);
					if(data == null || data.Length < 1) return null;
					data = data.ToUpper();

					# endregion

					if(data == null || data.Length < 1) return null;

					// The name is pointed at this category under uncategorised too, whether it was
					// found there first or is found there later, so FigureBdiGuids creates it here
					// rather than uncategorised.
					if(!bdcat.Equals("ft_cat_uncategorized"))
						{
							AllBdis.Set("ft_cat_uncategorized",
											data, bdcat);
						}

					// The name is recorded in its own category with the empty GUID, which makes
					// FigureBdiGuids create the item when a sheet lists it.
					AllBdis.Set(bdcat, data, Guid.Empty.ToString());

					return DictSingle(bdcat, data);
				}


			/// <summary>
			/// Returns the trimmed title as the single pair ft_10_show_title, or null when it is
			/// blank.
			/// </summary>
			public ArrayList ShowTitle(string data)
				{
					data = SafeTrim(data);
					if(data == null || data.Length < 1) return null;

					return DictSingle("ft_10_show_title", data);
				}


			/// <summary>
			/// Splits a heading into scene number, interior/exterior key, set and time-of-day key.
			/// It returns a pair for each part that is present, plus the page when the page is
			/// positive. A heading whose interior/exterior part is not recognized yields null, even
			/// when other parts parsed.
			/// </summary>
			public ArrayList SceneHeading(string data, int page)
				{
					data = SafeTrim(data);
					if(data == null || data.Length < 1) return null;

					string scene_num  = null;
					string reskey_intext = null;
					string where      = null;
					string reskey_when    = null;


					// For 12. INT. KITCHEN - NIGHT the parts come out as 12, fts_sheet_int,
					// KITCHEN and fts_sheet_night.
					GrokSceneHeading(data,
														out scene_num,
														out reskey_intext,
														out where,
														out reskey_when);

					if(reskey_intext == null || reskey_intext.Length < 1)
						{
							return null;
						}


					ArrayList arr = new ArrayList();

					// An explicit scene number fills both the scenes column and the sheet id
					// column.
					if(scene_num != null && scene_num.Length > 0)
						{
							AddDictEntry(arr, "ft_bdsheet_10_scenes", scene_num);
							AddDictEntry(arr, "ft_bdsheet_10_sheet_id", scene_num);
						}
					else
					if(_autonum_scenes)
						{
							// GrokSceneNum clears _autonum_scenes the first time a heading starts
							// with a digit, and nothing in this class sets it back, so unnumbered
							// headings after that get no number. The counter advances only when
							// used, so unnumbered headings before that point get 1, 2, 3 in order.
							_autonum++;
							AddDictEntry(arr, "ft_bdsheet_10_scenes", _autonum.ToString());
							AddDictEntry(arr, "ft_bdsheet_10_sheet_id", _autonum.ToString());
						}


					if(reskey_intext != null && reskey_intext.Length > 0)
						{
							AddDictEntry(arr, "ft_bdsheet_10_int_ext", reskey_intext);
						}

					if(where != null && where.Length > 0)
						{
							AddDictEntry(arr, "ft_bdsheet_10_set", where);
						}

					if(reskey_when != null && reskey_when.Length > 0)
						{
							AddDictEntry(arr, "ft_bdsheet_10_day_night", reskey_when);
						}

					if(page > 0)
						{
							AddDictEntry(arr, "ft_bdsheet_10_script_page", page.ToString());
						}


					return arr;
				}




			/// <summary>
			/// Built on first use by BuildIntExt.
			/// </summary>
			protected ListDictionary IntExt
				{
					get
						{
							if(_intext == null) BuildIntExt();
							return _intext;
						}
				}
			/// <summary>
			/// The English abbreviations go in first and are tried first in GrokIntExt. SafeAddKey
			/// then adds each key's localized text as a further prefix.
			/// </summary>
			protected void BuildIntExt()
				{
					if(_intext != null) _intext.Clear();
					_intext = new ListDictionary();
					_intext.Add("INT", "fts_sheet_int");
					_intext.Add("EXT", "fts_sheet_ext");
					_intext.Add("I/E", "fts_sheet_ie");

					SafeAddKey(_intext, "fts_sheet_int");
					SafeAddKey(_intext, "fts_sheet_ext");
					SafeAddKey(_intext, "fts_sheet_ie");

				}



			/// <summary>
			/// _dotspacedash ends the interior/exterior token; _scenedelim also accepts a closing
			/// parenthesis after a scene number, as in 12).
			/// </summary>
			protected char [] _dotspacedash  = { '.', ' ', '-' };
			protected char [] _scenedelim  = { '.', ' ', '-', ')' };
			protected ListDictionary _intext = null;
			/// <summary>
			/// GrokWhere splits the set from the time of day at the last of these dashes.
			/// </summary>
			protected char [] _dash  = { '-' };
			protected ListDictionary _when   = null;
			/// <summary>
			/// Both auto-numbering fields keep their values across SceneHeading calls on this
			/// instance.
			/// </summary>
			protected bool _autonum_scenes   = true;
			private int _autonum             = 0;

			/// <summary>
			/// Each step works on the text the previous step left over, so the order number,
			/// interior/exterior, set, time is required. A step that finds nothing passes its input
			/// on unchanged. GrokWhere is the exception: with no dash it takes the whole remainder
			/// as the set and leaves nothing for GrokWhen.
			/// </summary>
			public void GrokSceneHeading(	string data,
																		out string scene_num,
																		out string reskey_intext,
																		out string where,
																		out string reskey_when)
				{
					data = GrokSceneNum(data, out scene_num);
					data = GrokIntExt(data, out reskey_intext);
					data = GrokWhere(data, out where);
					data = GrokWhen(data, out reskey_when);
				}


			/// <summary>
			/// Only text starting with a digit counts as numbered. The number runs up to the first
			/// dot, space, dash or closing parenthesis within the first six characters and is
			/// upper-cased, so 12a. INT gives 12A. If the separator lies further in, scene_num
			/// stays null and the text is returned whole.
			/// </summary>
			protected string GrokSceneNum(string data, out string scene_num)
				{
					scene_num = null;
					try
						{

							if(data == null || data.Length < 1) return data;

							if(!char.IsDigit(data[0])) return data;


							// This is cleared before the number is checked, so a digit-led heading
							// turns auto-numbering off even when no number is split off.
							_autonum_scenes = false;


							string rest = EatNext(data, out scene_num, _scenedelim, false, 6);
							scene_num = SafeTrim(scene_num);

							if(scene_num == null || scene_num.Length < 1) return data;

							scene_num = scene_num.ToUpper();
							return rest;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							return null;
						}
				}


			/// <summary>
			/// Takes the text up to the first dot, space or dash and matches it by prefix, so
			/// INTERIOR maps to the INT key. With no match the whole text is returned and
			/// reskey_intext stays null, which makes SceneHeading discard the heading.
			/// </summary>
			protected string GrokIntExt(string data, out string reskey_intext)
				{
					reskey_intext = null;

					try
						{

							data = SafeTrim(data);
							if(data == null || data.Length < 1) return null;

							string intext = null;
							string rest = EatNext(data, out intext,
																		_dotspacedash);
							intext      = SafeTrim(intext);

							if(intext == null || intext.Length < 1)
								{
									return data;
								}

							intext = intext.ToUpper();


							string compkey = null;
							foreach(DictionaryEntry de in IntExt)
								{
									compkey = de.Key as string;
									if(intext.StartsWith(compkey))
										{
											reskey_intext = de.Value as string;
											return rest;
										}
								}

							return data;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							reskey_intext = null;
							return data;
						}
				}



			/// <summary>
			/// Everything before the last dash is the set and everything after it goes on to
			/// GrokWhen. For example, HOUSE - KITCHEN - NIGHT gives the set HOUSE - KITCHEN and
			/// leaves NIGHT.
			/// </summary>
			protected string GrokWhere(string data, out string where)
				{
					where = null;

					try
						{

							data = SafeTrim(data);
							if(data == null || data.Length < 1) return null;

							string rest = EatNext(data, out where,
																		_dash, true, -1);

							where = WhackParens(where);
							where = WhackEmptyDashContent(where);

							where = SafeTrim(where);

							// The set ends up empty when there is no dash, when the dash is at
							// position zero, or when the set is only parentheses and dashes. In
							// those cases the whole text becomes the set and nothing is left for
							// the time of day.
							if(where == null || where.Length < 1)
								{
									where = data;
									rest  = null;
								}

							where = where.ToUpper();

							return rest;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							where = data;
							return null;
						}
				}


			protected ListDictionary When
				{
					get
						{
							if(_when == null) BuildWhen();
							return _when;
						}
				}
			/// <summary>
			/// Keys are tried in insertion order and the first one the text starts with wins.
			/// Localized texts added by SafeAddKey come after all the English keys.
			/// </summary>
			protected void BuildWhen()
				{
					if(_when != null) _when.Clear();
					_when = new ListDictionary();
					_when.Add("DAWN", "fts_sheet_dawn");
					_when.Add("MORNING", "fts_sheet_morning");
					_when.Add("AFTERNOON", "fts_sheet_day");
					_when.Add("DAY", "fts_sheet_day");
					_when.Add("DUSK", "fts_sheet_dusk");
					_when.Add("EVENING", "fts_sheet_evening");
					_when.Add("NIGHT", "fts_sheet_night");
					_when.Add("D4N", "fts_sheet_d4n");
					_when.Add("N4D", "fts_sheet_n4d");
					_when.Add("DAYFORNIGHT", "fts_sheet_d4n");
					_when.Add("NIGHTFORDAY", "fts_sheet_d4n");
					_when.Add("DAY4NIGHT", "fts_sheet_d4n");
					_when.Add("NIGHT4DAY", "fts_sheet_d4n");
					_when.Add("DAY FOR NIGHT", "fts_sheet_d4n");
					_when.Add("NIGHT FOR DAY", "fts_sheet_n4d");

					SafeAddKey(_when, "fts_sheet_dawn");
					SafeAddKey(_when, "fts_sheet_morning");
					SafeAddKey(_when, "fts_sheet_day");
					SafeAddKey(_when, "fts_sheet_dusk");
					SafeAddKey(_when, "fts_sheet_evening");
					SafeAddKey(_when, "fts_sheet_night");
					SafeAddKey(_when, "fts_sheet_d4n");
					SafeAddKey(_when, "fts_sheet_d4n");
				}



			/// <summary>
			/// First tries each key as a prefix of the whole upper-cased text. Failing that, for
			/// text of two or more words, it tries each single-word key as a prefix of each word in
			/// turn, so the word NIGHT in LATE NIGHT can still be found. It returns null on every
			/// path except an exception, since nothing follows the time of day.
			/// </summary>
			protected string GrokWhen(string data, out string reskey_when)
				{
					reskey_when = null;

					try
						{

							data = SafeTrim(data);
							if(data == null || data.Length < 1) return null;

							data = data.ToUpper();


							string compkey = null;

							foreach(DictionaryEntry de in When)
								{
									compkey = de.Key as string;
									if(data.StartsWith(compkey))
										{
											reskey_when = de.Value as string;
											return null;
										}
								}


							// A single word was already tested in full by the first pass.
							string [] data_words = UtilMisc.TrimAndSplit(data, ' ');
							if(data_words == null || data_words.Length < 2) return null;
							foreach(string checkphrase in data_words)
								{
									foreach(DictionaryEntry de in When)
										{
											compkey = de.Key as string;

											if(compkey.IndexOf(' ') > 0)
												{
													// this is a multi-part phrase
													// which we will already have
													// caught above
													continue;
												}

											if(checkphrase.StartsWith(compkey))
												{
													reskey_when = de.Value as string;
													return null;
												}
										}
								}

							return null;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							reskey_when = null;
							return data;
						}
				}




			/// <summary>
			/// Searches the whole string for the first separator.
			/// </summary>
			protected string EatNext(string data, out string token, char [] sep)
				{
					return EatNext(data, out token, sep, false, -1);
				}

			/// <summary>
			/// Splits data at one separator: the token is the text before it, and the return value
			/// is the text after it, or null if the separator is the last character. The first
			/// separator is used unless lastindexof is set. A positive maxcheck limits the search
			/// to the first maxcheck characters, or with lastindexof to the last maxcheck. If no
			/// separator is found, or it is at position zero, token stays null and data comes back
			/// unchanged, so callers test the token.
			/// </summary>
			protected string EatNext(string data,
																out string token,
																char [] sep,
																bool lastindexof,
																int maxcheck)
				{
					token = null;
					if(data == null || data.Length < 1) return data;
					if(sep == null || sep.Length < 1) return data;

					int sepat = -1;

					if(maxcheck > 0 && !lastindexof)
						{
							sepat = data.IndexOfAny(sep, 0,
																Math.Min(maxcheck, data.Length));
						}
					else
					if(maxcheck <= 0 && !lastindexof)
						{
							sepat = data.IndexOfAny(sep, 0);
						}
					else
					if(maxcheck > 0 && lastindexof)
						{
							sepat = data.LastIndexOfAny(sep, data.Length - 1,
																				Math.Min(maxcheck, data.Length));
						}
					else
					if(maxcheck <= 0)
						{
							if(lastindexof)
								{
									sepat = data.LastIndexOfAny(sep, data.Length - 1);
								}
						}


					if(sepat < 1) return data;

					token = data.Substring(0, sepat);

					string rest = null;
					if(sepat + 1 < data.Length)
						{
							rest  = data.Substring(sepat + 1);
						}

					return rest;
				}






		# endregion




		# region generally useful

			/// <summary>
			/// Appends a pair only when key and value are both non-blank, so a missing heading part
			/// simply leaves its pair out.
			/// </summary>
			protected void AddDictEntry(ArrayList arr, string key, string val)
				{
					if(key == null || key.Length < 1) return;
					if(val == null || val.Length < 1) return;
					if(arr == null) return;
					DictionaryEntry de = new DictionaryEntry(key, val);
					arr.Add(de);
				}


			/// <summary>
			/// Returns a new one-pair list, or null when the key or the value is blank.
			/// </summary>
			protected ArrayList DictSingle(string key, string val)
				{
					if(key == null || key.Length < 1) return null;
					if(val == null || val.Length < 1) return null;

					ArrayList arr = new ArrayList();
					DictionaryEntry de = new DictionaryEntry(key, val);
					arr.Add(de);
					return arr;
				}


			protected string SafeTrim(string data)
				{
					if(data == null) return null;
					data = data.Trim();
					return data;
				}



			/// <summary>
			/// Adds the localized text of reskey as another key that maps to reskey; Root must be
			/// set. If that text is already a key, the existing entry is kept.
			/// </summary>
			protected void SafeAddKey(IDictionary dict,
																string reskey)
				{
					if(dict == null) return;
					if(reskey == null || reskey.Length < 1) return;

					string key = Root.ResStr(reskey);
					if(dict.Contains(key))
						{
							return;
						}

					dict.Add(key, reskey);
				}



			protected string WhackFinalParen(string data)
				{
					bool whacked_it;
					return WhackFinalParen(data, out whacked_it);
				}


			/// <summary>
			/// Cuts the string at its last opening parenthesis when a closing one follows with
			/// something between them; text after the closing parenthesis is cut as well. A
			/// parenthesis at position zero or an empty () is left alone, so (V.O.) on its own
			/// survives.
			/// </summary>
			protected string WhackFinalParen(	string data,
																				out bool whacked_it)
				{
					whacked_it = false;

					if(data == null || data.Length < 1) return null;

					int lop = data.LastIndexOf('(');
					int lcp = data.LastIndexOf(')');

					if(lop >= 1 && lop < lcp && lcp - lop > 1)
						{
							data = data.Substring(0, lop);
							whacked_it = true;
						}

					return data;
				}


			/// <summary>
			/// Repeats WhackFinalParen until nothing more is cut, so BAR (FLASHBACK) (CONT) becomes
			/// BAR with a trailing space. Returns null for empty input.
			/// </summary>
			protected string WhackParens(string data)
				{
					bool whacked_it = true;

					while(whacked_it)
						{
							if(data == null || data.Length < 1) return null;
							data = WhackFinalParen(data, out whacked_it);
						}

					return data;
				}



			/// <summary>
			/// Splits on every dash, drops blank pieces and rejoins the rest with a space, dash and
			/// space, so HOUSE - - KITCHEN becomes HOUSE - KITCHEN. Text without a dash is returned
			/// untouched, and text made only of dashes and spaces gives null.
			/// </summary>
			protected string WhackEmptyDashContent(string data)
				{
					if(data == null || data.Length < 1) return null;

					string [] stuff =
						data.Split(new char [] { '-' });

					if(stuff == null || stuff.Length < 2) return data;

					StringBuilder sb = new StringBuilder();

					for(int i = 0; i < stuff.Length; i++)
						{
							string chunk = SafeTrim(stuff[i]);
							if(chunk == null || chunk.Length < 1) continue;

							if(sb.Length > 0) sb.Append(" - ");
							sb.Append(chunk);
						}


					if(sb.Length < 1) return null;

					return sb.ToString();

				}






		# endregion




		# region text / xml reader

			/// <summary>
			/// Reads from _buf and is created on first use; an unset buffer reads as empty.
			/// </summary>
			protected System.IO.StringReader SR
				{
					get
						{
							if(_sr == null)
								{
									if(_buf == null) _buf = "";
									_sr = new System.IO.StringReader(_buf);
								}
							return _sr;
						}
				}


			/// <summary>
			/// Wraps SR; both readers are created on first use and are dropped only by ResetReader.
			/// </summary>
			protected XmlTextReader XTR
				{
					get
						{
							if(_xtr == null)
								{
									_xtr = new XmlTextReader(SR);
								}
							return _xtr;
						}
				}


			/// <summary>
			/// Closes and drops both readers so the next XTR access starts at the top of the new
			/// buffer. It also fetches the items store again from the current user document, which
			/// gives null when there is none.
			/// </summary>
			protected void ResetReader(string buf)
				{
					if(_xtr != null)
						{
							_xtr.Close();
							_xtr = null;
						}

					if(_sr != null)
						{
							_sr.Close();
							_sr = null;
						}

					_buf = buf;

					_items  = GetDataStore();
				}



			/// <summary>
			/// Returns null when there is no root, no document manager or no user document.
			/// </summary>
			protected IDataStore GetDataStore()
				{
					if(Root == null || Root.DocMgr == null ||
						!Root.DocMgr.HasUserDoc)
						{
							return null;
						}

					if(Root.DocMgr.UserDoc == null) return null;
					IDataStore items = Root.DocMgr.UserDoc.Items;
					return items;
				}


		# endregion


		protected char [] _delim = { '\n' };
		protected string _buf = null;
		protected System.IO.StringReader _sr = null;
		protected XmlTextReader   _xtr = null;

		private IDataStore _items = null;
		/// <summary>
		/// _numlines is the caller's total line count, used as the progress denominator; _so_far is
		/// the reader's current line.
		/// </summary>
		protected double _numlines = 0D;
		protected double _so_far   = 0D;
		protected PctStatusMessager _msg = null;

		protected void UpdateStatus()
			{
				if(_numlines < 1D) return;
				if(_msg == null) return;
				if(XTR == null) return;

				_so_far = XTR.LineNumber;
				double this_much_done = _so_far / _numlines;

				_msg.StatusUpdate(this_much_done);
			}


		/// <summary>
		/// Expects XML shaped as a root, then one element per item named by its type, then one
		/// element per column holding its value as text. The reader is reset before the
		/// empty-buffer check, so earlier readers are closed either way, and without a user
		/// document nothing is created. Errors on single nodes are logged and skipped inside the
		/// handlers; any other error is logged and rethrown.
		/// </summary>
		public void CreateItems(string buf, PctStatusMessager msg,
															double numlines)
			{

				try
					{
						_numlines = numlines;
						_msg      = msg;

						ResetReader(buf);

						if(buf == null || buf.Length < 1)
							{
								return;
							}

						if(_items == null) return;


						while(XTR.Read())
							{
								UpdateStatus();
								switch(XTR.Depth)
									{
										case _depth_table:
											SetTable();
											break;

										case _depth_colkey:
											SetColKey();
											break;

										case _depth_colval:
											SetColVal();
											break;
									}
							} // while reading
					}
				catch(Exception E)
					{
						Diag.LogException(E);
						throw;
					}
			}
			// CreateItems


		# region set cur item

		protected DeepHash _cur = null;
		/// <summary>
		/// _cur holds the item being built, keyed by item type then column, or by category then
		/// name for ft_cat columns. _curtable and _curcolkey name the open item and column elements
		/// and are null between them.
		/// </summary>
		protected string _curtable  = null;
		protected string _curcolkey = null;


		/// <summary>
		/// An item's start tag begins a fresh DeepHash tagged with the element name as its item
		/// type. Its end tag hands the hash to CreateItem and clears the current item.
		/// </summary>
		protected void SetTable()
			{
				try
					{
						if(_xtr == null) return;

						switch(XTR.NodeType)
							{
								case XmlNodeType.Element:
									_cur = new DeepHash();
									_curtable = XTR.Name;
									_cur.Set("t_common_10",
														"t_common_10_item_type", _curtable);
									break;

								case XmlNodeType.EndElement:
									CreateItem();
									_cur      = null;
									_curtable = null;
									break;

							}
					}
				catch(Exception E)
					{
						Diag.LogException(E);
					}
			}



		/// <summary>
		/// Remembers the open column's name until its end tag; the node is ignored when no item is
		/// open.
		/// </summary>
		protected void SetColKey()
			{
				try
					{

						if(_xtr == null) return;
						if(_cur == null) return;
						if(_curtable == null || _curtable.Length < 1) return;

						switch(XTR.NodeType)
							{
								case XmlNodeType.Element:
									_curcolkey = XTR.Name;
									break;

								case XmlNodeType.EndElement:
									_curcolkey = null;
									break;
							}

					}
				catch(Exception E)
					{
						Diag.LogException(E);
					}
			}

		/// <summary>
		/// Only text nodes count at this depth, and only inside an open item and column.
		/// </summary>
		protected void SetColVal()
			{
				try
					{

						if(_xtr == null) return;
						if(_cur == null) return;
						if(_curtable == null || _curtable.Length < 1) return;
						if(_curcolkey == null || _curcolkey.Length < 1) return;

						switch(XTR.NodeType)
							{
								case XmlNodeType.Text:
									{
										string val = XTR.Value;
										if(val == null || val.Length < 1) return;

										if(_curcolkey.StartsWith("ft_cat"))
											{
												// special case for breakdowns:
												// we don't write the value, we set the key,
												// because we don't care how EXT is spelled,
												// we don't care if a prop is called Gun
												// or Pistol or whatever it is called, we only
												// care that they get the same key
												_cur.Set(_curcolkey,
																	val, Guid.Empty.ToString());
											}
										else
											{
												// Ordinary columns are stored under the item type
												// and the column name.
												_cur.Set(_curtable, _curcolkey, val);
											}

									}
									break;
							}
					}
				catch(Exception E)
					{
						Diag.LogException(E);
					}
			}


		# endregion


		# region create item, store it somewhere

		/// <summary>
		/// Dispatches on the recorded item type: t_metakeys_10 becomes document metadata and
		/// ft_bdsheet_10 a breakdown sheet. Other types create nothing.
		/// </summary>
		protected void CreateItem()
			{
				try
					{
						if(_items == null) return;
						if(_cur == null) return;

						string item_type = _cur.Get("t_common_10",
																				"t_common_10_item_type")
																								as string;

						switch(item_type)
							{
								case "t_metakeys_10":
									CreateMetaKeys();
									break;

								case "ft_bdsheet_10":
									CreateBdSheet();
									break;
							}
					}
				catch(Exception E)
					{
						Diag.LogException(E);
					}

			}



			/// <summary>
			/// Removes the type tag first so it is not written as metadata. Every remaining entry
			/// with a key and a non-null value is then written under ft_showinfo_10, whatever
			/// namespace it was stored under.
			/// </summary>
			protected void CreateMetaKeys()
				{
					try
						{

							_cur.Remove("t_common_10", "t_common_10_item_type");

							IDictionaryEnumerator dict_enum =
								_cur.GetDictEnumerator();

							while(dict_enum.MoveNext())
								{
									string ns = dict_enum.Key as string;
									if(ns == null || ns.Length < 1) continue;

									Hash props = (Hash) dict_enum.Value;
									if(props == null) continue;

									IDictionaryEnumerator hash_enum =
										props.GetDictEnumerator();

									while(hash_enum.MoveNext())
										{
											string key = hash_enum.Key as string;
											if(key == null || key.Length < 1) continue;

											object val = hash_enum.Value;
											if(val == null) continue;
											_items.SetMeta(key, val, "ft_showinfo_10");
										}
								}

						}
					catch(Exception E)
						{
							Diag.LogException(E);
						}

				}


			/// <summary>
			/// FigureBdiGuids must run before the item is created, because PullOutBdis strips the
			/// ft_cat columns from _cur and the sheet item is built from what remains. The resolved
			/// GUIDs then go into the sheet's item list.
			/// </summary>
			protected void CreateBdSheet()
				{
					try
						{
							if(_cur == null) return;
							string [] bdi_guids = FigureBdiGuids();

							Item item = _items.NewItemFromDeepHash(_cur);

							if(item == null) return;

							item.AddToList("ft_bdsheet_10",
															"ft_bdsheet_10_list_sheet_10_itembag",
															bdi_guids);
						}
					catch(Exception E)
						{
							Diag.LogException(E);
						}
				}

			/// <summary>
			/// Gives null when the current item lists no breakdown names.
			/// </summary>
			protected string [] FigureBdiGuids()
				{
					if(_cur == null ) return null;

					DeepHash bdis = PullOutBdis();

					return FigureBdiGuids(bdis);
				}


			/// <summary>
			/// Resolves each category and name pair to an item GUID through AllBdis. Names never
			/// recorded there are skipped and a stored GUID is reused. The empty GUID makes NewBdi
			/// create the item, and the new GUID is stored so later sheets listing the name reuse
			/// it. Returns the GUIDs found, or null when there are none.
			/// </summary>
			protected string [] FigureBdiGuids(DeepHash bdis)
				{
					try
						{
							if(bdis == null) return null;

							ArrayList arr = new ArrayList();

							string bdi_guid = Guid.Empty.ToString();


							IDictionaryEnumerator key_enum =
								bdis.GetDictEnumerator();

							while(key_enum.MoveNext())
								{
									string key = key_enum.Key as string;
									if(key == null || key.Length < 1)
										{
											continue;
										}

									if(!key.StartsWith("ft_cat")) continue;

									// only want to apply default vals
									// to items in special categories
									// for normal ole categories
									// we've already gotten what we're gonna get
									bool is_uncat =
											key.Equals("ft_cat_uncategorized");


									Hash vals = (Hash) key_enum.Value;
									if(vals == null) continue;


									IDictionaryEnumerator val_enum =
										vals.GetDictEnumerator();
									while(val_enum.MoveNext())
										{

											string val = val_enum.Key as string;
											if(val == null || val.Length < 1)
												{
													continue;
												}

											if(!AllBdis.Contains(key, val))
												{
													continue;
												}

											string old_guid = AllBdis.Get(key, val)
																											as string;

											string bdcat = key;

											if(is_uncat)
												{
													// we dont' really want to use
													// the ft_cat_uncategorized category,
													// we need to be reading other categories
													// to see if we already have this value
													// so, if we are going to create
													// a new item, we really should
													// do so only in the proper category,
													// which happens to be our old_guid
													if(old_guid.StartsWith("ft_cat"))
														{
															bdcat = old_guid;
															// For example, after BreakdownItem with category K
															// and name GUN, the uncategorized entry for GUN
															// holds K. The GUID is then looked up, and created
															// if need be, under K, and a missing entry under K
															// counts as empty.
															old_guid = AllBdis.Get(bdcat,
																										val)
																											as string;
															
															if(old_guid == null)
																{	
																	old_guid = bdi_guid;
																}
														}
												}


											string new_guid = old_guid;

											// Only the empty GUID triggers creation. If NewBdi
											// fails, the name is left out of the result and stays
											// empty in AllBdis, so a later sheet tries again.
											if(bdi_guid.Equals(old_guid))
												{
													new_guid = NewBdi(bdcat, val);

													if(new_guid != null && new_guid.Length > 0)
														{
															AllBdis.Set(bdcat, val, new_guid);
														}
												}

											if(new_guid != null && new_guid.Length > 0)
												{
													arr.Add(new_guid);
												}
										}
								}

							if(arr.Count < 1) return null;

							string [] res = new string [ arr.Count ];
							arr.CopyTo(res, 0);
							return res;

						}
					catch(Exception E)
						{
							Diag.LogException(E);
							return null;
						}
				}



			/// <summary>
			/// Looks up the category's own item, builds default values for a new breakdown item of
			/// this name from it, and creates the item. Returns null if any step fails, including
			/// an unknown category.
			/// </summary>
			private string NewBdi(string bdcat, string name)
				{
					try
						{
							if(bdcat == null || bdcat.Length < 1) return null;
							if(name == null || name.Length < 1) return null;

							Item bd = BDCat.BdcatItemFromKey(_items, bdcat);
							if(bd == null) return null;


							DeepHash hash =
								FilmTool.BreakdownItem.DefaultVals(_items,
																										bd,
																										name,
																										null);
							if(hash == null) return null;

							Item new_item = _items.NewItemFromDeepHash(hash);

							if(new_item == null) return null;

							return new_item.GUID;
						}
					catch(Exception E)
						{
							Diag.LogException(E);
							return null;
						}
				}




			/// <summary>
			/// Copies each ft_cat column's names into a new DeepHash with the empty GUID, then
			/// removes those category keys from _cur. The caller gets the names, and the sheet
			/// keeps only its ordinary columns. When there are no names it returns null and leaves
			/// _cur untouched.
			/// </summary>
			protected DeepHash PullOutBdis()
				{
					DeepHash breakdowns = new DeepHash();
					
					int found_some = 0;

					IDictionaryEnumerator key_enum =
						_cur.GetDictEnumerator();

					while(key_enum.MoveNext())
						{
							string key = key_enum.Key as string;
							if(key == null || key.Length < 1)
								{
									continue;
								}

							if(!key.StartsWith("ft_cat")) continue;

							Hash vals = (Hash) key_enum.Value;
							if(vals == null) continue;


							IDictionaryEnumerator val_enum =
								vals.GetDictEnumerator();
							while(val_enum.MoveNext())
								{

									string val = val_enum.Key as string;
									if(val == null || val.Length < 1)
										{
											continue;
										}

									breakdowns.Set(key, val,
																	Guid.Empty.ToString());
									found_some++;
								}
						}


					if(found_some < 1) return null;


					// Enumerates the copy rather than _cur, so removing keys from _cur does not
					// disturb the enumeration.
					key_enum = breakdowns.GetDictEnumerator();
					while(key_enum.MoveNext())
						{

							string key = key_enum.Key as string;
							if(key == null || key.Length < 1) continue;
							object val = key_enum.Value;
							if(_cur.ContainsSubKeys(key))
								{
									_cur.Remove(key);
								}
						}


					return breakdowns;
				}
			# endregion

	}
}
