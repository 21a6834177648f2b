using System;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Galdero.Util.Report
{
  /// <summary>
  /// Intended to be a generic class for rendering dinky little
  /// object that you wouldn't necessarily need another class
  /// for
  /// </summary>
  /// 
  public abstract class DrawItem: DrawItemBase
  {
    protected abstract string RequiredNodeName { get; }
    public abstract bool Valid { get; }

    /// <summary>
    /// These factors convert layout units to pixels, truncating toward zero. For example, 1440
    /// becomes 98 in width (1440 × 0.0685) and 101 in height (1440 × 0.0704).
    /// </summary>
    public const double _ar_scale_width = 0.0685185185185; // 0.068
    public const double _ar_scale_height = 0.07037037037;

    /// <summary>
    /// Applies the attributes in Attrs in order, so a later duplicate key overrides an earlier one.
    /// Unknown keys are ignored; a thrown exception returns false.
    /// </summary>
    public virtual bool Parse()
    {
      try
      {
        // not having attrs is kind of the same
        // thing as parsing with no stone left unturned
        if (this.Attrs == null || Attrs.Length < 1)
          return true;

        // string attr comes pre-parsed in Key Val
        foreach (StringAttr sa in Attrs)
          HandleAttr(sa.Key, sa.Val);

        return true;
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return false;
      }

    } // Parse

    public virtual bool Parse(XmlNode node)
    {
      try
      {
        if (node == null)
          goto fail;

        // A node whose name does not match is rejected before its attributes are read.
        if (node.Name != this.RequiredNodeName)
          goto fail;

        // not having attrs is kind of the same
        // thing as parsing with no stone left unturned
        if (node.Attributes == null || node.Attributes.Count < 1)
          return true;

        // This replaces any earlier attributes. An attribute with an empty name or value is kept
        // as an empty pair, and HandleAttr rejects it later.
        Attrs = new StringAttr[node.Attributes.Count];

        int i;
        XmlAttribute xa;
        for (i = 0; i < node.Attributes.Count; i++)
        {
          xa = node.Attributes[i];
          Attrs[i] = new StringAttr(String.Empty, String.Empty);
          if (xa != null)
          {
            if (xa.Name != null && xa.Name.Length >= 1
              && xa.Value != null && xa.Value.Length >= 1)
            {
              Attrs[i].Key = xa.Name;
              Attrs[i].Val = xa.Value;
            }
          }
        } // for i

        // publish tuple attrs
        return Parse();
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return false;
      }

    fail:
      return false;
    } // Parse

    protected virtual int StringToScaledIntWidth(string val)
    {
      return StringToScaledInt(val, _ar_scale_width);
    } // StringToScaledInt

    protected virtual int StringToScaledIntHeight(string val)
    {
      return StringToScaledInt(val, _ar_scale_height);
    } // StringToScaledInt

    protected virtual int StringToScaledInt(string val, double scale)
    {
      try
      {
        // Negative or invalid input is handled by StringToPositiveInt. An exception here gives 0.
        int i = (int)(UtilMisc.StringToPositiveInt(val) * scale);
        return i;
      }

      catch (Exception exc)
      {
        Diag.LogException(exc);
        return 0;
      }
    } // StringToScaledInt

    /// <summary>
    /// Returns false for an empty or unknown key. Border keys create the DrawBorder on first use.
    /// </summary>
    protected virtual bool HandleAttr(string key, string val)
    {
      if (key == null || key.Length < 1)
        goto fail;

      key = key.Trim();
      switch (key)
      {
        case "Left":
          RelX = StringToScaledIntWidth(val);
          break;

        case "Top":
          RelY = StringToScaledIntHeight(val);
          break;

        case "Width":
          RelWidth = StringToScaledIntWidth(val);
          break;

        case "Height":
          RelHeight = StringToScaledIntHeight(val);
          break;

        case "BackColor":
          BackColor = UtilUI.StringToColor(val);
          break;

        case "ForeColor":
          ForeColor = UtilUI.StringToColor(val);
          break;

        case "DataField":
          DataField = val;
          break;

        case "Style":
          Style = val;
          break;

        case "Tag":
          Tag = val;
          break;

        case "Name":
          Name = val;
          break;

        case "MOD":
          MOD = val;
          break;

        case "LineStyle":
          // Both fields are kept: ARLS holds the layout value and LineStyle holds the value used
          // for drawing.
          ARLS = RpxAttrUtil.StringToARLineStyle(val);
          LineStyle = RpxAttrUtil.ARLineStyleToDashStyle(ARLS);
          break;

        case "Type":
          ARType = val;
          break;

        case "BorderLeftStyle":
          DrawBorder.LeftStyle = ARBorderUtil.StringToARBorderLineStyle(val);
          break;

        case "BorderTopStyle":
          DrawBorder.TopStyle = ARBorderUtil.StringToARBorderLineStyle(val);
          break;

        case "BorderRightStyle":
          DrawBorder.RightStyle = ARBorderUtil.StringToARBorderLineStyle(val);
          break;
          
        case "BorderBottomStyle":
          DrawBorder.BottomStyle = ARBorderUtil.StringToARBorderLineStyle(val);
          break;

        case "Shadow":
          DrawBorder.Shadow = UtilMisc.StringToBool(val);
          break;
          
        case "LeftColor":
          DrawBorder.LeftColor = UtilUI.StringToColor(val);
          break;

        case "TopColor":
          DrawBorder.TopColor = UtilUI.StringToColor(val);
          break;

        case "RightColor":
          DrawBorder.RightColor = UtilUI.StringToColor(val);
          break;

        case "BottomColor":
          DrawBorder.BottomColor = UtilUI.StringToColor(val);
          break;

        default:
          goto fail;
      }
      return true;
      
    fail:
      return false;
    } // HandleAttr

    // attrs are completely generic stuff
    protected StringAttr[] _attrs = null;
    public StringAttr[] Attrs
    {
      get
      {
        return _attrs;
      }
      set
      {
        _attrs = value;
      }
    } // Attrs

    // Unless <borders> is comprised of visible lines
    // ( which would be simple in this model ) I'll have
    // to borrow ArLineStyle.ARLineStyle
    protected ARLineStyle _arls = ARLineStyle.Solid;
    public ARLineStyle ARLS
    {
      get
      {
        return _arls;
      }
      set
      {
        _arls = value;
      }
    } // ARLS

    // borders are sufficiently different that they
    // get their own draw object
    protected DrawBorder _drawborder = null;
    /// <summary>
    /// The border is created lazily, so HaveBorder is true only after some code has read this
    /// property.
    /// </summary>
    public DrawBorder DrawBorder
    {
      get
      {
        if (_drawborder == null)
          _drawborder = new DrawBorder(this);
        
        return _drawborder;
      }
    } // DrawBorder

    protected bool HaveBorder
    {
      get
      {
        if (_drawborder == null)
          return false;
        
        return true;
      }
    } // HaveBorder

    // Don't know for sure that this'll survive
    // the cut
    protected string _artype = null;
    public string ARType
    {
      get
      {
        if (_artype == null)
          return "";

        return _artype;
      }
      set
      {
        _artype = value;
      }
    } // ARType

    protected DrawItem(): base()
    {

    } // DrawItem
    
  } // DrawItem
} // namespace Galdero.Util.Report
