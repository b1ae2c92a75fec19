/*
 * Holds a layer name and an active flag, and raises PropertyChanged with the property's name after
 * each set.
 */
namespace PlanningEditor
{
	public class UpdateLayerStatus : System.ComponentModel.INotifyPropertyChanged
	{
		private string name;
		private bool active;

		public string Name 
		{
			get { return name; } 
			set 
			{
				name = value;
				ReportChange("Name"); } }
		public bool Active 
		{
			get { return active; } 
			set
			{
				// The event fires even when the new value equals the old one.
				active = value;
				ReportChange("Active");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		void ReportChange(string propertyName)
		{
			// The event field is null while no handler is subscribed.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
