/*
 * Builds an XML document in memory: callers write StartDoc, nested StartElem, Write and EndElem
 * calls, and EndDoc, then Flush and read the text back with ToString.
 */
using System.IO;
using System.Xml;
namespace Galdero.FilmTool.ScriptImport
{
	public class XmlScriptWriter
	{
		protected StringWriter _sw = null;
		protected StringWriter SW
		{
			get
			{
				if(null == _sw)
				{
					_sw = new StringWriter();
				}
				return _sw;
			}
		}
		protected XmlTextWriter _xtw = null;
		protected XmlTextWriter XTW
		{
			get
			{
				if(null == _xtw)
				{
					_xtw = new XmlTextWriter(SW);
				}
				return _xtw;
			}
		}
		public void StartDoc()
		{
			XTW.WriteStartDocument();
		}
		public void EndDoc()
		{
			XTW.WriteEndDocument();
		}
		public void Flush()
		{
			if(null == _xtw)
			{
				return;
			}
			XTW.Flush();
		}
		public void StartElem(string elem)
		{
			XTW.WriteStartElement(elem);
		}
		public void EndElem()
		{
			XTW.WriteEndElement();
		}
		public void Write(string buf)
		{
			XTW.WriteString(buf);
		}
		/// <summary>
		/// Returns null until a write call has created the writer; call Flush first so buffered
		/// output reaches the string.
		/// </summary>
		public override string ToString()
		{
			if(null == _sw)
			{
				return null;
			}
			return _sw.ToString();
		}
	}
}
