/*
 * Temporarily blanks a control during a resize and restores it on a short timer. StartResizeTimer
 * hides the text colour, lets a subclass change the control and turns on user painting, so OnPaint
 * shows only a resizing notice. Timer ticks then undo these steps. ListViewResizing adds a switch
 * of the list to SmallIcon view for that time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galdero.Util
{
    public class Resizing
    {
        protected const int _timer_millisecs = 50;

        /// <summary>
        /// Used when there is no Root or the resource is empty.
        /// </summary>
        protected const string _resizing_fallback = "* Resizing...";

        public Resizing( IControl c )
        {
            _ctrl = c;
        }

        protected AppRoot Root
        {
            get 
            {
                return _ctrl.Root; 
            }
        }

        public bool Active
        {
            get { return _active; }
            set 
            { 
                _active = value;
                // UserPaint follows Active, so while resizing the control's drawing goes through
                // OnPaint.
                _ctrl.UpdateStyle( ControlStyles.UserPaint, _active );
            }
        }

        public void OnPaint( PaintEventArgs pea )
        {
            try
            {
                if (pea == null)
                {
                    return;
                }

                Graphics gh = pea.Graphics;
                if (gh == null)
                {
                    return;
                }

                // The whole control is filled, and the notice is centered in a full-width band
                // that starts 25 pixels down.
                _paintrect.Width = _ctrl.Width;
                _paintrect.Height = _ctrl.Height;

                _textrect.Location = new Point( 0, 25 );
                _textrect.Width = _ctrl.Width;
                _textrect.Height = _timer_millisecs;

                gh.FillRectangle( SystemBrushes.Window, _paintrect );
                gh.DrawString( ResizingDisp, ArtFactory.SmallFont, SystemBrushes.WindowText, 
                    _textrect, ArtFactory.CenteredStringFormat );
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        public void StartResizeTimer()
        {
            try
            {
                // A running timer means a resize is already in progress, so further resize events
                // are ignored until it ends. This also stops the cached text colour from being
                // overwritten with the hidden one.
                if (_timer != null) return;

                _timer = new Timer();
                _timer.Tick     += new EventHandler( TimerTick );
                _timer.Interval  = _timer_millisecs;
                _timer.Start();

                _ctrl.SuspendLayout();
                Active = true;                
                // The text colour is set to the background colour; RestoreForeColor puts the
                // cached colour back.
                HideForeColor();

                HideSpecial();

                _ctrl.ResumeLayout();
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        protected void TimerTick( object o, EventArgs ea )
        {
            try
            {
                if (_timer == null)   return;

                _tickcount++;
                // Trace: tick 1, at about 50 ms, undoes the subclass change and ends user
                // painting. Tick 2, at about 100 ms, restores the text colour, reaches _maxticks
                // of 2 and disposes the timer, so the next resize can start a new one.
                switch (_tickcount)
                {
                case 1:
                    AfterResize();
                    break;

                case 2:
                    RestoreForeColor();
                    break;
                }
                if (_tickcount >= _maxticks)
                {
                    _timer.Stop();
                    _timer.Dispose();
                    _timer         = null;
                    _tickcount    = 0;
                }
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        protected void AfterResize()
        {
            try
            {
                _ctrl.SuspendLayout();
                RestoreSpecial();
                Active = false;
                _ctrl.ResumeLayout();
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        protected void HideForeColor()
        {
            _cached_forecolor = _ctrl.ForeColor;
            _ctrl.ForeColor = _ctrl.BackColor;
        }

        protected void RestoreForeColor()
        {
            _ctrl.ForeColor = _cached_forecolor;
        }

        #region virtual methods

        protected string ResizingDisp
        {
            get
            {
                // The text is resolved on first use and cached; ResetLang refreshes it.
                if (_resizing_disp != null && _resizing_disp.Length >= 1)    return _resizing_disp;
                ResetLang();
                if (_resizing_disp != null && _resizing_disp.Length >= 1)    return _resizing_disp;

                return _resizing_fallback;
            }
        }

        public virtual void ResetLang()
        {
            if (Root == null) return;
            _resizing_disp = Root.ResStr( "ts_resizing" );    
        }

        /// <summary>
        /// Subclass hook, called at start with layout suspended and undone by RestoreSpecial on the
        /// first tick.
        /// </summary>
        protected virtual void HideSpecial()
        {
        }

        protected virtual void RestoreSpecial()
        {
        }
        #endregion

        protected IControl _ctrl = null;
        protected bool     _active = false;
        protected Rectangle _paintrect = Rectangle.Empty;
        protected Rectangle _textrect  = Rectangle.Empty;
        protected int _tickcount = 0;
        protected int _maxticks = 2;

        protected Timer    _timer = null;

        protected Color _cached_forecolor = SystemColors.WindowText;

        protected string _resizing_disp = null;
    }

    public class ListViewResizing : Resizing
    {
        /// <summary>
        /// View to restore; it is Details until HideSpecial records the actual view.
        /// </summary>
        protected View _cachedview = View.Details;
        
        public ListViewResizing( IControl ctrl ) : base( ctrl )
        {}

        protected override void HideSpecial()
        {
            if (_ctrl == null) return;
            ListView lv = _ctrl as ListView;
            if (lv == null) return;

            _cachedview = lv.View;
            // Only ListView controls are switched; for any other control both hooks do nothing.
            lv.View = View.SmallIcon;
        }

        protected override void RestoreSpecial()
        {
            if (_ctrl == null) return;
            ListView lv = _ctrl as ListView;
            if (lv == null) return;

            lv.View = _cachedview;
        }
    }
}
