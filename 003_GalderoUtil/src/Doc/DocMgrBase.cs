 /*
  * Holds an application root plus optional configuration and user documents. Subclasses create
  * these documents through the two abstract init methods. FindItem resolves a GUID by searching
  * the user document first and the configuration document second.
  */
 using System;
 using System.Xml.Serialization;

namespace Galdero.Util.Doc
{
	/// <summary>
	/// Generic document manager holding a configuration document
	/// and a user document.
	/// </summary>
	public abstract class DocMgrBase
	{
		protected AppRoot _root;
		protected Document _config_doc;
		protected Document _user_doc;

		public AppRoot Root { get { return _root; } }

		protected AutoBackup _autobackup = null;

		public DocMgrBase(AppRoot root)
		{
			_root = root;
		}

		#region Document Interface

		public Document ConfigDoc { get { return _config_doc; } }
		/// <summary>
		/// The configuration document counts as present whenever it is non-null, even if it is
		/// empty.
		/// </summary>
		public bool HasConfigDoc { get { if (ConfigDoc == null)return false; return true; } }
		public Document UserDoc { get { return _user_doc; } }
		/// <summary>
		/// The user document counts only if it is non-null and not Empty, so FindItem skips an
		/// empty user document.
		/// </summary>
		public bool HasUserDoc { get { if (UserDoc == null)return false; return !(UserDoc.Empty); } }

		/// <summary>
		/// Fetches a stored object by GUID
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public Item FindItem(string guid)
		{
			// The user document is searched first, so its item shadows a configuration item with
			// the same GUID. Any exception is logged and returns null, which looks the same as a
			// miss.
			try
			{
				Item item = null;

				if (HasUserDoc)
				{
					item = UserDoc.Items.GetItem(guid);
					if (item != null)
					{
						return item;
					}
				}
				if (HasConfigDoc)
				{
					item = ConfigDoc.Items.GetItem(guid);
					if (item != null)
					{
						return item;
					}
				}

				return null;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}
		#region abstract

		public abstract void InitUserDoc();
		public abstract void InitConfigDoc();
		#endregion //abstract

		#endregion //Document Interface

		#region AutoBackup Interface

		/// <summary>
		/// Created on first access with this manager, then reused by every later access.
		/// </summary>
		public AutoBackup AutoBackup { get { if (_autobackup == null)_autobackup = new AutoBackup(this); return _autobackup; } }

		#endregion //AutoBackup Interface
	}
}
