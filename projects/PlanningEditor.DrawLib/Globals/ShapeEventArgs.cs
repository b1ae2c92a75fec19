/*
 * Carries a shape's ShapeArgs through a shape event, fixed at construction, along with Cancel and
 * Result flags that handlers can set.
 */
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Globals
{
    public class ShapeEventArgs
    {
        #region Constructor

        public ShapeEventArgs(ShapeArgs shapeArgs)
        {
            this.shapeArgs = shapeArgs;
        }

        #endregion
        #region Properties

        private ShapeArgs shapeArgs;
        public bool Cancel { get; set; }
        public ShapeArgs ShapeArgs { get { return shapeArgs; } }
        public bool Result { get; set; }

        #endregion Properties
    }
}
