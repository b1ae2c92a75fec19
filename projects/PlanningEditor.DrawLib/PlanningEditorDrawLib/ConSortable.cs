/*
 * Holds a connection shape with a distance and an inward flag; the constructor leaves tempValue at
 * its default of zero.
 */
namespace PlanningEditorDrawLib
{
	public class ConSortable
	{
		public PlanningEditor.DrawLib.Shapes.ConnectionShape Connection;
		public double Distance;
		public double tempValue;
		public bool isInward;

		public ConSortable(PlanningEditor.DrawLib.Shapes.ConnectionShape connection, double d, bool isIn)
		{
			Connection = connection;
			Distance = d;
			isInward = isIn;
		}
	}
}
