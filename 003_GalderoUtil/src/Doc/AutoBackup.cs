/*
 * Saves numbered backup copies of the user's open document into the application's backup folder on
 * a Windows Forms timer. Reset reads the interval and copy limit from settings and restarts the
 * timer. Each tick runs TriggerBackup, which picks a slot number with FigureNextNum, builds a file
 * name with BackupPathFromNum and writes the copy in BackupReally. Slots run from 1 to MaxCopies;
 * once the folder holds that many backup files, the oldest numbered one is deleted and its number
 * reused. BackupReally points the document at the backup path only for the save, then puts back
 * its URI, dirty flag and cursor.
 */
#region Using Directives
using System;
using System.Windows.Forms;
using System.IO;
#endregion

namespace Galdero.Util.Doc
{
public class AutoBackup
  {
  #region Constants
  protected const int _default_minutes = 10;
  protected const int _default_copies = 12;
  /// <summary>
  /// File names start with this prefix; BackupNumFromPath and the "Backup *.*" search in
  /// FigureNextNum both depend on it.
  /// </summary>
  protected const String NamePre = "Backup ";
  protected const String FnameSep = " ";
  #endregion

  #region Properties

  protected AppRoot Root
    {
    get 
      {
      if (_docmgr == null)
        return null; 
      return _docmgr.Root;
      }
    }


  /// <summary>
  /// Created on first use; Reset disposes and nulls the field, so the next access creates a fresh
  /// timer.
  /// </summary>
  protected Timer Timer
    {
    get 
      {
    	if (_timer == null)
    	  _timer = new Timer();
    	return _timer;
      }
    }


  protected String BackupPath
    {
    get 
      {
    	if (Root == null)
    	  return null;
    	return Root.BackupPath;
      }
    }


  #endregion
  

  protected DocMgrBase _docmgr = null;
  protected Timer _timer = null;
  /// <summary>
  /// These hold the defaults until Reset reads the settings.
  /// </summary>
  protected int _interval_min = _default_minutes;
  protected int _max_copies = _default_copies;


  public AutoBackup(DocMgrBase docmgr)
    {
    _docmgr = docmgr;
    }


  public int IntervalMin
    {
    get
      {
      return _interval_min;
      }
    }

  public int MaxCopies
    {
    get
      {
      return _max_copies;
      }
    }
    
  /// <summary>
  /// A zero or negative interval or copy count turns backups off; both Reset and TriggerBackup
  /// check this.
  /// </summary>
  public bool WillMakeCopies
    {
    get
      {
      if (_interval_min <= 0)
        return false;
      if (_max_copies <= 0)
        return false;
      return true;        
      }
    }




  protected int MinutesToMillisecs(int minutes)
    {
    // Example: 10 minutes gives 10 * 60 * 1000 = 600000 ms.
    return minutes * 60 /*sec*/ * 1000 /*ms*/;
    }




  protected void AssureBackupDir()
    {
    try 
      {
      // Exceptions, such as one from a null Root, are logged and swallowed, so callers go on even
      // if the folder is missing.
      if (Directory.Exists(Root.BackupPath))
        return;
      Directory.CreateDirectory(Root.BackupPath);
      }
    catch (Exception ex)
      {
      Diag.LogException(ex);
      }
    }



  public void Reset()
    {
    try 
      {
      AssureBackupDir();
    
      string s_interval_min = Root.Settings.Get("ftset_backup_interval_min");
      string s_max_copies = Root.Settings.Get("ftset_backup_max_copies");
      _interval_min = UtilMisc.StringToPositiveInt(s_interval_min);
      _max_copies = UtilMisc.StringToPositiveInt(s_max_copies);
      // Only a negative parse result falls back to the default; zero is kept and disables backups.
      // When backups are off the method returns below and leaves any existing timer running, and
      // that timer's ticks then stop at TriggerBackup's check.
      if (_interval_min < 0)
        _interval_min = _default_minutes;
      if (_max_copies < 0)
        _max_copies = _default_copies;

		  if (WillMakeCopies == false)
        return;
      // The old timer is disposed before a new one is made, so repeated calls do not stack Tick
      // handlers on one timer.
      if (_timer != null)
        {
        _timer.Dispose();
        _timer = null;
        }
      
      this.Timer.Interval = MinutesToMillisecs(_interval_min);
      this.Timer.Tick += new EventHandler(TriggerBackup);
      this.Timer.Start();
      }
    catch (Exception ex)
      {
      Diag.LogException(ex);
      return;
      }
    }




