/*
 * Parses the command line of a resource-file generator that turns one image or text file, or a set
 * of existing ResX files matched by a pattern, into an output .resx file. The base Argparser is
 * given the accepted switch symbols. OnSwitch then receives each switch with its value and stores
 * it in a private field, OnNonSwitch handles bare arguments, and OnDoneParse checks the collected
 * combination once parsing ends. Each handler answers with a SwitchStatus instead of throwing, and
 * every message, including the usage text and the schema, goes through Diag. Callers read the
 * results through the read-only properties after parsing.
 */
#region Using Directives
using System;
using System.IO;
using System.Resources;
using Galdero.Util;
using Galdero.Util.Console;
#endregion

namespace Galdero.Util.Console
{
  public class ResxArgParser : Argparser
  {
    #region Data

    /// <summary>
    /// An empty string marks a switch that was not given; OnDoneParse tests these fields against ""
    /// or a zero length to decide which mode was requested.
    /// </summary>
    private string imageFile = "";
    private string textFile = "";

    private string outputFile = "";
    private string enumFile = "";
    private string resourceName = "";
    private bool append = false;
    private string resxFilePattern = "";
    /// <summary>
    /// Receives the last bare argument seen; unlike the switch results it is a public field with no
    /// property.
    /// </summary>
    public String filename = "";

    #endregion

    #region Construction

    /// <summary>
    /// The symbols ending in a colon are the ones whose cases in OnSwitch expect a value after the
    /// colon, as in /o:out.resx; s, a and ? stand alone.
    /// </summary>
    public ResxArgParser(TextWriter consoleout)
      : base(new string[] { "?", "i:", "n:", "o:", "c:", "s", "a", "r:", "t:" })
    {
      // Points Diag at the given writer, so the usage text, errors and schema printed by this
      // parser appear there.
      Diag.ConsoleOut = consoleout;
    }

    #endregion

    #region Overrides


    public override void OnSchema()
    {
      // Writes the standard ResX XML schema that ResXResourceWriter publishes.
      Diag.LogLine(ResXResourceWriter.ResourceSchema);
    }


    #region Properties

    public string ImageFile
    {
      get
      {
        return imageFile;
      }
    }

    public string TextFile
    {
      get
      {
        return textFile;
      }
    }


    public string OutputFile
    {
      get
      {
        return outputFile;
      }
    }

    public string ResourceName
    {
      get
      {
        return resourceName;
      }
    }


    public string ResXPat
    {
      get
      {
        return resxFilePattern;
      }
    }


    public bool Append
    {
      get
      {
        return append;
      }
    }





    #endregion


    public override void OnUsage(string errorInfo)
    {
      try
      {
        // A null errorInfo prints the usage text alone; otherwise the error line comes first.
        if (errorInfo != null)
        {
          Diag.LogLine("Command-line switch error: {0}\n", errorInfo);
        }

        Diag.LogLine("");
        Diag.LogLine("Usage:\r");
        Diag.LogLine("    factory /t:<textfile> /n:<name>  /o:<outputfile>  [/a] [/s] [/?]\r");
        Diag.LogLine("    factory /r:<resx-file-pattern>   /o:<outputfile>  [/a] [/s]   [/?]\r\n");
        Diag.LogLine("Parameters:\r");
        Diag.LogLine("    /i:           Image filename to convert\r");
        Diag.LogLine("    /t:           Text filename to convert\r");
        Diag.LogLine("    /n:           Name of the resource for the image or text\r");
        Diag.LogLine("");
        Diag.LogLine("    /r:           ResX files to merge (may be wildcard)\r");
        Diag.LogLine("");
        Diag.LogLine("    /o:           Output .resx filename (required) \r");
        Diag.LogLine("    /c:           Output .cs file containing enum\r");
        Diag.LogLine("");
        Diag.LogLine("    /a            Append to existing resx file.\r");
        Diag.LogLine("    /s            Displays ResX Resource Schema.\r");
        Diag.LogLine("");
        Diag.LogLine("    /?            Show usage information\r");
        Diag.LogLine("");
        Diag.LogLine("factory.exe is a file generator utility that reads image or text files\r");
        Diag.LogLine("and generates .ResX (XML-based resource format) files as output.");
        Diag.LogLine("factory.exe can also merge existing ResX files into a single ResX file.\r");
      }
      catch (Exception ex)
      {
        Diag.LogException(ex);
      }
    }


