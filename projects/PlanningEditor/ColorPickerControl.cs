/*
 * Builds a colour chooser in code: a toggle button whose face shows the current colour, and a
 * popup holding one small button per named colour. Toggling the button opens or closes the popup,
 * and the popup's own closing unchecks the toggle, so the two stay in step whichever side closes
 * first. A colour click writes SelectedColor, which also repaints the swatch, then closes the
 * popup and raises ColorChanged with the control as sender.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PlanningEditor
{
    /// <summary>
    /// A toggle that drops down a grid of the standard colours. Checking the toggle opens the
    /// list, picking a colour sets SelectedColor and raises ColorChanged.
    /// </summary>
    public class ColorPickerControl : UserControl
    {
        private readonly Popup colorPopup;
        private Color selectedColor = Colors.Black;

        public ToggleButton ColorButton { get; private set; }

        public event Action<object> ColorChanged;

        public Color SelectedColor
        {
            get { return this.selectedColor; }
            set
            {
                this.selectedColor = value;
                // Every set replaces the swatch, but only a cell click raises ColorChanged, so
                // setting SelectedColor from code notifies no one.
                this.ColorButton.Content = new Border { Width = 8, Height = 14, Background = new SolidColorBrush(value) };
            }
        }

        public ColorPickerControl()
        {
            this.ColorButton = new ToggleButton { Padding = new Thickness(1) };
            // Ten cells per row; the number of rows follows from how many named colours there are.
            UniformGrid colorGrid = new UniformGrid { Columns = 10, Background = Brushes.White };
            // The named colours of System.Windows.Media.Colors, in their declared order.
            foreach (PropertyInfo colorProperty in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color color = (Color)colorProperty.GetValue(null, null);
                Button colorCell = new Button { Width = 16, Height = 16, Margin = new Thickness(1), Background = new SolidColorBrush(color), ToolTip = colorProperty.Name };
                // Each pass declares its own color, so every handler keeps the colour of its own
                // cell; colorPopup is assigned after this loop but before any click can run the
                // handler.
                colorCell.Click += (sender, e) =>
                {
                    this.SelectedColor = color;
                    this.colorPopup.IsOpen = false;
                    if (this.ColorChanged != null)
                    {
                        this.ColorChanged(this);
                    }
                };
                colorGrid.Children.Add(colorCell);
            }
            this.colorPopup = new Popup
            {
                Child = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Child = colorGrid },
                PlacementTarget = this.ColorButton,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            this.colorPopup.Closed += (sender, e) => this.ColorButton.IsChecked = false;
            this.ColorButton.Checked += (sender, e) => this.colorPopup.IsOpen = true;
            this.ColorButton.Unchecked += (sender, e) => this.colorPopup.IsOpen = false;
            this.SelectedColor = Colors.Black;

            StackPanel panel = new StackPanel();
            panel.Children.Add(this.ColorButton);
            panel.Children.Add(this.colorPopup);
            this.Content = panel;
        }
    }
}
