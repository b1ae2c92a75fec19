/*
 * Answers rule queries for entity types by reading their template entities from the entity
 * manager, and keeps the rule lists read at initialisation. Connect must come before Initialize,
 * which refuses to run without the infrastructure and otherwise calls ReadRuleFiles. The lookups
 * scan the rule lists in order and return the first match. Parent and child checks rely on the
 * ParentTypeCode property of the child type's template.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace ToolFramework
{
    /// <summary>
    /// The plug-in's rules. Property values and attributes of entity types, and which types may
    /// be children of which, come from the entity definitions (EDL). Editor, search and search
    /// filter rules come from the rule files (RDL, RuleMgr.RuleFiles.cs); enumeration, connection and
    /// naming rules are not read: those lists stay empty.
    /// </summary>
    public partial class RuleMgr : IRuleMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        /// <summary>
        /// Handed out by reference through the getters, so callers share these lists with this
        /// manager and see entries added later.
        /// </summary>
        private readonly ArrayList m_arrSearchFilterRules = new ArrayList();
        private readonly ArrayList m_arrEnumerationRules = new ArrayList();
        private readonly ArrayList m_arrConnectionRules = new ArrayList();
        private readonly ArrayList m_arrEditorRules = new ArrayList();

        /// <summary>
        /// Must be called before Initialize, since every template lookup goes through this
        /// infrastructure.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        public System.Collections.ArrayList GetSearchFilterRules() { return m_arrSearchFilterRules; }

        public System.Collections.ArrayList GetEnumerationRules() { return m_arrEnumerationRules; }

        public System.Collections.ArrayList GetConnectionRules() { return m_arrConnectionRules; }

        public string ResolveDisplayFormat(Entity objEntity, string strPropertyName) { return null; }

        /// <summary>A property of an entity type, as its definition (EDL) gives it.</summary>
        public string GetPropertyValue(int nEntityTypeCode, string strProperty)
        {
            // Null when the manager is not connected, the entity manager is absent, or it returns
            // no template for the code.
            Entity objTemplate = GetTemplate(nEntityTypeCode);
            return objTemplate == null ? null : objTemplate.GetPropertyValue(strProperty);
        }

        /// <summary>An attribute of a property of an entity type, as its definition gives it.</summary>
        public string GetAttributeValue(int nEntityTypeCode, string strProperty, string strAttribute)
        {
            Entity objTemplate = GetTemplate(nEntityTypeCode);
            // Without a template, the value is looked up in the definitions through
            // GetDefinitionAttribute.
            return objTemplate == null ? GetDefinitionAttribute(nEntityTypeCode, strProperty, strAttribute) : objTemplate.GetAttributeValue(strProperty, strAttribute);
        }

        public System.Collections.ArrayList GetEditorRules() { return m_arrEditorRules; }

        public System.Collections.Generic.IList<SearchRule> GetSearchRules() { return default(System.Collections.Generic.IList<SearchRule>); }

        /// <summary>The editor rule of an entity type for an action in a view.</summary>
        public bool GetEditorRuleForEntity(int nEntityTypeCode, string strAction, string strViewName, ref EditorRules objEditorRules)
        {
            // Type code, action and view must all be equal. The first match in list order is
            // returned through the ref argument; with no match, objEditorRules keeps what the
            // caller passed.
            foreach (EditorRules objRule in m_arrEditorRules)
            {
                if (objRule.m_intEntityTypeCode == nEntityTypeCode && objRule.m_strAction == strAction && objRule.m_strSourceView == strViewName)
                {
                    objEditorRules = objRule;
                    return true;
                }
            }
            return false;
        }

        public System.Collections.Generic.IList<SearchRule> GetSearchRule(string strViewName, enmWindowType enmWindowType) { return default(System.Collections.Generic.IList<SearchRule>); }

        /// <summary>The search rule of an entity type in a view (a rule names no window type).</summary>
        public SearchRule GetSearchRule(int iEntityTypeCode, string strViewName, enmWindowType enmWindowType)
        {
            // The first rule in list order with this type and view wins, and enmWindowType plays
            // no part; null when none matches.
            foreach (SearchRule objRule in m_arrSearchRules)
            {
                if (objRule.m_intEntityTypeCode == iEntityTypeCode && objRule.m_strSourceView == strViewName)
                {
                    return objRule;
                }
            }
            return null;
        }

        public bool GetEnumerationRules(int nEntityTypeCode, string strSourcePropertyName, string strSourcePropertyValue, ref string[] strDependentPropertyName, ref string[] strDependentPropertyValue) { return false; }

        public void GenerateEntityIdentity(string PrjId, string ParentId, string EntityType, bool IsCopied, string CopiedName, bool RetainName, ref string EntityName, ref string Id, ref int GroupId, ref int ParentLevelId) {  }

        public void GenerateEntityIdentity(Entity objProject, ref Entity objEntity, bool HastoPersistInfo, bool RetainCopiedName) {  }

        public bool IsValidValue(Entity objEntity, string strPropertyName, string strValue) { return false; }

        public System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, string strViewName, enmWindowType enmWindowType, bool bContextEvents, bool bAddChild, bool bPasteOnParent) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, EditorRules objEditorRule, bool bContextEvents, bool bAddChild, bool bPasteOnParent) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, Entity objParentEntity, string strViewName, enmWindowType enmWindowType, bool bContextEvents, bool bAddChild, bool bContextWithRespectToParent) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetAddChildContextMenu(Entity objSelectedEntity, EditorRules objEditorRule) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetAddChildContextMenu(Entity objSelectedEntity, EditorRules objEditorRule, EditorRules objParentRule) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetEntityEventsContextMenu(Entity objSelectedEntity, EditorRules objEditorRule) { return default(System.Collections.ArrayList); }

        public System.Collections.ArrayList GetEditContextMenu(Entity objSelectedEntity, string strWindowName, EditorRules objEditorRule, bool bPasteOnParent) { return default(System.Collections.ArrayList); }

        public MaxChild CanAddTypeCode(Entity objParentEntity, int ChildEntityTypeCode)
        {
            MaxChild objMaxChild = new MaxChild();
            // Only CanAdd is set. A null parent, or a child type whose ParentTypeCode does not
            // list the parent's code, gives false.
            objMaxChild.CanAdd = objParentEntity != null && IsParentType(ChildEntityTypeCode, objParentEntity.EntityTypeCode);
            return objMaxChild;
        }

        public bool IsEntityNameValid(Entity objEntity, string strName) { return false; }

        public string HandleReferenceAndCustomEditor(Entity objEntity, string strPropertyName,ref string strReferenceID) { return null; }

        /// <summary>A child type may sit under the types its definition names in ParentTypeCode (a comma list).</summary>
        public bool IsValidChild(Entity objChildEntity, Entity objParentEntity)
        {
            // The check uses only the two type codes, so any pair of entities of allowed types
            // passes.
            return objChildEntity != null && objParentEntity != null && IsParentType(objChildEntity.EntityTypeCode, objParentEntity.EntityTypeCode);
        }

        public bool GetPropertiesWithAttribute(Entity objEntity, TFAttribute objAttribute, ref PropertyCollection objPropCol) { return false; }

        /// <summary>The first editor rule of the entity's type in a view (a rule names no window type).</summary>
        public EditorRules GetEditorRuleForEntity(Entity objEntity, string strViewName, enmWindowType enmWindowType)
        {
            foreach (EditorRules objRule in m_arrEditorRules)
            {
                // A null entity never matches, so the whole list is scanned and null is returned.
                if (objEntity != null && objRule.m_intEntityTypeCode == objEntity.EntityTypeCode && objRule.m_strSourceView == strViewName)
                {
                    return objRule;
                }
            }
            return null;
        }

        public bool IsAlphaNumeric(string strToCheck)
        {
            // Only ASCII letters and digits pass, and null or empty gives false. For example,
            // "Tank01" is true, while "Tank 01" and "Tänk" are false.
            return !string.IsNullOrEmpty(strToCheck) && System.Text.RegularExpressions.Regex.IsMatch(strToCheck, "^[A-Za-z0-9]+$");
        }

        public string GetEntityNameCode(string strName) { return null; }

        public bool SetAttributeValue(int nEntityTypeCode, string strPropertyName, string strAttributeName, string strAttributeValue)
        {
            Entity objTemplate = GetTemplate(nEntityTypeCode);
            // False when no template exists; otherwise the template's own result is returned.
            return objTemplate != null && objTemplate.SetAttributeValue(strPropertyName, strAttributeName, strAttributeValue);
        }

        public string GetEntityInfoInTextForPrint(Entity objEntity) { return null; }

        public EntityNameValidationRules GetEntityNameValidationRules() { return new EntityNameValidationRules(); }

        public string GetEditorsOfEntity(int nEntityTypeCode) { return null; }

        public string GetEntityType(string strMenuDisplayText) { return null; }

        public System.Collections.ArrayList getFrameworkEvtCode() { return default(System.Collections.ArrayList); }

        public System.Collections.Hashtable getEntityTypeCode_EntityEvts() { return default(System.Collections.Hashtable); }

        public System.Collections.Hashtable getPropValueChanges() { return default(System.Collections.Hashtable); }

        public System.Collections.Hashtable getPluginEvents() { return default(System.Collections.Hashtable); }

        public enmBlockType GetBlockType(string EntityType) { return default(enmBlockType); }

        public string GetColor(string EntityType) { return null; }

        public string GetEOIdent(string EntityType) { return null; }

        public string GetRefProperty(string EntityType) { return null; }

        public System.Array GetSimRules() { return default(System.Array); }

        public string GetPathRuleMaxChild(string strPathRuleProperty) { return null; }

        public System.Collections.Hashtable GetEntityTypeAndCount(string strParentGuid, string strSelectedEntityGuid, string strSelectedCorner) { return default(System.Collections.Hashtable); }

        public bool IsRelationValid(System.Collections.Hashtable objHashEntityTypes, string strPathRuleMaxChild) { return false; }

        public TrendDisplayInfo GetTrendRule(string strAssociatedElement) { return default(TrendDisplayInfo); }

        public System.Collections.Hashtable GetTrendRules() { return default(System.Collections.Hashtable); }

        public bool Initialize()
        {
            // Without Connect first, the rule files are not read and the lists stay as they were;
            // false reports the failed initialisation.
            if (m_objIToolInfrastructure == null)
            {
                return false;
            }
            ReadRuleFiles();
            return true;
        }

        public bool Uninitialize() { return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Both arguments must be non-null; otherwise the previous culture and resources are
            // kept.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) {  }

        private Entity GetTemplate(int nEntityTypeCode)
        {
            if (m_objIToolInfrastructure == null)
            {
                return null;
            }
            // Fetched on each call rather than cached, so the entity manager of the current
            // plug-in container is used.
            IEntityMgr objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
            return objIEntityMgr == null ? null : objIEntityMgr.GetEntityFromTypeCode(nEntityTypeCode);
        }

        private bool IsParentType(int nChildTypeCode, int nParentTypeCode)
        {
            // The child's template lists allowed parent codes as a comma list. With "3, 7" and
            // parent code 7, the split gives "3" and " 7"; the trimmed "7" matches, so the result
            // is true.
            string strParentTypeCodes = GetPropertyValue(nChildTypeCode, "ParentTypeCode");
            if (strParentTypeCodes == null)
            {
                // A type with no template, or none naming ParentTypeCode, may not be a child of
                // anything.
                return false;
            }
            foreach (string strCode in strParentTypeCodes.Split(','))
            {
                // Codes are compared as text, so an entry such as "07" never equals 7.
                if (strCode.Trim() == nParentTypeCode.ToString())
                {
                    return true;
                }
            }
            return false;
        }
    }
}
