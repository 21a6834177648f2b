/*
 * Switches the thread culture and loads localized strings from the main assembly's resources.
 * Derived classes supply the resource set name, a hook run after a switch, and a fallback for
 * missing strings. An empty name selects the invariant culture for both the UI and formatting
 * cultures, while a named switch sets only the UI culture; a failed named switch falls back to the
 * invariant one. Date and time format properties prefer values from the root's settings and
 * otherwise use fixed invariant patterns.
 */
using System;
using System.Text;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Globalization;

namespace Galdero.Util
{
	public abstract class CultureBase
	{
		#region Machinery

		protected CultureInfo _neutral = null;
		/// <summary>
		/// An empty culture name gives the invariant culture; it is built once and reused.
		/// </summary>
		protected CultureInfo Neutral { get { if(_neutral == null) { _neutral = new CultureInfo(""); } return _neutral; } }
		
		public AppRoot _root = null;
		protected string _rfc1766 = null;
		protected CultureInfo _cinfo = null;
		protected ResourceManager _res = null;

		public const string _neutral_short_date_format = "d-MMM-yyyy";
		public const string _neutral_long_date_format = "d MMMM, yyyy";
		public const string _neutral_short_time_format = "h:mm tt";
		public const string _neutral_month_yr_format = "MMMM yyyy";

		public abstract string GetResourceSetName();
		protected abstract void MarkSettings();
		protected abstract string GetStringFallback(string resource);

		#endregion Machinery

		#region Constructors

		/// <summary>
		/// Starts in the invariant culture without running MarkSettings; root must be non-null
		/// because its MainAssembly is read.
		/// </summary>
		public CultureBase(AppRoot root)
		{
			_root = root;
			SafeSwitchCulture("", root.MainAssembly, false);
		}
		
		public CultureBase(AppRoot root, string rfc1766, bool bMarkSettings)
		{
			_root = root;
			SafeSwitchCulture(rfc1766, root.MainAssembly, bMarkSettings);
		}

		#endregion Constructors

		#region Methods

		public bool SafeSwitchCulture(string rfc1766, bool bMarkSettings)
		{
			return SafeSwitchCulture(rfc1766, _root.MainAssembly, bMarkSettings);
		}

		public bool SafeSwitchCulture(string rfc1766)
		{
			return SafeSwitchCulture(rfc1766, _root.MainAssembly, true);
		}

		/// <summary>
		/// MarkSettings runs only after the switch. SwitchCulture logs and rethrows its exceptions, so this
		/// catch is reached when the switch or MarkSettings throws; it then reverts to neutral and returns false.
		/// </summary>
		protected bool SafeSwitchCulture(string rfc1766, Assembly a, bool bMarkSettings)
		{
			try
			{
				SwitchCulture(rfc1766, a);
				if(bMarkSettings)
				{
					MarkSettings();
				}
				return true;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				SwitchCulture("", a);
				return false;
			}
		}

		public string RFC1766 { get { return _rfc1766; } }
		public CultureInfo Cinfo { get { return _cinfo; } }

		public ResourceManager GetResMgr() { return _res; }

