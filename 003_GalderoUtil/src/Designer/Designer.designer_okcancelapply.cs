/*
 * Provides OK, Cancel and Apply buttons at x 16, 104 and 192 in a 272 by 24 strip; Init or
 * ResetLang replace the placeholder captions from InitializeComponent with looked-up strings, and
 * a Load handler is attached during construction.
 */
#region -   Using Directives  -

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_okcancelapply.
    /// </summary>
    public class designer_okcancelapply : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Button _OK;
        public System.Windows.Forms.Button _CANCEL;
        public System.Windows.Forms.Button _APPLY;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_okcancelapply() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Calls ResetLang only for a non-null root; otherwise the control keeps its placeholder
        /// captions.
        /// </summary>
        public void Init(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            ResetLang(root);
        }

        /// <summary>
        /// Overwrites all three captions on each call through root.ResStr with the ok, cancel and
        /// apply keys, so calling it again reapplies them.
        /// </summary>
        public void ResetLang(AppRoot root) {
            if ( root  ==  null) {
                return;
            }
            _OK.Text  =  root.ResStr("fts_btn_ok");
            _CANCEL.Text  =  root.ResStr("fts_btn_cancel");
            _APPLY.Text  =  root.ResStr("fts_btn_apply");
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
            this._OK  =  new System.Windows.Forms.Button();
            this._CANCEL  =  new System.Windows.Forms.Button();
            this._APPLY  =  new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // OK
            // 
            this._OK.Location  =  new System.Drawing.Point(16, 0);
            this._OK.Name  =  "_OK";
            this._OK.TabIndex  =  0;
            this._OK.Text  =  "*OK";
            // 
            // CANCEL
            // 
            this._CANCEL.Location  =  new System.Drawing.Point(104, 0);
            this._CANCEL.Name  =  "_CANCEL";
            this._CANCEL.TabIndex  =  1;
            this._CANCEL.Text  =  "*Cancel";
            // 
            // APPLY
            // 
            this._APPLY.Location  =  new System.Drawing.Point(192, 0);
            this._APPLY.Name  =  "_APPLY";
            this._APPLY.TabIndex  =  2;
            this._APPLY.Text  =  "*Apply";
            // 
            // Designer_okcancelapply
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                         this._APPLY,
                                                                         this._CANCEL,
                                                                         this._OK});
            this.Name  =  "designer_okcancelapply";
            this.Size  =  new System.Drawing.Size(272, 24);
            this.Load += new System.EventHandler(this.designer_okcancelapply_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Subscribed to Load in InitializeComponent; its body is empty, so loading the control
        /// changes nothing.
        /// </summary>
        private void designer_okcancelapply_Load(object sender, System.EventArgs e) {
        }
    }
}
