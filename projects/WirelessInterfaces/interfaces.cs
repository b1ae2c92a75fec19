/*
 * Delegate types for data-received and communication-error event handlers.
 */
using System;



namespace Honeywell.WirelessTool.WirelessInterfaces
{
    public delegate void DataReceivedEventHandler(Object sender, DataReceivedEventArgs e);

    public delegate void CommErrorEventHandler(Object sender, CommErrorEventArgs e);

}
