using System;
using System.Windows.Media;

using PlanningEditor.DrawLib.Globals;


namespace PlanningEditor.DrawLib.Shapes
{
	/// <summary>
	/// This is the base class for all the visual objects drawn on the screen.
	/// </summary>
	public abstract class VisualBase : DrawingVisual
	{
		#region Static Variables
		/// <summary>
		/// This is the Scale factor used to convert inch to pixel.
		/// </summary>
		public static double ScaleFactor = 96d;

		/// <summary>
		/// Measurement unit used while calculation the scalefactor 
		/// </summary>
		public static MeasuringUnit MeasuringUnit = MeasuringUnit.Inch;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public VisualBase()
		{
			// A new GUID string gives each visual a unique id.
			ID = System.Guid.NewGuid().ToString();
		}

		public VisualBase(string uniqueID)
		{
			// A null, empty or whitespace id is replaced with a new GUID so ID is never blank.
			if (string.IsNullOrWhiteSpace(uniqueID))
			{
				uniqueID = System.Guid.NewGuid().ToString();
			}
			ID = uniqueID;
		}

		/// <summary>
		/// This function is for drawing the visual elements.
		/// </summary>
		/// <param name="dc">Drawing Context requierd to draw the visual.</param>
		public virtual void Draw(DrawingContext dc)
		{

		}

		/// <summary>
		/// This function redraws the visual.
		/// </summary>
		public void RefreshDrawing()
		{
			// RenderOpen discards the previous content, so Draw must render the whole visual each
			// time; Close commits it.
			DrawingContext dc = RenderOpen();
			Draw(dc);
			dc.Close();
		}

		public string ID { get;protected set; }

	}
}
