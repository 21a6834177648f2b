using System;
using System.Globalization;

namespace Galdero.Compress.Crypto
{
	public partial class UserInfo
	{
		// Reads the dd/MM/yyyy form written by DateTimeToDDMMYYYY_Sep.
		public static bool FigureDate(string sdt, out DateTime dt)
		{
			return DateTime.TryParseExact(sdt, "dd/MM/yyyy", CultureInfo.CurrentCulture,
				DateTimeStyles.None, out dt);
		}
	}
}
