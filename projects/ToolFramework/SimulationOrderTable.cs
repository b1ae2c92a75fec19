using System;

namespace ToolFramework
{
	/// <summary>
	/// Sorting an array of these puts lower ExecOrder first.
	/// </summary>
	internal struct SimulationOrderTable:IComparable
	
	
	{
		public Entity objFnBlock;
		public int ExecOrder;
		public string FnBlockType;
		public System.Array source;
		public System.Array destination;
		public System.Array SrcConnectors;
		public System.Array destConnectors;

		///<summary>
		/// This method compares the Function block based on simulation order
		///</summary>

		public int CompareTo(object obj)
		{
			SimulationOrderTable objOther;
			// Throws when obj is not a SimulationOrderTable, including null.
			objOther=(SimulationOrderTable)obj;
			if(ExecOrder>objOther.ExecOrder)
				return 1;
			if(ExecOrder<objOther.ExecOrder)
				return -1;
			return 0;

		}

	}
}
