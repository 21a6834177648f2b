/*
 * Shows a registration dialog and stores a validated registration cookie in the setting
 * "ftset_regcookie". Go first tries a silent registration, but only when no cookie is stored. That
 * search looks for the newest matching key file in the desktop folder, then the personal folder,
 * then the application folder, and it runs at most once per process. The user can also pick a key
 * file through the dialog. IO.OrigToCookie turns key text into a cookie, and IO.GrabUserInfo later
 * decodes that cookie into a string array. ShowRegInfo then writes those fields into the dialog's
 * text box. The background color of the dialog image records the status: green for active, red for
 * expired, and the system ControlDark color for unregistered. StatusPre sets this color, and
 * ShowRegInfo reads it back to pick a closing message.
 */
using System;
using System.Text;
using System.Resources;
using System.IO;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Soap;

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinListBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.Misc;

using Galdero.Util.Win32;
using Galdero.Util.Designer;

namespace Galdero.Util
{
	#region class RegApp

	public class RegApp
	{
		/// <summary>
		/// File-name wildcard combined with each searched folder; any file it matches is a
		/// candidate key file.
		/// </summary>
		protected const string _keyfile_pattern = "GalderoKeyFile*.txt";

		#region Properties

		// color properties:
		protected System.Drawing.Color ExpiredColor { get { return System.Drawing.Color.Red; } }
		protected System.Drawing.Color InvalidColor { get { return System.Drawing.Color.Red; } }
		protected System.Drawing.Color TrialColor { get { return System.Drawing.SystemColors.ControlDark; } }
		protected System.Drawing.Color ActiveColor { get { return System.Drawing.Color.Green; } }

		#endregion // Properties

		#region Member Data

        protected AppRoot Root = null;

		/// <summary>
		/// Created on first use of Dlg and kept for the life of this object.
		/// </summary>
		protected designer_reginfo			_dlg = null;

		#endregion // Member Data

		public RegApp(AppRoot root)
		{
            Root = root;
        }

        #region Windows

		#region Dlg

		protected designer_reginfo Dlg
		{
			get
			{
				// Building the dialog once means the click handlers are attached only once,
				// however often Dlg is read.
				if (_dlg == null)
				{
					_dlg = new designer_reginfo();

                    Image icon_image = Root.Culture.GetObj("79x77_ts_lock.png") as Image;
                    _dlg._IMAGE.Image = icon_image;

					// Clicking the lock image does the same as the Register button.
					_dlg._IMAGE.Click += new EventHandler(RegKeyClick);
					_dlg._BTN_REGISTER.Click += new EventHandler(RegKeyClick);
					_dlg._BTN_PURCHASE.Click += new EventHandler(PurchaseClick);

					Snarfer.SnarfForm(Root, null, _dlg, SnarfOpts.dialog_init);
				}
				return _dlg;
			}
		}

        #region Go

