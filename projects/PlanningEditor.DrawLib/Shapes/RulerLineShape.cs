/*
 * Draws a straight ruler line between two points, with a pin icon at each end and a highlighted
 * length label at the midpoint. The label shows either rounded pixels or a distance converted
 * through the ruler's scale factor and unit, depending on the line mode. Hit testing, intersection
 * and handle dragging all work on the two end points, and the line is treated as a stroke widened
 * by LineHitTestWidth. Pin and text sizes are divided by ActualScale so that they keep the same
 * on-screen size at any zoom.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PlanningEditor.DrawLib.Globals;


namespace PlanningEditor.DrawLib.Shapes
{
  public class RulerLineShape : ShapeBase<PolylineShapeArgs>
  {
    #region Constructor

    /// <summary>
    /// Reads Points[0] and Points[1], so the args must carry at least two points. The pin icon path
    /// is built from the application's base directory, and the image itself is loaded later, on
    /// first draw.
    /// </summary>
    public RulerLineShape(PolylineShapeArgs shapeArgs)
      : base(shapeArgs)
    {
      this.lineStart = shapeArgs.Points[0];
      this.lineEnd = shapeArgs.Points[1];
      string basePath = System.AppDomain.CurrentDomain.BaseDirectory;
      string relativeStrPath = @"Images\PE_Pin.ico";
      string fullPath = Path.Combine(basePath, relativeStrPath);
      this.uriSourcePin = new Uri(fullPath, UriKind.RelativeOrAbsolute);
      this.rulerData = shapeArgs.RulerData;
      this.mode = shapeArgs.Mode;
    }

    #endregion


    #region Public Behaviors

    public override ShapeKind ShapeKind
    {
      get { return ShapeKind.Line; }
    }

    public Point Start
    {
      get { return this.lineStart; }
      set { this.lineStart = value; }
    }

    public Point End
    {
      get { return this.lineEnd; }
      set { this.lineEnd = value; }
    }

    /// <summary>
    /// Implement draw
    /// </summary>
    public override void Draw(DrawingContext dc)
    {
      if (dc != null)
      {
        dc.DrawLine(new Pen(this.borderBrush, this.ActualLineWidth), this.lineStart, this.lineEnd);
        this.DrawPinIcon(dc);

        Typeface typeface = new Typeface("Arial");
        Vector startVector = new Vector(this.lineStart.X, this.lineStart.Y);
        Vector endVector = new Vector(this.lineEnd.X, this.lineEnd.Y);
        // The order of subtraction does not matter, because only the vector's Length is used. For
        // example, (0,0) to (30,40) has length 50.
        Vector vector = Vector.Subtract(startVector, endVector);

        string distanceString = string.Empty;
        if (this.mode == PolylineShapeArgs.LineMode.Line)
        {
          // In Line mode the label is the rounded pixel length, for example "50 px". Modes other
          // than Line and Measurement leave the string empty, so no label is drawn.
          distanceString = System.Math.Round(vector.Length, 0) + " px";
        }
        else if (this.mode == PolylineShapeArgs.LineMode.Measurement)
        {
          distanceString = CalculateDistance(vector);
        }

        if (!string.IsNullOrEmpty(distanceString))
        {
          // The label is anchored at the line's midpoint, shifted 5 units down.
          Point textPoint = new Point((startVector.X + endVector.X) / 2, ((startVector.Y + endVector.Y) / 2) + 5);
          // Font size 14 / ActualScale keeps the text at 14 units on screen; for example,
          // ActualScale 2 gives 7.
          FormattedText highlightedFormattedText = new FormattedText(
              distanceString,
              CultureInfo.CurrentCulture,
              FlowDirection.LeftToRight,
              typeface,
              14 * (1 / this.ActualScale),
              Brushes.Red);
          highlightedFormattedText.SetFontWeight(FontWeights.Regular);
          highlightedFormattedText.TextAlignment = TextAlignment.Left;

          // A yellow, blue-outlined highlight shape is drawn behind the red text so the label
          // stays readable over the drawing.
          Geometry textShadow = highlightedFormattedText.BuildHighlightGeometry(textPoint);
          dc.DrawGeometry(Brushes.Yellow, new Pen(Brushes.Blue, 0.5 / this.ActualScale), textShadow);
          dc.DrawText(highlightedFormattedText, textPoint);
        }
        base.Draw(dc);
      }
      else
        throw new System.ArgumentNullException("DrawingContext");
    }

    /// <summary>
    /// Rounds the pixel length first, then divides it by ScaleFactor and rounds to two decimals.
    /// For example, a length of 50 with ScaleFactor 20 gives 2.5, formatted with the unit and
    /// padded with a space on each side.
    /// </summary>
    private string CalculateDistance(Vector vector)
    {
      double length = System.Math.Round(vector.Length, 0);
      double distanceByMeasuringUnit = System.Math.Round((length / this.rulerData.ScaleFactor), 2);
      string distanceString = string.Format(" {0} {1} ", distanceByMeasuringUnit, this.rulerData.MeasuringUnit);

      return distanceString;
    }

    /// <summary>
    /// Draws start and end points with a pin icon
    /// </summary>
    /// <param name="drawingContext"></param>
    private void DrawPinIcon(DrawingContext drawingContext)
    {
      // Each icon is 32 screen units square and sits mostly above its end point: it is offset 30
      // up, and 10 left at the start or 5 left at the end, all divided by ActualScale.
      Rect startPinIconRect = new Rect(lineStart.X - (10 / this.ActualScale),
          lineStart.Y - (30 / this.ActualScale),
          32 / this.ActualScale,
          32 / this.ActualScale);
      Rect endPinIconRect = new Rect(lineEnd.X - (5 / this.ActualScale),
          lineEnd.Y - (30 / this.ActualScale),
          32 / this.ActualScale,
          32 / this.ActualScale);

      // Draw pin icon at start and end points
      drawingContext.DrawImage(this.GetPinImageSource(), startPinIconRect);
      drawingContext.DrawImage(this.GetPinImageSource(), endPinIconRect);
    }

    /// <summary>
    /// Loads the pin bitmap once, freezes it and caches it, so both icons and every later draw
    /// share the same instance.
    /// </summary>
    protected ImageSource GetPinImageSource()
    {
      if (this.imageSourcePin == null)
      {
        this.imageSourcePin = new BitmapImage(this.uriSourcePin);
        this.imageSourcePin.Freeze(); // This will improve performance. Not needed but a little effort.
      }

      return this.imageSourcePin;
    }

    public override bool Contains(Point point)
    {
      LineGeometry line = new LineGeometry(this.lineStart, this.lineEnd);
      // A point is on the line if it falls within the stroke of a pen LineHitTestWidth wide drawn
      // along the segment.
      return line.StrokeContains(new Pen(Brushes.Black, LineHitTestWidth), point);
    }

    public override int SelectionHandleCount
    {
      get { return 2; }
    }

    /// <summary>
    /// Handle 1 is the start point; any other number returns the end point.
    /// </summary>
    public override Point GetSelectionHandle(int handleNumber)
    {
      if (handleNumber == 1)
      {
        return this.lineStart;
      }
      else
      {
        return this.lineEnd;
      }
    }

    /// <summary>
    /// Returns a handle number (1 or 2) when a selected shape's handle is hit, 0 when the line
    /// itself is hit, and -1 otherwise. Handles are tested before the line.
    /// </summary>
    public override int MakeHitTest(Point point, out HitInfo hitInfo)
    {
      hitInfo = HitInfo.None;

      if (!this.SupportsSelection)
      {
        return -1;
      }

      if (this.IsSelected)
      {
        for (int i = 1; i <= this.SelectionHandleCount; i++)
        {
          if (this.GetSelectionHandleRectangle(i).Contains(point))
          {
            hitInfo = HitInfo.Handle;
            return i;
          }
        }
      }

      // A caption hit only marks hitInfo here. If the line is not hit as well, the method still
      // returns -1 while hitInfo stays Caption.
      if (this.allowCaptionDisplay && this.captionRect.Contains(point))
      {
        hitInfo = HitInfo.Caption;
      }

      if (this.Contains(point))
      {
        hitInfo = (hitInfo == HitInfo.Caption)
          ? HitInfo.CaptionAndBounds
          : HitInfo.Stroke;

        return 0;
      }

      return -1;
    }

    public override bool IntersectsWith(Rect rectangle)
    {
      RectangleGeometry boundingBox = new RectangleGeometry(rectangle);
      LineGeometry line = new LineGeometry(this.lineStart, this.lineEnd);
      // The segment is widened by the hit-test pen, and the rectangle counts as intersecting if
      // any of that widened area overlaps it.
      PathGeometry widenedGeometry = line.GetWidenedPathGeometry(new Pen(Brushes.Black, LineHitTestWidth));
      PathGeometry intersectGeometry = Geometry.Combine(boundingBox, widenedGeometry, GeometryCombineMode.Intersect, null);
      return !intersectGeometry.IsEmpty();
    }

    public override Cursor GetSelectionHandleCursor(int handleNumber)
    {
      switch (handleNumber)
      {
        case 1:
        case 2:
          return Cursors.SizeAll;

        default:
          return CanvasUtils.DefaultCursor;
      }
    }

    /// <summary>
    /// Implement ResizeSelectionHandleTo
    /// </summary>
    public override void ResizeSelectionHandleTo(Point point, int handleNumber)
    {
      // Handle 1 moves the start point; any other handle number moves the end point.
      if (handleNumber == 1)
      {
        this.lineStart = point;
      }
      else
      {
        this.lineEnd = point;
      }

      this.Refresh();
    }

    /// <summary>
    /// Implement Move
    /// </summary>
    public override void Move(double deltaX, double deltaY)
    {
      // lineStart and lineEnd are fields of a struct type, so these compound assignments update
      // the stored points in place.
      this.lineStart.X += deltaX;
      this.lineStart.Y += deltaY;
      this.lineEnd.X += deltaX;
      this.lineEnd.Y += deltaY;

      this.Refresh();
    }

    /// <summary>
    /// Overloading DrawCaption, but don't want to do anything when caption is drawn,
    /// In case of line we don't want to do anything when caption is to be dislayed
    /// </summary>
    public override void DrawCaption(DrawingContext drawingContext)
    {
    }

    /// <summary>
    /// Overloading DrawInfo, but don't want to do anything when information is drawn
    /// </summary>
    public override void DrawInfo(DrawingContext drawingContext)
    {
    }

    /// <summary>
    /// A Rect built from two points covers both of them in either order, so the bounds stay valid
    /// when the end lies above or left of the start.
    /// </summary>
    public override Rect Bounds { get { return new Rect(this.lineStart, this.lineEnd); } }

    /// <summary>
    /// The args always carry AllowMove and AllowResize as false, whatever this instance allows. The
    /// Points initializer adds both end points to the args' existing Points collection, in the
    /// order the constructor reads them back.
    /// </summary>
    public override PolylineShapeArgs GetShapeArgs()
    {
      PolylineShapeArgs lineShapeArgs = new PolylineShapeArgs(ID)
      {
        // Basics
        IsSelected = this.selected,
        ActualScale = this.actualScale,
        IsAttached = this.isAttached,

        // Drawing Params
        DrawingArgs = new DrawingParams()
        {
          BorderBrush = this.borderBrush,
          BackBrush = this.backBrush,
          ForeBrush = this.foreBrush,
          SelectionHandleBrush = this.selectionHandleBrush,
          TextFont = this.textFont,
          BorderThickness = this.lineWidth
        },

        // Caption
        Caption = new Caption()
        {
          Text = this.captionText,
          Visible = this.allowCaptionDisplay,
          Position = this.captionPosition,
          ImageIconVisiblity = this.allowCaptionImageIcon,
          ImageIconSource = this.captionImageIconSource,
          AllowBorder = this.allowCaptionBorder,
          TrimDisplayText = this.trimCaptionText
        },

        // Info
        AdditionalInfo = new Info()
        {
          Text = this.infoOnSelectionText,
          Visible = this.allowInfoOnSelection,
          Position = this.infoOnSelectionPosition
        },

        // Shape
        Visible = this.isVisible,
        ToolTip = this.ToolTip,
        AllowMove = false,
        AllowResize = false,
        Points = { this.lineStart, this.lineEnd },
        RulerData = this.rulerData,
        Mode = this.mode,

        // Others
        SelectionBrush = this.selectionBrush,
        SelectionHandleBrush = this.selectionHandleBrush,
        GroupSelectionBrush = this.GroupSelectionBrush
      };

      return lineShapeArgs;
    }

    #endregion


    #region Protected and Private Members

    protected Point lineStart;
    protected Point lineEnd;
    /// <summary>
    /// Absolute path to the pin icon under the application's base directory.
    /// </summary>
    private Uri uriSourcePin;
    /// <summary>
    /// Lazily loaded, frozen pin image; it stays null until the first draw.
    /// </summary>
    private ImageSource imageSourcePin;
    /// <summary>
    /// Supplies the ScaleFactor and MeasuringUnit used by Measurement mode.
    /// </summary>
    private RulerMeasurementFactor rulerData;
    private PolylineShapeArgs.LineMode mode;

    #endregion
  }
}
