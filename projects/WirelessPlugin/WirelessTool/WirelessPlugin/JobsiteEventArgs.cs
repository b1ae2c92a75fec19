using System;
namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Event data that lets a handler cancel a jobsite action. Cancel and CancelNavigation are
    /// separate flags that handlers set on their own.
    /// </summary>
    public class JobsiteEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="JobsiteEventArgs"/> is cancel.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [cancel navigation].
        /// </summary>
        /// <value><c>true</c> if [cancel navigation]; otherwise, <c>false</c>.</value>
        public bool CancelNavigation { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="JobsiteEventArgs"/> class.
        /// </summary>
        public JobsiteEventArgs()
        {
            // CancelNavigation is not set here and keeps the bool default of false.
            Cancel = false;
        }
    }
}
