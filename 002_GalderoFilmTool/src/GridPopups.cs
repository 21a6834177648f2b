/*
 * Two navigation popup helpers built on NavPopupBase, each holding fixed arrays in which the
 * entries at one index together describe one menu step. Reset builds one NavStep per index through
 * GetSteps and CreateStep and hands the array to StepsToList. NextCanonical looks up the current
 * history step's command parameter in the arrays and returns a step for the preceding index,
 * wrapping from the first entry to the last. NavPopupGridList steps send ft_gridlist_setbehavior
 * with the grid-list key as parameter. NavPopupItemEdit steps send ft_section_activate with a
 * value from its separate parameter array.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinSchedule;

using Galdero.Util;

namespace Galdero.FilmTool
{
	/// <summary>
	/// Popup menu helper class for the GridLists pseudo-item
	/// </summary>
	public class NavPopupGridList : NavPopupBase
	{
		/// <summary>
		/// Must match _gridlist_bmps in length and order, since GetSteps reads both with the same
		/// index. A shorter image array throws, and GetSteps then returns null. These keys are also
		/// the command parameters NextCanonical matches.
		/// </summary>
		protected string[] _gridlists = 
			{
				"ts_gridlist_metakeys",
				"fts_gridlist_schedules",
				"fts_gridlist_bd_sheets",
				"ts_gridlist_locations",
				"fts_gridlist_bd_items",
				"ts_gridlist_contacts",
				"ts_gridlist_reports"
			};

		/// <summary>
		/// Image resource names, aligned by index with _gridlists.
		/// </summary>
		protected string[] _gridlist_bmps = 
			{
				"metakeys.bmp",
				"schedule.bmp",
				"bdsheet.bmp",
				"location.bmp",
				"bdi.bmp",
				"contact.bmp",
				"report.bmp"
			};

		public NavPopupGridList(AppRoot root, CmdEvents viewev, NavHistory nh, int direction) 
			: base(root, viewev, nh, direction)
		{
		}

		/// <summary>
		/// Does nothing without a navigation history; otherwise it rebuilds the full list of steps.
		/// </summary>
		public override void Reset()
		{
			try 
			{
				if (NavHistory == null)
					return;

				NavStep[] list = GetSteps();
				StepsToList(list);
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Returns null for a missing key or image name. The label falls back to the raw key when
		/// the resource lookup is empty, and img is null when the culture object is not an Image.
		/// </summary>
		protected NavStep CreateStep(string restext, string resimg)
		{
			try 
			{
				if (restext == null || restext.Length < 1)
					return null;

				if (resimg == null || resimg.Length < 1)
					return null;

				string text;
				text = _root.ResStr(restext); 
				if (text == null || text.Length < 1)
					text = restext;

				Image img;
				img = _root.Culture.GetObj(resimg) as System.Drawing.Image;

				CmdEventArgs args;
				// Restext serves as both the label key and the command parameter, which lets
				// NextCanonical find the current entry again.
				args = CmdEventArgs.Create(
					_root.Winapp.ViewMgr.UI_Dispatch.ViewPaneInfo,
					"ft_gridlist_setbehavior",
					restext);

				NavStep u;
				u = new NavStep(args, text, img);

				return u;
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}				
		}

		protected NavStep[] GetSteps()
		{
			try 
			{
				// Sized from _gridlists; any entry CreateStep rejects stays a null slot in the
				// array.
				NavStep[] list = new NavStep[_gridlists.Length];

				for (int i = 0; i < list.Length; i++) 
				{
					list[i] = CreateStep(_gridlists[i], _gridlist_bmps[i]);
				}

				return list;
			}
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Return the next step of the canonical pattern
		/// </summary>
		public override NavStep NextCanonical()
		{
			try 
			{
				if (NavHistory == null)
					return null;

				NavStep step = NavHistory.CurStep;
				if (step == null)
					return null;

				if (step.Cmd == null)
					return null;

				string p = step.Cmd.Param;
				if (p == null || p.Length < 1)
					return null;

				int nexti = -1;
				for (int i = 0; i < _gridlists.Length; i++) 
				{
					if (p.Equals(_gridlists[i])) 
					{
						nexti = i;
						break;
					}
				}

				if (nexti < 0) 
				{
					// unknown cmd, no match
					return null;
				}

				// Steps back by one: "fts_gridlist_schedules" at index 1 gives index 0, and index
				// 0 wraps to 6, "ts_gridlist_reports".
				nexti--;
				if (nexti < 0)
					nexti = _gridlists.Length - 1;

				return CreateStep(_gridlists[nexti], _gridlist_bmps[nexti]);
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}
		}
	}

	///////////////////////////////////


	/// <summary>
	/// Popup menu helper class for item edit
	/// </summary>
	public class NavPopupItemEdit : NavPopupBase
	{
		/// <summary>
		/// _labels, _bmps and _params are parallel. _params sets the length GetSteps uses, so the
		/// other two need at least as many entries; the trailing commas add no entries.
		/// </summary>
		protected string[] _labels = 
			{
				"ts_metakeys_label",
				"fts_schedule_label",
				"fts_bdsheet_label",
				"ts_location_label",
				"fts_bdi_label",
				"ts_contact_label",
				"ts_report_label",
			};

		protected string[] _bmps = 
			{
				"metakeys.bmp",
				"schedule.bmp",
				"bdsheet.bmp",
				"location.bmp",
				"bdi.bmp",
				"contact.bmp",
				"report.bmp",
			};

		/// <summary>
		/// Command parameters that NextCanonical matches against the current step's parameter.
		/// </summary>
		protected string[] _params = 
			{
				"ft_activate_showinfo",
				"ft_activate_schedule",
				"ft_activate_bdsheet",
				"ft_activate_location",
				"ft_activate_bdi",
				"ft_activate_contact",
				"ft_activate_report"
			};

		public NavPopupItemEdit(AppRoot root, CmdEvents viewev, NavHistory nh, int direction) 
			: base(root, viewev, nh, direction)
		{
		}

		public override void Reset()
		{
			try 
			{
				if (NavHistory == null)
					return;

				NavStep[] list = GetSteps();
				StepsToList(list);
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Like the grid-list version, but all three strings are required, the command is
		/// ft_section_activate, and an extra true argument is passed to CmdEventArgs.Create.
		/// </summary>
		protected NavStep CreateStep(string restext, string resimg, string str_param)
		{
			try 
			{
				if (restext == null || restext.Length < 1)
					return null;

				if (resimg == null || resimg.Length < 1)
					return null;

				if (str_param == null || str_param.Length < 1)
					return null;

				string text;
				text = _root.ResStr(restext); 
				if (text == null || text.Length < 1)
					text = restext;

				Image img;
				img = _root.Culture.GetObj(resimg) as System.Drawing.Image;

				CmdEventArgs args;
				args = CmdEventArgs.Create(
					_root.Winapp.ViewMgr.UI_Dispatch.ViewPaneInfo,
					"ft_section_activate",	
					str_param,
					true);

				NavStep u;
				u = new NavStep(args, text, img);

				return u;
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}				
		}

		protected NavStep[] GetSteps()
		{
			try 
			{
				// Length comes from _params, so a _labels or _bmps array shorter than seven
				// entries throws here and null is returned.
				NavStep[] list = new NavStep[_params.Length];

				for (int i = 0; i < list.Length; i++) 
				{
					list[i] = CreateStep(_labels[i], _bmps[i], _params[i]);
				}

				return list;
			}
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Return the next step of the canonical pattern
		/// </summary>
		public override NavStep NextCanonical()
		{
			try 
			{
				if (NavHistory == null)
					return null;

				NavStep step = NavHistory.CurStep;
				if (step == null)
					return null;

				if (step.Cmd == null)
					return null;

				string p = step.Cmd.Param;
				if (p == null || p.Length < 1)
					return null;

				int nexti = -1;
				for (int i = 0; i < _params.Length; i++) 
				{
					if (p.Equals(_params[i])) 
					{
						nexti = i;
						break;
					}
				}

				if (nexti < 0) 
				{
					// unknown cmd, no match
					return null;
				}

				// "ft_activate_schedule" at index 1 gives "ft_activate_showinfo";
				// "ft_activate_showinfo" at index 0 wraps to "ft_activate_report".
				nexti--;
				if (nexti < 0)
					nexti = _params.Length - 1;

				return CreateStep(_labels[nexti], _bmps[nexti], _params[nexti]);
			} 
			catch (Exception ex) 
			{
				Diag.LogException(ex);
				return null;
			}
		}
	}
}
