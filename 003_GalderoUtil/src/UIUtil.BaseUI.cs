/*
 * Pushes localized text and item property values into a WinForms control tree, and reads edited
 * values back out of it. SnarfControl matches a control's exact runtime type name, hands it to a
 * per-type handler, and walks into its children through SnarfControl_Recurse. Each handler reads
 * SnarfOpts flags to decide whether to clear, bind, set text or copy a value. A control's Tag
 * string does double duty: it is the resource key for root.ResStr and the property name in
 * ItemProps. DialogToDeepHash walks the same tree the other way, collecting text and check states
 * under one table name, and every method except the constructor logs exceptions through
 * Diag.LogException instead of throwing.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Holds only static members; the protected constructor blocks direct instantiation but still
	/// allows subclasses.
	/// </summary>
	public class Snarfer
	{
		protected Snarfer() { }

		/// <summary>
		/// Looks up the Tag string with root.ResStr and falls back to the Tag itself when the
		/// lookup gives null or empty, so a Tag "Name" with no resource displays "Name". A missing,
		/// empty or non-string Tag leaves Text unchanged.
		/// </summary>
		public static void UpdateTextFromTag(AppRoot root, Control c, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (c == null) return;

				// Flags are tested with (opts & flag) > 0, so several options combine in one
				// value; here nuke blanks the text, drops bindings and skips the lookup.
				if ((opts&SnarfOpts.nuke) > 0)
				{
					c.Text = "";
					ClearBinding(c);
					return;
				}

				string sTag = c.Tag as string;

				if (sTag == null || sTag.Length < 1)
					return;

				string sText = root.ResStr(sTag);
				if (sText == null || sText.Length < 1)
					sText = sTag;

				c.Text = sText;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// The steps run in a fixed order: bind to "Value", then the touchy handler, then
		/// validation. The snarf copy runs only when itemprops is non-null.
		/// </summary>
		public static void SnarfUltraCalCombo(AppRoot root, ItemProps itemprops, Infragistics.Win.UltraWinSchedule.UltraCalendarCombo cal, SnarfOpts opts)
		{
			try
			{
				if (cal == null) return;

				if ((opts&SnarfOpts.nuke) > 0)
				{
					// DBNull.Value empties the calendar rather than setting a date.
					cal.Value = DBNull.Value;
					ClearBinding(cal);
					return;
				}

				if ((opts&SnarfOpts.calbind) > 0)
					SetBinding(itemprops, cal, "Value", opts);

				if ((opts&SnarfOpts.caltouchy) > 0)
					CalCombo.CalComboTouchy(cal);

				if ((opts&SnarfOpts.calvalidate) > 0)
					CalCombo.CalComboValidation(cal);

				if (itemprops == null) return;

				if ((opts&SnarfOpts.snarf) > 0)
				{
					PropDescBase prop = PropFromTag(itemprops, cal);

					if (prop != null)
					{
						object val = prop.GetValue(null);

						// A null or non-DateTime property value is ignored, and the calendar keeps
						// whatever it showed before.
						if (val != null && val is DateTime)
							cal.Value = (DateTime)val;
					}
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Runs its steps in a fixed order: bind, then copy attributes, then touchy, then
		/// validation, each only when its own flag is set. itemprops goes on to Combo unchecked.
		/// </summary>
		public static void SnarfCombo(AppRoot root, ItemProps itemprops, ComboBox c, SnarfOpts opts)
		{
			try
			{
				if (c == null) return;

				if ((opts&SnarfOpts.nuke) > 0)
				{
				    Combo.ComboClearData(c);
					ClearBinding(c);
					return;
				}

				if ((opts&SnarfOpts.combobind) > 0)
					Combo.ComboBind(itemprops, c, opts);

				if ((opts&SnarfOpts.snarf) > 0)
					Combo.ComboAttrChange(itemprops, c);

				if ((opts&SnarfOpts.combotouchy) > 0)
					Combo.ComboTouchy(c);

				if ((opts&SnarfOpts.combovalidate) > 0)
					Combo.ComboValidation(c);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Unlike the other handlers, nuke does not return here, so the later flags still act on
		/// the cleared box. A null itemprops drops any existing binding up front.
		/// </summary>
		public static void SnarfTextBox(AppRoot root, ItemProps itemprops, TextBox c, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (c == null) return;

				if (itemprops == null)
					ClearBinding(c);

				if ((opts&SnarfOpts.nuke) > 0)
				{
					c.Text = "";
					ClearBinding(c);
				}

				if ((opts&SnarfOpts.text) > 0 && c.Tag != null)
				{
					c.Text = "";
					UpdateTextFromTag(root, c, opts);
				}

				if ((opts&SnarfOpts.touchy) > 0)
					TextBoxEx.TextBoxTouchy(c);

				if ((opts&SnarfOpts.validate) > 0)
					TextBoxEx.TextBoxValidation(c);

				if ((opts&SnarfOpts.bind) > 0)
				{
					// Blanked before SetBinding, which itself clears old bindings first; if no
					// matching property is found the box is left empty and unbound.
					c.Text = "";
					SetBinding(itemprops, c, "Text", opts);
				}

				if ((opts&SnarfOpts.snarf) > 0)
					TextBoxEx.TextAttrChange(itemprops, c);


				string sPropName = c.Tag as string;

				// The Tag is read as a property name when itemprops has that property, and as a
				// resource key otherwise. A non-string property value becomes "" through the as
				// cast and the null check below.
				if ((opts&SnarfOpts.single) > 0)
				{
					if (sPropName != null && sPropName.Length > 0)
					{
						string sText = "";

						if (itemprops != null && itemprops.PropExists(sPropName))
						{
							sText = itemprops.FindProp(sPropName).GetValue(null) as string;
						}
						else
						{
							sText = root.ResStr(sPropName);
						}

						if (sText == null) sText = "";

						c.Text = sText;
					}
				}

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfLabel(AppRoot root, System.Windows.Forms.Label c, SnarfOpts opts)
		{
			try
			{
				if (c == null) return;

				if ((opts&SnarfOpts.label) > 0 && c.Tag != null)
				{
					c.Text = "";
					UpdateTextFromTag(root, c, opts);
				}

				// SetBounds with BoundsSpecified.Width changes only the width, so the zero x, y
				// and height are ignored and the label is sized to its preferred width.
				if ((opts&SnarfOpts.pic) > 0 && c.Image != null)
				{
					int w = c.PreferredWidth;
					c.SetBounds(0, 0, w, 0, BoundsSpecified.Width);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfGroupBox(AppRoot root, GroupBox c, SnarfOpts opts)
		{
			try
			{
				if (c == null) return;

				if ((opts&SnarfOpts.label) > 0 && c.Tag != null)
				{
					c.Text = "";
					UpdateTextFromTag(root, c, opts);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfTabPage(AppRoot root, TabPage c, SnarfOpts opts)
		{
			try
			{
				if (c == null) return;

				if ((opts&SnarfOpts.label) > 0 && c.Tag != null)
				{
					c.Text = "";
					UpdateTextFromTag(root, c, opts);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfUltraTabPageControl(AppRoot root, Infragistics.Win.UltraWinTabControl.UltraTabPageControl c, SnarfOpts opts)
		{
			try
			{
				if (c == null) return;

				// The text is read from and written to c.Tab, not the page control itself. Unlike
				// UpdateTextFromTag, an empty lookup leaves the existing tab text and never falls
				// back to the Tag.
				if ((opts&SnarfOpts.label) > 0 && c.Tab != null && c.Tab.Tag != null)
				{
					string sText = root.ResStr(c.Tab.Tag as string);

					if (sText != null && sText.Length > 0)
						c.Tab.Text = sText;
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfRadioButton(AppRoot root, ItemProps itemprops, RadioButton rb, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (rb == null) return;

				if ((opts&SnarfOpts.radiotext) > 0 && rb.Tag != null)
				{
					rb.Text = "";
					UpdateTextFromTag(root, rb, opts);
				}

				if ((opts&SnarfOpts.radiobool) > 0 && rb.Tag != null && itemprops != null)
				{
					string sPropName = rb.Tag as string;

					if (sPropName != null && sPropName.Length > 0 && itemprops.PropExists(sPropName))
					{
						// The value is unboxed straight to bool; a null or non-bool value throws,
						// is logged, and leaves Checked as it was.
						bool bVal = (bool)itemprops.FindProp(sPropName).GetValue(null);

						rb.Checked = bVal;
					}
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		public static void SnarfCheckBox(AppRoot root, ItemProps itemprops, CheckBox c, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (c == null) return;

				if ((opts&SnarfOpts.checktext) > 0 && c.Tag != null)
				{
					c.Text = "";
					UpdateTextFromTag(root, c, opts);
				}

				if ((opts&SnarfOpts.checkbind) > 0)
				{
					// Reset before binding, so a Tag that matches no property leaves the box
					// unchecked.
					c.Checked = false;
					SetBinding(itemprops, c, "Checked", opts);

				}
				if ((opts&SnarfOpts.bool1) > 0 && c.Tag != null && itemprops != null)
				{
					string sPropName = c.Tag as string;

					if (sPropName != null && sPropName.Length > 0 && itemprops.PropExists(sPropName))
					{
						bool bVal = (bool)itemprops.FindProp(sPropName).GetValue(null);

						c.Checked = bVal;
					}
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Sets the title from the form's own Tag and then passes the form to SnarfControl. No
		/// switch case there matches a form type name, so only its children are handled.
		/// </summary>
		public static void SnarfForm(AppRoot root, ItemProps itemprops, Form f, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (f == null) return;

				if ((opts&SnarfOpts.windowtext) > 0)
				{
					f.Text = "";
					UpdateTextFromTag(root, f, opts);
				}


				SnarfControl(root, itemprops, f, opts);
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


		public static void SnarfLink(AppRoot root, ItemProps itemprops, LinkLabel ll, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (ll == null) return;

				if ((opts&SnarfOpts.linktext) > 0)
				{
					ll.Text = "";
					UpdateTextFromTag(root, ll, opts);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}
		
		public static void SnarfButton(AppRoot root, ItemProps itemprops, Button b, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (b == null) return;

				if ((opts&SnarfOpts.buttontext) > 0)
				{
					b.Text = "";
					UpdateTextFromTag(root, b, opts);
				}
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Returns a fresh DeepHash filled from the whole tree below c, or null if an exception
		/// escapes; the recursive walk logs its own failures and carries on.
		/// </summary>
		public static DeepHash DialogToDeepHash(AppRoot root, string table, Control c, SnarfOpts opts)
		{
			try
			{
				DeepHash ret = new DeepHash();
				DialogToDeepHash_Recurse(root, ret, table, c, opts);
				return ret;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		protected static void TextBoxToDeepHash(AppRoot root, DeepHash deep, string table, TextBox c, SnarfOpts opts)
		{
			try
			{
				// Collects only under the same bind flag that binds text boxes on the way in.
				if ((opts&SnarfOpts.bind) == 0) return;
				string sTag = c.Tag as string;

				if (sTag == null || sTag.Length < 1) return;

				string sText = c.Text;
				if (sText == null)
					sText = "";

				// Stored trimmed under (table, Tag), so "  Smith " is saved as "Smith"; null text
				// is saved as "".
				sText = sText.Trim();

				deep.Set(table, sTag, sText);

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		protected static void CheckBoxToDeepHash(AppRoot root, DeepHash deep, string table, CheckBox c, SnarfOpts opts)
		{
			try
			{
				// Uses the checkbind flag, matching SnarfCheckBox, and stores the bool as is.
				if ((opts&SnarfOpts.checkbind) == 0) return;
				string sTag = c.Tag as string;

				if (sTag == null || sTag.Length < 1) return;

				bool bVal = c.Checked;

				deep.Set(table, sTag, bVal);

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Matches the exact type name, so a subclass of TextBox is not collected and its children
		/// are walked instead. A matched TextBox or CheckBox is treated as a leaf. A null or empty
		/// table stops the walk at every level.
		/// </summary>
		protected static void DialogToDeepHash_Recurse(AppRoot root, DeepHash deep, string table, Control c, SnarfOpts opts)
		{
			try
			{
				if (root == null) return;
				if (table == null || table.Length < 1) return;
				if (deep == null) return;
				if (c == null) return;

				switch (c.GetType().ToString())
				{
					case "System.Windows.Forms.TextBox":
						TextBoxToDeepHash(root, deep, table, c as TextBox, opts);
						return;
					case "System.Windows.Forms.CheckBox":
						CheckBoxToDeepHash(root, deep, table, c as CheckBox, opts);
						return;
				}

				foreach (Control cc in c.Controls)
				{
					DialogToDeepHash_Recurse(root, deep, table, cc, opts);
				}

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


		/// <summary>
		/// Matches the exact type name, so subclasses and unlisted types such as forms and panels
		/// fall through to the child walk. GroupBox, TabPage and UltraTabPageControl use break
		/// instead of return so their children are also processed, while the other matched types
		/// end here.
		/// </summary>
		static public void SnarfControl(AppRoot root, ItemProps itemprops, Control c, SnarfOpts opts)
		{
			try
			{
				if (opts == SnarfOpts.none) return;
				if (root == null) return;
				if (c == null) return;

				var s = c.GetType().ToString();

				switch (s)
				{
					case "System.Windows.Forms.TextBox":
						SnarfTextBox(root, itemprops, c as TextBox, opts);
						return;
					case "System.Windows.Forms.Label":
						SnarfLabel(root, c as Label, opts);
						return;
					case "System.Windows.Forms.GroupBox":
						SnarfGroupBox(root, c as GroupBox, opts);
						break;
					case "System.Windows.Forms.TabPage":
						SnarfTabPage(root, c as TabPage, opts);
						break;
					case "System.Windows.Forms.ComboBox":
						SnarfCombo(root, itemprops, c as ComboBox, opts);
						return;
					case "System.Windows.Forms.CheckBox":
						SnarfCheckBox(root, itemprops, c as CheckBox, opts);
						return;
					case "System.Windows.Forms.Button":
						SnarfButton(root, itemprops, c as Button, opts);
						return;
					case "System.Windows.Forms.LinkLabel":
						SnarfLink(root, itemprops, c as LinkLabel, opts);
						return;
					case "System.Windows.Forms.RadioButton":
						SnarfRadioButton(root, itemprops, c as RadioButton, opts);
						return;
					case "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo":
						SnarfUltraCalCombo(root, itemprops, c as Infragistics.Win.UltraWinSchedule.UltraCalendarCombo, opts);
						return;
					case "Infragistics.Win.UltraWinTabControl.UltraTabPageControl":
						SnarfUltraTabPageControl(root, c as Infragistics.Win.UltraWinTabControl.UltraTabPageControl, opts);
						break;
				}

				if (c.Controls.Count > 0)
					SnarfControl_Recurse(root, itemprops, c, opts);

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

        /// <summary>
        /// Each direct child goes back through SnarfControl, which gives mutual recursion down the
        /// tree. Tab order is set only after all children are handled, and only when tableaddress
        /// is set.
        /// </summary>
        public static void SnarfControl_Recurse(AppRoot root, ItemProps itemprops, Control c, SnarfOpts opts)
        {
            try
            {
                if (root == null) return;
                if (c == null) return;
                if (c.Controls == null) return;
                if (c.Controls.Count == 0) return;

                foreach (Control cc in c.Controls)
                    SnarfControl(root, itemprops, cc, opts);

                if ((opts & SnarfOpts.tableaddress) > 0)
                    AutoTabOrder(c.Controls);

            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

		/// <summary>
		/// Callers rely on this to leave the control with no bindings; SetBinding calls it before
		/// anything else.
		/// </summary>
		public static void ClearBinding(Control c)
		{
			try
			{
				if (c == null)
					return;

				// Under Mono a removed binding still answers the control's Validating event and
				// would write the text into its old record: stop it writing first.
				foreach (Binding b in c.DataBindings)
					b.DataSourceUpdateMode = DataSourceUpdateMode.Never;

				c.DataBindings.Clear();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Because the existing bindings are always cleared first, a call with nuke, a null
		/// itemprops, or a Tag that names no property leaves the control unbound. The binding's
		/// data member is the Tag string itself.
		/// </summary>
		public static void SetBinding(ItemProps itemprops, Control c, string controlprop, SnarfOpts opts)
		{
			try
			{
				if (c == null)
					return;

				ClearBinding(c);

				if ((opts&SnarfOpts.nuke) > 0)
					return;

				if (itemprops == null)
					return;

				if (controlprop == null || controlprop.Length < 1)
					return;

				string prop = StrPropFromControl(c);

				if (prop == null || prop.Length < 1)
					return;

				PropDescBase prop2 = (PropDescBase)itemprops.FindProp(prop);

				if (prop2 == null) return;
				
				c.DataBindings.Add(
					controlprop,
					itemprops,
					prop
					);

			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// A non-string Tag yields null, which makes SetBinding return without binding.
		/// </summary>
		protected static string StrPropFromControl(Control c)
		{
			try
			{
				if (c == null)
					return null;

				string prop = c.Tag as string;

				return prop;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		/// <summary>
		/// Returns null when the property is missing or is not a DynEnumBase.
		/// </summary>
		public static DynEnumBase DynEnumPropFromTag(ItemProps itemprops, Control c)
		{
			try
			{
				return PropFromTag(itemprops, c) as DynEnumBase;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public static PropDescBase PropFromTag(ItemProps itemprops, Control c)
		{
			try
			{
				if (itemprops == null)
					return null;

				if (c == null)
					return null;

				if (c.Tag == null)
					return null;

                // A non-string Tag reaches FindProp as null through the as cast.
                var ret = itemprops.FindProp(c.Tag as string) as PropDescBase;
				return ret;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}


		/// <summary>
		/// Sorts a copy of the collection with TabOrderComparer and numbers TabIndex from 1 in that
		/// order. For example, controls at (top 10, left 50), (top 10, left 5) and (top 40, left 0)
		/// get 2, 1 and 3.
		/// </summary>
		public static void AutoTabOrder(Control.ControlCollection col)
		{
			try
			{
				if (col == null)
					return;

				if (col.Count < 1)
					return;

				ArrayList a = new ArrayList(col);

				a.Sort(new TabOrderComparer());

				for (int i = 0; i < a.Count; i++)
				{
					Control c = a[i] as Control;
					if (c != null)
						c.TabIndex = i + 1;
				}

				// With a single control there is no second one to focus, so the work ends here.
				if (a.Count < 2)
					return;

				// focus the second control when the first is a read-only text box
				TextBox ctextfirst = a[0] as TextBox;
				if (ctextfirst == null)
					return;

				if (!ctextfirst.ReadOnly)
					return;

				Control cfocus = a[1] as Control;
				if (cfocus == null)
					return;

				cfocus.Select();
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}


	}

	/// <summary>
	/// Orders controls in reading order: Top first, then Left. A non-Control argument compares
	/// equal to anything.
	/// </summary>
	public class TabOrderComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			try
			{
				Control c1 = x as Control;
				Control c2 = y as Control;

				if (c1 == null) return 0;
				if (c2 == null) return 0;

				Rectangle r1 = c1.Bounds;
				Rectangle r2 = c2.Bounds;

				// Example: a control at top 20, left 0 against one at top 20, left 30 has the same
				// top and a smaller left, so the comparison gives -1.
				if (r1.Top < r2.Top)
					return -1;
				else if (r1.Top == r2.Top && r1.Left < r2.Left)
					return -1;
				else if (r1.Top == r2.Top && r1.Left == r2.Left)
					return 0;
				else
					return 1;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return 0;
			}
		}

	}
}
