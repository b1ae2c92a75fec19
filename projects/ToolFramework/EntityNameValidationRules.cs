/*
 * Flags that control which entity names are accepted; all four start as false.
 */
namespace ToolFramework
{
    public class EntityNameValidationRules
    {
        public bool m_bAllowOnlyAlphaNumeric;
        public bool m_bAllowSpace;
        public bool m_bAllowNameDuplication;
        public bool m_bAllowMaxLength;

        public EntityNameValidationRules()
        {
        }
    }
}
