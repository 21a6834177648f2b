/*
 * Saves and loads a DocStore, wrapped in DocStoreEvents, synchronously against a local file. Save
 * and Load first call PrepForIO, which rejects a missing store, a missing URI or a non-file URI,
 * and then resets the store to a fresh root-only document. Next they raise the pre event, do the
 * file work through IO, and raise the success event only when the result is null. Failures come
 * back as a Hash built by FileHelper.Err. AppRoot supplies the resource message and the settings
 * value passed to IO.Save.
 */
using System;
using System.IO;
using System.Xml;

namespace Galdero.Util.Doc
{
	public class SyncIO 
	{
		private AppRoot _root = null;
		
		public SyncIO(AppRoot root)
		{
			_root = root;
		}
		
		protected Hash PrepForIO(DocStore docstore)
		{
			if(docstore == null)
				return FileHelper.Err("fts_invalidfile_generic");
			if(docstore.URI == null)
				return FileHelper.Err("fts_invalidfile_generic");
			if(docstore.NeedsAsynchIO())
				return FileHelper.Err("fts_invalidfile_generic");	//Use AsyncIO

			// On save, PreSaveEvent runs after this reset, so SaveReally writes whatever the
			// document holds once that event has run on the fresh root.
			docstore.ClearData();
			docstore.NewDocument();
			return null;
		}
		
		public Hash Save(DocStoreEvents de, bool bBackup, bool bCompress)
		{
			try{
				if(de == null)
					return FileHelper.Err("fts_invalidfile_generic");
				DocStore docstore = de.DocStore;
				Hash hash = PrepForIO(docstore);
				if(hash != null)
					return hash;
				de.PreSaveEvent();
				Hash ret = SaveReally(docstore, bBackup, bCompress);
				// Only a null result counts as success and triggers PostSaveEvent.
				if(ret == null)
					de.PostSaveEvent();
				return ret;
			}catch(Exception e){Diag.LogException(e); return FileHelper.Err("fts_invalidfile_generic", e.Message);}
		}

		protected Hash SaveReally(DocStore docstore, bool bBackup, bool bCompress)
		{
			Hash ret = null;
			try{
				string strFile = UtilMisc.WhackLoopBack(docstore.URI.LocalPath);
				FileInfo file = new FileInfo(strFile);

				// When requested, an existing file is first copied to the same name with .bak
				// appended, overwriting any older backup; for example, data.xml becomes
				// data.xml.bak. The file is then deleted before writing.
				if(file.Exists)
				{
					if(bBackup)
					{	// Make backup copy
						string strBackup = strFile + ".bak";
						file.CopyTo(strBackup, true);
					}
					file.Delete();
				}
				string strRegMsg = _root.ResStr("ts_reg_op_disabled");
				XmlDocument xmldoc = docstore.XMLDoc;
				string strCookie = _root.Settings.Get("ftset_regcookie");
				IO.Save(bCompress, xmldoc, file, strFile, strCookie, strRegMsg);

				
				return null;
			}catch(Exception e){
				Diag.LogException(e);
				ret = FileHelper.Err("fts_invalidfile_generic", e.Message);
				return ret;
			}
		}

		public Hash Load(DocStoreEvents de, bool bDecompress)
		{
			// The elapsed time is logged only when the method reaches its end, so the early
			// returns skip it.
			DateTime StartTime = DateTime.Now;

			if(de == null)
				return FileHelper.Err("fts_invalidfile_generic");
			DocStore docstore = de.DocStore;
			Hash hash = PrepForIO(docstore);

			if(hash != null)
			{
				Diag.LogLine("Exiting SyncIO.Load()");
				return hash;
			}

			de.PreLoadEvent();
			Hash ret = LoadReally(docstore, bDecompress);
			// Success raises PostLoadEvent and failure raises LoadFallbackEvent;
			// FinishedLoadingEvent follows in both cases.
			if(ret == null)
				de.PostLoadEvent();
			else
				de.LoadFallbackEvent();
			de.FinishedLoadingEvent();
			Diag.LogTimeElapsed(StartTime, "SyncIO.Load()");
			return ret;
		}

		public Hash LoadReally(DocStore docstore, bool bDecompress)
		{
			Hash ret = null;
			try{
				string strfile = UtilMisc.WhackLoopBack(docstore.URI.LocalPath);
				FileInfo file = new FileInfo(strfile);

				// A missing file returns fts_file_dne rather than the generic error, and leaves
				// the fresh document from PrepForIO in place.
				if(!file.Exists)
				{
					ret = FileHelper.Err("fts_file_dne");
					return ret;
				}

				XmlDocument temp = docstore.XMLDoc;

				// Passes the store's own XmlDocument reference, which PrepForIO has just reset to
				// a root-only document.
				IO.Open(bDecompress, temp, file, strfile);

				return null;
			}catch(Exception e){
				Diag.LogException(e);
				ret = FileHelper.Err("fts_invalidfile_generic", e.Message);
				return ret;
			}	
		}
	}
}
