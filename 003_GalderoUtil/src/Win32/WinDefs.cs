// Component ".Util\Win32\WinDefs.cs"
using System;

namespace Galdero.Util.Win32
{
	/// <summary>
	/// Virtual-key codes passed to GetAsyncKeyState.
	/// </summary>
	public enum WinVK
	{
		VK_SHIFT	= 0x10,
		VK_CONTROL	= 0x11,
	}

	/// <summary>
	/// Window message numbers, as found in Message.Msg.
	/// </summary>
	public enum WinMsg
	{
		WM_NCLBUTTONDOWN	= 0x00A1,
		WM_NCRBUTTONDOWN	= 0x00A4,
		WM_KEYDOWN			= 0x0100,
		WM_KEYUP			= 0x0101,
		WM_LBUTTONUP		= 0x0202,
	}

	/// <summary>
	/// dwFlags of mouse_event.
	/// </summary>
	[Flags]
	public enum MouseEventFlags
	{
		MOUSEEVENTF_LEFTDOWN	= 0x0002,
		MOUSEEVENTF_LEFTUP		= 0x0004,
		MOUSEEVENTF_ABSOLUTE	= 0x8000,
	}
}
