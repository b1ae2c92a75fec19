using System;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Collections;
using System.IO;
using System.Windows;
using ToolFramework;
namespace ToolFramework
{
    /// <summary>
    /// Summary description for ViewMgr.
    /// </summary>
    public class ViewMgr : IViewMgr
    {
        /// <summary>
        /// Hashtable of view codes. View code will be key and view name will be value
        /// </summary>
        System.Collections.Hashtable m_objViewNameIdHashTbl;

        /// <summary>
        /// Hashtable of views. View name will be key and xml document will be value
        /// </summary>
        private System.Collections.Hashtable m_objViewHashTable;

        /// <summary>
        /// Reference to the main toolInfrastructure interface
        /// </summary>
        private IToolInfrastructure m_objIToolInfrastructure;
        
        /// <summary>
        /// Reference to the exception manager.
        /// </summary>
        private IExceptionMgr m_objIExceptionMgr;

        /// <summary>
        /// Reference to the entity manager
        /// </summary>
        private IEntityMgr m_objIEntityMgr;

        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM; //The resource manager object

        /// <summary>
        /// Class name as string
        /// </summary>
        private string m_strFileName;

        /// <summary>
        /// View Mgr constructor
        /// </summary>
        public ViewMgr()
        {
            m_strFileName = "ViewMgr.cs";
        }

        #region IViewMgr Members

        /// <summary>
        /// Adds the view xml to the hashtable
        /// </summary>
        /// <param name="strViewXml">The viewxml file path</param>
        /// <returns>Returns true if successful, otherwise false</returns>
        public bool AddView(string strViewXml)
        {
            string strFunctionName = "AddView";
            bool bRetVal = false;

            if (null != strViewXml && Constants.EMPTY_STRING != strViewXml)
            {
                try
                {
                    XmlDocument xmlDom = new XmlDocument();
                    // With no resolver, external entities and DTDs named in the view XML are not
                    // fetched.
                    xmlDom.XmlResolver = null;

                    // The resource named by strViewXml must be stored as a byte array; a missing
                    // resource or one of another type throws here and AddView returns false.
                    Stream objStream = new MemoryStream((byte[])m_objRM.GetObject(strViewXml));
                    xmlDom.Load(objStream);

                    // Hashtable.Add throws on a duplicate key, so adding the same view twice is
                    // reported as a load failure and the name-code table is not touched again.
                    m_objViewHashTable.Add(strViewXml, xmlDom);

                    // Runs only after the document is stored, so a view whose code or name cannot
                    // be read is still kept by name in the view table.
                    UpdateViewNameIds(xmlDom);
                    
                    bRetVal = true;
                }
                catch (System.Exception objException)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "View File not able to Load" + objException, enmExceptionType.Information, "Check if the file is already opened and also valid");
                    bRetVal = false;
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "View Name cannot be NULL", enmExceptionType.Information, "Check the View file");
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// To connect the infrastructure interface
        /// </summary>
        /// <param name="objIToolInfrastructure">Reference to the main toolInfrastructure interface</param>
        /// <returns>voild</returns>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            if (null != m_objIToolInfrastructure)
            {
                m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();

                m_objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
            }

        }

