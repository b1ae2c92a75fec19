/*
 * Contract for the error list view: each message carries its window name and parent and child
 * entities, and ClearErrorMessage takes no filter.
 */
namespace ToolFramework
{
    public interface IErrorControl : IMgr, ILocalizable, IHandler
    {
        #region Methods
        void Connect(IToolInfrastructure objIToolInfrastructure);

        bool AddErrorMessage(string Windowname, Entity objParentEntity, Entity objChildEntity, string ErrorMessage);

        bool ClearErrorMessage();

        #endregion
    }
}