    /// <summary>
    /// Any bare argument is recorded in filename and then reported as Error, so the usage forms
    /// shown below accept switches only.
    /// </summary>
    protected override Argparser.SwitchStatus OnNonSwitch(string switchValue)
    {
      try
      {
        SwitchStatus sst = SwitchStatus.Error;

        filename = switchValue;
        return sst;
      }
      catch (Exception ex)
      {
        Diag.LogException(ex);
        return SwitchStatus.Error;
      }
    }


    protected override Argparser.SwitchStatus OnSwitch(
        string switchSymbol, string switchValue)
    {
      try
      {
        // Starts as NoError; a case changes it only to Error, ShowSchema or ShowUsage.
        SwitchStatus sst = SwitchStatus.NoError;
        switch (switchSymbol)
        {
          case "m:":	//merge directory
            // Only checks that a value is present; no field keeps it.
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No merge directory specified.");
              sst = SwitchStatus.Error;
            }
            break;
          case "i:":
            // An empty value, such as a bare /i:, is reported and leaves the earlier field value
            // untouched, because the break inside the if skips the assignment.
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No image file specified.");
              sst = SwitchStatus.Error;
              break;
            }
            imageFile = switchValue;
            Diag.LogLine("Using image file {0}", imageFile);
            break;
          case "t:":
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No text file specified.");
              sst = SwitchStatus.Error;
              break;
            }
            textFile = switchValue;
            Diag.LogLine("Using text file {0}", textFile);
            break;
          case "o:":
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No output file specified.");
              sst = SwitchStatus.Error;
              break;
            }
            outputFile = switchValue;
            Diag.LogLine("Using output file {0}", outputFile);
            break;
          case "c:":
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No enum output file specified.");
              sst = SwitchStatus.Error;
              break;
            }
            enumFile = switchValue;
            Diag.LogLine("Using enum output file {0}", enumFile);
            break;
          case "n:":
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No resourcename file specified.");
              sst = SwitchStatus.Error;
              break;
            }
            // Unlike the other value switches, the resource name is stored without a log line.
            resourceName = switchValue;
            break;
          case "r:":
            if (switchValue.Length < 1)
            {
              Diag.LogLine("No ResX file pattern specified.");
              sst = SwitchStatus.Error;
              break;
            }
            resxFilePattern = switchValue;
            Diag.LogLine("Using resx file pattern {0}", resxFilePattern);
            break;
          case "s":
            sst = SwitchStatus.ShowSchema;
            break;
          case "a":
            // A flag only; repeating /a has no further effect.
            append = true;
            break;
          case "?":
            sst = SwitchStatus.ShowUsage;
            break;
          default:
            Diag.LogLine("Invalid switch: \"" + switchSymbol + "\".\n");
            sst = SwitchStatus.Error;
            break;
        }
        return sst;
      }
      catch (Exception ex)
      {
        Diag.LogException(ex);
        return SwitchStatus.Error;
      }
    }
    

    protected override Argparser.SwitchStatus OnDoneParse()
    {
      try
      {
        // The checks run in sequence and each failure logs its own line, so several errors can be
        // reported at once; once set, the result stays Error.
        SwitchStatus sst = SwitchStatus.NoError;

        // The output file is required in every mode.
        if (outputFile == "")
        {
          Diag.LogLine("Error: Must include output filename.");
          sst = SwitchStatus.Error;
        }

        // Single-file mode takes precedence over the pattern: when /t or /i is given, /r is not
        // checked at all. Example: /t:a.txt /o:out.resx without /n logs the missing-name error,
        // and adding /n:Greeting passes.
        if (imageFile.Length > 0 || textFile.Length > 0)
        {
          if (resourceName == "")
          {
            Diag.LogLine("Error: Must include resource name with image or text file.");
            sst = SwitchStatus.Error;
          }
          else if (imageFile.Length > 0 && textFile.Length > 0)
          {
            Diag.LogLine("Error: Cannot have both image and text file, because resource name for 2nd file would be unknown.");
            sst = SwitchStatus.Error;
          }

        }
        else if (resxFilePattern == "")
        {
          Diag.LogLine("Error: Must specify image file name, text file name, or ResX file pattern.");
          sst = SwitchStatus.Error;
        }
        return sst;
      }
      catch (Exception ex)
      {
        Diag.LogException(ex);
        return SwitchStatus.Error;
      }
    }
    
    #endregion
  }


}

//############################################################# End File
