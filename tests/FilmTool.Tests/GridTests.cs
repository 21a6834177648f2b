using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galdero.Util;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace FilmTool.Tests
{
	// The list section's grid (UltraGridEx over the vendor grid stand-in) listing a document table
	// through the contacts behaviour.
	public class GridTests
	{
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

		static ListGrid Grid(TestStore items)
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
		public void ListSortOrdersRowsThroughTheCellComparer()
		{
			TestStore items = TestStore.New();
			TestStore.Contact(items, "charlie", "10");
			TestStore.Contact(items, "Alpha", "9");
			TestStore.Contact(items, "bravo", "k_grip");
			ListGrid grid = Grid(items);
			CellComparerBase cmp = new CellComparerBase(new TableRoot(new Hashtable { { "k_grip", "Grip" } }), items, null);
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
			TestStore items = TestStore.New();
			Item[] people = new[] { "Dee", "Bo", "Cy", "Al" }.Select(n => TestStore.Contact(items, n, "")).ToArray();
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
	}
}
