using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Galdero.Util;
using Galdero.Util.Layout;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace FilmTool.Tests
{
	// The list section's grid (UltraGridEx over the vendor grid stand-in) listing a document table
	// through the contacts behaviour, and the section's tab control.
	public class GridTests
	{
		const string Xsd = @"<xs:schema id='FT10' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata'>
<xs:element name='FT10' msdata:IsDataSet='true'><xs:complexType><xs:choice minOccurs='0' maxOccurs='unbounded'>
 <xs:element name='t_common_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_primkey' type='xs:string'/>
  <xs:element name='t_common_10_item_type' type='xs:string' minOccurs='0'/>
  <xs:element name='t_common_10_isremoved' type='xs:boolean' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='t_contact_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_dispname' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_job' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
</xs:choice></xs:complexType>
<xs:unique name='t_common_10_key' msdata:PrimaryKey='true'><xs:selector xpath='.//t_common_10'/><xs:field xpath='guid_common_10_primkey'/></xs:unique>
</xs:element></xs:schema>";

		class Store : DataStore
		{
			public Store() : base(null) { CreateDS(); }
			public override void CreateDS()
			{
				DataSet ds = new DataSet();
				ds.ReadXmlSchema(new StringReader(Xsd));
				DS = ds;
				base.CreateDS();
			}
		}

		// The contacts behaviour reading the store the view manager would hand it.
		class Contacts : ContactBehavior
		{
			readonly IDataStore _items;
			public Contacts(IDataStore items) { _items = items; }
			protected override IDataStore UserItems { get { return _items; } }
		}

		// A click as Windows Forms delivers it: move, press, release, click.
		class ListGrid : UltraGridEx
		{
			public void ClickAt(Point p)
			{
				OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
				OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
				OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0));
				OnClick(EventArgs.Empty);
			}
		}

		class TableResources : ResourceManager
		{
			public override string GetString(string name, CultureInfo culture) { return name == "k_grip" ? "Grip" : null; }
		}
		class TableCulture : CultureBase
		{
			public TableCulture(AppRoot root) : base(root) { _res = new TableResources(); }
			public override string GetResourceSetName() { return "table"; }
			protected override void MarkSettings() { }
			protected override string GetStringFallback(string resource) { return null; }
		}
		class TableRoot : AppRoot
		{
			public TableRoot() : base(typeof(TableRoot).Assembly)
			{
				CultureInfo c = Thread.CurrentThread.CurrentCulture, ui = Thread.CurrentThread.CurrentUICulture;
				_culture = new TableCulture(this);
				Thread.CurrentThread.CurrentCulture = c;
				Thread.CurrentThread.CurrentUICulture = ui;
			}
		}

		class Exporter : ExportGridXlsDlg
		{
			public Exporter(AppRoot root, IDataStore items, UltraGridEx grid) : base(root, items, null, grid) { }
			public Hash Export(string file) { return DoExport(file); }
		}

		class Mgr : ViewMgrBase
		{
			public Mgr(AppRoot root) : base(root, null) { }
			public override void Init(IDataStore items, IDataStore config_items, InfoSetLayout menu_layout, InfoSetLayout contextmenu_layout, InfoSetLayout toolbar_layout, InfoSetLayout schemadisp_layout) { }
			public override ViewPaneInfo ViewPaneInfo { get { return null; } }
			public override long ActivePaneID { get { return 0; } }
			public override IViewPaneDispatch UI_Dispatch { get { return null; } }
			public override IRoutedUITests UITests { get { return null; } }
		}

		static Item Contact(IDataStore items, string name, string job)
		{
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", "t_contact_10");
			d.Set("t_contact_10", "t_contact_10_dispname", name);
			d.Set("t_contact_10", "t_contact_10_job", job);
			return items.NewItemFromDeepHash(d);
		}

		static ListGrid Grid(Store items)
		{
			ListGrid grid = new ListGrid();
			grid.Size = new Size(300, 200);
			grid.Behavior = new Contacts(items);
			grid.DataSource = items.RawDS.Tables["t_contact_10"];
			return grid;
		}

		static string[] Shown(UltraGridEx grid, string key)
		{
			return Enumerable.Range(0, grid.Rows.VisibleRowCount).Select(i => grid.Rows.GetRowAtVisibleIndex(i).Cells[key].Text).ToArray();
		}

		static Point PointOf(UltraGridEx grid, UltraGridRow row)
		{
			for (int y = 0; y < grid.Height; y++) {
				Point p = new Point(10, y);
				Infragistics.Win.UIElement e = grid.DisplayLayout.UIElement.ElementFromPoint(p);
				while (e != null && !(e is RowUIElement)) e = e.Parent;
				if (e != null && ((RowUIElement)e).Row == row) return p;
			}
			throw new InvalidOperationException("row not shown");
		}

		[Fact]
		public void RowsFollowTheBoundTableAndMapToTheirItems()
		{
			Store items = new Store();
			Item pat = Contact(items, "Pat", "Grip");
			ListGrid grid = Grid(items);
			Assert.Equal(1, grid.Rows.Count);
			Assert.Same(pat, grid.ItemFromRow(grid.RowFromItem(pat)));

			Item lee = Contact(items, "Lee", "Gaffer");
			Assert.Equal(2, grid.Rows.Count);
			Assert.Same(lee, grid.ItemFromRow(grid.RowFromGuid(lee.GUID)));
			lee.SetAttr("t_contact_10", "t_contact_10_job", "Best boy");
			Assert.Equal("Best boy", grid.RowFromItem(lee).Cells["t_contact_10_job"].Text);

			grid.DataSource = null;
			Assert.Equal(0, grid.Rows.Count);
		}

		[Fact]
		public void ListSortOrdersRowsThroughTheCellComparer()
		{
			Store items = new Store();
			Contact(items, "charlie", "10");
			Contact(items, "Alpha", "9");
			Contact(items, "bravo", "k_grip");
			ListGrid grid = Grid(items);
			CellComparerBase cmp = new CellComparerBase(new TableRoot(), items, null);
			foreach (UltraGridColumn col in grid.DataBand.Columns) col.SortComparer = cmp;

			grid.DataBand.Columns["t_contact_10_dispname"].SortIndicator = SortIndicator.Ascending;
			Assert.Equal(new[] { "Alpha", "bravo", "charlie" }, Shown(grid, "t_contact_10_dispname"));

			// Texts that start with digits compare as numbers; resource keys compare by their text.
			grid.DataBand.SortedColumns.Clear();
			grid.DataBand.SortedColumns.Add("t_contact_10_job", false);
			Assert.Equal(new[] { "9", "10", "k_grip" }, Shown(grid, "t_contact_10_job"));
			grid.DataBand.SortedColumns.Add("t_contact_10_job", true);
			Assert.Equal(new[] { "k_grip", "10", "9" }, Shown(grid, "t_contact_10_job"));
		}

		[Fact]
		public void SelectionFollowsClicksAndIsReadBackInDisplayOrder()
		{
			Store items = new Store();
			Item[] people = new[] { "Dee", "Bo", "Cy", "Al" }.Select(n => Contact(items, n, "")).ToArray();
			ListGrid grid = Grid(items);
			grid.DataBand.Columns["t_contact_10_dispname"].SortIndicator = SortIndicator.Ascending;

			// A click on a row selects it and makes it the active item.
			grid.ClickAt(PointOf(grid, grid.RowFromItem(people[2])));
			Assert.Same(people[2], grid.ActiveItem);
			Assert.Equal(new[] { people[2].GUID }, grid.GetSelectedItemGuids());

			// Selected GUIDs come back in on-screen order; the row after the last one is offered next.
			grid.SelectGuids(new[] { people[2].GUID, people[3].GUID, "unknown" });
			bool canremove, cancopy;
			UltraGridRow next;
			Assert.Equal(new[] { people[3].GUID, people[2].GUID }, grid.GetSelectedItemGuids(out canremove, out cancopy, out next));
			Assert.Same(grid.RowFromItem(people[0]), next);

			// A click below the rows clears the selection; a hidden row is never selected.
			grid.ClickAt(new Point(10, grid.Height - 2));
			Assert.Null(grid.GetSelectedItemGuids());
			grid.RowFromItem(people[1]).Hidden = true;
			grid.SelectGuids(new[] { people[1].GUID });
			Assert.Equal(0, grid.Selected.Rows.Count);
		}

		[Fact]
		public void QuickFindHidesRowsWhoseTextDoesNotMatch()
		{
			Store items = new Store();
			Contact(items, "Pat", "Grip");
			Contact(items, "Lee", "Gaffer");
			Contact(items, "Ray", "Rigger");
			ListGrid grid = Grid(items);
			grid.EnableFindFilter = true;
			grid.AssureConcatCol();
			for (int i = 0; i < grid.Rows.Count; i++)
				grid.Rows[i].Cells["ts_concat_col"].Value = grid.Rows[i].Cells["t_contact_10_dispname"].Text + " " + grid.Rows[i].Cells["t_contact_10_job"].Text + " ";
			grid.SelectGuid(grid.GuidFromRow(grid.Rows[0]));

			grid.SetFindFilter("  RI ");
			Assert.Equal(new[] { "Pat", "Ray" }, Shown(grid, "t_contact_10_dispname"));
			Assert.Equal(2, grid.Rows.FilteredInRowCount);
			Assert.Equal(0, grid.Selected.Rows.Count);
			grid.SetFindFilter("zz");
			Assert.Equal(0, grid.Rows.VisibleRowCount);
			grid.SetFindFilter("");
			Assert.Equal(3, grid.Rows.VisibleRowCount);
		}

		[Fact]
		public void ExcelExportWritesTheShownColumnsAsDisplayText()
		{
			Store items = new Store();
			Item pat = Contact(items, "Pat", "k_grip");
			ListGrid grid = Grid(items);
			grid.DataBand.Columns["guid_common_10_fkey"].Hidden = true;
			string file = Path.Combine(Path.GetTempPath(), "ft_grid_" + Guid.NewGuid().ToString("N") + ".xls");
			try {
				Assert.Null(new Exporter(new TableRoot(), items, grid).Export(file));
				string xml = File.ReadAllText(file);
				Assert.Contains(">Grip<", xml);
				Assert.Contains(">Pat<", xml);
				Assert.DoesNotContain(pat.GUID, xml);
			} finally { File.Delete(file); }
		}

		[Fact]
		public void AddingATabToASectionPutsItsPageInTheSectionsTabControl()
		{
			Mgr mgr = new Mgr(new TableRoot());
			Dockable section = new Dockable(null, mgr);
			section.Init(null);
			GridListTabBase lists = new GridListTabBase(null, mgr);
			section.AddTab(lists);
			lists.Init();
			lists.InitTabPage();
			section.FocusTab(0);   // as SlabsBase.ActivateTab does once the tab is made

			Infragistics.Win.UltraWinTabControl.UltraTabPageControl page = lists.TabWrapper.TabPage;
			Assert.Same(lists.TabWrapper.TabControl, page.Parent);
			Assert.Same(section.Ctrl, page.Parent.Parent.Parent);
			Assert.Same(page, lists.Ctrl.Parent);
			Assert.Same(lists.TabWrapper, lists.TabWrapper.TabControl.ActiveTab);
			Assert.Equal(1, section.TabCount);
			Assert.Equal(0, section.TabIdx(lists.ViewPaneInfo.StrViewPaneType));

			section.RemoveTab(lists);
			Assert.Null(page.Parent);
			Assert.Equal(0, section.TabCount);
		}
	}
}
