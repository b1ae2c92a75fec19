namespace DXFImport
{
    /// <summary>
    /// Represents event handler implements drawing of various shapes in a UI
    /// </summary>
    /// <param name="arg">Argument to create shapes different shape elements</param>
    public delegate void DrawShapeHandler(ImageDrawing.ShapeEventArgs arg);
    /// <summary>
    /// Finished event , notifies that parsing has finished
    /// </summary>
    public delegate void Finished();
    /// <summary>
    /// Event , notifies that parsing has started
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="maxpos">Maximum progress position</param>
    public  delegate void Start(object sender,int maxpos);
    /// <summary>
    /// Event , notifies to step up parse progress
    /// </summary>
    /// <param name="sender">Source of the event</param>
    /// <param name="position">Current progress position</param>
    public  delegate void StepIt(object sender,int position);
  

}
