/*
 * Implements IAnimateDrawing by forwarding each call, keyed by an entity ID string, to the shared
 * ShapeFactory.Instance. The constructor keeps the editor handler and asks it for the active
 * canvas once.
 */
using System.Windows.Media;
using System.Windows.Media.Animation;
using PlanningEditor.DrawLib.Globals;

namespace ToolFramework
{
    using PlanningEditor.DrawLib;

    internal class Animations : IAnimateDrawing
    {
        private PlanningEditor.IPlanningEditor planningEditorHandler;
        private PlanningEditor.EditorCanvas editorCanvas;
        /// <summary>
        /// The active canvas is read only here, so this object keeps the canvas that was active
        /// when it was built.
        /// </summary>
        public Animations(PlanningEditor.IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
            editorCanvas = planningEditorHandler.GetActiveEditorCanvas();
        }

        public Geometry GetRenderedGeometry(string entityID)
        {
            // No check is made on the ID here; whatever ShapeFactory returns for it is passed back
            // unchanged.
            return ShapeFactory.Instance.GetRenderedGeometryClone(entityID);
        }

        public void AnimateVisibility(string entityID, AnimationClock animationClock)
        {
            ShapeFactory.Instance.AnimateVisibility(entityID, animationClock);
        }

        public object GetAnimatableBrushes(string entityID)
        {
            return ShapeFactory.Instance.GetAnimatableBrushes(entityID);
        }


    }
}
