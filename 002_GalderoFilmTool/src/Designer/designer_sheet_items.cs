/*
 * Stacks a hint label, docked to the top, over a grid that fills the rest and accepts drops; both
 * are public so the owning control can reach them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.FilmTool.Designer {
    /// <summary>
    /// The breakdown sheet's item list: a hint label over the grid the sheet's breakdown items are dragged to.
    /// </summary>
    public class designer_sheet_items : System.Windows.Forms.UserControl {
        public Label _LABEL_HINT;
        /// <summary>
        /// AllowDrop is set below, but this control attaches no drag or drop handlers itself.
        /// </summary>
        public Galdero.Util.UltraGridEx _GRID;

        //Required by the Designer
        private System.ComponentModel.Container components = null;

        public designer_sheet_items()
        {
            //Required by Windows Form Designer
            InitializeComponent();
        }

        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            // The components container is released only when disposing is true; base disposal
            // always runs.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent() {
            this._LABEL_HINT = new System.Windows.Forms.Label();
            this._GRID = new Galdero.Util.UltraGridEx();
            ((System.ComponentModel.ISupportInitialize)(this._GRID)).BeginInit();
            this.SuspendLayout();
            // 
            // _LABEL_HINT
            // 
            this._LABEL_HINT.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._LABEL_HINT.Dock = System.Windows.Forms.DockStyle.Top;
            this._LABEL_HINT.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, FontStyle.Underline, GraphicsUnit.Point, ((System.Byte)(0)));
            this._LABEL_HINT.ForeColor = System.Drawing.Color.Blue;
            this._LABEL_HINT.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._LABEL_HINT.Location = new System.Drawing.Point(0, 0);
            this._LABEL_HINT.Name = "_LABEL_HINT";
            this._LABEL_HINT.Size = new System.Drawing.Size(304, 32);
            this._LABEL_HINT.TabIndex = 1;
            this._LABEL_HINT.Tag = "fts_sheet_ui_label_hint";
            this._LABEL_HINT.Text = "*Hint: drag breakdown items to the list below.";
            this._LABEL_HINT.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _GRID
            // 
            this._GRID.AllowDrop = true;
            this._GRID.Dock = System.Windows.Forms.DockStyle.Fill;
            this._GRID.Location = new System.Drawing.Point(0, 32);
            this._GRID.Name = "_GRID";
            this._GRID.Size = new System.Drawing.Size(304, 224);
            this._GRID.TabIndex = 2;
            // 
            // designer_sheet_items
            // 
            this.Controls.Add(this._GRID);
            this.Controls.Add(this._LABEL_HINT);
            this.Name = "designer_sheet_items";
            this.Size = new System.Drawing.Size(304, 256);
            ((System.ComponentModel.ISupportInitialize)(this._GRID)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
