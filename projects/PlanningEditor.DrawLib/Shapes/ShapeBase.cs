/*
 * Shared base for shapes, typed by their args class. The constructor copies brushes, caption,
 * info, lock and grouping settings from a ShapeArgs, and GetShapeArgs lets each subclass rebuild
 * such args from its current state. Most property setters store the value and call Refresh, which
 * redraws through RefreshDrawing only while the shape is visible. Draw renders the common
 * adornments: caption, selection info, lock icon and selection handles. ClosedFreeFormShape draws
 * its geometry first and then calls it. Handle positions come from the subclass's
 * GetSelectionHandle and SelectionHandleCount, and handle, icon and stroke sizes are divided by
 * actualScale.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    /// <summary>
    /// Base class for shapes providing core functionality and managing drawing context and visual rendering.
    /// </summary>
    public abstract class ShapeBase<T> : VisualBase, IShape, ISelectable, IGroupable where T : ShapeArgs
    {
        #region -   private fields  -
        /// <summary>
        /// Handle edge length before scaling; GetSelectionHandleRectangle divides it by actualScale
        /// with a floor of 1.1.
        /// </summary>
        protected const double SelectionHandleSize = 6.0;
        protected bool selected;
        protected LockMode lockMode;
        protected Brush borderBrush;
        protected Brush backBrush;
        protected Brush foreBrush;
        /// <summary>
        /// These initial brushes are replaced by the args values in the constructor, even when
        /// those values are null.
        /// </summary>
        protected Brush selectionHandleBrush = new SolidColorBrush(Colors.Blue);
        protected Brush selectionBrush = new SolidColorBrush(Colors.WhiteSmoke) { Opacity = 0.3 };
        protected Brush groupSelectionBrush = new SolidColorBrush(Colors.DarkOrange) { Opacity = 0.3 };
        protected FontFamily textFont;
        protected double lineWidth;
        /// <summary>
        /// Scale divisor for line widths, icons and handles; ActualLineWidth ignores it when it is
        /// zero or negative, but the icon and handle sizing divide by it directly.
        /// </summary>
        protected double actualScale;

        protected string captionText;
        protected bool allowCaptionDisplay = true;
        protected InfoPosition captionPosition = InfoPosition.TopLeftBelow;
        protected Uri captionImageIconSource;
        protected DrawingGroup captionImageDrawingGroup;
        protected bool allowCaptionImageIcon;
        protected Brush captionBrush;
        protected bool allowCaptionBorder = true;
        protected bool trimCaptionText;

        protected string infoOnSelectionText;
        protected bool allowInfoOnSelection = true;
        protected InfoPosition infoOnSelectionPosition = InfoPosition.BottomRightAbove;

        protected bool isVisible = true;
        protected bool isGrouped;
        protected string groupId;
        protected object toolTip;
        /// <summary>
        /// Backing field for isAttached; its constructor value also fixes SupportsSelection.
        /// </summary>
        protected bool isattached;
        /// <summary>
        /// Icon images load on first use and are cached per instance.
        /// </summary>
        private ImageSource imageSource;
        private ImageSource imageSourceDel;
        protected Rect captionRect = new Rect();
        private Uri uriSource = new Uri("Images\\PE_Lock.ico", UriKind.Relative);
        private Uri uriDelSource = new Uri("Images\\PE_Delete.ico", UriKind.Relative);

        #endregion

        #region -   constructors  -

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public ShapeBase(T shapeArgs)
            : base(shapeArgs.ShapeID)
        {
            if (shapeArgs != null)
            {
                // SupportsSelection has a private setter set only here, so an attached shape keeps
                // ignoring IsSelected writes even though its initial selected value is still
                // copied.
                SupportsSelection = !shapeArgs.IsAttached;
                selected = shapeArgs.IsSelected;
                isattached = shapeArgs.IsAttached;
                actualScale = shapeArgs.ActualScale;

                DefaultCursor = shapeArgs.Cursor;

                if (shapeArgs.DrawingArgs != null)
                {
                    borderBrush = shapeArgs.DrawingArgs.BorderBrush;
                    backBrush = shapeArgs.DrawingArgs.BackBrush;
                    foreBrush = shapeArgs.DrawingArgs.ForeBrush;
                    // Overwritten further down by shapeArgs.SelectionHandleBrush, which wins.
                    selectionHandleBrush = shapeArgs.DrawingArgs.SelectionHandleBrush;
                    textFont = shapeArgs.DrawingArgs.TextFont;
                    lineWidth = shapeArgs.DrawingArgs.BorderThickness;
                }

                if (shapeArgs.Caption != null)
                {
                    captionText = shapeArgs.Caption.Text;
                    allowCaptionDisplay = shapeArgs.Caption.Visible;
                    captionPosition = shapeArgs.Caption.Position;
                    allowCaptionImageIcon = shapeArgs.Caption.ImageIconVisiblity;
                    captionImageIconSource = shapeArgs.Caption.ImageIconSource;
                    allowCaptionBorder = shapeArgs.Caption.AllowBorder;
                    trimCaptionText = shapeArgs.Caption.TrimDisplayText;
                }

                if (shapeArgs.AdditionalInfo != null)
                {
                    infoOnSelectionText = shapeArgs.AdditionalInfo.Text;
                    allowInfoOnSelection = shapeArgs.AdditionalInfo.Visible;
                    infoOnSelectionPosition = shapeArgs.AdditionalInfo.Position;
                }

                isVisible = shapeArgs.Visible;
                toolTip = shapeArgs.ToolTip;
                lockMode = shapeArgs.LockMode;
                groupId = shapeArgs.GroupId;
                isGrouped = shapeArgs.IsGrouped;
                selectionBrush = shapeArgs.SelectionBrush;
                selectionHandleBrush = shapeArgs.SelectionHandleBrush;
                groupSelectionBrush = shapeArgs.GroupSelectionBrush;
            }
        }

        #endregion

        #region -   methods  -

        public abstract T GetShapeArgs();

        public abstract Rect Bounds { get; }

        public ShapeArgs GetArgs()
        {
            return (ShapeArgs)GetShapeArgs();
        }

        #endregion

        #region -   IShape implementation -

        /// <summary>
        /// Writes are dropped for shapes that do not support selection, and no refresh happens
        /// then.
        /// </summary>
        public bool IsSelected
        {
            get { return selected; }
            set
            {
                if (SupportsSelection)
                {
                    selected = value;
                    Refresh();
                }
            }
        }

        public bool SupportsSelection { get; private set; }

        /// <summary>
        /// The shape is itself the DrawingVisual.
        /// </summary>
        public DrawingVisual Visual { get { return this; } }

        public LockMode LockMode
        {
            get { return lockMode; }
            set
            {
                lockMode = value;
                Refresh();
            }
        }

        public System.Windows.Input.Cursor DefaultCursor { get; protected set; }

        public abstract int SelectionHandleCount { get; }

        public Brush BorderBrush
        {
            get { return borderBrush; }
            set
            {
                borderBrush = value;
                Refresh();
            }
        }

        public Brush BackBrush
        {
            get { return backBrush; }
            set
            {
                backBrush = value;
                Refresh();
            }
        }

        public Brush ForeBrush
        {
            get { return foreBrush; }
            set
            {
                foreBrush = value;
                Refresh();
            }
        }

        public Brush SelectionHandleBrush
        {
            get { return selectionHandleBrush; }
            set
            {
                selectionHandleBrush = value;
                Refresh();
            }
        }

        public Brush SelectionBrush
        {
            get { return selectionBrush; }
            set
            {
                selectionBrush = value;
                Refresh();
            }
        }

        public Brush GroupSelectionBrush
        {
            get { return groupSelectionBrush; }
            set
            {
                groupSelectionBrush = value;
                Refresh();
            }
        }

        public FontFamily TextFont
        {
            get { return textFont; }

            set
            {
                textFont = value;
                Refresh();
            }
        }

        public double LineThickness
        {
            get { return lineWidth; }

            set
            {
                lineWidth = value;
                Refresh();
            }
        }

        protected double ActualLineWidth
        {
            // Example: a line width of 2 at scale 4 gives 0.5.
            get { return actualScale > 0 ? lineWidth / actualScale : lineWidth; }
        }

        /// <summary>
        /// Hit testing uses at least 8 units of width, however thin the drawn line.
        /// </summary>
        protected double LineHitTestWidth
        {
            get { return Math.Max(8, ActualLineWidth); }
        }

        public double ActualScale
        {
            get { return actualScale; }
            set
            {
                actualScale = value;
                Refresh();
            }
        }

        public string CaptionText
        {
            get { return captionText; }
            set
            {
                captionText = value;
                Refresh();
            }
        }

        public bool AllowCaptionDisplay
        {
            get { return allowCaptionDisplay; }
            set
            {
                allowCaptionDisplay = value;
                Refresh();
            }
        }

        public InfoPosition CaptionPosition
        {
            get { return captionPosition; }
            set
            {
                captionPosition = value;
                Refresh();
            }
        }

        public Uri CaptionImageIconSource
        {
            get { return captionImageIconSource; }
            set
            {
                captionImageIconSource = value;
                Refresh();
            }
        }

        public bool AllowCaptionImageIcon
        {
            get { return allowCaptionImageIcon; }
            set
            {
                allowCaptionImageIcon = value;
                Refresh();
            }
        }

        public bool AllowCaptionBorder
        {
            get { return allowCaptionBorder; }
            set
            {
                allowCaptionBorder = value;
                Refresh();
            }
        }

        public bool TrimCaptionText
        {
            get { return trimCaptionText; }
            set
            {
                trimCaptionText = value;
                Refresh();
            }
        }

        public string InfoOnSelectionText
        {
            get { return infoOnSelectionText; }
            set
            {
                infoOnSelectionText = value;
                Refresh();
            }
        }

        public bool AllowInfoOnSelection
        {
            get { return allowInfoOnSelection; }
            set
            {
                allowInfoOnSelection = value;
                Refresh();
            }
        }

        public InfoPosition InfoOnSelectionPosition
        {
            get { return infoOnSelectionPosition; }
            set
            {
                infoOnSelectionPosition = value;
                Refresh();
            }
        }

        public bool Visible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                // Hiding sets opacity 0, and Refresh then skips redrawing; showing sets 1 and
                // redraws.
                VisualOpacity = isVisible ? 1 : 0;
                Refresh();
            }
        }

        public bool IsGrouped
        {
            get { return isGrouped; }
            set
            {
                // Grouping overwrites selectionHandleBrush with orange or blue, discarding any
                // brush set from args or through SelectionHandleBrush.
                if (value == true)
                {
                    selectionHandleBrush = new SolidColorBrush(Colors.Orange);
                }
                else
                {
                    selectionHandleBrush = new SolidColorBrush(Colors.Blue);
                }
                isGrouped = value;
                Refresh();
            }
        }

        public string GroupId
        {
            get { return groupId; }
            set
            {
                groupId = value;
                Refresh();
            }
        }

        public object ToolTip
        {
            get { return toolTip; }

            // Unlike the other setters, this one does not call Refresh.
            set
            {
                toolTip = value;
            }
        }

        public virtual double Area { get; protected set; }

        public abstract ShapeKind ShapeKind { get; }

        protected TransformGroup TransformSet { get; set; }

        /// <summary>
        /// Changing this after construction does not change SupportsSelection.
        /// </summary>
        public bool isAttached
        {
            get { return isattached; }
            set { isattached = value; }
        }

        public Rect CaptionRect
        {
            get { return captionRect; }
        }

        public abstract bool Contains(Point point);

        public abstract Point GetSelectionHandle(int handleNumber);

        public abstract bool IntersectsWith(Rect rectangle);

        public abstract void Move(double deltaX, double deltaY);

        public abstract int MakeHitTest(Point point, out HitInfo hitInfo);

        public virtual void Normalize()
        {
        }

        public abstract void ResizeSelectionHandleTo(Point point, int handleNumber);

        public abstract Cursor GetSelectionHandleCursor(int handleNUmber);

        /// <summary>
        /// All three main brushes must be non-null and unfrozen for the clock to be applied. The
        /// caption brush and icon group are animated only when enabled and present.
        /// </summary>
        public virtual void AnimateVisibility(AnimationClock animationClock)
        {
            BackBrush.ApplyAnimationClock(Brush.OpacityProperty, animationClock);
            BorderBrush.ApplyAnimationClock(Brush.OpacityProperty, animationClock);
            ForeBrush.ApplyAnimationClock(Brush.OpacityProperty, animationClock);
            if (AllowCaptionBorder && captionBrush != null)
            {
                captionBrush.ApplyAnimationClock(Brush.OpacityProperty, animationClock);
            }

            if (AllowCaptionImageIcon && captionImageDrawingGroup != null)
            {
                captionImageDrawingGroup.ApplyAnimationClock(DrawingGroup.OpacityProperty, animationClock);
            }
        }

        /// <summary>
        /// A hidden shape draws no adornments. The caption draws regardless of selection, while
        /// info, lock icon and handles appear only when selected.
        /// </summary>
        public override void Draw(DrawingContext drawingContext)
        {
            if (!Visible)
            {
                return;
            }


            if (AllowCaptionDisplay)
            {
                DrawCaption(drawingContext);
            }

            if (IsSelected)
            {
                if (AllowInfoOnSelection)
                {
                    DrawInfo(drawingContext);
                }

                // Any mode other than None shows the lock icon.
                if (LockMode != LockMode.None)
                {
                    DrawLockIcon(drawingContext);
                }

                // Handles are drawn only when selection is supported, even if the shape is marked
                // selected.
                if (SupportsSelection)
                {
                    DrawSelection(drawingContext);
                }
            }
        }

        public abstract void DrawCaption(DrawingContext drawingContext);

        public abstract void DrawInfo(DrawingContext drawingContext);

        /// <summary>
        /// All setters route through here, so a hidden shape skips redrawing until it is shown
        /// again.
        /// </summary>
        public void Refresh()
        {
            if (!Visible)
            {
                return;
            }
            RefreshDrawing();
        }

        #endregion

        #region -   virtual methods  -

        /// <summary>
        /// Shapes that don't override this return null.
        /// </summary>
        public virtual Geometry GetClonedGeometry()
        {
            return null;
        }

        public virtual void DrawSelection(DrawingContext drawingContext)
        {
            // Handle numbers run from 1 to SelectionHandleCount inclusive.
            for (int i = 1; i <= SelectionHandleCount; i++)
            {
                DrawSelectionRectangle(drawingContext, GetSelectionHandleRectangle(i), i);
            }
        }

        protected virtual Point GetLockOffset()
        {
            return new Point();
        }

        protected virtual Point GetDeleteIconOffset()
        {
            return new Point();
        }

        protected virtual void DrawLockIcon(DrawingContext drawingContext)
        {
            // Example: at scale 2 the icon is an 8-unit square whose corner sits 6.5 units left of
            // and above the lock offset.
            drawingContext.DrawImage(GetImageSource(),
                new Rect(GetLockOffset().X - 13 / ActualScale, GetLockOffset().Y - (13 / ActualScale), 16 / ActualScale,
                    16 / ActualScale));
        }

        protected virtual void DrawDeleteIcon(DrawingContext drawingContext)
        {
            // The delete icon sits 19/scale units left of its offset and 3/scale units below it.
            drawingContext.DrawImage(GetDeleteImageSource(), new Rect(GetDeleteIconOffset().X - 19 / ActualScale,
                GetDeleteIconOffset().Y + 3 / ActualScale, 16 / ActualScale, 16 / ActualScale));
        }

        protected ImageSource GetImageSource()
        {
            // Freezing the loaded bitmap makes it read-only once cached.
            if (imageSource == null)
            {
                imageSource = new BitmapImage(uriSource);
                imageSource.Freeze();
            }
            return imageSource;
        }

        protected ImageSource GetDeleteImageSource()
        {
            if (imageSourceDel == null)
            {
                imageSourceDel = new BitmapImage(uriDelSource);
                imageSourceDel.Freeze();
            }
            return imageSourceDel;
        }

        protected virtual void DrawSelectionRectangle(DrawingContext drawingContext, Rect rectangle, int handleNumber)
        {
            drawingContext.DrawRectangle(SelectionHandleBrush, new Pen(Brushes.Black, 0.5 / ActualScale), rectangle);
        }

        public Rect GetSelectionHandleRectangle(int handleNumber)
        {
            Point center = GetSelectionHandle(handleNumber);

            // Example: scale 2 gives 3-unit handles; at scale 10, 0.6 is raised to 1.1.
            double size = Math.Max(SelectionHandleSize / actualScale, 1.1);
            return new Rect(center.X - (size / 2), center.Y - (size / 2), size, size);
        }

        #endregion

        #region -   protected methods  -

        /// <summary>
        /// Bitwise flag test: true when every bit of checkVal is set in targetVal.
        /// </summary>
        protected bool IsLocked(LockMode targetVal, LockMode checkVal)
        {
            return (targetVal & checkVal) == checkVal;
        }

        #endregion
    }
}
