/*
 * Plain data describing how an entity type is shown: its type code, selection flag, children text
 * and display name, with constant defaults when built empty.
 */
namespace ToolFramework
{
    public class ViewInfo
    {
        public int EntityTypeCode;
        public bool Selected;
        public string Children = Constants.DEFAULT_CHILDREN;
        public string DisplayName = Constants.EMPTY_STRING;

        public ViewInfo()
        {
        }

        public ViewInfo(int iEntityTypeCode, string strChildren, string strDisplayName)
        {
            this.EntityTypeCode = iEntityTypeCode;
            this.Children = strChildren;
            this.DisplayName = strDisplayName;
        }
    }
}
