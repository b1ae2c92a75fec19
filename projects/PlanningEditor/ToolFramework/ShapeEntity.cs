/*
 * Abstract base linking a string id to a framework entity; each subclass reports its graphical
 * entity code.
 */
namespace ToolFramework
{
    using PlanningEditor.DrawLib;
    using PlanningEditor.DrawLib.Globals;

    internal abstract class ShapeEntity
    {
        /// <summary>
        /// The constructor leaves this null and sets only the id.
        /// </summary>
        internal Entity FrameworkEntity;
        internal string Id;

        internal ShapeEntity(string id)
        {
            this.Id = id;
        }

        internal abstract GraphicalEntityCode GetGraphicalEntityCode();
    }
}
