namespace ToolFramework
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Every components which needs culturing should implement this interface!
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Localizes the the specified CultureInfo and Resource Manager.
        /// </summary>
        /// <param name="objCultureInfo">The culture info.</param>
        /// <param name="objRM">The Resource Manager.</param>
        void Localize(CultureInfo objCultureInfo, ResourceManager objRM);
    }
}
