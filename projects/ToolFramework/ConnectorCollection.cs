using System;

namespace ToolFramework
{
	[Serializable]
	public class ConnectorCollection:System.Collections.CollectionBase
	{
		

		public  ConnectorCollection()
		{

		}
		/// <summary>
		/// This method adds connectors in the collection and return Index 
		/// </summary>
		
		public int Add(Connector objCntr)
		{
			return InnerList.Add(objCntr);

		}

		/// <summary>
		/// This is a indexer for connector collection 
		/// </summary>

		public Connector this[int nIndex]
		{

			get
			{
				// An index out of range returns null instead of throwing.
				if( nIndex > -1 && nIndex < InnerList.Count)
					return (Connector)InnerList[nIndex];
				else
					return null;
			}

		}

		/// <summary>
		/// This method returns a boolean value based on the input connector object 
		/// </summary>

		public bool Contains(object objCntr)
		{
			return objCntr is Connector && InnerList.Contains(objCntr);
		}

		/// <summary>
		/// This method removes connector object from the collection
		/// </summary>

		public void Remove(Connector objCntr)
		{
			InnerList.Remove(objCntr);
		}
		

		public int this[Connector objCntr]
		{
			get
			{
				// Returns -1 when the connector is not in the list.
				return InnerList.IndexOf(objCntr,0,InnerList.Count);
			}

		}

		/// <summary>
		/// This method returns the connector object based on the input connector object name  
		/// </summary>
		

		public Connector getConnector(string strCntrName)
		{
			Connector objCntr=null;
			
			for( int ii = 0 ; ii<InnerList.Count;ii++)
			{
				// Returns the first match by name, or null when none matches.
				if(((Connector)InnerList[ii]).ConnectorName==strCntrName)
				{
					objCntr=(Connector)InnerList[ii];
					break;

				}

			}
			return objCntr;

		}
		/// <summary>
		/// This method sorts the connector collection
		/// </summary>

		public void SortByDisplayOrder()
		{
			// Uses each Connector's own IComparable, and throws if Connector does not implement
			// it.
			InnerList.Sort();
		}
	}
}
