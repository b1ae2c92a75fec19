/*
 * Holds a ruler's state as bindable values (pixel units, measurement value and unit as text, plus
 * a validity flag), and each setter stores its value and then notifies listeners so bound views
 * can refresh.
 */
using System;
using System.ComponentModel;

namespace PlanningEditor.RulerComponent
{
    public class RulerController : System.ComponentModel.INotifyPropertyChanged
    {
        #region PropertyChanged Event
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Assigns the field directly, so no PropertyChanged is raised for the initial pixel units;
        /// value and unit start null, validity false.
        /// </summary>
        public RulerController(string _pixelUnits)
        {
            pixelUnits = _pixelUnits;
        }

        public string PixelUnits
        {
            get
            {
                return pixelUnits;
            }
            set
            {
                pixelUnits = value;
                // Fires on every assignment, even when the value is unchanged.
                RaisePropertyChangedEvent("PixelUnits");
            }
        }

        public string MeasurementValue
        {
            get
            {
                return measurementValue;
            }
            set
            {
                measurementValue = value;
                RaisePropertyChangedEvent("MeasurementValue");
            }
        }

        public string MeasurementUnit
        {
            get
            {
                return measurementUnit;
            }
            set
            {
                measurementUnit = value;
                RaisePropertyChangedEvent("MeasurementUnit");
            }
        }

        public bool IsMeasurementValid
        {
            get
            {
                return isMeasurementValid;
            }
            set
            {
                isMeasurementValid = value;
                RaisePropertyChangedEvent("IsMeasurementValid");
            }
        }

        private string pixelUnits;
        private string measurementValue;
        private string measurementUnit;
        private Boolean isMeasurementValid;

        /// <summary>
        /// The name passed must match the property's name exactly for listeners to react; with no
        /// subscribers the event is null and nothing is raised.
        /// </summary>
        private void RaisePropertyChangedEvent(string propertyName)
        {
            if (PropertyChanged != null)  // raise event on my property change
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        #endregion
    }
}
