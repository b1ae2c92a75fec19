using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using System.Threading;




namespace PlanningEditor
{
    public partial class PlanStatusBar : UserControl, IControl
    {
        /// <summary>
        /// Stays null until Initialize is called. The members of this class that use it must only
        /// run after that.
        /// </summary>
        protected PlanningEditorControl parentControl = null;

        private System.Globalization.CultureInfo currentCulture;

        /// <summary>
        /// parentControl must already have scrollViewer, poleDirection and activeCanvas set,
        /// because they are dereferenced here or inside the handlers. This method always returns
        /// true.
        /// </summary>
        public bool Initialize(PlanningEditorControl parentControl)
        {
            this.parentControl = parentControl;

            // Localize runs before the handlers are attached. It also caches the culture that the
            // text formatting relies on.
            Localize();

            btnAutoFit.Click += (sender, e) => { parentControl.AutoFit(); };
            btnFitToHeight.Click += (sender, e) => { parentControl.AutoFitToHeight(); };
            btnFitToWidth.Click += (sender, e) => { parentControl.AutoFitToWidth(); };
            btnPoleVisibility.Click += (sender, e) => 
            { 
                // The toggle reads the indicator's current Visibility rather than its own
                // IsChecked. An indicator collapsed by the small-view rule therefore counts as
                // hidden, and the next click shows it.
                if(parentControl.poleDirection.Visibility == System.Windows.Visibility.Visible)
                {
                    parentControl.poleDirection.Hide();
                    btnPoleVisibility.IsChecked = false;
                }
                else
                {
                    parentControl.poleDirection.Show();
                    btnPoleVisibility.IsChecked = true;
                }
            };
            btnFitToBackground.Click += (sender, e) => { parentControl.activeCanvas.FitToBackgruound(); };
            parentControl.scrollViewer.ScrollChanged += (sender, e) =>
            {
                // Below 150 device-independent units of viewport width or height, the north
                // indicator is collapsed so it does not crowd a small view. This test runs on
                // every scroll or viewport change, and the indicator comes back once both sides
                // reach 150 again.
                if (((ScrollViewer)(sender)).ViewportWidth < 150 || ((ScrollViewer)(sender)).ViewportHeight < 150)
                {
                    // PoleDirectionInfo.IsVisible is checked on both branches so that auto-hiding
                    // never shows an indicator the user switched off with the toggle.
                    if (parentControl.activeCanvas.PoleDirectionInfo.IsVisible)
                    {
                        parentControl.poleDirection.Visibility = Visibility.Collapsed;
                    }
                }
                else if (parentControl.activeCanvas.PoleDirectionInfo.IsVisible)
                {
                    parentControl.poleDirection.Visibility = Visibility.Visible;
                }
            };
            return true;
        }

        public void Localize()
        {
            // Get the current culture so that numbers will be rendered correctly
            currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            // The UI culture is set to match the formatting culture, as the editor's host sets both to one culture.
            System.Threading.Thread.CurrentThread.CurrentUICulture = currentCulture;

            // Localization
            txtScaleInformation.Text = " 96 " + StringResourcesLibrary.PIXEL + ",  1 " + StringResourcesLibrary.INCH;

            // We are using a custom format to get the "0MM x 0MM"-look
            string measurementFormat = "0" + currentCulture.NumberFormat.NumberGroupSeparator + "0";
            // We are auto-replacing the group separator in the number format with the list separator from the current culture
            txtMousePosition.Text = measurementFormat.Replace(currentCulture.NumberFormat.NumberGroupSeparator,
                                                               currentCulture.TextInfo.ListSeparator);

            btnAutoFit.ToolTip = StringResourcesLibrary.AUTO_FIT;
            btnFitToWidth.ToolTip = StringResourcesLibrary.FIT_TO_WIDTH;
            btnFitToHeight.ToolTip = StringResourcesLibrary.FIT_TO_HEIGHT;
            btnPoleVisibility.ToolTip = StringResourcesLibrary.POLE_DIRECTION;
            lblPoleAngle.Content = StringResourcesLibrary.ANGLE;
            btnFitToBackground.ToolTip = StringResourcesLibrary.FIT_TO_BACKGROUND;
        }

        #region IControl
        /// <summary>
        /// Show the PlanStatusBar (if it is not already visible)
        /// </summary>
        public void Show()
        {
            this.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hide the PlanStatusBar
        /// </summary>
        public void Hide()
        {
            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Clean up everything ready for unloading
        /// </summary>
        public void Uninitialize()
        {
        }
        
        #endregion

        /// <summary>
        /// InitializeComponent creates the named XAML elements that Initialize and Localize depend
        /// on.
        /// </summary>
        public PlanStatusBar()
            : base()
        {
            InitializeComponent();
        }
    }
}
