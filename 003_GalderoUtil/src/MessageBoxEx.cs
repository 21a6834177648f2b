/*
 * Static helpers that show WinForms message boxes whose texts come from resource keys through
 * AppRoot.ResStr. Each call is wrapped so errors are logged, not thrown. The question variants
 * return No when validation, formatting or showing fails. ValidateParams resolves the main message
 * and rejects missing input before anything is shown.
 */
using System;
using System.Windows.Forms;

namespace Galdero.Util
{
    public class MessageBoxEx
    {
        /// <summary>
        /// The constructor is protected; the class is used through its static methods.
        /// </summary>
        protected MessageBoxEx()
        {}

        protected static bool ValidateParams( AppRoot root, string reskey, out string disp )
        {
            // disp is always assigned, and is empty on failure. A key whose resource is missing or
            // empty returns false, the same as a null root.
            disp = "";
            if (root == null)               return false;
            if (reskey == null || reskey.Length < 1)     return false;

            disp = root.ResStr( reskey );
            if (disp == null || disp.Length < 1)  return false;

            return true;
        }

        // Allow a literal string to be passed (typically, Ex.ToString()), instead of a res key.
        public static void ShowLiteralErr( string disp, string caption )
        {
            try
            {               
                // No owner window is given, and the text is shown as passed, with a Stop icon and
                // an OK button.
                MessageBox.Show( disp, caption, MessageBoxButtons.OK, MessageBoxIcon.Stop );
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        // Standard Info message.
        public static void Show( AppRoot root, string reskey )
        {
            try
            {
                string disp;
                if (!ValidateParams( root, reskey, out disp ))
                {
                    Diag.LogWarning( "MessageBoxEx:  Invalid params passed" );
                    return;
                }

                // The caption is the application-name resource; a null lookup gives an empty
                // caption.
                string caption = root.ResStr( "ts_appname" );
                if (caption == null)    caption = "";
                
                MessageBox.Show( root.Winapp, disp, caption, 
                    MessageBoxButtons.OK, MessageBoxIcon.Information 
                    );
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
            }
        }

        // Convenience function for Yes No questions.
        public static DialogResult ShowYesNo( AppRoot root, string resformatspec, string resmsg, string rescaption, string literal )
        {
            try
            {                
                // Delegates with the Question icon.
                return ShowYesNo( MessageBoxIcon.Question, root, resformatspec, resmsg, rescaption, literal );
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
                return DialogResult.No;
            }
        }

        // Convenience function for Yes No questions.
        public static DialogResult ShowYesNo( MessageBoxIcon icon, AppRoot root, string resformatspec, string resmsg, string rescaption, string literal )
        {
            try
            {                                
                string disp;
                if (!ValidateParams( root, resmsg, out disp ))
                {
                    Diag.LogWarning( "MessageBoxEx:  Invalid params passed" );
                    return DialogResult.No;
                }

                // In the format spec, {0} is the resolved message and {1} is the literal. For
                // example, a spec "{0}: {1}" with the message "Delete item" and the literal
                // "a.txt" gives "Delete item: a.txt". A null or malformed spec throws inside
                // String.Format and ends in No.
                string formatspec = root.ResStr( resformatspec );                

                string msg = System.String.Format( formatspec, disp, literal );
                if (msg == null || msg.Length < 1)  return DialogResult.No;

                string caption = root.ResStr( rescaption );
                // A missing caption resource falls back to the fixed English word.
                if (caption == null || caption.Length < 1)
                {
                    caption = "Question";
                }

                // Button1, Yes, is the default button.
                DialogResult dr = MessageBox.Show( root.Winapp, msg, caption,
                    MessageBoxButtons.YesNo, icon, MessageBoxDefaultButton.Button1 );
                return dr;
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
                return DialogResult.No;
            }
        }

        // Convenience function for yes no cancel questions.
        public static DialogResult ShowYesNoCancel( AppRoot root, string resformatspec, string resmsg, string rescaption, string literal )
        {
            try
            {
                return ShowYesNoCancel( MessageBoxIcon.Question, root,
                    resformatspec, resmsg, rescaption, literal );
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
                return DialogResult.No;
            }
        }

        // Convenience function for yes no cancel questions.
        public static DialogResult ShowYesNoCancel( MessageBoxIcon icon, AppRoot root, 
            string resformatspec, string resmsg, string rescaption, string literal )
        {
            try
            {
                string disp;
                // Same steps as ShowYesNo with a Cancel button added; on failure the result is
                // still No, not Cancel.
                if (!ValidateParams( root, resmsg, out disp ))
                {
                    Diag.LogWarning( "MessageBoxEx:  Invalid params passed" );
                    return DialogResult.No;
                }
                
                string formatspec = root.ResStr( resformatspec );

                string msg = System.String.Format( formatspec, disp, literal );
                if (msg == null || msg.Length < 1)  return DialogResult.No;

                string caption = root.ResStr( rescaption );
                if (caption == null || caption.Length < 1)
                {
                    caption = "Question";
                }

                DialogResult dr = MessageBox.Show( root.Winapp, msg, caption,
                    MessageBoxButtons.YesNoCancel, icon, MessageBoxDefaultButton.Button1 );
                return dr;
            }
            catch (Exception ex)
            {
                Diag.LogException( ex );
                return DialogResult.No;
            }
        }
    }
}
