namespace Galdero.Util
{
using System;
using System.Drawing;

/// <summary>
/// Object to encapsulate one navigation step.<br/>
/// The dependent objects are the image to display, a 
/// command event arg object used to activate the step, and 
/// the displayable text.
/// </summary>
public class NavStep
  {
  /// <summary>
  /// Display text is also what PushStep compares to detect a repeated step, and ToString returns
  /// it.
  /// </summary>
  protected string _disp = null;
  protected Image _img = null;
  protected CmdEventArgs _cmd = null;

  /// <summary>
  /// Params constructor.
  /// </summary>
  /// <param name="cmd">The event arg object to launch this
  /// step.</param>
  /// <param name="disp">The display text for this step.</param>
  /// <param name="img">The image for this step.</param>
  public NavStep (CmdEventArgs cmd, string disp, Image img) 
    {
    _cmd = cmd;
    _disp = disp;
    _img = img;
    } // end ctor NavStep

  /// <summary>
  /// Params constructor, for text only.
  /// </summary>
  /// <param name="cmd">Launching event object.</param>
  /// <param name="disp">Display text.</param>
  public NavStep (CmdEventArgs cmd, string disp) 
    {
    // The text-only constructor leaves Image null.
    _cmd = cmd;
    _disp = disp;
    } // end ctor NavStep

  //
  // Access methods
  //
  public string Display { get { return (_disp); } }
  public Image Image { get { return (_img); } }
  public CmdEventArgs Cmd { get { return (_cmd); } }
  public override string ToString() { return (_disp); }

  } // end class NavStep 
} // end namespace Util
