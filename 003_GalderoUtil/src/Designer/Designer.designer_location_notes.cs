/*
 * Shows one multiline notes box under a label, and the box fills all the space the panel gives it;
 * InitializeComponent builds both from the constructor.
 */
#region -   Using Directives  -

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Galdero.Util.Designer {
    /// <summary>
    /// Summary description for Designer_location_notes.
    /// </summary>
    public class designer_location_notes : System.Windows.Forms.UserControl {
        public System.Windows.Forms.Label label1;
        /// <summary>
        /// Docked Fill, but the panel's DockPadding.Top of 25 keeps it below the label, which spans
        /// y 8 through 24; the box stretches with the panel, for example 320 − 25 = 295 pixels tall
        /// at the default size.
        /// </summary>
        public System.Windows.Forms.TextBox TextBoxNotes;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components  =  null;

        public designer_location_notes() {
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
            this.label1  =  new System.Windows.Forms.Label();
            this.TextBoxNotes  =  new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location  =  new System.Drawing.Point(0, 8);
            this.label1.Name  =  "label1";
            this.label1.Size  =  new System.Drawing.Size(100, 16);
            this.label1.TabIndex  =  0;
            this.label1.Tag  =  "ts_loc_label_notes";
            this.label1.Text  =  "*Notes";
            // 
            // TextBoxNotes
            // 
            this.TextBoxNotes.Dock  =  System.Windows.Forms.DockStyle.Fill;
            this.TextBoxNotes.Location  =  new System.Drawing.Point(0, 25);
            this.TextBoxNotes.Multiline  =  true;
            this.TextBoxNotes.Name  =  "TextBoxNotes";
            this.TextBoxNotes.Size  =  new System.Drawing.Size(256, 295);
            this.TextBoxNotes.TabIndex  =  1;
            this.TextBoxNotes.Tag  =  "t_location_10_notes";
            this.TextBoxNotes.Text  =  "";
            // 
            // Designer_location_notes
            // 
            this.Controls.Add(this.TextBoxNotes);
            this.Controls.Add(this.label1);
            this.DockPadding.Top  =  25;
            this.Name  =  "designer_location_notes";
            this.Size  =  new System.Drawing.Size(256, 320);
            this.ResumeLayout(false);

        }
    }
}
