/*
 * Contract for a form editor bound at Connect to one entity and editor rule, optionally as a
 * pop-up.
 */
namespace ToolFramework
{
    public interface IFormEditor : IView, IMgr, ILocalizable, IHandler
    {
        void Connect(
            Entity objEntity,
            IToolInfrastructure objIToolInfrastructure,
            EditorRules objRule,
            bool isPopUpWindow);

        Entity GetDisplayedEntity();
    }
}
