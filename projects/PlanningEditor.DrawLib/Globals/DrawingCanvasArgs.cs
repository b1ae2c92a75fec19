using System;
using System.Windows.Media;

namespace PlanningEditor.DrawLib.Globals
{
    public class DrawingCanvasArgs
    {
        /// <summary>
        /// Used for identification of existing CanvasArgs
        /// </summary>
        protected readonly string canvasID;
        public string CanvasID
        {
            get
            {
                return this.canvasID;
            }
        }
        
        /// <summary>
        /// Boolean for visiblity of Canvas
        /// </summary>
        public bool Visible
        {
            get;
            set;
        }

        /// <summary>
        /// Zoom percentage
        /// </summary>
        public double Scale
        {
            get;
            set;
        }

        /// <summary>
        /// Back brush
        /// </summary>
        public Brush BackBrush
        {
            get;
            set;
        }

        /// <summary>
        /// Preset for Selection Handles
        /// </summary>
        public Brush SelectionHandleBrush
        {
            get;
            set;
        }

        /// <summary>
        /// DrawingCanvas Height
        /// </summary>
        public double Height
        {
            get;
            set;
        }

        /// <summary>
        /// DrawingCanvas Width
        /// </summary>
        public double Width
        {
            get;
            set;
        }

        /// <summary>
        /// Ruler to Measurement factor
        /// </summary>
        public RulerMeasurementFactor RulerMeasurement
        {
            get;
            set;
        }

        /// <summary>
        /// To control Drawing Type Based on Shape Appearence
        /// </summary>
        public bool TypeBasedDrawing
        {
            get;
            set;
        }

        public DrawingCanvasArgs(string canvasID)
        {
            this.canvasID = canvasID;
            this.InitializeDefaults();
        }

        /// <summary>
        /// Virtual and called from the constructor, so an override runs before any subclass
        /// constructor body.
        /// </summary>
        protected virtual void InitializeDefaults()
        {
            this.Visible = true;
            this.BackBrush = new SolidColorBrush(Colors.Black);
            this.SelectionHandleBrush = new SolidColorBrush(Colors.Blue);
            // 1.00 means 100% zoom; Scale is a factor despite the "percentage" summary.
            this.Scale = 1.00D;
            // Default canvas is 800 by 600 units, which is 8.33 by 6.25 inches at 96 per inch.
            this.Height = 600;
            this.Width = 800;
            // 96 pixels per inch matches WPF device-independent units, so one ruler inch equals 96
            // canvas units at Scale 1.
            this.RulerMeasurement = new RulerMeasurementFactor() { MeasuringUnit = MeasuringUnit.Inch, ScaleFactor = 96 };
            TypeBasedDrawing = true;
        }
    }

    // represents measuring unit in terms of pixels 
    public struct RulerMeasurementFactor
    {
        public double ScaleFactor { get; set; }
        public MeasuringUnit MeasuringUnit { get; set; }
    }
}
