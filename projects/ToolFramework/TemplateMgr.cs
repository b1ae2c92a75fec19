using System;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Xml;
using System.Threading;

//********************************************************************************************
// Description      :
// This file is a template manager file to order the project according to the
// specification present in the xml.
//********************************************************************************************
namespace ToolFramework
{
	public class TemplateMgr : ITemplateMgr, IMgr, ILocalizable, IHandler
	{
		//Data Member(s)         
		//Variable that defines the culture info
		private CultureInfo m_objCultureInfo; 
		//Resource manager for localization
		private ResourceManager m_objRM;
		private IToolInfrastructure m_objIToolInfrastructure;
		private IConfigMgr m_objIConfigMgr;
		private IPluginContainer m_objIPluginContainer;
		private IProjectMgr m_objIProjectMgr;		
		private IExceptionMgr m_objIExceptionMgr;
		private IRuleMgr m_objIRulesMgr;
		Entity m_objEntity;                
		private string m_strFileName; // for Error Handling.
		//RootEntity Type Code read from the configuration
		private int m_intRootEntityTypeCode;
        private string m_strTemplateXMLFile;
		private bool m_bStatus;
		#region constructor
		public TemplateMgr()
		{            
			m_strFileName = "TemplateMgr.cs";
		}
		#endregion

