/*
 * Provides a row of Create New, Apply and Close buttons whose captions start as asterisk-marked
 * placeholders and are replaced with looked-up strings once Init or ResetLang receives an AppRoot.
 * The buttons sit at x 8, 104 and 192 in a 272 by 24 strip.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_newapplyclose.
    /// </summary>
    public class designer_newapplyclose : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Button _NEW;
        public System.Windows.Forms.Button _APPLY;
        public System.Windows.Forms.Button _CLOSE;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_newapplyclose() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Entry point after construction; a null root returns at once and leaves the placeholder
        /// captions in place.
        /// </summary>
        public void Init(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            ResetLang(root);
        }

        /// <summary>
        /// Overwrites all three captions on every call, so it can be run again to reapply the texts
        /// from root.ResStr; a null root changes nothing.
        /// </summary>
        public void ResetLang(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            _NEW.Text  =  root.ResStr("fts_btn_createnew");
            _APPLY.Text  =  root.ResStr("fts_btn_apply");
            _CLOSE.Text  =  root.ResStr("fts_btn_close");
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
            this._NEW  =  new System.Windows.Forms.Button();
            this._APPLY  =  new System.Windows.Forms.Button();
            this._CLOSE  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // NEW
            // 
            this._NEW.Location  =  new System.Drawing.Point(8, 0);
            this._NEW.Name  =  "_NEW";
            this._NEW.Size  =  new System.Drawing.Size(80, 23);
            this._NEW.TabIndex  =  0;
            this._NEW.Text  =  "*Create New";
            // 
            // APPLY
            // 
            this._APPLY.Location  =  new System.Drawing.Point(104, 0);
            this._APPLY.Name  =  "_APPLY";
            this._APPLY.TabIndex  =  1;
            this._APPLY.Text  =  "*Apply";
            // 
            // CLOSE
            // 
            this._CLOSE.Location  =  new System.Drawing.Point(192, 0);
            this._CLOSE.Name  =  "_CLOSE";
            this._CLOSE.TabIndex  =  2;
            this._CLOSE.Text  =  "*Close";
            // 
            // Designer_newapplyclose
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this._CLOSE,
                                                                         this._APPLY,
                                                                         this._NEW});
            this.Name  =  "designer_newapplyclose";
            this.Size  =  new System.Drawing.Size(272, 24);
            this.ResumeLayout(false);
        }
    }
}
