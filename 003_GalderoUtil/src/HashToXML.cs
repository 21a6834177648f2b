/*
 * Writes a dictionary's entries as child elements of an XML node, with each key and value held as
 * attributes named after the HASHXML members, and reads them back. Both directions return null on
 * success and the Hash built by FileHelper.Err when a required argument is null.
 */
using System;
using System.Collections;
using System.Xml;

namespace Galdero.Util
{
	public class HashToXML
	{
		private enum HASHXML { entry, key, val }
		
		public static Hash ToXML(Hash h, XmlDocument xmldoc, XmlElement n)
		{
			IDictionaryEnumerator ienum = h.GetDictEnumerator();
			return ToXML(ienum, xmldoc, n);
		}

		public static Hash ToXML(Hashtable h, XmlDocument xmldoc, XmlElement n)
		{
			IDictionaryEnumerator ienum = h.GetEnumerator();
			return ToXML(ienum, xmldoc, n);
		}
		
		/// <summary>
		/// Keys and values are cast to string. Any other type throws out of this method, and the
		/// entries written before it stay appended.
		/// </summary>
		public static Hash ToXML(IDictionaryEnumerator ienum, XmlDocument xmldoc, XmlElement n)
		{
            if (ienum == null || n == null || xmldoc == null)
                return FileHelper.Err("fts_xml_parse_err");

			string se = HASHXML.entry.ToString();
			string sk = HASHXML.key.ToString();
			string sv = HASHXML.val.ToString();
					
			while (ienum.MoveNext())
			{
				XmlElement xe = xmldoc.CreateElement(se);
			   	xe.SetAttribute(sk, (string)ienum.Key);
	            xe.SetAttribute(sv, (string)ienum.Value);
				n.AppendChild(xe);
			}
			return null;
		}


		public static Hash FromXML(XmlElement elem, Hash h)
		{
			return FromXML(elem, h.AsDictionary());
		}

		/// <summary>
		/// GetElementsByTagName matches entry elements at any depth below elem. Entries go straight
		/// into the dictionary: a key already present keeps its old value, and a missing attribute
		/// reads as an empty string.
		/// </summary>
		public static Hash FromXML(XmlElement elem, IDictionary h)
		{
			if (elem == null) return FileHelper.Err("fts_xml_parse_err");
			string sk = HASHXML.key.ToString();
			string sv = HASHXML.val.ToString();
			string se = HASHXML.entry.ToString();

			if (h == null)
				h = new Hashtable();

			XmlNodeList nl = elem.GetElementsByTagName(se);
			foreach (XmlElement xe in nl)
			{
				string key = xe.GetAttribute(sk);
				string val = xe.GetAttribute(sv);
				if (!h.Contains(key))
					h.Add(key, val);
			}

			return null;
		}
	}
}
