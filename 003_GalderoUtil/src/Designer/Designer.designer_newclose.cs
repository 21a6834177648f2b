/*
 * Provides a Create and a Close button in a 160 by 24 strip, and Init or ResetLang swap their
 * placeholder captions for looked-up strings. Create keeps the default location (0, 0) because
 * none is set, and Close starts at x 80.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_newclose.
    /// </summary>
    public class designer_newclose : System.Windows.Forms.UserControl {
        /// <summary>
        /// Captioned from the same key, fts_btn_createnew, as the _NEW button of
        /// designer_newapplyclose.
        /// </summary>
        public System.Windows.Forms.Button _CREATE;
        public System.Windows.Forms.Button _CLOSE;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_newclose() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._CREATE  =  new System.Windows.Forms.Button();
            this._CLOSE  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CREATE
            // 
            this._CREATE.Name  =  "_CREATE";
            this._CREATE.TabIndex  =  0;
            this._CREATE.Text  =  "*Create";
            // 
            // CLOSE
            // 
            this._CLOSE.Location  =  new System.Drawing.Point(80, 0);
            this._CLOSE.Name  =  "_CLOSE";
            this._CLOSE.TabIndex  =  2;
            this._CLOSE.Text  =  "*Close";
            // 
            // Designer_newclose
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this._CLOSE,
                                                                         this._CREATE});
            this.Name  =  "designer_newclose";
            this.Size  =  new System.Drawing.Size(160, 24);
            this.ResumeLayout(false);
        }

        public void Init(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            ResetLang(root);
        }

        /// <summary>
        /// Writes both captions from root.ResStr on each call; when root is null it returns before
        /// touching either button, so the asterisk placeholders remain.
        /// </summary>
        public void ResetLang(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            _CREATE.Text  =  root.ResStr("fts_btn_createnew");
            _CLOSE.Text  =  root.ResStr("fts_btn_close");
        }
    }
}
