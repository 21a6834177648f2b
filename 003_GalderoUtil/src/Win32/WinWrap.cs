// Component ".Util\Win32\WinWrap.cs"
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Galdero.Util.Win32
{
	public class WinWrap
	{
		/// <summary>
		/// Off Windows, VK_SHIFT is answered from the Shift modifier and any other key from the
		/// Control modifier.
		/// </summary>
		public static bool GetAsyncKeyState(WinVK vKey )
		{
			try {

				// Without user32 (Mono off Windows) the key state comes from what WinForms knows.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
					return (Control.ModifierKeys & (vKey == WinVK.VK_SHIFT ? Keys.Shift : Keys.Control)) != 0;

				short r = Wrappers.User32.GetAsyncKeyState( (int) vKey );

				// The high bit (0x8000, read as -32768 in a short) is set while the key is down,
				// and the low bit (1) if it was pressed since the last call; -32767 is both. Only
				// these three values yield true.
				switch (r)
				{
					case -32767:
						return true;
					case -32768:
						return true;
					case 1:
						return true;
					case 0:
						return false;
					default:
						return false;
				}

			} catch (System.Exception e) {

				Diag.LogException(e);
				return false;
			}
		}

		public static void PostQuitMessage(int nExitCode)
		{
			try {

				Wrappers.User32.PostQuitMessage(nExitCode);
			} catch (System.Exception e) {
				
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// hWnd is an int widened to User32's long overload. The bool that User32.PostMessage
		/// returns is not passed on, so callers cannot tell whether the post succeeded.
		/// </summary>
		public static void PostMessage(int hWnd, uint Msg, int wParam, int lParam)
		{
			try {
				Wrappers.User32.PostMessage(hWnd , Msg , wParam , lParam );
			} catch (System.Exception e) {
				
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Returns true once IExplore.exe is started with url as its argument, without waiting for
		/// the process. Returns false, with the exception logged, if launching throws.
		/// </summary>
		public static bool StartIE(string url)
		{
			try {

				Process.Start( "IExplore.exe", url );
				return true;

			} catch (System.Exception e) {

				Diag.LogException(e);
				return false;
			}
		}
	}
}
