using System;


namespace ToolFramework
{
	/// <summary>
	/// This is a collection of Plugins extending the base collection class
	/// </summary>
	
	public class PlugInContainerCollection : System.Collections.CollectionBase
	{
		#region Constructor
		/// <summary>
		/// This is the default constructor
		/// </summary>
		public PlugInContainerCollection() 
		{
		}
		#endregion


		#region Public Methods


        /// <summary>
        /// Adds a PluginContainer object to this collection.
        /// </summary>
        /// <param name="objPlugin">
        /// PluginObject that is to be added to the collection.
        /// </param>
        /// <returns>
        /// An integer value indicating the position of the
        /// PluginContainer within the collection.
        /// </returns>
		public int Add(PluginContainer objPlugin) 
		{
			// Duplicates are allowed, because InnerList.Add does not check whether the container
			// is already present.
			return InnerList.Add(objPlugin);
		}


        /// <summary>
        /// Removes a given PluginContainer object from this collection.
        /// </summary>
        /// <param name="objPlugin">
        /// PluginContainer object that is to be removed from the collection.
        /// </param>
		public void Remove(PluginContainer objPlugin) 
		{
			// This removes only the first matching entry. Removing a container that is not present
			// does nothing.
			InnerList.Remove(objPlugin);
		}
		#endregion


		#region Public Properties


        /// <summary>
        /// Provides index based access to the collection of 
        /// PluginContainer objects. If the passed in index is not valid,
        /// then the this method will return null.
        /// </summary>
        /// <param name="index">
        /// Integer value indicating the index of the PluginContainer object.
        /// </param>
        /// <returns>
        /// PluginContainer object at the specified index.
        /// </returns>
		public PluginContainer this[int index] 
		{
			get 
			{
				// We need to check to see if the number is valid
				if ((index > -1) && (index < InnerList.Count)) 
				{
					return InnerList[index] as PluginContainer;
				}
				return null;
			}
		}


        /// <summary>
        /// Provides name based access to the collection of 
        /// PluginContainer objects. 
        /// </summary>
        /// <param name="strPluginName">
        /// String value indicating the name of the PluginContainer object.
        /// </param>
        /// <returns>
        /// PluginContainer object with the specified name, or null if there is none.
        /// </returns>
		public PluginContainer this[string strPluginName] 
		{
			get 
			{
				PluginContainer tmpPluginCntr = null;

				// Search for inner list and find the item that you need
				for (int i = 0; i < InnerList.Count; i++) 
				{
					tmpPluginCntr = InnerList[i] as PluginContainer;
					// This returns the first match by ordinal string comparison; a null name
					// matches a container whose PluginName is null.
					if (tmpPluginCntr != null && tmpPluginCntr.PluginName == strPluginName) 
					{
						return tmpPluginCntr;
					}
				}
				return null;
			}
		}

		#endregion


		#region Public Methods
		/// <summary>
		/// This function is used to check if a PluginContainer object passed in is present in the list
		/// </summary>
		/// <param name="objPlugin">Takes PluginContainer object as a parameter to check if that object is present in the List</param>
		/// <returns>Returns true if the object is present in the list, false if the object is not present</returns>
		public bool Contains(object objPlugin) 
		{
			// Anything that is not a PluginContainer returns false without searching the list.
			return (objPlugin is PluginContainer &&
				InnerList.Contains(objPlugin));
		}

		#endregion
	}
}
