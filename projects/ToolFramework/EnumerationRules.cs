/*
 * Links a source property value to a dependent property value for one entity type, using public
 * fields filled by the five-argument constructor or set directly.
 */
namespace ToolFramework
{
    public class EnumerationRules
    {
        public int m_intEntityTypeCode;
        public string m_strSourcePropertyName;
        public string m_strSourcePropertyValue;
        public string m_strDependentPropertyName;
        public string m_strDependentPropertyValue;

        public EnumerationRules()
        {
        }

        #region Public Constructor
        /// <summary>
        /// The arguments map one-to-one onto the fields in the same order; nothing is validated,
        /// and the parameterless constructor leaves the strings null and the type code 0.
        /// </summary>
        public EnumerationRules(
                            int EntityTypeCode ,
                            string SourcePropertyName,
                            string SourcePropertyValue,
                            string DependentPropertyName,
                            string DependentPropertyValue) 
        {
            m_intEntityTypeCode = EntityTypeCode;
            m_strSourcePropertyName = SourcePropertyName;
            m_strSourcePropertyValue = SourcePropertyValue;
            m_strDependentPropertyName = DependentPropertyName;
            m_strDependentPropertyValue = DependentPropertyValue;

        }
        #endregion
    }
}
