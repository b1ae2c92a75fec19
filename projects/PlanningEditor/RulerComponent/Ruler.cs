/*
 * Draws a WPF ruler strip for the planning editor. OnRender paints a background bar, then along
 * its length major ticks with numeric labels, half-step ticks and minor ticks, all scaled by
 * ScaleInterval and Zoom. Initialize links the ruler to the parent's active canvas, which must be
 * set before the first render. That canvas's width (marks Down) or height (marks Up) decides how
 * many steps the ruler covers. A separate canvas, used as the control's content, holds one marker
 * line that is redrawn whenever Chip changes. ScaleInterval, Zoom, CountShift and Marks repaint
 * the ruler when changed.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;

using PlanningEditor.DrawLib.Globals;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using System.Windows;

namespace PlanningEditor.RulerComponent
{
    public class Ruler : ContentControl, IControl    
    {
        /// <summary>
        /// NormalPen draws major and half-step ticks and ThinPen draws minor ticks; ForeBrush
        /// recolors both.
        /// </summary>
        private readonly Pen NormalPen = new Pen(Brushes.Black, 1.5);
        private readonly Pen ThinPen = new Pen(Brushes.Black, 1.0);
        private readonly Pen BorderPen = new Pen(Brushes.Gray, 1.5);
        /// <summary>
        /// Threshold for OnRender: a ScaleInterval below this makes each numbered step cover
        /// several units instead of one.
        /// </summary>
        private readonly double StdInterval = 48;
        /// <summary>
        /// Tick length basis, taken once from Height in the constructor (20 - 10 = 10 by default);
        /// later Height changes don't alter it.
        /// </summary>
        private double SegmentHeight;

        private PlanningEditorControl planningEditorControl;
        private Canvas rulerCanvas;
        /// <summary>
        /// The editor canvas whose size the ruler measures; it is null until Initialize runs, and
        /// OnRender dereferences it.
        /// </summary>
        private Canvas drawingCanvas;

        #region DepedencyProperties

        /// <summary>
        /// Number of steps the ruler spans; OnRender overwrites it on each pass and MeasureOverride
        /// sizes from it. With options None, setting it does not itself re-measure or repaint.
        /// </summary>
        public static readonly DependencyProperty LengthProperty = DependencyProperty.Register("Length",
            typeof(double),
            typeof(Ruler),
            new FrameworkPropertyMetadata(80d,                
                FrameworkPropertyMetadataOptions.None));

        public double Length
        {
            get
            {
                return (double)GetValue(LengthProperty);
            }
            set
            {
                SetValue(LengthProperty, value);
            }
        }

        public Canvas BackCanvas
        {
            get
            {
                return rulerCanvas;
            }
        }

        public static readonly DependencyProperty ScaleIntervalProperty = DependencyProperty.Register("ScaleInterval",
            typeof(double),
            typeof(Ruler),
            new FrameworkPropertyMetadata(96d,                
                FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom",
           typeof(double),
           typeof(Ruler),
           new FrameworkPropertyMetadata(1d,
               FrameworkPropertyMetadataOptions.AffectsRender));

        public double Zoom
        {
            get
            {
                return (double)GetValue(ZoomProperty);
            }
            set
            {
                SetValue(ZoomProperty, value);
                InvalidateVisual();
            }
        }

        public double ScaleInterval
        {
            get
            {
                return (double)GetValue(ScaleIntervalProperty);
            }
            set
            {                
                SetValue(ScaleIntervalProperty, value);
                InvalidateVisual();
            }
        }

        /// <summary>
        /// The callback runs only when the value changes, so while Chip stays at the default -1000
        /// no marker line exists.
        /// </summary>
        public static readonly DependencyProperty ChipProperty = DependencyProperty.Register("Chip",
            typeof(double),
            typeof(Ruler),
            new PropertyMetadata(-1000d, new PropertyChangedCallback(ChipChangedCallback)));

        public static void ChipChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            Ruler ruler = obj as Ruler;

            if (ruler != null)
            {
                // Half the value goes into X1/X2 and the same half into Canvas.Left; a Line's
                // points are relative to its own origin, so the stroke lands at x = Chip (Chip 300
                // → 150 + 150 = 300).
                double left = ruler.Chip / 2;
                Line line = new Line();
                line.X1 = left;
                line.Y1 = 0;
                line.X2 = left;
                // The marker spans the full ruler height (20 by default).
                line.Y2 = ruler.Height;
                line.Stroke = ruler.ChipBrush;
                line.StrokeThickness = 2;
                Canvas.SetLeft(line, line.X1);
                Canvas.SetTop(line, line.Y1);
                // Clearing first keeps exactly one marker; anything else placed on BackCanvas is
                // removed too.
                ruler.BackCanvas.Children.Clear();
                ruler.BackCanvas.Children.Add(line);
            }
        }

        public double Chip
        {
            get
            {
                return (double)GetValue(ChipProperty);
            }
            set
            {
                SetValue(ChipProperty, value);
            }
        }

        public static readonly DependencyProperty CountShiftProperty = DependencyProperty.Register("CountShift",
            typeof(int),
            typeof(Ruler),
            new FrameworkPropertyMetadata(0,
                FrameworkPropertyMetadataOptions.AffectsRender));

        public int CountShift
        {
            get
            {
                return (int)GetValue(CountShiftProperty);
            }
            set
            {
                SetValue(CountShiftProperty, value);
            }
        }

        public static readonly DependencyProperty MarksProperty = DependencyProperty.Register("Marks",
           typeof(MarksLocation),
           typeof(Ruler),
           new FrameworkPropertyMetadata(MarksLocation.Up,               
               FrameworkPropertyMetadataOptions.AffectsRender));

        public MarksLocation Marks
        {
            get
            {
                return (MarksLocation)GetValue(MarksProperty);
            }
            set
            {
                SetValue(MarksProperty, value);
            }
        }

        /// <summary>
        /// A property separate from Control.Background; OnRender fills the bar with this one.
        /// </summary>
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("Background",
            typeof(Brush),
            typeof(Ruler),
            new FrameworkPropertyMetadata(new SolidColorBrush(Colors.White),                
                FrameworkPropertyMetadataOptions.None));

        public Brush Background
        {
            get
            {
                return (Brush)GetValue(BackColorProperty);
            }
            set
            {
                SetValue(BackColorProperty, value);
            }
        }

        #endregion DepedencyProperties

        /// <summary>
        /// Sets one brush on both tick pens; the getter reports NormalPen's brush.
        /// </summary>
        public Brush ForeBrush
        {
            get
            {
                return NormalPen.Brush;
            }
            set
            {
                NormalPen.Brush = value;
                ThinPen.Brush = value;
            }
        }

        public Brush BorderBrush
        {
            get
            {
                return BorderPen.Brush;
            }
            set
            {
                BorderPen.Brush = value;
            }
        }

        public Brush ChipBrush { get; set; }
        public Brush FontBrush { get; set; }
        
        /// <summary>
        /// Gives every ruler a default Height of RulerHeight (20), which the constructor reads to
        /// compute SegmentHeight.
        /// </summary>
        static Ruler()
        {
            FrameworkElement.HeightProperty.OverrideMetadata(
                typeof(Ruler), new FrameworkPropertyMetadata(RulerConstants.RulerHeight));            
        }

        public Ruler()
        {
            SegmentHeight = this.Height - 10;
            rulerCanvas = new Canvas();
            rulerCanvas.Height = this.Height;
            rulerCanvas.Width = this.Width;
            rulerCanvas.Background = Brushes.Transparent;

            FontBrush = Brushes.DimGray;
            ChipBrush = Brushes.Red;

            // As Content, the canvas renders above what OnRender draws, so the Chip marker
            // overlays the ticks.
            Content = rulerCanvas;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // Chooses how many units one numbered step covers: below 48 it is 48 / ScaleInterval
            // rounded to one decimal (24 → 2, 10 → 4.8), otherwise 1.
            double scaleInterval = ScaleInterval;
            double interval = scaleInterval;
            if (interval < StdInterval)
            {
                interval = Math.Round(StdInterval / interval, 1);
            }
            else
            {
                interval = 1;
            }

            // One step's length from DipHelper at the combined scale; dividing the canvas
            // dimension by it gives Length.
            double inch = DipHelper.InchToDip(1, scaleInterval * interval);
            double borderLength = 0;
            // Marks Down reads the canvas width and Marks Up reads its height; the background bar
            // runs that dimension times Zoom.
            if (Marks == MarksLocation.Down)
            {
                Length = drawingCanvas.Width / inch;
                borderLength = drawingCanvas.Width * Zoom;
            }
            else
            {
                Length = drawingCanvas.Height / inch;
                borderLength = drawingCanvas.Height * Zoom;
            }

            drawingContext.DrawRectangle(Background, BorderPen, new Rect(new Point(0, 0), new Point(borderLength, Height)));

            // The end value is computed before the step is rounded below, so rounding changes the
            // spacing of labels but not where the ruler ends.
            var val = Length * interval;
            var x = 0.1;
            var y = 0.5;
            // Snaps the truncated step to a multiple of 5 and keeps it when that gives 0: 4.8 → 4
            // → 5, 2 → 2, 1 → 1.
            interval = RoundValue((int)interval);

            double j = 0;
            // Each pass draws a major tick at unit j; the last one may land exactly on val.
            while (j <= val)
            {
                var Arg1 = DipHelper.InchToDip(j, scaleInterval) * Zoom;
                // The final major tick gets no minor or half-step ticks after it.
                if (j < val)
                {
                    // curValue is the step index; offsets of 0.1·i at the step scale split the
                    // step into tenths, skipping the middle one, which gets the longer half-step
                    // tick.
                    double curValue = j / interval;
                    for (var i = 1; i <= 9; i++)
                    {
                        if (i == 5) { continue; }
                        var Arg2 = DipHelper.InchToDip(curValue + x * i, scaleInterval * interval) * Zoom;
                        // Minor ticks are half of SegmentHeight (5 by default), the half-step tick
                        // is SegmentHeight / 1.5 and the major tick is the full SegmentHeight; Up
                        // hangs ticks from the top edge, Down raises them from the bottom.
                        if (Marks == MarksLocation.Up)
                        {
                            drawingContext.DrawLine(ThinPen, new Point(Arg2, 0), new Point(Arg2, SegmentHeight / 2));
                        }
                        else
                        {
                            drawingContext.DrawLine(ThinPen, new Point(Arg2, Height), new Point(Arg2, Height - SegmentHeight / 2));
                        }
                    }

                    var Arg3 = DipHelper.InchToDip(curValue + y, scaleInterval * interval) * Zoom;
                    if (Marks == MarksLocation.Up)
                    {
                        drawingContext.DrawLine(NormalPen, new Point(Arg3, 0), new Point(Arg3, SegmentHeight / 1.5));
                    }
                    else
                    {
                        drawingContext.DrawLine(NormalPen, new Point(Arg3, Height), new Point(Arg3, Height - SegmentHeight / 1.5));
                    }
                }

                if (Marks == MarksLocation.Up)
                {
                    drawingContext.DrawLine(NormalPen, new Point(Arg1, 0), new Point(Arg1, SegmentHeight));
                }
                else
                {
                    drawingContext.DrawLine(NormalPen, new Point(Arg1, Height), new Point(Arg1, Height - SegmentHeight));
                }

                // Labels skip zero and the final tick; the shown number is j shifted by
                // CountShift.
                if (!(j == 0 || j >= val))
                {
                    var formattedText = new FormattedText((j + CountShift).ToString(CultureInfo.CurrentCulture),
                        CultureInfo.CurrentCulture,
                        FlowDirection.LeftToRight,
                        new Typeface("Arial"),
                        DipHelper.PtToDip(6),
                        FontBrush);
                    formattedText.SetFontWeight(FontWeights.Normal);
                    formattedText.TextAlignment = TextAlignment.Center;

                    // With marks Up the label sits on the bottom edge; with Down it sits just
                    // above the major tick. Center alignment centers it on Arg1.
                    if (Marks == MarksLocation.Up)
                    {
                        drawingContext.DrawText(formattedText, new Point(Arg1, Height - formattedText.Height));
                    }
                    else
                    {
                        drawingContext.DrawText(formattedText, new Point(Arg1, Height - SegmentHeight - formattedText.Height));
                    }
                }
                j += interval;
            }
        }

        /// <summary>
        /// Rounds halves away from zero: 3 → 0.6 → 5, 7 → 1.4 → 5, 13 → 2.6 → 15, while 0 to 2
        /// round to 0 and come back unchanged.
        /// </summary>
        private double RoundValue(int interval)
        {
            var result = 0;

            result = (int)Math.Round(interval / 5.0, MidpointRounding.AwayFromZero) * 5;
            result = result == 0 ? interval : result;

            return result;
        }

        /// <summary>
        /// The desired width comes from the current Length through DipHelper's one-argument
        /// overload; the height is the fixed Height.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            var size = new Size(DipHelper.InchToDip(Length), this.Height);
            return size;
        }

        #region IControl Members

        /// <summary>
        /// Stores the parent and its active canvas, then localizes, and always returns true; this
        /// must run before the first render.
        /// </summary>
        public bool Initialize(PlanningEditorControl parent)
        {
            //drawing canvas associated with ruller
            planningEditorControl = parent;
            drawingCanvas = parent.activeCanvas;
            
            Localize();

            return true;
        }

        public void Localize()
        {
        }

        public void Show()
        {  
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hidden keeps the ruler's layout space, unlike Collapsed.
        /// </summary>
        public void Hide()
        {  
            Visibility = Visibility.Hidden;
        }

        public void Uninitialize()
        {
        }

        #endregion
    }

    /// <summary>
    /// The static constructor reads RulerHeight as the default Height, so changing it before the
    /// first Ruler is used changes that default.
    /// </summary>
    internal static class RulerConstants
    {
        public static double RulerHeight = 20;
    }

}
