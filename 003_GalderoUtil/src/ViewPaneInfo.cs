using System;
using System.Windows.Forms;

namespace Galdero.Util {
    /// <summary>
    /// Holds all the info about a specific ViewPane that we are managing with
    /// a ViewMgrBase. These pieces of info get stuffed into the ViewMgrBase's
    /// hashtable of the active view panes.
    ///
    /// Utility
    /// </summary>
    public class ViewPaneInfo {
        private Hash _attrs = null;
        private Type _type = null;
        private string _strtype = null;
        private IViewPane _vp = null;
        private long _id = -1;

        /// <summary>
        /// The attribute hash is created the first time it is read, so this never returns null.
        /// </summary>
        public Hash Attrs {
            get {
                if (_attrs == null)
                    _attrs = new Hash ();
                return _attrs;
            }
        }

        public Type ViewPaneType {
            get {
                return _type;
            }
        }

        public string StrViewPaneType {
            get {
                return _strtype;
            }
        }

        public IViewPane ViewPaneITF {
            get {
                return _vp;
            }
        }

        public long ID {
            get {
                return _id;
            }
        }

        /// <summary>
        /// t must not be null, because SetType calls ToString on it.
        /// </summary>
        public ViewPaneInfo (Type t, long viewpane_id, IViewPane vp) {
            _id = viewpane_id;
            _vp = vp;
            SetType (t);
        }

        protected void SetType (Type t) {
            _type = t;
            // The name is cached once here; changing the type has to go through SetType so that
            // the cached string stays in step.
            _strtype = t.ToString (); // cache this the first time we do it
            // KLUDGE! When you change the type, you want to recache this
        }
    }
}
