/*
 * Display options for images: scaling is off by default, captions are on, and AllowClose is an
 * auto-property that starts false.
 */
namespace ToolFramework
{
    public class ImageSettings
    {
        bool allowScale;
        bool allowCaption = true;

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
        public bool AllowClose
        {
            get;
            set;
        }
    }
}
