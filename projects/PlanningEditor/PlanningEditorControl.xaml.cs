using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.RulerComponent;

namespace PlanningEditor
{
    /// <summary>
    /// The planning editor: toolbar, status bar, rulers and the canvas in a scroll viewer, with
    /// the north arrow and the bird's eye view over it. Initialize joins the parts to the canvas.
    /// </summary>
    public partial class PlanningEditorControl : UserControl
    {
        /// <summary>
        /// The units the calibration dialog offers; all five when the list has five names.
        /// </summary>
        public string RulerUnits = string.Join(",", Enum.GetNames(typeof(MeasuringUnit)));

        private DrawingMode lastDrawingMode = DrawingMode.Normal;

        public PlanningEditorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The strings of every part of the editor are read from this resource manager.
        /// </summary>
        public PlanningEditorControl(CultureInfo cultureInfo, ResourceManager resourceManager)
            : this()
        {
            new StringResourcesLibrary(cultureInfo, resourceManager);
        }

        /// <summary>
        /// Joins toolbar, status bar, rulers, north arrow and bird's eye view to the canvas and
        /// fills the toolbar with the shape types registered on the canvas.
        /// </summary>
        public bool Initialize()
        {
            hRuler.Initialize(this);
            vRuler.Initialize(this);
            poleDirection.Initialize(this);
            birdsEyeView.Initialize(this);
            planToolBarTray.Initialize(this);
            planStatusBar.Initialize(this);
            planToolBarTray.LoadShapeTypes(activeCanvas.ShapeTypesSupported.Values.ToList());

            btnBirdsViewVisiblity.ToolTip = StringResourcesLibrary.SHOW_HIDE_BIRDS_EYE_VIEW;
            btnBirdsViewVisiblity.Click += (sender, e) =>
            {
                if (birdsEyeView.Visibility == Visibility.Visible)
                {
                    birdsEyeView.Hide();
                }
                else
                {
                    birdsEyeView.Show();
                }
            };

            // The angle picked or typed (then Enter) in the toolbar turns the selected shapes to it.
            planToolBarTray.cmbRotateAngle.SelectionChanged += (sender, e) =>
            {
                if (planToolBarTray.cmbRotateAngle.SelectedItem != null)
                {
                    RotateSelection(planToolBarTray.cmbRotateAngle.SelectedItem.ToString());
                }
            };
            planToolBarTray.cmbRotateAngle.KeyDown += (sender, e) =>
            {
                if (e.Key == Key.Enter)
                {
                    RotateSelection(planToolBarTray.cmbRotateAngle.Text);
                }
            };

            activeCanvas.CanvasPropertyChanged += activeCanvas_CanvasPropertyChanged;
            activeCanvas.MouseMove += activeCanvas_MouseMove;
            scrollViewer.ScrollChanged += (sender, e) =>
            {
                // The rulers sit outside the scroll viewer and move with its offsets. The vertical
                // ruler is the horizontal one turned 90 degrees, so it moves along its own x axis.
                hRuler.RenderTransform = new TranslateTransform(-e.HorizontalOffset, 0);
                vRuler.RenderTransform = new TranslateTransform(-e.VerticalOffset, 0);
            };

            ShowScaleInformation(activeCanvas.RulerMeasurement);
            ShowCanvasSize();
            return true;
        }

        /// <summary>
        /// Zooms so that the whole canvas fits in the view.
        /// </summary>
        public void AutoFit()
        {
            if (activeCanvas.Width > 0 && activeCanvas.Height > 0)
            {
                FitZoom(Math.Min(scrollViewer.ViewportWidth / activeCanvas.Width, scrollViewer.ViewportHeight / activeCanvas.Height));
            }
        }

        public void AutoFitToWidth()
        {
            if (activeCanvas.Width > 0)
            {
                FitZoom(scrollViewer.ViewportWidth / activeCanvas.Width);
            }
        }

        public void AutoFitToHeight()
        {
            if (activeCanvas.Height > 0)
            {
                FitZoom(scrollViewer.ViewportHeight / activeCanvas.Height);
            }
        }

        /// <summary>
        /// Turns every selected shape to the angle; text that is not a number is ignored.
        /// </summary>
        private void RotateSelection(string angleText)
        {
            double angle;
            if (!double.TryParse(angleText, NumberStyles.Float, CultureInfo.CurrentCulture, out angle))
            {
                return;
            }
            foreach (IShape shape in activeCanvas.Selection.ToList())
            {
                ShapeFactory.Instance.RotateShape(shape.ID, angle, true);
            }
        }

        private void FitZoom(double scale)
        {
            if (scale > 0 && !double.IsInfinity(scale))
            {
                birdsEyeView.CanvasZoomPercentage = scale * 100;
                scrollViewer.ScrollToHome();
            }
        }