  public void Init()
    {
    Reset();
    }


  /// <summary>Tells if the given path appears to be
  /// an autobackup file</summary>
	public static bool IsBackupFile(AppRoot root, string fullpath)
	  {
	try
	  {
	  // Only the directory is compared, by exact string equality, so a case difference or a
	  // trailing separator on either side gives false; the file name itself is not checked.
	  if (fullpath == null || fullpath.Length < 1)
	    return false;
	  string dir = Path.GetDirectoryName(fullpath);
	  if (dir == null || dir.Length < 1)
	    return false;
	  string backup = root.BackupPath;
	  if (backup == null || backup.Length < 1)
	    return false;
	  if (object.Equals(dir, backup))
	    return true;
	  return false;
	  }
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return false;
    	}
	  }

	  
  protected bool BackupNumFromPath(string fullpath, out int num)
    {
    num = -1;
    try
      {
      if (fullpath == null || fullpath.Length < 1)
        return false;
      string fnameonly = Path.GetFileNameWithoutExtension(fullpath);
    if (fnameonly == null || fnameonly.Length < 1)
      return false;
    // Example: "Backup 3 (Notes) 1405 ..." becomes "3 (Notes) ..." after the prefix, is cut at the
    // first space to "3", and num is 3. The prefix is searched anywhere in the name, not only at
    // its start.
    int pre = fnameonly.IndexOf(NamePre);
    if (pre < 0)
      return false;
    string numstr = fnameonly.Substring(pre + NamePre.Length);
    if (numstr == null)
      numstr = "";
    int spc = numstr.IndexOf(" ");
    if (spc >= 0)
      numstr = numstr.Substring(0, spc);
    num = UtilMisc.StringToPositiveInt(numstr);
    // Zero or an unparsable number gives false; num keeps whatever the parse produced.
    if (num <= 0)
      return false;
    return true;
    
    }
  catch (Exception ex)
    {
  	Diag.LogException(ex);
    return false;
  	}
  }

