/*
 * Ten shape editing events, AddShape 0 to Paste 9. Add through Rotate equal the first five, so
 * ToString may return either name.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public enum ShapeEventMode
    {
        AddShape = 0,
        DeleteShape,
        MoveShape,
        ResizeShape,
        RotateShape,
        DoubleClick,
        Lock,
        Cut,
        Copy,
        Paste,

        // The names the framework's handlers are keyed by.
        Add = AddShape,
        Delete = DeleteShape,
        Move = MoveShape,
        Resize = ResizeShape,
        Rotate = RotateShape
    }
}
