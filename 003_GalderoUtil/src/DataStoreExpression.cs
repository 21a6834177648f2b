/*
 * Builds equality filter text of the form key = 'value' by doubling single quotes in both the key
 * and the value, and logs any exception through Diag.
 */
using System;

namespace Galdero.Util
{
	public class DataStoreExpression
	{
		/// <summary>
		/// The constructor is private, so callers use only the static methods.
		/// </summary>
		private DataStoreExpression()
		{
		}
		public static string Eq(string key, object obj)
		{
			try{
				// A null value becomes an empty string, giving key = ''. For example, key a with
				// value it's yields a = 'it''s'.
				if(obj == null) obj = "";

				string str1 = EscapeSingleQuotes(key);
				string str2 = EscapeSingleQuotes(obj.ToString());
				string str3 = str1 + " = '" + str2 + "'";
				return str3;
			}catch(Exception e){Diag.LogException(e); return null;}
		}
		public static string EscapeSingleQuotes(string val)
		{
			try{
				if(val == null || val.Length < 1)
					return "";
				val = val.Replace("'", "''");
				return val;
			}catch(Exception e){Diag.LogException(e); return val;}
		}
	}
}
