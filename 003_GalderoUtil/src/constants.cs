/*
 * String constants grouped as classes of const fields. They cover WinForms control property names,
 * the full type names of selected WinForms controls and Infragistics components, file dialog
 * property names, and data-binding property names. Callers can compare types or look up properties
 * by name without repeating the literals.
 */
using System;

namespace Galdero.Util {

    /// <summary>
    /// String Constants for most of the control properties in WinForms
    ///
    /// Constants: Control Props
    /// </summary>
    public class str_controlprops {
        /// <summary>
        /// Each value matches the name of its field. Most are also property names on the WinForms
        /// Control class, such as Anchor, Dock and Tag.
        /// </summary>
        public const string Anchor                   = "Anchor";
        public const string BackColor                = "BackColor";
        public const string BackgroundImage          = "BackgroundImage";
        public const string ContextMenu              = "ContextMenu";
        public const string Cursor                   = "Cursor";
        public const string Dock                     = "Dock";
        public const string Enabled                  = "Enabled";
        public const string Font                     = "Font";
        public const string Forecolor                = "Forecolor";
        public const string Location                 = "Location";
        public const string Name                     = "Name";
        public const string Size                     = "Size";
        public const string Tag                      = "Tag";
        public const string Visible                  = "Visible";
    }

    /// <summary>
    /// String constants for all the WinForms assemblies
    ///
    /// Constants: WinForms
    /// </summary>
    public class str_winforms {
        /// <summary>
        /// Values are namespace-qualified type names, the form that Type.FullName and Type.ToString
        /// give for these non-generic classes. That lets them be compared with a control's type
        /// string.
        /// </summary>
        public const string TextBox                  = "System.Windows.Forms.TextBox";
        public const string ComboBox                 = "System.Windows.Forms.ComboBox";
        public const string Label                    = "System.Windows.Forms.Label";
        public const string GroupBox                 = "System.Windows.Forms.GroupBox";
        public const string TabPage                  = "System.Windows.Forms.TabPage";
        public const string CheckBox                 = "System.Windows.Forms.CheckBox";
        /// <summary>
        /// Form and TabPage are containers, but they are listed in the same way as the simple
        /// controls.
        /// </summary>
        public const string Form                     = "System.Windows.Forms.Form";
        public const string Button                   = "System.Windows.Forms.Button";
        public const string LinkLabel                = "System.Windows.Forms.LinkLabel";
        public const string RadioButton              = "System.Windows.Forms.RadioButton";
    }

    /// <summary>
    /// String constants for all the Infragistics componenets we use
    ///
    /// Infragistics components
    /// </summary>
    public class str_infragistics {
        /// <summary>
        /// Namespace-qualified type names of the Infragistics schedule and tab components used in
        /// this code.
        /// </summary>
        public const string UltraCalendarCombo       = "Infragistics.Win.UltraWinSchedule.UltraCalendarCombo";
        /// <summary>
        /// UltraTab is the tab item and UltraTabPageControl is its page control, so each has its
        /// own constant.
        /// </summary>
        public const string UltraTab                 = "Infragistics.Win.UltraWinTabControl.UltraTab";
        public const string UltraTabPageControl      = "Infragistics.Win.UltraWinTabControl.UltraTabPageControl";
    }

    /// <summary>
    /// String constants for the WinForms common file open/save dialogs
    ///
    /// Constants: File Dialogs
    /// </summary>
    public class str_file_dlg {
        /// <summary>
        /// Property names on the WinForms file dialogs. MultiSelect, ReadOnlyChecked and
        /// ShowReadOnly belong to OpenFileDialog, CreatePrompt and OverwritePrompt belong to
        /// SaveFileDialog, and the rest come from their shared FileDialog base.
        /// </summary>
        public const string MultiSelect              = "MultiSelect";
        public const string ReadOnlyChecked          = "ReadOnlyChecked";
        public const string ShowReadOnly             = "ShowReadOnly";
        public const string CreatePrompt             = "CreatePrompt";
        public const string OverwritePrompt          = "OverwritePrompt";
        public const string AddExtension             = "AddExtension";
        public const string CheckPathExists          = "CheckPathExists";
        public const string CheckFileExists          = "CheckFileExists";
        public const string DefaultExt               = "DefaultExt"; // See below
        /// <summary>
        /// DefaultExtVal is the only constant in this class that is not a property name. It is a
        /// value meant to go with DefaultExt.
        /// </summary>
        public const string DefaultExtVal            = "";
        public const string DereferenceLinks         = "DereferenceLinks";
        /// <summary>
        /// FileName, Filter and FilterIndex name the dialog's file-selection properties, and
        /// InitialDirectory and RestoreDirectory its folder handling.
        /// </summary>
        public const string FileName                 = "FileName";
        public const string Filter                   = "Filter";
        public const string FilterIndex              = "FilterIndex";
        public const string InitialDirectory         = "InitialDirectory";
        public const string RestoreDirectory         = "RestoreDirectory";
        public const string ShowHelp                 = "ShowHelp";
        public const string Title                    = "Title";
        public const string ValidateNames            = "ValidateNames";
    }

    /// <summary>
    /// String constants for binding controls to DataTable coluums
    ///
    /// Constants: Binding
    /// </summary>
    public class str_binding {
        /// <summary>
        /// Property names a control can be bound on. Text fits most controls, SelectedItem and
        /// SelectedIndex fit list controls such as ComboBox, Checked fits CheckBox and RadioButton,
        /// and Value fits controls that expose a Value property.
        /// </summary>
        public const string Text                     = "Text";
        public const string Value                    = "Value";
        public const string SelectedItem             = "SelectedItem";
        public const string SelectedIndex            = "SelectedIndex";
        public const string Checked                  = "Checked";
    }

}
