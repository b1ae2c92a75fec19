/*
 * Contract for a list view of one entity type code, connected with a library path, view name and
 * features, refreshed on demand and pruned by property value.
 */
namespace ToolFramework
{
    public interface IListControl : IView, IMgr, ILocalizable, IHandler
    {
        #region Methods

        void Connect(IToolInfrastructure objIToolInfrastructure, string strLibraryPath, string strViewName, string strFeatures, string strEntityTypeCode);

        void RefreshListView();

        bool RemoveItem(string strValue, string strPropertyName);

        #endregion
    }
}
