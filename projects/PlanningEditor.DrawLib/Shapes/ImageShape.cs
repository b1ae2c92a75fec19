/*
 * Draws a bitmap loaded from a file path as a rotatable rectangle shape, or falls back to a plain
 * bordered rectangle when no bitmap is available. Both the constructor and the ImageShapeSource
 * setter load the bitmap the same way, and when resizing is off they size the shape to the image's
 * own dimensions. Draw picks one of three paths: the back-brush rectangle, the rotated image, or
 * the fallback rectangle. The drawing group built on the image path is kept in a field so that
 * AnimateVisibility can animate its opacity later, and GetShapeArgs captures enough state for the
 * constructor to rebuild the shape.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using PlanningEditor.DrawLib.Globals;


namespace PlanningEditor.DrawLib.Shapes
{
  public class ImageShape : RectangleShapeBase<ImageShapeArgs>
  {
    #region Constructor

    /// <summary>
    /// Field initializers run before this body, so minBoundLength (8) and defaultMinBoundLength
    /// (32) already hold their values when they are read here.
    /// </summary>
    public ImageShape(ImageShapeArgs shapeArgs)
      : base(shapeArgs)
    {
      this.minHeight = this.minBoundLength;
      this.minWidth = this.minBoundLength;

      // Set BackBrushDrawingVisible - for manager requirement.
      backBrushDrawingVisible = shapeArgs.BackBrushDrawingVisible;

      // The bitmap is loaded only when the URI is non-null, its text is not blank, and its
      // original string names a file that exists on disk; otherwise bitMapImage stays null and
      // Draw uses the rectangle fallback.
      if (shapeArgs.ImageShapeSource != null && !string.IsNullOrWhiteSpace(shapeArgs.ImageShapeSource.ToString()) && System.IO.File.Exists(shapeArgs.ImageShapeSource.OriginalString))
      {
        this.imageShapeSource = shapeArgs.ImageShapeSource;
        this.bitMapImage = new BitmapImage();
        // BeginInit and EndInit bracket the UriSource assignment; the source must be set between
        // them to take effect.
        this.bitMapImage.BeginInit();
        this.bitMapImage.UriSource = this.imageShapeSource;
        this.bitMapImage.EndInit();

        // Set Size to actual image size if not AllowResize - for sketching requirement.
        if (!this.AllowResize)
        {
          // With resizing off, the shape takes the bitmap's size in device-independent units. For
          // example, a 64x48 image at 96 DPI placed at Left 10, Top 20 gives Right 74 and Bottom
          // 68.
          this.Right = shapeArgs.Left + this.bitMapImage.Width;
          this.Bottom = shapeArgs.Top + this.bitMapImage.Height;
          this.height = this.bitMapImage.Height;
          this.width = this.bitMapImage.Width;
        }
      }
      else
      {
        if (!this.AllowResize)
        {
          // Without a loadable image, a fixed-size shape falls back to a 32x32 square anchored at
          // the requested top-left corner.
          this.Right = shapeArgs.Left + this.defaultMinBoundLength; // Default image size
          this.Bottom = shapeArgs.Top + this.defaultMinBoundLength;
          this.height = defaultMinBoundLength;
          this.width = defaultMinBoundLength;
        }
      }
    }

    /// <summary>
    /// Side length used for the fallback square when no image loads and resizing is off.
    /// </summary>
    protected int defaultMinBoundLength = 32;
    /// <summary>
    /// Smallest width and height the shape accepts; the constructor copies it into minWidth and
    /// minHeight.
    /// </summary>
    protected int minBoundLength = 8;

    #endregion


    #region Public Behaviors

    #region Properties 

    /// <summary>
    /// Image source of the image shape
    /// </summary>
    public Uri ImageShapeSource
    {
      get { return this.imageShapeSource; }
      set
      {
        this.imageShapeSource = value;
        // Uses the same validity test as the constructor, but anchors the size update at the
        // current Left and Top. Refresh runs afterwards whether or not the image loaded.
        if (this.imageShapeSource != null && !string.IsNullOrWhiteSpace(this.imageShapeSource.ToString()) && System.IO.File.Exists(this.imageShapeSource.OriginalString))
        {
          this.bitMapImage = new BitmapImage();
          this.bitMapImage.BeginInit();
          this.bitMapImage.UriSource = this.imageShapeSource;
          this.bitMapImage.EndInit();

          // Set Size to actual image size if not AllowResize - for sketching requirement.
          if (!this.AllowResize)
          {
            this.Right = this.Left + this.bitMapImage.Width;
            this.Bottom = this.Top + this.bitMapImage.Height;
            this.height = this.bitMapImage.Height;
            this.width = this.bitMapImage.Width;
          }
        }
        else
        {
          if (!this.AllowResize)
          {
            // The fallback uses the literal 32, which matches defaultMinBoundLength's initial
            // value.
            this.Right = this.Left + 32; // Default image size
            this.Bottom = this.Top + 32;
            height = 32;
            width = 32;
          }
        }
        this.Refresh();
      }
    }

    /// <summary>
    /// Back brush drawing visible or not - will draw rectangle if this property is set to true.
    /// </summary>
    public bool BackBrushDrawingVisible
    {
      get { return this.backBrushDrawingVisible; }
      set
      {
        this.backBrushDrawingVisible = value;
        this.Refresh();
      }
    }

    #endregion


    public override ShapeKind ShapeKind
    {
      get { return ShapeKind.Image; }
    }

    #region Drawing

    /// <summary>
    /// Implement Draw
    /// </summary>
    public override void Draw(DrawingContext dc)
    {
      if (dc != null)
      {
        if (this.allowDecorate)
        {
          this.DecorateBeforeShapeDrawing(dc);
        }

        // When the back-brush flag is set, only the rotated rectangle is filled with backBrush,
        // with no outline, and the image is not drawn at all.
        if (this.backBrushDrawingVisible)
        {
          if (GeometryObject == null)
          {
            this.GeometryObject = new RectangleGeometry();
          }

          ((RectangleGeometry)this.GeometryObject).Rect = this.Rectangle;

          // Freezing the transform makes it immutable before it is attached to the shared
          // geometry.
          RotateTransform rotateTransform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
          rotateTransform.Freeze();

          this.GeometryObject.Transform = rotateTransform;

          dc.DrawGeometry(this.backBrush, null, this.GeometryObject);
          base.Draw(dc);

          if (this.allowDecorate)
          {
            this.DecorateAfterShapeDrawing(dc);
          }
        }
        else if (this.bitMapImage != null)
        {
          try
          {
            // This is the only place imageDrawingGroup is set. AnimateVisibility skips it if an
            // image was never drawn.
            this.imageDrawingGroup = new DrawingGroup();
            // The image fills the unrotated Rectangle; the group's RotateTransform then turns it
            // by Angle around CenterPoint.
            ImageDrawing imageDrawing = new ImageDrawing(this.bitMapImage, this.Rectangle);
            imageDrawing.Freeze();
            this.imageDrawingGroup.Children.Add(imageDrawing);

            RotateTransform rotateTransform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
            this.imageDrawingGroup.Transform = rotateTransform;

            dc.DrawDrawing(this.imageDrawingGroup);
          }
          catch (Exception)
          {
            // If building or drawing the image throws, the bordered rectangle is drawn in its
            // place and the rest of Draw continues normally.
            this.DrawRect(dc);
          }
          base.Draw(dc);

          if (this.allowDecorate)
          {
            this.DecorateAfterShapeDrawing(dc);
          }
        }
        else
        {
          // Reached when no bitmap was loaded; it draws the same bordered rectangle as the
          // exception fallback.
          this.DrawRect(dc);
          base.Draw(dc);

          if (this.allowDecorate)
          {
            this.DecorateAfterShapeDrawing(dc);
          }
        }
      }
      else
        throw new ArgumentNullException("DrawingContext");
    }

    /// <summary>
    /// Overloaded this to the drawing group and draw the rectangle for the image shape
    /// </summary>
    public override void DrawSelection(DrawingContext drawingContext)
    {
      Pen ellapsedGroupBoundPen = null;
      // Grouped shapes get a fainter fill (opacity 0.2) plus an outline. The pen width 1 /
      // ActualScale keeps the outline one unit wide on screen at any zoom; for example,
      // ActualScale 2 gives a 0.5 pen.
      if (IsGrouped)
      {
        // Drawing elapsed group bounding border using pepole requirement "DarkOrange" and InnerSelectionBrush = "DarkOrange" Opacity = "0.2"
        //  Drawing child selection border using pepole requirement "DarkOrange" Opacity = "0.5".
        selectionBrush = new SolidColorBrush(Colors.DarkOrange) { Opacity = 0.2 };

        // Draw rectangle with a border
        ellapsedGroupBoundPen = new Pen(Brushes.DarkOrange, 1 / ActualScale);
      }
      else
      {
        // Ungrouped shapes get a stronger fill (opacity 0.5) and no outline, because the pen stays
        // null.
        selectionBrush = new SolidColorBrush(Colors.DarkOrange) { Opacity = 0.5 };
      }

      // Outer Selection Rectangle (No Border) with InnerSelectionBrush and InnerSelectionBrush's Opacity setting DarkOrange = "0.2", else child object's Opacity = "0.5".
      this.BackgroundSelectionRectangle(drawingContext, this.Rectangle, selectionBrush, ellapsedGroupBoundPen);
    }

    /// <summary>
    /// Animate the visibility for the image
    /// </summary>
    /// <param name="animationClock"></param>
    public override void AnimateVisibility(AnimationClock animationClock)
    {
      // The opacity animation is applied to the image group only if an image has been drawn;
      // base.AnimateVisibility runs either way.
      if (this.imageDrawingGroup != null)
      {
        this.imageDrawingGroup.ApplyAnimationClock(DrawingGroup.OpacityProperty, animationClock);
      }
      base.AnimateVisibility(animationClock);
    }

    /// <summary>
    /// Draws the rectangle from the image's rectangle
    /// </summary>
    private void DrawRect(DrawingContext drawingContext)
    {
      // Reuses a single RectangleGeometry across draws and updates its Rect and rotation each
      // time. It is filled with backBrush and outlined with borderBrush at ActualLineWidth.
      if (this.GeometryObject == null)
      {
        this.GeometryObject = new RectangleGeometry();
      }

      ((RectangleGeometry)this.GeometryObject).Rect = this.Rectangle;

      RotateTransform rotateTransform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
      rotateTransform.Freeze();

      this.GeometryObject.Transform = rotateTransform;

      Pen rectPen = new Pen(borderBrush, this.ActualLineWidth);

      drawingContext.DrawGeometry(this.backBrush, rectPen, this.GeometryObject);
    }

    #endregion


    #region Hit Testing

    /// <summary>
    /// Hit testing uses the unrotated Rectangle, so Angle does not affect which points count as
    /// inside.
    /// </summary>
    public override bool Contains(Point point)
    {
      // Drawing is visually correct when shape is rotated.
      return this.Rectangle.Contains(point);
    }

    #endregion


    /// <summary>
    /// Takes a snapshot of the shape's current state. Passing it to the constructor reloads the
    /// image from ImageShapeSource and restores the back-brush flag. Position and size come from
    /// Rectangle, stored both as separate values and as a Rect.
    /// </summary>
    public override ImageShapeArgs GetShapeArgs()
    {
      Rect rect = this.Rectangle;
      ImageShapeArgs imageShapeArgs = new ImageShapeArgs(ID)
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
        AllowMove = this.AllowMove,
        AllowResize = this.AllowResize,
        AllowRotate = this.AllowRotate,
        AllowConnection = this.AllowConnection,
        AllowScale = this.AllowScale,
        Angle = this.Angle,
        Left = rect.Left,
        Top = rect.Top,
        Height = rect.Height,
        Width = rect.Width,
        Rectangle = rect,
        LockMode = this.LockMode,

        // Add Image Path
        ImageShapeSource = this.imageShapeSource,

        // Image parameters for displaying back brush and decoration
        BackBrushDrawingVisible = this.backBrushDrawingVisible,

        // Others
        SelectionBrush = this.selectionBrush,
        SelectionHandleBrush = this.selectionHandleBrush,
        GroupSelectionBrush = this.GroupSelectionBrush
      };


      return imageShapeArgs;
    }

    #endregion


    #region Protected and Private Members

    /// <summary>
    /// Null when no valid image file was loaded; Draw checks this to choose the fallback rectangle.
    /// </summary>
    protected BitmapImage bitMapImage;
    protected Uri imageShapeSource;
    /// <summary>
    /// Set only on the image-drawing path of Draw and replaced on every such draw.
    /// </summary>
    private DrawingGroup imageDrawingGroup;
    /// <summary>
    /// When true, Draw shows only a back-brush rectangle instead of the image.
    /// </summary>
    private bool backBrushDrawingVisible = false;

    #endregion
  }
}
