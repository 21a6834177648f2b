using System;
using System.Diagnostics;

namespace Galdero.Core.Util
{
	/// <summary>
	/// LastError is a common location to read a string that describes
	/// the last error.
	/// </summary>
	public class LastError
	{
		protected const char CR_char = '\r';
		protected const char LF_char = '\n';
		/// <summary>
		/// Shared by all callers. Each Update overwrites the previous text, and nothing here clears
		/// it.
		/// </summary>
		protected static string _info = null;

		//----------CTOR 
		protected LastError() {}

		//---------PROPERTIES
		public static string Info
		{
			get
			{
				if(_info == null)
					return "";
				return _info;
			}
		}

		public static string Update(Exception e)
		{
			// A null exception leaves the stored text unchanged.
			if(e == null)
				return "";
			_info = e.Message + CRLF +
				e.Source + CRLF +
				e.StackTrace;
			return _info;
		}

		static protected string CRLF
		{
			get
			{
				return CR_char + "" + LF_char;
			}
		}
	}
}
