/*
 * Describes framework events and keeps them in a lookup keyed by event code. Each Event holds
 * metadata (name, code, type, state, access flag, group) plus a TFEvent multicast delegate whose
 * invocation list is its set of listeners. EntityCollection fetches an Event by code with GetEvent
 * and invokes those listeners one at a time. EventCollection stores events in a Hashtable keyed by
 * EventCode, so a second Add with the same code replaces the first. Positional access walks the
 * Hashtable enumerator, whose order is unspecified and may change after adds, so a position only
 * stays valid while the collection is unchanged.
 */
using System;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ToolFramework
{
    /// <summary>
    /// This is the delegate class 
    /// </summary>
    public delegate void TFEvent(Object sender, EntityEventArgs objEventArgs);



    /// <summary>
    /// Class to store event property information
    /// </summary>
    public class Event
    {
        #region Members

        private String m_strName;
        private int m_intEventCode;
        private enmType m_enmType;
        private enmEventState m_enmState;
        private Boolean m_boolAccessControl;
        private String m_strGroupName;
        /// <summary>
        /// Private backing for the listener list. It stays null until a delegate is assigned, which
        /// is why callers check TFEvent for null before invoking it.
        /// </summary>
        private event TFEvent m_evEvent;

        #endregion Members

        #region Properties

        public string Name
        {
            get
            {
                return this.m_strName;
            }
            set
            {
                this.m_strName = value;
            }
        }

        public int EventCode
        {
            get
            {
                return this.m_intEventCode;
            }
            set
            {
                this.m_intEventCode = value;
            }
        }

        public enmType Type
        {
            get
            {
                return this.m_enmType;
            }
            set
            {
                this.m_enmType = value;
            }
        }

        public enmEventState State
        {
            get
            {
                return this.m_enmState;
            }
            set
            {
                this.m_enmState = value;
            }
        }

        public bool AccessControl
        {
            get
            {
                return this.m_boolAccessControl;
            }

            set
            {
                this.m_boolAccessControl = value;
            }
        }

        public string GroupName
        {
            get
            {
                return this.m_strGroupName;
            }

            set
            {
                this.m_strGroupName = value;
            }
        }

        /// <summary>
        /// Exposes the whole multicast delegate. Assigning replaces every existing listener, and
        /// reading returns the invocation list as it is at that moment, since delegates are
        /// immutable.
        /// </summary>
        public TFEvent TFEvent
        {
            get
            {
                return this.m_evEvent;
            }
            set
            {
                this.m_evEvent = value;
            }
        }

        #endregion Properties


        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Event()
        {
            // The defaults give a nameless, disabled framework event with the MinusOne code.
            // Contains returns false for that code, and GetEvent returns null for it.
            m_strName = Constants.EMPTY_STRING;
            m_intEventCode = (int)enmIterator.MinusOne;
            m_enmType = enmType.Framework;
            m_enmState = enmEventState.Disabled;
            m_boolAccessControl = false;
            m_strGroupName = Constants.EMPTY_STRING;
        }

        /// <summary>
        /// Constructor to initialize all the values.
        /// </summary>
        /// <param name="strName">Event name</param>
        /// <param name="intEventCode">Event code</param>
        /// <param name="Type">Event type</param>
        /// <param name="State">Event state</param>
        /// <param name="boolAccessControl">Event Access Control</param>
        /// <param name="GroupName">Event Group Name</param>
        public Event(String strName, int intEventCode, enmType Type, enmEventState State, Boolean boolAccessControl, String GroupName)
        {
            m_strName = strName;
            m_intEventCode = intEventCode;
            m_enmType = Type;
            m_enmState = State;
            m_boolAccessControl = boolAccessControl;
            m_strGroupName = GroupName;
        }

        /// <summary>
        /// Copies every field, including the listener delegate. Because delegates are immutable, a
        /// later += or -= on one Event does not change the other.
        /// </summary>
        public Event(Event objEvent)
        {
            m_strName = objEvent.Name;
            m_intEventCode = objEvent.EventCode;
            m_enmType = objEvent.Type;
            m_enmState = objEvent.State;
            m_boolAccessControl = objEvent.AccessControl;
            m_strGroupName = objEvent.m_strGroupName;
            m_evEvent = objEvent.TFEvent;
        }

        /// <summary>
        /// Builds the same copy as the copy constructor through the property setters and returns it
        /// as object. EventCollection.Clone casts it back to Event.
        /// </summary>
        public object Clone()
        {
            Event objNewEvent = new Event();
            objNewEvent.Name = Name;
            objNewEvent.EventCode = EventCode;
            objNewEvent.Type = Type;
            objNewEvent.State = State;
            objNewEvent.AccessControl = AccessControl;
            objNewEvent.GroupName = GroupName;
            objNewEvent.TFEvent = this.TFEvent;
            return objNewEvent;
        }

        #endregion Constructors
    }

    /// <summary>
    /// Stongly typed collection class for EventCollection
    /// </summary>
    [Serializable()]
    public class EventCollection : System.Collections.Generic.IEnumerable<Event>, IEnumerable
    {
        #region Members

        /// <summary>
        /// Keyed by the boxed int EventCode, with Event values. The Hashtable indexer returns null
        /// for a missing key, and Add, Remove, GetEvent and SetEventState rely on that.
        /// </summary>
        System.Collections.Hashtable InnerList = new System.Collections.Hashtable();
        #endregion Members

        #region Constructors

        public EventCollection()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Add an event object to collection
        /// </summary>
        /// <param name="objEvent"></param>
        /// <returns></returns>
        public bool Add(Event objEvent)
        {
            bool boolResult = false;

            if (objEvent != null)
            {
                // Looks up the current holder of this code so that an existing entry is
                // overwritten instead of making Hashtable.Add throw on a duplicate key.
                Event objAlreadyExisting = (Event)InnerList[objEvent.EventCode];

                // For any non-null event the result is true, whether a new entry was added or the
                // entry with the same code was replaced.
                if (objAlreadyExisting == null)
                {
                    InnerList.Add(objEvent.EventCode, objEvent);
                }
                else
                {
                    InnerList[objEvent.EventCode] = objEvent;
                }

                boolResult = true;
            }
            return boolResult;
        }

        /// <summary>
        /// Remove an event object from the collection.
        /// </summary>
        /// <param name="objEvent"></param>
        /// <returns></returns>
        bool Remove(Event objEvent)
        {
            bool boolResult = false;

            if (objEvent != null && objEvent != null)
            {
                InnerList.Remove(objEvent.EventCode);
                boolResult = true;
            }

            return boolResult;
        }

        /// <summary>
        /// Remove an event from the collection given the event code.
        /// </summary>
        /// <param name="iEventCode">Event Code (Event ID) to be removed</param>
        /// <returns></returns>
        public bool Remove(Int32 iEventCode)
        {
            Boolean boolResult = false;

            // A code with no entry gives a null lookup, so Remove(Event) returns false. Only the
            // MinusOne code is rejected before the lookup.
            if ((int)enmIterator.MinusOne != iEventCode)
            {
                Event EventObject = (Event)InnerList[iEventCode];
                boolResult = Remove(EventObject);
            }

            return boolResult;
        }

        /// <summary>
        /// Return the number of events in the collection.
        /// </summary>
        /// <returns></returns>
        public int Count
        {
            get
            {
                return InnerList.Count;
            }
        }

        /// <summary>
        /// Indexer to retrieve objects from the collection
        /// </summary>
        /// <returns>Event Object</returns>
        public Event this[int index]
        {
            get
            {
                Event objEvent = null;

                // Each access enumerates from the start until it reaches the position. Loops over
                // the indexer, such as GetEventsByGroup and Clone, therefore cost time
                // proportional to the square of Count. Out-of-range indexes return null instead of
                // throwing.
                if (index > (int)enmIterator.MinusOne && index < Count)
                {
                    System.Collections.IDictionaryEnumerator enumerator = InnerList.GetEnumerator();
                    int iCounter = (int)enmIterator.Zero;
                    if (enumerator != null)
                    {
                        while (enumerator.MoveNext())
                        {
                            if (iCounter == index)
                            {
                                objEvent = (Event)enumerator.Value;
                                break;
                            }

                            iCounter++;
                        }
                    }
                }

                return objEvent;
            }
        }

        /// <summary>
        /// Check if the event exists in the collection given the event code (Event ID).
        /// </summary>
        /// <param name="intEventCode">Event Code (Event ID)</param>
        /// <returns>True if the event exists in the collection, false otherwise.</returns>
        public bool Contains(int intEventCode)
        {
            bool boolResult = false;
            if ((int)enmIterator.MinusOne != intEventCode)
            {
                boolResult = InnerList.Contains(intEventCode);
            }

            return boolResult;
        }

        /// <summary>
        /// Return an Event object given the Event code (Event ID).
        /// </summary>
        /// <param name="intEventCode">Event code (Event ID)</param>
        public Event GetEvent(int intEventCode)
        {
            Event objEvent = null;

            if ((int)enmIterator.MinusOne != intEventCode)
            {
                objEvent = (Event)InnerList[intEventCode];
            }

            return objEvent;
        }

        /// <summary>
        /// Sets the event state to the state given as the paramete.
        /// </summary>
        /// <param name="intEventCode">Event Code (Event ID)</param>
        /// <param name="eState">New State (Enabled/Disabled/Deactivated)</param>
        /// <returns></returns>
        public bool SetEventState(int intEventCode, enmEventState eState)
        {
            Boolean boolResult = false;
            Event objEvent = null;

            // The state is changed on the stored Event object itself, so any other reference to
            // that object sees the new state. False means no event had that code.
            if ((int)enmIterator.MinusOne != intEventCode)
            {
                objEvent = (Event)InnerList[intEventCode];

                if (objEvent != null)
                {
                    objEvent.State = eState;
                    boolResult = true;
                }
            }

            return boolResult;
        }

        /// <summary>
        /// Returns null, not an empty collection, when the group name is blank or no event matches,
        /// so callers must check for null. Matching events are added by reference, not copied.
        /// </summary>
        public EventCollection GetEventsByGroup(string strGroupName)
        {
            EventCollection objResult = null;

            if ((Constants.NULL_STRING != strGroupName) && (Constants.EMPTY_STRING != strGroupName))
            {
                for (int iCtr = (int)enmIterator.Zero; iCtr < Count; iCtr++)
                {
                    if (this[iCtr].GroupName == strGroupName)
                    {
                        if (null == objResult)
                        {
                            objResult = new EventCollection();
                        }

                        objResult.Add(this[iCtr]);
                    }
                }
            }

            return objResult;
        }

        /// <summary>
        /// Each Event is cloned, but the clones share the original listener delegates, so invoking
        /// an event through the copy calls the same listeners.
        /// </summary>
        public EventCollection Clone()
        {
            EventCollection objNewEventCollection = new EventCollection();
            for (int iCounter = (int)enmIterator.Zero; iCounter < Count; iCounter++)
            {
                Event objEvent = (Event)this[iCounter].Clone();
                objNewEventCollection.Add(objEvent);
            }
            return objNewEventCollection;
        }

        /// <summary>
        /// Yields the stored events lazily in Hashtable order. Adding or removing events during
        /// enumeration makes the Hashtable enumerator throw InvalidOperationException.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Event> GetEnumerator()
        {
            foreach (Event Value in InnerList.Values)
            {
                yield return Value;
            }
        }

        /// <summary>
        /// Returns the Hashtable's own value enumerator, which yields the same sequence as the
        /// generic version.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return InnerList.Values.GetEnumerator();
        }
        #endregion Public Methods
    }
}
