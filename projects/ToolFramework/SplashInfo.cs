namespace ToolFramework
{
    /// <summary>
    /// Splash screen settings read from the configuration: image, texts, size, position and the
    /// colours of the start-up and busy spinners.
    /// </summary>
    public struct SplashInfo
    {
        public string strSplashImage;
        public string strProductName;
        public string strVersionInfo;
        public string strCopyrightInfo;
        public string strSpinColor;
        public string strBusySpinColor;
        public int intHeight;
        public int intWidth;
        public int intPositionX;
        public int intPositionY;
    }
}
