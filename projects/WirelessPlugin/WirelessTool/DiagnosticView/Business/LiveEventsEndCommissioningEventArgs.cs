/*
 * An empty event-argument type: raising the event passes no data beyond the notification itself.
 */
using System;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    public class LiveEventsEndCommissioningEventArgs : EventArgs
    {

    }
}
