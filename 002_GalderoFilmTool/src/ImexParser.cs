/*
 * Parses a tab-separated IMEX text buffer line by line and adds bid items to the user document.
 * The first non-empty line must be an "IMEX" cookie with a version of at least MinImexVersion.
 * Each later line is dispatched on its uppercased first field. Only EXPNS lines do anything: their
 * account id picks a cast, stunts or extras budget category, and BdiFromExpns builds a DeepHash
 * that becomes a new item under that category. Progress is reported to the optional
 * PctStatusMessager as the fraction of characters read. Parse returns null for an empty buffer and
 * after a completed parse, and returns an error Hash from FileHelper.Err after a bad cookie or an
 * exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galdero.Util;


namespace Galdero.FilmTool
{
   public class ImexParser
   {
      protected AppRoot         _root;
      protected string          Buf;
      protected ImexParseState  State;
      
      /// <summary>
      /// For example, a cookie version of "1.5" is rejected and "2.10" is accepted.
      /// </summary>
      protected static readonly decimal MinImexVersion = 2.00M;
      
      private PctStatusMessager Msg = null;
      
      public ImexParser(AppRoot root, string buf) 
      {
         _root    = root;
         Buf      = buf;
         State    = ImexParseState.Cookie;
      }
      
      //  additional constructor, to help with getting progress
      public ImexParser(AppRoot root, string buf, PctStatusMessager msg) 
      {
         _root    = root;
         Buf      = buf;
         State    = ImexParseState.Cookie;
         Msg      = msg;
      }

      public Hash Parse()
      {
         Hash root_hash          = null;
         StringReader stringr    = null;  // for reading passed in string
         
         try
         {
            State = ImexParseState.Cookie;
            
            if (Buf==null || Buf.Length < 1) 
            {
               return null;
            }
            // Total character count, the denominator for the progress fraction.
            double cnt = Buf.Length;
            double run = 0.0f;
            
            stringr = new StringReader(Buf);
            bool quit=false;
            int lineno=0;
            while (!quit)
            {
               string linebuf = stringr.ReadLine();
               if (linebuf==null) 
               {
                  break;
               }
               // Empty lines are skipped and not counted. lineno, and so the line in the error
               // message, counts only non-empty lines.
               if (linebuf.Length >= 1)
               {
                  run += linebuf.Length;
                  lineno++;   
                  string[] list = UtilMisc.TrimAndSplit(linebuf, '\t');
                  if (list != null && list.Length >= 1)
                  {
                     switch (State)
                     {
                     case ImexParseState.Cookie:
                        if (!CheckCookie(list))
                        {
                           quit = true;
                        }
                        // The state changes even on failure, but quit ends the loop before another
                        // line is read.
                        State=ImexParseState.Data;
                        break;
                     
                     case ImexParseState.Data:
                        HandleData(list);
                        break; 
                     }
                     
                     double pct=run;
                     pct /= cnt;
                     if (Msg!=null) Msg.StatusUpdate(pct);
                  }
               }
            }
            
            stringr.Close();
            
            if (quit)
            {
               // When the cookie fails, lineno is 1, the first non-empty line.
               string msg = "Trouble parsing file near line " + lineno.ToString();
               root_hash = FileHelper.Err("ts_filestatus_import_err", msg);
            }
            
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
            if (stringr!=null)
            {
               stringr.Close();
            }
         }
         
      }
      
      protected string GetCmd(string[] list)
      {
         try
         {
            if (list==null || list.Length < 1) 
            {
               return null;
            }
            
            string cmd = list[0];
            if (cmd==null || cmd.Length < 1) return null;
            
            // Uppercased so that, for example, "expns" matches the "EXPNS" case.
            cmd = cmd.ToUpper();
            return cmd;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }
      }
      
      protected bool CheckCookie(string[] list)
      {
         try
         {
            string cmd = GetCmd(list);
            if (cmd==null || cmd.Length < 1) return false;
            
            // The cookie needs a second field holding the version number.
            if (list.Length < 2) return false;
            if (!cmd.Equals("IMEX")) return false;
            
            decimal d = UtilMisc.StringToPositiveDecimal(list[1]);
            if (d < MinImexVersion) return false;
               
            return true;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return false;
         }
      }
      
      //  returns True if a command was executed
      protected bool HandleData(string[] list)
      {
         try
         {
            string cmd = GetCmd(list);
            if (cmd==null || cmd.Length < 1) return false;
            // A command with no arguments is ignored.
            if (list.Length < 2) return false;
            
            switch(cmd)
            {
            // These recognized commands are deliberately ignored and return false like unknown
            // ones.
            case "IMEX":     return false;  //  ignore this one
            
            //  expenses DB section
            case "SUM":      return false;
            case "SEC":      return false;
            case "LINE":     return false;
            
            //  bid DB section
            case "PCENV":    return false;
                  
            //  for both dbs
            case "EXPNS":    return HandleEXPNS(list);
            
            default:         return false;
            }
            
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return false;
         }
      }
 
      
      protected string BdCatFromExpns(string[] list)
      {
         try
         {
            // The highest index read is 19.
            if (list==null || list.Length < ImexCodes.EXPNS_NumRecs) return null;
                  
            string id = list[ImexCodes.EXPNS_AccountID];
            if (id==null || id.Length < 1) return null;
         
            switch (id)
            {
            // Only these account ids are imported. Any other id returns null, so HandleEXPNS skips
            // the line.
            case "14-01":
            case "14-02":
            case "14-03":
            case "14-04":
               return "ft_cat_cast";
               
            case "14-07":
               return "ft_cat_stunts";
            
            case "20-01":
            case "20-02":
            case "20-03":
               return "ft_cat_extras";
               
            default:
               return null;
            }
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }

      }
      
      protected DeepHash BdiFromExpns(string[] list, string bdcat)
      {
         try
         {
            if (list==null || list.Length < ImexCodes.EXPNS_NumRecs) return null;
            if (bdcat==null || bdcat.Length < 1) return null;
            
            // The category item must already exist in the user document, or the line is dropped.
            Item parcat = BDCat.BdcatItemFromKey(_root.DocMgr.UserDoc.Items, bdcat);
            if (parcat==null) return null;
            
            string guid_parcat = parcat.GUID;
            if (guid_parcat==null || guid_parcat.Length < 1)  return null;
               
            //  usertag for a bdi item is the number of bid items with the same
            //  parent, +1 (to make it unique)
            int numchilds = _root.DocMgr.UserDoc.Items.AttrKeyValCount(
                                 "ft_bdi_10", "guid_bdi_10_parentcat",
                                 guid_parcat);
         
            // For example, three existing bid items under the category give usertag "4".
            numchilds++;            
         
            //  compose the deephash which will become the new BDI item
            DeepHash b = new DeepHash();
            b.Set("t_common_10", "t_common_10_item_type", "ft_bdi_10");
            b.Set("ft_bdi_10", "guid_bdi_10_parentcat", guid_parcat);
            b.Set("ft_bdi_10", "ft_bdi_10_usertag"    , numchilds.ToString());
            b.Set("ft_bdi_10", "ft_bdi_10_name"       , list[ImexCodes.EXPNS_Name]);
            b.Set("ft_bdi_10", "ft_bdi_10_usernotes"  , list[ImexCodes.EXPNS_Desc]);
            
            Hash hash = new Hash();
            // Only the rate field is carried into options. The period is always one day.
            Opts.SetOpt(hash, "t_budgetopts_rate_string", list[ImexCodes.EXPNS_Rate]);
            Opts.SetOpt(hash, "t_budgetopts_per_string", "fts_budget_day");        //  opts are hard-coded to day

            string opts = Opts.OptsToString(hash);
            b.Set("t_common_10", "t_common_10_opts", opts);
            
            return b;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return null;
         }
      
      }

      protected bool HandleEXPNS(string[] list)
      {
         try
         {
            if (list==null || list.Length < 2) 
            {
               return false;
            }

            // EXPNS lines need all 20 fields, because indexes up to 19 are read.
            if (list.Length < ImexCodes.EXPNS_NumRecs)
            {
               return false;
            }
            
            string bdcat = BdCatFromExpns(list);
            if (bdcat==null || bdcat.Length < 1) return false;
            
            DeepHash ni = BdiFromExpns(list, bdcat);
            if (ni==null) return false;
            
            // The item is added at once, so the next EXPNS line for the same category counts it
            // and gets the next usertag.
            _root.DocMgr.UserDoc.Items.NewItemFromDeepHash(ni);
            
            return true;
         }
         catch (Exception e)
         {
            Diag.LogException(e);
            return false;
         }
      }
 
   }
}
