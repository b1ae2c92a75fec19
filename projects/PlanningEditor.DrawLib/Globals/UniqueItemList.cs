using System.Collections;
using System.Collections.Generic;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// An ordered list that holds each item once; adding an item already held is ignored.
    /// </summary>
    public class UniqueItemList<T> : IEnumerable<T>
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get { return this.items.Count; }
        }

        public void AddItem(T item)
        {
            if (!this.items.Contains(item))
            {
                this.items.Add(item);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
