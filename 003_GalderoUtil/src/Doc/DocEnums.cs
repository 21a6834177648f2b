using System;

namespace Galdero.Util.Doc {

  /// <summary>Enum of document type values</summary>
  public enum DocType {
    /// <summary>
    /// 0 is the default of an unset DocType field, so one never assigned reads as t_config.
    /// </summary>
    t_config    =0,
    t_template  =1,
    t_regular   =2,
    CONFIG      =t_config,
    TEMPLATE    =t_template,
    USER        =t_regular,
    User        =t_regular
  }

  /// <summary>Enum of document attribute values</summary>
  public enum DocAttrs {
    t_doctype   =0
  }

  /// <summary>Enum of document part identifiers</summary>
  public enum DocParts {
    t_settings      =0,
    t_menus         =1,
    t_contextmenus  =2,
    t_toolbars      =3,
    t_schemadisp    =4,
    t_items         =5
  }

}
