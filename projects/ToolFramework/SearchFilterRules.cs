using System;

namespace ToolFramework
{
    /// <summary>
    /// Display and filter options for search, with the entity type code where a search starts.
    /// </summary>
    public class SearchFilterRules
    {
        /// <summary>
        /// entity Type code to be displayed on left panel
        /// </summary>
        public int m_intDisplayEntityTypeCode;
        public string m_strDisplayLevel;
        public string m_strPropertyFilterOption;
        public string m_strAttributeFilterOption;
        public int m_intSearchStartEntityTypeCode;

        public SearchFilterRules()
        {
        }
    }
}
