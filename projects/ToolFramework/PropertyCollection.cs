/*
 * Keeps an entity's properties in a Hashtable keyed by property name and reports changes to the
 * owning Entity. Adding, removing and setting attribute values mark the parent's DeltaChanges.
 * They then invoke, one handler at a time, the matching framework event taken from the parent's
 * FrameworkEventCollection, and value changes also pass the project id to the parent's
 * OnPropertyValueChanged. Without a parent, whether from the parameterless constructor or from
 * Clone, the same calls change the table but raise nothing until SetParent attaches one.
 * Positional access follows the table's hash order, not insertion order.
 */
namespace ToolFramework
{
    using System;
    using System.Collections;

    [Serializable]
    public class PropertyCollection
    {
        /// <summary>
        /// The category handed to the parent's OnPropertyValueChanged and copied to clones.
        /// </summary>
        private enmType m_Type;
        /// <summary>
        /// The owning entity; while it is null, changes are stored without marking DeltaChanges or
        /// raising events.
        /// </summary>
        private Entity m_objParent;
        /// <summary>
        /// Keys are property names as they were at Add, so renaming a stored Property later does
        /// not rekey it, and a lookup by the new name misses it.
        /// </summary>
        private Hashtable InnerList = new Hashtable();

        public PropertyCollection(Entity objParent, enmType Type)
        {
            this.m_objParent = objParent;
            this.m_Type = Type;
        }

/// <summary>
/// Leaves the parent null and Type at its default; SetParent can supply the entity later, but Type
/// cannot be changed afterwards.
/// </summary>
public PropertyCollection()
{

}
        /// <summary>
        /// A property with an already stored name replaces the old one, so names stay unique and
        /// Count does not grow. The result is true for any non-null property. The Hashtable rejects
        /// a null key, so a property whose Name is null throws instead of being added.
        /// </summary>
        public Boolean Add(Property objProperty)
        {
            bool isAdded = false;
            Property realProperty = null;
            if (objProperty != null)
            {
                realProperty = (Property) this.InnerList[objProperty.Name];
                if (realProperty != null)
                {
                    this.InnerList[objProperty.Name] = objProperty;
                }
                else
                {
                    this.InnerList.Add(objProperty.Name, objProperty);
                }
                isAdded = true;

                // Notification happens after the table has changed, so handlers already find the
                // new property in place.
                if (this.Parent != null)
                {
                    this.Parent.DeltaChanges = true;

                    Event evtPropertyAdded = null;
                    evtPropertyAdded = this.Parent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYADDED);

                    if ((evtPropertyAdded != null) && (evtPropertyAdded.TFEvent != null))
                    {
                        // Each handler is called on its own with a fresh EntityEventArgs and a
                        // null sender. If one throws, the exception leaves Add, the later handlers
                        // are not called and the property stays stored.
                        Delegate[] invokeList = evtPropertyAdded.TFEvent.GetInvocationList();

                        TFEvent evtDelegate;
                        EntityEventArgs objEntityArgs;
                        foreach (Delegate handler in invokeList)
                        {
                            evtDelegate = (TFEvent)handler;
                            try
                            {
                                objEntityArgs = new EntityEventArgs();
                                objEntityArgs.AttributeOnEvent = null;
                                objEntityArgs.PropertyOnEvent = objProperty;
                                objEntityArgs.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYADDED;
                                objEntityArgs.EventName = "PropertyAdded";
                                objEntityArgs.EntityOnEvent = this.Parent;
                                objEntityArgs.Result = true;
                                evtDelegate(null, objEntityArgs);
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                }
            }
            return isAdded;
        }

        /// <summary>
        /// Runs the removal notification the same way Add runs its handlers; Remove calls it only
        /// after the entry has left the table.
        /// </summary>
        private void RaiseEventForPropertyRemoved(Property objProperty)
        {
            Event evtPropertyAdded = null;
            if (this.m_objParent != null)
            {
                evtPropertyAdded = this.m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYREMOVED);
                if ((evtPropertyAdded != null) && (evtPropertyAdded.TFEvent != null))
                {
                    Delegate[] invokeList = evtPropertyAdded.TFEvent.GetInvocationList();

                    TFEvent evtDelegate;
                    EntityEventArgs objEntityArgs;
                    foreach (Delegate handler in invokeList)
                    {
                        evtDelegate = (TFEvent)handler;
                        try
                        {
                            objEntityArgs = new EntityEventArgs();
                            objEntityArgs.AttributeOnEvent = null;
                            objEntityArgs.PropertyOnEvent = objProperty;
                            objEntityArgs.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYREMOVED;
                            objEntityArgs.EventName = "PropertyRemoved";
                            objEntityArgs.EntityOnEvent = this.Parent;
                            objEntityArgs.Result = true;
                            evtDelegate(null, objEntityArgs);
                            objEntityArgs = null;
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matching uses the argument's Name, so whatever is stored under that name is removed even
        /// if it is a different instance, and the event then carries the argument rather than the
        /// removed object.
        /// </summary>
        public bool Remove(Property objProperty)
        {
            bool isRemoved = false;
            if (objProperty != null)
            {
                Property realProperty = null;
                realProperty = (Property) this.InnerList[objProperty.Name];
                if (realProperty != null)
                {
                    this.InnerList.Remove(objProperty.Name);
                    isRemoved = true;
                    // DeltaChanges needs a parent here, and the event helper checks for a parent
                    // by itself.
                    if (this.Parent != null)
                    {
                        this.Parent.DeltaChanges = true;
                    }

                    this.RaiseEventForPropertyRemoved(objProperty);
                }
            }
            return isRemoved;
        }
        /// <summary>
        /// An unknown name yields null, which the Property overload turns into false without
        /// raising anything.
        /// </summary>
        public bool Remove(string strPropName)
        {
            bool isRemoved = false;
            if ((Constants.NULL_STRING != strPropName) && (Constants.EMPTY_STRING != strPropName))
            {
                Property objProperty = (Property) this.InnerList[strPropName];
                isRemoved = this.Remove(objProperty);
            }
            return isRemoved;
        }

        public Property GetProperty(string strName)
        {
            Property property = null;
            if ((Constants.NULL_STRING != strName) && (Constants.EMPTY_STRING != strName))
            {
                property = (Property) this.InnerList[strName];
            }
            return property;
        }

        /// <summary>
        /// Searches linearly, parsing each property's "PropertyCode" attribute as an integer and
        /// comparing it with the requested code; -1 returns null at once. Example: with stored
        /// codes "3" and "7", asking for 7 returns the second property. A missing attribute parses
        /// as 0 and non-numeric text throws FormatException. When several properties match, the
        /// first in hash order wins.
        /// </summary>
        public Property GetProperty(int intPropertyCode)
        {
            Property objProperty = null;
            if (-1 != intPropertyCode)
            {
                IDictionaryEnumerator objEnumerator = this.InnerList.GetEnumerator();
                if (objEnumerator != null)
                {
                    int iPropertyCode = -1;
                    while (objEnumerator.MoveNext())
                    {
                        iPropertyCode = -1;
                        iPropertyCode = Convert.ToInt32(((Property) objEnumerator.Value).GetAttributeValue("PropertyCode"));
                        if (iPropertyCode == intPropertyCode)
                        {
                            objProperty = (Property) objEnumerator.Value;
                            break;
                        }
                    }
                }
            }
            return objProperty;
        }
        /// <summary>
        /// Returns Constants.NULL_STRING for a blank or unknown name, and otherwise the property's
        /// Value, which can itself be null.
        /// </summary>
        public string GetPropertyValue(string strName)
        {
            string strValue = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strName) && (Constants.EMPTY_STRING != strName))
            {
                Property objProperty = (Property) this.InnerList[strName];
                if (objProperty != null)
                {
                    strValue = objProperty.Value;
                }
            }
            return strValue;
        }
        /// <summary>
        /// Reads the object slot of the value attribute, which is independent of the string Value.
        /// </summary>
        public object GetPropertyValueAsObject(string strName)
        {
            object objValue = null;
            if (!string.IsNullOrEmpty(strName))
            {
                Property objProperty = (Property) this.InnerList[strName];
                if (objProperty != null)
                {
                    objValue = objProperty.ObjectValue;
                }
            }
            return objValue;
        }
        /// <summary>
        /// Returns the property's own collection rather than a copy, so edits made through it skip
        /// DeltaChanges and the change events.
        /// </summary>
        public TFAttributeCollection GetAttributes(string strName)
        {
            TFAttributeCollection objAttributes = null;
            if ((Constants.NULL_STRING != strName) && (Constants.EMPTY_STRING != strName))
            {
                Property objProperty = (Property) this.InnerList[strName];
                if (objProperty != null)
                {
                    objAttributes = objProperty.TFAttrCollection;
                }
            }
            return objAttributes;
        }
        /// <summary>
        /// Writes the attribute named by Constants.ATTRIBUTE_VALUE through the string setter below,
        /// so an unchanged value returns true without notifying anyone.
        /// </summary>
        public bool SetPropertyValue(string strName, string strValue)
        {
            bool isSet = false;
            string strOldValue = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strName) && (Constants.EMPTY_STRING != strName))
            {
                isSet = this.SetAttributeValue(strName, Constants.ATTRIBUTE_VALUE, strValue);
            }
            return isSet;
        }

        /// <summary>
        /// There is no name check here, and the object path notifies on every successful write,
        /// even when the object is unchanged.
        /// </summary>
        public bool SetPropertyValue(string strName, object objValue)
        {
            return this.SetAttributeValue(strName, Constants.ATTRIBUTE_VALUE, objValue);
        }

        /// <summary>
        /// Requires Parent to be set, because the ProjectId lookup reads it without a check; both
        /// callers come here only when Parent is not null. The parent's OnPropertyValueChanged is
        /// skipped when there is no ProjectId value, but the PropertyValueChanged handlers still
        /// run. A throwing handler stops the rest and reaches the setter's caller after the value
        /// has already changed.
        /// </summary>
        private void OnPropertyValueChange(Property objProperty, string strPropertyName, string strPropertyValue, TFAttribute objAttr)
        {
            string strProjID = Constants.NULL_STRING;
            
            if (objProperty != null)
            {
                strProjID = this.Parent.GetPropertyValue("ProjectId");
                if ((strProjID != Constants.NULL_STRING) && (strProjID != Constants.EMPTY_STRING))
                {
                    if (m_objParent != null)
                        m_objParent.OnPropertyValueChanged(strProjID, Type, objProperty);
                }

                if (this.m_objParent != null)
                {
                    Event evtPropertyAdded = null;
                    evtPropertyAdded = this.m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED);

                    if ((evtPropertyAdded != null) && (evtPropertyAdded.TFEvent != null))
                    {
                        Delegate[] invokeList = evtPropertyAdded.TFEvent.GetInvocationList();
                        
                        TFEvent evtDelegate;
                        EntityEventArgs objEntityArgs;
                        foreach (Delegate handler in invokeList)
                        {
                            evtDelegate = (TFEvent)handler;
                            try
                            {
                                objEntityArgs = new EntityEventArgs();
                                // Carries the changed attribute; for string changes its OldValue
                                // holds the text from before the write.
                                objEntityArgs.AttributeOnEvent = objAttr;
                                objEntityArgs.PropertyOnEvent = objProperty;
                                objEntityArgs.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED;
                                objEntityArgs.EventName = "PropertyValueChanged";
                                objEntityArgs.EntityOnEvent = m_objParent;
                                objEntityArgs.Result = true;
                                evtDelegate(null, objEntityArgs);
                                objEntityArgs = null;
                            
                            }
                            catch (Exception e)
                            {
                                throw e;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both names must be non-blank; otherwise, or when the property is missing, the result is
        /// null.
        /// </summary>
        public TFAttribute GetAttribute(string strPropertyName, string strAttrName)
        {
            TFAttribute objAttr = null;
            if (((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName)) && ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)))
            {
                Property property = (Property) this.InnerList[strPropertyName];
                if (property != null)
                {
                    objAttr = property.GetAttribute(strAttrName);
                }
            }
            return objAttr;
        }

        public string GetAttributeValue(string strPropertyName, string strAttrName)
        {
            string strValue = Constants.NULL_STRING;
            if (((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName)) && ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)))
            {
                Property property = (Property) this.InnerList[strPropertyName];
                if (property != null)
                {
                    strValue = property.GetAttributeValue(strAttrName);
                }
            }
            return strValue;
        }

        /// <summary>
        /// Does no blank-name checks and no comparison with the old value, and a null property name
        /// throws from the Hashtable lookup. The attribute must already exist, because the object
        /// setter only updates.
        /// </summary>
        public bool SetAttributeValue(string strPropertyName, string strAttrName, object objValue)
        {
            bool isSet = false;
            Property objProp = (Property) this.InnerList[strPropertyName];
            if (objProp != null)
            {
                isSet = this.SetAttributeValue(objProp, strAttrName, objValue);
                if (isSet)
                {
                    // Fetched again by name so that the event carries the live attribute object.
                    TFAttribute objAttr = this.GetAttribute(strPropertyName, strAttrName);
                    if (this.Parent != null)
                    {
                        this.Parent.DeltaChanges = true;
                        this.OnPropertyValueChange(objProp, objProp.Name, objProp.Value, objAttr);
                    }
                }
            }
            return isSet;
        }

        /// <summary>
        /// Writes only when the new text differs under string equality. Example: with "10" stored
        /// and "12" given, the write succeeds, OldValue becomes "10", DeltaChanges is set and the
        /// change is reported. Given "10" again, it returns true with no write and no event.
        /// </summary>
        public bool SetAttributeValue(string strPropertyName, string strAttrName, string strValue)
        {
            bool isSet = false;
            string strOldValue = Constants.NULL_STRING;
            if (((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName)) && ((Constants.NULL_STRING != strAttrName) && (Constants.EMPTY_STRING != strAttrName)))
            {
                Property objProp = (Property) this.InnerList[strPropertyName];
                if (objProp != null)
                {
                    strOldValue = objProp.GetAttributeValue(strAttrName);
                    if (strOldValue != strValue)
                    {
                        // This Property overload writes straight to the attribute collection, so,
                        // unlike Property.SetAttributeValue, a null value is stored.
                        isSet = this.SetAttributeValue(objProp, strAttrName, strValue);
                        if (isSet)
                        {
                            TFAttribute objAttr = this.GetAttribute(strPropertyName, strAttrName);
                            if (this.Parent != null)
                            {
                                this.Parent.DeltaChanges = true;
                                // OldValue is recorded only when there is a parent; without one,
                                // the attribute keeps the OldValue from its last reported change.
                                objAttr.OldValue = strOldValue;
                                this.OnPropertyValueChange(objProp, objProp.Name, objProp.Value, objAttr);
                            }
                        }
                    }
                    else
                    {
                        isSet = true;
                    }
                }
            }
            return isSet;
        }

        /// <summary>
        /// Adds to objPropColl each property here that HasAttributeInfo matches, meaning the same
        /// attribute name and an equal string Value. Returns true if at least one was added. The
        /// added objects are shared, not copied, and objPropColl's own Add raises its events if it
        /// has a parent.
        /// </summary>
        public bool GetPropertiesWithAttribute(TFAttribute objAttr, ref PropertyCollection objPropColl)
        {
            bool isPopulated = false;
            if ((objAttr != null) && (objPropColl != null))
            {
                for (int i = 0; i < this.Count; i++)
                {
                    Property objProperty = this[i];
                    if (objProperty.HasAttributeInfo(objAttr))
                    {
                        objPropColl.Add(objProperty);
                        isPopulated = true;
                    }
                }
            }
            return isPopulated;
        } 

        /// <summary>
        /// The copy has no parent, so its Adds raise nothing and mark no changes. Properties are
        /// deep copies made by Property.Clone, and Type carries over.
        /// </summary>
        public PropertyCollection Clone()
        {
            PropertyCollection CloneColl = new PropertyCollection(null, this.Type);

            for (int i = 0; i < this.Count; i++)
            {
                Property PropertyToClone = this[i];
                CloneColl.Add((Property) PropertyToClone.Clone());
            }

            return CloneColl;
        }

        /// <summary>
        /// One entry per distinct name.
        /// </summary>
        public int Count
        {
            get
            {
                return this.InnerList.Count;
            }
        }

        public Entity Parent
        {
            get
            {
                return this.m_objParent;
            }
        }

        public enmType Type
        {
            get
            {
                return this.m_Type;
            }
        }

        /// <summary>
        /// Returns the entry at that position in the Hashtable's enumeration order, which is not
        /// insertion order and can shift after Add or Remove; an out-of-range index gives null.
        /// Each call enumerates from the start, so reaching index i walks i + 1 entries.
        /// </summary>
        public Property this[int index]
        {
            get
            {
                Property objProperty = null;
                if ((index > -1) && (index < this.InnerList.Count))
                {
                    IDictionaryEnumerator objEnumerator = this.InnerList.GetEnumerator();
                    int i = 0;
                    if (objEnumerator != null)
                    {
                        while (objEnumerator.MoveNext())
                        {
                            if (i == index)
                            {
                                objProperty = (Property) objEnumerator.Value;
                                break;
                            }
                            i++;
                        }
                    }
                }
                return objProperty;
            }
        }

        /// <summary>
        /// Returns false when the property or its collection is missing or the attribute name is
        /// blank, and raises no events itself.
        /// </summary>
        public bool SetAttributeValue(Property objProp, string strAttrName, string strValue)
        {
            bool isSet = false;
            if (((objProp != null) && (Constants.NULL_STRING != strAttrName)) && ((Constants.EMPTY_STRING != strAttrName) && (objProp.TFAttrCollection != null)))
            {
                isSet = objProp.TFAttrCollection.SetAttributeValue(strAttrName, strValue);
            }
            return isSet;
        }

        /// <summary>
        /// A null property throws NullReferenceException, and only a missing attribute collection
        /// returns false.
        /// </summary>
        public bool SetAttributeValue(Property objProp, string strAttrName, object objValue)
        {
            if (objProp.TFAttrCollection == null)
            {
                return false;
            }
            return objProp.TFAttrCollection.SetAttributeValue(strAttrName, objValue);
        }

        /// <summary>
        /// Assigns the actual entity as parent of a previously created property collection.
        /// </summary>
        /// <param name="objEntity"></param>
        public void SetParent(Entity objEntity)
        {
            // Only stores the reference; properties already held raise no added events, and later
            // changes notify this entity from now on.
            m_objParent = objEntity;
        }
    }
}
