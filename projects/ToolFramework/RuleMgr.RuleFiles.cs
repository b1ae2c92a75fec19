using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace ToolFramework
{
    /// <summary>
    /// The rule files (RDL) the configuration names (RDLFiles/RDLFile Path), read as the entity
    /// definitions are: the resource of the file's name, else that file in the program's folder.
    /// A rule file is &lt;RDL&gt; holding one element per rule, named by its class (EditorRules,
    /// SearchRule, SearchFilterRules); each attribute sets the field of that name less its
    /// m_str/m_int/m_b prefix, e.g. &lt;EditorRules EntityTypeCode="3" Action="Double Click"
    /// SourceView="Diagram" Editor="Graphical" Features="AllowSearch,AllowZoom" /&gt;.
    /// </summary>
    public partial class RuleMgr
    {
        private readonly ArrayList m_arrSearchRules = new ArrayList();

        /// <summary>
        /// Reads every rule file; a file that cannot be read, or a rule with an unknown
        /// attribute or a value of the wrong type, is reported and left out.
        /// </summary>
        private void ReadRuleFiles()
        {
            ArrayList arrRDLFiles = m_objIToolInfrastructure.GetIConfigMgr().GetRDLFileInfo();
            for (int i = 0; arrRDLFiles != null && i < arrRDLFiles.Count; i++)
            {
                string strPath = ((RDLFiles)arrRDLFiles[i]).strFilePath;
                strPath = strPath.Substring(strPath.LastIndexOf('\\') + 1);
                XmlDocument objRDL = new XmlDocument();
                try
                {
                    objRDL.Load(new MemoryStream((byte[])m_objRM.GetObject(strPath)));
                }
                catch (Exception objException)
                {
                    m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("RuleMgr.cs", "ReadRuleFiles", strPath + " could not be read: " + objException.Message, enmExceptionType.Error, "Check the rule file");
                    continue;
                }
                foreach (XmlNode objNode in objRDL.DocumentElement.ChildNodes)
                {
                    XmlElement objElement = objNode as XmlElement;
                    if (objElement == null)
                    {
                        continue;
                    }
                    switch (objElement.Name)
                    {
                        case "EditorRules":
                            AddRule(m_arrEditorRules, objElement, typeof(EditorRules), strPath);
                            break;
                        case "SearchRule":
                            AddRule(m_arrSearchRules, objElement, typeof(SearchRule), strPath);
                            break;
                        case "SearchFilterRules":
                            AddRule(m_arrSearchFilterRules, objElement, typeof(SearchFilterRules), strPath);
                            break;
                        default:
                            m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("RuleMgr.cs", "ReadRuleFiles", strPath + ": unknown rule " + objElement.Name, enmExceptionType.Error, "Check the rule file");
                            break;
                    }
                }
            }
        }

        private void AddRule(ArrayList arrRules, XmlElement objElement, Type objType, string strPath)
        {
            object objRule = Activator.CreateInstance(objType);
            foreach (XmlAttribute objAttribute in objElement.Attributes)
            {
                FieldInfo objField = Array.Find(objType.GetFields(), f => Regex.Replace(f.Name, "^m_(str|int|b)", "") == objAttribute.Name);
                try
                {
                    objField.SetValue(objRule, Convert.ChangeType(objAttribute.Value, objField.FieldType, CultureInfo.InvariantCulture));
                }
                catch (Exception)
                {
                    m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("RuleMgr.cs", "ReadRuleFiles", strPath + ": " + objElement.Name + " " + objAttribute.Name + "=\"" + objAttribute.Value + "\" is not valid", enmExceptionType.Error, "Check the rule file");
                    return;
                }
            }
            arrRules.Add(objRule);
        }
    }
}
