using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using Galdero.Util;
using Galdero.Util.Layout;
using Galdero.Util.Report;
using DataDynamics.ActiveReports.Export.Pdf;
using Xunit;

namespace FilmTool.Tests
{
	public class ReportEngineTests
	{
		const string Xsd = @"<xs:schema id='FT10' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata'>
<xs:element name='FT10' msdata:IsDataSet='true'><xs:complexType><xs:choice minOccurs='0' maxOccurs='unbounded'>
 <xs:element name='t_common_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_primkey' type='xs:string'/>
  <xs:element name='t_common_10_item_type' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='t_contact_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_dispname' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_job' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
</xs:choice></xs:complexType>
<xs:unique name='t_common_10_key' msdata:PrimaryKey='true'><xs:selector xpath='.//t_common_10'/><xs:field xpath='guid_common_10_primkey'/></xs:unique>
</xs:element></xs:schema>";

		class Store : DataStore
		{
			public Store() : base(null) { }
			public override void CreateDS()
			{
				DataSet ds = new DataSet();
				ds.ReadXmlSchema(new StringReader(Xsd));
				DS = ds;
				base.CreateDS();
			}
		}

		class TableResources : ResourceManager
		{
			readonly Hashtable _strings;
			public TableResources(Hashtable strings) { _strings = strings; }
			public override string GetString(string name, CultureInfo culture) { return _strings[name] as string; }
		}
		class TableCulture : CultureBase
		{
			public TableCulture(AppRoot root, Hashtable strings) : base(root) { _res = new TableResources(strings); }
			public override string GetResourceSetName() { return "table"; }
			protected override void MarkSettings() { }
			protected override string GetStringFallback(string resource) { return null; }
		}
		class TableRoot : AppRoot
		{
			public TableRoot(Hashtable strings) : base(typeof(TableRoot).Assembly)
			{
				CultureInfo c = Thread.CurrentThread.CurrentCulture, ui = Thread.CurrentThread.CurrentUICulture;
				_culture = new TableCulture(this, strings);
				Thread.CurrentThread.CurrentCulture = c;
				Thread.CurrentThread.CurrentUICulture = ui;
			}
		}

		// The contacts in name order, as the program's contact report enumerates them.
		public class ContactList : ReportBase
		{
			public ContactList(AppRoot root, Item report_entry, IDataStore items, SchemaDisp schemadisp, Info info)
				: base(root, report_entry, items, schemadisp, info) { }
			protected override void FigureEnumerator()
			{
				ArrayList guids = ContactsUtil.GetAlphaSortedGuids(UserItems);
				Enumerator = guids == null ? null : guids.GetEnumerator();
			}
		}

		// Page header label (text from its Tag's resource), detail fields bound to item columns, footer page number.
		const string Rpx = @"<?xml version='1.0' encoding='UTF-8'?>
<ActiveReportsLayout Version='3' PrintWidth='9360'><Sections>
 <Section Type='PageHeader' Name='PageHeader' Height='400'>
  <Control Type='AR.Label' Name='Title' Tag='k_title' Caption='Title' Left='0' Top='0' Width='4320' Height='400'/></Section>
 <Section Type='Detail' Name='Detail' Height='300'>
  <Control Type='AR.Field' Name='Name' DataField='t_contact_10_dispname' Left='0' Top='0' Width='2880' Height='300'/>
  <Control Type='AR.Field' Name='Job' DataField='t_contact_10_job' Left='2880' Top='0' Width='2880' Height='300'/></Section>
 <Section Type='PageFooter' Name='PageFooter' Height='300'>
  <Control Type='AR.Field' Name='Page' DataField='CurrentReportPage' Left='0' Top='0' Width='2880' Height='300'/></Section>
</Sections></ActiveReportsLayout>";

		static Info Table(string table, params string[] cols)
		{
			Info t = new Info { ResText = table, Items = new Info[cols.Length] };
			for (int i = 0; i < cols.Length; i++) t.Items[i] = new Info { ResText = cols[i] };
			return t;
		}

		static void Contact(IDataStore items, string name, string job)
		{
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", "t_contact_10");
			d.Set("t_contact_10", "t_contact_10_dispname", name);
			d.Set("t_contact_10", "t_contact_10_job", job);
			items.NewItemFromDeepHash(d);
		}

		[Fact]
		public void AReportRunsOverItsItemsAndExportsTheirValuesAsLaidOut()
		{
			Hashtable strings = new Hashtable();
			strings["k_name"] = "Crew list"; strings["k_title"] = "Crew and cast"; strings["fts_rpx_label_page"] = "Page";
			TableRoot root = new TableRoot(strings);
			Store items = new Store();
			items.CreateDS();
			Contact(items, "Pat Cole", "Gaffer");
			Contact(items, "Ann Lee", "Director");
			SchemaDisp schemadisp = new SchemaDisp(new Info { Items = new[] {
				Table("t_common_10", "guid_common_10_primkey"), Table("t_contact_10", "t_contact_10_dispname", "t_contact_10_job") } });

			ReportBase report = ReportFactoryBase.Create(typeof(ContactList), root, null, items, schemadisp, "k_name", Rpx, (Info)null);
			Assert.NotNull(report);
			Assert.Equal("Crew list", report.Document.Name);
			report.Run(false);

			string pdf = Path.Combine(Path.GetTempPath(), "ReportEngineTests_" + Guid.NewGuid().ToString("N") + ".pdf");
			try {
				PdfExport export = new PdfExport();
				export.Export(report.Document, pdf);
				export.Dispose();
				string text = File.ReadAllText(pdf);
				int title = text.IndexOf("(Crew and cast)"), ann = text.IndexOf("(Ann Lee)"), pat = text.IndexOf("(Pat Cole)");
				Assert.True(title >= 0 && ann > title && pat > ann, text);
				Assert.Contains("(Director)", text);
				Assert.Contains("(Gaffer)", text);
				Assert.Contains("(Page 1)", text);
				Assert.DoesNotContain("(Title)", text);
			}
			finally {
				File.Delete(pdf);
			}
		}
	}
}
