using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor
{
    /// <summary>
    /// The zoom box over the plan: a small picture of the whole canvas with the visible part
    /// framed (click or drag in it to scroll there), and zoom out/in buttons, a slider and a
    /// percentage box that set the canvas scale.
    /// </summary>
    public class BirdsEyeView : UserControl, IControl
    {
        private const double MinimumZoom = 10;
        private const double MaximumZoom = 400;
        private const double ZoomStep = 10;
        private const double ThumbnailWidth = 160;
        private const double ThumbnailHeight = 120;

        internal Button btnZoomIn;
        internal Button btnZoomOut;
        internal Slider zoomSlider;
        internal TextBox txtZoom;
        internal Label lblZoomPercentage;

        private PlanningEditorControl parentControl;
        private readonly TextBlock title;
        private readonly Border body;
        private readonly Canvas thumbnail;
        private readonly Rectangle canvasPicture;
        private readonly Rectangle viewportFrame;
        private Brush bodyBackground = Brushes.White;
        private bool isDraggingFrame;

        public BirdsEyeView()
        {
            this.title = new TextBlock { Margin = new Thickness(4, 2, 4, 2), FontWeight = FontWeights.Bold };
            this.canvasPicture = new Rectangle { Width = ThumbnailWidth, Height = ThumbnailHeight };
            this.viewportFrame = new Rectangle { Stroke = Brushes.Red, StrokeThickness = 1.5, Fill = Brushes.Transparent, IsHitTestVisible = false };
            this.thumbnail = new Canvas { Width = ThumbnailWidth, Height = ThumbnailHeight, ClipToBounds = true, Background = Brushes.Transparent, Cursor = Cursors.Hand };
            this.thumbnail.Children.Add(this.canvasPicture);
            this.thumbnail.Children.Add(this.viewportFrame);
            this.thumbnail.MouseLeftButtonDown += (sender, e) => { this.isDraggingFrame = this.thumbnail.CaptureMouse(); this.ScrollTo(e.GetPosition(this.thumbnail)); };
            this.thumbnail.MouseMove += (sender, e) => { if (this.isDraggingFrame) this.ScrollTo(e.GetPosition(this.thumbnail)); };
            this.thumbnail.MouseLeftButtonUp += (sender, e) => { this.isDraggingFrame = false; this.thumbnail.ReleaseMouseCapture(); };

            this.btnZoomOut = new Button { Content = "-", Width = 20 };
            this.btnZoomIn = new Button { Content = "+", Width = 20 };
            this.zoomSlider = new Slider { Minimum = MinimumZoom, Maximum = MaximumZoom, Value = 100, Width = 80, VerticalAlignment = VerticalAlignment.Center };
            this.txtZoom = new TextBox { Width = 36, Text = "100", VerticalAlignment = VerticalAlignment.Center };
            this.lblZoomPercentage = new Label { Content = "%", Padding = new Thickness(1) };
            this.btnZoomOut.Click += (sender, e) => this.CanvasZoomPercentage = Math.Max(MinimumZoom, this.CanvasZoomPercentage - ZoomStep);
            this.btnZoomIn.Click += (sender, e) => this.CanvasZoomPercentage = Math.Min(MaximumZoom, this.CanvasZoomPercentage + ZoomStep);
            this.zoomSlider.ValueChanged += (sender, e) => this.CanvasZoomPercentage = e.NewValue;
            this.txtZoom.KeyDown += (sender, e) => { if (e.Key == Key.Enter) this.ApplyZoomText(); };
            this.txtZoom.LostFocus += (sender, e) => this.ApplyZoomText();

            StackPanel zoomPanel = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(2) };
            zoomPanel.Children.Add(this.btnZoomOut);
            zoomPanel.Children.Add(this.zoomSlider);
            zoomPanel.Children.Add(this.btnZoomIn);
            zoomPanel.Children.Add(this.txtZoom);
            zoomPanel.Children.Add(this.lblZoomPercentage);

            StackPanel bodyPanel = new StackPanel();
            bodyPanel.Children.Add(this.thumbnail);
            bodyPanel.Children.Add(zoomPanel);
            this.body = new Border { Child = bodyPanel, Background = this.bodyBackground };

            StackPanel panel = new StackPanel();
            panel.Children.Add(this.title);
            panel.Children.Add(this.body);
            this.Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = panel };
            this.Background = Brushes.LightGray;
            this.MaximizeAlways = true;

            this.MouseEnter += (sender, e) =>
            {
                this.body.Background = this.MouseHoverBackground ?? this.bodyBackground;
                this.body.Visibility = Visibility.Visible;
            };
            this.MouseLeave += (sender, e) =>
            {
                this.body.Background = this.bodyBackground;
                if (!this.MaximizeAlways)
                {
                    this.body.Visibility = Visibility.Collapsed;
                }
            };
        }

        /// <summary>
        /// The canvas zoom in percent (100 is actual size); set values are kept within 10 to 400.
        /// </summary>
        public double CanvasZoomPercentage
        {
            get
            {
                return this.parentControl == null ? this.zoomSlider.Value : this.parentControl.activeCanvas.Scale * 100;
            }
            set
            {
                double zoom = Math.Max(MinimumZoom, Math.Min(MaximumZoom, value));
                if (this.parentControl != null)
                {
                    this.parentControl.activeCanvas.Scale = zoom / 100;
                }
                this.ShowZoom(zoom);
            }
        }

        public Brush BodyBackground
        {
            get { return this.bodyBackground; }
            set
            {
                this.bodyBackground = value;
                this.body.Background = value;
            }
        }

        public Brush MouseHoverBackground { get; set; }

        /// <summary>
        /// True keeps the picture and zoom controls open; false shows them only while the mouse is
        /// over the box.
        /// </summary>
        public bool MaximizeAlways { get; set; }

        public bool Initialize(PlanningEditorControl parentControl)
        {
            this.parentControl = parentControl;
            this.title.Text = StringResourcesLibrary.BIRDS_EYEVIEW;
            this.ToolTip = StringResourcesLibrary.BIRDS_EYEVIEW;
            this.canvasPicture.Fill = new VisualBrush(parentControl.activeCanvas) { Stretch = Stretch.Uniform, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Top };
            parentControl.activeCanvas.CanvasPropertyChanged += this.activeCanvas_CanvasPropertyChanged;
            parentControl.scrollViewer.ScrollChanged += this.scrollViewer_ScrollChanged;
            this.ShowZoom(this.CanvasZoomPercentage);
            return true;
        }

        private void activeCanvas_CanvasPropertyChanged(object sender, CanvasPropertyChangedEventArgs e)
        {
            if (e.IsCanvasProperty && (e.PropertyName == GraphicalProperties.Scale || e.PropertyName == GraphicalProperties.Size))
            {
                this.ShowZoom(this.CanvasZoomPercentage);
                this.UpdateViewportFrame();
            }
        }

        private void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            this.UpdateViewportFrame();
        }

        private void ShowZoom(double zoom)
        {
            if (this.zoomSlider.Value != zoom)
            {
                this.zoomSlider.Value = zoom;
            }
            this.txtZoom.Text = Math.Round(zoom).ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// A typed zoom outside 10 to 400, or one that is not a number, is refused with a message
        /// and the box shows the current zoom again.
        /// </summary>
        private void ApplyZoomText()
        {
            double zoom;
            if (!double.TryParse(this.txtZoom.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out zoom))
            {
                MessageBox.Show(StringResourcesLibrary.ENTER_ONLY_NUMERIC_VALUES);
            }
            else if (zoom < MinimumZoom)
            {
                MessageBox.Show(StringResourcesLibrary.EDITOR_ZOOM_NOT_LESS_THAN + " " + MinimumZoom);
            }
            else if (zoom > MaximumZoom)
            {
                MessageBox.Show(StringResourcesLibrary.EDITOR_ZOOM_NOT_MORE_THAN + " " + MaximumZoom);
            }
            else
            {
                this.CanvasZoomPercentage = zoom;
                return;
            }
            this.ShowZoom(this.CanvasZoomPercentage);
        }

        /// <summary>
        /// Ratio of the picture to the scaled canvas: the canvas is fitted whole into the picture.
        /// </summary>
        private double ThumbnailRatio()
        {
            ScrollViewer scrollViewer = this.parentControl.scrollViewer;
            if (scrollViewer.ExtentWidth <= 0 || scrollViewer.ExtentHeight <= 0)
            {
                return 0;
            }
            return Math.Min(ThumbnailWidth / scrollViewer.ExtentWidth, ThumbnailHeight / scrollViewer.ExtentHeight);
        }

        private void UpdateViewportFrame()
        {
            if (this.parentControl == null)
            {
                return;
            }
            ScrollViewer scrollViewer = this.parentControl.scrollViewer;
            double ratio = this.ThumbnailRatio();
            this.viewportFrame.Width = Math.Min(scrollViewer.ViewportWidth, scrollViewer.ExtentWidth) * ratio;
            this.viewportFrame.Height = Math.Min(scrollViewer.ViewportHeight, scrollViewer.ExtentHeight) * ratio;
            Canvas.SetLeft(this.viewportFrame, scrollViewer.HorizontalOffset * ratio);
            Canvas.SetTop(this.viewportFrame, scrollViewer.VerticalOffset * ratio);
        }

        /// <summary>
        /// Scrolls the plan so that the picture point is at the middle of the view.
        /// </summary>
        private void ScrollTo(Point thumbnailPoint)
        {
            double ratio = this.ThumbnailRatio();
            if (ratio <= 0)
            {
                return;
            }
            ScrollViewer scrollViewer = this.parentControl.scrollViewer;
            scrollViewer.ScrollToHorizontalOffset(thumbnailPoint.X / ratio - scrollViewer.ViewportWidth / 2);
            scrollViewer.ScrollToVerticalOffset(thumbnailPoint.Y / ratio - scrollViewer.ViewportHeight / 2);
        }

        #region IControl

        public void Show()
        {
            this.Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Nothing to release: the handler calls this on every deactivation of the editor window,
        /// and the box keeps following the canvas when the window is activated again.
        /// </summary>
        public void Uninitialize()
        {
        }

        #endregion
    }
}
