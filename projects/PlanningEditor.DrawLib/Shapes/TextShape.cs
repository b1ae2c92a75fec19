using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PlanningEditor.DrawLib.Globals;


namespace PlanningEditor.DrawLib.Shapes
{
  /// <summary>
  /// Rectangular text box drawn on the canvas. Text is wrapped to the rectangle width and clipped
  /// to the rectangle, and the whole drawing turns with the shape's angle about CenterPoint.
  /// </summary>
  public class TextShape : RectangleShapeBase<TextShapeArgs>, ITextShape
  {
    #region Constructor

    /// <summary>
    /// Constructor for the TextShape class
    /// </summary>
    public TextShape(TextShapeArgs shapeArgs)
      : base(shapeArgs)
    {
      this.editableText = shapeArgs.Text;
      this.Left = shapeArgs.Left;
      this.Top = shapeArgs.Top;
      this.height = shapeArgs.Height;
      this.width = shapeArgs.Width;
      this.fontSize = shapeArgs.FontSize;
      this.fontFamilyName = shapeArgs.FontFamilyName;
      this.fontStyle = shapeArgs.FontStyle;
      this.fontWeight = shapeArgs.FontWeight;
      this.fontStretch = shapeArgs.FontStrech;
      this.flowDirection = shapeArgs.FlowDirection;
      this.cultureInfo = shapeArgs.CultureInfo;
      this.allowBorder = shapeArgs.AllowBorder;
      this.allowEditText = shapeArgs.AllowEditText;
      // Minimum bounds of 10 high by 20 wide. They are fixed here and do not come from the shape
      // args.
      this.minHeight = 10;
      this.minWidth = 20;
    }


    #endregion


    #region Public Properties

    /// <summary>
    /// Editable text shown in the text shape, it is the property used to type the text
    /// in text shape
    /// </summary>
    public string EditableText
    {
      // Setting EditableText redraws the shape straight away. Null is accepted here and is turned
      // into an empty string at the next draw.
      get { return this.editableText; }
      set
      {
        this.editableText = value;
        this.RefreshDrawing();
      }
    }

