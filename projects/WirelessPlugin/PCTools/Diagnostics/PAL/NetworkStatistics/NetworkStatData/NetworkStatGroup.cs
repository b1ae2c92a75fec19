/*
 * Pairs a header string with any FrameworkElement shown as that group's content.
 */
using System.Windows;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public sealed class NetworkStatGroup
    {
        public string Header { get; set; }
        public FrameworkElement Content { get; set; }
    }
}
