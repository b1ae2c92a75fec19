#region Class definition
using System;
namespace ToolFramework
{
    /// <summary>
    ///EventArgs of the OnRotationModeChanged event of EditorControl class.
    /// </summary>
    public class RotationModeEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the enmMode value.
        /// </summary>
        public EditorControl.enmMode Mode;

        /// <summary>
        /// Stores the status of the Check(property binding within the Control section.)
        /// </summary>
        public bool Tag;

        /// <summary>
        /// Stores the rotated angle value.
        /// </summary>
        public float Angle;

    }
    #endregion Class Definitions
    /// <summary>
    ///EventArgs of the  OnLockStateChanged event of EditorControl class.
    /// </summary>
    public class LockModeChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Lock state that the event reports.
        /// </summary>
        public EntityLockMode LockMode;
        /// <summary>
        /// Kind of canvas item whose lock state changed.
        /// </summary>
        public CanvasShapeType ShapeType;
    }
}
