/*
 * Loads entity type definitions from XML that the resource manager holds as byte arrays, keeps
 * them as templates, and builds entity instances from XML instance files by cloning a matching
 * template and copying the parsed values onto it. Connect must run first to obtain the exception,
 * configuration and rule managers, and Localize must supply the resource manager before Initialize
 * reads any resource. Initialize reads every configured include file into shared property and
 * event collections keyed by path, then reads each EDL resource, whose IF elements pull those
 * shared collections into the entity. For each property, the rule manager's PropertyType decides
 * whether it goes to the framework or the plugin collection. The XML is walked by hand-written
 * recursive readers over XmlTextReader, each stopping on the end tag of its container so the
 * caller can continue from that position. Catch blocks report failures through the exception
 * manager and return false instead of rethrowing.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Resources;
using System.Globalization;
using System.Collections.Generic;

namespace ToolFramework
{
    /// <summary>
    /// Every collection field stays null until Initialize runs, so the lookups that walk a
    /// collection, ClearAll and Uninitialize throw a NullReferenceException if called before it.
    /// Initialize replaces all of them, so calling it again discards what was loaded earlier.
    /// </summary>
    [Serializable]
    public class EntityMgr : IEntityMgr, IMgr, ILocalizable, IHandler
    {
        #region Variables
        /// <summary>
        /// Entity type templates, one for each EDL resource that loads. GetEntity,
        /// GetEntityFromTypeCode, the child searches and CloneEntity search this collection;
        /// CloneEntity returns the result of Clone instead of the stored template.
        /// </summary>
        private EntityCollection m_objEntityCollection;
        /// <summary>
        /// Entities built from instance files by AddEntityInstance. Names stay unique here because
        /// IsDuplicateInstance rejects a second entity with the same Name.
        /// </summary>
        private EntityCollection m_objEntityInstanceCollection;
        /// <summary>
        /// Template holding nine framework properties, each set to Constants.EMPTY_STRING. It is
        /// built only when Initialize succeeds and is null otherwise.
        /// </summary>
        private Entity m_objDummyEntity;
        /// <summary>
        /// Include-file property collections keyed by the include path exactly as configured. An IF
        /// element in an EDL resource matches these keys without regard to case.
        /// </summary>
        private Hashtable m_objIncludePropertyColl;
        /// <summary>
        /// Event collections from include files, keyed and matched the same way as the property
        /// collections.
        /// </summary>
        private Hashtable m_objIncludeEventColl;
        /// <summary>
        /// Include paths from the configuration manager; each one is also the resource name that
        /// AddIncludeFile reads.
        /// </summary>
        private ArrayList m_arrIncludeFilePaths;
        /// <summary>
        /// EDL paths from the configuration manager; only the part after the last backslash is used
        /// as the resource name.
        /// </summary>
        private ArrayList m_arrEDLFilePaths;
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// Set by Localize. It supplies both the XML definitions, as byte arrays, and the localized
        /// strings for Localize attributes and event names, so it must be set before Initialize.
        /// </summary>
        private System.Resources.ResourceManager m_objRM;
        /// <summary>
        /// Obtained in Connect; the catch blocks in this class report through it instead of
        /// rethrowing.
        /// </summary>
        private IExceptionMgr m_objIExceptionMgr;
        private IToolInfrastructure m_objIToolInfrastructure;
        /// <summary>
        /// Rule manager from the plugin container. It answers ParentTypeCode, PropertyType,
        /// AllowPrint, AllowEdit and default-value queries by entity type code and property name.
        /// </summary>
        private IRuleMgr m_objIRuleMgr;
        private string m_strPluginName;
        /// <summary>
        /// Source name passed as the first argument of every HandleInfo call in this class.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// Maps the raw ETC attribute text of an entity element to the resource key given for its
        /// ET attribute. Keys are not normalized, so "07" and "7" are different entries.
        /// </summary>
        private Dictionary<string, string> m_objEntityCodeResxKeyMap;
        /// <summary>
        /// Maps an entity code joined with a localized event name to the same event name resolved
        /// for the en-US culture; it is filled by ReadEvent and read by GetEventName.
        /// </summary>
        private Dictionary<string, string> m_objEventDetails;
        #endregion
        //
        #region Constructor
        public EntityMgr()
        {
            // Only this name is set here; the collections are created in Initialize and the
            // managers are fetched in Connect.
            m_strFileName = "EntityMgr.cs";
        }
        #endregion

        /// <summary>
        /// Same reference that GetEntityCollection returns; null before Initialize.
        /// </summary>
        public  EntityCollection EntityCollection
        {
	        get
	        { 
                return this.m_objEntityCollection;
	        }
        }

        /// <summary>
        /// Private accessor for the instances. Outside code reaches them only through
        /// GetEntityInstance and CloneEntityInstance.
        /// </summary>
        private  EntityCollection EntityInstanceCollection
        {
            get
            {
                return this.m_objEntityInstanceCollection;
            }
        }

        #region IEntityMgr Implementation

        #region Get Methods
        public EntityCollection GetEntityCollection()
		{
			return m_objEntityCollection;
        }
        #endregion

        #region Initialize methods
        /// <summary>
        /// Builds all collections, loads the include files and then the EDL resources, and creates
        /// the dummy entity. Returns true only when every include file and every EDL resource
        /// loaded and at least one EDL path exists. It needs Connect for the managers and Localize
        /// for the resource manager.
        /// </summary>
        public bool Initialize()
        {
            bool bRetVal = false;
            string strMethodName = "Initialize";
            // Fresh collections replace any from an earlier call, so a repeated Initialize starts
            // from empty state and rebuilds everything.
            m_objEntityCollection = new EntityCollection();
            m_objEntityInstanceCollection = new EntityCollection();
            m_objIncludePropertyColl = new Hashtable();
            m_objIncludeEventColl = new Hashtable();
            m_objEntityCodeResxKeyMap = new Dictionary<string, string>();
            m_objEventDetails = new Dictionary<string, string>();
            // Both path lists come straight from the configuration manager; a null list would
            // throw on Count below.
            m_arrEDLFilePaths = m_objIToolInfrastructure.GetIConfigMgr().GetEDLFilesPath();
            m_arrIncludeFilePaths = m_objIToolInfrastructure.GetIConfigMgr().GetIncludeFilesPath();
            // Loading stops at the first include file that fails. Later include files are not
            // attempted, and EDL loading is skipped because bRetVal stays false.
            for (int i = 0; i < m_arrIncludeFilePaths.Count; i++)
            {
                bRetVal = AddIncludeFile(m_arrIncludeFilePaths[i].ToString());
                if (!bRetVal)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_arrIncludeFilePaths[i].ToString() + " Could not Load",
                        enmExceptionType.Info, "");
                    break;
                }
            }
            // With no include files the loop never sets bRetVal, so it is forced to true here to
            // let EDL loading proceed.
            if (m_arrIncludeFilePaths.Count == 0)
            {
                bRetVal = true;
            }
            if (bRetVal)
            {
                // At least one EDL path is required; an empty list is reported and makes
                // Initialize return false.
                if (m_arrEDLFilePaths.Count > 0)
                {
                    // Stops at the first EDL resource that fails, leaving the templates from
                    // earlier files in the collection.
                    for (int i = 0; i < m_arrEDLFilePaths.Count; i++)
                    {
                        bRetVal = AddEntity(m_arrEDLFilePaths[i].ToString());
                        if (!bRetVal)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                m_arrEDLFilePaths[i].ToString() + " Could not Load", enmExceptionType.Info, "");  
                            break;
                        }
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "No Edl File Found Load",
                        enmExceptionType.Info, "Check the path in Config file");
                    bRetVal = false;
                }
            }
            if (bRetVal)
            {
                // Built only on full success. GetDummyEntity hands out this same object on every
                // call, with these nine framework property names and empty values.
                m_objDummyEntity = new Entity();
                string[] arrPropertyNames = { "Name", "Id", "EntityType", "EntityTypeCode", "IsLoaded", "ParentId", "Image16", "Image32", "Index" };
                foreach (String strPropertyName in arrPropertyNames)
                {
                    Property objProperty = new Property();
                    objProperty.Name = strPropertyName;
                    objProperty.Value = Constants.EMPTY_STRING;
                    m_objDummyEntity.FrameworkPropertyCollection.Add(objProperty);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Empties the four collections through ClearAll and returns true whenever ClearAll does
        /// not throw. Initialize must have run first, because ClearAll dereferences the collections
        /// it created.
        /// </summary>
        public bool Uninitialize()
        {
            bool bRetVal = false;
            ClearAll();
            bRetVal = true;
            return bRetVal;
        }
        #endregion

        #region ExecuteTest
        public void ExecuteTest()
        {
        }
        #endregion

        #region Localize
        /// <summary>
        /// Localize method, for setting the culture to respective langauge
        /// </summary>
        /// <param name="objCultureInfo"></param>
        /// <param name="objRM"></param>
        public void Localize(CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            // Both arguments must be non-null; otherwise the call is ignored and earlier settings
            // stay. The culture is applied only to the calling thread, both for formatting and for
            // ResourceManager lookups that use the current UI culture.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
                System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }
        #endregion

        #region Connect
        /// <summary>
        /// function to connect to tool infrastructure
        /// </summary>
        /// <param name="objIToolInfrastructure"></param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // Connect must precede Initialize. It fetches the exception manager, plugin name and
            // rule manager once and keeps them for all later calls.
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_strPluginName = m_objIToolInfrastructure.GetIConfigMgr().GetPluginName();
            m_objIRuleMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Builds a template from one EDL resource and adds it only when parsing succeeded and
        /// produced at least one framework property.
        /// </summary>
        public bool AddEntity(string strEDLFilePath)
        {
            bool bRetVal = false;
            Entity objEntity = null;
            bRetVal = CreateEntityWithXMLTextReader(strEDLFilePath, ref objEntity);
            // A parse that reported success but left the entity with no framework properties is
            // still treated as a failure, and nothing is added.
            if (objEntity != null && objEntity.FrameworkPropertyCollection.Count == 0)
            {
                bRetVal = false;
            }
            if (bRetVal)
            {
                AddEntity(objEntity);        
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns the collection of all child entities of a specified paraent
        /// </summary>
        /// <param name="EntityTypeCode"></param>
        /// <returns>ArrayList</returns>
        public ArrayList GetChildCollection(string EntityTypeCode)
        {
            ArrayList arrValue = new ArrayList();

            // Each template is checked against the rule manager's ParentTypeCode. For example, a
            // template whose ParentTypeCode is "3,5" is returned for EntityTypeCode "3" and for
            // "5".
            for (int i = 0; i < EntityCollection.Count; i++)
            {
                string strParentTypeCode = null;
                strParentTypeCode = m_objIRuleMgr.GetPropertyValue(EntityCollection[i].EntityTypeCode, "ParentTypeCode");
                // A comma list is split and each part is compared exactly, so spaces around commas
                // stop a match. A null ParentTypeCode from the rule manager is skipped.
                if (strParentTypeCode == null)
                {
                    continue;
                }
                // If the list names the same code twice, the template is added twice, once for
                // each matching part.
                if (strParentTypeCode.Contains(","))
                {
                    foreach (string strValue in strParentTypeCode.Split(','))
                    {
                        if (strValue == EntityTypeCode)
                        {
                            arrValue.Add(EntityCollection[i]);
                        }
                    }
                }
                else
                {
                    // A single code must match the whole string exactly, with the same case.
                    if (strParentTypeCode == EntityTypeCode)
                    {
                        arrValue.Add(EntityCollection[i]);
                    }
                }

            }
            return arrValue;
        }

        /// <summary>
        /// Include File
        /// </summary>
        public bool AddIncludeFile(string strIncludeFilePath)
        {
            bool bRetVal = false;
            string strMethodName = "AddIncludeFile";
            try
            {
                PropertyCollection objPropertyColl = new PropertyCollection();
                EventCollection objEventColl = new EventCollection();
                // A null path returns false without a log entry.
                if (strIncludeFilePath != null)
                {
                    // The path is used as a resource name, and the resource must be a byte array.
                    // A missing resource makes GetObject return null and the MemoryStream
                    // constructor throw, which the catch turns into false.
                    System.IO.Stream objIncludeFile =
                        new MemoryStream((Byte[])m_objRM.GetObject(strIncludeFilePath));

                    XmlTextReader xtr = new XmlTextReader(objIncludeFile);
                    if (xtr != null)
                    {
                        xtr.Read();
                        while (!(xtr.NodeType == XmlNodeType.Element) || !(xtr.Name == "I"))
                        {
                            System.Threading.Thread.Sleep(0);
                            xtr.Read();
                        }
                        if (xtr.NodeType == XmlNodeType.Element && xtr.Name == "I")
                        {
                            xtr.Read();
                        }
                        if (!(xtr.NodeType == XmlNodeType.EndElement) || !(xtr.Name == "I"))
                        {
                            while (!(xtr.NodeType == XmlNodeType.EndElement) || !(xtr.Name == "I"))
                            {
                                // When a PC or EVC element is read, the reader is left on its
                                // closing tag and the loop continues from there. An element with
                                // any other name is stepped over with a single read.
                                if (xtr.NodeType == XmlNodeType.Element)
                                {
                                    switch (xtr.Name)
                                    {
                                        case Constants.PC_ELEMENT:
                                            // -1 is passed as the entity type code, so the
                                            // default-value lookups in ReadAttribute use -1 for
                                            // properties from include files.
                                            ReadProperty(xtr, objPropertyColl, -1);
                                            // The collection is stored under the include path.
                                            // Hashtable.Add throws on an existing key, so a second
                                            // PC element in one file, or the same path added
                                            // twice, ends in the catch and returns false.
                                            m_objIncludePropertyColl.Add(strIncludeFilePath, objPropertyColl);
                                            break;
                                        case Constants.EVC_ELEMENT:
                                            ReadEvent(xtr, objEventColl, -1);
                                            m_objIncludeEventColl.Add(strIncludeFilePath, objEventColl);
                                            break;
                                        default:
                                            xtr.Read();
                                            break;
                                    }
                                }
                                else
                                {
                                    xtr.Read();
                                }
                                System.Threading.Thread.Sleep(0);
                            }
                        }
                        if (xtr.NodeType == XmlNodeType.EndElement && xtr.Name == "I")
                        {
                            xtr.Close();
                        }
                    }
                    // Reaching this point means the XML was walked without an exception; bRetVal
                    // does not tell whether any PC or EVC element was found.
                    bRetVal = true;
                }
            }
            catch (Exception e)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e,
                    enmExceptionType.Info, e.StackTrace);
            }
            return bRetVal;
        }

        /// <summary>
        /// Load Properties ; for a given entity and given Inclue file
        /// </summary>
        /// <param name="strIncludeFile"></param>
        /// <param name="objPropColl"></param>
        /// <param name="nEntityTypeCode"></param>
        /// <returns></returns>
        public bool LoadProperties(string strIncludeFile, PropertyCollection objPropColl, int nEntityTypeCode)
        {
            bool bRetValue = false;

            // Reads from a file path, not from the resource manager, starting before the
            // document's first node. ReadProperty skips forward to the first P element and stops
            // at the first PC end tag.
            XmlTextReader xtr = new XmlTextReader(strIncludeFile);
            // A null XmlResolver keeps the reader from fetching external DTDs or entities.
            xtr.XmlResolver = null;
            if (xtr != null)
            {
                ReadProperty(xtr, objPropColl, nEntityTypeCode);
                // Errors inside ReadProperty, including a file that cannot be opened on the first
                // Read, are logged there and not returned, so this still returns true.
                bRetValue = true;
            }
            xtr.Close();
            return bRetValue;
        }

        /// <summary>
        /// Loads Attributes, of a given property and for a given entity and IncludeFile
        /// </summary>
        /// <param name="strIncludeFile"></param>
        /// <param name="objProp"></param>
        /// <param name="nEntityTypecode"></param>
        /// <returns></returns>
        public bool LoadAttribute(string strIncludeFile, Property objProp, int nEntityTypecode)
        {
            // Works like LoadProperties but for the attributes of one property. ReadAttribute
            // walks to the first A element, stops at the first AC end tag, and fills a still-empty
            // property value from the rule manager's default for nEntityTypecode.
            bool bRetVal = false;
            XmlTextReader objTextReader = new XmlTextReader(strIncludeFile);
            objTextReader.XmlResolver = null;

            if (objTextReader != null)
            {
                ReadAttribute(objTextReader, objProp, nEntityTypecode);
                bRetVal = true;
            }
            return bRetVal;
        }
        #endregion

        #region Clear Methods

        public void ClearAllEntities()
        {
            // Removes only the templates; the include collections, instances and the resx key map
            // stay.
            this.EntityCollection.Clear();
        }
        public void ClearAllEntityInstance()
        {
            this.EntityInstanceCollection.Clear();
        }
        /// <summary>
        /// Clears templates, instances and both include maps. The resx key map, the event name map
        /// and the dummy entity are left as they are.
        /// </summary>
        public void ClearAll()
        {
            m_objEntityCollection.Clear();
            m_objEntityInstanceCollection.Clear();
            m_objIncludePropertyColl.Clear();
            m_objIncludeEventColl.Clear();
        }
        #endregion

        #region Miscellaneous Methods

        #region Adding Methods

        /// <summary>
        /// Creating entityinstace object from instance edl file (EIE)
        /// Entity instance file name as input.
        /// </summary>
        /// <param name="strSourceFolder"></param>
        /// <param name="strDestinationFolder"></param>
        /// <param name="strInstanceFileName"></param>
        /// <returns></returns>
        public bool AddEntityInstance(string strSourceFolder, string strDestinationFolder, string strInstanceFileName)
        {
            // Reads one instance file from disk, builds an entity through ParseEntity, and stores
            // it unless an instance with the same Name already exists.
            bool bRetVal = false; 
            string strMethodName = "AddEntityInstance";
            Entity objEntity = new Entity();
            try
            {
                XmlTextReader xtr = new XmlTextReader(strInstanceFileName);
                xtr.XmlResolver = null;
                if (xtr != null)
                {
                    // The loop ends at an E end tag or at end of file. ParseEntity consumes each E
                    // element it is started on, including nested ones, and returns with the reader
                    // on that element's end tag.
                    while (!(xtr.NodeType == XmlNodeType.EndElement && xtr.Name == Constants.E_ELEMENT) && !xtr.EOF)
                    {
                        if (xtr.NodeType == XmlNodeType.Element)
                        {
                            string s = xtr.Name;
                            if (s != null)
                            {
                                if (s == Constants.E_ELEMENT)
                                {
                                    // ParseEntity may replace objEntity with a clone of a loaded
                                    // template, so Initialize must have loaded the templates
                                    // before instances are read.
                                    ParseEntity(xtr, ref objEntity);
                                }
                            }
                            // Moves past the E end tag that ParseEntity stopped on, or past any
                            // other element.
                            xtr.Read();
                        }
                        else
                        {
                            xtr.Read();
                        }
                    }
                    xtr.Close();
                    if (objEntity != null)
                    {
                        // Uniqueness is checked by Name only. A duplicate is reported as an error
                        // entry and the method returns false without storing it.
                        bRetVal = IsDuplicateInstance(objEntity);
                        if (!bRetVal)
                        {
                            EntityInstanceCollection.Add(objEntity);
                            bRetVal = true;
                        }
                        else
                        {
                            bRetVal = false;
                            if(m_objIExceptionMgr != null)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                    "Duplicate Entity Instance", enmExceptionType.Error, "No Help", "warning");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any XML or file error lands here and is logged, and the method returns false.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e,
                    enmExceptionType.Info, "No Help");
            }
            return bRetVal; 
        }
        #endregion
        #region Get Methods
        public Entity GetEntityFromTypeCode(int intEntityTypeCode)
        {
            Entity objEntity = null;
            // Codes of zero or less return null. Otherwise the first template with that code is
            // returned, and it is the stored template itself, not a copy.
            if (intEntityTypeCode > 0 )
            {
                if ( this.EntityCollection.Count > 0)
                {
                    for (int iCount = 0; iCount < this.EntityCollection.Count; iCount++)
                    {
                        if (this.EntityCollection[iCount].EntityTypeCode == intEntityTypeCode)
                        {
                            objEntity = this.EntityCollection[iCount];
                            break;
                        }
                    }
                }
            }
            return objEntity;
        }
        public Entity GetEntity(string stEntityType)
        {
            Entity objEntity = null;
            // Names equal to Constants.NULL_STRING or Constants.EMPTY_STRING return null without a
            // search. The match on EntityType is exact and case-sensitive, and the stored template
            // itself is returned.
            if ((stEntityType != Constants.NULL_STRING) && (stEntityType != Constants.EMPTY_STRING))
            {
                if (this.EntityCollection.Count > 0)
                {
                    for (int iCount = 0; iCount < this.EntityCollection.Count; iCount++)
                    {
                        if (this.EntityCollection[iCount].EntityType == stEntityType)
                        {
                            objEntity = this.EntityCollection[iCount];
                            break;
                        }
                    }
                }
            }
            return objEntity;
        }
        public Entity GetEntityInstance(string strName)
        {
            Entity objEntity = null;
            // Looks up an instance by exact Name. Because IsDuplicateInstance keeps names unique,
            // at most one instance can match.
            if ((strName != Constants.NULL_STRING) && (strName != Constants.EMPTY_STRING))
            {
                if (this.EntityInstanceCollection.Count > 0)
                {
                    for (int iCount = 0; iCount < this.EntityInstanceCollection.Count; iCount++)
                    {
                        if (this.EntityInstanceCollection[iCount].Name == strName)
                        {
                            objEntity = this.EntityInstanceCollection[iCount];
                            break;
                        }
                    }
                }
            }
            return objEntity;
        }
        #endregion
        #region Clone Methods

        public Entity CloneEntity(string strEntityType)
        {
            Entity objTempEntity = null;
            // Blank names return null. The lookup goes through EntityCollection.GetEntity rather
            // than this class's GetEntity, and the result of Clone is returned, or null when
            // nothing matched.
            if ((strEntityType != Constants.EMPTY_STRING) && (strEntityType != Constants.NULL_STRING))
            {
                Entity objEntity = m_objEntityCollection.GetEntity(strEntityType);
                if (objEntity != null)
                {
                    objTempEntity = (Entity)objEntity.Clone();
                }
            }
            return objTempEntity;
        }
        public Entity CloneEntityInstance(string strInstanceName)
        {
            Entity objTempEntity = null;
            // Same pattern for instances, which are found by Name through GetEntityInstance.
            if ((strInstanceName != Constants.EMPTY_STRING) && (strInstanceName != Constants.NULL_STRING))
            {
                Entity objEntity = this.GetEntityInstance(strInstanceName);
                if (objEntity != null)
                {
                    objTempEntity = (Entity)objEntity.Clone();
                }
            }
            return objTempEntity;
        }
        public Entity CloneEntity(int iEntityTypeCode)
        {
            Entity objTempEntity = null;
            // There is no guard on the code here. Whatever EntityCollection.GetEntityFromTypeCode
            // returns decides the result, and null from it gives null.
            Entity objEntity = m_objEntityCollection.GetEntityFromTypeCode(iEntityTypeCode);
            if (objEntity != null)
            {
                objTempEntity = (Entity)objEntity.Clone();
            }
            return objTempEntity;
        }
        #endregion
        #region Entity Methods
        /// <summary>
        /// Runs the same search as GetChildCollection but takes an entity and compares its
        /// EntityTypeCode as text. For an entity with code 12, a template whose ParentTypeCode is
        /// "4,12" is returned, while "4, 12" is not, because the parts are not trimmed. A null
        /// entity gives an empty list.
        /// </summary>
        public ArrayList GetAllChildEntityTypes(Entity objEntity)
        {
            ArrayList arrChildEntityTypes = new ArrayList();
            string strEntityTypeCode;
            if (objEntity != null)
            {
                strEntityTypeCode = objEntity.EntityTypeCode.ToString();
                if (EntityCollection != null)
                {
                    int iEntityCollCount = this.EntityCollection.Count;
                    for (int iCount = 0; iCount < iEntityCollCount; iCount++)
                    {
                        string strParentTypeCode = m_objIRuleMgr.GetPropertyValue(this.EntityCollection[iCount].EntityTypeCode,
                            "ParentTypeCode");
                        if (strParentTypeCode != null)
                        {
                            // Splitting text that has no comma returns a one-element array, so a
                            // single parent code needs no separate branch here.
                            string[] arrParentTypeCodes = strParentTypeCode.Split(',');
                            if (arrParentTypeCodes != null)
                            {
                                foreach (string str in arrParentTypeCodes)
                                {
                                    if (str == strEntityTypeCode)
                                    {
                                        arrChildEntityTypes.Add(this.EntityCollection[iCount]);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            return arrChildEntityTypes;
        }
        #endregion

        public Entity GetDummyEntity()
        {
            return m_objDummyEntity;
        }

        public string GetEntityResxKey(string strEntityTypeCode)
        {
            // Keys are the raw ETC attribute strings collected while the EDL resources were
            // loaded. An unknown code gives null, while a null argument makes ContainsKey throw.
            if (!m_objEntityCodeResxKeyMap.ContainsKey(strEntityTypeCode))
            {
                return null;
            }
            return m_objEntityCodeResxKeyMap[strEntityTypeCode];
        }

        public string GetEventName(int iEntityCode, string strLocalizedEventName)
        {
            // The key is built the same way as in ReadEvent: entity code followed by the localized
            // name. An unknown pair throws KeyNotFoundException instead of returning null.
            return m_objEventDetails[iEntityCode + strLocalizedEventName];
        }

        /// <summary>
        /// Finds the first template whose Name equals strEntityName and lets it fill objPropColl.
        /// Returns false when no template has that name or the entity reports no match.
        /// </summary>
        private bool GetPropertiesWithAttribute(string strEntityName, TFAttribute objTFAttr, ref PropertyCollection objPropColl)
        {
            bool bRetVal = false;
            int iFound = -1;
            for (int iCount = 0; iCount < m_objEntityCollection.Count; iCount++)
            {
                if (strEntityName == m_objEntityCollection[iCount].Name)
                {
                    iFound = iCount;
                    break;
                }
            }
            if (-1 != iFound)
            {
                if (m_objEntityCollection[iFound].GetPropertiesWithAttribute(objTFAttr, ref objPropColl))
                {
                    bRetVal = true;
                }
            }
            return bRetVal;
        }
        #endregion

        #region Helper methods

        private bool AddEntity(Entity objEntity)
        {
            bool bRetVal = false;
            int iEntityCode;
            // The collection's Add returns an index, and a negative value is taken as a rejection.
            iEntityCode = this.m_objEntityCollection.Add(objEntity);
            if (0 <= iEntityCode)
            {
                bRetVal = true;
            }
            return bRetVal;
        }

        private string GetEntityType(int EntityTypeCode)
        {
            string strRetValue = null;
            // Linear search; null when no template has the code.
            for (int count = 0; count < EntityCollection.Count; count++)
            {
                if (EntityCollection[count].EntityTypeCode == EntityTypeCode)
                {
                    strRetValue = EntityCollection[count].EntityType;
                    break;
                }
            }
            return strRetValue;
        }

        private int GetEntityTypeCode(string EntityType)
        {
            // -1 marks a type name that has no template.
            int intRetVal = -1;
            for (int count = 0; count < EntityCollection.Count; count++)
            {
                if (EntityCollection[count].EntityType == EntityType)
                {
                    intRetVal = EntityCollection[count].EntityTypeCode;

                    break;
                }
            }
            return intRetVal;
        }

        /// <summary>
        /// Checks whether all the include files are exists or not
        /// </summary>
        /// <param name="xmlIncludeNode"></param>
        /// <returns></returns>
        private bool CheckForIncludeFiles(XmlNode xmlIncludeNode)
        {
            // Validates the include-file entries of a configuration node and appends each existing
            // path to m_arrIncludeFilePaths. It relies on that list already existing, as it does
            // once Initialize has taken it from the configuration manager.
            bool bRetVal = true;
            string strMethodName = "CheckForIncludeFiles";
            if (!xmlIncludeNode.Equals(null))
            {
                XmlNodeList objXmlNodeList;
                objXmlNodeList = xmlIncludeNode.SelectNodes(Constants.INCLUDEFILE);
                if (objXmlNodeList != null)
                {
                    for (int i = 0; i < objXmlNodeList.Count; i++)
                    {
                        // An entry without the path attribute makes the result false, but the
                        // remaining entries are still checked.
                        if (objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH] != null)
                        {
                            // The first missing file logs a localized warning and a detailed entry
                            // and ends the check. Paths appended before it stay in the list.
                            if (!File.Exists(objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value))
                            {
                                bRetVal = false;
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("INSTALLATION_FILE_MISSING"),
                                    enmExceptionType.Warning, m_objRM.GetString("CHECK_CONFIG_CONFIG"));
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Installation failed due to required file missing" +
                                        objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value + "file missing",  enmExceptionType.Info,
                                        "Check the Configuration.Config file");
                                break;
                            }
                            else
                            {
                                m_arrIncludeFilePaths.Add(objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value);
                            }
                        }
                        else
                        {
                            bRetVal = false;
                        }
                    }
                }
                else
                {
                    bRetVal = false;
                }
            }
            else
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        private bool CheckForEDLFiles(XmlNode xmlEDLNode)
        {
            // Applies the same checks as CheckForIncludeFiles to EDL entries, appending to
            // m_arrEDLFilePaths.
            bool bRetVal = true;
            if (!xmlEDLNode.Equals(null))
            {
                string strMethodName = "CheckForEDLFiles";
                XmlNodeList objXmlNodeList;
                objXmlNodeList = xmlEDLNode.SelectNodes(Constants.EDLFILE);
                if (objXmlNodeList != null)
                {
                    for (int i = 0; i < objXmlNodeList.Count; i++)
                    {
                        if (objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH] != null)
                        {
                            if (!File.Exists(objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value))
                            {
                                bRetVal = false;
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("INSTALLATION_FILE_MISSING"),
                                    enmExceptionType.Warning, m_objRM.GetString("CHECK_CONFIG_CONFIG"));
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Installation failed due to required file missing" +
                                        objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value + "file missing",  enmExceptionType.Info,
                                        "Check the Configuration.Config file");
                                break;
                            }
                            else
                            {
                                m_arrEDLFilePaths.Add(objXmlNodeList.Item(i).Attributes[Constants.EDLFILE_PATH].Value);
                            }
                        }
                        else
                        {
                            bRetVal = false;
                        }
                    }
                }
                else
                {
                    bRetVal = false;
                }
            }
            else
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Recursive reader for the P elements of one PC element. Each call builds one Property,
        /// adds it, and calls itself for the next one, returning once the reader sits on the PC end
        /// tag, where the caller resumes. With three P elements the recursion is four calls deep.
        /// </summary>
        private void ReadProperty(System.Xml.XmlTextReader objTextReader, PropertyCollection objPropColl,
            int nEntityTypeCode)
        {
            string strMethodName = "ReadProperty";
            try
            {
                Property objProp = new Property();
                bool blnFound = false;

                // Skips nodes until a P start tag, or stops at the PC end tag, which means no
                // properties remain.
                while (!(objTextReader.NodeType == XmlNodeType.Element) || !(objTextReader.Name == Constants.P_ELEMENT))
                {
                    
                    if ((objTextReader.NodeType == XmlNodeType.EndElement) && (objTextReader.Name == Constants.PC_ELEMENT))
                    {
                        blnFound = true;
                        break;
                    }
                    objTextReader.Read();
                    System.Threading.Thread.Sleep(0);
                }
                if (!blnFound)
                {
                    // Reads the children of one P element until its end tag.
                    while (!(objTextReader.NodeType == XmlNodeType.EndElement) || !(objTextReader.Name == Constants.P_ELEMENT))
                    {
                        if (objTextReader.NodeType == XmlNodeType.Element)
                        {
                            switch (objTextReader.Name)
                            {
                                case Constants.N_ELEMENT:
                                    // ReadElementString leaves the reader past the end tag, and
                                    // the Read after the switch advances one node further.
                                    objProp.Name = objTextReader.ReadElementString();
                                    break;

                                case Constants.V_ELEMENT:
                                    // Values are trimmed, so whitespace around the text in the XML
                                    // is dropped.
                                    objProp.Value = objTextReader.ReadElementString();
                                    objProp.Value = objProp.Value.Trim();
                                    break;

                                case Constants.AC_ELEMENT:
                                    // Attributes are read into this property. If V comes after AC
                                    // in the XML, its value overwrites any default that
                                    // ReadAttribute filled in.
                                    ReadAttribute(objTextReader, objProp, nEntityTypeCode);
                                    break;
                            }
                            objTextReader.Read();
                        }
                        else
                        {
                            objTextReader.Read();
                        }
                        System.Threading.Thread.Sleep(0);
                    }
                    // With a null collection the XML is still walked, but the properties are
                    // discarded.
                    if (objPropColl != null)
                    {
                        objPropColl.Add(objProp);
                    }
                    ReadProperty(objTextReader, objPropColl, nEntityTypeCode);
                }
                else
                {
                    blnFound = false;
                }
            }
            catch (Exception e)
            {
                // An exception ends this call and, with it, the recursion. Properties added so far
                // stay in the collection, and the caller is not told.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e.ToString(),
                    enmExceptionType.Info, "Check the XML Property Reader");
            }
        }

        /// <summary>
        /// Recursive reader for the A elements of one AC element, mirroring ReadProperty. Each call
        /// reads one TFAttribute into objProp and recurses, and the chain stops on the AC end tag.
        /// </summary>
        private void ReadAttribute(System.Xml.XmlTextReader objTextReader, Property objProp, int nEntityTypeCode)
        {
            string strMethodName = "ReadAttribute";
            try
            {
                bool blnFound = false;
                // Both arguments must be non-null; otherwise nothing is read and the reader stays
                // where it was.
                if ((objTextReader != null) & (objProp != null))
                {
                    TFAttribute objAttr = new TFAttribute();

                    // Skips to the next A start tag, or stops at the AC end tag when no attributes
                    // remain.
                    while (!(objTextReader.NodeType == XmlNodeType.Element) || !(objTextReader.Name == Constants.A_ELEMENT))
                    {
                        
                        if ((objTextReader.NodeType == XmlNodeType.EndElement) && (objTextReader.Name == Constants.AC_ELEMENT))
                        {
                            blnFound = true;
                            break;
                        }
                        objTextReader.Read();
                        System.Threading.Thread.Sleep(0);
                    }
                    if (!blnFound )
                    {
                        blnFound = false;
                        String strValue;      
                        while (!(objTextReader.NodeType == XmlNodeType.EndElement) || !(objTextReader.Name == Constants.A_ELEMENT))
                        {
                            if (objTextReader.NodeType == XmlNodeType.Element)
                            {
                                switch (objTextReader.Name)
                                {
                                    case Constants.N_ELEMENT:
                                        objAttr.Name = objTextReader.ReadElementString();
                                        break;

                                    case Constants.V_ELEMENT:
                                        try
                                        {
                                            // When Localize equals Constants.STR_TRUE, the element
                                            // text is a resource key. ReadString returns that text
                                            // and leaves the reader at the end of the element's
                                            // content.
                                            if (objTextReader.GetAttribute("Localize") != null)
                                            {
                                                if (objTextReader.GetAttribute("Localize") == Constants.STR_TRUE)
                                                {
                                                    strValue = objTextReader.ReadString();
                                                    try
                                                    {
                                                        // GetString returns null for an unknown key in an
                                                        // existing resource set. The raw key is used then.
                                                        objAttr.Value = m_objRM.GetString(strValue);
                                                        if (objAttr.Value == null)
                                                        {
                                                            objAttr.Value = strValue;
                                                            m_objIToolInfrastructure.AddMissingResxKey(strValue);
                                                        }
                                                    }
                                                    catch (MissingManifestResourceException)
                                                    {
                                                        objAttr.Value = strValue;
                                                        m_objIToolInfrastructure.AddMissingResxKey(strValue);
                                                    }
                                                }
                                                else
                                                    objAttr.Value = objTextReader.ReadElementString();
                                            }
                                            else
                                            {
                                                objAttr.Value = objTextReader.ReadElementString();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Any other failure is logged, and the value is then
                                            // read as plain element text.
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                                "Problem while loading Attribute: " + ex, enmExceptionType.Info,
                                                "Compile with culture again");
                                            objAttr.Value = objTextReader.ReadElementString();
                                        }
                                        
                                        // Localized and plain values alike are trimmed before the
                                        // attribute is stored.
                                        objAttr.Value = objAttr.Value.Trim();
                                        break;
                                }
                                objTextReader.Read();
                            }
                            else
                            {
                                objTextReader.Read();
                            }
                            System.Threading.Thread.Sleep(0);
                        }
                        objProp.TFAttrCollection.Add(objAttr);
                        bool bRetVal = objProp.SetAttributeValue(objAttr.Name, objAttr.Value);
                        if (!bRetVal)
                        {
                            objProp.TFAttrCollection.Add(objAttr);
                        }
                        // While the property still has no value, the rule manager's default-value
                        // attribute for this entity type code and property name fills it. This
                        // runs after each attribute, so a default can be set before V is read.
                        if (objProp.Value == Constants.EMPTY_STRING || objProp.Value == null)
                        {
                            string strDefaultValue = null;
                            strDefaultValue = m_objIRuleMgr.GetAttributeValue(nEntityTypeCode, objProp.Name, Constants.ATTR_DEFAULTVALUE);
                            objProp.Value = strDefaultValue;
                        }
                        // Recurses for the next A element. An exception anywhere ends the chain,
                        // and the attributes read so far are kept.
                        ReadAttribute(objTextReader, objProp, nEntityTypeCode);
                    }
                }
            }
            catch (Exception e)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e, enmExceptionType.Info, "No Help");
            }
        }

        /// <summary>
        /// Builds one entity template from an EDL resource. It reads the E element's ETC and ET
        /// attributes and its localization keys, collects the entity's own properties and events
        /// plus the include collections its IF elements name, then sorts the properties into
        /// framework or plugin collections by the rule manager's PropertyType. Returns false on
        /// invalid codes, unknown property types or any exception.
        /// </summary>
        private bool CreateEntityWithXMLTextReader(string strEDLFilePath, ref Entity objEntity)
        {
            bool bRetVal = true;
            string strMethodName = "CreateEntityWithXMLTextReader";
            EventCollection objEventColl = new EventCollection();
            PropertyCollection objPropColl = new PropertyCollection();
            string strIncludePropertyKeys = null;
            string strIncludeEventKeys = null;
            try
            {
                // Only the name after the last backslash is the resource name; for example
                // "edl\Task.edl" becomes "Task.edl". A path without a backslash is used whole,
                // because LastIndexOf returns -1.
                strEDLFilePath = strEDLFilePath.Substring(strEDLFilePath.LastIndexOf('\\') + 1);
                System.IO.Stream objEDLFile = new MemoryStream((Byte[])m_objRM.GetObject(strEDLFilePath));
                XmlTextReader objXmlReader = new XmlTextReader(objEDLFile);
                objEntity = new Entity();
                if (objXmlReader != null)
                {
                    // Walks the resource until the E end tag. The child readers stop on their own
                    // container end tags, so the Read below moves past them.
                    while (!(objXmlReader.NodeType == XmlNodeType.EndElement) || !(objXmlReader.Name == Constants.E_ELEMENT))
                    {
                        // This test checks only the name; the loop condition already excludes the
                        // E end tag, so it fires on the E start tag.
                        if (objXmlReader.Name == Constants.E_ELEMENT)
                        {
                            #region E element
                            string strEntityTypeCode = objXmlReader.GetAttribute("ETC");
                            string strEntityType = objXmlReader.GetAttribute("ET");

                            try
                            {

                                string[] arrAttributesToLocalize = null;
                                string[] arrResxKeysForAttributes = null;

                                string strAttributesToLocalize = objXmlReader.GetAttribute("AttributesToLocalize");
                                string strResxKeysForAttributes = objXmlReader.GetAttribute("KeysToLocalize");
                                
                                if (strAttributesToLocalize != null)
                                {
                                    // Both lists are split on commas and Constants.CHAR_SEMICOLON
                                    // and are paired by position. For AttributesToLocalize
                                    // "Name,ET" and KeysToLocalize "K1,K2", the ETC value is
                                    // mapped to "K2".
                                    arrAttributesToLocalize = strAttributesToLocalize.Split(new Char[] { ',', Constants.CHAR_SEMICOLON });
                                }

                                if (strResxKeysForAttributes != null)
                                {
                                    arrResxKeysForAttributes = strResxKeysForAttributes.Split(new Char[] { ',', Constants.CHAR_SEMICOLON });
                                }

                                if ((arrAttributesToLocalize != null) && (arrResxKeysForAttributes != null))
                                {
                                    for (int iAttribute = 0; iAttribute < arrAttributesToLocalize.Length; iAttribute++)
                                    {
                                        if ("ET" == arrAttributesToLocalize[iAttribute])
                                        {
                                            // A second entity with the same ETC text makes
                                            // Dictionary.Add throw, and a shorter key list throws
                                            // IndexOutOfRangeException. Both are logged by the
                                            // catch below, and loading goes on.
                                            m_objEntityCodeResxKeyMap.Add(strEntityTypeCode, arrResxKeysForAttributes[iAttribute]);
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                m_objIExceptionMgr.HandleInfo (m_strFileName, strMethodName, e, 
                                    enmExceptionType.Info, Constants.EMPTY_STRING);
                            }

                            // Both attributes must be present and non-empty; otherwise the file is
                            // reported and the loop is left with false.
                            if ((strEntityTypeCode != null) && (strEntityType != null) && (strEntityTypeCode != Constants.EMPTY_STRING) &&
                                (strEntityType != Constants.EMPTY_STRING))
                            {
                                Property objPropertyEntityTypeCode = new Property();
                                objPropertyEntityTypeCode.Name = "EntityTypeCode";
                                Property objEntityProp = new Property();
                                objEntityProp.Name = Constants.ENTITY_TYPE;
                                objEntityProp.Value = strEntityType;
                                try
                                {
                                    // Parsing and reformatting normalizes the code, so ETC "007"
                                    // is stored as "7". A non-numeric code throws before either
                                    // property is added, is logged, and ends the loop with false.
                                    objPropertyEntityTypeCode.Value = Int32.Parse(strEntityTypeCode).ToString();
                                    objEntity.FrameworkPropertyCollection.Add(objPropertyEntityTypeCode);
                                    objEntity.FrameworkPropertyCollection.Add(objEntityProp);
                                }
                                catch (Exception e)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e, 
                                        enmExceptionType.Info, "Check the edl file");
                                    bRetVal = false;
                                    // Breaking out skips the rest of the file, but the steps after
                                    // the loop still run on whatever was collected.
                                    break;
                                }
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo
                                    (m_strFileName, strMethodName, "Invalid Entity Type Code/EntityType for Entity:" +
                                    strEDLFilePath, enmExceptionType.Info, "Check the edl file");
                                bRetVal = false;
                                break;
                            }
                            #endregion
                        }
                        if (objXmlReader.NodeType == XmlNodeType.Element)
                        {
                            string strElementName = objXmlReader.Name;
                            switch (strElementName)
                            {
                                case "IF" :
                                    #region IF Element
                                    // The first attribute of IF is taken as the include name,
                                    // whatever the attribute is called.
                                    objXmlReader.MoveToFirstAttribute();
                                    if (objXmlReader.Value != null)
                                    {
                                        if (Constants.EMPTY_STRING != objXmlReader.Value)
                                        {
                                            IDictionaryEnumerator objDictEnumerator = m_objIncludePropertyColl.GetEnumerator();
                                            if (objDictEnumerator != null)
                                            {
                                                while (objDictEnumerator.MoveNext())
                                                {
                                                    // Matching ignores case, but the stored key is the
                                                    // one appended, so the exact-case lookups below find
                                                    // it. Each match is appended with a leading comma,
                                                    // for example ",inc1,inc2".
                                                    if(((string)objDictEnumerator.Key).ToUpper() == objXmlReader.Value.ToUpper())
                                                    {
                                                        strIncludePropertyKeys = strIncludePropertyKeys + "," + (string)objDictEnumerator.Key;
                                                    }
                                                }
                                            }

                                            objDictEnumerator = m_objIncludeEventColl.GetEnumerator();
                                            if (objDictEnumerator != null)
                                            {
                                                while (objDictEnumerator.MoveNext())
                                                {
                                                    if (((string)objDictEnumerator.Key).ToUpper() == objXmlReader.Value.ToUpper())
                                                    {
                                                        strIncludeEventKeys = strIncludeEventKeys + "," + (string)objDictEnumerator.Key;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    break;
                                case Constants.PC_ELEMENT:
                                    // Properties go into a local collection and are sorted into
                                    // framework or plugin only after the whole file has been read.
                                    ReadProperty(objXmlReader, objPropColl, objEntity.EntityTypeCode);
                                    break;
                                case Constants.EVC_ELEMENT:
                                    ReadEvent(objXmlReader, objEventColl, objEntity.EntityTypeCode);
                                    break;
                            }
                            // Moves past the node where a child reader stopped, such as a PC or
                            // EVC end tag, or off the IF attribute that MoveToFirstAttribute
                            // selected.
                            objXmlReader.Read();
                        }
                        else
                        {
                            objXmlReader.Read();
                        }
                        System.Threading.Thread.Sleep(0);
                    }

                    if (objXmlReader.NodeType == XmlNodeType.EndElement && objXmlReader.Name == Constants.E_ELEMENT)
                    {
                        objXmlReader.Close();
                    }
                    if (strIncludePropertyKeys != null && Constants.EMPTY_STRING != strIncludePropertyKeys)
                    {
                        // Drops the leading comma, so ",A,B" becomes "A,B". A two-character string
                        // keeps its comma; Split then yields an empty first part, which finds no
                        // collection in the Hashtable and is skipped.
                        if (strIncludePropertyKeys.Length > 2)
                        {
                            strIncludePropertyKeys = strIncludePropertyKeys.Remove(0, 1);
                        }
                    }
                    if (strIncludeEventKeys != null && Constants.EMPTY_STRING != strIncludeEventKeys )
                    {
                        if (strIncludeEventKeys.Length > 2)
                        {
                            strIncludeEventKeys = strIncludeEventKeys.Remove(0, 1);
                        }
                    }

                    if (objPropColl != null && objEntity != null)
                    {
                        if (strIncludePropertyKeys != null)
                        {
                            string[] arrIncludePropKeys = strIncludePropertyKeys.Split(',');
                             
                            for (int j = 0; j < arrIncludePropKeys.Length; j++)
                            {
                                if (arrIncludePropKeys[j] != null)
                                {
                                    // Include collections are looked up with the exact stored key;
                                    // a key with no collection yields null and is skipped.
                                    PropertyCollection objIncldPropColl = (PropertyCollection)m_objIncludePropertyColl[arrIncludePropKeys[j]];
                                    if (objIncldPropColl != null)
                                    {
                                        // Include properties are processed before the entity's own
                                        // properties, so they are added to the entity's
                                        // collections first.
                                        int iEntityTypeCode = objEntity.EntityTypeCode;
                                        for (int count = 0; count < objIncldPropColl.Count; count++)
                                        {
                                            /****
                                             * Checking property's AllowPrint & AllowEdit in .edl file
                                             * if AllowPrint is not defined for a property then it uses AllowEdit flag to 
                                             * set Allow Print flag.
                                             * ***/
                                            string strPrintFlag = m_objIRuleMgr.GetAttributeValue(iEntityTypeCode, objIncldPropColl[count].Name, "AllowPrint");
                                            // Only a non-null AllowPrint is examined. Any value
                                            // other than true or false, in any case, is replaced
                                            // from AllowEdit: an AllowEdit equal to
                                            // Constants.STR_TRUE after lowering gives "true", any
                                            // other non-null value gives "false", and a null
                                            // AllowEdit changes nothing.
                                            if (strPrintFlag != null)
                                            {
                                                strPrintFlag = strPrintFlag.ToLower();
                                                if (!(strPrintFlag == "true" || strPrintFlag == "false"))
                                                {
                                                    //we need to set the allowprint flag using the allowedit.

                                                    string strEditFlag = m_objIRuleMgr.GetAttributeValue(iEntityTypeCode, objIncldPropColl[count].Name, "AllowEdit");
                                                    if (strEditFlag != null)
                                                    {
                                                        strEditFlag = strEditFlag.ToLower();
                                                        if (strEditFlag == Constants.STR_TRUE)
                                                        {
                                                            //enable allowprint flag.
                                                            m_objIRuleMgr.SetAttributeValue(iEntityTypeCode, objIncldPropColl[count].Name, "AllowPrint", "true");
                                                        }
                                                        else
                                                        {
                                                            //disable allowprint flag.
                                                            m_objIRuleMgr.SetAttributeValue(iEntityTypeCode, objIncldPropColl[count].Name, "AllowPrint", "false");
                                                        }
                                                    }
                                                }
                                            }

                                            string strPropertyType = m_objIRuleMgr.GetAttributeValue(iEntityTypeCode,
                                                objIncldPropColl[count].Name, Constants.ATTR_PROPERTYTYPE);
                                            // PropertyType "1" sends an include property to the
                                            // plugin collection and "0" to the framework one. Any
                                            // other value, including null, is logged, sets false,
                                            // and stops the rest of this include collection, while
                                            // later include collections are still processed.
                                            if (strPropertyType == "1")
                                            {
                                                objEntity.PluginPropertyCollection.Add(objIncldPropColl[count]);
                                            }
                                            else if (strPropertyType == "0")
                                            {
                                                objEntity.FrameworkPropertyCollection.Add(objIncldPropColl[count]);
                                            }
                                            else
                                            {
                                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Property Type for Entity TypeCode:" +
                                                    objEntity.EntityTypeCode + " Property Name:" + objIncldPropColl[count].Name , 
                                                    enmExceptionType.Info, "Check the RDL file");
                                                bRetVal = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (strIncludeEventKeys != null)
                        {
                            string[] arrIncludeEvents = strIncludeEventKeys.Split(',');
                            for (int j = 0; j < arrIncludeEvents.Length; j++)
                            {
                                if (arrIncludeEvents[j] != null)
                                {
                                    EventCollection objIncldEventColl = (EventCollection)m_objIncludeEventColl[arrIncludeEvents[j]];
                                    if (objIncldEventColl != null)
                                    {
                                        for (int count = 0; count < objIncldEventColl.Count; count++)
                                        {
                                            // Include events of type Plugin go to the plugin
                                            // collection and all others to the framework one. The
                                            // entity's own events below are tested for Framework
                                            // instead, so a type that is neither lands on opposite
                                            // sides in the two loops.
                                            if(objIncldEventColl[count].Type == enmType.Plugin)
                                            {
                                                objEntity.PluginEventCollection.Add(objIncldEventColl[count]);
                                            }
                                            else
                                            {
                                                objEntity.FrameworkEventCollection.Add(objIncldEventColl[count]);
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // The entity's own properties follow the same AllowPrint and PropertyType
                        // rules, keyed by this entity's type code. An invalid type stops the
                        // remaining own properties, but the events are still added afterwards.
                        int entityCode = objEntity.EntityTypeCode;
                        for (int count = 0; count < objPropColl.Count; count++)
                        {
                            /****
                             * Checking property's AllowPrint & AllowEdit in .edl file
                             * if AllowPrint is not defined for a property then it uses AllowEdit flag to 
                             * set Allow Print flag.
                             * ***/
                            string strPrintFlag = m_objIRuleMgr.GetAttributeValue(entityCode, objPropColl[count].Name, "AllowPrint");
                            if (strPrintFlag != null)
                            {
                                strPrintFlag = strPrintFlag.ToLower();
                                if (!(strPrintFlag == "true" || strPrintFlag == "false"))
                                {
                                    //we need to set the allowprint flag using the allowedit.

                                    string strEditFlag = m_objIRuleMgr.GetAttributeValue(entityCode, objPropColl[count].Name, "AllowEdit");
                                    if (strEditFlag != null)
                                    {
                                        strEditFlag = strEditFlag.ToLower();
                                        if (strEditFlag == Constants.STR_TRUE)
                                        {
                                            //enable allowprint flag.
                                            m_objIRuleMgr.SetAttributeValue(entityCode, objPropColl[count].Name, "AllowPrint", "true");
                                        }
                                        else
                                        {
                                            //disable allowprint flag.
                                            m_objIRuleMgr.SetAttributeValue(entityCode, objPropColl[count].Name, "AllowPrint", "false");
                                        }
                                    }
                                }
                            }

                            string strPropertyType = m_objIRuleMgr.GetAttributeValue(entityCode, objPropColl[count].Name, 
                                Constants.ATTR_PROPERTYTYPE);
                            if (strPropertyType == "0")
                            {
                                objEntity.FrameworkPropertyCollection.Add(objPropColl[count]);
                            }
                            else if (strPropertyType == "1")
                            {
                                objEntity.PluginPropertyCollection.Add(objPropColl[count]);
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid Property Type for Entity TypeCode:" + entityCode + "Property Name"
                                    + objPropColl[count].Name, enmExceptionType.Info, "Check the RDL file");
                                bRetVal = false;
                                break;
                            }
                        }

                        #region Adding Events(temporary )

                        for (int count = 0; count < objEventColl.Count; count++)
                        {
                            if (objEventColl[count].Type == enmType.Framework)
                            {
                                objEntity.FrameworkEventCollection.Add(objEventColl[count]);
                            }
                            else
                            {
                                objEntity.PluginEventCollection.Add(objEventColl[count]);
                            }
                        }

                        #endregion

                    }
                }
            }
            catch(Exception e)
            {
                // Any exception, including a missing or non-byte-array resource, is logged and
                // gives false. objEntity keeps whatever was built so far, and stays null if the
                // failure came before it was created.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e, 
                    enmExceptionType.Info, e.StackTrace);
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// Reads every EV element of one EVC element in a single pass, adding each Event when its
        /// EV end tag is reached, then calls itself once more. That second call finds the reader
        /// already on the EVC end tag and returns, so the recursion is two calls deep however many
        /// events there are.
        /// </summary>
        private void ReadEvent(System.Xml.XmlTextReader objTextReader, EventCollection objEventColl, int iEntityCode)
        {
            string strMethodName = "ReadEvent";
            try
            {
                if (objTextReader != null)
                {
                    Event objEvent = null;
                    bool blnFound = false;
                    // Skips to the first EV start tag, or stops at the EVC end tag when the
                    // container is empty.
                    while (!(objTextReader.NodeType == XmlNodeType.Element) || !(objTextReader.Name == Constants.EV_ELEMENT))
                    {
                        if ((objTextReader.NodeType == XmlNodeType.EndElement) && (objTextReader.Name == Constants.EVC_ELEMENT))
                        {

                            blnFound = true;

                            break;
                        }
                        objTextReader.Read();
                        System.Threading.Thread.Sleep(0);
                    }
                    if (!blnFound)
                    {
                        blnFound = false;
                        // Unlike ReadProperty, this loop runs to the EVC end tag, so every event
                        // in the container is handled here.
                        while (!(objTextReader.NodeType == XmlNodeType.EndElement) || !(objTextReader.Name == Constants.EVC_ELEMENT))
                        {
                            if (objTextReader.NodeType == XmlNodeType.Element)
                            {
                                switch (objTextReader.Name)
                                {
                                    case Constants.EV_ELEMENT:
                                        // A new Event is started at each EV start tag. The value
                                        // cases below check objEvent, so their values are ignored
                                        // when no EV start tag has been seen yet.
                                        objEvent = new Event();
                                        break;

                                    case Constants.N_ELEMENT:
                                        try
                                        {
                                            if (objTextReader.GetAttribute("Localize") != null)
                                            {
                                                if (objTextReader.GetAttribute("Localize") == Constants.STR_TRUE)
                                                {
                                                    string strValue = objTextReader.ReadString();
                                                    string strLocalizedEventName = null;
                                                    string strNonLocalizedEventName = null;
                                                    try
                                                    {
                                                        // The localized name comes from the current UI
                                                        // culture set by Localize, and the second lookup
                                                        // fixes the culture to en-US. GetEventName later
                                                        // maps the first name back to the second through
                                                        // m_objEventDetails.
                                                        strLocalizedEventName = m_objRM.GetString(strValue);
                                                        strNonLocalizedEventName = m_objRM.GetString(strValue,
                                                            new CultureInfo("en-US"));
                                                    
                                                        if(objEvent != null)
                                                            objEvent.Name = strLocalizedEventName;
                                                    }
                                                    catch (MissingManifestResourceException)
                                                    {
                                                        objEvent.Name = strValue;
                                                        m_objIToolInfrastructure.AddMissingResxKey(strValue);
                                                    }
                                                    
                                                    // The key is the entity code followed by the
                                                    // localized name, so entity 12 with "Save" gives
                                                    // "12Save". The same key twice makes Dictionary.Add
                                                    // throw, and the catch below logs it.
                                                    m_objEventDetails.Add(iEntityCode + strLocalizedEventName, strNonLocalizedEventName);
                                                }
                                                else if (objEvent != null)
                                                {
                                                    objEvent.Name = objTextReader.ReadString();
                                                }
                                            }
                                            else if (objEvent != null)
                                            {
                                                objEvent.Name = objTextReader.ReadString();
                                            }
                                            break;
                                        }
                                        catch (Exception e)
                                        {
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                                "Problem while loading Event: " + e, enmExceptionType.Info,
                                                "Compile with culture again");
                                            objEvent.Name = objTextReader.ReadString();
                                            break;
                                        }
                                    case Constants.EC_ELEMENT:
                                        {
                                            string s = objTextReader.ReadString();
                                            if ((objEvent != null) && (s != null) && (Constants.EMPTY_STRING != s))
                                            {
                                                // Event codes must be integer text. Otherwise
                                                // Convert.ToInt32 throws, which ends the whole read
                                                // through the outer catch.
                                                objEvent.EventCode = System.Convert.ToInt32(s);
                                            }
                                            break;
                                        }
                                    case Constants.T_ELEMENT:
                                        {
                                            string s = objTextReader.ReadString();
                                            if ((objEvent != null) && (s != null) && (Constants.EMPTY_STRING != s))
                                            {
                                                // T and S text must name members of enmType and
                                                // enmEventState. Enum.Parse is case-sensitive in
                                                // this form, and an unknown name throws into the
                                                // outer catch.
                                                objEvent.Type = (enmType)(Enum.Parse(typeof(enmType), s));
                                            }
                                            break;
                                        }
                                    case Constants.S_ELEMENT:
                                        {
                                            string s = objTextReader.ReadString();
                                            if ((objEvent != null) && (s != null) && (Constants.EMPTY_STRING != s))
                                            {
                                                objEvent.State = (enmEventState)(Enum.Parse(typeof(enmEventState), s));
                                            }
                                            break;
                                        }
                                    case Constants.AC_ELEMENT:
                                        {
                                            string s = objTextReader.ReadString();
                                            if ((objEvent != null) && (s != null) && (Constants.EMPTY_STRING != s))
                                            {
                                                // Inside an event, the Constants.AC_ELEMENT element
                                                // holds boolean text for AccessControl rather than a
                                                // list of attributes. Convert.ToBoolean accepts true
                                                // or false in any case.
                                                objEvent.AccessControl = System.Convert.ToBoolean(s);
                                            }
                                            break;
                                        }
                                    case Constants.GN_ELEMENT:
                                        {
                                            string s = objTextReader.ReadString();
                                            if ((objEvent != null) && (s != null) && (Constants.EMPTY_STRING != s))
                                            {
                                                objEvent.GroupName = s;
                                            }
                                            break;
                                        }
                                }
                                objTextReader.Read();
                            }
                            else if (objTextReader.NodeType == XmlNodeType.EndElement && objTextReader.Name == Constants.EV_ELEMENT)
                            {
                                // The event is added when its EV end tag is reached; a null
                                // collection discards it.
                                if (objEventColl != null)
                                {
                                    objEventColl.Add(objEvent);
                                }
                                objTextReader.Read();
                            }
                            else
                            {
                                objTextReader.Read();
                            }
                            System.Threading.Thread.Sleep(0);
                        }
                        // blnFound is still false after the loop, so the second call always
                        // happens and returns at once from the EVC end tag.
                        if (!blnFound)
                        {
                            blnFound = false;
                            ReadEvent(objTextReader, objEventColl, iEntityCode);
                        }
                        else
                        {
                            blnFound = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the read. Events already added are kept, and the event in
                // progress is lost.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, e.ToString(), 
                    enmExceptionType.Info, "No Help", "warning");
            }
        }

        /// <summary>
        /// Parses one E element of an instance file, starting on its start tag and returning on its
        /// end tag. Properties come first; at EC the entity is replaced by a clone of the template
        /// found through its EntityTypeCode property, and the parsed values and attributes are
        /// copied onto that clone. Each nested E inside EC is parsed recursively into a child
        /// entity.
        /// </summary>
        private bool ParseEntity(System.Xml.XmlTextReader objXmlReader, ref Entity objEntity)
        {
            bool bRetVal = true;
            string strMethodName = "ParseEntity";
            EventCollection objEventColl = new EventCollection();
            PropertyCollection objPropertyCollection = new PropertyCollection();
            // A null reader or entity returns true without reading anything.
            if (objXmlReader != null && objEntity != null)
            {
                while (!(objXmlReader.NodeType == XmlNodeType.EndElement
                    && objXmlReader.Name == Constants.E_ELEMENT) && !objXmlReader.EOF)
                {
                    if (objXmlReader.NodeType == XmlNodeType.Element)
                    {
                        switch (objXmlReader.Name)
                        {
                            case Constants.PC_ELEMENT:
                                ReadProperty(objXmlReader, objPropertyCollection, objEntity.EntityTypeCode);
                                break;

                            case Constants.EC_ELEMENT:
                                // The template is chosen from the properties read so far, so PC
                                // must come before EC in the file. With no properties or no
                                // matching template, objEntity stays as passed in and still
                                // receives the children.
                                if (objPropertyCollection.Count > 0)
                                {
                                    string strEntityTypeCode = objPropertyCollection.GetPropertyValue("EntityTypeCode");
                                    if (strEntityTypeCode != Constants.NULL_STRING &&
                                        strEntityTypeCode != Constants.EMPTY_STRING)
                                    {
                                        Entity objNewEntity = this.EntityCollection.GetEntity(strEntityTypeCode);
                                        if (objNewEntity != null)
                                        {
                                            // Assigning through the ref parameter makes the
                                            // caller's variable point at the clone.
                                            objEntity = (Entity)objNewEntity.Clone();
                                            for (int iCount = 0; iCount < objPropertyCollection.Count;
                                                iCount++)
                                            {
                                                string strPropertyType = m_objIRuleMgr.GetAttributeValue(objEntity.EntityTypeCode, objPropertyCollection[iCount].Name,
                                                        Constants.ATTR_PROPERTYTYPE);
                                                
                                                // Each parsed value and its attributes are written
                                                // by property name into the clone's framework or
                                                // plugin collection, chosen by the rule manager's
                                                // PropertyType for the clone's type code.
                                                if (strPropertyType == "0")
                                                {
                                                    objEntity.FrameworkPropertyCollection.SetPropertyValue(objPropertyCollection[iCount].Name, objPropertyCollection[iCount].Value);
                                                    for (int j = 0; j < objPropertyCollection[iCount].TFAttrCollection.Count; j++)
                                                    {
                                                        objEntity.FrameworkPropertyCollection.SetAttributeValue(objPropertyCollection[iCount].Name, objPropertyCollection[iCount].TFAttrCollection[j].Name, objPropertyCollection[iCount].TFAttrCollection[j].Value);
                                                    }

                                                }
                                                else if (strPropertyType == "1")
                                                {
                                                    objEntity.PluginPropertyCollection.SetPropertyValue(objPropertyCollection[iCount].Name, objPropertyCollection[iCount].Value);
                                                    for (int j = 0; j < objPropertyCollection[iCount].TFAttrCollection.Count; j++)
                                                    {
                                                        objEntity.PluginPropertyCollection.SetAttributeValue(objPropertyCollection[iCount].Name, objPropertyCollection[iCount].TFAttrCollection[j].Name, objPropertyCollection[iCount].TFAttrCollection[j].Value);
                                                    }
                                                }
                                                else
                                                {
                                                    // An unknown type is logged, makes the result false
                                                    // and stops copying; the remaining parsed properties
                                                    // are not applied.
                                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Invalid PropertyType For Entity Type Code:" +
                                                        objEntity.EntityTypeCode + " Property Name:" + objPropertyCollection[iCount].Name, 
                                                        enmExceptionType.Info, "Check RDL File");
                                                    bRetVal = false;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // Reads up to the EC end tag. Each nested E start tag is parsed by
                                // a recursive call into a new Entity that is added to
                                // objEntity.EntityCollection, so instance trees can nest to any
                                // depth.
                                while (!(objXmlReader.NodeType == XmlNodeType.EndElement
                                    && objXmlReader.Name == Constants.EC_ELEMENT) && !objXmlReader.EOF)
                                {
                                    if (objXmlReader.NodeType == XmlNodeType.Element)
                                    {
                                        string s = objXmlReader.Name;
                                        if (s != null)
                                        {
                                            if (s == Constants.E_ELEMENT)
                                            {
                                                Entity objNewEntity = new Entity();
                                                ParseEntity(objXmlReader, ref objNewEntity);
                                                objEntity.EntityCollection.Add(objNewEntity);
                                            }

                                        }
                                        // After the recursive call the reader sits on the child's
                                        // E end tag, and this Read moves past it.
                                        objXmlReader.Read();
                                    }
                                    else
                                    {
                                        objXmlReader.Read();
                                    }
                                }
                                break;
                        }
                    }
                    // Advances after every node, including past the EC end tag that the case above
                    // stopped on.
                    objXmlReader.Read();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Compares Name only. A null entity or an empty instance collection gives false.
        /// </summary>
        private bool IsDuplicateInstance(Entity objEntity)
        {
            bool bRetVal = false;
            if (objEntity != null)
            {
                if( this.EntityInstanceCollection.Count > 0)
                {
                    for(int iCount = 0; iCount < this.EntityInstanceCollection.Count; iCount++)
                    {
                        if(this.EntityInstanceCollection[iCount].Name == objEntity.Name)
                        {
                            bRetVal = true;
                            break;
                        }
                    }
                }
            }
            return bRetVal;
        }
        
        public void EventHandler(Object sender, EntityEventArgs args)
        {

        }

        #endregion
    }
}
