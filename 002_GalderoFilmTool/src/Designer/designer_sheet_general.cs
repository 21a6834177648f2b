using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdero.FilmTool.Designer {
    /// <summary>
    /// The breakdown sheet editor: the sheet's fields (_SET) above the list of its breakdown items (_SHEET_ITEMS).
    /// </summary>
    public class designer_sheet_general : System.Windows.Forms.UserControl {
        public designer_sheet_set _SET;
        public designer_sheet_items _SHEET_ITEMS;

        //Required by the Designer
        private System.ComponentModel.Container components = null;

        public designer_sheet_general()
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
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        //Required method for Designer support - do not modify
        //the contents of this method with the code editor.
        private void InitializeComponent() {
            this._SET = new designer_sheet_set();
            this._SHEET_ITEMS = new designer_sheet_items();
            this.SuspendLayout();
            // 
            // _SET
            // 
            this._SET.Dock = System.Windows.Forms.DockStyle.Top;
            this._SET.Location = new System.Drawing.Point(0, 0);
            this._SET.Name = "_SET";
            this._SET.Size = new System.Drawing.Size(304, 232);
            this._SET.TabIndex = 1;
            // 
            // _SHEET_ITEMS
            // 
            this._SHEET_ITEMS.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SHEET_ITEMS.Location = new System.Drawing.Point(0, 232);
            this._SHEET_ITEMS.Name = "_SHEET_ITEMS";
            this._SHEET_ITEMS.Size = new System.Drawing.Size(304, 256);
            this._SHEET_ITEMS.TabIndex = 2;
            // 
            // designer_sheet_general
            // 
            this.Controls.Add(this._SHEET_ITEMS);
            this.Controls.Add(this._SET);
            this.Name = "designer_sheet_general";
            this.Size = new System.Drawing.Size(304, 488);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
