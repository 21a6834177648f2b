// Plain stand-in for the report engine, written from the project's callers (not the vendor's code).
// The report itself: its events, data fields, sections and page settings, LoadLayout and Run.
// Run drives the unbound data flow: ReportStart, DataInitialize, FetchData until EOF (the EOF fetch
// is not printed), the Format event of each section per band, ReportEnd; the bands are laid out
// into the pages of Document (Layout.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace DataDynamics.ActiveReports {
	public class ActiveReport : System.ComponentModel.Component {
		public class FetchEventArgs : EventArgs {
			public bool EOF { get; set; }
		}
		public delegate void FetchEventHandler(object sender, FetchEventArgs e);

		public event EventHandler ReportStart;
		public event EventHandler DataInitialize;
		public event FetchEventHandler FetchData;
		public event EventHandler ReportEnd;

		readonly DataDynamics.ActiveReports.Document.Document _document = new DataDynamics.ActiveReports.Document.Document();
		readonly FieldCollection _fields = new FieldCollection();
		readonly SectionCollection _sections = new SectionCollection();
		readonly PageSettings _page_settings = new PageSettings();

		public DataDynamics.ActiveReports.Document.Document Document { get { return _document; } }
		public FieldCollection Fields { get { return _fields; } }
		public SectionCollection Sections { get { return _sections; } }
		public PageSettings PageSettings { get { return _page_settings; } }

		/// <summary>The page being filled; set before each fetch so fields can print it.</summary>
		public int PageNumber { get; internal set; }

		/// <summary>Reads the RPX layout (XML); the data fields are left for the caller to add.</summary>
		public void LoadLayout(System.IO.Stream rpxXml) {
			RpxReader.Read(this, rpxXml);
		}

		/// <summary>Runs the report into Document, one page after another (always synchronous here).</summary>
		public void Run(bool syncDocument) {
			_document.ClearPages();
			PageNumber = 0;
			ReportStart?.Invoke(this, EventArgs.Empty);
			Pager pager = new Pager(this);
			pager.NewPage();
			DataInitialize?.Invoke(this, EventArgs.Empty);
			DataLoop(pager.MakeRoom, pager.Place);
			pager.Finish();
			ReportEnd?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Runs the report as a subreport: its detail bands, one after another, unpaged.</summary>
		internal List<Band> RunRows(int page_number) {
			List<Band> rows = new List<Band>();
			PageNumber = page_number;
			ReportStart?.Invoke(this, EventArgs.Empty);
			DataInitialize?.Invoke(this, EventArgs.Empty);
			DataLoop(null, rows.Add);
			ReportEnd?.Invoke(this, EventArgs.Empty);
			return rows;
		}

		void DataLoop(Action<float> before_fetch, Action<Band> place) {
			if (null == FetchData) return;
			while (true) {
				if (null != before_fetch) before_fetch(DetailHeight());
				FetchEventArgs fea = new FetchEventArgs();
				FetchData(this, fea);
				if (fea.EOF) break;
				for (int i = 0; i < _sections.Count; i++) {
					Section sect = _sections[i];
					if (sect is Detail) place(Band.Format(this, sect));
				}
			}
		}

		float DetailHeight() {
			float h = 0;
			for (int i = 0; i < _sections.Count; i++)
				if (_sections[i] is Detail) h += _sections[i].Height;
			return h;
		}
	}

	/// <summary>Page set-up in inches; paper is Letter unless the layout says otherwise.</summary>
	public class PageSettings {
		Document.Margins _margins = new Document.Margins(1, 1, 1, 1);
		public Document.Margins Margins {
			get { return _margins; }
			set { _margins = value ?? new Document.Margins(1, 1, 1, 1); }
		}
		public float Gutter { get; set; }
		internal float PaperWidth = 8.5F;
		internal float PaperHeight = 11F;
	}

	public class FieldCollection : IEnumerable {
		readonly List<Field> _list = new List<Field>();
		public int Count { get { return _list.Count; } }
		public bool Contains(string name) { return null != Find(name); }
		public int Add(string name) {
			_list.Add(new Field { Name = name });
			return _list.Count - 1;
		}
		public Field this[int i] { get { return _list[i]; } }
		public IEnumerator GetEnumerator() { return _list.GetEnumerator(); }
		internal Field Find(string name) {
			foreach (Field f in _list)
				if (string.Equals(f.Name, name, StringComparison.Ordinal)) return f;
			return null;
		}
	}

	/// <summary>A data field (not a layout control): text boxes bound to its Name show its Value.</summary>
	public class Field {
		public string Name { get; set; }
		public object Tag { get; set; }
		public object Value { get; set; }
	}
}
