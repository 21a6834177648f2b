/*
 * Provides an OK and a Cancel button at x 8 and 96 in a 176 by 24 strip; InitializeComponent
 * builds them and Init or ResetLang relabels them. Each button's Tag holds the same string that
 * ResetLang passes to root.ResStr for its caption.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_okcancel.
    /// </summary>
    public class designer_okcancel : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Button _OK;
        public System.Windows.Forms.Button _CANCEL;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_okcancel() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public void Init(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            ResetLang(root);
        }

        /// <summary>
        /// Replaces both captions on every call; with a null root it returns first, so the asterisk
        /// placeholders set by InitializeComponent stay visible.
        /// </summary>
        public void ResetLang(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            _OK.Text  =  root.ResStr("fts_btn_ok");
            _CANCEL.Text  =  root.ResStr("fts_btn_cancel");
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
            // Runs whether or not disposing is true; base.Dispose takes care of the child buttons,
            // while only the components container depends on the flag.
            base.Dispose( disposing );
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this._OK  =  new System.Windows.Forms.Button();
            this._CANCEL  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OK
            // 
            this._OK.Location  =  new System.Drawing.Point(8, 0);
            this._OK.Name  =  "_OK";
            this._OK.TabIndex  =  0;
            this._OK.Tag  =  "fts_btn_ok";
            this._OK.Text  =  "*OK";
            // 
            // CANCEL
            // 
            this._CANCEL.Location  =  new System.Drawing.Point(96, 0);
            this._CANCEL.Name  =  "_CANCEL";
            this._CANCEL.TabIndex  =  1;
            this._CANCEL.Tag  =  "fts_btn_cancel";
            this._CANCEL.Text  =  "*Cancel";
            // 
            // Designer_okcancel
            // 
            this.Controls.Add(this._CANCEL);
            this.Controls.Add(this._OK);
            this.Name  =  "designer_okcancel";
            this.Size  =  new System.Drawing.Size(176, 24);
            this.ResumeLayout(false);

        }
    }
}
