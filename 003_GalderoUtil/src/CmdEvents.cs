/*
 * Routes commands by name: CmdEvents keeps a table from command string to a CmdEventWrapper, and
 * each wrapper holds a multicast event of UI_handler delegates. Subscribe and FireEvent both reach
 * the wrapper through GetWrapper, which creates an empty one on first use, so subscribing and
 * firing may happen in either order. Firing a command that has no subscribers does nothing. Every
 * public method catches exceptions and passes them to Diag instead of throwing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Galdero.Util
{
	/// <summary>
	/// Wrapper around CmdEvents::UI_handler
	/// </summary>
	public class CmdEventWrapper
	{
		public event Galdero.Util.CmdEvents.UI_handler Event;

		public void Fire(object o, CmdEventArgs cmd)
		{
			// Skips firing when nothing has subscribed, because invoking a null event would throw.
			if ( null != Event ) {
				Event(o, cmd);
			}
		}

		public void Fire(object o, ViewPaneInfo vpinfo, System.Enum encmd)
		{
			CmdEventArgs		cmd		= CmdEventArgs.Create(vpinfo, encmd);
			Fire(o, cmd);
		}

		public void Fire(object o, ViewPaneInfo vpinfo, string strcmd)
		{
			CmdEventArgs		cmd		= CmdEventArgs.Create(vpinfo, strcmd);
			Fire(o, cmd);
		}
	}

	/// <summary>
	/// Control mechanism for commands/events through the app = table that takes command strings and connects a command event to an event handler
	/// </summary>
	public class CmdEvents
	{
		#region delegates

		public delegate void UI_handler(object o, CmdEventArgs cmd);

		#endregion

		/// <summary>
		/// View manager given at construction; EventRouter takes its ViewPaneInfo when it is given
		/// no pane.
		/// </summary>
		private ViewMgrBase	_viewmgr;
		public  ViewMgrBase ViewMgr
		{
			get { return _viewmgr; }
		}

		#region ctor/dtor

		//
		//	Quirk note:  key is a a string.  string (i.e. command) table is managed separately.  Main reason:  enum cannot be used as Hashtable key
		//
		private Hash			_cmd2event;

		public CmdEvents(ViewMgrBase mgr)
		{
			_cmd2event = new Hash();
			_viewmgr = mgr;
		}

		#endregion

		#region methods

		public void Subscribe(string strcmd, UI_handler subscribe_me)
		{
			try	{
				CmdEventWrapper		wrapper = GetWrapper(strcmd);
				wrapper.Event += subscribe_me;
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		public void FireEvent(CmdEventArgs cmd)
		{
			try	{
				// Firing an unknown command also creates and stores an empty wrapper, so the table
				// gains an entry for every distinct command string that is fired, even one with no
				// subscribers.
				CmdEventWrapper		wrapper = GetWrapper(cmd.StrCmd);
				// Handlers receive this CmdEvents as the sender, not the UI object that started
				// the command.
				wrapper.Fire(this, cmd);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		public void FireEvent(ViewPaneInfo vpinfo, string strcmd)
		{
			try	{
				CmdEventArgs		cmd		= CmdEventArgs.Create(vpinfo, strcmd);
				FireEvent(cmd);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		public void FireEvent(ViewPaneInfo vpinfo, string strcmd, string param)
		{
			try	{
				CmdEventArgs		cmd		= CmdEventArgs.Create(vpinfo, strcmd, param);
				FireEvent(cmd);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		public void FireEvent(ViewPaneInfo vpinfo, string strcmd, string param, object obj)
		{
			try	{
				CmdEventArgs		cmd		= CmdEventArgs.Create(vpinfo, strcmd, param, obj);
				FireEvent(cmd);
			} catch( Exception err ) {
				Diag.LogException(err);
			}
		}

		#endregion

		#region support methods

		public CmdEventWrapper GetWrapper(string strcmd)
		{
			try	{
				CmdEventWrapper		wrapper			= (CmdEventWrapper)_cmd2event.SafeGetObj(strcmd);
				// When the lookup gives no wrapper, a new one is stored under the command string,
				// so later Subscribe and FireEvent calls for that string share the same event.
				if ( null == wrapper ) {
					wrapper = new CmdEventWrapper();
					_cmd2event.SafeSetObj(strcmd, wrapper);
				}
				return wrapper;
			} catch( Exception err ) {
				Diag.LogException(err);
				// A null return makes the caller's wrapper access throw, and the caller's own
				// catch then passes that exception to Diag.
				return null;
			}
		}

		#endregion

		#region "idle" events

        public void AddIdleEvent(System.EventHandler handler)
        {
            try
            {
                if (handler == null)
                {
                    return;
                }

                // Handlers are attached to Application.Idle, which is raised each time the message
                // loop runs out of messages, and they are not detached here.
                System.Windows.Forms.Application.Idle += handler;
            }
            catch (System.Exception err)
            {
                Diag.LogException(err);
            }

        }

		#endregion
	}
}
