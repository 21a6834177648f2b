 /*
  * Keeps one multicast handler list for each document-store stage: pre/post save, pre/post load,
  * load fallback, finished loading, URI change and new document. Each raise method calls its list
  * with this object as sender. Every handler receives the same DocEventArgs, built once in the
  * constructor from the store. Subscribers attach and detach through the events, and the store's
  * code triggers each stage by calling the matching method.
  */
 using System;
 using System.Collections.Generic;
 using System.Windows.Forms;


namespace Galdero.Util.Doc
{
	public class DocStoreEvents
	{
		#region Delegates and Events

		public delegate void DocStoreHandler(object o, DocEventArgs dea);

		private DocStoreHandler _PreSave = null;
		private DocStoreHandler _PostSave = null;
		private DocStoreHandler _PreLoad = null;
		private DocStoreHandler _PostLoad = null;
		private DocStoreHandler _LoadFallback = null;
		private DocStoreHandler _FinishedLoading = null;
		private DocStoreHandler _UriChanged = null;
		private DocStoreHandler _NewDocument = null;

		/// <summary>
		/// These custom accessors store handlers in the private fields. Delegate.Combine appends a
		/// handler. Delegate.Remove drops its last occurrence and leaves the list unchanged if the
		/// handler is absent.
		/// </summary>
		public event DocStoreHandler OnPreSave { add { _PreSave = (DocStoreHandler)Delegate.Combine(_PreSave, value); } remove { _PreSave = (DocStoreHandler)Delegate.Remove(_PreSave, value); } }
		public event DocStoreHandler OnPostSave { add { _PostSave = (DocStoreHandler)Delegate.Combine(_PostSave, value); } remove { _PostSave = (DocStoreHandler)Delegate.Remove(_PostSave, value); } }
		public event DocStoreHandler OnPreLoad { add { _PreLoad = (DocStoreHandler)Delegate.Combine(_PreLoad, value); } remove { _PreLoad = (DocStoreHandler)Delegate.Remove(_PreLoad, value); } }
		public event DocStoreHandler OnPostLoad { add { _PostLoad = (DocStoreHandler)Delegate.Combine(_PostLoad, value); } remove { _PostLoad = (DocStoreHandler)Delegate.Remove(_PostLoad, value); } }
		public event DocStoreHandler OnLoadFallback { add { _LoadFallback = (DocStoreHandler)Delegate.Combine(_LoadFallback, value); } remove { _LoadFallback = (DocStoreHandler)Delegate.Remove(_LoadFallback, value); } }
		public event DocStoreHandler OnFinishedLoading { add { _FinishedLoading = (DocStoreHandler)Delegate.Combine(_FinishedLoading, value); } remove { _FinishedLoading = (DocStoreHandler)Delegate.Remove(_FinishedLoading, value); } }
		public event DocStoreHandler OnUriChanged { add { _UriChanged = (DocStoreHandler)Delegate.Combine(_UriChanged, value); } remove { _UriChanged = (DocStoreHandler)Delegate.Remove(_UriChanged, value); } }
		public event DocStoreHandler OnNewDocument { add { _NewDocument = (DocStoreHandler)Delegate.Combine(_NewDocument, value); } remove { _NewDocument = (DocStoreHandler)Delegate.Remove(_NewDocument, value); } }

		#endregion

		/// <summary>
		/// Read through the shared event args, so it returns null when the constructor could not
		/// build them.
		/// </summary>
		public DocStore DocStore { get { if (_dea == null)return null; return _dea.DocStore; } }

		protected DocEventArgs _dea = null;

		/// <summary>
		/// If building DocEventArgs throws, the exception is logged and _dea stays null. Handlers
		/// then receive null args, and DocStore returns null.
		/// </summary>
		public DocStoreEvents(DocStore docstore)
		{
			try
			{
				DocEventArgs dea = new DocEventArgs(docstore);

				_dea = dea;
			}
			catch (Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// The null check skips raising when no handler is subscribed. An exception thrown by a
		/// handler propagates to the caller and stops any handlers after it.
		/// </summary>
		public void PreSaveEvent()
		{
			if (_PreSave != null)
				_PreSave(this, _dea);
		}
		public void PostSaveEvent()
		{
			if (_PostSave != null)
				_PostSave(this, _dea);
		}
		public void PreLoadEvent()
		{
			if (_PreLoad != null)
				_PreLoad(this, _dea);
		}
		public void PostLoadEvent()
		{
			if (_PostLoad != null)
				_PostLoad(this, _dea);
		}
		public void LoadFallbackEvent()
		{
			if (_LoadFallback != null)
				_LoadFallback(this, _dea);
		}
		public void FinishedLoadingEvent()
		{
			if (_FinishedLoading != null)
				_FinishedLoading(this, _dea);
		}
		public void UriChangedEvent()
		{
			if (_UriChanged != null)
				_UriChanged(this, _dea);
		}
		public void NewDocumentEvent()
		{
			if (_NewDocument != null)
				_NewDocument(this, _dea);
		}
	}
}
