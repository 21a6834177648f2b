#region Using Directives
using System;
#endregion

namespace Galdero.Util.Console
{
  /// <summary>
  /// Command-line parser base. Arguments starting with '/' or '-' are switches, looked up in the
  /// symbol list given to the constructor; a symbol with a trailing colon takes the rest of the
  /// argument as its value ("/o:out.resx"). Subclasses judge each switch and the whole set.
  /// </summary>
  public abstract class Argparser
  {
    public enum SwitchStatus
    {
      NoError,
      Error,
      ShowUsage,
      ShowSchema
    }

    private string[] switchSymbols;

    public Argparser(string[] switchSymbols)
    {
      this.switchSymbols = switchSymbols;
    }

    /// <summary>
    /// Stops at the first argument that is not NoError; when all are, OnDoneParse has the last
    /// word. Usage is shown for errors (with the bad argument) and when asked for, the schema when
    /// asked for. True only when everything parsed without error.
    /// </summary>
    public bool Parse(string[] args)
    {
      SwitchStatus sst = SwitchStatus.NoError;
      string errorInfo = null;

      try
      {
        for (int i = 0; args != null && i < args.Length && sst == SwitchStatus.NoError; i++)
        {
          string arg = args[i];
          if (arg.Length > 1 && (arg[0] == '/' || arg[0] == '-'))
            sst = ParseSwitch(arg.Substring(1));
          else
            sst = OnNonSwitch(arg);

          errorInfo = arg;
        }

        if (sst == SwitchStatus.NoError)
        {
          errorInfo = null;
          sst = OnDoneParse();
        }
      }
      catch (Exception ex)
      {
        Diag.LogException(ex);
        sst = SwitchStatus.Error;
      }

      switch (sst)
      {
        case SwitchStatus.Error:
          OnUsage(errorInfo);
          break;
        case SwitchStatus.ShowUsage:
          OnUsage(null);
          break;
        case SwitchStatus.ShowSchema:
          OnSchema();
          break;
      }
      return sst == SwitchStatus.NoError;
    }

    /// <summary>
    /// An unknown switch goes to OnSwitch under its own text, with an empty value.
    /// </summary>
    protected SwitchStatus ParseSwitch(string sw)
    {
      foreach (string sym in switchSymbols)
      {
        if (sym.EndsWith(":"))
        {
          if (sw.StartsWith(sym, StringComparison.OrdinalIgnoreCase))
            return OnSwitch(sym, sw.Substring(sym.Length));
        }
        else if (String.Equals(sw, sym, StringComparison.OrdinalIgnoreCase))
          return OnSwitch(sym, "");
      }
      return OnSwitch(sw, "");
    }

    protected abstract SwitchStatus OnSwitch(string switchSymbol, string switchValue);

    protected abstract SwitchStatus OnNonSwitch(string switchValue);

    protected abstract SwitchStatus OnDoneParse();

    public abstract void OnUsage(string errorInfo);

    public abstract void OnSchema();
  }
}
