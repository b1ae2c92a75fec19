/*
 * Carries the node entity given at construction through a read-only property. Unlike the other
 * argument classes here, it does not derive from EventArgs.
 */
using ToolFramework;
namespace Honeywell.WirelessTool.PreCommView.Managers
{
    internal class SendProfileCompletedEventArgs
    {
        public SendProfileCompletedEventArgs(Entity currentNode)
        {
            m_nodecomplete = currentNode;
        }
        public Entity NodeCompleted
        {
            get
            {
                return m_nodecomplete;
            }
        }
        private Entity m_nodecomplete = null;
    }
}
