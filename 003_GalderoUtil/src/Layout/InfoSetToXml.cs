/*
 * Converts layout descriptions between XML text and object trees with XmlSerializer, and keeps
 * them with a document. InfoSetToXml serializes an InfoSet into a document element and reads one
 * back from an element, a string, a file or a TextReader; every read path ends in FromTextReader.
 * Info is the serializable tree node: it nests child Info items and string attributes, and can
 * clone itself or round-trip to a string. InfoSetLayout holds one InfoSet per named document part;
 * it saves the set on the pre-save event and reloads it after load, falling back to factory XML
 * from culture resources when the part is absent. SchemaDisp indexes an Info tree into table and
 * column lookups that are built on first use.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Galdero.Util.Layout
{
    public class InfoSetToXml
    {
        // return an error on error
        static public Hash ToXML(InfoSet infoset, XmlDocument xmldoc, XmlElement n)
        {
            try {
                if (null == infoset || null == n || null == xmldoc) {
                    return FileHelper.Err("fts_xml_parse_err");
                }

                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);

                XmlSerializer ser = new XmlSerializer(infoset.GetType());

                ser.Serialize(sw, infoset);

                UtilXml.AttachXMLString(sb.ToString(), xmldoc, n);

                sw.Close();

                return null;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Parses the element's InnerXml, which is the markup of its children without the element's
        /// own tag. A null element, or one with no inner markup, yields null without parsing.
        /// </summary>
        static public InfoSet FromXML(XmlElement elem)
        {
            try {
                if (null == elem) {
                    return null;
                }

                string s = elem.InnerXml;
                if (0 == s.Length) {
                    return null;
                }

                return  FromXMLString(s);
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Null or empty text returns null before any reader is made; otherwise the text is wrapped
        /// in a StringReader and parsed by FromTextReader.
        /// </summary>
        static public InfoSet FromXMLString(string s)
        {
            try {
                if (null == s || s.Length < 1) {
                    return null;
                }

                StringReader sr = new StringReader(s);
                return FromTextReader(sr);
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// An empty path or a file that does not exist returns null without an exception being
        /// logged. The reader opened here is closed by FromTextReader's finally block, not by this
        /// method.
        /// </summary>
        static public InfoSet FromXMLFile(string fullpath)
        {
            try {
                if (null == fullpath || fullpath.Length < 1) {
                    return null;
                }

                // has to exist
                if (false == File.Exists(fullpath)) {
                    return null;
                }

                TextReader tr = File.OpenText(fullpath);
                return FromTextReader(tr);
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Takes ownership of the reader: it is closed in finally whether deserialization succeeds
        /// or fails. Always deserializes as InfoSet, so malformed XML or a root element that does
        /// not map to InfoSet raises an exception that is logged and turned into null.
        /// </summary>
        static public InfoSet FromTextReader(TextReader tr)
        {
            try {
                if (null == tr) {
                    return null;
                }

                XmlSerializer ser = new XmlSerializer(typeof(InfoSet));
                XmlTextReader xr = new XmlTextReader(tr);
                // With no resolver, external resources that the input names, such as a DTD or
                // external entities, are not fetched while reading.
                xr.XmlResolver = null;
                InfoSet ret = ser.Deserialize(xr) as InfoSet;
                return ret;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            } finally {
                if (null != tr) {
                    tr.Close();
                }
            }
        }

    }

    /// <summary>
    /// One node of the layout tree. Because of the XmlElement names, children are written as
    /// repeated Info elements and attributes as repeated Attr elements directly inside this node,
    /// with no wrapping array element. The remaining string fields are written as XML attributes.
    /// </summary>
    [XmlRoot(Namespace="Galdero.Info", IsNullable=false)]
	public class Info : System.ICloneable
	{
        [XmlElement("Info")]
        public Info[] Items;

        [XmlElement("Attr")]
        public StringAttr[] Attrs;

        [XmlAttribute()]
        public string ResImg;

        [XmlAttribute()]
        public string ResText;

        [XmlAttribute()]
        public string Cmd;

        [XmlAttribute()]
        public string IsCustomCreate;

        [XmlAttribute()]
        public string IsCustomIdle;

        /// <summary>
        /// Attrs is copied element by element through each StringAttr's Clone, and each non-null
        /// string field is copied; null fields stay null. Items is shared, so the clone and the
        /// original point at the same child array, and a change to one element is seen through
        /// both.
        /// </summary>
        public object Clone()
        {
            Info ret = new Info();
            // *Do not* copy Items
            ret.Items = this.Items;
            if (null != this.Attrs) {
                StringAttr[] attrs = new StringAttr[Attrs.Length];
                for (int i = 0; i < Attrs.Length; i++) {
                    attrs[i] = (StringAttr)(this.Attrs[i].Clone());
                }
                ret.Attrs = attrs;
            }
            if (null != ResImg) {
                ret.ResImg = string.Copy(ResImg);
            }
            if (null != ResText) {
                ret.ResText = string.Copy(ResText);
            }
            if (null != Cmd) {
                ret.Cmd = string.Copy(Cmd);
            }
            if (null != IsCustomCreate) {
                ret.IsCustomCreate = string.Copy(IsCustomCreate);
            }
            if (null != IsCustomIdle) {
                ret.IsCustomIdle = string.Copy(IsCustomIdle);
            }
            return ret;
        }

        /// <summary>
        /// Serializes this node by its runtime type into XML text that FromString can read back.
        /// Any failure is logged and gives an empty string, not null.
        /// </summary>
        public override string ToString()
        {
            try {
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);

                XmlSerializer ser = new XmlSerializer(GetType());

                ser.Serialize(sw, this);

                string ret = sb.ToString();

                sw.Close();
                return ret;
            } catch (Exception e) {
                Diag.LogException(e);
                return "";
            }
        }
        /// <summary>
        /// Parses a single Info with external resolution disabled, as FromTextReader does. Empty
        /// input or a parse failure returns null.
        /// </summary>
        static public Info FromString(string s)
        {
            try {
                if (null == s || s.Length < 1) {
                    return null;
                }

                StringReader sr = new StringReader(s);
                XmlSerializer ser = new XmlSerializer(typeof(Info));
                XmlTextReader xr = new XmlTextReader(sr);
                xr.XmlResolver = null;
                Info ret = ser.Deserialize(xr) as Info;

                sr.Close();
                return ret;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
    }

	/// <summary>
	/// Owns the InfoSet for one named document part. The Subscribe methods attach PreSave, PostLoad
	/// and LoadFallback to a document's store events. Until a load event has run, _infoset is null
	/// and GetBaseInfo returns null.
	/// </summary>
	public class InfoSetLayout
	{
        private AppRoot _root = null;
        private InfoSet _infoset = null;
        /// <summary>
        /// _factory_res names the resource whose .xml text LoadFallback parses. _docpart is the
        /// part name used both to write this layout into the document and to find it there.
        /// </summary>
        private string _factory_res;
        private string _docpart;
        public InfoSetLayout(AppRoot root, string factory_res, string docpart)
        {
            try {
                Ctor(root, factory_res, docpart);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        public InfoSetLayout(AppRoot root, string factory_res, Doc.DocParts docpart)
        {
            try {
                Ctor(root, factory_res, docpart.ToString());
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Shared body of both constructors. It only stores the arguments, so nothing is parsed
        /// until a load event arrives.
        /// </summary>
        protected void Ctor(AppRoot root, string factory_res, string docpart)
        {
            try {
                this._root = root;
                _infoset = null;
                this._factory_res = factory_res;
                this._docpart = docpart;
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        virtual public void SubscribeToDocSave(Doc.DocStoreEvents de)
        {
            try {
                if (null == de) {
                    return;
                }
                de.OnPreSave += new Doc.DocStoreEvents.DocStoreHandler(PreSave);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        virtual public void SubscribeToDocLoad(Doc.DocStoreEvents de)
        {
            try {
                if (null == de) {
                    return;
                }
                de.OnPostLoad += new Doc.DocStoreEvents.DocStoreHandler(PostLoad);
                de.OnLoadFallback += new Doc.DocStoreEvents.DocStoreHandler(LoadFallback);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Load handlers are attached before the save handler. Subscribing to the same event source
        /// twice attaches every handler twice.
        /// </summary>
        virtual public void SubscribeToDoc(Doc.DocStoreEvents de)
        {
            try {
                if (null == de) {
                    return;
                }
                SubscribeToDocLoad(de);
                SubscribeToDocSave(de);
            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Writes the current InfoSet into the element returned by ds.MakePart. When no set is
        /// loaded, nothing is written, so the saved document gets no part for this layout. The Hash
        /// returned by ToXML is ignored.
        /// </summary>
        virtual public void PreSave(object o, Doc.DocEventArgs dea)
        {
            try {
                if (null == dea) {
                    return;
                }
                Doc.DocStore ds = dea.DocStore;

                if (null == ds) {
                    return;
                }

                if (null == this._infoset) {
                    return;
                }

                XmlElement me = ds.MakePart(_docpart);
                if (null == me) {
                    return;
                }

                InfoSetToXml.ToXML(_infoset, ds.XMLDoc, me);
            } catch (Exception e) {
                Diag.LogException(e);             
            }
        }
        /// <summary>
        /// Clears the current set, then parses only the first element found under the part name;
        /// later elements with that name are ignored. If the document has no such part, the factory
        /// layout is loaded instead. A part that exists but fails to parse leaves _infoset null and
        /// does not fall back.
        /// </summary>
        virtual public void PostLoad(object o, Doc.DocEventArgs dea)
        {
            try {
                if (null == dea) {
                    return;
                }
                Doc.DocStore ds = dea.DocStore;
                if (null == ds) {
                    return;
                }
                _infoset = null;
                XmlNodeList nl = ds.FindParts(this._docpart);

                if (null == nl || nl.Count < 1) {
                    LoadFallback(o, dea);
                    return;
                }

                foreach (XmlElement n in nl) {
                    _infoset = InfoSetToXml.FromXML(n);
                    break;
                }

            } catch (Exception e) {
                Diag.LogException(e);
            }
        }
        /// <summary>
        /// Loads the factory layout from the culture resource named by _factory_res, fetched with
        /// the ".xml" argument. An empty resource throws inside the try, so it is logged like a
        /// parse failure. In every failure case _infoset ends up null.
        /// </summary>
        virtual public void LoadFallback(object o, Doc.DocEventArgs dea)
        {
            _infoset = null;

            try {
                string s = _root.Culture.GetString(_factory_res, ".xml");
                if (null == s || s.Length < 1) {
                    // lethal error
                    throw new Exception("Cannot load factory settings.  (Assembly is missing embedded resources).");
                }
                _infoset = InfoSetToXml.FromXMLString(s);
            } catch (Exception e) {
                Diag.LogException(e);
                _infoset = null;
            }
        }
        /// <summary>
        /// Searches only the top-level items, in order, and returns the first whose ResText equals
        /// res under ordinal, case-sensitive string comparison. Nested items are never searched.
        /// Returns null when nothing is loaded or nothing matches.
        /// </summary>
        public Info GetBaseInfo(string res)
        {
            try {
                if (null == this._infoset) {
                    return null;
                }
                if (null == this._infoset.Items) {
                    return null;
                }
                for (int i = 0; i < this._infoset.Items.GetLength(0); i++) {
                    Info info = _infoset.Items[i];
                    if (info.ResText == res) {
                        return info;
                    }
                }
                return null;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
	}
    /// <summary>
    /// Indexes an Info tree two levels deep. Each top-level item is a table keyed by its ResText,
    /// and each of its children is a column keyed by the table name and the child's ResText. The
    /// indexes are filled the first time Hash or Deep is read, and only once because of _built.
    /// </summary>
    public class SchemaDisp
    {
        Hash _hash = null; // string table -> Info that represents the table
        DeepHash _deep = null; // string table -> string col -> Info about the col
        /// <summary>
        /// Whichever of Hash or Deep is read first calls InitTables, which creates both maps and
        /// fills them together.
        /// </summary>
        protected Hash Hash {
            get {
                if (null == _hash) {
                    InitTables();
                }
                return _hash;
            }
        }
        protected DeepHash Deep {
            get {
                if (null == _deep) {
                    InitTables();
                }
                return _deep;
            }
        }
        protected void InitTables()
        {
            if (null == _deep) {
                _deep = new DeepHash();
            }
            if (null == _hash) {
                _hash = new Hash();
            }
            BuildInfo();
        }
        private Info _info;
        public Info Info {
            get {
                return _info;
            }
        }

        public SchemaDisp(Info info)
        {
            this._info = info;
        }
        protected bool _built = false;
        /// <summary>
        /// Both names must be non-empty, or null is returned without building the index. The result
        /// is the column Info that BuildInfo stored; the as cast turns any non-Info value into
        /// null.
        /// </summary>
        public Info GetInfo(string strtable, string strcol)
        {
            try {
                if (null == strtable || strtable.Length < 1) {
                    return null;
                }
                if (null == strcol || strcol.Length < 1) {
                    return null;
                }

                return Deep.Get(strtable, strcol) as Info;
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        public Info GetInfo(string strtable)
        {
            try {
                if (null == strtable || strtable.Length < 1) {
                    return null;
                }
                return (Info) Hash.SafeGetObj(strtable);
            } catch (Exception e) {
                Diag.LogException(e);
                return null;
            }
        }
        /// <summary>
        /// Items that are null or have an empty ResText are skipped along with all their children.
        /// A table with no children is still stored in _hash. Example: an item with ResText Orders
        /// and children Id and Total gives a _hash entry for Orders and _deep entries for (Orders,
        /// Id) and (Orders, Total).
        /// </summary>
        protected void BuildInfo()
        {
            if (_built) {
                return;
            }
            foreach (Info info in Info.Items) {
                if (null == info) {
                    continue;
                }
                string table = info.ResText;
                if (null == table || table.Length < 1) {
                    continue;
                }
                _hash.SafeSetObj(table, info);
                if (null == info.Items) {
                    continue;
                }

                foreach (Info col in info.Items) {
                    if (null == col) {
                        continue;
                    }
                    string column = col.ResText;
                    if (null == column || column.Length < 1) {
                        continue;
                    }

                    _deep.Set(table, column, col);
                }
            }
            _built = true;
        }
    }

	/// <summary>
	/// Collection class that holds Info objects
	/// </summary>
    [XmlRoot("InfoSet", Namespace="Galdero.Info", IsNullable=false)]
    public class InfoSet
	{
        /// <summary>
        /// Top-level items serialize as repeated Info elements directly under the InfoSet root, in
        /// the same namespace that Info declares.
        /// </summary>
        [XmlElement("Info")]
        public Info[] Items;
    }
}
