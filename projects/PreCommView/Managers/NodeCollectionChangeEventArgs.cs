/*
 * Event data that carries one node entity, set once in the constructor and exposed read-only; it
 * holds whatever was passed, null included.
 */
using System;
using ToolFramework;
namespace Honeywell.WirelessTool.PreCommView.Managers
{
    internal class NodeCollectionChangeEventArgs : EventArgs
    {
        public NodeCollectionChangeEventArgs(Entity onEntity)
        {
            m_Node = onEntity;
        }
        public Entity NodeEntity
        {
            get
            {
                return m_Node;
            }
        }
        private Entity m_Node = null;
    }
}
