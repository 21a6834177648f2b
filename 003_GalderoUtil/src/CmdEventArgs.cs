/*
 * Carries one command through the command system as a command string, an optional string
 * parameter, an optional object and the view pane it belongs to. The constructor is protected, so
 * outside subclasses instances come only from the Create overloads, each of which funnels into the
 * four-argument form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Container that carries a command plus parameters as a class instance for more flexibility through the system
	/// </summary>
	public class CmdEventArgs : System.EventArgs
	{
		public	string				StrCmd;
		public	string				Param		= null;
		public	object				Obj			= null;
		public	ViewPaneInfo		ViewPaneInfo= null;

		#region ctor/dtor
		
		protected CmdEventArgs ()
		{
		}

		#endregion

		#region Static Methods

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, string strcmd)
		{
			return Create(vpinfo, strcmd, null, null);
		}

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, string strcmd, string param)
		{
			return Create(vpinfo, strcmd, param, null);
		}

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, System.Enum encmd)
		{
			// Enum commands are reduced to their name with ToString, so an enum value and the
			// equal string reach the same subscribers in CmdEvents.
			return Create(vpinfo, encmd.ToString(), null, null);
		}

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, System.Enum encmd, string param)
		{
			return Create(vpinfo, encmd.ToString(), param, null);
		}

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, System.Enum encmd, object obj)
		{
			// Unlike the other overloads, which leave Param null, this one sets Param to an empty
			// string.
			return Create(vpinfo, encmd.ToString(), "", obj);
		}

		public static CmdEventArgs Create(ViewPaneInfo vpinfo, string strcmd, string param, object obj)
		{
			CmdEventArgs		cea	= new CmdEventArgs();

			cea.ViewPaneInfo		= vpinfo;
			cea.StrCmd				= strcmd;
			cea.Param				= param;
			cea.Obj					= obj;

			return cea;
		}

		#endregion
	}
}