        /// <summary>
        /// Returns the view name corresponding to the path
        /// </summary>
        /// <param name="strViewPath">The section name in which the view is defined in TDL file</param>
        /// <returns>Returns the view name corresponding to the path</returns>
        public string GetViewName(string strViewPath)
        {
            string strFunctionName = "GetViewName";
            string strRetVal = Constants.EMPTY_STRING;
            
            try
            {
                Stream objStream = new MemoryStream((byte[])m_objRM.GetObject(strViewPath));
                XmlTextReader xmlTextReader = new XmlTextReader(objStream);

                if (null != xmlTextReader)
                {
                    xmlTextReader.XmlResolver = null;

                    // seek to the first element node..
                    while (xmlTextReader.NodeType.ToString() != Constants.ELEMENT)
                    {
                        xmlTextReader.Read();
                    }
                    
                    if (xmlTextReader.NodeType.ToString() == Constants.ELEMENT)
                    {
                        // Only the root element's attributes are searched; the result stays empty
                        // if none is called Name.
                        for (int i = 0; i < xmlTextReader.AttributeCount; i++)
                        {
                            xmlTextReader.MoveToAttribute(i);

                            if (xmlTextReader.Name == "Name")
                            {
                                strRetVal = xmlTextReader.Value;
                                break;
                            }
                        }
                    }

                    xmlTextReader.Close();
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Invalid File Name" + objException, enmExceptionType.Information, "Check in Path attribute of Window Control item in TDL file");
            }
            return strRetVal;
        }

        /// <summary>
        /// To get all the view hashtables
        /// </summary>
        /// <returns>The view hashtables</returns>
        public System.Collections.Hashtable GetViewHashTables()
        {
            return m_objViewHashTable;
        }

        /// <summary>
        /// Retrieves the ViewCode of the given view name
        /// </summary>
        /// <param name="strViewName">The view name corresponding to the path</param>
        /// <returns>The ViewCode of given view name,if not returns zero</returns>
        public int GetViewCode(string strViewName)
        {
            string strFunctionName = "GetViewCode";
            int intViewCode = 0;

            // Called before the try, so if Initialize has not run, the null table throws outside
            // the handler.
            IDictionaryEnumerator objHashWalk = m_objViewNameIdHashTbl.GetEnumerator();
            try
            {
                if (null != objHashWalk)
                {
                    // The whole table is walked with no break, so if several codes share a name,
                    // the code returned is whichever comes last in hash order, which is not
                    // defined.
                    while (objHashWalk.MoveNext())
                    {
                        if (null != objHashWalk.Value && objHashWalk.Value.Equals(strViewName))
                        {
                            // Keys are always boxed ints because UpdateViewNameIds adds them as
                            // int.
                            intViewCode = (int)objHashWalk.Key;
                        }
                    }
                }
            }
            catch (System.Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "View Code is not able to get from Hashtable" + objException.ToString(), enmExceptionType.Information, "Check View added properly in HashTable");
            }
            return intViewCode;
        }

        /// <summary>
        ///To get the ViewXMLDom from the hashtable
        /// </summary>
        /// <param name="strViewPath">Path of the view in the view hashtable</param>
        /// <returns>The view XMLDOM</returns>
        public System.Xml.XmlDocument GetViewHashTable(string strViewPath)
        {
            XmlDocument xmlDom = null; 
            string strFunctionName = "GetViewHashTable";

            if (strViewPath != Constants.NULL_STRING && strViewPath != Constants.EMPTY_STRING)
            {
                // An empty table returns null with no message, unlike the missing-key branch
                // below.
                if (m_objViewHashTable.Count > 0)
                {
                    // Checks whether an entry is there in the hashtable for the requested
                    // view before typecasting to XmlDocumnet. Else, placing the following
                    // line directly might lead to Exception when an entry does not exist
                    if (m_objViewHashTable[strViewPath] != null)
                    {
                        xmlDom = (System.Xml.XmlDocument)m_objViewHashTable[strViewPath];
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Given View Path is not available in the hashtable", enmExceptionType.Information, "Check View is added properly in HashTable");
                    }
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Given View Path is not Valid", enmExceptionType.Information, "Check View is added properly in HashTable");
            }
            return xmlDom;
        }

        /// <summary>
        /// To retrieve the view name using the view code
        /// </summary>
        /// <param name="intViewCode">View Code of a view</param>
        /// <returns>The viewname</returns>
        public string GetViewName(int intViewCode)
        {
            string strReturnViewName = Constants.EMPTY_STRING;
            string strFunctionName = "GetViewName";
            
            // Zero is excluded because UpdateViewNameIds stores views with an unreadable or
            // missing ViewCode under code 0.
            if (intViewCode > 0)
            {
                if (m_objViewNameIdHashTbl.Count > 0)
                {
                   // Boxing intViewCode gives an int key, which matches how keys were added; a key
                   // of another numeric type would not match.
                   if(m_objViewNameIdHashTbl[intViewCode] != null)
                   {
                       strReturnViewName = m_objViewNameIdHashTbl[intViewCode].ToString();
                   }                    
                   else
                   {
                       m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Given View Code is not available in the hashtable", 
                                                   enmExceptionType.Information, "Check View is added properly in HashTable","warning");
                   }
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Given View Code is not valid", enmExceptionType.Information, 
                                    "Check View is added properly in HashTable","warning");
            }
            return strReturnViewName;
        }
       
