// Component ".Util\ItemsToXml.cs"
using Galdero.Compress;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;

namespace Galdero.Util
{
	/// <summary>
	/// Moves data stores between XML and objects. ToXML asks the store for its own XML text and
	/// attaches it under a given element. FromXML takes an element's inner XML and passes it to
	/// FromXMLString, which decodes it as base64 and reads it back with a SOAP formatter limited by
	/// StoreBinder. The two directions report failure differently: writing returns a status Hash
	/// that is null on success, and reading returns null on any failure.
	/// </summary>
	public class ItemsToXml
	{
        public static Hash ToXML(IDataStore items, XmlDocument xmldoc, XmlElement n)
        {
            Hash status;

            string s = items.ToXML(out status);

            // A non-null status from the store is an error report and is passed up unchanged; null
            // means success here as well.
            if(status != null)
            {
                return status;
            }

            // A clean status with no text still counts as failure, so the caller gets a fresh
            // status carrying a parse-error entry instead of null.
            if(s == null || s.Length < 1)
            {
                Diag.LogWarning("empty string returned from ToXML(), but status is clean");
                status = new Hash();
                status.SafeSetStr("ts_filestatus_file_err", "fts_xml_parse_err");
                return status;
            }

            UtilXml.AttachXMLString(s, xmldoc, n);

            return null;
        }

        public static IDataStore FromXML(XmlElement elem)
        {
            if(elem == null)
            {
                return null;
            }

            string s = elem.InnerXml;

            if(s.Length == 0)
            {
                return null;
            }

            return FromXMLString(s);
        }

        public static IDataStore FromXMLString(string s)
        {
            MemoryStream stream = null;
            try {

                if(s == null || s.Length < 1)
                {
                    return null;
                }

                // Malformed base64 throws, and the catch below turns that into a null result.
                byte[] bytes = System.Convert.FromBase64String(s);

                if(bytes == null || bytes.Length < 1)
                {
                    return null;
                }


                IFormatter formatter = new SoapFormatter();
                formatter.Binder = new StoreBinder();

                stream = new MemoryStream(bytes);

                // The as-cast yields null when the root object isn't a data store, so callers see
                // the same null as for a failed read.
                IDataStore store = formatter.Deserialize(stream) as IDataStore;
                
                    return store;
            

            }
            catch (System.Exception e) {
                
                Diag.LogException(e);
                return null;

            } finally {
                if(stream != null)
                {
                    stream.Close();
                }
            }
        }

        // Only data store types may be read back: any other type named in the stream stops the
        // read before an object of it is made.
        class StoreBinder : SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                System.Type t = System.Type.GetType(typeName + ", " + assemblyName);
                // A type name that can't be resolved gives null here and is rejected the same way
                // as a non-store type.
                if(t == null || !typeof(IDataStore).IsAssignableFrom(t))
                {
                    throw new SerializationException(typeName);
                }
                return t;
            }
        }
    }
}
