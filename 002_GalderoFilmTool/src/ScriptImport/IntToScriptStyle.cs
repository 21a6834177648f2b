/*
 * Keeps a table from RTF style numbers to style names. GrokStyles rebuilds it by walking an
 * RTFStyle linked list, and GetKey answers lookups. A style with no name is left out, so looking
 * up its number gives Unknown.
 */
using System;
using System.Collections;

using Galdero.Util.Rtf;


namespace Galdero.FilmTool.ScriptImport
{




	public class IntToScriptStyle
		{
			protected bool _havegroked           = false;

			public IntToScriptStyle()
				{}


			public bool HaveGroked
				{ get { return _havegroked; } }

			public int Count
				{
					get
						{
							if(_hash == null) return 0;
							return _hash.Count;
						}
				}

			public void Clear()
				{
					if(_hash == null)
						{
							return;
						}
					_hash.Clear();
					_havegroked = false;
				}

		 # region storage

			// rtf style inx, script style key

			protected Hashtable _hash     = null;

			protected Hashtable Hash
				{
					get
						{
							if(_hash == null) _hash = new Hashtable();
							return _hash;
						}
				}



			/// <summary>
			/// Replaces any name already stored for this number, so when two styles share a number
			/// the later one in the list wins.
			/// </summary>
			public void Set(string name, int i)
				{
					if(Hash.Contains(i))
						{
							Hash.Remove(i);
						}

					Hash.Add(i, name);
				}


			public string GetKey(int i)
				{
					if(!Hash.Contains(i))
						{
							return "Unknown";
						}

					return (string) Hash[ i ];
				}


		# endregion



		# region grok styles


			/// <summary>
			/// Empties the table first, then walks the list through rtfNextStyle until it reaches
			/// null. A null list therefore leaves an empty table that is still marked as groked.
			/// </summary>
			public void GrokStyles(RTFStyle list)
				{
					Hash.Clear();

					for(; list != null; list = list.rtfNextStyle)
						{
							GrokStyle(list);
						}

					_havegroked = true;
				}


			/// <summary>
			/// Skips null styles and styles whose name is missing or empty.
			/// </summary>
			protected void GrokStyle(RTFStyle style)
				{
					if(style == null) return;
					if(style.rtfSName == null) return;
					string name = style.rtfSName.ToString(0);
					if(name == null || name.Length < 1) return;

					int inx = style.rtfSNum;
					Set(name, inx);
				}


		# endregion


	} // IntToScriptStyle
}
