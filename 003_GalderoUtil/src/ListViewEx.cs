/*
 * Details-view list view that blanks its content while being resized, reports whether new, edit or
 * delete commands fit the current selection, and exposes itself through IControl. OnResize starts
 * a short timer in a lazily created ListViewResizing helper. While that helper is active, OnPaint
 * lets it paint over the control, and it toggles painting styles back through UpdateStyle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class ListViewEx : ListView, IControl
    {
        public AppRoot Root
        {
            get { return _root; }
            set { _root = value; }
        }

        /// <summary>
        /// Read by the resizing helper through IControl to look up its localized notice.
        /// </summary>
        protected AppRoot       _root = null;
        protected ListViewResizing _resizing_helper = null;

        public ListViewEx()
        {
            HeaderStyle = ColumnHeaderStyle.Clickable;
            View = View.Details;
            LabelEdit = false;
        }

        protected override void OnResize( EventArgs ea ) 
        {
            try
            {
                // Base handling runs first, then the helper hides the content until its timer
                // restores it. Exceptions are logged, so a resize does not raise one to the form.
                base.OnResize( ea );
                Resizing.StartResizeTimer();
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        protected override void OnPaint( PaintEventArgs pea )
        {
            // Normal painting runs first; while resizing is active, the helper covers it with a
            // blank background and a resizing notice.
            base.OnPaint( pea );
            if (Resizing.Active)
            {
                Resizing.OnPaint( pea );
            }
        }

        public virtual void ResetLang()
        {
            Resizing.ResetLang();
        }

        /// <summary>
        /// This is a public wrapper because SetStyle is protected. The resizing helper holds only
        /// an IControl, and it switches UserPaint through this method.
        /// </summary>
        public void UpdateStyle( ControlStyles styles, bool val )
        {
            SetStyle( styles, val );
        }

        public ListViewResizing Resizing
        {
            get 
            { 
                // The helper is created on first access and kept for the life of the control; it
                // holds this list view as its IControl.
                if (_resizing_helper == null)
                {
                    _resizing_helper = new ListViewResizing( (IControl)this );
                }
                return _resizing_helper;
            }
        }

        public virtual bool CanCreateNewHint
        {
            get
            {
                try
                {
                    // Creating a new item needs only an enabled control; the selection does not
                    // matter.
                    if (!Enabled) return false;
                    return true;
                }
                catch (Exception ex)
                {
                    Diag.LogException( ex );
                    return false;
                }
            }
        }

        public virtual bool CanEditHint
        {
            get
            {
                try
                {
                    if (!Enabled)         return false;
                    // SelIdx is -1 when no item or several items are selected, so editing needs
                    // exactly one selection.
                    if (SelIdx < 0)       return false;
                    if (Items[SelIdx] == null)     return false;
                    return true;
                }
                catch (Exception ex)
                {
                    Diag.LogException( ex );
                    return false;
                }
            }                
        }

        public virtual bool CanDeleteHint
        {
            get
            {
                try
                {
                    if (!Enabled)         return false;
                    if (SelIdx < 0)       return false;
                    // Deleting also needs the selected row to be a ListViewItemEx flagged
                    // removable; a plain ListViewItem is refused here.
                    ListViewItemEx lvie = Items[SelIdx] as ListViewItemEx;
                    if (lvie == null)             return false;
                    if (!lvie.IsRemovable)        return false;

                    return true;
                }
                catch (Exception ex)
                {
                    Diag.LogException( ex );
                    return false;
                }            
            }
        }

        /// <summary>
        /// Returns the index of the selected item, or -1 unless exactly one item is selected.
        /// </summary>
        public int SelIdx
        {
            get
            {
                int numsel = SelectedIndices.Count;
                if (1 != numsel) return -1;

                return SelectedIndices[0];              
            }
        }

        //
        // IControl:
        //
        int IControl.Top
        {
            // Each explicit IControl member forwards to the inherited Control member of the same
            // name.
            get { return this.Top; }
        }

        int IControl.Left
        {
            get { return this.Left; }
        }

        int IControl.Width
        {
            get { return this.Width; }
        }

        int IControl.Height
        {
            get { return this.Height; }
        }

        Point IControl.Location
        {
            get { return this.Location; }
            set { this.Location = value; }
        }

        Rectangle IControl.Bounds
        {
            get { return this.Bounds; }
        }

        void IControl.Invalidate()
        {
            Invalidate();
        }

        void IControl.Update()
        {
            Update();
        }

        void IControl.SuspendLayout()
        {
            SuspendLayout();
        }

        void IControl.ResumeLayout()
        {
            ResumeLayout();
        }
    }
}
