using System;
using System.Collections;
using System.Resources;
using System.Drawing;

namespace Galdero.Util.Console
{
   // resx generation utility
   public class ResxGen
   {
      /// <summary>
      /// Returns null when the output file doesn't exist yet, and the caller then starts with an
      /// empty table.
      /// </summary>
      public static Hashtable HandleAppend( string opfile )
      {
         Hashtable resdict = null;
         System.IO.FileInfo fi = new System.IO.FileInfo( opfile );
         if ( fi.Exists )
         {
            resdict = UtilIO.ReadExistingResX( opfile );
         }
         return resdict;
      }

      public static bool HandleText( ResxArgParser ap, Hashtable h )
      {
         Diag.LogLine( "Reading text file {0}...", ap.TextFile );
         string str = UtilIO.ReadTextFile( ap.TextFile );
         // An empty text file counts as a failure and adds no entry.
         if ( str.Length > 0 )
         {
            h.Add( ap.ResourceName, str );
            return true;
         }

         Diag.LogLine( "Trouble reading text file" );
         return false;
      }

      public static bool HandleImage( ResxArgParser ap, Hashtable h )
      {
         try
         {
            Diag.LogLine( "Reading image file {0}...", ap.ImageFile );
            string extension = System.IO.Path.GetExtension( ap.ImageFile );
            // Case-insensitive extension match. An extension not listed returns false, so no
            // output is written.
            extension = extension.ToLower();

            if ( extension == ".ico" )
            {
               Icon ico = new Icon( ap.ImageFile );
               h.Add( ap.ResourceName, ico );
               return true;
            }

            if ( extension == ".cur" )
            {
               System.Windows.Forms.Cursor cur = 
                  new System.Windows.Forms.Cursor( ap.ImageFile );
               h.Add( ap.ResourceName, cur );
               return true;
            }

            if ( extension == ".jpg" || extension == ".bmp" ||
               extension == ".gif"  || extension == ".png" )
            {
               Image img = Image.FromFile( ap.ImageFile );
               h.Add( ap.ResourceName, img );
               return true;
            }

            if ( extension == ".bin" )
            {
               // A .bin file is stored as its Base64 text, not as a byte array.
               string str = UtilIO.ToBase64( ap.ImageFile );
               h.Add( ap.ResourceName, str );
               return true;
            }

            return false;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return false;
         }
      }

      // handle globbing from resx files...
      public static bool HandleResXPat( ResxArgParser ap, Hashtable h )
      {
         try
         {
            string pat = ap.ResXPat;
            // dir is everything before last backslash, FILE is after
            string dir = System.IO.Path.GetDirectoryName( pat );
            // A pattern with no directory part searches the current directory.
            if ( dir == "" )
            {
               dir = ".";
            }
            string fpat = System.IO.Path.GetFileName( pat );

            // get list of files from directory based on pattern
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo( dir );
            if ( !di.Exists )
            {
               Diag.LogLine( "Error:  Can't find directory {0}", dir );
               return false;
            }

            System.IO.FileInfo[] fis = di.GetFiles( fpat );
            if ( fis == null || fis.Length < 1 )
            {
               Diag.LogLine( "Error:  Can't find any files in directory {0}", dir );
               return false;
            }

            // read all resx files from directory matching this pattern
            foreach ( System.IO.FileInfo fi in fis )
            {
               Diag.LogLine( "Reading resx file {0}...", fi.FullName );
               // add will throw exception if duplicate
               bool rs = UtilIO.ReadExistingResX( fi.FullName, h );
               if ( !rs )
               {
                  Diag.LogLine( "Trouble reading resx file" );
                  return false;
               }
            }

            return true;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return false;
         }
      }

      // clear the directory given out in prep for the generation of new resx files
      public static void ClearGenDir( string gendir )
      {
         try
         {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo( gendir );
            // if it already exists, whack it
            if ( di.Exists )
            {
               Diag.LogLine( "Clearing old files out of {0}...", gendir );
               di.Delete( true );
            }

            // (re)create it
            Diag.LogLine( "Creating {0}...", gendir );
            di.Create();
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
         }
      }

      public static int Launch( string packedargs )
      {
         try
         {
            // Splitting on single spaces does no quoting, so a path with spaces breaks, and
            // repeated spaces give empty arguments.
            string[] args = packedargs.Split( new Char[] { ' ' } );
            int rc = Launch( args );
            return rc;
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return -1;
         }
      }

      public static int Launch( string[] args )
      {
         // don't open up a log file
         ResxArgParser ap = new ResxArgParser( System.Console.Out );
         if ( !ap.Parse( args ) )
         {
            return -1;
         }

         try
         {
            bool rc = false;

            // dict of resource name -> resource (could be string or resource)
            Hashtable h = null;
            
            // if we're appending, try to read existing resx file
            if ( ap.Append )
            {
               h = HandleAppend( ap.OutputFile );
            }

            // if no existing hashtable was retrieved, create a new one
            if ( h == null )
            {
               h = new Hashtable();
            }

            // figure out the type of resource and retrieve it
            if ( ap.ImageFile.Length > 0 )
            {
               rc = HandleImage( ap, h );
            }
            if ( ap.TextFile.Length > 0 )
            {
               rc = HandleText( ap, h );
            }

            // figure out the type of resource file and retrieve it
            if ( ap.ResXPat.Length > 0 )
            {
               rc = HandleResXPat( ap, h );
            }

            // write out the new resx file
            if ( rc )
            {
               // With append, the existing entries plus the new ones are rewritten. A name that
               // already exists makes Hashtable.Add throw, and the run returns -1.
               UtilIO.WriteNewResx( ap.OutputFile, h );
            }
            else
            {
               return -1;
            }
         }
         catch ( Exception e )
         {
            Diag.LogException( e );
            return -1;
         }

         return 0;
      }
   }
}
