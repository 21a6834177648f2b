/*
 * Tool window that hosts an undocked IDockable pane and docks it back when the user drags it over
 * a dock area. Moves made while a mouse button is held are counted. From the second one on, the
 * form posts a status hint through CmdEvents and shows a dock cursor when DockMgr reports an area
 * under the pointer. WndProc ends the drag on button events and docks the pane there, while
 * holding CONTROL suppresses docking. A resize resets the count, and a language reset drops the
 * cached status messages.
 */
using System;
using System.Windows.Forms;
using Galdero.Util.Win32;

// A "ModelessForm" is used for a dockable/undockable window.
// When a pane is undocked, it becomes a modeless tool window.
// Dragging the ModelessForm to within a dockable area will, if the CONTROL key is not pressed,
// move the pane back into a dockable view.
namespace Galdero.Util
{
    public class ModelessForm : Form
    {
        /// <summary>
        /// The first move with a button held raises the count to 1; on the second move the count
        /// reaches 2 and Moving() turns true.
        /// </summary>
        private const int MoveMsgThresh = 2;

        public ModelessForm( IDockable sec, CmdEvents viewev )
        {
            Ctor( sec, viewev );
        }

        protected void Ctor( IDockable undockme, CmdEvents viewev )
        {
            // If either argument is null, nothing is stored or subscribed.
            if (undockme == null)           return;
            if (viewev == null)             return;

            _dockable   = undockme;
            _ui_ev      = viewev;

            // The subscription lets ResetLang discard the cached localized status messages when
            // the language changes.
            _ui_ev.Subscribe( "ft_resetlang", new CmdEvents.UI_handler( ResetLang ) );

            FormBorderStyle             = FormBorderStyle.SizableToolWindow;
            ControlBox                  = true;
            MinimizeBox                 = false;
            MaximizeBox                 = false;
            ShowInTaskbar               = false;
            StartPosition               = FormStartPosition.Manual;

            Text                        = undockme.Title;
            Tag                         = undockme.ViewPaneInfo.ID;
        }

        protected override void OnMove( EventArgs ea )
        {
            base.OnMove( ea );
            // Moves while no mouse button is held leave the counter unchanged.
            MouseButtons mb = MouseButtons;
            switch (mb)
            {
            case MouseButtons.Left:
                TrackMoving();
                break;
            case MouseButtons.Right:
                TrackMoving();
                break;
            }
        }

        protected void TrackMoving()
        {
            _movemsg_count++;
            if (!Moving())   return;

            MovingStatusBarMsg();

            // The cursor shows whether releasing now would dock: the dock cursor over a dock area,
            // and the default cursor elsewhere or while CONTROL is held.
            int dockableidx = DockableAreaIdx();
            if (dockableidx == -1)
            {
                SetDockCursor( false );
            }
            else
            {
                SetDockCursor( true );
            }
        }

        protected void MovingStatusBarMsg()
        {
            // The hint is built once and reused for each move until ResetLang clears it.
            if (_movemsg == null)
            {
                AppRoot root = _dockable.Root;

                string msgtext      = root.ResStr( "ts_status_holdctrl" );

                _movemsg            = CmdEventArgs.Create( _dockable.ViewPaneInfo, "ft_status", msgtext );
            }

            _ui_ev.FireEvent( _movemsg );
        }

        protected void EndMove( ref Message msg )
        {
            // The counter is reset before docking, so the next drag starts counting from zero.
            ResetMoving();
            int dockableidx = DockableAreaIdx();
            if (dockableidx == -1)   return;

            _dockable.DockMgr.Dock( dockableidx, _dockable );
        }

        protected int DockableAreaIdx()
        {
            // While CONTROL is held, no area is reported, so the window can be dropped anywhere
            // without docking.
            if (WinWrap.GetAsyncKeyState( WinVK.VK_CONTROL ))
            {
                 return -1;
            }
            else            
            {
                return _dockable.DockMgr.DockableAreaIdx( Cursor.Position );
            }
        }