		#region Public Methods
		//<summary>
		//This method returns the entity for the specified entity type
		//</summary>
		//<returns> Entity</returns>
		//<param name="intEntityTypeCode"> Entity Type Code of the entity</param>
		//<param name="ProjectId"> ProjectId of the entity</param>
		//<param name="ParentId"> Parent ID of the entity</param>
		//************************************************************
		public Entity CloneEntity(int intEntityTypeCode, string ProjectId, string ParentId)
		{
			Entity objEntityClone = null;
			EntityCollection objCollection = new EntityCollection();
			// Takes the first entity of the requested type found anywhere in the loaded template,
			// searching recursively. The template itself is never handed out, only a clone of it.
			objCollection = m_objEntity.GetEntityCollection(intEntityTypeCode, true);
			if(objCollection.Count > 0)
			{
				objEntityClone = (Entity)objCollection[0].Clone();				
			}
            // Null when the template holds no entity of this type; the caller must handle that, as
            // no error is reported.
            if (objEntityClone != null)
            {
                // A clone of the root type becomes the project root before its ids are assigned.
                if (objEntityClone.EntityTypeCode == m_intRootEntityTypeCode)
                    m_objIProjectMgr.SetRoot(objEntityClone);
                m_objIProjectMgr.SetGUIDForEntity(objEntityClone, ProjectId, ParentId, false);
            }
			return objEntityClone;
		}
        //<summary>
        //This method is used to clone an entity and sets the parent entity
        //</summary>
        //<returns>Entity</returns>
        //<param name="intEntityTypeCode">EntityTypeCode of the entity</param>
        //<param name="ProjectId">ProjectId of the entity</param>
        //<param name="ParentId">ParentID of the entity</param>
        //************************************************************
        public Entity CloneEntity(Entity objParent, int intEntityTypeCode, string ProjectId, string ParentId)
        {
            Entity objEntityClone = null;
            EntityCollection objCollection = new EntityCollection();
            objCollection = m_objEntity.GetEntityCollection(intEntityTypeCode, true);
            if (objCollection.Count > 0)
            {
                objEntityClone = (Entity)objCollection[0].Clone();
            }
            if (objEntityClone != null)
            {
                // Same rule as the overload above; here the parent link is also set before ids are
                // assigned.
                if (objEntityClone.EntityTypeCode == m_intRootEntityTypeCode)
                    m_objIProjectMgr.SetRoot(objEntityClone);
                objEntityClone.ParentEntity = objParent;
                m_objIProjectMgr.SetGUIDForEntity(objEntityClone, ProjectId, ParentId, false);
            }
            return objEntityClone;
        }
		//<summary> 
		//This method is used to connect the interface objects and create intances of the manager
		//</summary>
		//<returns>void </returns>
		//<param name="IToolInfrastructure"> interface to infrastructure</param>
		//************************************************************
		public void Connect(IToolInfrastructure objIToolInfrastructure)
		{
			m_objIToolInfrastructure = objIToolInfrastructure;
			if(m_objIToolInfrastructure != null)
			{
				m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
                m_objIPluginContainer = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
				m_objIProjectMgr = m_objIPluginContainer.GetIProjectMgr();
				m_objIConfigMgr = objIToolInfrastructure.GetIConfigMgr();		
				m_objIRulesMgr = m_objIPluginContainer.GetIRulesMgr();										
			}
		}
		//<summary> 
		//This method is used to get the entity for the specified entity type
		//</summary>
		//<returns> Entity </returns>
		//<param name="strEntityType"> Entity Type</param>
		//*******************************************************
		public Entity GetEntity(string strEntityType)
		{
			Entity objTemp = null;
			// An empty or null type name returns null without searching. The root is compared
			// first, so a match on it is never found among descendants.
			if(strEntityType !=  Constants.NULL_STRING && strEntityType != Constants.EMPTY_STRING)
			{
				if(m_objEntity.EntityType == strEntityType)
				{
					objTemp = m_objEntity;
				}
				else if (m_objEntity.EntityCollection.Count > 0)
				{
					objTemp = GetEntityRecursive(m_objEntity, strEntityType);						
				}
			}
			return objTemp;
		}
		//<summary> 
		//This method is used to initialize the Template Manager file
		//</summary>
		//<returns> Status of the intialization of the file </returns>
		//*******************************************************
		public bool Initialize()
		{
			bool bStatus = false;
			string strActivityName = Constants.INITIALIZE;
            // Both values come from configuration and must be read before parsing, since the root
            // type code decides which Entity tag becomes the tree's top.
            m_strTemplateXMLFile = m_objIConfigMgr.GetTemplateFilePath();
            m_intRootEntityTypeCode = m_objIConfigMgr.GetRootEntityTypecode();

            if ((m_strTemplateXMLFile != null) && (Constants.EMPTY_STRING != m_strTemplateXMLFile))
            {
                try
                {
                    //Memory stream for the string reading through the XmlTextReader
                    Stream stmTemplateFile = new MemoryStream((byte[])m_objRM.GetObject(m_strTemplateXMLFile));
                    //We Read the Template File as the XML, starting with the root node.
                    XmlTextReader objReader = new XmlTextReader(stmTemplateFile);
                    if (objReader != null)
                    {
                        // With no resolver, external entities and DTDs named in the template are
                        // not fetched.
                        objReader.XmlResolver = null;
                        objReader.Read();
                        //If it is an element node, then read the entity node for the root entity type code.
                        //This loop will continue to loop until till it reaches the first element tag of the file 
                        while (!(objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entities"))
                        {
                            if (!objReader.Read())
                                throw new XmlException("Entities element not found");
                        }
                        if (objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entities")
                        {
                            objReader.Read();
                        }
                        if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entities")
                        {
                            objReader.Close();
                            throw new XmlException("Entities element is empty");
                        }

                        // A fresh empty entity is passed in; the first Entity tag with the root
                        // type code replaces it through the ref parameter.
                        m_objEntity = new Entity();
                        m_bStatus = true;
                        ReadEntityElement(objReader, ref m_objEntity, m_intRootEntityTypeCode);
                        // The outcome is read from m_bStatus, since ReadEntityElement reports
                        // failure only through that field.
                        bStatus = m_bStatus;
                    }
                }
                catch (Exception)
                {
                    bStatus = false;

                    this.m_objIExceptionMgr.HandleInfo(this.m_strFileName, strActivityName,
                        "Invalid Template file or file already opened"
                        , enmExceptionType.Error, "check the XML Tags in Template file");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strActivityName, "Tempalate File Name is Null"
                    , enmExceptionType.Error, "Check Configuration file");
                bStatus = false;
            }
			return bStatus;			
		}

		public bool Uninitialize()
		{
			return false;
		}
		/// <summary>
		/// To execute test 
		/// </summary>
		public void ExecuteTest()
		{
		}
		/// <summary>
		/// To localize the component
		/// </summary>
		/// <param name="objCultureInfo"></param>
		/// <param name="objRM"></param>
		public void Localize( CultureInfo objCultureInfo, ResourceManager objRM)
		{
			if ( objCultureInfo != null && objRM != null )
			{
				m_objCultureInfo = objCultureInfo;
				m_objRM = objRM;
				// Both the formatting culture and the UI culture of the calling thread are
				// changed, not just this component's settings.
				Thread.CurrentThread.CurrentCulture = m_objCultureInfo;										
				Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;	
			}										
		}
		#endregion

		#region Private Methods
		//<summary> 
		//This method is used to read the entities recursively specified in the xml file
		//</summary>
		//<returns>void </returns>
		//<param name="objReader">object of XmlTextreader intialized to the file </param>
		//<param name="objEntity">top entity to which child entity has to be added</param>
		//<param name="intEntityTypeCode">typecode of the entity</param>
		private void ReadEntityElement(XmlTextReader objReader, ref Entity objEntity, int intEntityTypeCode)
		{
			// Returns early from any failure leave m_bStatus false; Initialize reads that flag
			// back as its result, so every error path here must clear it before returning.
			Entity objEntityAdded = new Entity();
			int intTempTypeCode = 0;
            int intIndex = -1;
            bool bEntitiesTag = false;
			string strActivityName = "ReadEntityElement";
            // Once a sibling or descendant has failed, m_bStatus stays false and each later call
            // returns at once, so only the first template error is reported.
            if (objReader != null && objEntity != null && m_bStatus)
            {
                //Move throught the tag untill we come to the first Entity node within the Entities tags.
                while (!(objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entity"))
                {
                    if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entities")
                    {
                        bEntitiesTag = true;
                    }

                    objReader.Read();
                    if (bEntitiesTag)
                    {
                        bEntitiesTag = false;
                        break;
                    }
                }
                if (objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entity")
                {
                    //moving to the first attribute of the Entity node i.e EntityTypecode.
                    objReader.MoveToFirstAttribute();
                    // The type code is taken from the first attribute by position, not by name, so
                    // EntityTypecode must be written first on every Entity tag. A non-numeric
                    // value throws here and is caught in Initialize.
                    intTempTypeCode = Convert.ToInt32(objReader.Value);
					IEntityMgr objIEntityMgr = null;
					objIEntityMgr = m_objIPluginContainer.GetIEntityMgr();
					if(objIEntityMgr != null)
					{
						//Creating the shell entity of the read entity type code.
						objEntityAdded = objIEntityMgr.CloneEntity(intTempTypeCode);
						if(objEntityAdded != null)
						{
							// An Entity tag whose code equals the root code replaces the caller's
							// entity through the ref parameter, so the root keeps the whole tree
							// built beneath it; every other code is added as a child.
							if(intTempTypeCode == intEntityTypeCode)
							{
								objEntity = (Entity)objEntityAdded.Clone();
							}
                            else if (m_objIRulesMgr.IsValidChild(objEntityAdded, objEntity))
                            {
                                MaxChild objMaxChild = m_objIRulesMgr.CanAddTypeCode(objEntity, objEntityAdded.EntityTypeCode);
                                if (objMaxChild.CanAdd)
                                {
                                    // Parent and project links are copied from the parent before
                                    // it is added, so a child always carries the Id and ProjectId
                                    // of the entity it was read under.
                                    objEntityAdded.SetPropertyValue("ParentId", objEntity.GetPropertyValue("Id"));
                                    objEntityAdded.SetPropertyValue("ProjectId", objEntity.GetPropertyValue("ProjectId"));
                                    objEntityAdded.SetPropertyValue("ParentName", objEntity.Name);
                                    // The index returned by Add is kept so nested Entity tags
                                    // below can be attached to this child; while it stays -1,
                                    // nested entities are not read into the tree.
                                    intIndex = objEntity.EntityCollection.Add(objEntityAdded);
                                    m_bStatus = true;
                                }
                                else
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strActivityName,
                                    "Child Entities for Entity Type" + objEntity.EntityType + " in the template file exceeds the max Child limit"
                                    , enmExceptionType.Error, "Create only limited number of child entities for entity" +
                                    objEntity.EntityType + " in template file");
                                    m_bStatus = false;
                                    return;
                                }
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strActivityName,
                                    "Invalid Type Code/Invalid Child"
                                    , enmExceptionType.Error, "Please check the Template file");
                                m_bStatus = false;
                                return;
                            }
                            // The Name element is searched for after the type check, so a Name
                            // placed before any other child is expected; if none is found before
                            // the closing Entities tag, the entity keeps its cloned name.
                            while (!(objReader.NodeType == XmlNodeType.Element && objReader.Name == "Name"))
                            {
                                if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entities")
                                {
                                    bEntitiesTag = true;
                                }
                                objReader.Read();
                                if (bEntitiesTag)
                                {
                                    bEntitiesTag = false;
                                    break;
                                }
                            }
                            if (objReader.NodeType == XmlNodeType.Element && objReader.Name == "Name")
                            {
                                // For the root the name goes to the caller's entity, because
                                // objEntity was replaced by the clone above and objEntityAdded is
                                // no longer the stored object.
                                if (objEntityAdded.EntityTypeCode == intEntityTypeCode)
                                {
                                    objEntity.Name = objReader.ReadElementString();
                                }
                                else
                                {
                                    objEntityAdded.Name = objReader.ReadElementString();
                                }
                            }
                            // Stops at the first nested Entity tag. Meeting this entity's own end
                            // tag first means it has no children, so the call returns to the
                            // parent's loop.
                            while (!(objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entity"))
                            {
                                if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entity")
                                {
                                    return;
                                }
                                if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entities")
                                {
                                    bEntitiesTag = true;
                                }
                                objReader.Read();
                                if (bEntitiesTag)
                                {
                                    bEntitiesTag = false;
                                    return;
                                }
                            }
                            // Each nested Entity is read by a recursive call, which leaves the
                            // reader at or near the next sibling. The scan below then moves on to
                            // the following Entity start tag, or returns when an Entity end tag
                            // closes the level.
                            while (objReader.NodeType == XmlNodeType.Element)
                            {
                                if (objReader.Name == "Entity")
                                {
                                    // Children of the root are added straight to the root object;
                                    // children of other entities go to the stored copy at
                                    // intIndex, so they land in the tree and not on the discarded
                                    // local.
                                    if (objEntityAdded.EntityTypeCode == intEntityTypeCode)
                                    {
                                        this.ReadEntityElement(objReader, ref objEntity, intEntityTypeCode);
                                    }
                                    else if (intIndex != -1)
                                    {
                                        Entity objChild = objEntity.EntityCollection[intIndex];
                                        this.ReadEntityElement(objReader, ref objChild, intEntityTypeCode);
                                    }
                                    if (m_bStatus)
                                    {
                                        while (!(objReader.NodeType == XmlNodeType.Element && objReader.Name == "Entity"))
                                        {
                                            objReader.Read();
                                            if (objReader.NodeType == XmlNodeType.EndElement && objReader.Name == "Entity")
                                            {
                                                return;
                                            }
                                        }
                                    }
                                    else
                                        return;
                                }
                                else
									return;
							}
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strActivityName,
								"EntityManager is null",
								enmExceptionType.Error,"Check the PluginContainer Intitalization for Entity Manager");
							m_bStatus = false;
						}
					}
				}
			}
		}
		//<summary>
		//This private method is used to get the entity corresponding to the specified Entity type
		//</summary>
		//<returns> Entity</returns>
		// <param name="objEntity">entity for the serach in the child nodes</param>
		//<param name="strEntityType">Entity Type</param>
		//************************************************************
		private Entity GetEntityRecursive(Entity objEntity, string strEntityType)
		{
			// Depth-first, pre-order search: at each level children are checked in collection
			// order, and a child's subtree is fully searched before its next sibling. Only the
			// first match is returned; null when nothing matches.
			Entity objTemp = null;
			if(strEntityType !=  Constants.NULL_STRING && strEntityType != Constants.EMPTY_STRING && objEntity != null 
				&& objEntity.EntityCollection.Count > 0)
			{
				for(int index = 0; index < objEntity.EntityCollection.Count; index++)
				{
					if(objEntity.EntityCollection[index].EntityType == strEntityType)
					{	
						objTemp = objEntity.EntityCollection[index];
						break;
					}
					else
					{
						objTemp = GetEntityRecursive(objEntity.EntityCollection[index], strEntityType);
						if (objTemp != null)
							break;
					}
				}
			}
			return objTemp;
        }
        #endregion
        #region IHandler Members
        #region Event Handlers
        public void EventHandler(object sender, EntityEventArgs args)
        {

        }
        #endregion
		#endregion
	}
}
