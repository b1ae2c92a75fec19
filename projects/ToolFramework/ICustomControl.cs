/*
 * Custom view contract; Connect attaches it to the tool with a feature string.
 */
namespace ToolFramework
{
    public interface ICustomControl : IView, IMgr, ILocalizable, IHandler
    {
        #region Methods

        void Connect(IToolInfrastructure objIToolInfra, string strControlFeatures);

        #endregion
    }
}
