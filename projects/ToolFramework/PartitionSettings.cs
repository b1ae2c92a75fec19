/*
 * Display options for partitions, with scaling, captions and area display all on by default; the
 * setters store values without checks.
 */
namespace ToolFramework
{
    public class PartitionSettings
    {
        bool allowScale = true;
        bool allowCaption = true;
        bool allowAreaDisplay=true;

        public bool AllowScale
        { 
            get
            {
                return this.allowScale;
            }
            set
            {
                this.allowScale = value;
            }
        }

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

        public bool AllowAreaDisplay
        {
            get
            {
                return this.allowAreaDisplay;
            }
            set
            {
                this.allowAreaDisplay = value;
            }
        }

        /// <summary>
        /// Unlike the other options, this auto-property starts false because it has no initializer.
        /// </summary>
        public bool AllowClose
        {
            get;
            set;
        }
    }
}
