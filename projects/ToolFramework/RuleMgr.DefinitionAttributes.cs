using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ToolFramework
{
    /// <summary>
    /// While the entity manager reads a definition (EDL), the type is not registered yet; its
    /// properties' attributes (PropertyType, DefaultValue, AllowEdit ...) are then read from the
    /// definition files themselves (E ETC, PC/P/N, AC/A/N/V), as the entity manager reads them.
    /// </summary>
    public partial class RuleMgr
    {
        private Dictionary<string, string> m_objDefinitionAttributes;

        private string GetDefinitionAttribute(int nEntityTypeCode, string strProperty, string strAttribute)
        {
            if (m_objDefinitionAttributes == null)
            {
                m_objDefinitionAttributes = new Dictionary<string, string>();
                foreach (object objPath in m_objIToolInfrastructure.GetIConfigMgr().GetEDLFilesPath())
                {
                    string strPath = objPath.ToString();
                    byte[] arrDefinition = m_objRM == null ? null : m_objRM.GetObject(strPath.Substring(strPath.LastIndexOf('\\') + 1)) as byte[];
                    if (arrDefinition == null) continue;
                    XmlDocument objDefinition = new XmlDocument();
                    objDefinition.Load(new MemoryStream(arrDefinition));
                    XmlElement objE = objDefinition.DocumentElement;
                    foreach (XmlNode objA in objE.SelectNodes("PC/P/AC/A"))
                    {
                        string strKey = objE.GetAttribute("ETC").Trim() + "|" + objA.SelectSingleNode("../../N").InnerText.Trim() + "|" + objA.SelectSingleNode("N").InnerText.Trim();
                        m_objDefinitionAttributes[strKey] = objA.SelectSingleNode("V").InnerText.Trim();
                    }
                }
            }
            string strValue;
            return m_objDefinitionAttributes.TryGetValue(nEntityTypeCode + "|" + strProperty + "|" + strAttribute, out strValue) ? strValue : null;
        }
    }
}
