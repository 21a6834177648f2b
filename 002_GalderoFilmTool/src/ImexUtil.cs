/*
 * Imports an IMEX file. It reads the whole file into a string and runs ImexParser on it with a
 * progress messenger. The parser's result is returned unchanged. An error Hash is returned when
 * root or fname is missing, the file does not exist or is empty, or an exception occurs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galdero.Util;

namespace Galdero.FilmTool
{
   public class ImexUtil
   {
      protected ImexUtil()
      {
         
      }

      public static Hash Import(AppRoot root, string fname)
      {
         Hash    root_hash   = null;
         StreamReader sr     = null;
         
         try
         {
            if (root!=null && fname!=null && fname.Length >= 1 && File.Exists(fname))
            {
               sr = File.OpenText(fname);
               if (sr!=null)
               {
                  string buf = sr.ReadToEnd();
                  if (buf!=null && buf.Length >= 1)
                  {
                     // The file is closed before parsing so it is not held open during the import.
                     // The finally block closes it again on every path.
                     sr.Close();

                     PctStatusMessager spm = new PctStatusMessager(root, "fts_imex_import_status_formatspec", "fts_imex_import_status");
                     ImexParser ip = new ImexParser(root, buf, spm);
                     root_hash = ip.Parse();
            
                     return root_hash;
                  }
               }
            }
            
            // Reached when root or fname is missing, the file is absent, or its contents are
            // empty.
            root_hash = FileHelper.Err("ts_filestatus_import_err");
            return root_hash;            
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            root_hash = FileHelper.Err("ts_filestatus_import_err", e.Message);
            return root_hash;
         }
         finally
         {
            if (sr!=null)
            {
               sr.Close();
            }
         }
      }
      
   }
}
