using System;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// What a shape refuses to do. Flags: a shape is locked for a value when all its bits are set.
    /// The other names are the same three locks under the names some callers use.
    /// </summary>
    [Flags]
    public enum LockMode
    {
        None = 0,
        NoLock = None,
        Move = 1,
        Resize = 2,
        Rotate = 4,
        LockAll = Move | Resize | Rotate,
        StopMoving = Move,
        ShapeMove = Move,
        MoveOutside = Move,
        StopSizing = Resize,
        Size = Resize,
        PointMove = Resize,
        StopRotating = Rotate
    }
}
