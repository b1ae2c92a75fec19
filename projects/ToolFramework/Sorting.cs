/*
 * Sorts and maintains ordered lists of Entity objects that report their changes to an owning
 * parent entity. SortableCollectionBase keeps a sort column, a data-type code and an order, and
 * Sort hands them to an EntityComparer. The comparer reads each entity's property value and
 * compares it as a number, a string or a date. EntityCollection wraps the ArrayList from
 * CollectionBase. When a parent is set, Add, Insert, InsertAt and both Remove overloads set the
 * parent's DeltaChanges flag and call its OnCollectionChanged with the parent's ProjectId; most of
 * them then invoke listeners registered in the parent's FrameworkEventCollection. Add and
 * Remove(Entity) first run a cancellable Begin event, so a listener can stop the change before the
 * list is touched.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ToolFramework
{
    /// <summary>
    /// This class will be a base class to all collection classes and will contain  sorting functionality
    /// </summary>
    public abstract class SortableCollectionBase : CollectionBase
    {
        #region Member Variables
        /// <summary>
        /// Property name passed to Entity.GetPropertyValue. Sort refuses to run while it is empty.
        /// </summary>
        private string sortcolumn = Constants.EMPTY_STRING;
        /// <summary>
        /// Data-type code string that selects how EntityComparer converts values. For a code the
        /// comparer does not list, any two non-blank values compare as -1.
        /// </summary>
        private string sortDataType = Constants.EMPTY_STRING;
        /// <summary>
        /// Cast to int for EntityComparer, which compares only for Ascending and Descending.
        /// SortOrder.None falls into its default branches and yields -1.
        /// </summary>
        private SortOrder sortingOrder = SortOrder.Ascending;
        #endregion Member Variables

        #region Properties
        public string SortingDataType
        {
            get
            {
                return sortDataType;
            }
            set
            {
                this.sortDataType = value;
            }
        }
        public string SortColumn
        {

            get
            {
                return sortcolumn;
            }
            set
            {
                this.sortcolumn = value;
            }
        }
        public SortOrder SortingOrder
        {

            get
            {
                return sortingOrder;
            }
            set
            {
                this.sortingOrder = value;
            }
        }

        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Reports a missing column or data type with a message box instead of throwing. Any
        /// exception raised during the sort is discarded, so callers get no error back.
        /// </summary>
        public virtual void Sort()
        {
            try
            {
                if (sortcolumn == Constants.EMPTY_STRING)
                {
                    MessageBox.Show("Sort column required.");
                }
                else if (sortDataType == "")
                {
                    MessageBox.Show("Sort DataType required.");
                }
                else
                {
                    EntityComparer entityComp = new EntityComparer((int)sortingOrder, sortcolumn, sortDataType);
                    // Reorders InnerList directly, so no collection-changed events fire and the
                    // parent's DeltaChanges flag is not set.
                    InnerList.Sort(entityComp);
                }
            }
            catch (Exception) { }
        }

        #endregion
    }

    /// <summary>
    /// Strongly typed collection of Entity objects.
    /// </summary>
    [Serializable()]
    public class EntityCollection : SortableCollectionBase, IEnumerable<Entity>
    {
        #region Member Variables
        /// <summary>
        /// Owner that receives change notices and supplies the event table. While it is null, the
        /// collection acts as a plain list: no events, no DeltaChanges and no cancellation.
        /// </summary>
        private Entity m_objParent;
        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Leaves the parent null until SetParent is called.
        /// </summary>
        public EntityCollection()
        {
        }

        /// <summary>
        /// Constructor for class to set the parent object reference.
        /// </summary>
        /// <param name="objParent">
        /// Parent reference of this collection
        /// </param>
        /// <returns>
        /// N/A
        /// </returns>
        public EntityCollection(Entity objParent)
        {
            m_objParent = objParent;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Adds an entity into to the collection.
        /// </summary>
        /// <param name="Entity">Entity to be added</param>
        /// <returns>Index of the added entity.</returns>
        public int Add(Entity objEntity)
        {
            // Returns the new index, or -1 when the entity is null or a Begin listener cancels the
            // add.
            int iIndex = -1;

            if (objEntity != null)
            {
                // The Id and type are captured up front and passed to the parent's
                // OnCollectionChanged together with the parent's ProjectId.
                string strEntityID = objEntity.GetPropertyValue("Id");
                string strEntityType = objEntity.EntityType;

                bool boolCanRaiseCollectionChangedEvent = RaiseBeginEvent(objEntity, Constants.EVENT_FRAMEWORK_ENTITYADDEDBEGIN, "EntityAddedBegin");
                if (boolCanRaiseCollectionChangedEvent == true)
                {
                    iIndex = this.InnerList.Add(objEntity);
                    // ArrayList.Add returns the new position, which is never negative, so in
                    // practice this test only checks that a parent is set.
                    if (iIndex >= ((int)enmIterator.Zero) && m_objParent != null)
                    {
                        m_objParent.DeltaChanges = true;
                        m_objParent.OnCollectionChanged(m_objParent.GetPropertyValue("ProjectId"), strEntityID, strEntityType, enmOperation.Add);
                        Event objEvent = null;
                        objEvent = m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYADDED);
                        if (objEvent != null && objEvent.TFEvent != null)
                        {
                            // Listeners are invoked one by one from the invocation list, each with
                            // its own freshly built EntityEventArgs, so a field one listener
                            // changes is not seen by the next. The sender passed is always null.
                            Delegate[] arInvocationList = objEvent.TFEvent.GetInvocationList();
                            TFEvent EvListener = null;
                            foreach (Delegate myDelegate in arInvocationList)
                            {
                                EvListener = (TFEvent)myDelegate;
                                try
                                {
                                    EntityEventArgs objEventArgs = new EntityEventArgs();
                                    objEventArgs.AttributeOnEvent = null;
                                    objEventArgs.PropertyOnEvent = null;
                                    objEventArgs.EventCode = Constants.EVENT_FRAMEWORK_ENTITYADDED;
                                    objEventArgs.EventName = "EntityAdded";
                                    objEventArgs.EntityOnEvent = objEntity;
                                    objEventArgs.Result = true;
                                    objEventArgs.Parent = m_objParent;

                                    // An exception from a listener propagates out of Add after the
                                    // entity is already in the list and the parent already
                                    // notified. Later listeners are then not called.
                                    EvListener.Invoke(null, objEventArgs);
                                }
                                catch (Exception exception) { throw exception; }
                            }
                        }
                    }
                }
            }
            return iIndex;
        }

        /// <summary>
        /// Returns true when there is no parent, no registered event for the code, or no listener
        /// set Cancel. It never changes the list itself, so callers perform the change only when it
        /// returns true.
        /// </summary>
        private bool RaiseBeginEvent(Entity objEntity, int iEventCode, string strEventName)
        {
            Event objEvent = null;
            bool boolCanRaiseCollectionChangedEvent = true;

            if (m_objParent != null && m_objParent.FrameworkEventCollection != null)
            {
                objEvent = m_objParent.FrameworkEventCollection.GetEvent(iEventCode);
            }
            if (objEvent != null && objEvent.TFEvent != null)
            {
                Delegate[] arInvocationList = objEvent.TFEvent.GetInvocationList();
                TFEvent EvListener = null;

                foreach (Delegate myDelegate in arInvocationList)
                {
                    EvListener = (TFEvent)myDelegate;
                    try
                    {
                        // A fresh args object per listener means each listener's Cancel is read on
                        // its own. The verdict gathered across all listeners is kept in
                        // boolCanRaiseCollectionChangedEvent.
                        EntityEventArgs objEventArgs = new EntityEventArgs();
                        objEventArgs.AttributeOnEvent = null;
                        objEventArgs.PropertyOnEvent = null;
                        objEventArgs.EventCode = iEventCode;
                        objEventArgs.EventName = strEventName;
                        objEventArgs.EntityOnEvent = objEntity;
                        objEventArgs.Result = true;
                        objEventArgs.Parent = m_objParent;

                        EvListener.Invoke(null, objEventArgs);

                        // Any listener that sets Cancel stops the change; a later listener
                        // cannot override it.
                        if (objEventArgs.Cancel || !boolCanRaiseCollectionChangedEvent)
                        {
                            boolCanRaiseCollectionChangedEvent = false;
                        }
                        else
                        {
                            boolCanRaiseCollectionChangedEvent = true;
                        }
                    }
                    catch (Exception exception) { throw exception; }
                }
            }

            return boolCanRaiseCollectionChangedEvent;
        }

        /// <summary>
        /// Inserts the entity at specified index.
        /// </summary>
        /// <param name="Entity">Entity to be inserted at indexed location.</param>
        /// <param name="Index">Location for insertion of Entity in collection.</param>
        /// <returns>Boolean value indicating successful insertion.</returns>
        public bool Insert(int nIndex, Entity objEntity)
        {
            // Unlike Add, Insert runs no Begin event, so listeners cannot cancel it, and it
            // reports EntityInserted rather than EntityAdded. The result is true only when a
            // parent is set; without a parent the entity is still inserted and false is returned.
            bool boolResult = false;

            // An index equal to Count appends at the end. For example, with three entities, index
            // 3 places the new one last.
            if (objEntity != null && nIndex != -1 && nIndex <= this.InnerList.Count)
            {
                string strEntityID = objEntity.GetPropertyValue("Id");
                string strEntityType = objEntity.EntityType;

                this.InnerList.Insert(nIndex, objEntity);

                if (m_objParent != null)
                {
                    m_objParent.DeltaChanges = true;
                    m_objParent.OnCollectionChanged(m_objParent.GetPropertyValue("ProjectId"), strEntityID, strEntityType, enmOperation.Add);
                    boolResult = true;
                    Event objEvent = null;
                    objEvent = m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYINSERTED);
                    if (objEvent != null && objEvent.TFEvent != null)
                    {
                        Delegate[] arInvocationList = objEvent.TFEvent.GetInvocationList();
                        TFEvent EvListener = null;
                        foreach (Delegate myDelegate in arInvocationList)
                        {
                            EvListener = (TFEvent)myDelegate;
                            try
                            {
                                EntityEventArgs objEventArgs = new EntityEventArgs();
                                objEventArgs.AttributeOnEvent = null;
                                objEventArgs.PropertyOnEvent = null;
                                objEventArgs.EventCode = Constants.EVENT_FRAMEWORK_ENTITYINSERTED;
                                objEventArgs.EventName = "EntityInserted";
                                objEventArgs.EntityOnEvent = objEntity;
                                objEventArgs.Result = true;
                                objEventArgs.Parent = m_objParent;
                                EvListener.Invoke(null, objEventArgs);
                            }
                            catch (Exception exception) { throw exception; }
                        }
                    }
                }
            }

            return boolResult;
        }

        /// <summary>
        /// Index property to retrieve Entity Object from indexed location.
        /// </summary>
        public Entity this[int index]
        {
            get
            {
                Entity objEntity = null;
                // Out-of-range positions return null instead of throwing, and items that are not
                // Entity also come back null through the as cast.
                if (index > -1 && index < InnerList.Count)
                {
                    objEntity = InnerList[index] as Entity;
                }
                return objEntity;
            }
            set
            {
                // The setter replaces an item silently. Null values and out-of-range indexes are
                // ignored, no events fire, and DeltaChanges is not set.
                if (value != null && index > -1 && index < InnerList.Count)
                {
                    InnerList[index] = value;
                }
            }
        }

        /// <summary>
        /// Method to find entity for specifed value object.
        /// </summary>
        /// <param name="value">The object to locate in the collection.The value can be null.</param>
        /// <returns>true if the value is found in the collection; otherwise, false.</returns>
        public bool Contains(Object objEntity)
        {
            bool boolResult = false;
            // Anything that is not an Entity, including null, returns false. Otherwise
            // ArrayList.Contains matches items by Equals.
            if (objEntity is Entity)
            {
                boolResult = this.InnerList.Contains(objEntity);
            }
            return boolResult;
        }

        /// <summary>
        /// Remove the method for the collection object passed.
        /// </summary>
        /// <param name="value">The object to locate in the collection.The value can be null.</param>
        /// <returns>None</returns>
        public bool Remove(Entity objEntity)
        {
            // Returns true only when the entity was present, no Begin listener cancelled, and a
            // parent is set. Without a parent the entity is still removed, but false is returned.
            bool boolResult = false;
            if (objEntity != null)
            {
                if (this.Contains(objEntity) == true)
                {
                    string strEntityID = objEntity.GetPropertyValue("Id");
                    string strEntityType = objEntity.EntityType;
                    // The position is taken before removal and handed to EntityRemoved listeners
                    // in Parameter, because it can no longer be found once the entity is gone. For
                    // example, removing the second of three entities passes 1.
                    int iIndex = this[objEntity];

                    bool boolCanRaiseCollectionChangedEvent = RaiseBeginEvent(objEntity, Constants.EVENT_FRAMEWORK_ENTITYREMOVEDBEGIN, "EntityRemovedBegin");
                    if (boolCanRaiseCollectionChangedEvent == true)
                    {
                        // ArrayList.Remove drops only the first occurrence, so an entity added
                        // twice stays in the list once.
                        this.InnerList.Remove(objEntity);
                        if (m_objParent != null)
                        {
                            boolResult = true;
                            m_objParent.DeltaChanges = true;
                            m_objParent.OnCollectionChanged(m_objParent.GetPropertyValue("ProjectId"), strEntityID, strEntityType, enmOperation.Delete);
                            Event objEvent = null;
                            objEvent = m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYREMOVED);
                            if (objEvent != null && objEvent.TFEvent != null)
                            {
                                Delegate[] arInvocationList = objEvent.TFEvent.GetInvocationList();
                                TFEvent EvListener = null;
                                foreach (Delegate myDelegate in arInvocationList)
                                {
                                    EvListener = (TFEvent)myDelegate;
                                    try
                                    {
                                        EntityEventArgs objEventArgs = new EntityEventArgs();
                                        objEventArgs.AttributeOnEvent = null;
                                        objEventArgs.PropertyOnEvent = null;
                                        objEventArgs.EventCode = Constants.EVENT_FRAMEWORK_ENTITYREMOVED;
                                        objEventArgs.EventName = "EntityRemoved";
                                        objEventArgs.EntityOnEvent = objEntity;
                                        objEventArgs.Result = true;
                                        objEventArgs.Parent = m_objParent;
                                        objEventArgs.Parameter = iIndex;
                                        EvListener.Invoke(null, objEventArgs);
                                    }
                                    catch (Exception exception) { throw exception; }
                                }
                            }
                        }
                    }
                }
            }
            return boolResult;
        }

        /// <summary>
        /// Remove the method for the collection object passed.
        /// </summary>
        /// <param name="value">The Id of Entity to be deleted from the collection.The value can be null.</param>
        /// <returns>None</returns>
        public bool Remove(string strID)
        {
            // Removes by the "Id" property value without Begin or Removed events, so listeners can
            // neither cancel nor see the removal. Only the first entity with that Id is removed,
            // and the result is true even without a parent.
            bool boolResult = false;

            if ((Constants.NULL_STRING != strID) && (Constants.EMPTY_STRING != strID) && (this.InnerList != null))
            {
                for (int iCtr = 0; iCtr < this.InnerList.Count; iCtr++)
                {
                    if (strID == ((Entity)InnerList[iCtr]).GetPropertyValue("Id"))
                    {
                        if (m_objParent != null)
                        {
                            m_objParent.DeltaChanges = true;
                            // The parent is notified before RemoveAt, so the entity's type can
                            // still be read from its slot.
                            m_objParent.OnCollectionChanged(m_objParent.GetPropertyValue("ProjectId"), strID, ((Entity)InnerList[iCtr]).EntityType, enmOperation.Delete);
                        }
                        this.InnerList.RemoveAt(iCtr);
                        boolResult = true;
                        break;
                    }
                }
            }

            return boolResult;
        }

        /// <summary>
        /// Returns the index of the entity passed in the collection.
        /// </summary>
        /// <param name="Entity">Entity object to be searched in the collection.</param>
        /// <returns>Index of the specified entity.</returns>
        public int IndexOf(Entity objEntity)
        {
            // Null returns -1 without searching. Otherwise this is ArrayList.IndexOf, which
            // returns -1 when the entity is absent.
            int iIndex = -1;
            if (objEntity != null)
            {
                iIndex = this.InnerList.IndexOf(objEntity);
            }

            return iIndex;
        }

        /// <summary>
        /// Inserts Entity into given index in collection.
        /// </summary>
        /// <param name="Index">Index for insertion of entity.</param>
        /// <param name="Entity">Enity to be inserted at specified index.</param>
        /// <returns>Boolean value indicating successful DB insertion.</returns>
        public bool InsertAt(int iIndex, Entity objEntity)
        {
            // Behaves like Insert: there is no Begin event, EntityInserted fires afterwards, and
            // the result is true only when a parent is set. Indexes from zero to Count are
            // accepted.
            bool boolResult = false;

            if ((objEntity != null) && (iIndex >= (int)enmIterator.Zero) && (iIndex <= this.InnerList.Count))
            {
                string strEntityID = objEntity.GetPropertyValue("Id");
                string strEntityType = objEntity.EntityType;

                this.InnerList.Insert(iIndex, objEntity);

                if (m_objParent != null)
                {
                    boolResult = true;
                    m_objParent.DeltaChanges = true;
                    m_objParent.OnCollectionChanged(m_objParent.GetPropertyValue("ProjectId"), strEntityID, strEntityType, enmOperation.Add);
                    Event objEvent = null;
                    objEvent = m_objParent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYINSERTED);
                    if (objEvent != null && objEvent.TFEvent != null)
                    {
                        Delegate[] arInvocationList = objEvent.TFEvent.GetInvocationList();
                        TFEvent EvListener = null;
                        foreach (Delegate myDelegate in arInvocationList)
                        {
                            EvListener = (TFEvent)myDelegate;
                            try
                            {
                                EntityEventArgs objEventArgs = new EntityEventArgs();
                                objEventArgs.AttributeOnEvent = null;
                                objEventArgs.PropertyOnEvent = null;
                                objEventArgs.EventCode = Constants.EVENT_FRAMEWORK_ENTITYINSERTED;
                                objEventArgs.EventName = "EntityInserted";
                                objEventArgs.EntityOnEvent = objEntity;
                                objEventArgs.Result = true;
                                objEventArgs.Parent = m_objParent;
                                EvListener.Invoke(null, objEventArgs);
                                objEventArgs = null;
                            }
                            catch (Exception exception) { throw exception; }
                        }
                    }

                }
            }

            return boolResult;
        }

        /// <summary>
        /// Returns entity from type code.
        /// </summary>
        /// <param name="iEntityTypeCode">Entity type code</param>
        /// <returns>returns the object of the specified entity.</returns>
        public Entity GetEntityFromTypeCode(int iEntityTypeCode)
        {
            // Returns the first entity with a matching EntityTypeCode, or null when none matches
            // or the list is empty.
            Entity objResult = null;
            for (int intCtr = 0; intCtr < InnerList.Count; intCtr++)
            {
                if (((Entity)InnerList[intCtr]).EntityTypeCode == iEntityTypeCode)
                    return (Entity)InnerList[intCtr];
            }

            return objResult;
        }

        public Entity GetEntity(string strEntityType)
        {
            // Matches EntityType with string.Equals, which is ordinal and case-sensitive, and
            // returns the first match or null.
            Entity objResult = null;

            for (int intCtr = 0; intCtr < InnerList.Count; intCtr++)
            {
                if (((Entity)InnerList[intCtr]).EntityType.Equals(strEntityType))
                {
                    objResult = (Entity)InnerList[intCtr];
                    break;
                }
            }

            return objResult;
        }

        /// <summary>
        /// Returns entity from ID.
        /// </summary>
        /// <param name="ID">Entity ID</param>
        /// <returns>returns the object of the specified entity.</returns>
        public Entity GetEntity(String ID, Boolean blnCheckChildren)
        {
            // Matches only entities held directly in this list, by their "Id" property, and
            // returns the first match or null.
            Entity objResult = null;
            for (int iLoopCounter = 0; iLoopCounter < InnerList.Count; iLoopCounter++)
            {
                if (ID == ((Entity)InnerList[iLoopCounter]).GetPropertyValue("Id"))
                {
                    objResult = (Entity)InnerList[iLoopCounter];
                    break;
                }
            }

            return objResult;
        }

        /// <summary> 
        /// indexer to take objEntity as argument
        /// </summary>
        /// <param name="Object objEntity"></param>
        /// <returns></returns>
        public int this[Entity objEntity]
        {
            get
            {
                // Returns the position of the given entity, or -1 if it is absent. Remove(Entity)
                // uses it to capture the index before removing.
                return this.InnerList.IndexOf(objEntity, 0, InnerList.Count);
            }

        }

        #endregion Public Methods

        #region Public Methods

        /// <summary>
        /// To get the collection of entities of a particular type code
        /// </summary>
        /// <param name="int iEntityTypeCode"></param>
        /// <param name="CollectionBase objChildCollection"></param>
        public bool GetCollectionOfType(int intEntityTypeCode, ref EntityCollection objChildCollection)
        {
            // Matching entities are appended to the caller's collection through its Add. If that
            // collection has a parent, its Begin and Added events fire and a listener may cancel
            // an append. The result is true when any entity matched, even if an append was
            // cancelled. A type code of -1 or a null target returns false.
            bool boolResult = false;
            if (-1 != intEntityTypeCode && objChildCollection != null)
            {
                for (int iCounter = 0; iCounter < InnerList.Count; iCounter++)
                {
                    if (intEntityTypeCode == ((Entity)InnerList[iCounter]).EntityTypeCode)
                    {
                        objChildCollection.Add((Entity)InnerList[iCounter]);
                        boolResult = true;
                    }
                }
            }
            return boolResult;
        }

        /// <summary>
        /// To get the collection of entities of a particular type
        /// </summary>
        /// <param name="string strEntityType"></param>
        /// <param name="CollectionBase objChildCollection"></param>
        public bool GetCollectionOfType(string strEntityType, ref EntityCollection objChildCollection)
        {
            // Same as the type-code overload but compares EntityType by string equality. Entities
            // already in the target are not skipped, so repeated calls append duplicates.
            bool boolResult = false;
            if ((Constants.NULL_STRING != strEntityType) && (Constants.EMPTY_STRING != strEntityType) && objChildCollection != null)
            {
                for (int iCounter = 0; iCounter < InnerList.Count; iCounter++)
                {
                    if (strEntityType == ((Entity)InnerList[iCounter]).EntityType)
                    {
                        objChildCollection.Add((Entity)InnerList[iCounter]);
                        boolResult = true;
                    }
                }
            }
            return boolResult;
        }

        /// <summary>
        /// To find the number of entities of type code intEntityTypeCode
        /// </summary>
        /// <param name="intEntityTypeCode">Entity type code</param>
        /// <returns>Number of entities of the given type code</returns>
        public int GetCountOfType(int intEntityTypeCode)
        {
            int iCount = 0;
            bool boolResult = false;
            // The temporary collection has no parent, so filling it raises no events and cannot be
            // cancelled. The count is 0 when nothing matches.
            EntityCollection objChildCollection = new EntityCollection();
            boolResult = GetCollectionOfType(intEntityTypeCode, ref objChildCollection);
            if (boolResult)
            {
                iCount = objChildCollection.Count;
            }
            return iCount;
        }

        public bool GetCollectionWithProperty(string strPropertyName, string strPropertyValue, ref EntityCollection objChildCollection)
        {
            bool boolResult = false;
            // Both the name and the value must be non-blank. Entity.IsPropertyValuePresent decides
            // which entities match.
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName) && (Constants.NULL_STRING != strPropertyValue) && (Constants.EMPTY_STRING != strPropertyValue) && objChildCollection != null)
            {
                for (int iCounter = 0; iCounter < InnerList.Count; iCounter++)
                {
                    if (((Entity)InnerList[iCounter]).IsPropertyValuePresent(strPropertyName, strPropertyValue))
                    {
                        objChildCollection.Add((Entity)InnerList[iCounter]);
                        boolResult = true;
                    }

                }
            }
            return boolResult;
        }
        /// <summary>
        /// Rebinds the owner. Later changes report to the new parent and read its event table;
        /// earlier notifications are not repeated.
        /// </summary>
        public void SetParent(Entity objEntity)
        {
            m_objParent = objEntity;
        }

        public EntityCollection GetCollectionWithPropertyName(string strPropertyName)
        {
            // Always returns a collection, which is empty when the name is blank or nothing
            // matches. The result has no parent, so adding to it raises no events.
            EntityCollection objResult = new EntityCollection();

            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                for (int iCounter = (int)enmIterator.Zero; iCounter < InnerList.Count; iCounter++)
                {
                    if (((Entity)InnerList[iCounter]).FrameworkPropertyCollection.GetProperty(strPropertyName) != null)
                    {
                        objResult.Add((Entity)InnerList[iCounter]);
                    }

                    // The framework and plugin property checks are independent, so an entity that
                    // has the property in both collections is added twice.
                    if (((Entity)InnerList[iCounter]).PluginPropertyCollection.GetProperty(strPropertyName) != null)
                    {
                        objResult.Add((Entity)InnerList[iCounter]);
                    }
                }
            }

            return objResult;
        }
        /// <summary>
        /// Clears the collection
        /// </summary>
        /// <returns>void</returns>
        public void Clear()
        {
            // Each pass removes the element at the current position and the bound shrinks by one,
            // so removals go through Remove and its cancellable events; a cancelled removal
            // leaves that entity in place and moves on to the next one.
            for (int i = InnerList.Count, iCounter = (int)enmIterator.Zero; iCounter < i; i--, iCounter--, iCounter++)
            {
                // Worked case with entities A, B and C, where a listener cancels only B. A is
                // removed, the bound drops from 3 to 2, and the position stays 0. B at position 0
                // is kept, so the position moves to 1 and the bound returns to 2 after the step. C
                // at position 1 is removed and the bound drops to 1, which ends the loop with only
                // B left.
                int iCountBefore = InnerList.Count;
                // Without a parent, Remove still takes the entity out, so the count check, not
                // Remove's return value, decides whether to advance. This Clear hides
                // CollectionBase.Clear, so a call through a CollectionBase reference empties the
                // list directly, with no events.
                this.Remove((Entity)InnerList[iCounter]);
                if (InnerList.Count == iCountBefore)
                {
                    iCounter++;
                    i++;
                }
            }
        }

        #endregion Public Methods
        #region IEnumerable<Entity> Members

        /// <summary>
        /// Enumerates the underlying ArrayList lazily and casts each item to Entity. Changing the
        /// collection during enumeration makes the ArrayList enumerator throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<Entity> GetEnumerator()
        {
            foreach (Entity entity in InnerList)
            {
                yield return entity;
            }
        }

        #endregion
    }

    /// <summary>
    /// Implements IComparer to sort entities as defined.
    /// </summary>
    public class EntityComparer : IComparer
    {
        #region Member Variables
        /// <summary>
        /// Holds the SortOrder value as an int. Only Ascending and Descending reach a comparison;
        /// any other value yields -1.
        /// </summary>
        int intCompType;
        string strSortingDataType = Constants.EMPTY_STRING;
        /// <summary>
        /// Name of the property read from both entities on every comparison.
        /// </summary>
        string strSortingColumn = Constants.EMPTY_STRING;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the sort order, the column and the data type used for comparison.
        /// </summary>
        /// <param name="sortOrder">Sort order</param>
        /// <param name="strColumnName">Column to sort on</param>
        /// <param name="strDataType">Data type of the column</param>
        public EntityComparer(int sortOrder, string strColumnName, string strDataType)
        {
            intCompType = sortOrder;
            strSortingColumn = strColumnName;
            strSortingDataType = strDataType;
        }
        #endregion

        #region IComparer Members

        /// <summary>
        /// Performs compare of two entities based on the column and sort order specified.
        /// </summary>
        /// <param name="x">Entity</param>
        /// <param name="y">Entity</param>
        /// <returns>return sorted integer value
        ///     <0---- first is smaller than second
        ///     >0---- first is larger than second
        ///      0---- first is equal to second
        /// </returns>
        public int Compare(object x, object y)
        {
            // Values are read from the entities and converted again on every call, so sorting n
            // entities parses values on the order of n log n times.
            string strX = Constants.EMPTY_STRING;
            DateTime dtX = DateTime.Now;
            string strY = Constants.EMPTY_STRING;
            DateTime dtY = DateTime.Now;
            IFormatProvider objCultureInfo = new CultureInfo(Constants.STRING_DEFAULTCULTURE);
            // Starts at -1, so an unknown data type or order makes x compare as smaller than y.
            int iReturnValue = -1;

            // Missing, empty or unparsable values sort before comparable ones and equal each other.
            bool boolX = CanCompare(x);
            bool boolY = CanCompare(y);
            if (!boolX || !boolY)
            {
                // For example, an empty x against a valid y gives -1, so x sorts first in both
                // ascending and descending order.
                return boolX == boolY ? 0 : (boolX ? 1 : -1);
            }

            try
            {


                if (x != null && y != null &&
                    ((Entity)x).GetPropertyValue(strSortingColumn) != null && ((Entity)x).GetPropertyValue(strSortingColumn) != Constants.EMPTY_STRING &&
                    ((Entity)y).GetPropertyValue(strSortingColumn) != null && ((Entity)y).GetPropertyValue(strSortingColumn) != Constants.EMPTY_STRING)
                {


                    // For the integer, decimal and text codes, ascending compares x to y and
                    // descending swaps the operands, so the same conversion serves both orders.
                    switch (strSortingDataType)
                    {
                        case "0":
                        case "1":
                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    // Codes "0" and "1" share Int16 conversion. A value outside
                                    // the Int16 range, such as "40000", has already failed in
                                    // CanCompare, so it is treated like an empty value and sorts
                                    // first.
                                    iReturnValue = Convert.ToInt16(((Entity)x).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt16(((Entity)y).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    iReturnValue = Convert.ToInt16(((Entity)y).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt16(((Entity)x).GetPropertyValue(strSortingColumn)));


                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }

                            break;
                        case "2":

                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    // Int32 conversion compares "9" and "10" as 9 < 10, whereas
                                    // the text branch would put "10" first.
                                    iReturnValue = Convert.ToInt32(((Entity)x).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt32(((Entity)y).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    iReturnValue = Convert.ToInt32(((Entity)y).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt32(((Entity)x).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }

                            break;

                        case "3":

                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    iReturnValue = Convert.ToInt64(((Entity)x).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt64(((Entity)y).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    iReturnValue = Convert.ToInt64(((Entity)y).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToInt64(((Entity)x).GetPropertyValue(strSortingColumn)));


                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }

                            break;

                        case "4":

                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    // Convert.ToDecimal uses the current culture, so the accepted
                                    // decimal separator depends on the thread's culture.
                                    iReturnValue = Convert.ToDecimal(((Entity)x).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToDecimal(((Entity)y).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    iReturnValue = Convert.ToDecimal(((Entity)y).GetPropertyValue(strSortingColumn)).CompareTo(Convert.ToDecimal(((Entity)x).GetPropertyValue(strSortingColumn)));

                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }

                            break;

                        case "5":
                        case "7":

                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    // Codes "5" and "7" compare the raw strings with
                                    // string.CompareTo, which is culture-sensitive under the
                                    // current culture. CanCompare accepts any non-blank value for
                                    // these codes.
                                    iReturnValue = ((Entity)x).GetPropertyValue(strSortingColumn).CompareTo(((Entity)y).GetPropertyValue(strSortingColumn));


                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    iReturnValue = ((Entity)y).GetPropertyValue(strSortingColumn).CompareTo(((Entity)x).GetPropertyValue(strSortingColumn));

                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }


                            break;

                        case "13":

                            switch (intCompType)
                            {

                                case (int)SortOrder.Ascending:
                                {
                                    strY = ((Entity)y).GetPropertyValue(strSortingColumn);
                                    // The value is parsed with the current culture, written out in
                                    // an invariant 12-hour format with whole seconds, and parsed
                                    // back, which drops fractions of a second. For example,
                                    // 10:15:30.7 and 10:15:30.2 compare as equal.
                                    strY = DateTime.Parse(strY).ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
                                    dtY = DateTime.Parse(strY, CultureInfo.InvariantCulture);
                                    strX = ((Entity)x).GetPropertyValue(strSortingColumn);
                                    strX = DateTime.Parse(strX).ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
                                    dtX = DateTime.Parse(strX, CultureInfo.InvariantCulture);
                                    iReturnValue = dtY.CompareTo(dtX);

                                    break;
                                }
                                case (int)SortOrder.Descending:
                                {
                                    strX = ((Entity)x).GetPropertyValue(strSortingColumn);
                                    strX = DateTime.Parse(strX).ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
                                    dtX = DateTime.Parse(strX, CultureInfo.InvariantCulture);
                                    strY = ((Entity)y).GetPropertyValue(strSortingColumn);
                                    strY = DateTime.Parse(strY).ToString("MM/dd/yyyy hh:mm:ss tt", CultureInfo.InvariantCulture);
                                    dtY = DateTime.Parse(strY, CultureInfo.InvariantCulture);

                                    iReturnValue = dtX.CompareTo(dtY);
                                    break;
                                }
                                default:
                                    iReturnValue = -1;
                                    break;
                            }
                            break;
                        default:
                            iReturnValue = -1;
                            break;

                    } // End of SortingDataType case

                } // End of if statement
            }

            catch (Exception)
            {
            }

            // If a conversion throws despite the CanCompare check, the exception is discarded and
            // -1 is returned, because the branch never assigned its result.
            return iReturnValue;

        }

        /// <summary>
        /// Runs the same conversion Compare will use and reports whether it succeeds, so values
        /// that would throw are sorted as missing instead. A null object, a non-Entity (the cast
        /// throws) or a blank value also returns false. For codes without a case here, any
        /// non-blank value passes.
        /// </summary>
        private bool CanCompare(object objEntity)
        {
            try
            {
                string strValue = objEntity == null ? null : ((Entity)objEntity).GetPropertyValue(strSortingColumn);
                if (strValue == null || strValue == Constants.EMPTY_STRING)
                {
                    return false;
                }
                switch (strSortingDataType)
                {
                    case "0":
                    case "1":
                        Convert.ToInt16(strValue);
                        break;
                    case "2":
                        Convert.ToInt32(strValue);
                        break;
                    case "3":
                        Convert.ToInt64(strValue);
                        break;
                    case "4":
                        Convert.ToDecimal(strValue);
                        break;
                    case "13":
                        // DateTime.Parse here uses the current culture, matching the first parse
                        // in the "13" branch of Compare.
                        DateTime.Parse(strValue);
                        break;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }

}
