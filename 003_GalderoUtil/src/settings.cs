/*
 * Holds application settings as strings in an in-memory Hash. Get looks in that cache first and
 * otherwise falls back to the resource string with the same key, caching any non-empty hit. After
 * SubscribeToDoc, the cache is written into the document's settings part before each save and
 * rebuilt from it after each load.
 */
using System;
using System.Xml;

using Galdero.Util.Doc;

namespace Galdero.Util
{
	public class Settings
	{
		private AppRoot _root;
		private Hash _cache;

		protected Hash Cache
			{
			get { return _cache; }
			}

		// Settings - constr
		public Settings(AppRoot root)
			{
			try
				{
				_root = root;
				_cache = new Hash();
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		public void SubscribeToDoc(DocStoreEvents de)
			{
			try
				{
				// Each call adds another pair of handlers, as += does for events.
				de.OnPreSave  += new DocStoreEvents.DocStoreHandler(this.PreSave);
				de.OnPostLoad += new DocStoreEvents.DocStoreHandler(this.PostLoad);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		// PreSave
		public void PreSave(Object o, DocEventArgs dea)
			{
			try
				{
				// Update our part store
				if (dea == null)
					{ return; }

				DocStore doc = dea.DocStore;
				if (doc == null)
					{ return; }

				XmlElement host_node = doc.MakePart(DocParts.t_settings);
				if (host_node == null)
					{ return; }

				// The whole cache is written, including keys that were filled in from resource
				// fallbacks.
				HashToXML.ToXML(Cache, doc.XMLDoc, host_node);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		// PostLoad
		public void PostLoad(Object o, DocEventArgs dea)
			{
			try
				{
				if (dea == null)
					{ return; }

				DocStore doc = dea.DocStore;

				UpdateSettingsFromDoc(doc);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		protected void UpdateSettingsFromDoc(DocStore doc)
			{
			try
				{
				if (doc == null)
					{ return; }

				// The cache is cleared first, so settings missing from the loaded document are
				// dropped. Every settings part found is then read into the same cache.
				Cache.Clear();

				XmlNodeList nl = doc.FindParts(DocParts.t_settings);
				if (nl == null)
					{ return; }
				foreach (XmlElement node in nl)
					{
					HashToXML.FromXML(node, Cache);
					}
				}
			catch (Exception e)
				{ Diag.LogException(e); return; }
			}


		// ** Settings.Set() / Get()
		//
		// Enum keys are translated to their name and used as the key.

		public void Set(Enum enkey, string val)
			{
			try
				{
				Cache.SafeSetStr(enkey, val);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		// Set
		public void Set(string key, string val)
			{
			try
				{
				Cache.SafeSetStr(key, val);
				}
			catch (Exception e)
				{ Diag.LogException(e); }
			}

		// GetCommaSeparatedList()
		public string[] GetCommaSeparatedList(Enum enkey)
			{
			try
				{
				string raw = this.Get(enkey);
				// Null or "" gives null rather than an empty array.
				if (raw == null || raw == "")
					{ return null; }
				string[] retval = UtilMisc.TrimAndSplitComma(raw);
				return retval;
				}
			catch (Exception e)
				{
				Diag.LogException(e);
				return null;
				}
			}

		// Get()
		public string Get(Enum enkey)
			{
			try
				{
				string key = enkey.ToString();
				return Get(key);
				}
			catch (Exception e)
				{
				Diag.LogException(e);
				return null;
				}
			}

		// Get()
		public string Get(string key)
			{
			// The cache wins even when its value is "", so a key set to "" hides the resource
			// default.
			if (Cache.Contains(key))
				{ return Cache.SafeGetStr(key); }

			string val = _root.ResStr(key);
			if (val != null && val.Length > 0)
				{
				Set(key, val);
				return val;
				}

			// A key found nowhere gives "" rather than null, and it is not cached.
			return "";
			}

		//** Settings.Get() / Set()

		} // end of Settings
}