        private void activeCanvas_CanvasPropertyChanged(object sender, CanvasPropertyChangedEventArgs e)
        {
            if (!e.IsCanvasProperty)
            {
                return;
            }
            switch (e.PropertyName)
            {
                case GraphicalProperties.Scale:
                    hRuler.Zoom = activeCanvas.Scale;
                    vRuler.Zoom = activeCanvas.Scale;
                    hRuler.InvalidateMeasure();
                    vRuler.InvalidateMeasure();
                    ShowCanvasSize();
                    break;
                case GraphicalProperties.Size:
                    hRuler.InvalidateMeasure();
                    vRuler.InvalidateMeasure();
                    hRuler.InvalidateVisual();
                    vRuler.InvalidateVisual();
                    ShowCanvasSize();
                    break;
                case GraphicalProperties.RulerMeasurement:
                    RulerMeasurementFactor measurement = (RulerMeasurementFactor)e.PropertyValue;
                    hRuler.ScaleInterval = measurement.ScaleFactor;
                    vRuler.ScaleInterval = measurement.ScaleFactor;
                    ShowScaleInformation(measurement);
                    ShowCanvasSize();
                    break;
                case GraphicalProperties.PoleDirectionInfo:
                    PoleDirectionInfo poleInfo = e.PropertyValue as PoleDirectionInfo;
                    if (poleInfo != null)
                    {
                        planStatusBar.txtPoleAngle.Text = poleInfo.NorthAngle.ToString(CultureInfo.CurrentCulture);
                        planStatusBar.btnPoleVisibility.IsChecked = poleInfo.IsVisible;
                    }
                    break;
                case "DrawingMode":
                    DrawingMode drawingMode = (DrawingMode)e.PropertyValue;
                    // A calibration line just finished: the canvas went back to select mode from
                    // calibration with the calibration line args in place.
                    PolylineShapeArgs lineArgs = activeCanvas.ShapeArgs as PolylineShapeArgs;
                    if (lastDrawingMode == DrawingMode.Calibration && drawingMode == DrawingMode.Normal &&
                        lineArgs != null && lineArgs.Mode == PolylineShapeArgs.LineMode.Calibration)
                    {
                        lastDrawingMode = drawingMode;
                        ShowRulerCalibration();
                    }
                    if (drawingMode == DrawingMode.Calibration && lastDrawingMode != DrawingMode.Calibration)
                    {
                        // A new calibration starts without the last line, so leaving it without
                        // drawing (Esc) opens no dialog.
                        activeCanvas.RulerCalibrationInfo = new RulerCalibrationData();
                    }
                    lastDrawingMode = drawingMode;
                    break;
            }
        }

        /// <summary>
        /// Opens the calibration dialog with the length of the line just drawn; the pixels per
        /// unit it returns become the canvas's ruler measurement.
        /// </summary>
        private void ShowRulerCalibration()
        {
            RulerCalibrationData line = activeCanvas.RulerCalibrationInfo;
            double length = (line.EndPoint - line.StartPoint).Length;
            if (length < 1)
            {
                return;
            }
            RulerCalibration calibration = new RulerCalibration(RulerUnits);
            calibration.PixelUnits = Math.Round(length, 2).ToString(CultureInfo.CurrentCulture);
            calibration.UnitValueChanged += (unit, dipScaleValue) =>
            {
                activeCanvas.RulerMeasurement = new RulerMeasurementFactor() { MeasuringUnit = unit, ScaleFactor = dipScaleValue };
            };
            if (PresentationSource.FromVisual(this) != null)
            {
                calibration.Owner = Window.GetWindow(this);
            }
            calibration.ShowDialog();
        }

        private void activeCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(activeCanvas);
            hRuler.Chip = position.X * activeCanvas.Scale;
            vRuler.Chip = position.Y * activeCanvas.Scale;
            double pixelsPerUnit = activeCanvas.RulerMeasurement.ScaleFactor > 0 ? activeCanvas.RulerMeasurement.ScaleFactor : 96;
            CultureInfo culture = CultureInfo.CurrentCulture;
            planStatusBar.txtMousePosition.Text = (position.X / pixelsPerUnit).ToString("0.##", culture) + culture.TextInfo.ListSeparator + " " +
                                                  (position.Y / pixelsPerUnit).ToString("0.##", culture);
        }

        private void ShowScaleInformation(RulerMeasurementFactor measurement)
        {
            planStatusBar.txtScaleInformation.Text = " " + measurement.ScaleFactor.ToString("0.##", CultureInfo.CurrentCulture) + " " + StringResourcesLibrary.PIXEL + ",  1 " + measurement.MeasuringUnit;
        }

        /// <summary>
        /// Canvas size in ruler units, as "width x height".
        /// </summary>
        private void ShowCanvasSize()
        {
            double pixelsPerUnit = activeCanvas.RulerMeasurement.ScaleFactor > 0 ? activeCanvas.RulerMeasurement.ScaleFactor : 96;
            double width = double.IsNaN(activeCanvas.Width) ? 0 : activeCanvas.Width;
            double height = double.IsNaN(activeCanvas.Height) ? 0 : activeCanvas.Height;
            planStatusBar.txtCanvasSize.Text = (width / pixelsPerUnit).ToString("0.##", CultureInfo.CurrentCulture) + " x " +
                                               (height / pixelsPerUnit).ToString("0.##", CultureInfo.CurrentCulture) + " " + activeCanvas.RulerMeasurement.MeasuringUnit;
        }
    }
}
