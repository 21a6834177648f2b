/*
 * Runs the dynamic-enum setup that matches the t_proptype parameter; both list types share the
 * list helper, and other property types get no setup.
 */
using System.Resources;

namespace Galdero.Util
{
	public class PropDescParamsHelper
	{
		protected PropDescParamsHelper()
		{
		}

		public static void SetupPropType(PropDescParams pdp)
		{
			if (pdp == null)
				return;
			string t = pdp.GetParamString(keys.t_proptype);
			switch(t)
			{
				case keys.t_dynresenum_tablecol:
					DynResHelperTableCol.Setup(pdp);
					return;
				case keys.t_dynresenum_list:
				case keys.t_dynresenum_list_opt:
					DynResHelperList.Setup(pdp);
					return;
			}
		}
	}

}
