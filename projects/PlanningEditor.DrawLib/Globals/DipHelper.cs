using System;
using System.Windows;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// This class is used to convert from default dpi to specified Dpi on the present device
    /// </summary>
    public static class DipHelper
    {
        /// <summary>
        /// WPF device-independent units: 96 per inch.
        /// </summary>
        private const double DpiBase = 96.0;

        /// <summary>
        /// Convert MM(Millimeter) to DIP.
        /// </summary>
        /// <param name="mm"></param>
        /// <returns></returns>
        public static double MmToDip(double mm)
        {
            return CmToDip(mm / 10);
        }

        /// <summary>
        /// Convert CM(Centimeter) to DIP.
        /// </summary>
        /// <param name="cm"></param>
        /// <returns></returns>
        public static double CmToDip(double cm)
        {
            // Conversion goes through inches at 2.54 cm each, so 2.54 cm gives 96.
            return cm * DpiBase / 2.54;
        }

        /// <summary>
        /// Same as above, using baseScale units per inch instead of 96.
        /// </summary>
        public static double CmToDip(double cm, double baseScale)
        {
            return cm * baseScale / 2.54;
        }

        /// <summary>
        /// Convert Inch to DIP.
        /// </summary>
        /// <param name="inch"></param>
        /// <returns></returns>
        public static double InchToDip(double inch)
        {
            return inch * DpiBase;
        }

        public static double InchToDip(double inch, double baseScale)
        {
            return inch * baseScale;
        }

        /// <summary>
        /// Convert DIP to Inch.
        /// </summary>
        /// <param name="dip"></param>
        /// <returns></returns>
        public static double DipToInch(double dip)
        {
            return dip / DpiBase;
        }

        /// <summary>
        /// Convert Pt(Points mark used in the print field.(72pts per Inch)) to DIP.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double PtToDip(double pt)
        {
            // At 72 points per inch, 12 pt gives 16 units.
            return pt * DpiBase / 72;
        }

        /// <summary>
        /// Convert DIP to Cm.
        /// </summary>
        /// <param name="dip"></param>
        /// <returns></returns>
        public static double DipToCm(double dip)
        {
            return dip * 2.54 / DpiBase;
        }

        /// <summary>
        /// Convert Dip to MM.
        /// </summary>
        /// <param name="dip"></param>
        /// <returns></returns>
        public static double DipToMm(double dip)
        {
            return DipToCm(dip) * 10;
        }

        #region Screen Physical Resolution methods

        /// <summary>
        /// Gets system DPI factor.
        /// </summary>
        /// <returns>system DPI factor.</returns>
        private static Point GetSystemDpiFactor()
        {
            // Requires a shown main window; otherwise FromVisual returns null and the next line
            // throws.
            PresentationSource presentationSource = System.Windows.PresentationSource.FromVisual(Application.Current.MainWindow);

            // Gets values of DPI factors.
            Matrix dpiMatrix = presentationSource.CompositionTarget.TransformToDevice;

            // Represents factors in point format (x,y).
            return new Point(dpiMatrix.M11, dpiMatrix.M22);
        }

        /// <summary>
        /// Gets the current system DPI.
        /// </summary>
        /// <returns>The current system DPI.</returns>
        public static Point GetSystemDpi()
        {
            Point systemDpiFactor = GetSystemDpiFactor();
            return new Point(systemDpiFactor.X * DpiBase, systemDpiFactor.Y * DpiBase);
        }

        /// <summary>
        /// Gets current screen physical resolution (DPI) based on the screen special diagonal size.
        /// </summary>
        /// <param name="diagonalScreenSize">Gets the system diagonal size of the screen.</param>
        /// <returns>current screen physical resolution.</returns>
        public static Point GetPhysicalDpi(double diagonalScreenSize)
        {
            // Assumes the primary screen; diagonalScreenSize is in inches.
            Point factors = GetSystemDpiFactor();

            // Calculates logical screen size.
            double logicalWidth = SystemParameters.PrimaryScreenWidth * factors.X;
            double logicalHeight = SystemParameters.PrimaryScreenHeight * factors.Y;
            // For example, 1920 by 1080 gives a ratio of about 1.778 and a diagonal factor of
            // about 2.04, so a 24 inch screen is about 11.77 inches high and about 92 DPI.
            double ratio = logicalWidth / logicalHeight;

            // Finding diagonal side length of the screen triangle using Pythagoras.
            double diagonalLength = Math.Sqrt(ratio * ratio + 1);
            double screenHeight = diagonalScreenSize / diagonalLength;
            double screenWidth = ratio * screenHeight;

            // Dots per inch concerns of screen resolution not of screen scale factors.
            double dpiX = Math.Round(logicalWidth / screenWidth);
            double dpiY = Math.Round(logicalHeight / screenHeight);

            return new Point(dpiX, dpiY);
        }

        /// <summary>
        /// Calculates scale factor of physical DPI from system DPI.
        /// </summary>
        /// <param name="dpi">The DPI of the current screen.</param>
        /// <returns>Factor point.</returns>
        public static Point DpiToScaleFactor(Point dpi)
        {
            // A value of 1 means the physical DPI equals the system DPI.
            Point systemDpi = GetSystemDpi();
            return new Point(dpi.X / systemDpi.X, dpi.Y / systemDpi.Y);
        }

        /// <summary>
        /// Gets scale factor of physical DPI from system DPI for current screen independently of scale settings.
        /// </summary>
        /// <param name="diagonalScreenSize">Gets the system diagonal size of the screen.</param>
        /// <returns>scale factor.</returns>
        public static Point GetScreenIndependentScaleFactor(double diagonalScreenSize)
        {
            return DpiToScaleFactor(GetPhysicalDpi(diagonalScreenSize));
        }

        #endregion
    }
}
