/*
 * Defines resource string keys as constants so code can refer to them by name instead of repeating
 * literals; each constant's value is its own name, except the registration dialog's image file
 * name. The keys cover the application name and files, folder names, date formats, and the text of
 * the registration dialog and its status messages. The class holds only constants, and its
 * protected constructor keeps it from being instantiated outside derived classes.
 */
using System.Resources;

namespace Galdero.Util
{
    public class str_app
    {
        public const string ts_appname              = "ts_appname";
        public const string ts_bt_slogan            = "ts_bt_slogan";
        public const string t_app                   = "t_app";
        public const string ts_default_filename     = "ts_default_filename";
        public const string ts_help_file            = "ts_help_file";
        public const string ts_no_help_file         = "ts_no_help_file";
        public const string ts_report_dir           = "ts_report_dir";
        public const string ts_backup_dir           = "ts_backup_dir";
        public const string ts_template_dir         = "ts_template_dir";

        /// <summary>
        /// Keys for the short and long date format strings.
        /// </summary>
        public const string ts_short_date_fmt       = "ts_short_date_fmt";  
        public const string ts_long_date_fmt        = "ts_long_date_fmt";       

        /// <summary>
        /// Keys for the registration dialog's title, key file picker and buttons.
        /// </summary>
        public const string ts_reg_status_title     = "ts_reg_status_title";
        public const string ts_reg_keyfile_open_title = "ts_reg_keyfile_open_title";
        public const string ts_reg_keyfile_filter   = "ts_reg_keyfile_filter";
        public const string ts_reg_regbtn           = "ts_reg_regbtn";
        public const string ts_reg_done             = "ts_reg_done";
        public const string ts_reg_btn_openkeyfile  = "ts_reg_btn_openkeyfile";
        public const string ts_reg_purchasebtn      = "ts_reg_purchasebtn";

        /// <summary>
        /// Unlike its neighbours, this constant holds an image file name rather than a key named
        /// after itself.
        /// </summary>
        public const string ts_reg_ident_img        = "79x77_ts_lock.png";

        /// <summary>
        /// Keys for registration and report status messages.
        /// </summary>
        public const string ts_reg_op_disabled      = "ts_reg_op_disabled";
        public const string ts_reg_key_reg_expired  = "ts_reg_key_reg_expired";
        public const string ts_reg_key_install_expired = "ts_reg_key_install_expired";
        public const string ts_reg_report_invalid   = "ts_reg_report_invalid";
        public const string ts_reg_report_expired   = "ts_reg_report_expired";
        public const string ts_reg_report_active    = "ts_reg_report_active";

        /// <summary>
        /// Keys for the labels of the registration detail fields and the two registration messages.
        /// </summary>
        public const string ts_reg_status_life      = "ts_reg_status_life";
        public const string ts_reg_purchaseid       = "ts_reg_purchaseid";
        public const string ts_reg_running_no       = "ts_reg_running_no";
        public const string ts_reg_purchasedate     = "ts_reg_purchasedate";
        public const string ts_reg_product_id       = "ts_reg_product_id";
        public const string ts_reg_quantity         = "ts_reg_quantity";
        public const string ts_reg_regname          = "ts_reg_regname";
        public const string ts_reg_reseller_id      = "ts_reg_reseller_id";
        public const string ts_reg_install_expiry   = "ts_reg_install_expiry";
        public const string ts_reg_reg_expiry       = "ts_reg_reg_expiry";
        public const string ts_reg_noreg_msg        = "ts_reg_noreg_msg";
        public const string ts_reg_activereg_msg    = "ts_reg_activereg_msg";

        /// <summary>
        /// Protected, so the constants are reached through the class name and no instance is
        /// created outside derived classes.
        /// </summary>
        protected str_app()
        {
        }
    }
}
