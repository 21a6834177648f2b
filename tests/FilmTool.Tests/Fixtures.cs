/*
 * Provides the shared test fixtures. TestStore is a DataStore whose DataSet comes from an inline
 * XSD of a few document tables, and its Contact helper adds contact items. TableRoot resolves
 * resource strings from a caller's Hashtable instead of resource files. TempDir gives each user a
 * fresh scratch folder that is removed with its contents on Dispose. A TestStore is usable only
 * after CreateDS has run, which New does.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Resources;
using Galdero.Util;

namespace FilmTool.Tests
{
	/// <summary>A store over a DataSet read from a schema of the document's shape, as FTDataStore does with schema_ft_10.</summary>
	public class TestStore : DataStore
	{
		/// <summary>
		/// The xs:unique marked msdata:PrimaryKey makes guid_common_10_primkey the primary key of
		/// t_common_10. The nested, repeating list_sheet_10_itembag element becomes a child table
		/// of ft_bdsheet_10 when the DataSet reads this schema.
		/// </summary>
		const string Xsd = @"<xs:schema id='FT10' xmlns='' xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:msdata='urn:schemas-microsoft-com:xml-msdata'>
<xs:element name='FT10' msdata:IsDataSet='true'><xs:complexType><xs:choice minOccurs='0' maxOccurs='unbounded'>
 <xs:element name='t_common_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_primkey' type='xs:string'/>
  <xs:element name='t_common_10_item_type' type='xs:string' minOccurs='0'/>
  <xs:element name='t_common_10_isremoved' type='xs:boolean' minOccurs='0'/>
  <xs:element name='t_common_10_isreadonly' type='xs:boolean' minOccurs='0'/>
  <xs:element name='t_common_10_ispurged' type='xs:boolean' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='t_metakeys_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='t_metakeys_10_key' type='xs:string' minOccurs='0'/>
  <xs:element name='t_metakeys_10_value' type='xs:string' minOccurs='0'/>
  <xs:element name='t_metakeys_10_related_table' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='t_contact_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_dispname' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_job' type='xs:string' minOccurs='0'/>
  <xs:element name='t_contact_10_requires_chaperone' type='xs:boolean' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='ft_bdi_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='ft_bdi_10_name' type='xs:string' minOccurs='0'/>
  <xs:element name='guid_bdi_10_primarycontact' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='ft_schedule_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='ft_schedule_10_start_date' type='xs:dateTime' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 <xs:element name='ft_bdsheet_10'><xs:complexType><xs:sequence>
  <xs:element name='guid_common_10_fkey' type='xs:string' minOccurs='0'/>
  <xs:element name='ft_bdsheet_10_scenes' type='xs:string' minOccurs='0'/>
  <xs:element name='list_sheet_10_itembag' minOccurs='0' maxOccurs='unbounded'><xs:complexType><xs:sequence>
   <xs:element name='guid_list_sheet_10_itembag_item' type='xs:string' minOccurs='0'/></xs:sequence></xs:complexType></xs:element>
 </xs:sequence></xs:complexType></xs:element>
</xs:choice></xs:complexType>
<xs:unique name='t_common_10_key' msdata:PrimaryKey='true'><xs:selector xpath='.//t_common_10'/><xs:field xpath='guid_common_10_primkey'/></xs:unique>
</xs:element></xs:schema>";

		/// <summary>
		/// The store has no tables until CreateDS runs.
		/// </summary>
		public TestStore() : base(null) { }

		public override void CreateDS()
		{
			DataSet ds = new DataSet();
			ds.ReadXmlSchema(new StringReader(Xsd));
			// DS is set from the schema before base.CreateDS runs, so the base works on these
			// tables.
			DS = ds;
			base.CreateDS();
		}

		public static TestStore New()
		{
			// New is the way to get a ready store; the constructor alone leaves DS unset.
			TestStore s = new TestStore();
			s.CreateDS();
			return s;
		}

		public static Item Contact(IDataStore items, string name, string job = null)
		{
			// Keyed by table, then column. The common row records the item type t_contact_10, and
			// the contact row records the display name. The job is set only when it is not null,
			// so Contact(items, "Al") leaves the column unset, while Contact(items, "Al", "")
			// stores an empty string.
			DeepHash d = new DeepHash();
			d.Set("t_common_10", "t_common_10_item_type", "t_contact_10");
			d.Set("t_contact_10", "t_contact_10_dispname", name);
			if (job != null)
				d.Set("t_contact_10", "t_contact_10_job", job);
			return items.NewItemFromDeepHash(d);
		}
	}

	/// <summary>An AppRoot whose culture looks strings up in a table.</summary>
	public class TableRoot : AppRoot
	{
		/// <summary>
		/// The table-backed culture replaces _culture after the base constructor has run.
		/// </summary>
		public TableRoot(Hashtable strings) : base(typeof(TableRoot).Assembly) { _culture = new TableCulture(this, strings); }

		class TableResources : ResourceManager
		{
			readonly Hashtable _strings;
			public TableResources(Hashtable strings) { _strings = strings; }
			/// <summary>
			/// A missing key or a non-string value gives null. The culture argument is ignored, so
			/// one table serves every culture.
			/// </summary>
			public override string GetString(string name, CultureInfo culture) { return _strings[name] as string; }
		}

		class TableCulture : CultureBase
		{
			public TableCulture(AppRoot root, Hashtable strings) : base(root) { _res = new TableResources(strings); }
			public override string GetResourceSetName() { return "table"; }
			protected override void MarkSettings() { }
			/// <summary>
			/// No fallback text is offered for a key the table lacks.
			/// </summary>
			protected override string GetStringFallback(string resource) { return null; }
		}
	}

	/// <summary>A folder of its own under the temp path, deleted with what is in it on Dispose.</summary>
	public sealed class TempDir : IDisposable
	{
		/// <summary>
		/// The GUID in "N" format, 32 hex digits with no hyphens, makes each instance's folder name
		/// unique.
		/// </summary>
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "ft_tests_" + Guid.NewGuid().ToString("N"));

		public TempDir() { Directory.CreateDirectory(Dir); }

		public string File(string name) { return Path.Combine(Dir, name); }

		/// <summary>
		/// The recursive delete removes the files and subfolders along with the folder.
		/// </summary>
		public void Dispose() { Directory.Delete(Dir, true); }
	}
}
