/*
 * Holds shared settings for the forms that host the grid and command-bar controls: the license
 * text for each control, the theme resource file and its ini name, the grid's visual theme, and a
 * text lookup that hands its input back unchanged.
 */
namespace LanteNo.Classes
{
    using System;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using XtremePropertyGrid;
    using XtremeCommandBars;
    using XtremeDockingPane;

    public static class HelperClass
    {
        #region Methods
        /// <summary>
        /// Returns StringToTranslate exactly as passed, so "&amp;Purge" keeps its ampersand;
        /// StripAmpersend does not change the result.
        /// </summary>
        internal static string getTranslation(string StringToTranslate, bool StripAmpersend = false)
        {
            try
            {
                return StringToTranslate;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        /// <summary>
        /// Builds the three-line string that frmPurgeManager assigns to
        /// PropertyGridGlobalSettings.License, joining the lines with Environment.NewLine.
        /// </summary>
        public static string PropertyGrid()
        {
            try
            {
                return "Property Grid Control Copyright (c) 1998-2016 Codejock Software" +
                Environment.NewLine + "PRODUCT-ID: Codejock.PropertyGrid.ActiveX.v17.3" + Environment.NewLine + "VALIDATE-CODE: YOUR-VALIDATE-CODE";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same three-line layout as PropertyGrid(), assigned to CommandBarsGlobalSettings.License.
        /// </summary>
        public static string CommandBarsLicence()
        {
            try
            {
                return "CommandBars Control Copyright (c) 1998-2016 Codejock Software" +
                Environment.NewLine + "PRODUCT-ID: Codejock.CommandBars.ActiveX.v17.3" + Environment.NewLine + "VALIDATE-CODE: YOUR-VALIDATE-CODE";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A relative path, passed together with CodeJockIniDll to ResourceImages.LoadFromFile for
        /// both global settings objects in every frmPurgeManager constructor.
        /// </summary>
        public static string CodeJockThemeDll = @"controls\Office2010.dll";
        public static string CodeJockIniDll = @"Office2010Silver.ini";

        /// <summary>
        /// Read by BuildPropertyGrid to set wndPropertyGrid.VisualTheme.
        /// </summary>
        public static XTPPropertyGridVisualTheme GetPropertyGridTheme
        {
            get
            {
                return XTPPropertyGridVisualTheme.xtpGridThemeOffice2007;
            }
        }

    }
}
