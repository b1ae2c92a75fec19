using System;

namespace ToolFramework
{
	/// <summary>
	/// List of the shapes of a canvas (blocks, connections, the connections of a port or block),
	/// in the style of ConnectorCollection: an index gives the shape, a shape gives its index.
	/// </summary>
	[Serializable]
	public class ShapeEntityCollection : System.Collections.CollectionBase
	{
		public int Add(ShapeEntity objShape)
		{
			return InnerList.Add(objShape);
		}

		public void Remove(ShapeEntity objShape)
		{
			InnerList.Remove(objShape);
		}

		public bool Contains(ShapeEntity objShape)
		{
			return InnerList.Contains(objShape);
		}

		public ShapeEntity this[int nIndex]
		{
			get
			{
				if (nIndex > -1 && nIndex < InnerList.Count)
					return (ShapeEntity)InnerList[nIndex];
				return null;
			}
		}

		/// <summary>
		/// Index of the shape, -1 when it is not in the list.
		/// </summary>
		public int this[ShapeEntity objShape]
		{
			get { return InnerList.IndexOf(objShape); }
		}
	}
}
