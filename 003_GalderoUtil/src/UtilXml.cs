// Component ".Util\UtilXml.cs"
using System;
using System.Xml;

namespace Galdero.Util
{
    public class UtilXml
    {
        /// <summary>
        /// Parses s into a separate XmlDocument and appends a deep copy of its root element under
        /// n. ImportNode is needed because a node can only be appended within the document that
        /// owns it. A null doc or n, or an empty or unparsable s, returns with n unchanged, and
        /// exceptions are logged rather than thrown.
        /// </summary>
        public static void AttachXMLString(string s, XmlDocument doc, XmlElement n)
        {
            try {

                if(n == null)
                {
                    return;
                }
                if(doc == null)
                {
                    return;
                }

                XmlDocument attachdoc = FromString(s);

                if(attachdoc == null)
                {
                    return;
                }

                XmlNode foo = doc.ImportNode(
                        attachdoc.DocumentElement, true);

                if(foo == null)
                {
                    return;
                }

                n.AppendChild(foo);
            }
            catch (System.Exception e) {

                Diag.LogException(e);
            }
        }

        /// <summary>
        /// Returns null for null or empty input and for XML that fails to load, logging the parse
        /// exception. XmlResolver is cleared first, so LoadXml resolves no external DTDs or
        /// entities.
        /// </summary>
        public static XmlDocument FromString(string s)
        {
            try {

                if(s == null || s.Length < 1)
                {
                    return null;
                }
                XmlDocument ret = new XmlDocument();
                ret.XmlResolver = null;
                ret.LoadXml(s);
                return ret;

            } catch (System.Exception e) {
                
                Diag.LogException(e);
                return null;
            }
        }
    }
}