        /// <summary>
        /// To get the view information for the given entity type
        /// </summary>
        /// <param name="strViewName">The view file name</param>
        /// <param name="intEntityTypeCode">The entity type code</param>
        /// <returns>The ViewInfo structure for the given view name and entity type code</returns>
        public ViewInfo GetViewInfo(string strViewName, int intEntityTypeCode)
        {
            string strFunctionName = "GetViewInfo";
            ViewInfo objViewInfo = null;
            XmlDocument objViewDOM = new XmlDocument();
            // A null entity manager is reported as a bad view name, although the entity manager is
            // never used below.
            if (strViewName != Constants.EMPTY_STRING && strViewName != null &&
                m_objIEntityMgr != null)
            {
                if (intEntityTypeCode > 0)
                {
                    // get document object
                    objViewDOM = (XmlDocument)m_objViewHashTable[strViewName];
                    if (objViewDOM != null)
                    {
                        XmlNode objNode = null;
                        try
                        {
                            // The first Entity anywhere in the document whose EntityTypeCode
                            // attribute equals the code as text; "07" in the XML would not match
                            // 7.
                            objNode = objViewDOM.SelectSingleNode("//Entity[@EntityTypeCode = '" + intEntityTypeCode.ToString() + "']");
                        }
                        catch (System.Exception objException)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "No view details found with the type code " + intEntityTypeCode + "in " + strViewName + objException, enmExceptionType.Information, "Check the View File");
                            objNode = null;
                        }
                        if (objNode != null)
                        {
                            // new ViewInfo
                            objViewInfo = new ViewInfo();
                            // assign type code
                            objViewInfo.EntityTypeCode = intEntityTypeCode;

                            // get the display name
                            string strDisplayName = Constants.EMPTY_STRING;
                            if (objNode.ChildNodes.Count > 0)
                            {
                                // The display name is the text of the first child node, whatever
                                // its kind; a leading comment would supply the comment's text.
                                strDisplayName = objNode.ChildNodes[0].InnerText;
                            }
                            objViewInfo.DisplayName = strDisplayName;

                            // get the children to be loaded
                            // initially set with "All"
                            string strChildren = Constants.DEFAULT_CHILDREN;
                            bool bSelected = false;
                            // With one attribute or none, which is normally just EntityTypeCode,
                            // Children and Selected stay unset on the returned ViewInfo rather
                            // than getting the defaults.
                            if (objNode.Attributes.Count > 1)
                            {
                                if (objNode.Attributes["Children"] != null)
                                {
                                    if (objNode.Attributes["Children"].Value == "All")
                                    {
                                        // "All" maps to "-1"; any other value is passed through
                                        // unchecked. A node with extra attributes but no Children
                                        // gets Constants.DEFAULT_CHILDREN.
                                        strChildren = "-1";
                                    }
                                    else
                                    {
                                        strChildren = objNode.Attributes["Children"].Value;
                                    }
                                }
                                objViewInfo.Children = strChildren;

                                // get the selected attribute
                                // initially set with "false"
                                if (objNode.Attributes["Selected"] != null)
                                {
                                    try
                                    {
                                        // Convert.ToBoolean accepts only "True" or "False" in any
                                        // case with surrounding spaces; "1" or "yes" throws and is
                                        // treated as false.
                                        bSelected = System.Convert.ToBoolean(objNode.Attributes["Selected"].Value);
                                    }
                                    catch (System.Exception objException)
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "The Value of selected attribute should be a boolean" + objException, enmExceptionType.Information, "Check the View File");
                                        bSelected = false;
                                    }
                                }
                                objViewInfo.Selected = bSelected;
                            }
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                                "view file XMLDom object is null",
                                                enmExceptionType.Information, "Check the View info hashtable", "warning");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                    "Entity ViewCode should be greater than zero",
                                    enmExceptionType.Information, "Check the ViewCode value","warning");
                } 
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                    "View file name should not be null",
                                    enmExceptionType.Information, "Check the View file name");
            }

            return objViewInfo;
        }

        /// <summary>
        /// Gives Hash Table of ViewCodes and ViewNames
        /// </summary>
        /// <returns>GetViewCodeTable</returns>
        public Hashtable GetViewCodeTable()
        {
            return m_objViewNameIdHashTbl;
        }


        #endregion

        #region IMgr Members

        /// <summary>
        /// To initialize the manager
        /// </summary>
        /// <returns>Returns true if successful, otherwise false</returns>
        public bool Initialize()
        {
            bool bRetVal = true;            
            
            // These tables are created only here, so Initialize must run before AddView or any
            // lookup; calling it again drops all loaded views.
            m_objViewHashTable = new System.Collections.Hashtable();

            m_objViewNameIdHashTbl = new System.Collections.Hashtable();
            
            return bRetVal;
        }

        /// <summary>
        /// To uninitialize the manager
        /// </summary>
        /// <returns>Returns true if successful, otherwise false</returns>
        public bool Uninitialize()
        {
            bool bRetVal = true;
            if (null != m_objViewHashTable)
            {
                m_objViewHashTable.Clear();
                // Setting to null makes any later call that reads these tables throw until
                // Initialize runs again.
                m_objViewHashTable = null;
            }

            if (null != m_objViewNameIdHashTbl)
            {
                m_objViewNameIdHashTbl.Clear();
                m_objViewNameIdHashTbl = null;
            }
           
            return bRetVal;
        }

        /// <summary>
        /// This function is used to Test the ViewMgr class functionality
        /// </summary>
        public void ExecuteTest()
        {
        }

        #endregion

        #region ILocalizable Members

        /// <summary>
        /// To localize the view manager
        /// </summary>
        /// <param name="objCultureInfo">The culture information</param>
        /// <param name="objRM">The resource manager</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (null != objCultureInfo && null != objRM)
            {
                // AddView and GetViewName(string) read views through this resource manager, so
                // Localize must be called with a non-null one before views are loaded; null
                // arguments are ignored and leave the previous values.
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // This changes the culture of the calling thread only, not of other threads.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /// <summary>
        /// Updates the ViewNameIds Hashtable.
        /// <param name="xmlDom"></param>
        /// <returns>nothing</returns>
        /// </summary>
        private void UpdateViewNameIds(XmlDocument xmlDom)
        {
            if (xmlDom != null)
            {
                int intViewCode=0;
                string strViewName = Constants.EMPTY_STRING;

                // Matches only a root element named View; any other root leaves the code at 0 and
                // the name empty.
                XmlNode objViewNode = xmlDom.SelectSingleNode("View");
                if (objViewNode != null)
                {
                    if (objViewNode.Attributes.Count > 0)
                    {
                        // read view code attribute from view
                        try
                        {
                            // A missing ViewCode attribute throws on .Value and a non-numeric one
                            // throws in ToInt32; both give code 0.
                            intViewCode = Convert.ToInt32(objViewNode.Attributes["ViewCode"].Value);
                        }
                        catch (Exception)
                        {
                            intViewCode=0;
                        }

                        // read Name attribute from view
                        try
                        {
                            strViewName = objViewNode.Attributes["Name"].Value;
                        }
                        catch (Exception)
                        {
                            // A missing Name attribute gives the literal text "Name", not an empty
                            // string.
                            strViewName="Name";
                        }
                    }
                }
                // A duplicate code, such as a second view stored under 0, throws on Add and is
                // dropped here, so the first view added under a code keeps it.
                try
                {
                    m_objViewNameIdHashTbl.Add(intViewCode, strViewName);
                }
                catch (Exception)
                {
                }            
            }
        }

        #endregion

        #region IHandler Members

        /// <summary>
        /// common Event handler, all the managers of the infrastructure will 
        /// implement event handler, so that they can take action the events generated
        /// </summary>
        /// <param name="sender">Refers who call this method</param>
        /// <param name="args">Pass the parameter object of EntityEventArgs class with the call</param>
        /// <returns>void</returns>
        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        #endregion
    }
}
