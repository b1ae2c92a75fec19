using System.Collections;

namespace ToolFramework
{
    /// <summary>
    /// A list of plan objects (zones, devices, connections) as the editor keeps, copies and
    /// relocates them. When it is given the editor's z-order list, what is added here is also
    /// put on top of the z-order, and what is removed leaves it.
    /// </summary>
    public class EditorObject : ArrayList
    {
        internal ArrayList ZOrder;

        public override int Add(object value)
        {
            if (ZOrder != null && !ZOrder.Contains(value))
                ZOrder.Add(value);
            return base.Add(value);
        }

        public override void Insert(int index, object value)
        {
            if (ZOrder != null && !ZOrder.Contains(value))
                ZOrder.Add(value);
            base.Insert(index, value);
        }

        public override void Remove(object obj)
        {
            if (ZOrder != null)
                ZOrder.Remove(obj);
            base.Remove(obj);
        }

        public override void RemoveAt(int index)
        {
            if (ZOrder != null)
                ZOrder.Remove(this[index]);
            base.RemoveAt(index);
        }

        public override void Clear()
        {
            if (ZOrder != null)
                foreach (object objItem in this)
                    ZOrder.Remove(objItem);
            base.Clear();
        }
    }
}
