/*
 * Adapts the editor's bird's-eye view control to IBirdsEyeView. Most properties read and write the
 * BirdsEyeView instance fetched once from the editor handler in the constructor. Several getters
 * hand out the view's inner buttons, slider, text box and label directly, so callers work on the
 * live controls. The visibility toggle button is the exception: it lives on the planning editor
 * control and is looked up on each access.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ToolFramework
{
    using PlanningEditor;

    internal class BirdsEyeViewAdapter : IBirdsEyeView
    {
        private IPlanningEditor planningEditorHandler;
        private BirdsEyeView birdsEyeView;
        public BirdsEyeViewAdapter(IPlanningEditor planningEditorHandler)
        {
            this.planningEditorHandler = planningEditorHandler;
            this.birdsEyeView = planningEditorHandler.GetBirdEyeView();
        }

        /// <summary>
        /// DefaultValue is metadata for designers and serializers only; it does not set the
        /// starting value. The getter is true only for Visible, so both Hidden and Collapsed read
        /// as false.
        /// </summary>
        [DefaultValue(true)]
        public bool IsVisible
        {
            get
            {
                return this.birdsEyeView.Visibility == Visibility.Visible ? true : false;
            }
            set
            {
                if (value)
                {
                    this.birdsEyeView.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden, not Collapsed, is used, so the hidden view still keeps its layout
                    // space.
                    this.birdsEyeView.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Passed straight to CanvasZoomPercentage; no range check is made here.
        /// </summary>
        public double ZoomPercentage
        {
            get
            {
                return this.birdsEyeView.CanvasZoomPercentage;
            }
            set
            {
                this.birdsEyeView.CanvasZoomPercentage = value;
            }
        }

        /// <summary>
        /// This button is fetched through GetPlanningEditorControl on every read rather than held
        /// in a field.
        /// </summary>
        public Button ToggleVisibilityButton
        {
            get
            {
                return this.planningEditorHandler.GetPlanningEditorControl().btnBirdsViewVisiblity;
            }
        }

        public Brush BackBrush
        {
            get
            {
                return this.birdsEyeView.Background;
            }
            set
            {
                this.birdsEyeView.Background = value;
            }
        }

        public Brush ForeBrush
        {
            get
            {
                return this.birdsEyeView.Foreground;
            }
            set
            {
                this.birdsEyeView.Foreground = value;
            }
        }

        public Brush BodyBackBrush
        {
            get
            {
                return this.birdsEyeView.BodyBackground;
            }
            set
            {
                this.birdsEyeView.BodyBackground = value;
            }
        }

        public Brush MouseHoverBackBrush
        {
            get
            {
                return this.birdsEyeView.MouseHoverBackground;
            }
            set
            {
                this.birdsEyeView.MouseHoverBackground = value;
            }
        }

        public bool MaximizeAlways
        {
            get
            {
                return this.birdsEyeView.MaximizeAlways;
            }
            set
            {
                this.birdsEyeView.MaximizeAlways = value;
            }
        }

        /// <summary>
        /// The view's named inner controls are returned directly, so handlers or styles a caller
        /// attaches apply to the controls on screen.
        /// </summary>
        public Button ZoomInButton
        {
            get
            {
                return this.birdsEyeView.btnZoomIn;
            }
        }

        public Button ZoomOutButton
        {
            get
            {
                return this.birdsEyeView.btnZoomOut;
            }
        }

        public Slider ZoomSlider
        {
            get
            {
                return this.birdsEyeView.zoomSlider;
            }
        }

        public TextBox ZoomTextBox
        {
            get
            {
                return this.birdsEyeView.txtZoom;
            }
        }

        public Label ZoomPercentageLabel
        {
            get
            {
                return this.birdsEyeView.lblZoomPercentage;
            }
        }
    }

}
