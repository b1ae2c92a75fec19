/*
 * Lets the user place a text shape on a DrawingEditorCanvas and type its content in a TextBox laid
 * over it. A mouse-down builds a new TextShape at the click point from the canvas's current
 * TextShapeArgs and adds it to the canvas. A mouse-up normalizes the last shape on the canvas and,
 * if it is a TextShape, opens the TextBox over it. EditText opens the same editor for an existing
 * shape. The instance holds the open TextBox, the shape being edited and that shape's text from
 * before editing, and every way of leaving the editor (Escape, plain Return, focus loss) passes
 * that shape to the canvas's HideTextbox.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Shapes;

namespace PlanningEditor.DrawLib.Controls
{
    /// <summary>
    /// Text Canvas control
    /// </summary>
    internal class TextControl : RectangleControlBase
    {
        #region Private:
        /// <summary>
        /// private variables
        /// </summary>
        private TextShapeArgs drawingShapeArgs;
        /// <summary>
        /// The currently open editor; each CreateTextBox call replaces it with a fresh TextBox.
        /// </summary>
        private TextBox editTextBox;
        /// <summary>
        /// Text of the shape when editing began, written back into the box when Escape is pressed.
        /// </summary>
        private string previousText;
        /// <summary>
        /// Shape handed to HideTextbox when editing ends.
        /// </summary>
        private TextShape editedTextShape;
        /// <summary>
        /// Canvas given to the constructor; the TextBox event handlers use this one, not the canvas
        /// passed to the mouse handlers.
        /// </summary>
        private DrawingEditorCanvas drawingCanvas;
        /// <summary>
        /// Set to true by EditText; within this class only the EditModeActivated setter can clear
        /// it.
        /// </summary>
        private bool edited;
        #endregion
        #region Properties:
        public TextBox EditTextBox
        {
            get
            {
                return editTextBox;
            }
            set
            {
                editTextBox = value;
            }
        }

        public string PreviousText
        {
            get
            {
                return previousText;
            }
        }
        public bool EditModeActivated
        {
            get
            {
                return edited;
            }
            set
            {
                edited = value;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="drawingCanvas"></param>
        public TextControl(DrawingEditorCanvas drawingCanvas)
        {
            this.drawingCanvas = drawingCanvas;
        }

        /// <summary>
        /// sets the cursor for the current shape
        /// </summary>
        /// <param name="drawingCanvas"></param>
        public override void SetCursor(DrawingEditorCanvas drawingCanvas)
        {
            ControlCursor = System.Windows.Input.Cursors.Pen;
            base.SetCursor(drawingCanvas);
        }
        /// <summary>
        /// MouseMove event handler
        /// </summary>
        /// <param name="drawingCanvas"></param>
        /// <param name="e"></param>
        public override void OnMouseMove(DrawingEditorCanvas drawingCanvas, MouseEventArgs e)
        {
            base.OnMouseMove(drawingCanvas, e);
        }

        /// <summary>
        /// MouseDown event handler
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas</param>
        /// <param name="e">event args</param>
        public override void OnMouseDown(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Position relative to the canvas, so the new shape's Left and Top are canvas
            // coordinates.
            Point pt = e.GetPosition(drawingCanvas);
            // Mouse-down creates nothing unless the canvas's current args are TextShapeArgs.
            if (drawingCanvas.ShapeArgs != null && (drawingCanvas.ShapeArgs is TextShapeArgs))
            {
                drawingShapeArgs = (TextShapeArgs)drawingCanvas.ShapeArgs;
                // The new args keep the template's ShapeID and its flags, but geometry and font
                // are fixed: a 100 by 20 box at the click point, empty text, Calibri 12 normal,
                // whatever font the template holds.
                TextShapeArgs s = new TextShapeArgs(drawingCanvas.ShapeArgs.ShapeID)
                                      {
                                          Left = pt.X,
                                          Top = pt.Y,
                                          Width = 100,
                                          Height = 20,
                                          Text = "",
                                          ActualScale = drawingCanvas.Scale,
                                          AdditionalInfo = drawingShapeArgs.AdditionalInfo,
                                          AllowConnection = drawingShapeArgs.AllowConnection,
                                          AllowMove = drawingShapeArgs.AllowMove,
                                          AllowResize = drawingShapeArgs.AllowResize,
                                          AllowRotate = drawingShapeArgs.AllowRotate,
                                          AllowScale = drawingShapeArgs.AllowScale,
                                          Angle = drawingShapeArgs.Angle,
                                          Caption = drawingShapeArgs.Caption,
                                          DrawingArgs = drawingShapeArgs.DrawingArgs,
                                          IsSelected = drawingShapeArgs.IsSelected,
                                          SupportsSubLevel = drawingShapeArgs.SupportsSubLevel,
                                          ToolTip = drawingShapeArgs.ToolTip,
                                          Visible = drawingShapeArgs.Visible,
                                          FontFamilyName = "Calibri",
                                          FontStyle = FontStyles.Normal,
                                          FontWeight = FontWeights.Normal,
                                          FontSize = 12,
                                          FontStrech = FontStretches.Normal
                                      };

                // OnMouseUp relies on this shape being the last one on the canvas when the button
                // is released.
                DrawingControlObject.AddNewObject(drawingCanvas, new TextShape(s));
            }
        }
        /// <summary>
        /// MouseUp event handler
        /// </summary>
        /// <param name="drawingCanvas">DrawingEditorCanvas</param>
        /// <param name="e">event args</param>
        public override void OnMouseUp(DrawingEditorCanvas drawingCanvas, MouseButtonEventArgs e)
        {
            // Ends any mouse capture taken during the drag before the editor takes focus.
            drawingCanvas.ReleaseMouseCapture();
            IShape shape = null;
            //if the shape count is greater than zero, the last shape is normalized
            if (drawingCanvas.ShapeCount > 0)
            {
                shape = drawingCanvas[drawingCanvas.ShapeCount - 1];
                if (shape != null)
                {
                    shape.Normalize();
                }
                TextShape textShape = shape as TextShape;
                if (textShape !=null)
                {
                    CreateTextBox(textShape, drawingCanvas);
                }
            }
            // The base handler runs only after the editor has been created.
            base.OnMouseUp(drawingCanvas, e);
        }

        /// <summary>
        /// Starts editing of the text in edit text box
        /// </summary>
        /// <param name="textShape">selected textShape object</param>
        /// <param name="drawingCanvas">drawing canvas</param>
        public void EditText(TextShape textShape, DrawingEditorCanvas drawingCanvas)
        {
            // The flag becomes true even when the shape does not allow editing and no TextBox
            // opens.
            edited = true;
            if (!textShape.AllowEditText)
                return;
            CreateTextBox(textShape, drawingCanvas);
        }

        /// <summary>
        /// Create a text box
        /// </summary>
        /// <param name="textShape">selected text shape object</param>
        /// <param name="drawingCanvas">drawing canvas</param>
        public void CreateTextBox(TextShape textShape, DrawingEditorCanvas drawingCanvas)
        {
            // Clears any selection on the canvas before the editor appears.
            CanvasUtils.DeselectAll(drawingCanvas);
            // Captured before the box is filled, so Escape can bring back the text the shape had
            // at this point.
            previousText = textShape.EditableText;
            editedTextShape = textShape;
            editTextBox = new TextBox();
            // The box starts with the shape's rectangle size and font so its text lays out like
            // the shape's text; the Loaded handler then adjusts the size.
            editTextBox.Width = textShape.Rectangle.Width;
            editTextBox.Height = textShape.Rectangle.Height;
            editTextBox.FontFamily = new FontFamily(textShape.FontFamilyName);
            editTextBox.FontSize = textShape.FontSize;
            editTextBox.FontStretch = textShape.FontStretch;
            editTextBox.FontStyle = textShape.FontStyle;
            editTextBox.FontWeight = textShape.FontWeight;
            editTextBox.Text = textShape.EditableText;
            // Multi-line input is allowed, but PreviewKeyDown takes a plain Return, so only a
            // Return pressed with a modifier reaches the box.
            editTextBox.AcceptsReturn = true;
            editTextBox.TextWrapping = TextWrapping.Wrap;
            drawingCanvas.Children.Add(editTextBox);
            // Placed at the shape's top-left corner; editTextBox_Loaded shifts it once layout is
            // known.
            Canvas.SetLeft(editTextBox, textShape.Rectangle.Left);
            Canvas.SetTop(editTextBox, textShape.Rectangle.Top);
            editTextBox.Focus();
            // Selecting all makes the first keystroke replace the existing text.
            editTextBox.SelectAll();
            editTextBox.Loaded += new RoutedEventHandler(editTextBox_Loaded);
            editTextBox.LostKeyboardFocus += new KeyboardFocusChangedEventHandler(editTextBox_LostKeyboardFocus);
            editTextBox.PreviewKeyDown += new KeyEventHandler(editTextBox_PreviewKeyDown);
            // LostFocus and LostKeyboardFocus both route to HideTextbox, so clicking elsewhere
            // ends editing and keeps the typed text.
            editTextBox.LostFocus += new RoutedEventHandler(editTextBox_LostFocus);
            // Removes the TextBox's default context menu.
            editTextBox.ContextMenu = null;
        }

        void editTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            double xOffset;
            double yOffset;

            // The offsets come from LibHelper for this box. The box moves left and up by them and
            // grows by twice each, so it spreads equally on every side. For example, xOffset 3
            // with Left 50 and Width 100 gives Left 47 and Width 106.
            LibHelper.CalculateTextOffset(editTextBox, out xOffset, out yOffset);
            //set new left alignment
            Canvas.SetLeft(editTextBox, Canvas.GetLeft(editTextBox) - xOffset);
            //set new top alignment
            Canvas.SetTop(editTextBox, Canvas.GetTop(editTextBox) - yOffset);
            editTextBox.Width = editTextBox.Width + xOffset + xOffset;
            editTextBox.Height = editTextBox.Height + yOffset + yOffset;
        }

        /// <summary>
        /// Invoked when editTextBox PreviewKeyDown event occurs.
        /// In case of pressed Esc key editTextBox is colapsed and the PreviouText
        /// is sent to TextShape object. If the Return key is pressed without
        /// modifiers, editTextBox is collapsed and EditableText is sent to TextShape object.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">KeyEvent data</param>
        void editTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels: the old text is put back in the box before HideTextbox runs, and the
            // key is marked handled.
            if (e.Key == Key.Escape)
            {
                editTextBox.Text = previousText;
                drawingCanvas.HideTextbox(editedTextShape);
                e.Handled = true;
            }
            else if (e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                // A plain Return ends editing with the typed text; marking it handled stops the
                // box from inserting a line break.
                drawingCanvas.HideTextbox(editedTextShape);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Invoked when editTextBox LostFocus event occurs
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RoutedEventArgs data</param>
        void editTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus loss ends editing the same way as a plain Return, with the typed text kept.
            drawingCanvas.HideTextbox(editedTextShape);
        }

        /// <summary>
        /// Invoked when editTextBox LostKeyboardFocus occurs
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">KeyboardFocusedEventArgs data</param>
        void editTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Handles keyboard focus moving to another element, which can happen without a
            // LostFocus on this box, and ends editing through the same HideTextbox call.
            drawingCanvas.HideTextbox(editedTextShape);
        }
        #endregion
    }
}
