/*
 * A public field bag for one connection rule, linking source and destination entity types by
 * attribute name and value; it has no behavior.
 */
namespace ToolFramework
{
    public class ConnectionRules
    {
        public string m_strLevel;
        public int m_intCode ;
        public string m_strSourceAttrName;
        public string m_strSourceAttrValue;
        public string m_strDestAttrName;
        public string m_strDestAttrValue;
        public int m_intSourceTypeCode;
        public int m_intDestTypeCode;

        public ConnectionRules()
        {
        }
    }
}
