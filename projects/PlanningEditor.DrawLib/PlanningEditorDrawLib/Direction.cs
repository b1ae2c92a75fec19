/*
 * Four directions plus None, which is 0 and the default.
 */
namespace PlanningEditorDrawLib
{
    public enum Direction
    {
        None = 0,
        Left,
        Right,
        Down,
        Up
    }
}
