/*
 * Contract for a library view, connected with a library path and feature string, that exposes an
 * IOutlookControl.
 */
namespace ToolFramework
{
    public interface ILibraryControl : IMgr, ILocalizable, IHandler
    {
        #region Methods
        void Connect(IToolInfrastructure objIToolInfrastructure, string strLibraryPath, string strFeatures);

        IOutlookControl GetOutlookControl();

        #endregion
    }
}
