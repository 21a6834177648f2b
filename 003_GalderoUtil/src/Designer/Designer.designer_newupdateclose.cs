/*
 * Provides Create, Update and Close buttons at x 8, 88 and 168 in a 248 by 24 strip, and replaces
 * each placeholder caption with a looked-up string when Init or ResetLang is given an AppRoot. The
 * Init and ResetLang pair follows the same null-guard pattern as the other button strips here.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_newupdateclose.
    /// </summary>
    public class designer_newupdateclose : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Button _CREATE;
        public System.Windows.Forms.Button _UPDATE;
        public System.Windows.Forms.Button _CLOSE;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_newupdateclose() {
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
            this._UPDATE  =  new System.Windows.Forms.Button();
            this._CLOSE  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // CREATE
            // 
            this._CREATE.Location  =  new System.Drawing.Point(8, 0);
            this._CREATE.Name  =  "_CREATE";
            this._CREATE.TabIndex  =  0;
            this._CREATE.Text  =  "*Create";
            // 
            // UPDATE
            // 
            this._UPDATE.Location  =  new System.Drawing.Point(88, 0);
            this._UPDATE.Name  =  "_UPDATE";
            this._UPDATE.TabIndex  =  1;
            this._UPDATE.Text  =  "*Update";
            // 
            // CLOSE
            // 
            this._CLOSE.Location  =  new System.Drawing.Point(168, 0);
            this._CLOSE.Name  =  "_CLOSE";
            this._CLOSE.TabIndex  =  2;
            this._CLOSE.Text  =  "*Close";
            // 
            // Designer_newupdateclose
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this._CLOSE,
                                                                         this._UPDATE,
                                                                         this._CREATE});
            this.Name  =  "designer_newupdateclose";
            this.Size  =  new System.Drawing.Size(248, 24);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Forwards to ResetLang only when root is non-null; a null root leaves the captions as
        /// InitializeComponent built them.
        /// </summary>
        public void Init(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            ResetLang(root);
        }

        /// <summary>
        /// Each call overwrites all three captions, so the Update button's text comes from the
        /// fts_btn_update key and not from its placeholder.
        /// </summary>
        public void ResetLang(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            _CREATE.Text  =  root.ResStr("fts_btn_createnew");
            _UPDATE.Text  =  root.ResStr("fts_btn_update");
            _CLOSE.Text  =  root.ResStr("fts_btn_close");
        }
    }
}