        protected void SetDockCursor( bool dockcursor )
        {
            if (!dockcursor)
            {
                Cursor.Current = Cursors.Default;
                return;
            }

            if (_dock_cursor == null)
            {
                // The cursor is loaded once from the culture resources; if that object is not a
                // Cursor, the hand cursor is used.
                _dock_cursor = _dockable.Root.Culture.GetObj( "dragmove.cur" ) as Cursor;
                if (_dock_cursor == null)
                {
                    _dock_cursor = Cursors.Hand;
                }
            }

            Cursor.Current  = _dock_cursor;
        }

        public void ResetLang( object o, CmdEventArgs cmd )
        {
            _movemsg        = null;
            _readymsg       = null;
        }

        // ---------------------
        private void ResetMoving()
        {
            _movemsg_count  = 0;
            SetDockCursor( false );
        }

        private bool Moving()
        {
            if (_movemsg_count >= MoveMsgThresh)    return true;
            else                                    return false;
        }

        protected override void OnResize( EventArgs ea )
        {
            base.OnResize( ea );
            // A resize resets the count and the cursor and posts the ready status, so moves that
            // come with resizing do not add up toward a dock.
            CancelMove();
        }

        protected void CancelMove()
        {
            ResetMoving();
            if (_readymsg == null)
            {
                AppRoot root = _dockable.Root;
                string msgtext      = root.ResStr( "ts_status_ready" );
                _readymsg           = CmdEventArgs.Create( _dockable.ViewPaneInfo, "ft_status", msgtext );
            }
            _ui_ev.FireEvent( _readymsg );
        }

        protected void WM_KEYDOWN( ref Message msg )
        {StatusMessage( "WM_KEYDOWN" );}

        protected void WM_KEYUP( ref Message msg )
        {StatusMessage( "WM_KEYUP" );}

        protected override void WndProc( ref Message msg )
        {
            // base.WndProc runs first. For a title-bar button press, the standard Windows move
            // loop has then finished, so the completed drag is already counted when Moving() is
            // checked.
            base.WndProc( ref msg );

            if (!Moving())                       return;

            // Message numbers outside the WinMsg enum are ignored before the cast.
            if (!Enum.IsDefined( typeof( WinMsg ), msg.Msg ))   return;

            WinMsg wmsg = (WinMsg)msg.Msg;
            switch (wmsg)
            {
            case WinMsg.WM_NCLBUTTONDOWN: EndMove( ref msg );    break;
            case WinMsg.WM_NCRBUTTONDOWN: EndMove( ref msg );    break;
            // Mono moves the window itself and ends the drag with a button-up.
            case WinMsg.WM_LBUTTONUP:    EndMove( ref msg );    break;
            // During a drag, key messages only post their name as status text.
            case WinMsg.WM_KEYDOWN:      WM_KEYDOWN( ref msg );  break;
            case WinMsg.WM_KEYUP:        WM_KEYUP( ref msg );    break;
            }
        }
        
        protected override void OnActivated( EventArgs e )
        {
            base.OnActivated( e );

            // Don't transfer focus away from the owner.
            _dockable.Ctrl.Select();
        }

        protected override void OnDeactivate( EventArgs e )
        {
            base.OnDeactivate( e );
        }

        protected void StatusMessage( string t )
        {
            CmdEventArgs e = CmdEventArgs.Create( _dockable.ViewPaneInfo, "ft_status", t );
            _ui_ev.FireEvent( e );
        }

        // Data:
        IDockable                   _dockable;
        CmdEvents                   _ui_ev;

        CmdEventArgs _movemsg     = null;
        CmdEventArgs _readymsg    = null;

        Cursor      _dock_cursor    = null;
        /// <summary>
        /// Counts moves with a button held since the last reset; it is compared with MoveMsgThresh.
        /// </summary>
        int         _movemsg_count  = 0;
    }
}
