/*
 * A rectangle's four sides or its Center, with None as the zero default.
 */
namespace PlanningEditorDrawLib
{
    public enum RectSide
    {
        None =0,
        Left,
        Top,
        Right,
        Bottom,
        Center
    }
}
