/*
 * Stores attributes in a Hashtable keyed by attribute name, one attribute per name. Add inserts or
 * replaces. The setters only update the string or object value of an attribute that already exists
 * and return false otherwise, so new names enter only through Add. Lookups return null for blank
 * or unknown names, and positional access follows hash order.
 */
namespace ToolFramework
{
    using System;
    using System.Collections;

    [Serializable]
    public class TFAttributeCollection
    {
        private Hashtable InnerList = new Hashtable();

        public TFAttributeCollection()
        {
        }

        /// <summary>
        /// A deep copy: each attribute is cloned, but the object values inside them stay shared
        /// references.
        /// </summary>
        public TFAttributeCollection Clone()
        {
            TFAttributeCollection CollClone = new TFAttributeCollection();
            for (int i = 0; i < this.Count; i++)
            {
                TFAttribute objAttr = this[i];
                CollClone.Add((TFAttribute) objAttr.Clone());
            }
            return CollClone;
        }

        /// <summary>
        /// Replacing keeps one entry per name; a null Name throws from the Hashtable instead of
        /// being stored.
        /// </summary>
        public bool Add(TFAttribute objAttr)
        {
            bool isAdded = false;
            if (objAttr != null)
            {
                TFAttribute objAttrDeep = (TFAttribute) this.InnerList[objAttr.Name];
                if (objAttrDeep == null)
                {
                    this.InnerList.Add(objAttr.Name, objAttr);
                }
                else
                {
                    this.InnerList[objAttr.Name] = objAttr;
                }
                isAdded = true;
            }
            return isAdded;
        }

        public TFAttribute GetAttribute(string strAttrName)
        {
            TFAttribute objAttr = null;
            if ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName))
            {
                objAttr = (TFAttribute) this.InnerList[strAttrName];
            }
            return objAttr;
        }

        /// <summary>
        /// Returns null, not Constants.NULL_STRING, when the name is blank or unknown.
        /// </summary>
        public string GetValue(string strAttrName)
        {
            string strValue = null;
            if ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName))
            {
                TFAttribute objAttr = (TFAttribute) this.InnerList[strAttrName];
                if (objAttr != null)
                {
                    strValue = objAttr.Value;
                }
            }
            return strValue;
        }

        /// <summary>
        /// Checks with string.IsNullOrEmpty instead of the Constants comparisons.
        /// </summary>
        public object GetObjectValue(string strAttrName)
        {
            object objValue = null;
            if (!string.IsNullOrEmpty(strAttrName))
            {
                TFAttribute objAttr = (TFAttribute) this.InnerList[strAttrName];
                if (objAttr != null)
                {
                    objValue = objAttr.ObjectValue;
                }
            }
            return objValue;
        }

        public int Count
        {
            get
            {
                return this.InnerList.Count;
            }
        }

        /// <summary>
        /// The position is in the Hashtable's enumeration order, not insertion order, and may
        /// change after Add or Remove. Each call enumerates from the start, and an out-of-range
        /// index gives null.
        /// </summary>
        public TFAttribute this[int index]
        {
            get
            {
                TFAttribute objAttr = null;
                if ((index > -1) && (index < this.Count))
                {
                    IDictionaryEnumerator objEnumerator = this.InnerList.GetEnumerator();
                    int i = 0;
                    if (objEnumerator != null)
                    {
                        while (objEnumerator.MoveNext())
                        {
                            if (i == index)
                            {
                                objAttr = (TFAttribute) objEnumerator.Value;
                                break;
                            }
                            i++;
                        }
                    }
                }
                return objAttr;
            }
        }

        private bool Remove(TFAttribute objAttr)
        {
            bool isRemoved = false;
            if (objAttr != null)
            {
                TFAttribute objAttrNew = (TFAttribute) this.InnerList[objAttr.Name];
                if (objAttr != null)
                {
                    this.InnerList.Remove(objAttr.Name);
                    isRemoved = true;
                }
            }
            return isRemoved;
        }

        /// <summary>
        /// An unknown name finds null and returns false; a found attribute is removed under its
        /// Name.
        /// </summary>
        public bool Remove(string strAttrName)
        {
            bool OK = false;
            if ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName))
            {
                TFAttribute objAttr = (TFAttribute) this.InnerList[strAttrName];
                OK = this.Remove(objAttr);
            }
            return OK;
        }

        /// <summary>
        /// Changes only the string slot; the attribute's object value stays as it was.
        /// </summary>
        private bool UpdateAttributeValue(string strAttrName, string strValue)
        {
            bool isDone = false;
            if ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName))
            {
                TFAttribute objAttr = (TFAttribute) this.InnerList[strAttrName];
                if (objAttr != null)
                {
                    objAttr.Value = strValue;
                    isDone = true;
                }
            }
            return isDone;
        }

        public bool SetAttributeValue(string strAttrName, string strValue)
        {
            return this.UpdateAttributeValue(strAttrName, strValue);
        }

        /// <summary>
        /// objValue is typed object, so this calls the object update, which sets ObjectValue and
        /// leaves Value alone.
        /// </summary>
        public bool SetAttributeValue(string strAttrName, object objValue)
        {
            return this.UpdateAttributeValue(strAttrName, objValue);
        }

        /// <summary>
        /// There is no blank-name check here: a null name throws ArgumentNullException from the
        /// Hashtable, and an empty one simply finds nothing.
        /// </summary>
        private bool UpdateAttributeValue(string strAttrName, object objValue)
        {
            bool isDone = false;
            TFAttribute objAttr = (TFAttribute) this.InnerList[strAttrName];
            if (objAttr != null)
            {
                objAttr.ObjectValue = objValue;
                isDone = true;
            }
            return isDone;
        }
    }
}
