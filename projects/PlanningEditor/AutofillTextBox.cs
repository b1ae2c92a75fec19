using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace PlanningEditor
{
    /// <summary>
    /// The toolbar search box: a text box with a drop-down of suggestions. The host fills
    /// FillContents and calls TextChanged to show them; Up and Down move through them and
    /// searchText gives the chosen suggestion, or the typed text when none is chosen.
    /// </summary>
    public class AutofillTextBox : UserControl
    {
        private readonly TextBox textBox;
        private readonly ListBox suggestionList;
        private readonly Popup suggestionPopup;

        public AutofillTextBox()
        {
            this.textBox = new TextBox { MinWidth = 120 };
            this.suggestionList = new ListBox { MaxHeight = 200 };
            this.suggestionList.MouseDoubleClick += (sender, e) =>
            {
                if (this.suggestionList.SelectedItem != null)
                {
                    this.textBox.Text = this.suggestionList.SelectedItem.ToString();
                }
                this.suggestionPopup.IsOpen = false;
            };
            this.suggestionPopup = new Popup
            {
                Child = this.suggestionList,
                PlacementTarget = this.textBox,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            Grid panel = new Grid();
            panel.Children.Add(this.textBox);
            panel.Children.Add(this.suggestionPopup);
            this.Content = panel;
        }

        public string Text
        {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        /// <summary>
        /// The suggestions shown by the next TextChanged call; null shows none.
        /// </summary>
        public IList<string> FillContents { get; set; }

        /// <summary>
        /// Shows FillContents under the box, or closes the list when there is nothing to show.
        /// </summary>
        public void TextChanged()
        {
            this.suggestionList.ItemsSource = this.FillContents;
            this.suggestionPopup.MinWidth = this.textBox.ActualWidth;
            this.suggestionPopup.IsOpen = this.FillContents != null && this.FillContents.Count > 0 && this.textBox.IsKeyboardFocused;
        }

        /// <summary>
        /// Up and Down move the highlighted suggestion, wrapping at both ends.
        /// </summary>
        public void keyevnt(Key key)
        {
            int count = this.suggestionList.Items.Count;
            if (!this.suggestionPopup.IsOpen || count == 0)
            {
                return;
            }
            int index = this.suggestionList.SelectedIndex;
            if (key == Key.Down)
            {
                index = (index + 1) % count;
            }
            else if (key == Key.Up)
            {
                index = index <= 0 ? count - 1 : index - 1;
            }
            this.suggestionList.SelectedIndex = index;
            this.suggestionList.ScrollIntoView(this.suggestionList.SelectedItem);
        }

        /// <summary>
        /// The highlighted suggestion, which then becomes the box's text, or the typed text; the
        /// list is closed.
        /// </summary>
        public string searchText()
        {
            if (this.suggestionPopup.IsOpen && this.suggestionList.SelectedItem != null)
            {
                this.textBox.Text = this.suggestionList.SelectedItem.ToString();
                this.textBox.CaretIndex = this.textBox.Text.Length;
            }
            this.suggestionPopup.IsOpen = false;
            return this.textBox.Text;
        }
    }
}
