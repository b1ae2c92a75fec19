/*
 * A mutable bag of public fields that carries context to TFEvent listeners. The collection code
 * fills only the fields each event needs, and listeners may write values back into it.
 */
using System.Collections;

namespace ToolFramework
{
    /// <summary>
    /// Holds the data passed to the listeners of framework events.
    /// </summary>
    public class EntityEventArgs
    {
        #region Members

        public string EventName;
        public int EventCode;
        public Entity Root;
        public Entity Parent;
        public Entity EntityOnEvent;
        public EntityCollection EntitiesOnEvent;
        public Property PropertyOnEvent;
        public PropertyCollection PropertiesOnEvent;
        public TFAttribute AttributeOnEvent;
        public string RootId;
        public string ParentId;
        public bool MultipleSelection;
        public bool Result;
        public string UserId;
        /// <summary>
        /// For EntityRemoved this carries the removed entity's former index.
        /// </summary>
        public object Parameter;
        public ArrayList MenuItems;
        public string SourceWindowName;
        public string EntityType;
        public string SourceViewName;
        public enmWindowType SourceWindowType;
        public bool Insert;
        public bool OnParent;
        public ArrayList EntitiesGuid;
        /// <summary>
        /// Begin-event listeners set this to veto an add or remove, and RaiseBeginEvent reads it
        /// after each listener returns.
        /// </summary>
        public bool Cancel;
        public object Tag;

        #endregion Members

        #region Constructors

        public EntityEventArgs()
        {
        }

        #endregion Constructors
    }
}
