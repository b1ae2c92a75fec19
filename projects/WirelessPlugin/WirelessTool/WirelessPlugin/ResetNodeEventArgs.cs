/*
 * Carries a serial number string and an EResult value as event arguments, both in public mutable
 * fields.
 */
using System;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public class ResetNodeEventArgs : EventArgs
    {
        public String strSerialNo;
        public EResult Result;
    }
}
