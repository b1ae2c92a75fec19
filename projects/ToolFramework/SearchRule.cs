/*
 * Names a search rule and ties it to an entity type, editor, source view and property type and
 * name, all held as public fields.
 */
namespace ToolFramework
{
    public class SearchRule
    {
        public string m_strSearchRuleName;
        public int m_intEntityTypeCode;
        public string m_strEditor;
        public string m_strSourceView;
        public string m_strPropertyType; 
        public string m_strPropertyName;

         public SearchRule()
        {
        }

        /// <summary>
        /// The arguments are copied straight into the fields in order and are not validated; the
        /// parameterless constructor leaves the strings null and the type code 0.
        /// </summary>
        public SearchRule(
                            string  SearchRuleName,
                            int  EntityTypeCode ,  
                            string Editor ,    
                            string SourceView ,
                            string  PropertyType ,  
                            string PropertyName 
                            
            )
            {
                m_strSearchRuleName = SearchRuleName;
                m_intEntityTypeCode = EntityTypeCode;
                m_strEditor = Editor;
                m_strSourceView = SourceView;
                m_strPropertyType = PropertyType;
                m_strPropertyName = PropertyName;
             }

    }
}