        public void Go()
        {
            try
            {
                // first, try quick non-interactive registration with a key file:
                string curcookie = Root.Settings.Get("ftset_regcookie");
                // A stored cookie counts as registered, so the key-file search is skipped.
                if (curcookie == null || curcookie.Length < 1)
                    AttemptBackgroundReg(Root);

                // load settings file and display, roll-up messages as any error:
                GrabUserInfo();
                Dlg.ShowDialog(Root.Winapp);
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        #endregion // Go

        #region Purchase Handler

		string _purchase_url = "http://vendor.example/purchase_link.htm";
        protected void PurchaseClick(object sender, EventArgs ea)
        {
            try
            {
                // The message box with the address is the fallback both when StartIE returns false
                // and when it throws.
                if (!WinWrap.StartIE(_purchase_url))
                    PurchaseNoIE();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
                PurchaseNoIE();
            }
        }

        protected void PurchaseNoIE()
        {
            try
            {
                MessageBox.Show(Dlg, "To purchase, please visit " + _purchase_url + ".  Thank you!");
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        #endregion // Purchase Handler

        #region Reg Key Handler

        protected void RegKeyClick(object sender, EventArgs ea)
        {
            // default error message:
            string errmsg = Root.ResStr("ts_reg_key_install_expired");
            Cursor cur_cursor = Cursor.Current;

            try
            {
                OpenKeyFile ok = new OpenKeyFile(Root);
                DialogResult res = ok.Go(Dlg);

                // A cancelled file dialog is not an error and shows nothing.
                if (res != DialogResult.OK)
                    return; // silently

                // A non-null Status means OpenKeyFile has already dealt with a problem, so no
                // second message is shown.
                if (ok.Status != null)
                    return; // already seen problem

                Cursor.Current = Cursors.WaitCursor;
                // Pumps pending messages so the wait cursor appears before validation starts.
                Application.DoEvents();

                string key_file_buf = ok.KeyBuf;
                if (key_file_buf == null || key_file_buf.Length < 1)
                    return; // silently

                // Whitespace around the key is removed before validation; a key that is only
                // whitespace is ignored.
                key_file_buf = key_file_buf.Trim();
                if (key_file_buf.Length < 1)
                    return;

                // don't allow invalid or expired keys:
                string cookie_string = IO.OrigToCookie(key_file_buf, errmsg);
                if (cookie_string == null || cookie_string.Length < 1)
                {
                    Cursor.Current = cur_cursor;
                    MessageBox.Show(Dlg, errmsg, Dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

				// Storing the cookie is what marks the install as registered. GrabUserInfo then
				// redraws the dialog from that cookie.
				Root.Settings.Set("ftset_regcookie", cookie_string);

                GrabUserInfo();
            }
            catch (Exception e)
            {
                if (errmsg == null)
                    errmsg = e.Message;

                Cursor.Current = cur_cursor;
                MessageBox.Show(Dlg, errmsg, Dlg.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Diag.LogException(e);
            }
            finally
            {
                // Runs on every exit path, including the early silent returns, so the cursor saved
                // on entry is always restored.
                Cursor.Current = cur_cursor;
            }
        }

        #endregion // Reg Key Handler

		#region Data Handling

		#region GrabUserInfo

		// get user info and show it to user:
		protected void GrabUserInfo()
		{
			try
			{
				string curcookie = Root.Settings.Get("ftset_regcookie");
				// When there is no cookie, or decoding yields no fields, the dialog falls back to
				// the unregistered display.
				if (curcookie != null && curcookie.Length >= 1) // already have validated
				{
					string[] data = IO.GrabUserInfo(curcookie);
					if (data != null && data.Length >= 1)
					{
						ShowRegInfo(data);
                        return;
					}
				}

                // default is nothing:
                NotRegistered();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				NotRegistered();
				return;
			}
		}

		/// <summary>
		/// Returns the status heading and, as a side effect, sets the image color. It needs at
		/// least 10 fields; with fewer fields, or an expiry date that cannot be parsed, it returns
		/// the invalid-report text and leaves the color as it was.
		/// </summary>
		protected string StatusPre(string[] data)
		{
			try
			{
                string prestring = Root.ResStr("ts_reg_report_invalid");

				if (data == null || data.Length < 1)
                    return prestring;
                if (data.Length < 10) // need to look at next to last item
					return prestring;

				DateTime when = DateTime.MinValue;
				// Field 8 holds the registration expiry as a separated day-month-year date;
				// ShowRegInfo labels it the same way.
				if (! UtilMisc.DDMMYYYYSep_ToDateTime(data[8], out when))
					return prestring;

				// The comparison is inclusive: on the expiry date itself the registration already
				// counts as expired.
				if (DateTime.Today >= when)
				{
					prestring = Root.ResStr("ts_reg_report_expired");
					Dlg._IMAGE.BackColor = ExpiredColor;
				}
				else
				{
					prestring = Root.ResStr("ts_reg_report_active");
					Dlg._IMAGE.BackColor = ActiveColor;
				}

				return prestring;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return "";
			}
		}

		protected void ShowRegInfo(string[] data)
		{
			try
			{
                if (data == null || data.Length < 1)
				{
                    NotRegistered();
                    return;
                }

                StringBuilder b = new StringBuilder();

                // StatusPre must run before the color checks further down, because those checks
                // read the color it sets.
                string pre = StatusPre(data);
				if (pre == null)
					pre = "";
				b.Append(pre);
				if (b.Length > 0)
				{
                    b.Append(UtilMisc.CRLF);
				}
                // Fields 0, 2, 3, 5, 6, 7 and 8 are shown. With fewer than 9 fields the indexing
                // throws, and the catch block shows the unregistered text instead.
                b.Append(Root.ResStr("ts_reg_purchaseid") + ":  ");
                b.Append(data[0] + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_purchasedate") + ":  ");
                b.Append(FmtDateField(data[2]) + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_product_id") + ":  ");
                b.Append(data[3] + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_regname") + ":  ");
                b.Append(data[5] + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_reseller_id") + ":  ");
                b.Append(data[6] + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_install_expiry") + ":  ");
                b.Append(FmtDateField(data[7]) + UtilMisc.CRLF);
                b.Append(Root.ResStr("ts_reg_reg_expiry") + ":  ");
                b.Append(FmtDateField(data[8]) + UtilMisc.CRLF);

				// When the color is neither the expired nor the active one, for example when
				// StatusPre found the data invalid, no closing message is added.
				if (Dlg._IMAGE.BackColor == ExpiredColor)
				{
					b.Append(UtilMisc.CRLF + Root.ResStr("ts_reg_noreg_msg").Trim());
				}
				else if(Dlg._IMAGE.BackColor == ActiveColor)
				{
					b.Append(UtilMisc.CRLF + Root.ResStr("ts_reg_activereg_msg").Trim());
				}

				Dlg._TB_USERINFO.Text = b.ToString();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
                NotRegistered();
				return;
			}
		}

		protected string FmtDateField(string field)
		{
			try
			{
				if (field == null || field.Length < 1)
					return "";

				DateTime when = DateTime.MinValue;
				if (! UtilMisc.DDMMYYYYSep_ToDateTime(field, out when))
					return "";

				// A year more than 100 past the current year is shown as the lifetime text. For
				// example, if the current year is Y, year Y+101 is shown as lifetime, while year
				// Y+100 is shown as a date.
				if (DateTime.Today.Year + 100 < when.Year)
                    return Root.ResStr("ts_reg_status_life");

                // Dates that are empty or cannot be parsed have already returned an empty string,
                // so the formatter only ever receives a parsed date.
                string datestr = UtilMisc.ShortDateString(Root, when);
                if (datestr == null)
					return "";
				return datestr;
			}
            catch (Exception e)
            {
                Diag.LogException(e);
                return "";
            }
        }

        #endregion // GrabUserInfo

        #region NotRegistered

        protected void NotRegistered()
        {
            try
            {
                Dlg._TB_USERINFO.Text = Root.ResStr("ts_reg_noreg_msg").Trim();
                // Resets the color so that an earlier active or expired color does not carry over.
                Dlg._IMAGE.BackColor = TrialColor;
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

		#endregion // NotRegistered

		#endregion // Data Handling

		#endregion // Dlg

		#endregion // Windows

		/// <summary>
		/// Static, so the background search runs at most once per process, no matter how many
		/// RegApp objects exist.
		/// </summary>
		static protected bool _already_tried = false;

		public static bool AttemptBackgroundReg(AppRoot root)
		{
			try
			{
				if (root == null)
					return false;

				string curcookie = root.Settings.Get("ftset_regcookie");
				// A cookie that is already stored counts as success, even after an earlier search
				// found nothing.
				if (curcookie != null && curcookie.Length > 0) // already validated
					return true;

				if (_already_tried)
					return false;

				// look in folders for a key file:
				string[] paths = new string[] { 
					// search order:
					System.Environment.GetFolderPath( Environment.SpecialFolder.DesktopDirectory ), 
					System.Environment.GetFolderPath( Environment.SpecialFolder.Personal ), 
					root.AppDir
				};
				// Folders are tried in array order, and the first one that yields a valid cookie
				// ends the search.
				foreach (string path in paths)
				if (AttemptBackgroundReg(root, path))
					return true;
						
				return false;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
			finally
			{
				// Set on every exit path, including the early returns and exceptions. After the
				// first call, a later call with no stored cookie returns false without searching
				// again.
				_already_tried = true;
			}
		}

		protected static string FindKeyFileInDir(string path)
		{
			try
			{
				System.IO.FileInfo[] fiar =
					UtilIO.FilesFromPattern(Path.Combine(path, _keyfile_pattern));

				if (fiar == null || fiar.Length < 1)
					return null;

				// With several matches, the file with the latest UTC write time wins. Ties keep
				// the earlier array index because the test is strictly greater-than.
				if (fiar.Length == 1)
					return fiar[0].FullName;

				int i_newest = 0;
				DateTime dt_newest = DateTime.MinValue;
				for (int i = 0; i < fiar.Length; i++)
				{
					DateTime dt = fiar[i].LastWriteTimeUtc;
					if (dt > dt_newest)
					{
						dt_newest = dt;
						i_newest = i;
					}
				}

				return fiar[i_newest].FullName;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public static bool AttemptBackgroundReg(AppRoot root, string path)
		{
			try
			{
				if (root == null)
					return false;

				string file = FindKeyFileInDir(path);
				if (file == null || file.Length < 1)
					return false;

				string buf = UtilIO.ReadTextFile(file);
				if (buf == null || buf.Length < 1)
					return false;

				// default error message:
				string errmsg = root.ResStr("ts_reg_key_install_expired");

				// don't allow invalid or expired keys:
				string cookie_string = IO.OrigToCookie(buf, errmsg);
				// An invalid or expired key fails silently here; only the interactive path shows a
				// warning.
				if (cookie_string == null || cookie_string.Length < 1)
					return false;

				root.Settings.Set("ftset_regcookie", cookie_string);

				return true;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}
    }

    #endregion

}
