/*
 * A read-only description of one property of an entity type: its property code, owning entity type
 * code, name, data type and property type, all fixed by the constructor.
 */
namespace ToolFramework
{
    public class PropertiesMetaData
    {
        public int EntityTypeCode
        {
            get { return iEntityTypeCode; }
        }
        
        public int PropertyCode
        {
            get { return iPropertyCode; }
        }
        
        public string PropertyName
        {
            get { return strPropertyName; }
        }

        public string DataType
        {
            get { return strDataType; }
        }

        public enmPropertyType PropertyType
        {
            get { return this.enmPropertyType; }
        }

        /// <summary>
        /// The first two parameters are the property code and then the entity type code, the
        /// reverse of the getters' order, so positional arguments must follow this signature.
        /// </summary>
        public PropertiesMetaData(int iPropertyCode, int iEntityTypeCode, string strPropertyName, string strDataType, enmPropertyType enmPropertyType)
        {
            this.iEntityTypeCode = iEntityTypeCode;
            this.iPropertyCode = iPropertyCode;
            this.strPropertyName = strPropertyName;
            this.strDataType = strDataType;
            this.enmPropertyType = enmPropertyType;
        }

        private int iPropertyCode;
        private string strPropertyName;
        private int iEntityTypeCode;
        private string strDataType;
        private enmPropertyType enmPropertyType;
    }
}
