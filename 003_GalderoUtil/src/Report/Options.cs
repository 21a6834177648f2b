/*
 * Holds a report's options as a key/value hash and exposes typed accessors over it. Options come
 * either from a tag string through Parse(string) or from an Info through Parse(Info), and derived
 * classes add their own keys while sharing Current. The hash is created on first access and can be
 * replaced or cleared, so every getter reads whatever was parsed last.
 */
using System;

using Galdero.Util.Layout;

namespace Galdero.Util.Report
{
	public class Options
	{
		protected ReportBase _report;
		protected AppRoot _framework;

		public ReportBase Report
		{get{return _report;}
		 set{_report = value;}}

		public AppRoot Root
		{get{return _framework;}}

		protected Hash _hash = null;

		public Options(AppRoot root,ReportBase report)
		{
			_framework = root;
			_report = report;
		}

		/// <summary>
		/// Created empty on first read; setting null makes the next read create a new empty hash.
		/// </summary>
		public Hash Current
		{get{
				if (_hash==null)
					_hash = new Hash();
				return _hash;
			}
		 set{_hash = value;}}

		public void Reset()
		{
			Current.Clear();
		}

		/// <summary>
		/// Passes the existing hash to UtilMisc.HashFromString and keeps whatever it returns as
		/// Current; unlike Parse(Info), this does not call Reset first. Errors are logged, not
		/// thrown.
		/// </summary>
		public virtual void Parse(string tag)
		{
			try
			{
				Current = UtilMisc.HashFromString(Current,tag);
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		public virtual void Parse(Info info)
		{
			try
			{
				// Resets first so options from an earlier Info do not carry over; a null info
				// therefore leaves the hash empty.
				Reset();

				if (info==null)
					return;

				if (info.ResText!=null && info.ResText.Length>=1)
					Current.SafeSetStr("ResText",info.ResText);

				if (info.ResImg!=null && info.ResImg.Length>=1)
					Current.SafeSetStr("ResImg",info.ResImg);

				if (info.Cmd!=null && info.Cmd.Length>=1)
					Current.SafeSetStr("Cmd",info.Cmd);

				StringAttr[] attrs = info.Attrs;
				if (attrs==null || attrs.Length<1)
					return;

				// Attributes are copied after ResText, ResImg and Cmd, so an attribute with one of
				// those keys replaces that value; null attributes and empty keys or values are
				// skipped.
				foreach (StringAttr attr in attrs)
				{
					if (attr==null)
						continue;

					if (attr.Key==null || attr.Key.Length<1)
						continue;

					if (attr.Val==null || attr.Val.Length<1)
						continue;

					Current.SafeSetStr(attr.Key,attr.Val);
				}
			}
			catch (Exception ex)
			{
				Diag.LogException(ex);
			}
		}

		/// <summary>
		/// Counts any key, including ones set by derived classes.
		/// </summary>
		public bool HaveAnyOptions
		{get{return Current.Count>0;}}

		public bool HaveFilter
		{get{return Current.Contains("Filter");}}

		public string Filter
		{get{return Current.SafeGetStr("Filter");}}

		public bool HaveResText
		{get{return Current.Contains("ResText");}}

		public string ResText
		{get{return Current.SafeGetStr("ResText");}}

		public bool HaveLiteralText
		{get{return Current.Contains("LiteralText");}}

		public string LiteralText
		{get{return Current.SafeGetStr("LiteralText");}}

		public bool HaveResImg
		{get{return Current.Contains("ResImg");}}

		public string ResImg
		{get{return Current.SafeGetStr("ResImg");}}

		public bool HaveCmd
		{get{return Current.Contains("Cmd");}}

		public string Cmd
		{get{return Current.SafeGetStr("Cmd");}}

		public bool Sort
		{get{return Current.SafeGetBool("Sort");}}

		public bool HaveSortField
		{get{return Current.Contains("SortField");}}

		public string SortField
		{get{return Current.SafeGetStr("SortField");}}

		public bool HaveSortStyle
		{get{return Current.Contains("SortStyle");}}

		public string SortStyle
		{get{return Current.SafeGetStr("SortStyle");}}

		public bool Inverse
		{get{return Current.SafeGetBool("Inverse");}}
	}
}
