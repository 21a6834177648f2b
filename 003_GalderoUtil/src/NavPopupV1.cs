/*
 * History popup that shows forward steps when built with direction +1 and back steps otherwise.
 * Reset asks NavHistory for the steps and their offsets and keys each list item by its offset as
 * text. Selecting an item parses the key back to an int, moves that many steps through
 * NavHistory.GoStep, fires the resulting step's command and closes the popup.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListBar;

namespace Galdero.Util
{
	/// <summary>
	/// Impl of popup that shows back/forward history of views
	/// </summary>
	public class NavPopupV1 : NavPopupBase 
	{
		#region ctor/dtor

		public NavPopupV1(AppRoot root, CmdEvents viewev, NavHistory nh, int direction) : base(root, viewev, nh, direction)
		{
		}

		#endregion
        
		#region properties

		public override NavStep NextCanonical()
		{
			return null;
		}

		public override void Reset()
		{
			try	{
				if ( null == NavHistory ) { return; }
				int[] offsets = null;
				NavStep[] steps = GetSteps(out offsets);
				StepsToList(steps, offsets);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		protected void StepsToList(NavStep[] steps, int[] offsets)
		{
			try	{
				ResetList();
				if ( null == steps || steps.Length < 1 ) { return; }
				if ( null == offsets || offsets.Length < 1 ) { return; }
				int			real_count = 0;
				for ( int i = 0; ( i < steps.Length ); i ++ )	{
					// Keys are offsets as text, so an offset of -2 becomes "-2". offsets needs at
					// least as many entries as steps, or the index throws and the exception is
					// passed to Diag.
					Infragistics.Win.UltraWinListBar.Item item = AddItem(offsets[i].ToString(), steps[i]);
					if ( null != item ) { real_count ++; }
				}
				// Only the height changes, set to the rows actually added times 22; for example, 3
				// added items give 66, and the width stays as it was.
				List.SetBounds(0,0,0,real_count*_small_itemheight,BoundsSpecified.Height);
			} catch( Exception e ) {
				Diag.LogException(e);
			}
		}

		protected NavStep[] GetSteps(out int[] offsets)
		{
			offsets = null;
			try {
				if ( +1 == _direction ) {
					return NavHistory.GetForwardHistory(out offsets);
				} else {
					return NavHistory.GetBackHistory(out offsets);
				}
			} catch( Exception e ) {
				Diag.LogException(e);
				return null;
			}
		}

		#endregion

		#region event handlers

		protected override void ListItemSelected(object sender, ItemEventArgs iea)
		{
			try	{
				if ( null == iea )				{ return; }
				if ( null == iea.Item )			{ return; }
				string		key = iea.Item.Key;
				// Parses the key that StepsToList wrote back into a history offset; CanStep gates
				// it, so an offset the history cannot reach does nothing.
				int			offset = Convert.ToInt32(key);
				if ( !NavHistory.CanStep(offset)){ return; }
				NavStep		step = NavHistory.GoStep(offset);
				if ( null == step )				{ return; }
				if ( null == step.Cmd )			{ return; }
				_viewev.FireEvent(step.Cmd);
				Close();	// Because this is a popup that closes itself after selection
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}
		#endregion
	}
}