  protected String BackupPathFromNum(int num)
    {
    try 
      {
      if (_docmgr == null)
        return null;
      if (_docmgr.HasUserDoc == false)
        return null;
      if (_docmgr.UserDoc == null)
        return null;
      // Numbers below one are raised to 1.
      if (num <= 0)
        num = 1;
      string datestr = UtilMisc.ShortDateString(Root, DateTime.Now);
      string timestr = UtilMisc.ShortTimeString(Root, System.DateTime.Now);
      // Colons are removed from the time because Windows file names cannot contain them.
      timestr = timestr.Replace(":", "");
      string suffix = Path.GetFileNameWithoutExtension(_docmgr.UserDoc.URI.LocalPath.ToString());
      if (suffix == null)
        suffix = "";

      string fname = NamePre + num.ToString()
        + " (" + suffix + ") " + timestr + FnameSep + datestr + Root.DefaultExt;
      string fpath = Path.Combine(Root.BackupPath, fname);
      return fpath;
      }
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return null;
    	}
    }




  protected int FigureNextNum()
    {
    try 
      {
      if (this.MaxCopies < 1)
	      return 1;

      string bakpath = Root.BackupPath;
      DirectoryInfo dirinfo = new DirectoryInfo(bakpath);
      if (dirinfo == null)
        return -1;
      FileInfo[] bakfiles = dirinfo.GetFiles("Backup *.*");
      if (bakfiles == null || bakfiles.Length < 1)
        return 1;
      // While the folder holds fewer than MaxCopies matching files, the next number is count + 1;
      // for example, 3 files with a limit of 12 gives 4. This assumes the existing files are
      // numbered 1 to count.
      if ( bakfiles.Length < this.MaxCopies )
        return bakfiles.Length + 1;

      int longest_index = 0;
      int longest_num = 0;
      DateTime earliest_time = DateTime.MaxValue;
      // At the limit, the loop finds the file with the earliest last-write time among those whose
      // number lies in 1..MaxCopies.
      for (int at = 0; at < bakfiles.Length; at++)
        {
        FileInfo fileinfo = bakfiles[at];
        if (fileinfo == null)
          continue;
        int num;
	      if (BackupNumFromPath(fileinfo.FullName, out num) == false)
	        continue;
	      if (num < 1)
	        continue;
	      if (num > this.MaxCopies)
	        continue;
        DateTime dtwhen = fileinfo.LastWriteTimeUtc;
        if (dtwhen < earliest_time)
          {
          longest_num = num;
          longest_index = at;
          earliest_time = dtwhen;
          }
        }//for
        
      // If no file qualified, index 0 stays selected, and the number checks below then return 1 or
      // MaxCopies without deleting anything. Only an in-range victim is deleted, so its slot is
      // reused.
      FileInfo victim = bakfiles[longest_index];
      int savenum;
      if (BackupNumFromPath(victim.FullName, out savenum) == false)
        return 1;
      if (savenum < 1)
        return 1;
      if (savenum > this.MaxCopies)
        return this.MaxCopies;
      victim.Delete();
      return savenum;
      }
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return -1;
    	}
    }




  protected String FigureBackupPath()
    {
    try 
      {
      int bak_num = FigureNextNum();
      // A -1 from a failure, or a number past MaxCopies, gives no path, and the tick writes
      // nothing.
      if (bak_num < 1)
        return null;
      if (bak_num > MaxCopies)
        return null;
      string fpath = BackupPathFromNum(bak_num);
      return fpath;
      }
    catch (Exception ex)
      {
    	Diag.LogException(ex);
      return null;
    	}
    }
    
    

  protected void TriggerBackup(object sender, EventArgs ea)
    {
    #region Exception Handling
    try 
      {
      #endregion
      
      if (this.WillMakeCopies == false)
        return;
      
      if (_docmgr == null)
      	return;
      if (_docmgr.HasUserDoc == false)
        return;
      if (_docmgr.UserDoc == null)
        return;

      this.AssureBackupDir();
      string path = this.FigureBackupPath();
      if (path == null || path.Length < 1)
        return;
      this.BackupReally(path);

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
    	Diag.LogException(ex);
    	return;
    	}
      #endregion
    }//TriggerBackup
    
    


  protected void BackupReally(string path)
    {
  	// These are taken before the try, so the finally block can restore them even when the save
  	// fails or returns early.
  	Uri save_uri = _docmgr.UserDoc.URI;
  	bool save_dirty = _docmgr.UserDoc.Dirty;
  	Cursor save_cursor = Cursor.Current;
    #region Exception Handling
    try
      {
      #endregion

      Cursor.Current = Cursors.WaitCursor;
      Root.Winapp.StatusMessage("ts_status_autobackup");
		  // When this returns false no copy is written, but the finally block still restores the
		  // saved state.
		  if (RegApp.AttemptBackgroundReg(Root) == false)
  		  return;
      _docmgr.UserDoc.SetFileURI(path);
      SaveHelper.Save(Root, false, true, false);

      #region Exception Handling
      }//try
    catch (Exception ex)
      {
      Diag.LogException(ex);
      }
    finally
    	{
    	// Dirty is restored after URI, so any change the URI assignment makes to the flag is
    	// undone and the user's unsaved state survives the backup.
    	_docmgr.UserDoc.URI = save_uri;
    	_docmgr.UserDoc.Dirty = save_dirty;
    	Cursor.Current = save_cursor;
    	}
    #endregion
    }//BackupReally
	  
  }//class

}//namespace

//######################################################## End File
