/*
 * Holds an XML document together with its location and document type. NewDocument replaces any
 * content with a root element named after the runtime type and tags it with the doc type
 * attribute. FindParts and MakePart then search for, and append, elements under that root. Both
 * return null when no document or root exists. NeedsAsynchIO is true only for a non-null URI that
 * is not a file URI. Each method catches exceptions and logs them through Diag instead of
 * throwing.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Galdero.Util.Doc
{
	public class DocStore
	{
		public Uri URI;
		public XmlDocument XMLDoc;
		public DocType DocType;
		public DocStore(DocType dt)
		{
			try{
				XMLDoc = null;
				URI = null;
				this.DocType = dt;
			}catch(Exception e){Diag.LogException(e);}
		}
		public DocStore(DocType dt, Uri u)
		{
			try{
				URI = u;
				this.DocType = DocType.t_regular;
			}catch(Exception e){Diag.LogException(e);}
		}
		public DocStore(DocType dt, Uri u, XmlDocument d)
		{
			try{
				this.DocType = dt;
				URI = u;
				XMLDoc = d;
			}catch(Exception e){Diag.LogException(e);}
		}

		public void ClearData()
		{
			try{
				if(XMLDoc == null)
					return;
				XMLDoc.RemoveAll();
				// The document is emptied and then dropped, so FindParts and MakePart return null
				// until NewDocument runs again.
				XMLDoc = null;
			}catch(Exception e){Diag.LogException(e);}
		}

		public void NewDocument()
		{
			try{
				this.ClearData();
				XMLDoc = new XmlDocument();
				// GetType gives the runtime type's full name, so a subclass produces a differently
				// named root.
				XmlElement node = XMLDoc.CreateElement(this.GetType().ToString());
				node.SetAttribute(DocAttrs.t_doctype.ToString(), DocType.ToString());
				XMLDoc.AppendChild(node);
			}catch(Exception e){Diag.LogException(e);}
		}

		public bool NeedsAsynchIO()
		{
			try{
				if(URI == null)
					return false;

				if(URI.IsFile)
					return false;

				return true;
			}catch(Exception e){Diag.LogException(e); return false;}
		}
		public XmlNodeList FindParts(DocParts enpart)
		{
			try{
				return FindParts(enpart.ToString());
			}catch(Exception e){Diag.LogException(e); return null;}
		}
		public XmlNodeList FindParts(string part)
		{
			try{
				if(XMLDoc == null)
					return null;
				XmlElement root = XMLDoc.DocumentElement;
				if(root == null)
					return null;
				// GetElementsByTagName matches descendants at any depth, not only direct children
				// of the root.
				XmlNodeList nl = root.GetElementsByTagName(part);
				return nl;
			}catch(Exception e){Diag.LogException(e); return null;}
		}
		public XmlElement MakePart(DocParts enpart)
		{
			try{
				return MakePart(enpart.ToString());
			}catch(Exception e){Diag.LogException(e); return null;}
		}
		public XmlElement MakePart(string part)
		{
			try{
				if(XMLDoc == null)
					return null;
				if(XMLDoc.DocumentElement == null)
					return null;

				XmlElement ret = XMLDoc.CreateElement(part);
				// New parts always go directly under the root, after any existing children.
				XMLDoc.DocumentElement.AppendChild(ret);
				return ret;
			}catch(Exception e){Diag.LogException(e); return null;}
		}
	}
}
