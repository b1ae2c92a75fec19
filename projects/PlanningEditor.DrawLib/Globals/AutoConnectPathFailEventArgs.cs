using System;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Raised by AutoConnection when no path around the shapes joins a connection's two ends.
    /// </summary>
    public class AutoConnectPathFailEventArgs : EventArgs
    {
        public AutoConnectPathFailEventArgs(string connectionID, string source, string destination)
        {
            this.ConnectionID = connectionID;
            this.Source = source;
            this.Destination = destination;
        }

        public string ConnectionID { get; private set; }

        public string Source { get; private set; }

        public string Destination { get; private set; }
    }
}
