/*
 * Builds and shows a modal error dialog. FileErrString turns a status Hash into localized text: a
 * labelled problem line, plus a labelled system-message line when one is present. If that fails it
 * uses a fixed English sentence instead. FileErr passes the text to Go. Go loads the localized OK
 * caption and title, fills the designer dialog and shows it over the application window. Every
 * method catches and logs its own exceptions, so callers never see a throw.
 */
#region #using Directives
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;
using System.Windows.Forms;

using Galdero.Compress;
using Galdero.Util.Designer;
#endregion

namespace Galdero.Util
{
  public class ErrorDialog 
  {
    protected AppRoot Root;

    public ErrorDialog(AppRoot root)
    {
      Root = root;
    }

		protected string FileErrString(Hash status)
		{
			try
			{
				if (status != null)
				{
					System.Text.StringBuilder tmp = new System.Text.StringBuilder();

					// Problem key:
					string probkey;
					// The status entry under this key holds another resource key naming the
					// problem; without it the unknown-error key is looked up instead.
					if (status.Contains("ts_filestatus_file_err"))
						probkey = status.SafeGetStr("ts_filestatus_file_err");
					else
						probkey = "ts_filestatus_unknown_err";

					// File problem:
					string prob = Root.ResStr(probkey);
					// An empty problem text appends nothing and falls through to the generic
					// sentence, as does a null status or any exception.
					if (prob != null && prob.Length >= 1)
					{
						string lbl = Root.ResStr("ts_filestatus_file_err");//"Problem:");
						tmp.Append(lbl);
						tmp.Append("  ");
						tmp.Append(prob);
						tmp.Append(UtilMisc.CRLF);

						// System message:
						if (status.Contains("ts_filestatus_sysmsg"))
						{
							// The system message is optional and is added only when non-empty,
							// after the problem line.
							string sysmsg = status.SafeGetStr("ts_filestatus_sysmsg");
							if (sysmsg != null && sysmsg.Length >= 1)
							{
								string lbl2 = Root.ResStr("ts_filestatus_sysmsg");//"System Message:");
								tmp.Append(lbl2);
								tmp.Append("  ");
								tmp.Append(sysmsg);
								tmp.Append(UtilMisc.CRLF);
							}
						}

						return tmp.ToString();
					}
				}
			}
			catch (Exception x)
			{
				Diag.LogException(x);
			}
			return "An error occurred.";
		}

    public void FileErr(Hash status)
    {
      try
      {
				string msg = FileErrString(status);
				if (msg == null || msg.Length < 1)
					msg = "An error occurred.";
        Go(msg);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }

    public void Go(string msg)
    {
      try
      {
				// Strings blank or identical to their keys is a problem with the English ResStrings tbl
				bool bprob = false;

				// Need OK:
				string ok = Root.ResStr("fts_btn_ok");
				if (ok == null || ok.Length < 1)
					bprob = true;

				// Need title:
				string title = Root.ResStr("fts_err_dlg_title");
				if (title == null || title.Length < 1)
					bprob = true;

				// Both defaults replace both strings, so a good OK caption with a missing title
				// still becomes "Ok".
				if (bprob)
				{
					Diag.LogWarning("Problem with factory resources");
					ok = "Ok";
					title = "Error";
				}

        designer_err_dialog ed = new designer_err_dialog();

        ed.StartPosition = FormStartPosition.CenterScreen;

				// Setting OK as the AcceptButton means that you just need to press Enter to continue.
				ed.AcceptButton = ed._OK;

        ed._TEXTBOX.Text = msg;
				ed._OK.Text = ok;
        ed.Text = title;
        // ShowDialog blocks until the user closes the dialog.
        ed.ShowDialog(Root.Winapp);
      }
      
      catch (Exception x)
      {
        Diag.LogException(x);
      }
    }
  }
}
