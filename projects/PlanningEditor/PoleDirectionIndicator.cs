/*
 * Draws a north arrow that can be turned and copies its state into the active canvas. A mouse
 * press captures the mouse, each move turns the arrow to the pointer's bearing from the centre,
 * and release ends the turn. Angle, SetPosition, Show and Hide each change the display first and
 * then write a fresh PoleDirectionInfo to parentControl.activeCanvas. That info is not written
 * until Initialize has supplied the parent control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor
{
    /// <summary>
    /// The north arrow drawn in a corner of the plan. Dragging it turns it; its angle, corner and
    /// visibility are kept in the canvas's PoleDirectionInfo, which the framework stores.
    /// </summary>
    public class PoleDirectionIndicator : UserControl, IControl
    {
        private const double IndicatorSize = 60;

        private PlanningEditorControl parentControl;
        /// <summary>
        /// Rotates about the centre, (30, 30), so turning keeps the circle in place.
        /// </summary>
        private readonly RotateTransform rotation = new RotateTransform(0, IndicatorSize / 2, IndicatorSize / 2);
        private double angle;
        private PolePlacementPosition position = PolePlacementPosition.TopRight;
        private bool isTurning;

        public PoleDirectionIndicator()
        {
            Canvas arrow = new Canvas { Width = IndicatorSize, Height = IndicatorSize, Background = Brushes.Transparent, RenderTransform = this.rotation };
            arrow.Children.Add(new Ellipse { Width = IndicatorSize, Height = IndicatorSize, Stroke = Brushes.Gray, StrokeThickness = 1 });
            // The arrow tip sits at the top centre, so an angle of 0 points up.
            arrow.Children.Add(new Path
            {
                Data = Geometry.Parse("M 30,6 L 40,42 L 30,34 L 20,42 Z"),
                Fill = Brushes.Black,
                Stroke = Brushes.Black
            });
            TextBlock north = new TextBlock { Text = "N", FontWeight = FontWeights.Bold };
            Canvas.SetLeft(north, IndicatorSize / 2 - 4);
            Canvas.SetTop(north, IndicatorSize - 18);
            arrow.Children.Add(north);
            this.Content = arrow;
            this.Width = IndicatorSize;
            this.Height = IndicatorSize;
            this.Margin = new Thickness(10);
            this.Cursor = Cursors.Hand;

            // Turning only starts if capture succeeds, so moves outside the control still track
            // the pointer; Handled keeps the press from reaching the elements below.
            this.MouseLeftButtonDown += (sender, e) => { this.isTurning = this.CaptureMouse(); e.Handled = true; };
            this.MouseMove += (sender, e) =>
            {
                if (this.isTurning)
                {
                    // Measured on the control itself, which is not rotated, so the bearing is
                    // absolute rather than relative to the arrow's current turn.
                    Point point = e.GetPosition(this);
                    // 0 degrees points up; the angle grows clockwise.
                    double degrees = Math.Atan2(point.X - IndicatorSize / 2, IndicatorSize / 2 - point.Y) * 180 / Math.PI;
                    // Atan2 yields -180 to 180; negatives are shifted into 0 to 360 and the result
                    // is rounded. For example, a pointer at (60, 30) gives 90, at (30, 60) gives
                    // 180, and at (0, 30) gives -90 and so 270.
                    this.Angle = Math.Round(degrees < 0 ? degrees + 360 : degrees);
                }
            };
            this.MouseLeftButtonUp += (sender, e) => { this.isTurning = false; this.ReleaseMouseCapture(); };
        }

        /// <summary>
        /// The north angle in degrees, clockwise from up.
        /// </summary>
        public double Angle
        {
            get { return this.angle; }
            set
            {
                this.angle = value;
                this.rotation.Angle = value;
                // Each set writes the canvas info, so a drag writes it on every mouse move.
                this.UpdateCanvasInfo();
            }
        }

        public PolePlacementPosition Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// Puts the arrow in the given corner of the plan view.
        /// </summary>
        public void SetPosition(PolePlacementPosition placementPosition)
        {
            this.position = placementPosition;
            this.ApplyPosition();
            this.UpdateCanvasInfo();
        }

        private void ApplyPosition()
        {
            PolePlacementPosition placementPosition = this.position;
            // TopLeft gives Left and Top, and BottomRight gives Right and Bottom; any value other
            // than the two left corners lands on the right, and any value other than the two top
            // corners lands on the bottom.
            this.HorizontalAlignment = (placementPosition == PolePlacementPosition.TopLeft || placementPosition == PolePlacementPosition.BottomLeft) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            this.VerticalAlignment = (placementPosition == PolePlacementPosition.TopLeft || placementPosition == PolePlacementPosition.TopRight) ? VerticalAlignment.Top : VerticalAlignment.Bottom;
        }

        public bool Initialize(PlanningEditorControl parentControl)
        {
            this.parentControl = parentControl;
            this.ToolTip = StringResourcesLibrary.POLE_DIRECTION;
            // Only placed here; the canvas info changes when the framework or the user sets it.
            this.ApplyPosition();
            return true;
        }

        private void UpdateCanvasInfo()
        {
            // Before Initialize there is no parent control, so changes only alter the display.
            if (this.parentControl == null)
            {
                return;
            }
            this.parentControl.activeCanvas.PoleDirectionInfo = new PoleDirectionInfo
            {
                NorthAngle = this.angle,
                PlacementPosition = this.position,
                IsVisible = this.Visibility == Visibility.Visible
            };
        }

        #region IControl

        public void Show()
        {
            // Visibility changes before the info is written, because IsVisible is read from it.
            this.Visibility = Visibility.Visible;
            this.UpdateCanvasInfo();
        }

        public void Hide()
        {
            this.Visibility = Visibility.Collapsed;
            this.UpdateCanvasInfo();
        }

        public void Uninitialize()
        {
        }

        #endregion
    }
}
