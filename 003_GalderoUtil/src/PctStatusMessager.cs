/*
 * Throttles progress messages. StatusUpdate records the current fraction, and it sends a message
 * only once that fraction has risen by at least StatusPctIncrements since the last reported value.
 * The message is formatted and fired as an "ft_status" event through the view manager. The format
 * spec and the message text are resource keys, looked up through the root on first use and then
 * cached. The format gets the message as {0} and the whole percent as {1}.
 */
using System;

namespace Galdero.Util
{
	public class PctStatusMessager
	{
		protected AppRoot _root = null;
		protected string _reskey_fmtspec = null;	// spec for the format,
													// e.g. "Elapsed Time: {0} seconds {1}% Complete"
		protected string _reskey_msg = null;		// the MSG for Elapsed Time placement
		protected string _fmtspec = null;
		protected string _msg = null;
		protected double _lastpctmessage = 00.00;	// last reported pct
		protected double _curpct = 00.00;	// range from 0.00 - 1.00 ... but can be more, we allow.
		/// <summary>
		/// The default of 0.02 gives a message about every two percentage points.
		/// </summary>
		protected double _status_pct_increments = 0.02;	// range from 0.00 - 1.00 ...

		public PctStatusMessager(AppRoot root, string reskey_fmtspec, string reskey_msg)
			{
			_root = root;

			_reskey_fmtspec = reskey_fmtspec;
			_reskey_msg = reskey_msg;
			}


		protected string FmtSpec
			{
			get
				{
				if (_fmtspec == null)
					{ _fmtspec = _root.ResStr(_reskey_fmtspec); }
				return _fmtspec;
				}
			}

		protected string Msg
			{
			get
				{
				if (_msg == null)
					{ _msg = _root.ResStr(_reskey_msg); }
				return _msg;
				}
			}

		public double LastPctMessage
			{
			get { return _lastpctmessage; }
			}

		public double CurPct
			{
			get { return _curpct; }
			}

		public double StatusPctIncrements
			{
			get
				{
				return _status_pct_increments;
				}

			set
				{
				// Out-of-range values are clamped: 1.5 becomes 1.00 and -0.1 becomes 0.00. With
				// 0.00, every call that does not go backwards sends a message.
				if (value < 0.00)
					{ _status_pct_increments = 0.00; }
				else if (value > 1.00)
					{ _status_pct_increments = 1.00; }
				else
					{ _status_pct_increments = value; }
				}
			}


		// StatusUpdate()
		public double StatusUpdate(double curpct)
			{
			try
				{
				_curpct = curpct;
				// With the last value at 0.10 and an increment of 0.02, a call with 0.11 returns
				// 0.10 and sends nothing, while 0.12 sends a message and returns 0.12. A value
				// below the last reported one never sends and leaves LastPctMessage unchanged.
				if (CurPct - LastPctMessage < StatusPctIncrements)
					{ return LastPctMessage; }

				_lastpctmessage = CurPct;

				// Put up a status line with the progress.
				SendStatusMessage();

				return LastPctMessage;
				}
			catch (Exception e)
				{ Diag.LogException(e); return 0.00; }
			}

		protected void SendStatusMessage()
			{
			try
				{
				string msg = GenerateStatusMessage();

				if (msg == null || msg.Length < 1)
					{ return; }

				_root.Winapp.ViewMgr.Events.FireEvent(
						_root.Winapp.ViewMgr.ViewPaneInfo,
						"ft_status", msg);
				}
			catch (Exception e)
				{
				Diag.LogException(e); return;
				}
			}

		protected string GenerateStatusMessage()
			{
			try
				{
				if (FmtSpec == null || FmtSpec.Length < 1)
					{ return ""; }
				if (Msg == null || Msg.Length < 1)
					{ return ""; }

				double pct = CurPct * 100.0;

				// A fraction of 0.12 becomes 12 and prints as "12". A zero percent prints as an
				// empty string under the "###" pattern.
				string sz_pct = pct.ToString("###");
				string msg = String.Format(FmtSpec, Msg, sz_pct);
				return msg;
				}
			catch (Exception e)
				{ Diag.LogException(e); return ""; }
			}






		} // end of PctStatusMessager
}
