/*
 * Holds one process-wide background colour and background image string for whoever asks for them.
 */
namespace ToolFramework
{
    using System.Drawing;

    public class Themes
    {
        private static Themes objThemes;
        private Color bgColor;
        private string bgImage;

        /// <summary>
        /// Created on first call; every later caller gets the same object, so a setting changed by
        /// one part of the program is seen by all.
        /// </summary>
        public static Themes GetThemesInstance()
        {
            if (objThemes == null)
            {
                objThemes = new Themes();
                return objThemes;
            }
            return objThemes;
        }

        public Color BackGroundColor
        {
            get
            {
                return bgColor;
            }
            set
            {
                bgColor = value;
            }
        }

        public string BackGroundImage
        {
            get
            {
                return bgImage;
            }
            set
            {
                bgImage = value;
            }
        }
    }
}
