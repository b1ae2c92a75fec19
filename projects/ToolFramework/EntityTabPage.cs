/*
 * Pairs a tab's entity with its subscribed event names; the multiple editor keeps one instance in
 * each tab page's Tag.
 */
using System.Collections;

namespace ToolFramework
{
    public class EntityTabPage
    {
        private Entity m_objEntity;
        /// <summary>
        /// Null until assigned, so readers check for null before use.
        /// </summary>
        private ArrayList m_objArrLstEventsSubscribed;

        #region Public properties
        public Entity EntityTag
        {
            get { return m_objEntity; }
            set { m_objEntity = value; }
        }
       
        public System.Collections.ArrayList SubscribedEvents
        {
            get { return m_objArrLstEventsSubscribed; }
            set { m_objArrLstEventsSubscribed = value; }
        }
        #endregion
    }
}
