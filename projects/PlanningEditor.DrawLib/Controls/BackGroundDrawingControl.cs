#region Namespaces
using System;
using System.Linq;
using System.Windows;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;

#endregion

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Provides functionaility related to background drawing Image
    /// Derived from StaticDrawingControl class
    /// </summary>

    public class BackGroundDrawingControl: StaticDrawingControl
    {

        #region StaticDrawingControl Override
        /// <summary>
        /// Initializes the background-drawing control
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas Instance</param>
        /// <param name="backgroundDrawingArgs">Reference instance of BackGroundDrawingArgs</param>
        public override void InitializeControl(DrawingEditorCanvas drawingCanvas, ref BackGroundDrawingArgs backgroundDrawingArgs)
        {
            BackGroundVisual backGroundVisual = CreateBackGroundVisualObject(drawingCanvas, backgroundDrawingArgs);
            if (backGroundVisual != null)
            {
                // Always null-checked, because an unsupported drawing type yields no visual and
                // the canvas is then left unchanged.
                Size drawingSize = backGroundVisual.BackgroundDrawingSize;
                // Writes the visual's size back into the args passed by ref, so the caller can
                // read the resolved drawing size.
                backgroundDrawingArgs.DrawingSize = backGroundVisual.BackgroundDrawingSize;
                AddBackGroundDrawingObject(drawingCanvas, backGroundVisual); 
            }
        }

        /// <summary>
        /// Creates a new BackGroundVisual object as per backgroundDrawingArgs
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas instance</param>
        /// <param name="backgroundDrawingArgs">Reference instance of BackGroundDrawingArgs</param>
        /// <returns>The new BackGroundVisual, or null for an unsupported drawing type</returns>
        private BackGroundVisual CreateBackGroundVisualObject(DrawingEditorCanvas drawingCanvas, BackGroundDrawingArgs backgroundDrawingArgs)
        {
            switch (backgroundDrawingArgs.DrawingType)
            {
                case BackGroundDrawingArgs.BackGroundType.ImageDrawing:
                case BackGroundDrawingArgs.BackGroundType.CADImageDrawing:
                    Uri imageUri = null;
                    // A null source gives a null URI, leaving the visual to rely on the supplied
                    // bitmap object.
                    if (backgroundDrawingArgs.Source != null)
                        imageUri = new Uri(backgroundDrawingArgs.Source, UriKind.RelativeOrAbsolute);
                    // The visual is sized to the canvas's current actual size, which is zero
                    // before layout.
                    return new BackGroundVisual(string.Empty, imageUri, new Rect(0, 0, drawingCanvas.ActualWidth, drawingCanvas.ActualHeight), backgroundDrawingArgs.BitmapImageObject);

                case BackGroundDrawingArgs.BackGroundType.CADVectorDrawing:
                    return new BackGroundVisual(string.Empty, backgroundDrawingArgs.CADdrawingGroup, new Rect(0, 0, drawingCanvas.ActualWidth, drawingCanvas.ActualHeight), backgroundDrawingArgs.DrawingSize);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Adds the BackGroundVisual object to the canvas after Clearing the old one
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas instance</param>
        /// <param name="backGroundVisual">BackGroundVisual instance</param>
        protected static void AddBackGroundDrawingObject(DrawingEditorCanvas drawingCanvas, BackGroundVisual backGroundVisual)
        {
            // The background is kept at index 0. Only a BackGroundVisual found there is removed,
            // so a shape at index 0 is never replaced by mistake.
            if (drawingCanvas.ShapeVisualList.Count > 0 && drawingCanvas.ShapeVisualList[0] is BackGroundVisual)
            {
                drawingCanvas.ShapeVisualList.RemoveItemAt(0);
            }
            drawingCanvas.ShapeVisualList.InsertItem(backGroundVisual.ID,0, backGroundVisual);
        }

        /// <summary>
        /// Function to set the drawing cursor 
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas instance</param>
        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            drawingCanvas.Cursor = CanvasUtils.DefaultCursor;
        }
        #endregion
    }
}
