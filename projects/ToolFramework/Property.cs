/*
 * Holds one named property as a set of named attributes in a TFAttributeCollection, which the
 * constructor seeds with a name entry and a value entry. Name, Value and ObjectValue read and
 * write those entries through the attribute getters and setters. Those return null or false,
 * instead of throwing, when the name is blank or the collection is missing. Value and ObjectValue
 * share one attribute and use its string slot and its object slot. Clone copies each attribute, so
 * the copy shares no attribute objects with the source.
 */
namespace ToolFramework
{
    using System;

    [Serializable]
    public class Property : ICloneable
    {
        /// <summary>
        /// This can be swapped through TFAttrCollection, so it may be null, and the methods below
        /// check for that before use.
        /// </summary>
        private TFAttributeCollection m_objAttributeCollection;

        public object Clone()
        {
            // The copy's default attributes are thrown away on the next line and replaced by
            // copies of this instance's attributes.
            Property clone = new Property();
            clone.TFAttrCollection = new TFAttributeCollection();
            if (m_objAttributeCollection != null)
            {
                // Attributes are copied in the collection's hash order, which is harmless because
                // each one is stored again under its own name.
                for (int i = 0; i < m_objAttributeCollection.Count; i++)
                {
                    clone.m_objAttributeCollection.Add((TFAttribute) this.TFAttrCollection[i].Clone());
                }
            }
            return clone;
        }

        public TFAttribute GetAttribute(string strAttrName)
        {
            TFAttribute attributeInfo = null;
            // A name equal to Constants.NULL_STRING or Constants.EMPTY_STRING is rejected and the
            // result stays null.
            if (((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)) && (this.m_objAttributeCollection != null))
            {
                attributeInfo = this.m_objAttributeCollection.GetAttribute(strAttrName);
            }
            return attributeInfo;
        }

        public string GetAttributeValue(string strAttrName)
        {
            string strValue = Constants.NULL_STRING;
            if (((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)) && (this.m_objAttributeCollection != null))
            {
                strValue = this.m_objAttributeCollection.GetValue(strAttrName);
            }
            return strValue;
        }

        public object GetAttributeValueAsObject(string strAttrName)
        {
            object objAttr = null;
            if (!string.IsNullOrEmpty(strAttrName) && (this.m_objAttributeCollection != null))
            {
                objAttr = this.m_objAttributeCollection.GetObjectValue(strAttrName);
            }
            return objAttr;
        }

        /// <summary>
        /// True only when this property has an attribute of the same name whose string Value is
        /// equal; object values are not compared. Example: given ("Color", "Red"), a stored Color
        /// of "Red" matches, but "red" does not, because string equality is case-sensitive.
        /// </summary>
        public bool HasAttributeInfo(TFAttribute objAttrInfo)
        {
            bool isExists = false;
            if (((objAttrInfo != null) && (objAttrInfo.Name != null)) && (this.m_objAttributeCollection != null))
            {
                TFAttribute attributeInfoToCheck = this.m_objAttributeCollection.GetAttribute(objAttrInfo.Name);
                if ((attributeInfoToCheck != null) && (attributeInfoToCheck.Value == objAttrInfo.Value))
                {
                    isExists = true;
                }
            }
            return isExists;
        }

        /// <summary>
        /// Every new property starts with attributes keyed by ATTR_PROPERTYNAME and
        /// ATTR_PROPERTYVALUE, so Name and Value have something to write to, because the setters
        /// only update existing attributes and never add one.
        /// </summary>
        public Property()
        {
            this.m_objAttributeCollection = new TFAttributeCollection();
            this.m_objAttributeCollection.Add(new TFAttribute(Constants.ATTR_PROPERTYNAME, Constants.EMPTY_STRING));
            this.m_objAttributeCollection.Add(new TFAttribute(Constants.ATTR_PROPERTYVALUE, Constants.EMPTY_STRING));
            this.m_objAttributeCollection.Add(new TFAttribute(Constants.ATTR_PROPERTYVALUE, null));
        }

        public bool SetAttributeValue(string strAttrName, string strValue)
        {
            bool isSet = false;
            // A null value is refused here, so setting Name or Value to null keeps the old text
            // and returns false.
            if (((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)) && ((strValue != null) && (this.m_objAttributeCollection != null)))
            {
                isSet = this.m_objAttributeCollection.SetAttributeValue(strAttrName, strValue);
            }
            return isSet;
        }

        public bool SetAttributeValue(string strAttrName, object objValue)
        {
            bool isSet = false;
            // Only a null object is refused; the name goes straight to the collection, whose
            // object path does no blank-name check.
            if ((objValue != null) && (this.m_objAttributeCollection != null))
            {
                isSet = this.m_objAttributeCollection.SetAttributeValue(strAttrName, objValue);
            }
            return isSet;
        }

        public string Name
        {
            get
            {
                return this.GetAttributeValue(Constants.ATTR_PROPERTYNAME);
            }
            set
            {
                // The result of the set is dropped, so a refused write goes unnoticed by the
                // caller.
                this.SetAttributeValue(Constants.ATTR_PROPERTYNAME, value);
            }
        }

        public string Value
        {
            get
            {
                return this.GetAttributeValue(Constants.ATTR_PROPERTYVALUE);
            }
            set
            {
                this.SetAttributeValue(Constants.ATTR_PROPERTYVALUE, value);
            }
        }

        public object ObjectValue
        {
            get
            {
                return this.GetAttributeValueAsObject(Constants.ATTR_PROPERTYVALUE);
            }
            set
            {
                // The value is typed object, so this picks the object overload and writes the
                // attribute's object slot, leaving Value as it was.
                this.SetAttributeValue(Constants.ATTR_PROPERTYVALUE, value);
            }
        }

        /// <summary>
        /// Exposes the live collection, so edits made through it skip the change tracking and
        /// events of any PropertyCollection holding this property.
        /// </summary>
        public TFAttributeCollection TFAttrCollection
        {
            get
            {
                return this.m_objAttributeCollection;
            }
            set
            {
                this.m_objAttributeCollection = value;
            }
        }
    }
}
