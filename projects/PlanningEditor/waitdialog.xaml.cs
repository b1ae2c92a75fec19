/*
 * Shows a wait window with a localized parsing-in-progress message at a fixed screen position.
 */
using System.Windows;
using System.Windows.Controls;

namespace PlanningEditor
{
    public partial class WaitDialog : Window
    {
        public WaitDialog()
        {
            InitializeComponent();
            Localize();

            // Manual startup location makes Left and Top apply, so the window opens at 600, 300 in
            // device-independent units.
            this.WindowStartupLocation = WindowStartupLocation.Manual;
            this.Left = 600;
            this.Top = 300;           
        }

        public void Localize()
        { 
            waitMessage.Text = StringResourcesLibrary.PARSING_IN_PROGRESS;
        }

        private string WaitMessage
        {
            get
            {
                return waitMessage.Text;
            }
            set
            {
                waitMessage.Text = value;
            }
        }
    }
}
