/*
 * Shows and hides a static splash form during startup. Show fills in the version label and pumps
 * messages so the form paints; Hide closes and disposes it.
 */
using System;

using Galdero.Util;

namespace Galdero.FilmTool
{
    /// <summary>
    /// Summary description for Splash.
    /// </summary>
    public class Splash
    {
        /// <summary>
        /// A single shared instance: each Show replaces it and Hide disposes it, so Hide acts on
        /// the most recent Show.
        /// </summary>
        protected static Designer.designer_splash _splash;

        protected Splash()
        {
        }

        public static void Show()
        {
            try
            {
                _splash = new Galdero.FilmTool.Designer.designer_splash
                    ();

                // this probably should be put somewhere better...
                System.Version v = System.Reflection.Assembly.GetExecutingAssembly().
                    GetName().Version;


                string vs = "Version " + v.Major + "." + v.Minor;

                _splash._LABEL_VERSION.Text = vs;

                _splash.Show();
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }

        public static void Hide()
        {
            try
            {
                _splash.Close();
                _splash.Dispose();
            }
            catch (Exception e)
            {
                Diag.LogException(e);
            }
        }
    }
}
