using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using PlanningEditor.DrawLib.Globals;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Input;
using System.Diagnostics;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// RectangleShapeBase strictly deals with the rectangular shape .
    /// </summary>
    public abstract class RectangleShapeBase<U> : ShapeBase<U>, IRectangleShape where U: RectShapeArgs
    {
        protected const double rotateLollyPopHeight = 15;
        protected const double ConnectionHandleSize = 8;
        protected double rectLeft;
        protected double rectTop;
        protected double rectRight;
        protected double rectBottom;
        protected double height;
        protected double width;
        protected bool connectable;
        protected double angle;
        protected bool allowDecorate = true;
        private IDictionary<ConnectionShape, ConnectionCorner> connectionHooks = new Dictionary<ConnectionShape, ConnectionCorner>();

        /// <summary>
        /// This is the common constructor for shape creation , for details see ShapeBase
        /// </summary>
        public RectangleShapeBase(U shapeArgs) : base(shapeArgs)
        {
            // Decorators is keyed by position, so each position holds at most one decorator.
            decorators = new Dictionary<DecoratePosition, Decorator>();
            this.AllowMove = shapeArgs.AllowMove;
            this.AllowResize = shapeArgs.AllowResize;
            this.AllowRotate = shapeArgs.AllowRotate;
            this.AllowScale = shapeArgs.AllowScale;
            this.AllowConnection = shapeArgs.AllowConnection;
            angle = shapeArgs.Angle;
            this.Left = shapeArgs.Left;
            this.Top = shapeArgs.Top;
            this.height = shapeArgs.Height;
            this.width = shapeArgs.Width;
            // Right and Bottom are derived from the args, so Left + Width and Top + Height define
            // the starting extent.
            this.Right = shapeArgs.Left + shapeArgs.Width;
            this.Bottom = shapeArgs.Top + shapeArgs.Height;
            allowClose = shapeArgs.AllowCloseFromUI;
        }

        /// <summary>
        /// The rectangle.
        /// </summary>
        public Rect Rectangle
        {
            get
            {
                // Edges may be stored inverted while a handle is dragged past its opposite side,
                // so the smaller value is taken as the origin and the absolute difference as the
                // size.
                double left = rectLeft <= rectRight ? rectLeft : rectRight;
                double top = rectTop <= rectBottom ? rectTop : rectBottom;
                double w = Math.Abs(rectRight - rectLeft);
                double h = Math.Abs(rectBottom - rectTop);

                // With scaling off the shape keeps its on-screen size: the stored width and height
                // are divided by ActualScale, e.g. width 100 at ActualScale 2 gives w = 50.
                if (!this.AllowScale)
                {
                    w = this.width * (1 / (this.ActualScale));
                    h = this.height * (1 / (this.ActualScale));
                    // This getter writes back Right and Bottom, so reading Rectangle, Bounds or
                    // CenterPoint also resizes the stored edges when scaling is off.
                    rectRight = left + w;
                    rectBottom = top + h;
                }
                return new Rect(left, top, w, h);
            }
        }

        /// <summary>
        /// The Left side of the rectangle.
        /// </summary>
        public double Left
        {
            get
            {
                return rectLeft;
            }
            set
            {
                rectLeft = value;
            }
        }

        /// <summary>
        /// The Top side of the rectangle.
        /// </summary>
        public double Top
        {
            get
            {
                return rectTop;
            }
            set
            {
                rectTop = value;
            }
        }

        /// <summary>
        /// The Right side of the rectangle.
        /// </summary>
        public double Right
        {
            get
            {
                return rectRight;
            }
            set
            {
                rectRight = value;
            }
        }

        /// <summary>
        /// The Bottom side of the rectangle.
        /// </summary>
        public double Bottom
        {
            get
            {
                return rectBottom;
            }
            set
            {
                rectBottom = value;
            }
        }

        protected virtual Geometry GeometryObject { get; set; }
        /// <summary>
        /// Sets/gets whether this shapes is connectable or not. for connection points showup and other references also see CanConnect and AllowConnection.
        /// </summary>
        public bool IsConnectable
        {
            get { return connectable; }
            set
            {
                connectable = value;
                Refresh();

            }
        }
        /// <summary>
        /// Get the Area covered by this shape on the canvas
        /// </summary>
        public override double Area
        {
            get
            {
                return GeometryObject == null ? 0 : GeometryObject.GetArea();
            }
        }
        /// <summary>
        /// Gets or sets whether this shape allows to be closed from UI.
        /// </summary>
        public bool AllowClose
        {
            get
            {
                return allowClose;
            }
            set
            {
                allowClose = value;
                Refresh();
            }
        }


        /// <summary>
        /// Gets the Bounds (Rectangle) for this shape on the canvas
        /// </summary>
        public override Rect Bounds
        {
            get { return Rectangle; }
        }

        /// <summary>
        /// The number of selections handles for this shape .
        /// </summary>
        public override int SelectionHandleCount
        {
            get { return 9; }
        }

        /// <summary>
        /// This method draws the selection handles for this shape
        /// </summary>
        public override void DrawSelection(DrawingContext drawingContext)
        {
            Pen selPen = null;
            // A grouped shape shows only the group background and no handles, so it returns before
            // the handle loop.
            if (IsGrouped)
            {
                Brush selBrush = groupSelectionBrush.Clone();
                selBrush.Opacity = 1;
                selPen = new Pen(selBrush, 1/ActualScale);
                BackgroundSelectionRectangle(drawingContext, Rectangle, groupSelectionBrush, selPen);
                return;
            }
            else BackgroundSelectionRectangle(drawingContext, Rectangle, selectionBrush, selPen);

            // Handle numbers 1 to SelectionHandleCount are turned into CursorDirection by parsing
            // the number as text, so the enum values must match these numbers.
            for (int i = 1; i <= SelectionHandleCount; i++)
            {
                CursorDirection direction;
                Enum.TryParse(i.ToString(), out direction);
                if (Utilities.IsRectangleCorner(direction))
                {
                    DrawSelectionRectangle(drawingContext, GetSelectionHandleRectangle(i), i);
                }
                else if (Utilities.IsRotateCorner(direction))
                {
                    // The rotate handle is drawn only when rotation is both allowed and not
                    // locked; the corner handles are drawn regardless of locks.
                    if (!this.IsLocked(LockMode, Globals.LockMode.Rotate) && AllowRotate) DrawRotateSelectionHandle(drawingContext);
                }
                else
                {
                    if (!this.IsLocked(LockMode, Globals.LockMode.Resize) && AllowResize) DrawSelectionRectangle(drawingContext, GetSelectionHandleRectangle(i), i);
                }
            }
        }

        /// <summary>
        /// This method draws the Rotation selection handle for this shape
        /// </summary>
        protected virtual void DrawRotateSelectionHandle(DrawingContext drawingContext)
        {
            if (AllowRotate)
            {
                Rect rotateSelectionRect = GetSelectionHandleRectangle(2);
                // The lollipop starts at the top middle of handle 2 and extends upward by a fixed
                // on-screen length, divided by ActualScale so zooming does not change it.
                Point center = new Point((rotateSelectionRect.Left + rotateSelectionRect.Right) / 2, rotateSelectionRect.Top);
                Point lollypopEndPoint = new Point(center.X, rotateSelectionRect.Top - rotateLollyPopHeight / ActualScale);
                // Rotating around the shape centre keeps the handle attached to the rotated body.
                RotateTransform transform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
                LineGeometry lollyGeometry = new LineGeometry(center, lollypopEndPoint, transform);
                EllipseGeometry rotateEllipse = new EllipseGeometry(new Point(lollypopEndPoint.X, lollypopEndPoint.Y - 4/ActualScale), 4/ActualScale, 4/ActualScale, transform);
                drawingContext.DrawGeometry(Brushes.Transparent, new Pen(Brushes.Black, 0.7 / ActualScale), lollyGeometry);
                drawingContext.DrawGeometry(Brushes.LightGreen, new Pen(Brushes.Black, 0.7 / ActualScale), rotateEllipse);
            }
        }

        /// <summary>
        /// This method handles the drawing of the selection handle inclunding the rotation selection handle.
        /// </summary>
        protected override void DrawSelectionRectangle(DrawingContext drawingContext, Rect rectangle, int handleNumber)
        {
            RotateTransform transform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
            RectangleGeometry geometry = new RectangleGeometry(rectangle, 0.0, 0.0, transform);
            drawingContext.DrawGeometry(SelectionHandleBrush, new Pen(Brushes.Black, 0.5 / ActualScale), geometry);
        }

        /// <summary>
        /// The decorators attected to this shape
        /// </summary>
        public IDictionary<DecoratePosition, Decorator> Decorators
        {
            get
            {
                return decorators;
            }
        }

        /// <summary>
        /// This method attaches the decorator object to this object
        /// </summary>
        public void Decorate(DecoratePosition position, Decorator drawing)
        {
            if (decorators.ContainsKey(position)) decorators[position] = drawing;
            else decorators.Add(position, drawing);
            Refresh();
        }

        /// <summary>
        /// Removes all decorators
        /// </summary>
        public void ClearDecorators()
        {
            decorators.Clear();
        }

        /// <summary>
        /// Gets the collection of the bounding rectangles of all the decorators
        /// </summary>
        public IList<Rect> GetAllDecoratorBounds()
        {
            IList<Rect> dBounds = new List<Rect>();
            dBounds = decorators.Values.Select(dec => dec.Rect).ToList();
            return dBounds;
        }

        /// <summary>
        /// This method draws the background selction rectangle from showing the hit point of a shape
        /// </summary>
        protected virtual void BackgroundSelectionRectangle(DrawingContext drawingContext, Rect rectangle,Brush brush,Pen pen)
        {
            RotateTransform transform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
            RectangleGeometry geometry = new RectangleGeometry(rectangle, 0.0, 0.0, transform);
            drawingContext.DrawGeometry(brush, pen, geometry);
        }

        /// <summary>
        /// Return the center point of the Rotation Selection handle.
        /// </summary>
        protected Point GetRotateSelectionHandle()
        {
            Rect rotateSelectionRect = GetSelectionHandleRectangle(2);
            Point center = new Point((rotateSelectionRect.Left + rotateSelectionRect.Right) / 2, rotateSelectionRect.Top);
            Point lollypopEndPoint = new Point(center.X, rotateSelectionRect.Top - rotateLollyPopHeight / ActualScale);
            // The returned point lies above the lollipop end by half a handle height, matching the
            // position of the drawn circle.
            return new Point(lollypopEndPoint.X, lollypopEndPoint.Y - rotateSelectionRect.Height / 2);
        }
        /// <summary>
        /// This method gets the x and y value of a selction handle , since the selction handles are drawn on four corners and one in the center of the right side of the shape, this methods detrmines the reference coordinates for these handles.
        /// </summary>
        public override Point GetSelectionHandle(int handleNumber)
        {
            double x, y;
            double centerX = (this.Right + this.Left) / 2;
            double centerY = (this.Bottom + this.Top) / 2;
            x = rectLeft;
            y = rectTop;
            CursorDirection direction;
            // Numbers outside the enum leave x and y at the top-left corner, which is the default.
            Enum.TryParse(handleNumber.ToString(), out direction);
            switch (direction)
            {
                case CursorDirection.TopLeft:
                    x = rectLeft;
                    y = rectTop;
                    break;
                case CursorDirection.TopCenter:
                    x = centerX;
                    y = rectTop;
                    break;
                case CursorDirection.TopRight:
                    x = rectRight;
                    y = rectTop;
                    break;
                case CursorDirection.RightCenter:
                    x = rectRight;
                    y = centerY;
                    break;
                case CursorDirection.BottomRight:
                    x = rectRight;
                    y = rectBottom;
                    break;
                case CursorDirection.BottomCenter:
                    x = centerX;
                    y = rectBottom;
                    break;
                case CursorDirection.BottomLeft:
                    x = rectLeft;
                    y = rectBottom;
                    break;
                case CursorDirection.LeftCenter:
                    x = rectLeft;
                    y = centerY;
                    break;
                case CursorDirection.RotateTopCenter:
                    Point rotateHandle = GetRotateSelectionHandle();
                    x = rotateHandle.X;
                    y = rotateHandle.Y;
                    break;
                default:
                    break;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// This method detemines where the user jsut clicked on mouse down , it returns hit handle number if a hit test on any of the selction handle pasted , or the rotation handle, if hit is determined on rotation selcition handle, the hit function returns 7.
        /// This is used by circle,rectangle,ellipse and triangle shapes to do hit testing.
        /// </summary>
        public override int MakeHitTest(Point point, out HitInfo hitInfo)
        {
            // Returns the handle number on a handle hit, 0 for a body hit and -1 for a miss, with
            // hitInfo saying which part was hit.
            hitInfo = HitInfo.None;
            if (!SupportsSelection) return -1;
            if (IsSelected)
            {
                // Handles are tested before the body, so a handle lying over the body takes
                // priority.
                for (int i = 1; i <= SelectionHandleCount; i++)
                {
                    // An unrotated shape uses a plain rectangle test; a rotated one maps the point
                    // through the angle around CenterPoint.
                    if (this.Angle == 0)
                    {
                        if (GetSelectionHandleRectangle(i).Contains(point))
                        {
                            hitInfo = HitInfo.Handle;
                            return i;
                        }
                    }
                    else
                    {
                        if (Utilities.GeometryContains(GetSelectionHandleRectangle(i), this.Angle, point, this.CenterPoint))
                        {
                            hitInfo = HitInfo.Handle;
                            return i;

                        }
                    }
                }
            }
            // A caption hit alone does not return; it only upgrades a later body hit to Full.
            if (allowCaptionDisplay && Utilities.GeometryContains(captionRect, Angle, point, CenterPoint)) hitInfo = HitInfo.Caption;
            if (Contains(point))
            {
                hitInfo = (hitInfo == HitInfo.Caption ? HitInfo.Full : HitInfo.Body);
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// This method returns the cursor based on the direction of the selection handle .
        /// </summary>
        public override Cursor GetSelectionHandleCursor(int handleNumber)
        {
            // With both resize and rotate off, every handle shows the default cursor.
            if (!this.AllowResize && !this.AllowRotate) return CanvasUtils.DefaultCursor;
            if (IsGrouped)
                return CanvasUtils.DefaultCursor;
            CursorDirection dir;
            Enum.TryParse(handleNumber.ToString(), out dir);
            if (dir == CursorDirection.RotateTopCenter)
            {
                if (this.IsLocked(LockMode, Globals.LockMode.Rotate) || !AllowRotate) return CanvasUtils.DefaultCursor;
                // The rotate cursor file is looked up next to the running executable on every
                // call; a missing or unreadable file falls back to the hand cursor.
                string exePath = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                Cursor cur = null;
                string fullCursorPath = Path.Combine(exePath, "Images/PE_RotateCursor.cur");
                if (File.Exists(fullCursorPath))
                {
                    try
                    {
                        cur = new Cursor(fullCursorPath);
                    }
                    catch
                    {
                        cur = Cursors.Hand;
                    }
                }
                else
                {
                    cur = Cursors.Hand;
                }
                return cur;
            }
            else
            {
                // Resize cursors are given only when resizing is allowed and not locked.
                if (this.IsLocked(LockMode, Globals.LockMode.Resize) || !AllowResize) return CanvasUtils.DefaultCursor;
                switch (dir)
                {
                    case CursorDirection.TopLeft:
                        return Cursors.SizeNWSE;
                    case CursorDirection.TopCenter:
                        return Cursors.SizeNS;
                    case CursorDirection.TopRight:
                        return Cursors.SizeNESW;
                    case CursorDirection.RightCenter:
                        return Cursors.SizeWE;
                    case CursorDirection.BottomRight:
                        return Cursors.SizeNWSE;
                    case CursorDirection.BottomCenter:
                        return Cursors.SizeNS;
                    case CursorDirection.BottomLeft:
                        return Cursors.SizeNESW;
                    case CursorDirection.LeftCenter:
                        return Cursors.SizeWE;
                    case CursorDirection.RotateTopCenter:
                        return Cursors.Hand;
                }
            }
            return CanvasUtils.DefaultCursor;
        }

        /// <summary>
        /// This method moves the entire shape by the deltaX and Y values . deltaX and YX are the measure from the last location to the current location.
        /// </summary>
        public override void Move(double deltaX, double deltaY)
        {
            // A move lock makes this a no-op; AllowMove itself is not checked here.
            if (IsLocked(LockMode, Globals.LockMode.Move)) return;
            Left += deltaX;
            Right += deltaX;
            Top += deltaY;
            Bottom += deltaY;
            // Attached connection shapes are moved to the new connection points before the redraw,
            // so lines follow the shape.
            ReSizeConnectionShapeCorners();
            Refresh();
        }

        /// <summary>
        /// This method is called to resize while the shapes selection handle is being dragged .
        /// </summary>
        public override void ResizeSelectionHandleTo(Point point, int handleNumber)
        {
            // Resizing is refused when disallowed, locked or grouped.
            if (!AllowResize) return;
            if (IsLocked(LockMode, Globals.LockMode.Resize)) return;
            if (IsGrouped) return;
            CursorDirection dir;
            Enum.TryParse(handleNumber.ToString(), out dir);
            switch (dir)
            {
                case CursorDirection.TopLeft:
                    // Only the dragged edges are set, so dragging past the opposite edge leaves
                    // Left greater than Right; Rectangle and Normalize handle that inversion.
                    Left = point.X;
                    Top = point.Y;
                    break;
                case CursorDirection.TopCenter:
                    Top = point.Y;
                    break;
                case CursorDirection.TopRight:
                    Right = point.X;
                    Top = point.Y;
                    break;
                case CursorDirection.RightCenter:
                    Right = point.X;
                    break;
                case CursorDirection.BottomRight:
                    Right = point.X;
                    Bottom = point.Y;
                    break;
                case CursorDirection.BottomCenter:
                    Bottom = point.Y;
                    break;
                case CursorDirection.BottomLeft:
                    Left = point.X;
                    Bottom = point.Y;
                    break;
                case CursorDirection.LeftCenter:
                    Left = point.X;
                    break;
                default:
                    break;
            }

            Refresh();
        }

        /// <summary>
        /// This method is called when the rotation handle is dragged , the shape is rotates to angle t by this method
        /// </summary>
        public virtual void RotateHandleTo(double rotateAngle, int handleNumber)
        {
            if (!AllowRotate) return;
            if (IsLocked(LockMode, Globals.LockMode.Rotate)) return;
            CursorDirection dir;
            // Only the rotate handle number is accepted; any other handle returns without change.
            bool parsed = Enum.TryParse(handleNumber.ToString(), out dir);
            if (!parsed) return;
            if (dir != CursorDirection.RotateTopCenter)
                return;


            double angle = rotateAngle;
            // The angle is wrapped into range by one step, e.g. -30 becomes 330 and 370 becomes
            // 10.
            if (angle < 0)
            {
                angle = 360 + angle;
            }
            else if (angle > 360)
            {
                angle -= 360;
            }

            // The Angle setter ignores the value unless AllowRotate is true.
            Angle = angle;
            Refresh();
        }
        /// <summary>
        /// This method draws the shape caption
        /// </summary>
        public override void DrawCaption(DrawingContext drawingContext)
        {
            // return if no caption is to be drawn
            if (CaptionText == null) return;
            Typeface typeFace;
            try
            {
                // A font whose Source cannot build a Typeface falls back to Arial.
                typeFace = new Typeface(TextFont.Source);
            }
            catch (Exception)
            {
                typeFace = new Typeface("Arial");
            }
            // draw the text
            FormattedText infoText = new FormattedText(CaptionText, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeFace, 12 * (1 / ActualScale), foreBrush);
            infoText.SetFontWeight(FontWeights.SemiBold);
            infoText.TextAlignment = TextAlignment.Left;
            infoText.SetFontWeight(FontWeights.Thin);
            double infoRectLeft = 0.0, infoRectTop = 0.0;
            GetTextBlockTopLeft(infoText, this.CaptionPosition, out infoRectLeft, out infoRectTop);
            // MaxTextWidth starts at the natural width and is narrowed only when trimming is on
            // and the text is wider than the shape.
            infoText.MaxTextWidth = infoText.Width;
            if (TrimCaptionText)
            {
                double boundWidth = this.Right - this.Left;
                if (infoText.Width > Math.Abs(boundWidth))
                    infoText.MaxTextWidth = Math.Abs(boundWidth);
            }
            // The extra 16 on-screen units leave room for the 16-unit icon drawn at the caption's
            // top-right corner.
            captionRect = new Rect(infoRectLeft, infoRectTop, infoText.MaxTextWidth + 16 / ActualScale, infoText.Height);
            RotateTransform transform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
            transform.Freeze();
            GeometryGroup group = new GeometryGroup();
            if (AllowCaptionBorder)
            {
                RectangleGeometry geometry = new RectangleGeometry(captionRect);
                geometry.Transform = transform;
                geometry.Freeze();
                // The caption background uses the back brush at full opacity.
                captionBrush = BackBrush.Clone();
                captionBrush.Opacity = 1;
                drawingContext.DrawGeometry(captionBrush, new Pen(captionBrush, ActualLineWidth), geometry);
            }
            DrawingGroup textDg = new DrawingGroup();
            using (DrawingContext dc = textDg.Open())
            {
                // Text is drawn unrotated in its own DrawingGroup and then given the shape's
                // rotation, so it turns with the body.
                dc.DrawText(infoText, new Point(infoRectLeft, infoRectTop));
            }
            textDg.Transform = transform;
            drawingContext.DrawDrawing(textDg);

            // Now draw the icon
            BitmapImage image;

            if (AllowCaptionImageIcon && captionImageIconSource != null)
            {
                image = new BitmapImage();
                // Any failure while loading the icon image is swallowed, so the caption is still
                // drawn without it.
                try
                {
                    image.BeginInit();
                    image.UriSource = this.captionImageIconSource;
                    image.EndInit();
                    captionImageDrawingGroup = new DrawingGroup();
                    Point di = captionRect.TopRight;
                    Rect recxx = new Rect(new Point(di.X - 16.0 / ActualScale, di.Y), new System.Windows.Size(16.0 / ActualScale, 16.0 / ActualScale));
                    ImageDrawing imageDrawing = new ImageDrawing(image, recxx);
                    imageDrawing.Freeze();
                    captionImageDrawingGroup.Children.Add(imageDrawing);
                    captionImageDrawingGroup.Transform = transform;
                    drawingContext.DrawDrawing(captionImageDrawingGroup);
                }
                catch (Exception)
                {

                }
            }
            group.Transform = transform;
            group.Freeze();
            drawingContext.DrawGeometry(ForeBrush, new Pen(ForeBrush, 0.3 / ActualScale), group);
        }

        ///<summary>
        /// This method draws the additional info which is turned OFF by default
        /// recive an input string to determine the text to draw 
        /// </summary>

        public override void DrawInfo(DrawingContext drawingContext)
        {
            string text = InfoOnSelectionText;
            // Only blank or null info text is replaced by the computed area.
            if (string.IsNullOrWhiteSpace(text))
            {
                double area = 0.0;
                // The area is divided by the square of ScaleFactor, rounded to 5 digits, to give
                // measuring units; e.g. area 400 at ScaleFactor 2 gives 100.
                area = (this.Area) * (1 / ((Math.Round(VisualBase.ScaleFactor, 5)) * (Math.Round(VisualBase.ScaleFactor, 5))));
                text = "" + Math.Round(area, 2) +
                    " " + VisualBase.MeasuringUnit.ToString().ToLower() + " sq";
            }
            Typeface typeFace;
            try
            {
                typeFace = new Typeface(TextFont.Source);
            }
            catch (Exception)
            {
                typeFace = new Typeface("Arial");
            }
            // draw the text
            FormattedText infoText = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeFace, 11 * (1 / ActualScale), foreBrush);
            infoText.SetFontWeight(FontWeights.Regular);
            infoText.TextAlignment = TextAlignment.Left;
            double infoRectLeft = 0.0, infoRectTop = 0.0;
            RotateTransform transform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
            GeometryGroup group = new GeometryGroup();
            GetTextBlockTopLeft(infoText, this.InfoOnSelectionPosition, out infoRectLeft, out infoRectTop);
            Rect infoRect = new Rect(infoRectLeft, infoRectTop, infoText.Width, infoText.Height);
            DrawingGroup textDg = new DrawingGroup();
            using (DrawingContext dc = textDg.Open())
            {
                dc.DrawText(infoText, new Point(infoRectLeft, infoRectTop));
            }
            textDg.Transform = transform;
            drawingContext.DrawDrawing(textDg);
            group.Transform = transform;
            drawingContext.DrawGeometry(ForeBrush, new Pen(ForeBrush, 0.3 / ActualScale), group);
        }

        /// <summary>
        /// Positions the text block relative to the stored edges; unknown positions leave it at (0,
        /// 0).
        /// </summary>
        private void GetTextBlockTopLeft(FormattedText infoText, InfoPosition Position, out double infoRectLeft, out double infoRectTop)
        {
            infoRectLeft = 0.0;
            infoRectTop = 0.0;
            switch (Position)
            {
                default:
                    break;
                case InfoPosition.Default:
                case InfoPosition.TopLeftAbove:
                    infoRectLeft = rectLeft;
                    infoRectTop = rectTop - infoText.Height;
                    break;
                case InfoPosition.TopLeftBelow:
                    infoRectLeft = rectLeft;
                    infoRectTop = rectTop;
                    break;
                case InfoPosition.LeftCenter:
                    infoRectLeft = rectLeft;
                    infoRectTop = rectTop + Math.Abs(rectTop - rectBottom) / 2 - infoText.Height / 2;
                    break;
                case InfoPosition.Center:
                    // The 16 units added to the text width match the caption icon room, so centred
                    // text stays centred with its icon.
                    infoRectLeft = rectLeft + Math.Abs(rectLeft - rectRight) / 2 - (infoText.Width + 16) / 2;
                    infoRectTop = rectTop + Math.Abs(rectTop - rectBottom) / 2 - infoText.Height / 2;
                    break;
                case InfoPosition.RightCenter:
                    infoRectLeft = rectRight - infoText.Width - 16;
                    infoRectTop = rectBottom - Math.Abs(rectTop - rectBottom) / 2 - infoText.Height / 2;
                    break;
                case InfoPosition.BottomRightAbove:
                    infoRectLeft = rectRight - infoText.Width;
                    infoRectTop = rectBottom - infoText.Height;
                    break;
                case InfoPosition.BottomLeft:
                    infoRectLeft = rectLeft;
                    infoRectTop = rectBottom - infoText.Height;
                    break;
                case InfoPosition.BottomRightBelow:
                    infoRectLeft = rectRight - infoText.Width;
                    infoRectTop = rectBottom;
                    break;
            }
        }

        /// <summary>
        /// This method orders the Left, Top, Right and Bottom of the shape and applies the minimum size once.
        /// Shapes already attached to a canvas are left untouched.
        /// </summary>

        public override void Normalize()
        {
            // Dont normalize the shape which is already attached to a canvas
            if (this.isattached) return;
            // Edges are swapped so that Left <= Right and Top <= Bottom afterwards.
            if (rectLeft > rectRight)
            {
                double temp = rectLeft;
                this.Left = rectRight;
                this.Right = temp;
            }
            if (rectTop > rectBottom)
            {
                double temp = rectTop;
                this.Top = rectBottom;
                this.Bottom = temp;
            }
            // The minimum size is applied only on the first normalize, because isNormalized is
            // never reset here.
            if (!isNormalized)
            {
                double width = this.Right - this.Left;
                double height = this.Bottom - this.Top;
                if (width < minWidth)
                {
                    this.Right = this.Left + minWidth;
                }
                if (height < minHeight)
                {
                    this.Bottom = this.Top + minHeight;
                }
                isNormalized = true;
            }
        }
        bool isNormalized = false;

        /// <summary>
        /// This method discovers any conflicting point that this shape has with the given rectangle.
        /// THis is used in rubber band selction mode only to detect and select the shapes covered by the mouse down , mouse move and mouse up rectangle.
        /// </summary>
        public override bool IntersectsWith(Rect rectangle)
        {
            if (!SupportsSelection) return false;
            // An unrotated shape uses a plain rectangle intersection; a rotated one tests against
            // GeometryObject, which holds the rotated outline.
            if (this.Angle == 0) return Rectangle.IntersectsWith(rectangle);
            RectangleGeometry circle = new RectangleGeometry(rectangle);
            circle.Freeze();
            IntersectionDetail detail = GeometryObject.FillContainsWithDetail(circle);
            // Both partial overlap and full containment count as a hit for rubber band selection.
            return (detail == IntersectionDetail.Intersects || detail == IntersectionDetail.FullyInside);
        }
        protected double minWidth = 1; protected double minHeight = 1;
        #region Draw
        /// <summary>
        /// This method draws the rectangle shape. This relies on the caputring of the drawingcontext from the visual tree . Drwaing  context is used to draw the actual shape.
        /// </summary>
        public override void Draw(DrawingContext dc)
        {
            // With scaling off the shape's size depends on ActualScale, so connected lines are
            // re-attached on every draw.
            if (!this.AllowScale) ReSizeConnectionShapeCorners();
            if (this.IsConnectable) DrawConnectionPoints(dc);
            // The delete icon shows only while the shape is selected and closing is allowed.
            if (IsSelected && AllowClose) DrawDeleteIcon(dc);
            base.Draw(dc);

        }

        private void ReSizeConnectionShapeCorners()
        {
            // Each connection shape is asked for its handle bound to this shape's ID and that
            // handle is moved to the matching connection point.
            foreach(KeyValuePair<ConnectionShape,ConnectionCorner> conHook in this.ConnectionHooks)
            {
                ConnectionShape conShape = conHook.Key;
                Point conPoint = GetConnectionPoint(conHook.Value);
                int pointIndex = conShape.GetConnectionHandle(this.ID);
                conShape.ResizeSelectionHandleTo(conPoint, pointIndex);
            }
        }

        public IList<ConnectionShape> GetConnectionShapeList
        {
            get
            {
                IList<ConnectionShape> shapeList = new List<ConnectionShape>();
                foreach (KeyValuePair<ConnectionShape, ConnectionCorner> conHook in this.ConnectionHooks)
                {
                    ConnectionShape conShape = conHook.Key;
                    shapeList.Add(conShape);
                }
                return shapeList;
            }
        }
        #endregion

        /// <summary>
        /// Returns the offset from which the lock is anchored .
        /// </summary>
        protected override Point GetLockOffset()
        {
            // With no rotation the lock anchor is the stored top-left; otherwise the top-left
            // corner is passed through the geometry transform so the icon follows the rotation.
            if (this.Angle == 0)
                return new Point(this.rectLeft, this.rectTop);
            else
            {
                Rect r = this.Rectangle;
                Point offset = this.GeometryObject.Transform.Transform(r.TopLeft);
                return offset;
            }

        }
        /// <summary>
        /// Returns the offset from which the delete icon is to be anchored . THe delete icon position is adjacent to the top-right corner.
        /// </summary>
        protected override Point GetDeleteIconOffset()
        {
            if (this.Angle == 0)
                return new Point(this.rectRight, this.rectTop);
            else
            {
                Rect r = this.Rectangle;
                Point offset = this.GeometryObject.Transform.Transform(r.TopRight);
                return offset;
            }
        }
        /// <summary>
        /// returns the rectangle inside thich the delete icon appears for this resizable shape.
        /// </summary>
        public Rect GetDeleteIconBounds()
        {

            Point offset = GetDeleteIconOffset();
            // The 16-unit icon sits 19 units left of and 3 below the top-right corner, all divided
            // by ActualScale to keep a fixed on-screen size.
            return new Rect(offset.X - 19 / ActualScale, offset.Y + 3 / ActualScale, 16 / ActualScale, 16 / ActualScale);
        }

        /// <summary>
        /// Detemines if the shape's bounding rectangle rotated by angle "angle" keep itself insied the target bounding rectangle
        /// </summary>
        public bool CanRotate(Rect targetBounds, double angle)
        {
            // Every corner of the rotated rectangle must fall inside targetBounds for rotation to
            // be allowed.
            RotateTransform transform = new RotateTransform(angle, CenterPoint.X, CenterPoint.Y);
            transform.Freeze();
            IList<Point> corners = Utilities.GetCornersAsPoints(this.Rectangle);
            return corners.ToList().TrueForAll(point => targetBounds.Contains(transform.Transform(point)));
        }
        /// <summary>
        /// Determines if the shape's bounding rectangle, say Rect S1 , if moved reelative to the target point (point P), if Rect S1 is to
        /// remain inside the Rect S2.
        /// </summary>
        public bool CanMove(Rect targetBounds, Point targetPoint)
        {
            // targetPoint is treated as an offset added to the current position.
            double width = this.Right - this.Left;
            double height = this.Bottom - this.Top;
            double left = this.Left + (targetPoint.X);
            double right = left + width;
            double top = this.Top + targetPoint.Y;
            double bottom = top + height;
            Rect moveRect = new Rect(left, top, Math.Abs(right - left), Math.Abs(bottom - top));
            if (this.Angle == 0)
            {
                // For an unrotated shape the bounds are widened by the shape size less 3, e.g.
                // bounds 100x100 and shape 20x10 become 117x107 before the containment test.
                targetBounds.Height = targetBounds.Height + height - 3;
                targetBounds.Width = targetBounds.Width + width - 3;
                return targetBounds.Contains(moveRect);
            }
            else
            {

                Point newCenter = new Point((moveRect.Left + moveRect.Right) / 2, (moveRect.Top + moveRect.Bottom) / 2);
                // For a rotated shape the moved rectangle is rotated around its new centre and
                // each corner must stay inside targetBounds.
                RotateTransform transform = new RotateTransform(this.angle, newCenter.X, newCenter.Y);
                transform.Freeze();
                IList<Point> corners = Utilities.GetCornersAsPoints(moveRect);
                return corners.ToList().TrueForAll(point => targetBounds.Contains(transform.Transform(point)));
            }
        }

        /// <summary>
        /// this is true by default , sets/gets if this shape be resized .This can be a state whic be the UI developer ,serizlied in XML and deserialized and thus preserve the state.
        /// </summary>
        public bool AllowResize { get; set; }
        /// <summary>
        /// this is true by default , sets/gets if this shape be moved .This can be a state whic be the UI developer ,serizlied in XML and deserialized and thus preserve the state.
        /// </summary>
        public bool AllowMove { get; set; }
        /// <summary>
        /// this is true by default , sets/gets if this shape be rotated .This can be a state whic be the UI developer ,serizlied in XML and deserialized and thus preserve the state.
        /// </summary>
        public bool AllowRotate { get; set; }
        /// <summary>
        /// this is true by default , sets/gets if this shape be scale changed .This can be a state whic be the UI developer , serizlied in XML and deserialized and thus preserve the state.
        /// </summary>
        public bool AllowScale { get; set; }
        /// <summary>
        /// this is true by default , sets/gets if this shape be decorated .This can be a state whic be the UI developer , serizlied in XML and deserialized and thus preserve the state.
        /// </summary>
        public bool AllowDecorate { get { return allowDecorate; } set { allowDecorate = value; Refresh(); } }
        /// <summary>
        /// this is 0 by default , sets/gets rotation angle for this shape.This can be a state whic be the UI developer .
        /// </summary>
        public double Angle
        {
            get { return angle; }
            set
            {
                // The angle is changed only while AllowRotate is true; otherwise the set is
                // silently ignored.
                if (AllowRotate)
                {
                    angle = value;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// determines the centerpont of the Rect from which this shape is derived.
        /// </summary>
        public Point CenterPoint
        {
            get
            {
                // Diamond shape can have a new X and Y depending on the width and here we return 
                // the correct center point based on the parent class rect
                Rect diamondRect = this.Rectangle;
                return new Point((diamondRect.Left + diamondRect.Right) / 2, (diamondRect.Top + diamondRect.Bottom) / 2);
            }
        }
        /// <summary>
        /// Gets the args of the shape in form of RectShapeArgs, this is used in serialization . THis can be passed back to the shape through the constructor , ActualArgs of the shape can be converted to ShapeArgs for future use. 
        /// </summary>
        public override U GetShapeArgs()
        {
            // A RectShapeArgs is built and cast through object to U, since a generic parameter
            // cannot be cast to directly.
            RectShapeArgs returnValue = new RectShapeArgs(ID);
            //Actual properties
            returnValue.IsSelected = this.selected;
            returnValue.IsAttached = this.isAttached;
            returnValue.ActualScale = this.actualScale;
            returnValue.Rectangle = this.Rectangle;
            // VIsual properties
            returnValue.DrawingArgs = new DrawingParams() { BorderBrush = this.borderBrush, BackBrush = this.backBrush, ForeBrush = this.foreBrush, SelectionHandleBrush = this.selectionHandleBrush, TextFont = this.textFont, BorderThickness = this.lineWidth };
            returnValue.Caption = new Caption() { Text = this.captionText, Visible = this.allowCaptionDisplay, Position = this.captionPosition, ImageIconVisiblity = this.allowCaptionImageIcon, ImageIconSource = this.captionImageIconSource,AllowBorder=this.allowCaptionBorder,TrimDisplayText=this.trimCaptionText};
            returnValue.AdditionalInfo = new Info() { Text = this.infoOnSelectionText, Visible = this.allowInfoOnSelection, Position = this.infoOnSelectionPosition };
            returnValue.Visible = this.isVisible;
            returnValue.ToolTip = ToolTip;
            // Shape properties
            Rect r = Rectangle;
            returnValue.AllowMove = AllowMove;
            returnValue.AllowResize = AllowResize;
            returnValue.AllowRotate = AllowRotate;
            returnValue.AllowScale = AllowScale;
            returnValue.Angle = Angle;
            returnValue.Left = r.Left;
            returnValue.Top = r.Top;
            returnValue.Width = r.Width;
            returnValue.Height = r.Height;
            returnValue.LeftMostPoint = new Point(returnValue.Left, returnValue.Top);
            returnValue.LockMode = LockMode;
            returnValue.SelectionBrush = this.selectionBrush;
            returnValue.SelectionHandleBrush = this.selectionHandleBrush;
            returnValue.GroupSelectionBrush = this.GroupSelectionBrush;
            return (U)(object)returnValue;
        }
        protected bool allowClose = false;
        /// <summary>
        /// THe brush which is used to draw the connection points on the shape , this is not a part of the arg list to the constructor and thus cannot be serialized (because this needs to be assigned to a color , which is dynamic).
        /// </summary>
        protected Brush connectionHandleBrush = new SolidColorBrush(Colors.Orange);


        /// <summary>
        /// The dictionary of connections attached to this shape.
        /// </summary>
        public IDictionary<ConnectionShape, ConnectionCorner> ConnectionHooks
        {
            get { return connectionHooks; }
            set { connectionHooks = value; }
        }
        protected IDictionary<DecoratePosition, Decorator> decorators;
       public Brush ConnectionHandleBrush
        {
            get
            {
                return connectionHandleBrush;
            }
            set
            {
                connectionHandleBrush = value;
                Refresh();
            }
        }

        public override bool Contains(Point point)
        {
            return Rectangle.Contains(point);
        }

        /// <summary>
        /// Number of connection handles .
        /// </summary>
        public int ConnectionHandleCount { get { return 5; } }
        bool isConnectionSet = false;
        /// <summary>
        /// Determines if the connection has been established (hovering into the connection point in the recent mouse up) for this shape .
        /// </summary>
        public bool IsConnectionSet { get { return isConnectionSet; } set { isConnectionSet = value; Refresh(); } }
        /// <summary>
        /// Determines if this shape allows connection to any other shape through connection points.
        /// </summary>
        public bool AllowConnection { get; set; }
        /// <summary>
        /// this method returns the connection point under the given point , mouse down/ mouse up works in conjunction with IsConnectionSet flag. this the the criteria to change the connection point color.
        /// SO if a connection point existis under the mouse , the point color changes and the conneciton is established .
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public int FindConnectionPoint(Point point)
        {
            int hitConnectionHandle = -1;
            // Once a connection is set, the hover search stops and connection points are hidden.
            if (IsConnectionSet) { IsConnectable = false; return hitConnectionHandle; }
            // Returns a connection handle 1 to 5 on a handle hit, 0 for the body and -1 for a
            // miss.
            for (int i = 1; i <= ConnectionHandleCount; i++)
            {
                if (GetConnectionHandleRectangle(i).Contains(point))
                {
                    hitConnectionHandle = i;
                    break;
                }
            }
            if (hitConnectionHandle.Equals(-1))
                if (Contains(point))
                {
                    hitConnectionHandle = 0;
                }

            // Connection points stay visible only while the pointer is over the shape or one of
            // its points.
            IsConnectable = hitConnectionHandle >= 0;
            return hitConnectionHandle;
        }

        /// <summary>
        /// This method draws the connection points .
        /// </summary>
        public void DrawConnectionPoints(DrawingContext drawingContext)
        {
            for (int i = 1; i <= ConnectionHandleCount; i++)
            {
                DrawConnectionSelectionRectangle(drawingContext, GetConnectionHandleRectangle(i), i);
            }
        }
        /// <summary>
        /// THis method Draws each individual connection point .
        /// </summary>
        public void DrawConnectionSelectionRectangle(DrawingContext drawingContext, Rect rectangle, int handleNumber)
        {
            // grip brush should be some color
            drawingContext.DrawRectangle(ConnectionHandleBrush, null, rectangle);
        }
        /// <summary>
        /// Gets the rectangle for the indicated connection point .
        /// </summary>
        public Rect GetConnectionHandleRectangle(int handleNumber)
        {
            Point center = GetConnectionPointFromHandle(handleNumber);

            // The handle keeps 8 on-screen units but never shrinks below 1.1 line widths, e.g.
            // ActualScale 2 and line width 3 give max(4, 3.3) = 4.
            double size = Math.Max(ConnectionHandleSize / actualScale, this.ActualLineWidth * 1.1);
            return new Rect(center.X - size / 2, center.Y - size / 2, size, size);
        }

        /// <summary>
        /// This returns the connection point for the givne handle number , connection point can be, one of the corners, center top or right, bottom or left center.
        /// </summary>
        public Point GetConnectionPointFromHandle(int handleNumber)
        {
            double x, y;
            double centerX = (this.Right + this.Left) / 2;
            double centerY = (this.Bottom + this.Top) / 2;
            // Handle numbers outside ConnectionCorner fall back to the top centre.
            x = centerX;
            y = rectTop;
            ConnectionCorner direction;
            Enum.TryParse<ConnectionCorner>(handleNumber.ToString(), out direction);
            switch (direction)
            {
                case ConnectionCorner.Left:
                    x = rectLeft;
                    y = centerY;
                    break;
                case ConnectionCorner.Top:
                    x = centerX;
                    y = rectTop;
                    break;
                case ConnectionCorner.Right:
                    x = rectRight;
                    y = centerY;
                    break;
                case ConnectionCorner.Bottom:
                    x = centerX;
                    y = rectBottom;
                    break;
                case ConnectionCorner.Center:
                    x = centerX;
                    y = centerY;
                    break;
                default:
                    break;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// Returns the connection point depending on the connection corner , connection point can be, one of the corners, center top or right, bottom or left center.
        /// </summary>
        public Point GetConnectionPoint(ConnectionCorner Corner)
        {
            double x, y;
            double centerX = (this.Right + this.Left) / 2;
            double centerY = (this.Bottom + this.Top) / 2;
            x = centerX;
            y = rectTop;
            switch (Corner)
            {
                case ConnectionCorner.Left:
                    x = rectLeft;
                    y = centerY;
                    break;
                case ConnectionCorner.Top:
                    x = centerX;
                    y = rectTop;
                    break;
                case ConnectionCorner.Right:
                    x = rectRight;
                    y = centerY;
                    break;
                case ConnectionCorner.Bottom:
                    x = centerX;
                    y = rectBottom;
                    break;
                case ConnectionCorner.Center:
                    x = centerX;
                    y = centerY;
                    break;
                default:
                    break;
            }

            return new Point(x, y);
        }
        /// <summary>
        /// this returns the connection corner , given a connection point number (1-5)
        /// </summary>
        public ConnectionCorner GetConnectionCornerFromHandle(int handleNumber)
        {
            ConnectionCorner corner;
            bool parseStatus = Enum.TryParse(handleNumber.ToString(), out corner);
            // An unparsable handle number maps to Top, matching the default point in
            // GetConnectionPointFromHandle.
            if (!parseStatus) return ConnectionCorner.Top;
            return corner;
        }
        /// <summary>
        /// This method does the actual job of drawing the decorator before the shape has been drawn, this is called inside Draw method of this type .
        /// </summary>
        public void DecorateBeforeShapeDrawing(DrawingContext drawingContext)
        {
            foreach (KeyValuePair<DecoratePosition, Decorator> dec in this.decorators)
            {
                DecoratePosition position = dec.Key;
                Decorator drawing = dec.Value;
                // Only decorators not flagged DecorateOnTop are drawn here; the rest are drawn
                // after the shape.
                if (drawing.IsVisible && !drawing.DecorateOnTop)
                {
                    drawing.Scale = this.actualScale;
                    // The decorator's Rect is overwritten with the adjusted position on every
                    // draw, so it always tracks the current shape edges.
                    drawing.Rect = CalculateAdjustedRect(position, drawing.Rect, drawing.OffsetX, drawing.OffsetY);
                    RotateTransform rotTransform = new RotateTransform(this.Angle, this.CenterPoint.X, this.CenterPoint.Y);
                    rotTransform.Freeze();
                    DrawingGroup dg = drawing.GetDrawing();
                    dg.Transform = rotTransform;
                    drawingContext.DrawDrawing(dg);
                }
            }
        }

        /// <summary>
        /// This method does the actual job of drawing the decorator after the shape has been drawn, this is called inside Draw method of this type .
        /// </summary>
        public void DecorateAfterShapeDrawing(DrawingContext drawingContext)
        {
            foreach (KeyValuePair<DecoratePosition, Decorator> dec in this.decorators)
            {
                DecoratePosition position = dec.Key;
                Decorator drawing = dec.Value;
                if (drawing.IsVisible && drawing.DecorateOnTop)
                {
                    drawing.Scale = this.actualScale;
                    drawing.Rect = CalculateAdjustedRect(position, drawing.Rect, drawing.OffsetX, drawing.OffsetY);
                    RotateTransform rotTransform = new RotateTransform(this.Angle, this.CenterPoint.X, this.CenterPoint.Y);
                    rotTransform.Freeze();
                    DrawingGroup dg = drawing.GetDrawing();
                    dg.Transform = rotTransform;
                    drawingContext.DrawDrawing(dg);
                }
            }
        }
      
        private Rect CalculateAdjustedRect(DecoratePosition decoratePosition, Rect decorateRect, double OffsetX, double OffsetY)
        {
            double x = 0, y = 0;
            Point p = GetDecorateCornerPoint(decoratePosition);
            switch (decoratePosition)
            {
                case DecoratePosition.TopLeft:
                    // Offsets are divided by actualScale so they stay constant on screen.
                    x = p.X - decorateRect.Width + OffsetX/this.actualScale;
                    y = p.Y + OffsetY/this.actualScale;
                    break;
                case DecoratePosition.TopCenter:
                    x = p.X - decorateRect.Width / 2+OffsetX/this.actualScale;
                    y = p.Y - decorateRect.Height+OffsetY/this.actualScale;
                    break;
                case DecoratePosition.TopRight:
                    x = p.X +OffsetX/this.actualScale;
                    y = p.Y +OffsetY/this.actualScale;
                    break;
                case DecoratePosition.RightCenter:
                    x = p.X - decorateRect.Width+OffsetX/this.actualScale;
                    y = p.Y - decorateRect.Height / 2+OffsetY/this.actualScale;
                    break;
                case DecoratePosition.Center:
                    // The centre position ignores OffsetX and OffsetY.
                    x = p.X - decorateRect.Width / 2;
                    y = p.Y - decorateRect.Height / 2;
                    break;
                case DecoratePosition.LeftCenter:
                    x = p.X+OffsetX/this.actualScale;
                    y = p.Y - decorateRect.Height / 2+OffsetY/this.actualScale;
                    break;
                case DecoratePosition.BottomLeft:
                    x = p.X - decorateRect.Width+OffsetX/this.actualScale;
                    y = p.Y - decorateRect.Height+OffsetY/this.actualScale;
                    break;
                case DecoratePosition.BottomCenter:
                    x = p.X - decorateRect.Width / 2+OffsetX/this.actualScale;
                    y = p.Y+OffsetY/this.actualScale;
                    break;
                case DecoratePosition.BottomRight:
                    x = p.X+OffsetX/this.actualScale;
                    y = p.Y - decorateRect.Height+OffsetY/this.actualScale;
                    break;
            }
            return new Rect(x, y, decorateRect.Width, decorateRect.Height);
        }
       
        private Point GetDecorateCornerPoint(DecoratePosition position)
        {
            double x = 0, y = 0;
            Rect r = this.Rectangle;
            switch (position)
            {
                case DecoratePosition.TopLeft:
                    return r.TopLeft;

                case DecoratePosition.TopCenter:
                    x = (r.Left + r.Right) / 2;
                    y = r.Top;
                    return new Point(x, y);

                case DecoratePosition.TopRight:
                    return r.TopRight;

                case DecoratePosition.RightCenter:
                    // RightCenter takes its point from the left edge and LeftCenter from the right
                    // edge, so CalculateAdjustedRect offsets are set for those points.
                    x = (r.TopLeft.X + r.BottomLeft.X) / 2;
                    y = (r.TopLeft.Y + r.BottomLeft.Y) / 2;
                    return new Point(x, y);

                case DecoratePosition.Center:
                    x = (r.Left + r.Right) / 2;
                    y = (r.TopLeft.Y + r.BottomLeft.Y) / 2;
                    return new Point(x, y);

                case DecoratePosition.LeftCenter:
                    x = (r.TopRight.X + r.BottomRight.X) / 2;
                    y = (r.TopRight.Y + r.BottomRight.Y) / 2;
                    return new Point(x, y);

                case DecoratePosition.BottomLeft:
                    return r.BottomLeft;
                case DecoratePosition.BottomCenter:
                    x = (r.Left + r.Right) / 2;
                    y = r.Bottom;
                    return new Point(x, y);
                case DecoratePosition.BottomRight:
                    return r.BottomRight;
            }

            // An unknown position returns (0, 0).
            return new Point(x, y);
        }
        public override Geometry GetClonedGeometry()
        {
            return GeometryObject;
        }
    }
}
