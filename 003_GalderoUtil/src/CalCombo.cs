/*
 * Keeps a data-bound UltraCalendarCombo's date in step with its backing property. CalComboTouchy
 * hooks key-up, mouse-wheel and close-up events, and every handler funnels into CalComboUpdate.
 * CalComboUpdate takes the ItemProps behind the combo's first data binding, asks
 * Snarfer.PropFromTag for the matching property and writes the combo's DateTime into it. Every
 * handler catches and logs its exceptions through Diag, so a failed update never leaves the event.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win.UltraWinSchedule;

namespace Galdero.Util
{
	public class CalCombo
	{
		protected CalCombo() {}

		///////////////////////////////////////////////////////////////////////
		// Validation...

		public static void CalComboValidation(UltraCalendarCombo cal)
		{
			if(cal == null)
				return;
		}
		
		///////////////////////////////////////////////////////////////////////
		// Touchy behavior

		public static void CalComboTouchy(UltraCalendarCombo c)
		{
			try
			{
				if(c == null)
					return;
		
				// All three handlers end in CalComboUpdate, so a date picked by keyboard, wheel or
				// dropdown is pushed the same way.
				c.KeyUp += new KeyEventHandler(KeyCalComboUpdate);
				c.MouseWheel += new MouseEventHandler(MouseCalComboUpdate);
				c.AfterCloseUp += new EventHandler(AfterCloseUp);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void KeyCalComboUpdate(object o, KeyEventArgs kea)
		{
			try
			{
				CalComboUpdate(o, kea);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
		
		public static void MouseCalComboUpdate(object o, MouseEventArgs mea)
		{
			try
			{
				CalComboUpdate(o, mea);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void AfterCloseUp(object o, EventArgs ea)
		{
			try
			{
				CalComboUpdate(o, ea);
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public static void CalComboUpdate(object o, EventArgs ea)
		{
			try
			{
				if(o == null)
					return;

				UltraCalendarCombo c = o as UltraCalendarCombo;

				if(c == null)
					return;

				// A combo that is cleared or holds a non-date value is ignored, and the stored
				// date stays unchanged.
				if( ! (c.Value is DateTime))
					return;

				DateTime wdate = (DateTime) c.Value;

				if(c.DataBindings == null)
					return;

				if(c.DataBindings.Count < 1)
					return;

				// Only the first binding is consulted; any later bindings on the combo are never
				// read.
				Binding b = c.DataBindings[0];

				if(b == null)
					return;

				// The as cast yields null for any other kind of data source, so those combos are
				// skipped quietly rather than throwing.
				ItemProps props = b.DataSource as ItemProps;

				if(props == null)
					return;

				PropDescBase pd = Snarfer.PropFromTag(props, c);

				if(pd == null)
					return;

				object o1 = pd.GetValue(null);
	
				if(o1 == null)
					return;

				// A property that holds no date, or a null, is never overwritten.
				if(! (o1 is DateTime))
					return;

				DateTime ddate = (DateTime) pd.GetValue(null);

				// Writes happen only on a real change, so repeated key-up or wheel events on the
				// same date cause no write.
				if(! wdate.Equals(ddate))
				{
					pd.SetValue(null, wdate);
				}
			}
			catch(Exception ex)
			{
				Diag.LogException(ex);
			}
		}
	}
}
