/*
 * Holds options for drawing connections, with defaults of captions allowed, a device boundary of
 * 15 and an offset of 5 between lines.
 */
namespace ToolFramework
{
    public class ConnectionSettings
    {
        bool allowCaption = true;
        /// <summary>
        /// The setters store any value, including zero or negative ones; no range is enforced.
        /// </summary>
        double deviceBoundary = 15;
        double offsetBetweenLines = 5;

        public bool AllowCaption
        {
            get
            {
                return this.allowCaption;
            }
            set
            {
                this.allowCaption = value;
            }
        }
        public double DeviceBoundary
        {
            get
            {
                return this.deviceBoundary;
            }
            set
            {
                this.deviceBoundary = value;
            }
        }
        public double OffsetBetweenLines
        {
            get
            {
                return this.offsetBetweenLines;
            }
            set
            {
                this.offsetBetweenLines = value;
            }
        }
       
    }
}
