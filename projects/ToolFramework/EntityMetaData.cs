/*
 * Describes an entity type by its code, name and allowed parent type codes, all set once in the
 * constructor and exposed through getters only.
 */
using System.Collections.Generic;

namespace ToolFramework
{
    public class EntityMetaData
    {
        public int EntityTypeCode
        {
            get { return iEntityTypeCode; }
        }
        
        public IList<int> ParentEntityTypeCodes
        {
            get { return iParentEntityTypeCodes; }
        }

        public string EntityType
        {
            get { return strEntityType; }
        }

        public EntityMetaData(int iEntityTypeCode, IList<int> iParentEntityTypeCodes, string strEntityType)
        {
            this.iEntityTypeCode = iEntityTypeCode;
            // The parent list is kept by reference, so later changes by the caller show through
            // ParentEntityTypeCodes, and readers can change it too unless the list is read-only.
            this.iParentEntityTypeCodes = iParentEntityTypeCodes;
            this.strEntityType = strEntityType;
        }

        private int iEntityTypeCode;
        private IList<int> iParentEntityTypeCodes;
        private string strEntityType;
    }
}
