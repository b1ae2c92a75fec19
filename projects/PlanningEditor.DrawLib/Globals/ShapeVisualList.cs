using System;
using System.Collections.Generic;
using System.Windows.Media;

using PlanningEditor.DrawLib;

namespace PlanningEditor.DrawLib.Globals
{
	/// <summary>
	/// This class represents a list of Visual Object. Besides the indexed access it also provides
	/// access to the elements by their Id through a dictionary.
	/// </summary>
	public class ShapeVisualList : IEnumerable<Visual>
	{
		#region Declarations

		//List of Drawing Visuals
		VisualCollection	visualCollection;

		//Dictionary of Drawing Visuals
		Dictionary<string, Visual> visualDictionary = new Dictionary<string, Visual>();

		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="i">Index</param>
		/// <returns></returns>
		public Visual this[int i]
		{
			get
			{
				// Out-of-range indexes return null instead of throwing, unlike the underlying
				// VisualCollection.
				if ( i < visualCollection.Count && i >= 0)
					return visualCollection[i];
				else 
					return null;
			}
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="Id">Id</param>
		/// <returns></returns>
		public Visual this[string Id]
		{
			get
			{
				// An unknown id yields null; a null id throws from the dictionary lookup.
				if(visualDictionary.ContainsKey(Id))
				{
					return visualDictionary[Id];
				}
				else 
					return null;
			}
		}

		/// <summary>
		/// Number of elements in the List.
		/// </summary>
		public int Count
		{
			get { return visualCollection.Count; }
		}
		#endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="visCollection">An instance of VisualCollection from which objects will be added.</param>
		public ShapeVisualList(ref VisualCollection visCollection)
		{
			// The collection is shared, not copied, so visuals added here are also children of its
			// owner.
			visualCollection	= visCollection;
		}

		/// <summary>
		/// Checks whether the objec contains the object or not.
		/// </summary>
		/// <param name="visual">Object whose membership has to be found.</param>
		/// <returns>true if containes, otherwise false</returns>
		public bool Contains( Visual visual)
		{
			return visualCollection.Contains(visual);
		}

		/// <summary>
		/// Adds the given object to the end of the list.
		/// </summary>
		/// <param name="item">Item to be added in the list.</param>
		public bool AddItem(string Id, Visual item)
		{
			// Ids must be unique; a duplicate id is rejected and the visual is not added to the
			// collection either.
			if (visualDictionary.ContainsKey(Id))
			{
				return false;
			}
			else
			{
				visualDictionary.Add(Id, item);
				visualCollection.Add(item);
			}

			return true;
		}

		/// <summary>
		/// Removes the Item.
		/// </summary>
		/// <param name="item">Item to be removed in the list.</param>
		public bool RemoveItem(string Id, Visual item)
		{
			// Only the dictionary entry decides success; if the id is unknown the visual stays in
			// the collection even when present.
			if (visualDictionary.Remove(Id))
			{
				visualCollection.Remove(item);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Removes the Item.
		/// </summary>
		/// <param name="item">Item to be removed in the list.</param>
		public bool RemoveItem(Visual item)
		{
			if (visualCollection.Contains(item))
			{
				visualCollection.Remove(item);
				string id = null;
				// The dictionary is keyed by id, so finding the id of a visual needs a linear
				// scan; only the first matching entry is removed.
				foreach (var kvp in visualDictionary)
				{
					if (kvp.Value == item)
					{
						id = kvp.Key;
						break;
					}
				}
				if (id != null)
					visualDictionary.Remove(id);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Removes all the items from the List.
		/// </summary>
		public void Clear()
		{
			visualDictionary.Clear();
			visualCollection.Clear();
		}

		/// <summary>
		/// Removes the item at desired location.
		/// </summary>
		/// <param name="index">Index at which the element will be removed.</param>
		public void RemoveItemAt(int index)
		{
			// Read the item before removal so its dictionary entry can be found by value.
			Visual item = visualCollection[index];

			string Id = null;

			foreach (KeyValuePair<string, Visual> kvp in visualDictionary)
			{
				if (kvp.Value == item)
				{
					Id = kvp.Key;
					break;
				}
			}

			if (Id != null)
			{
				visualDictionary.Remove(Id);
			}

			visualCollection.RemoveAt(index);
		}

		/// <summary>
		/// Inserts the item at desired location.
		/// </summary>
		/// <param name="index">Index at which the element will be inserted.</param>
		/// <param name="item">Item to be inserted.</param>
		public void InsertItem(string Id, int index, Visual item)
		{
			// Inserted into the collection first; a duplicate id then throws from the dictionary,
			// leaving the visual in the collection without an id entry.
			visualCollection.Insert(index, item);
			visualDictionary.Add(Id, item);
		}

		/// <summary>
		/// Removes a range of items depending on the index and count.
		/// </summary>
		/// <param name="index">Starting index</param>
		/// <param name="count">Number of items to be removed from the list.</param>
		public void RemoveItemsRange(int index, int count)
		{
			IList<Visual> removableItems = new List<Visual>();
			// Items past the end are skipped here, but the count passed to RemoveRange below is
			// not clamped.
			for (int i = index; i < index + count; i++)
			{
				if (i >= visualCollection.Count)
					break;
				removableItems.Add(visualCollection[i]);
			}

			// Dictionary entries are removed before the collection range, while the items are
			// still collected in removableItems.
			foreach(Visual item in removableItems)
			{
				string Id = null;
				foreach (KeyValuePair<string, Visual> kvp in visualDictionary)
				{
					if (kvp.Value == item)
					{
						Id = kvp.Key;
						break;
					}
				}
				if (Id != null)
				{
					visualDictionary.Remove(Id);
				}
			}

			visualCollection.RemoveRange(index, count);
		}

		/// <summary>
		/// Gets all accessible (IShape) shapes
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IShape> GetIShapes(bool onlyVisible)
		{
			foreach(var shape in visualCollection)
			{
				IShape iShape = shape as IShape;
				if (iShape != null)
				{
					if(onlyVisible)
					{
						if (iShape.Visible)
							yield return iShape;
					}
					else
						yield return iShape;
				}
			}
		}

		/// <summary>
		/// Gets all selected accessible (IShape) shapes
		/// </summary>
		/// <returns></returns>
		public IEnumerable<IShape> GetSelectedIShapes(bool onlyVisible)
		{
			foreach (var shape in visualCollection)
			{
				IShape iShape = shape as IShape;
				// Passing false returns all selected shapes, hidden ones included.
				if (iShape != null && (!onlyVisible || iShape.Visible) && iShape.IsSelected)
				{
					yield return iShape;
				}
			}
		}

		#region IEnumerable<Visual> Members

		/// <summary>
		/// GetEnumerator.
		/// </summary>
		/// <returns>Returns the enumerator.</returns>
		public IEnumerator<Visual> GetEnumerator()
		{
			foreach (var item in visualCollection)
			{
				yield return item;
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
