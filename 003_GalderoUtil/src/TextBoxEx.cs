/*
 * Static helpers tie plain TextBoxes to ItemProps properties through their first data binding.
 * FigureProp resolves the property behind a box, and ValidArgs wraps it for the event handlers.
 * TextBoxValidation hooks a Validating check that can keep focus in the box. TextBoxTouchy hooks
 * Enter, KeyDown and KeyUp: KeyUp copies the typed text into the property, and KeyDown can limit
 * input to one digit from 0 to 7.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace Galdero.Util
{
	public class TextBoxEx
	{
		protected TextBoxEx() {}

		public static bool ValidName(TextBox t)
		{
			return(UtilMisc.ValidInput(t.Text));
		}

		public static bool ValidInput(TextBox t)
		{
			return(UtilMisc.ValidInput(t.Text));
		}

		public static string NameFromUserInput(TextBox t)
		{
			return(UtilMisc.StrFromUserInput(t.Text));
		}

		public static string StringFromUserInput(TextBox t)
		{
			return(UtilMisc.StrFromUserInput(t.Text));
		}

		/// <summary>
		/// The comparison uses the unfiltered s, so the box is rewritten whenever s differs from
		/// its current text, even when the filtered result would be the same.
		/// </summary>
		public static void SafeSetText(TextBox t, string s)
		{
			if(t.Text == s)
				return;

			t.Text = UtilMisc.StrFromUserInput(s);
		}

		public static void TextAttrChange(ItemProps itemprops, Control c)
		{
			try
			{
				PropDescBase pd = Snarfer.PropFromTag(itemprops, c);

				if(pd == null)
					return;

				c.Text = (string) pd.GetValue(null);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void TextBoxValidation(TextBox c)
		{
			if(c == null)
				return;

			c.CausesValidation = true;
			c.Validating += new System.ComponentModel.CancelEventHandler(TextBoxValidating);
		}

		/// <summary>
		/// A box with no resolvable property passes, so unbound boxes never block focus changes.
		/// </summary>
		public static bool TextBoxValidating(TextBox c)
		{
			if(c == null)
				return(true);

			PropDescBase propdesc = FigureProp(c);

			if(propdesc == null)
				return(true);

			bool valid = propdesc.TestValidation(c.Text);

			return(valid);
		}

		public static void TextBoxValidating(object o,
			System.ComponentModel.CancelEventArgs cea)
		{
			TextBox c = null;

			try
			{
				if(o == null)
					return;
	
				// A sender that is not a TextBox throws here and is caught and logged, leaving the
				// event uncancelled.
				c = (TextBox) o;
	
				bool valid = TextBoxValidating(c);
	
				if(valid)
					return;
	
				// Cancelling Validating keeps focus in the box, and selecting all its text lets
				// the user retype the value at once.
				cea.Cancel = true;
	
				c.Select(0, c.Text.Length);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		///////////////////////////////////////////////////////////////////////
		// Some touchyspot behaviors...

		public static void TextBoxTouchy(TextBox c)
		{
			if(c == null)
				return;

			c.Enter += new EventHandler(Enter);
			c.KeyDown += new KeyEventHandler(KeyDown);
			c.KeyUp += new KeyEventHandler(KeyUp);
		}

		/// <summary>
		/// Returns true only when o is a TextBox whose property resolves; both outputs are set to
		/// null first, so they are assigned on every path.
		/// </summary>
		protected static bool ValidArgs(object o, out TextBox c,
			out PropDescBase propdesc)
		{
			c = null;
			propdesc = null;

			try
			{
				if(o == null)
					return(false);

				c = (TextBox) o;
				propdesc = FigureProp(c);

				if(propdesc == null)
					return(false);

				return(true);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
				return(false);
			}
		}

		public static void Enter(object o, EventArgs ea)
		{
			try
			{
				TextBox c; PropDescBase propdesc;

				if(!ValidArgs(o, out c, out propdesc))
					return;

				if(propdesc.Params == null)
					return;
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		protected static void EighthsKeyDown(KeyEventArgs kea,
			TextBox c, PropDescBase propdesc)
		{
			if(c == null)
				return;

			if(propdesc == null)
				return;

			bool allowed = false;

			// KeyData includes modifier flags, so Shift+5 falls outside both ranges and is
			// rejected, as are 8 and 9.
			Keys kd = kea.KeyData;

			if(kd >= Keys.D0 && kd <= Keys.D7)
				allowed = true;

			if(kd >= Keys.NumPad0 && kd <= Keys.NumPad7)
				allowed = true;

			if(!allowed)
			{
				kea.Handled = true;
				// Backspace still reaches the box, so it can be emptied; an empty value is valid.
				if(kd != Keys.Back)
					kea.SuppressKeyPress = true;
				return;
			}

			// Clearing the text before the key is typed means the box ends up holding just the new
			// digit, e.g. typing 3 over 5 leaves 3.
			c.Text = "";
		}

		public static void KeyDown(object o, KeyEventArgs kea)
		{
			try
			{
				TextBox c; PropDescBase propdesc;

				if(!ValidArgs(o, out c, out propdesc))
					return;

				if(propdesc.Params == null)
					return;

				// The eighths rule applies only when the property's params turn it on; it is off
				// by default.
				if(propdesc.Params.GetParamBool("t_validate_eighths", false))
				{
					EighthsKeyDown(kea, c, propdesc);
					return;
				}
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void KeyUp(object o, KeyEventArgs kea)
		{
			try
			{
				TextBox c; PropDescBase propdesc;

				if(!ValidArgs(o, out c, out propdesc))
					return;

				// A value that is not a string throws on this cast and is caught below.
				string val = (string) propdesc.GetValue(null);

				// A null stored value is always replaced, even by empty text.
				if(val == null || ! val.Equals(c.Text))
					propdesc.SetValue(null, c.Text);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}


		///////////////////////////////////////////////////////////////////////
		// Utility functions...

		protected static PropDescBase FigureProp(TextBox c)
		{
			if(c == null)
				return(null);

			if(c.DataBindings == null)
				return(null);

			if(c.DataBindings.Count < 1)
				return(null);

			Binding b = c.DataBindings[0];

			if(b == null)
				return(null);

			// Unlike CalCombo, this is a hard cast, so a data source of another type throws
			// InvalidCastException instead of returning null; ValidArgs and the Validating handler
			// catch and log it.
			ItemProps props = (ItemProps) b.DataSource;

			if(props == null)
				return(null);

			PropDescBase pd = Snarfer.PropFromTag(props, c);

			return(pd);
		}
	}
}