		/// <summary>
		/// The ResourceManager is built once, on the first switch, so later switches reuse the same
		/// assembly and set name and change only the lookup culture. A missing set name is logged
		/// and replaced by a placeholder.
		/// </summary>
		protected void AssureResMgr(Assembly a)
		{
			try
			{
				if(_res != null) { return; }
				string n = GetResourceSetName();
				if(n == null || n.Length < 1) { Diag.LogWarning("Can't find resource set name!"); n = "unspecified"; }
				_res = new ResourceManager(n, a);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		protected void SwitchToNeutralCulture(Assembly a)
		{
			try
			{
				Thread.CurrentThread.CurrentUICulture = Neutral;
				Thread.CurrentThread.CurrentCulture = Neutral;
				_cinfo = Neutral;
				_rfc1766 = "";
				AssureResMgr(a);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Only the UI culture changes here, so CurrentCulture keeps its prior value. CultureInfo
		/// is built with user overrides turned off, and an unknown name throws; that exception is
		/// logged and rethrown for SafeSwitchCulture to handle.
		/// </summary>
		protected void SwitchCulture(string rfc1766, Assembly a)
		{
			try
			{
				if(rfc1766 == null || rfc1766.Length < 1)
				{
					SwitchToNeutralCulture(a);
					return;
				}

				_rfc1766 = rfc1766;
				AssureResMgr(a);
				_cinfo = new CultureInfo(_rfc1766, false);
				Thread.CurrentThread.CurrentUICulture = _cinfo;

				// TEST
				string test = GetString("ts_true");

				Diag.LogLine("rfc1766: " + rfc1766);
				Diag.LogLine("Current thread culture: " + Thread.CurrentThread.CurrentCulture.EnglishName);
				Diag.LogLine("Current thread UI culture: " + Thread.CurrentThread.CurrentUICulture.EnglishName);
				Diag.LogLine("Test resource string result:  " + test);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				throw;
			}
		}

		/// <summary>
		/// Looks up the string for _cinfo rather than the thread culture. An empty result goes to
		/// the derived fallback, and an empty key or any exception gives "".
		/// </summary>
		public string GetString(string resource)
		{
			try
			{
				if(resource == null || resource.Length < 1) { return ""; }
				string s = _res.GetString(resource, _cinfo);
				if(s == null || s.Length < 1) { s = GetStringFallback(resource); }
				return s;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return "";
			}
		}
		/// <summary>
		/// Builds the key by concatenation, e.g. resource "x" with ext "_y" looks up "x_y".
		/// </summary>
		public string GetString(string resource, string ext)
		{
			return GetString(resource + ext);
		}

		/// <summary>
		/// Unlike GetString, no culture is passed, so the ResourceManager uses the thread's current
		/// UI culture.
		/// </summary>
		public object GetObj(string resource)
		{
			try
			{
				if(resource == null) { return null; }
				object o = _res.GetObject(resource);
				return o;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}		

		/// <summary>
		/// Like the other format properties, a non-empty setting wins. Otherwise, or when reading
		/// settings throws, the fixed invariant pattern is returned.
		/// </summary>
		public virtual string MonthYearFormat
		{
			get
			{
				try
				{
					if(_root != null)
					{
						string s = _root.Settings.Get("ftset_month_yr_fmt");
						if(s != null && s.Length >= 1) { return s; }
					}
					return _neutral_month_yr_format;
				}
				catch(Exception e)
				{				
					Diag.LogException(e);
					return _neutral_month_yr_format;					
				}				
			}
		}

		public virtual string ShortDateFormat
		{ 
			get 
			{
				try
				{
					if(_root != null)
					{
						string s = _root.Settings.Get("ftset_short_date_fmt");
						if(s != null && s.Length >= 1) { return s; }
					}
					return _neutral_short_date_format;
				}
				catch(Exception e)
				{				
					Diag.LogException(e);
					return _neutral_short_date_format;					
				}				
			}
		}

		public virtual string LongDateFormat
		{ 
			get 
			{
				try
				{
					if(_root != null)
					{
						string s = _root.Settings.Get("ftset_long_date_fmt");
						if(s != null && s.Length >= 1) { return s; }
					}
					return _neutral_long_date_format;
				}
				catch(Exception e)
				{				
					Diag.LogException(e);
					return _neutral_long_date_format;					
				}				
			}
		}

		public virtual string ShortTimeFormat
		{
			get
			{
				try
				{
					if(_root != null)
					{
						string s = _root.Settings.Get("ftset_short_time_fmt");
						if(s != null && s.Length >= 1) { return s; }
					}
					return _neutral_short_time_format;
				}
				catch(Exception e)
				{
					Diag.LogException(e);
					return _neutral_short_time_format;					
				}
			}
		}

		/// <summary>
		/// Null until a switch has set Cinfo.
		/// </summary>
		public Calendar Calendar
		{
			get
			{
				if(this.Cinfo == null) { return null; }
				return this.Cinfo.Calendar;
			}
		}

		#endregion Methods
	}

}
