/*
 * Shows a WPF dialog for calibrating a ruler: the user enters a number of device-independent
 * pixels and the matching value in a chosen measuring unit. The constructor fills the unit combo
 * box from a comma-separated list, localizes the labels and attaches focus handlers. Keystroke,
 * text-changed and lost-focus handlers keep the two text boxes numeric. On OK the pixel count is
 * divided by the unit value, and a nonzero, finite ratio is raised with the selected unit through
 * UnitValueChanged before the window closes. Localize sets currentCulture, which the input
 * handlers read to find the decimal separator.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Linq;
using System.Threading;

using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.RulerComponent
{
    /// <summary>
    /// Interaction logic for RulerCalibration.xaml
    /// </summary>
    public partial class RulerCalibration : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Captured in Localize and used to find the decimal separator and to parse the unit value.
        /// </summary>
        CultureInfo currentCulture;
        string pixelUnits;

        public RulerCalibration(string rulerUnits)
        {
            InitializeComponent();
            // With any count other than five, each entry that exactly names a MeasuringUnit goes
            // into its own position, and an unmatched entry leaves the enum's default value there,
            // so "Inch,Foo" yields [Inch, default].
            string[] units = rulerUnits.Split(',');
            MeasuringUnit[] unitList = new MeasuringUnit[units.Length];

            if (units.Length != 5)
            {
                int i = 0;
                foreach (var s in units)
                {
                    if (Enum.IsDefined(typeof(MeasuringUnit), s))
                        unitList[i] = (MeasuringUnit)Enum.Parse(typeof(MeasuringUnit), s);
                    i++;
                }
            }
            else
            {
                // With exactly five entries, their text is ignored and every defined MeasuringUnit
                // is listed.
                unitList = (MeasuringUnit[])Enum.GetValues(typeof(MeasuringUnit));
            }
            foreach (MeasuringUnit mu in unitList)
            {
                cboUnit.Items.Add(new UnitInfo { Unit = mu, Display = mu.ToString() });
            }


            Localize();
            // Split always returns at least one entry, so the list has at least one unit and
            // Items[0] exists.
            cboUnit.SelectedItem = cboUnit.Items[0];

            txtDipUnits.LostFocus += new RoutedEventHandler(txt_LostFocus);
            txtUnitValue.LostFocus += new RoutedEventHandler(txt_LostFocus);

        }

        #region Event methods
        /// <summary>
        /// Serves both boxes through e.Source; a value left ending in the separator gets a trailing
        /// zero, so "2." becomes "2.0" where the separator is ".".
        /// </summary>
        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = e.Source as TextBox;
            if (txt == null)
                return;
            string decimalSeparator = currentCulture.NumberFormat.NumberDecimalSeparator;
            if (txt.Text.EndsWith(decimalSeparator))
            {
                txt.Text += "0";
            }
        }

        private void Localize()
        {
            currentCulture = Thread.CurrentThread.CurrentCulture;
            // Aligns the thread's UI culture with its formatting culture before the resource
            // strings are read.
            Thread.CurrentThread.CurrentUICulture = currentCulture;
            txtPixelValue.Text = StringResourcesLibrary.PIXEL_VALUE;
            txtPixelValue.ToolTip = StringResourcesLibrary.PIXEL_VALUE;
            txtScaleValue.Text = StringResourcesLibrary.SCALE_VALUE;
            txtScaleValue.ToolTip = StringResourcesLibrary.SCALE_VALUE;
            btnOk.Content = StringResourcesLibrary.OK;
            btnCancel.Content = StringResourcesLibrary.CANCEL;
            Title = StringResourcesLibrary.RULER_CALIBRATION;
        }

        /// <summary>
        /// The setter copies the value into txtDipUnits and raises PropertyChanged, while the
        /// getter returns the last value assigned here rather than what the user has typed since.
        /// </summary>
        public string PixelUnits
        {
            get
            {
                return pixelUnits;
            }
            set
            {
                pixelUnits = value;
                txtDipUnits.Text = value;
                RaisePropertyChangedEvent("PixelUnits");
            }
        }

        /// <summary>
        /// Both boxes are parsed with the thread culture, and &amp;= still runs the second TryParse
        /// when the first fails. A failed parse returns 0, and a unit value of 0 gives Infinity, so
        /// 96 pixels over 2.54 units gives about 37.8.
        /// </summary>
        private double CalculateDIPScaleValue()
        {
            double pixelValue, unitValue;

            bool isValid = double.TryParse(txtDipUnits.Text, out pixelValue);
            isValid &= double.TryParse(txtUnitValue.Text, out unitValue);
            if (!isValid)
                return 0;
            double ratioDIP = pixelValue / unitValue;
            return ratioDIP;
        }

        #endregion

        #region Event Methods
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            double ratio = CalculateDIPScaleValue();
            // A 0 result means a box did not parse, and Infinity means the unit value was zero;
            // either keeps the dialog open.
            if (ratio == 0 || double.IsInfinity(ratio))
            {
                MessageBox.Show(StringResourcesLibrary.INVALID_SCALE_TRY_AGAIN);
                return;
            }
            else
            {
                // SelectionBoxItem is the UnitInfo currently shown in the combo box, which carries
                // the enum value.
                RaiseUnitValueChangedEvent(((UnitInfo)cboUnit.SelectionBoxItem).Unit, ratio);
                this.Close();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Carries the chosen unit and the number of device-independent pixels per unit.
        /// </summary>
        public event Action<MeasuringUnit, double> UnitValueChanged;

        private void RaiseUnitValueChangedEvent(MeasuringUnit unitValue, double dipScaleValue)
        {
            if (UnitValueChanged != null)
            {
                UnitValueChanged(unitValue, dipScaleValue);
            }
        }

        private void RaisePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// The typed character is appended to the end of the current text whatever the caret
        /// position. A digit passes only if the result parses below 100000, so "9999" plus "9"
        /// passes but "99999" plus "9" is blocked. A separator passes only once, and any other
        /// character is blocked.
        /// </summary>
        private void txt_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string txtValue = string.Empty;
            TextBox txt = e.Source as TextBox;
            if (txt != null)
            {
                if (char.IsNumber(e.Text, 0))
                {
                    if (txt.Name == txtUnitValue.Name)
                    {
                        txtValue = txtUnitValue.Text + e.Text;
                    }
                    else if (txt.Name == txtDipUnits.Name)
                    {
                        txtValue = txtDipUnits.Text + e.Text;
                    }

                    double value;
                    bool isNumber = double.TryParse(txtValue, out value);
                    if (isNumber)
                    {
                        if (value < 100000)
                        {
                            e.Handled = false;
                            return;
                        }
                        e.Handled = true;
                    }
                    else
                        e.Handled = true;
                }
                else if (e.Text == currentCulture.NumberFormat.NumberDecimalSeparator)
                {
                    if (txt.Name == txtUnitValue.Name)
                    {
                        // Handled is true when a separator is already present, which blocks a
                        // second one.
                        e.Handled = txtUnitValue.Text.Contains(e.Text);
                        return;
                    }
                    else if (txt.Name == txtDipUnits.Name)
                    {
                        e.Handled = txtDipUnits.Text.Contains(e.Text);
                        return;
                    }
                }
                else
                    e.Handled = true;
            }
        }

        private void txtUnitValue_TextChanged(object sender, TextChangedEventArgs e)
        {
            double scaleValue;
            // Parses with only AllowDecimalPoint in the captured culture.
            bool b = double.TryParse(txtUnitValue.Text, System.Globalization.NumberStyles.AllowDecimalPoint, currentCulture, out scaleValue);
            if (b && scaleValue < 0)
            {
                MessageBox.Show(StringResourcesLibrary.INVALID_SCALE_TRY_AGAIN);
                txtUnitValue.Clear();
            }
        }

        private void txtDipUnits_TextChanged(object sender, TextChangedEventArgs e)
        {
            double value;
            bool isValid = double.TryParse(txtDipUnits.Text, out value);
            if (isValid)
            {
                // Any value below 1 is cleared at once, so typing "0" empties the box before "0.5"
                // can be formed.
                if (value == 0 || value < 1)
                {
                    MessageBox.Show(StringResourcesLibrary.INVALID_SCALE_TRY_AGAIN);
                    txtDipUnits.Clear();
                }
            }
        }

        /// <summary>
        /// Same trailing-zero step as txt_LostFocus, but tied to txtUnitValue alone.
        /// </summary>
        private void txtUnitValue_LostFocus(object sender, RoutedEventArgs e)
        {
            string decimalSeparator = currentCulture.NumberFormat.NumberDecimalSeparator;
            if (txtUnitValue.Text.EndsWith(decimalSeparator))
            {
                txtUnitValue.Text += "0";
            }
        }

        /// <summary>
        /// Same trailing-zero step as txt_LostFocus, but tied to txtDipUnits alone.
        /// </summary>
        private void txtDipUnits_LostFocus(object sender, RoutedEventArgs e)
        {
            string decimalSeparator = currentCulture.NumberFormat.NumberDecimalSeparator;
            if (txtDipUnits.Text.EndsWith(decimalSeparator))
            {
                txtDipUnits.Text += "0";
            }
        }


    }
}
