/*
 * Fills the control with a list bar holding one group of six items, each with a Key string and
 * starred text.
 */
namespace Galdero.FilmTool.Designer
{
	// ****************************************************************


	using System.ComponentModel;
	using System.Drawing;
	using System.Windows;
	using System.Windows.Forms;

	using Galdero.Util;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinListBar;


	public class designer_viewbar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The group and its items are locals in InitializeComponent, so other code reaches them
		/// only through this field's Groups and Items. Their Key strings are the handles for
		/// looking them up.
		/// </summary>
		public Infragistics.Win.UltraWinListBar.UltraListBar _LISTBAR;

		// ****************************************************************

		private System.ComponentModel.Container components = null;

		// ****************************************************************

		public designer_viewbar()
		{
			InitializeComponent();
		}


		// ****************************************************************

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

  
		// ****************************************************************

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinListBar.Group ultraListBarGroup1 = new Infragistics.Win.UltraWinListBar.Group(true);
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_METAKEYS_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_PROD_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_SHEETS_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_ITEMS_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_CONTACTS_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			Infragistics.Win.UltraWinListBar.Item _GRIDLISTS_REPORTS_ITEM = new Infragistics.Win.UltraWinListBar.Item();
			this._LISTBAR = new Infragistics.Win.UltraWinListBar.UltraListBar();
			this.SuspendLayout();
			// 
			// _LISTBAR
			// 
			this._LISTBAR.Dock = System.Windows.Forms.DockStyle.Fill;
			_GRIDLISTS_METAKEYS_ITEM.Key = "ts_gridlist_metakeys";
			_GRIDLISTS_METAKEYS_ITEM.Text = "*Show Info";
			_GRIDLISTS_PROD_ITEM.Key = "fts_gridlist_schedules";
			_GRIDLISTS_PROD_ITEM.Text = "*Schedules";
			_GRIDLISTS_SHEETS_ITEM.Key = "fts_gridlist_bd_sheets";
			_GRIDLISTS_SHEETS_ITEM.Text = "*Breakdown Sheets";
			_GRIDLISTS_ITEMS_ITEM.Key = "fts_gridlist_bd_items";
			_GRIDLISTS_ITEMS_ITEM.Text = "*Breakdown Items";
			_GRIDLISTS_CONTACTS_ITEM.Key = "ts_gridlist_contacts";
			_GRIDLISTS_CONTACTS_ITEM.Text = "*Contacts";
			_GRIDLISTS_REPORTS_ITEM.Key = "ts_gridlist_reports";
			_GRIDLISTS_REPORTS_ITEM.Text = "*Reports";
			ultraListBarGroup1.Items.Add(_GRIDLISTS_METAKEYS_ITEM);
			ultraListBarGroup1.Items.Add(_GRIDLISTS_PROD_ITEM);
			ultraListBarGroup1.Items.Add(_GRIDLISTS_SHEETS_ITEM);
			ultraListBarGroup1.Items.Add(_GRIDLISTS_ITEMS_ITEM);
			ultraListBarGroup1.Items.Add(_GRIDLISTS_CONTACTS_ITEM);
			ultraListBarGroup1.Items.Add(_GRIDLISTS_REPORTS_ITEM);
			ultraListBarGroup1.Key = "ts_gridlists_group_lists";
			ultraListBarGroup1.Text = "*Lists";
			this._LISTBAR.Groups.Add(ultraListBarGroup1);
			this._LISTBAR.Location = new System.Drawing.Point(0, 0);
			this._LISTBAR.Name = "_LISTBAR";
			this._LISTBAR.Size = new System.Drawing.Size(128, 416);
			// 
			// designer_viewbar
			// 
			this.Controls.Add(this._LISTBAR);
			this.Name = "designer_viewbar";
			this.Size = new System.Drawing.Size(128, 416);
			this.ResumeLayout(false);
		}
	}
}
