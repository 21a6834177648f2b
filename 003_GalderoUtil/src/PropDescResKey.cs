/*
 * Property descriptors for string data whose shown text may differ from what is stored.
 * PropDescResKey and PropDescResKeyOpt pass the stored value through DisplayFromResKey;
 * PropDescStringOpt shows it unchanged and keeps it in optional string storage. None of them
 * accept edits through DisplayableString; setting it only logs a warning.
 */
using System;
using System.Resources;

namespace Galdero.Util
{
	public class PropDescResKey : PropDescBase
	{
		public PropDescResKey(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
		}

		public override string DisplayableString
		{
			get { return DisplayFromResKey(base.DisplayableString); }
			set
			{
				Diag.LogWarning("Atetmpt to set displayable string in PropDescResKey");
			}
		}
	}

	public class PropDescStringOpt : PropDescBase
	{
		public PropDescStringOpt(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
            if (pd_params == null)
                return;
			pd_params.ColumnType = typeof(string);
		}

		/// <summary>
		/// Returns boxed false, not a string, when StateSane fails or an exception is logged.
		/// </summary>
		public override object GetData()
		{
			try
			{
				if (StateSane() == false)
					return false;
				bool isvalid = false;
				return GetStringOpt(out isvalid);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		public override void SetData(object obj)
		{
			try
			{
				// A null value is stored as an empty string.
				string s = "";
				if (obj != null)
					s = obj.ToString();
				SetOpt(s);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		public override string DisplayableString
		{
			// Shows the stored text as is.
			get { return base.DisplayableString; }
			set
			{
				Diag.LogWarning("Atetmpt to set displayable string in PropDescResKey");
			}
		}
	}

	public class PropDescResKeyOpt : PropDescStringOpt
	{
		public PropDescResKeyOpt(PropDescParams pd_params, string s, Attribute[] attrs)
			: base(pd_params, s, attrs)
		{
            if (pd_params == null)
                return;
			pd_params.ColumnType = typeof(string);
		}

		public override string DisplayableString
		{
			get { return DisplayFromResKey(base.DisplayableString); }
			set
			{
				Diag.LogWarning("Atetmpt to set displayable string in PropDescResKey");
			}
		}
	}

}