    /// <summary>
    /// Gets/Sets the FontWeight of the text
    /// </summary>
    public FontWeight FontWeight
    {
      get { return this.fontWeight; }
      set
      {
        this.fontWeight = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets the FontStyle for the text shape
    /// </summary>
    public FontStyle FontStyle
    {
      get { return this.fontStyle; }
      set
      {
        this.fontStyle = value;
        this.RefreshDrawing();
      }

    }
    /// <summary>
    /// Gets/Sets the FontStretch for the text shape
    /// </summary>
    public FontStretch FontStretch
    {
      get { return this.fontStretch; }
      set
      {
        this.fontStretch = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets the FlowDirection for the text shape
    /// </summary>
    public FlowDirection FlowDirection
    {
      get { return this.flowDirection; }
      set
      {
        this.flowDirection = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets the FontFamilyName for the text shape
    /// </summary>
    public string FontFamilyName
    {
      get { return this.fontFamilyName; }
      set
      {
        this.fontFamilyName = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets the FontSize for the text shape
    /// </summary>
    public double FontSize
    {
      get { return this.fontSize; }
      set
      {
        this.fontSize = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets the CultureInfo for the text shape
    /// </summary>
    public CultureInfo CultureInfo
    {
      get { return this.cultureInfo; }
      set
      {
        this.cultureInfo = value;
        this.RefreshDrawing();
      }
    }
    /// <summary>
    /// Gets/Sets if the border is allowed to be displayed for the text shape
    /// </summary>
    public bool AllowBorder
    {
      get { return this.allowBorder; }
      set
      {
        this.allowBorder = value;
        this.RefreshDrawing();
      }

    }
    /// <summary>
    /// Gets/Sets if the edit text is allowed for the text shape
    /// </summary>
    public bool AllowEditText
    {
      // Read-only here. The value comes only from the constructor args or the field default of
      // true.
      get { return this.allowEditText; }
    }

    #endregion


    #region Protected and Private Members

    /// <summary>
    /// EidtableText property of the text shape
    /// </summary>
    private string editableText;

    /// <summary>
    ///  FontFamilyName in which the text needs to be displayed
    /// </summary>
    private string fontFamilyName;

    /// <summary>
    /// Font style of the text - ie italic
    /// </summary>
    private FontStyle fontStyle;

    /// <summary>
    /// Font weight of the text - ie bold
    /// </summary>
    private FontWeight fontWeight;

    /// <summary>
    /// Font stretch of the text - ie stretch, condensed, expanded, extracondensed, extraexpanded, normal,
    /// semicondensed, semiexpanded, ultracondensed, ultraexpanded
    /// </summary>
    private FontStretch fontStretch;

    /// <summary>
    /// Size of the text for our formatted text object  
    /// </summary>
    private double fontSize;

    /// <summary>
    /// The text shape - Drawinggroup which has rectangle drawn using whose geometry
    /// will say whether the user is within the shape or not
    /// </summary>
    protected DrawingGroup drawingGroup;

    /// <summary>
    /// Formatted text to be drawn in the shape
    /// </summary>
    protected FormattedText formattedText;

    /// <summary>
    /// FlowDirection of the text
    /// </summary>
    private FlowDirection flowDirection;

    /// <summary>
    /// Allow border to be drawn for the text shape
    /// </summary>
    private bool allowBorder;

    /// <summary>
    /// Allow user to edit the text
    /// </summary>
    protected bool allowEditText = true;

    /// <summary>
    /// Culture info for the text shape
    /// </summary>
    private CultureInfo cultureInfo = CultureInfo.InvariantCulture;

    #endregion


    #region Public Behaviors/Methods

    /// <summary>
    /// Implement Draw
    /// </summary>
    public override void Draw(DrawingContext dc)
    {
      if (dc != null)
      {
        // Decorations go under the shape and are drawn before it, so the shape paints over them.
        if (this.allowDecorate)
        {
          this.DecorateBeforeShapeDrawing(dc);
        }

        // Updated formatted text
        this.UpdateFormattedText();

        // The geometry is created once and then reused. Its Rect and Transform are reassigned on
        // every draw so hit testing follows the current bounds and angle.
        if (this.GeometryObject == null)
        {
          this.GeometryObject = new RectangleGeometry();
        }

        // Always use the CenterPoint property for the rotation center,
        //  because it may be overriden in derived classes.
        ((RectangleGeometry)this.GeometryObject).Rect = this.Rectangle;

        // The same transform goes on both the hit-test geometry and the drawn group, so what is
        // hit and what is seen always line up.
        RotateTransform rotateTransform = new RotateTransform(this.Angle, CenterPoint.X, CenterPoint.Y);
        this.GeometryObject.Transform = rotateTransform;
        Rect rect = this.Rectangle;
        this.drawingGroup = new DrawingGroup();

        // The text is rebuilt into a new DrawingGroup on every draw. AnimateVisibility targets
        // this group, so Draw must run before it or the group is null.
        using (DrawingContext drawingContext = this.drawingGroup.Open())
        {
          // Only going to draw the border for the text shape if it is selected or 
          // if the border is allowed
          if (this.IsSelected || this.allowBorder)
          {
            drawingContext.DrawRectangle(this.BackBrush, new Pen(this.BorderBrush, this.ActualLineWidth), rect);
          }

          // The clip keeps text that runs past the rectangle height from showing outside the box.
          // MaxTextWidth only wraps the text; it does not limit the height.
          drawingContext.PushClip(new RectangleGeometry(rect));
          drawingContext.DrawText(this.formattedText, this.Rectangle.TopLeft);
          // Pop balances PushClip, so the border and any later drawing are not clipped.
          drawingContext.Pop();
        }

        this.drawingGroup.Transform = rotateTransform;

        // This (ie changes to be added) will improve performance. Not
        // needed but a little effort.
        rotateTransform.Freeze();

        // The frozen group is added to the caller's context in place of drawing straight into dc.
        // This keeps the rotation and the clip together as one unit.
        dc.DrawDrawing(this.drawingGroup);

        // The base draw runs after the text, so base-class drawing such as selection is layered on
        // top of the text.
        base.Draw(dc);

        if (this.allowDecorate)
        {
          this.DecorateAfterShapeDrawing(dc);
        }
      }

      else
        throw new ArgumentNullException("DrawingContext");
    }

    /// <summary>
    /// This only forces a redraw. The rectangle itself is recomputed by RefreshDrawing in the base.
    /// </summary>
    public void UpdateRectangle()
    {
      this.RefreshDrawing();
    }
    #endregion


    #region Private Behaviors

    /// <summary>
    /// Updates the formatted text
    /// </summary>
    private void UpdateFormattedText()
    {
      // These defaults are written back into the fields, so after the first draw the shape and its
      // saved args hold Calibri, an empty string and size 12 in place of empty, null or
      // non-positive values.
      if (string.IsNullOrEmpty(this.fontFamilyName)) this.fontFamilyName = "Calibri";
      this.editableText = this.editableText ?? "";
      if (this.fontSize <= 0) this.fontSize = 12;
      double displayfontsize = this.fontSize;

      // When the shape does not scale with the canvas, the font is divided by the scale so that it
      // keeps the same size on screen. For example, 12 at scale 2 becomes 6.
      if (!AllowScale)
      {
        displayfontsize *= (1 / this.ActualScale);
      }

      FontFamily fontFamily;
      // An invalid family name falls back to Calibri, so a bad stored font never stops the shape
      // from drawing.
      try
      {
        fontFamily = new FontFamily(this.fontFamilyName);
      }
      catch
      {
        // Also catches ArgumentNullException, but shouldn't happen because of the code at the beginning
        fontFamily = new FontFamily("Calibri");
      }
      Typeface typeface = new Typeface(fontFamily, this.fontStyle, this.fontWeight, this.fontStretch);
      this.formattedText = new FormattedText(this.editableText, this.cultureInfo, this.flowDirection, typeface,
                                             displayfontsize, this.foreBrush);
      // Text wraps at the rectangle width. A zero width would make MaxTextWidth fail, so the
      // rectangle is expected to be wider than zero.
      this.formattedText.MaxTextWidth = this.Rectangle.Width;
    }

    /// <summary>
    /// Overloading DrawCaption, but don't want to do anything when caption is drawn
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
    /// Draw the selection handle for the shape
    /// </summary>
    public override void DrawSelection(DrawingContext drawingContext)
    {
      // A new translucent blue brush is built on every selection draw. It replaces any selection
      // brush that came from the args.
      this.selectionBrush = new SolidColorBrush(Colors.Blue) { Opacity = 0.3 };
      base.DrawSelection(drawingContext);
    }

    /// <summary>
    /// Animate the visibility for the text
    /// </summary>
    /// <param name="animationClock"></param>
    public override void AnimateVisibility(AnimationClock animationClock)
    {
      // This throws if the shape has never been drawn, because drawingGroup is only created in
      // Draw.
      this.drawingGroup.ApplyAnimationClock(DrawingGroup.OpacityProperty, animationClock);
      base.AnimateVisibility(animationClock);
    }

    /// <summary>
    /// Implement Contains
    /// Overloaded to also consider if the text is within the shapes rectangle when
    /// there are no rotation angle - without this the text cannot be selected and moved
    /// </summary>
    public override bool Contains(Point point)
    {
      // With no rotation, a plain rectangle test also covers the text area. Geometry hit testing
      // is used only for rotated shapes, and it depends on GeometryObject having been set by Draw.
      if (this.Angle == 0)
      {
        return this.Rectangle.Contains(point);
      }
      else
      {
        return (this.GeometryObject.FillContains(point) || this.GeometryObject.StrokeContains(new Pen(this.borderBrush, this.ActualLineWidth), point));
      }
    }


    /// <summary>
    /// Add text parameters
    /// </summary>
    public override TextShapeArgs GetShapeArgs()
    {
      // The saved bounds come from Rectangle rather than the width and height fields, so they
      // match what is drawn.
      Rect rect = this.Rectangle;
      TextShapeArgs textShapeArgs = new TextShapeArgs(ID)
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
        LockMode = this.LockMode,

        // Text Params
        Text = this.EditableText,
        FontSize = this.fontSize,
        FontStrech = this.fontStretch,
        FontWeight = this.fontWeight,
        FontStyle = this.fontStyle,
        FontFamilyName = this.fontFamilyName,
        AllowEditText = this.allowEditText,
        AllowBorder = this.allowBorder,
        FlowDirection = this.flowDirection,

        // Others
        SelectionBrush = this.selectionBrush,
        SelectionHandleBrush = this.selectionHandleBrush,
        GroupSelectionBrush = this.GroupSelectionBrush
      };

      return textShapeArgs;
    }

    public override ShapeKind ShapeKind
    {
      get { return ShapeKind.Text; }
    }

    #endregion


    #region Internal Behaviors related to Text Shape

    /// <summary>
    /// Updates the text parameters for the text shape. This method is invoked from TextShapePropertyHandleAdorner
    /// when user tries to update the properties for the text shape
    /// </summary>
    public void UpdateTextParams(TextDrawingParams drawingParams)
    {
      this.fontFamilyName = drawingParams.FontFamily;
      this.fontStyle = drawingParams.FontStyle;
      this.fontWeight = drawingParams.FontWeight;
      this.fontStretch = drawingParams.FontStrech;
      this.flowDirection = drawingParams.FlowDirection;
      this.fontSize = drawingParams.FontSize;
      this.cultureInfo = drawingParams.CultureInfo;
      this.foreBrush = drawingParams.Foreground;
      this.backBrush = drawingParams.Background;
      this.borderBrush = drawingParams.Borderbrush;
      this.allowBorder = drawingParams.AllowBorder;
      this.lineWidth = drawingParams.BorderThickness;
      // Writes the angle field directly, so no setter side effects run. RefreshDrawing at the end
      // is the only update.
      this.angle = drawingParams.RotatedAngle;
      // The maximum width and height from the property panel become the shape's actual size.
      this.width = drawingParams.MaxWidth;
      this.height = drawingParams.MaxHeight;

      this.RefreshDrawing();
    }

    /// <summary>
    /// Gets a drawing parameter for the text shape, this method is used to display the
    /// current text shape parameters in the TextPropertyHandle when user tries to select the
    /// text property from the Property panel
    /// Note: Shape drawing parameters is not added to shapeargs for serialization, other 
    /// shapes doesn't use this setting, so keeping it simple for now.
    /// </summary>
    public TextDrawingParams GetTextParams()
    {
      // CultureInfo is returned here but is not part of GetShapeArgs, so a culture change is not
      // kept through shape args.
      TextDrawingParams textDrawingParams = new TextDrawingParams(this.fontFamilyName,
                                                                  this.fontStyle,
                                                                  this.fontWeight,
                                                                  this.fontStretch,
                                                                  this.flowDirection,
                                                                  this.fontSize,
                                                                  this.cultureInfo,
                                                                  this.ForeBrush,
                                                                  this.BackBrush,
                                                                  this.BorderBrush,
                                                                  this.AllowBorder,
                                                                  this.lineWidth,
                                                                  this.angle,
                                                                  this.width,
                                                                  this.height
                                                                  );

      return textDrawingParams;
    }

    #endregion
  }
}
