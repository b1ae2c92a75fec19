/*
 * Carries the source and target entity, property, attribute, value and address for a custom
 * editor. The constructor sets every field to an empty string rather than leaving it null, so
 * callers can read the fields without null checks.
 */
namespace ToolFramework
{
    public class CustomEditorInput
    {
        public string SourceEntityName;
        public string SourcePropertyName;
        public string SourcePropertyValue;
        public string EntityName;
        public string PropertyName;
        public string AttributeName;
        public string Value;
        public string Address;

        public CustomEditorInput()
        {
            SourceEntityName = "";
            SourcePropertyName = "";
            SourcePropertyValue = "";
            EntityName = "";
            PropertyName = "";
            AttributeName = "";
            Value = "";
            Address = "";
        }

    }
}
