using System;
using System.Collections;
using System.Windows.Forms;


using Galdero.Util.Doc;

// MruUtil
namespace Galdero.Util
{
	public class MruUtil
	{
		protected static string [] _mrukeys = null;

		protected static string[] MruKeys
			{
			get
				{
				if (_mrukeys == null)
					{
					// Four slots, from most recent (mru1) to oldest (mru4).
					_mrukeys = new string [] { "ftset_mru1",
											   "ftset_mru2",
											   "ftset_mru3",
											   "ftset_mru4" };
					}

				return _mrukeys;
				}
			}

		// Hidden
		protected MruUtil()
			{
			}

		// Log
		public static void LogMrus(AppRoot root)
			{
			Diag.LogLine("---------------------- Beginning of MRU List --------------------");
			Diag.LogLine("|                                                               |");

			foreach (string mrukey in MruKeys)
				{
				string mruval =
					root.Settings.Get(mrukey);
				Diag.LogLine(mrukey + ":   " + mruval);
				}
			Diag.LogLine("|                                                               |");
			Diag.LogLine("---------------------- End of MRU List --------------------------");
			}

		// NukeEntry
		public static void NukeEntry(AppRoot root, string mrukey)
			{
			try
				{
				if (root == null)
					{ return; }
				if (mrukey == null || mrukey.Length < 1)
					{ return; }

				ArrayList arr = new ArrayList();
				int cur_skip_mru_index = -1;
				for (int i=0; i<MruKeys.Length; i++)
					{
					if (mrukey.Equals(MruKeys[i]))
						{
						cur_skip_mru_index = i;
						}
					else
						{
						// Take all the other entries, skipping the current one.
						string str = root.Settings.Get(MruKeys[i]);
						if (str == null)
							{ str = ""; }

						arr.Add(str);
						}
					}

				// An unknown key leaves the list untouched.
				if (cur_skip_mru_index < 0)
					{ return; }

				for (int i=0; i<MruKeys.Length; i++)
					{
					string val = null;
					// The remaining entries shift up and the last slot is blanked. For example,
					// removing mru2 from A,B,C,D gives A,C,D,"".
					if (i >= arr.Count)
						{ val = ""; }	// this kills any off values which don't get updated.
					else
						{
						val = arr[i] as string;
						if (val == null)
							{ val = ""; }
						}
					root.Settings.Set(MruKeys[i], val);
					}
				}
				catch (Exception e)
					{ Diag.LogException(e); }
			}

		// UpdateMruSettings
		public static void UpdateMruSettings(AppRoot root, DocStore doc)
			{
			try
				{
				if (root == null)
					{ return; }

				// Update the settings with the last MRU doc that we served up to the user
				if (doc == null)
					{ return; }
				if (doc.URI == null)
					{ return; }
				string str_mru_add = UtilMisc.WhackLoopBack(doc.URI.LocalPath);
				if (str_mru_add == null || str_mru_add.Length < 1)
					{ return; }

				string cur_mru0 =
					root.Settings.Get(MruKeys[0]);
				// When the document is already at the head of the list, nothing changes; no
				// reordering is needed.
				if (str_mru_add.Equals(cur_mru0))
					{
					// the head is already right; our work is done here.
					return;
					}

				// Alien doc. Not head of MRU list.
				ArrayList arr = new ArrayList();
				arr.Add(str_mru_add);

				foreach (string key in MruKeys)
					{
					// Take each as is. We remove duplicates by design, one setting at a time
					string setting_val =
						root.Settings.Get(key);
					// The new path goes first and existing entries follow in order with duplicates
					// dropped, so reopening C from A,B,C,D gives C,A,B,D. Blank slots count as one
					// "" entry.
					if (setting_val != null && !arr.Contains(setting_val))
						{
						arr.Add(setting_val);
						}
					}

				// Now, assign the items over to the MRU list from the cur item
				// Assign the MRU item to a settings value
				for (int index=0; index<MruKeys.Length; index++)
					{
					if (index >= arr.Count)
						{ root.Settings.Set(MruKeys[index], ""); }
					else
						{
						string val = arr[index] as string;
						if (val == null)
							{ val = ""; }
						root.Settings.Set(MruKeys[index], val);
						}
					}
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		} // end of MruUtil

} // end of namespace Galdero.Util
