using System;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Text;

namespace ToolFramework
{
    /// <summary>
    /// Entity is the basic class
    /// Represents a messanger cum info container.
    /// It has a property collection - containing information of its own (attributes) and a child collection - a collection of entities
    /// It has an event collection to messege
    /// </summary>
    public class Entity : System.ICloneable
    {
        private Boolean bDeltaChanges;//Helps to find whether the entity has changed. 
                                      //If true entity will not be saved - and only comments(If any) will be saved.
                                      //Also if any part of the project has this set true - a project save dialog will be shown even if nothing has changed in the project
        private EntityCollection m_objEntityCollection;
        private PropertyCollection m_objFrameworkPropertyCollection;
        private PropertyCollection m_objPluginPropertyCollection;
        public Entity m_objEntity;
        private Entity m_objParentEntity; //To find the parent entity , without going thru the entire hierarchy
        public event PropertyValueChangedEventHandler PropertyValueChanged; //method will be fired when a property is added/modified/deleted internally // set custom handler delegates 
        public event CollectionChangedEventHandler CollectionChanged; //method will be fired when a child entity is added/removed internally

        private EventCollection m_objFrameworkEventCollection;
        private EventCollection m_objPluginEventCollection;
        private Boolean m_blnReadOnly;
        private Boolean m_blnRoot;
        public PropertyCollection UpdatedPropertyCollection = new PropertyCollection();//Keeps track of changes happening to the Properties - containing entity.
                                                                                       //Keeps track of only those changes after the previous save occured
        private enmType m_enmType = enmType.Custom;//Type of the Entity - framework or Plugin
        private string m_strFrameworkVerstion = Constants.EMPTY_STRING;//Framework version attribute
        private string m_strPlugInVerstion = Constants.EMPTY_STRING;//Plugin version attribute
        private string entityUniqueID;

        /// <summary>
        /// Unique identifier of entity.
        /// </summary>
        public string EntityID
        {
            get
            {
                if (string.IsNullOrEmpty(entityUniqueID))
                {
                    entityUniqueID = this.GetPropertyValue("Id");
                    return entityUniqueID;
                }
                else
                {
                    return entityUniqueID;
                }
            }
        }
        /// <summary>
        /// When set true the entity will not be saved.Used while opening previous versions
        /// </summary>
        public Boolean DeltaChanges
        {
            get
            {
                return bDeltaChanges;
            }
            set
            {
                bDeltaChanges = value;
            }
        }
        /// <summary>
        /// Gets/Sets the name of the entity
        /// </summary>
        public string Name
        {
            get
            {
                return GetPropertyValue(Constants.ENTITY_NAME);
            }
            set
            {
                SetPropertyValue(Constants.ENTITY_NAME, value);
            }
        }

        /// <summary>
        /// Gets and Sets the parent entity related to the current entity
        /// </summary>
        public Entity ParentEntity
        {
            get
            {
                return m_objParentEntity;
            }
            set
            {
                m_objParentEntity = value;
            }
        }

        /// <summary>
        /// Gets/Sets the type of the entity
        /// </summary>
        public string EntityType
        {
            get
            {
                return GetPropertyValue(Constants.ENTITY_TYPE);
            }
            set
            {
                SetPropertyValue(Constants.ENTITY_TYPE, value);
            }
        }

        /// <summary>
        /// Gets/Sets the Entity type code of the entity
        /// </summary>
        public int EntityTypeCode
        {
            get
            {
                string m_strTemp = GetPropertyValue("EntityTypeCode");
                int m_intTypeCode = -1;
                try
                {
                    if ((Constants.NULL_STRING != m_strTemp) && (Constants.EMPTY_STRING != m_strTemp))
                        m_intTypeCode = System.Convert.ToInt32(m_strTemp);
                }
                catch (Exception)
                {
                }

                return m_intTypeCode;
            }
            set
            {
                if (!value.Equals(null))
                {
                    SetPropertyValue("EntityTypeCode", value.ToString());
                }
            }
        }


        /// <summary>
        /// Gets/Sets the framework property collection of the entity
        /// </summary>
        public PropertyCollection FrameworkPropertyCollection
        {
            get
            {
                return m_objFrameworkPropertyCollection;
            }
            set
            {
                m_objFrameworkPropertyCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets the property collection of the entity
        /// </summary>
        public PropertyCollection PluginPropertyCollection
        {
            get
            {
                return m_objPluginPropertyCollection;
            }
            set
            {
                m_objPluginPropertyCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets the child entity collection of the entity
        /// </summary>
        public EntityCollection EntityCollection
        {
            get
            {
                return m_objEntityCollection;
            }
            set
            {
                m_objEntityCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets the framework event collection of the entity
        /// </summary>
        public EventCollection FrameworkEventCollection
        {
            get
            {
                return m_objFrameworkEventCollection;
            }
            set
            {
                m_objFrameworkEventCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets the plugin event collection of the entity
        /// </summary>
        public EventCollection PluginEventCollection
        {
            get
            {
                return m_objPluginEventCollection;
            }
            set
            {
                m_objPluginEventCollection = value;
            }
        }

        /// <summary>
        /// Gets/Sets the ReadOnly attribute of the entity.
        /// </summary>
        public Boolean ReadOnly
        {
            get
            {
                return m_blnReadOnly;
            }
            set
            {
                m_blnReadOnly = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Type of the entity indicating whether it framework entity or plugin entity.
        /// Mostly plugin entities are saved
        /// </summary>
        public enmType Type
        {
            get
            {
                return m_enmType;
            }
            set
            {
                m_enmType = value;
            }
        }

        public string FrameworkVersion
        {
            get
            {
                return m_strFrameworkVerstion;
            }
            set
            {
                m_strFrameworkVerstion = value;
            }
        }

        public string PlugInVersion
        {
            get
            {
                return m_strPlugInVerstion;
            }
            set
            {
                m_strPlugInVerstion = value;
            }
        }

        /// <summary>
        /// Specifies whether the entity is a root entity or not.
        /// </summary>
        public Boolean Root
        {
            get
            {
                return m_blnRoot;
            }
            set
            {
                m_blnRoot = value;
            }
        }

        public Entity()
        {
            m_objEntityCollection = new EntityCollection(this);
            m_objFrameworkPropertyCollection = new PropertyCollection(this,enmType.Framework);
            m_objPluginPropertyCollection = new PropertyCollection(this, enmType.Custom);
            m_objFrameworkEventCollection = new EventCollection();
            m_objPluginEventCollection = new EventCollection();
            FillInternalEvents(m_objFrameworkEventCollection);
        }

        #region Properties Related
        /// <summary>
        /// Given the property name this method returns the value
        /// </summary>
        /// <param name="strPropertyName">Property to be searched</param>
        /// <returns>String value of the property</returns>
        public string GetPropertyValue(string strPropertyName)
        {
            string m_strTemp = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if (null != m_objFrameworkPropertyCollection)
                {
                    m_strTemp = m_objFrameworkPropertyCollection.GetPropertyValue(strPropertyName);
                }
                if ((null != m_objPluginPropertyCollection) && (m_strTemp == Constants.NULL_STRING))
                {
                    m_strTemp = m_objPluginPropertyCollection.GetPropertyValue(strPropertyName);
                }

            }
            return m_strTemp;
        }

        /// <summary>
        /// Given the property name and the Type this method returns the value
        /// </summary>
        /// <param name="strPropertyName">Property to be searched</param>
        /// <param name="Type">Whether the property is Framework property or Plugin property</param>
        /// <returns>String value of the property</returns>
        public string GetPropertyValue(string strPropertyName, enmType Type)
        {
            string m_strTemp = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                {
                    m_strTemp = m_objFrameworkPropertyCollection.GetPropertyValue(strPropertyName);
                }
                if ((null != m_objPluginPropertyCollection) && (Type == enmType.Custom))
                {
                    m_strTemp = m_objPluginPropertyCollection.GetPropertyValue(strPropertyName);
                }

            }
            return m_strTemp;
        }

        /// <summary>
        /// Return the object in the Property Value.
        /// Primitive objects and user defined objects will be stored as byte[] in the grid and will be shown in grid directly
        /// GetValueAsObject will be used to retrieve such objects as native objects.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        public T GetPropertyValueAsObject<T>(string strPropertyName)
        {
            object propertyVal = null;
            if (!String.IsNullOrEmpty(strPropertyName))
            {
                if (null != m_objFrameworkPropertyCollection)
                {
                    propertyVal = m_objFrameworkPropertyCollection.GetPropertyValueAsObject(strPropertyName);
                }
                if ((null != m_objPluginPropertyCollection) && (propertyVal == null))
                {
                    propertyVal = m_objPluginPropertyCollection.GetPropertyValueAsObject(strPropertyName);
                }
                //If the required output type is not byte[] the convert byte array to the expected object. (only in case of object)
                bool isByteArray = (typeof(T) == typeof(byte[]));
                if (!isByteArray && propertyVal != null)
                {
                    propertyVal = this.ByteArrayToObject((byte[])propertyVal, typeof(T));
                }
            }
            return (T)propertyVal;
        }

        /// <summary>
        /// Given the property name this method returns the TFAttribute collection
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        public TFAttributeCollection GetPropertyAttributes(string strPropertyName)
        {
            TFAttributeCollection m_objTFAttributeCollection = null;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if (null != m_objFrameworkPropertyCollection)
                {
                    m_objTFAttributeCollection = m_objFrameworkPropertyCollection.GetAttributes(strPropertyName);
                }
                if ((null != m_objPluginPropertyCollection) && (null == m_objTFAttributeCollection))
                {
                    m_objTFAttributeCollection = m_objPluginPropertyCollection.GetAttributes(strPropertyName);
                }
            }
            return m_objTFAttributeCollection;
        }

        /// <summary>
        /// Given the property name and the Type this method returns the TFAttribute collection
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public TFAttributeCollection GetPropertyAttributes(string strPropertyName, enmType Type)
        {
            TFAttributeCollection m_objTFAttributeCollection = null;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                {
                    m_objTFAttributeCollection = m_objFrameworkPropertyCollection.GetAttributes(strPropertyName);
                }
                if ((null != m_objPluginPropertyCollection) && (Type == enmType.Custom))
                {
                    m_objTFAttributeCollection = m_objPluginPropertyCollection.GetAttributes(strPropertyName);
                }
            }
            return m_objTFAttributeCollection;
        }

        /// <summary>
        /// Given the property name and the Attribute name this method returns the TFAttribute
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="strAttributeName"></param>
        /// <returns>TFAttribute</returns>
        public TFAttribute GetAttributeInfo(string strPropertyName, string strAttributeName)
        {
            TFAttribute m_objTFAttribute = null;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if (null != m_objFrameworkPropertyCollection)
                    {
                        m_objTFAttribute = m_objFrameworkPropertyCollection.GetAttribute(strPropertyName, strAttributeName);
                    }
                    if ((null != m_objPluginPropertyCollection) && (null == m_objTFAttribute))
                    {
                        m_objTFAttribute = m_objPluginPropertyCollection.GetAttribute(strPropertyName, strAttributeName);
                    }
                }
            }
            return m_objTFAttribute;
        }

        /// <summary>
        /// Given the property name, the Type and the Attribute name this method returns the TFAttribute
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="Type"></param>
        /// <param name="strAttributeName"></param>
        /// <returns></returns>
        public TFAttribute GetAttributeInfo(string strPropertyName, enmType Type, string strAttributeName)
        {
            TFAttribute m_objTFAttribute = null;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                    {
                        m_objTFAttribute = m_objFrameworkPropertyCollection.GetAttribute(strPropertyName, strAttributeName);
                    }
                    if ((null != m_objPluginPropertyCollection) && (Type == enmType.Custom))
                    {
                        m_objTFAttribute = m_objPluginPropertyCollection.GetAttribute(strPropertyName, strAttributeName);
                    }
                }
            }
            return m_objTFAttribute;
        }

        /// <summary>
        /// Given the property name and the Attribute name this method returns the value of the attribute
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="strAttributeName"></param>
        /// <returns></returns>
        public string GetAttributeValue(string strPropertyName, string strAttributeName)
        {
            string m_strTemp = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if (null != m_objFrameworkPropertyCollection)
                    {
                        m_strTemp = m_objFrameworkPropertyCollection.GetAttributeValue(strPropertyName, strAttributeName);
                    }
                    if ((null != m_objPluginPropertyCollection) && (m_strTemp == Constants.NULL_STRING))
                    {
                        m_strTemp = m_objPluginPropertyCollection.GetAttributeValue(strPropertyName, strAttributeName);
                    }
                }
            }
            return m_strTemp;
        }

        /// <summary>
        /// Given the property name, the Type and the Attribute name this method returns the value of the attribute
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="Type"></param>
        /// <param name="strAttributeName"></param>
        /// <returns></returns>
        public string GetAttributeValue(string strPropertyName, enmType Type, string strAttributeName)
        {
            string m_strTemp = Constants.NULL_STRING;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                    {
                        m_strTemp = m_objFrameworkPropertyCollection.GetAttributeValue(strPropertyName, strAttributeName);
                    }
                    if ((null != m_objPluginPropertyCollection) && (Type == enmType.Custom))
                    {
                        m_strTemp = m_objPluginPropertyCollection.GetAttributeValue(strPropertyName, strAttributeName);
                    }
                }
            }
            return m_strTemp;
        }

        /// <summary>
        /// Given the attribute, property name and the new value the attribute value is updated
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="strAttributeName"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public bool SetAttributeValue(string strPropertyName, string strAttributeName, string strValue)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if ((Constants.NULL_STRING != strValue))
                    {
                        if (null != m_objFrameworkPropertyCollection)
                        {
                            m_blnResult = m_objFrameworkPropertyCollection.SetAttributeValue(strPropertyName, strAttributeName, strValue);
                        }
                        if ((null != m_objPluginPropertyCollection) && (!m_blnResult))
                        {
                            m_blnResult = m_objPluginPropertyCollection.SetAttributeValue(strPropertyName, strAttributeName, strValue);
                        }
                    }
                }
            }
            return m_blnResult;
        }

        /// <summary>
        /// Given the attribute, property name and the new value the attribute value is updated
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="Type"></param>
        /// <param name="strAttributeName"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public bool SetAttributeValue(string strPropertyName, enmType Type, string strAttributeName, string strValue)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strAttributeName) && (Constants.EMPTY_STRING != strAttributeName))
                {
                    if ((Constants.NULL_STRING != strValue))
                    {
                        if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                        {
                            m_blnResult = m_objFrameworkPropertyCollection.SetAttributeValue(strPropertyName, strAttributeName, strValue);
                        }
                        if ((null != m_objPluginPropertyCollection)  && (Type == enmType.Custom))
                        {
                            m_blnResult = m_objPluginPropertyCollection.SetAttributeValue(strPropertyName, strAttributeName, strValue);
                        }
                    }
                }
            }
            return m_blnResult;
        }

        /// <summary>
        /// Adds a property to the collection specified
        /// </summary>
        /// <param name="Obj"></param>
        /// <param name="enmPropertyType"></param>
        /// <returns></returns>
        public bool AddProperty(Property Obj, enmType enmPropertyType)
        {
            bool m_blnAdded = false;
            if (null != Obj)
            {
                if ((null != m_objFrameworkPropertyCollection) && (enmPropertyType == enmType.Framework))
                {
                    m_blnAdded = m_objFrameworkPropertyCollection.Add(Obj);
                }
                if ((null != m_objPluginPropertyCollection) && (enmPropertyType == enmType.Custom))
                {
                    m_blnAdded = m_objPluginPropertyCollection.Add(Obj);
                }
            }
            return m_blnAdded;
        }

        /// <summary>
        /// Gets the total properties of the collection
        /// </summary>
        /// <returns></returns>
        public int GetPropertiesCount()
        {
            int m_intCount = -1;
            if ((null != m_objFrameworkPropertyCollection) && (null != m_objPluginPropertyCollection))
            {
                m_intCount = m_objFrameworkPropertyCollection.Count + m_objPluginPropertyCollection.Count;
            }
            return m_intCount;
        }

        /// <summary>
        /// Gets the total count of the Framework properties
        /// </summary>
        /// <returns></returns>
        public int GetFrameworkPropertiesCount()
        {
            int m_intCount = -1;
            if (null != m_objFrameworkPropertyCollection)
            {
                m_intCount = m_objFrameworkPropertyCollection.Count;
            }
            return m_intCount;
        }

        /// <summary>
        /// Gets the total count of the Plugin properties
        /// </summary>
        /// <returns></returns>
        public int GetPluginPropertiesCount()
        {
            int m_intCount = -1;
            if (null != m_objPluginPropertyCollection)
            {
                m_intCount = m_objPluginPropertyCollection.Count;
            }
            return m_intCount;
        }

        /// <summary>
        /// Gets the Property collection containing an attribute
        /// </summary>
        /// <param name="objAttr"></param>
        /// <param name="objPropColl"></param>
        /// <returns></returns>
        public bool GetPropertiesWithAttribute(TFAttribute objAttr, ref PropertyCollection objPropColl)
        {
            bool m_blnResult = false;
            if ((null != objAttr) && (null != objPropColl))
            {
                if (null != m_objFrameworkPropertyCollection)
                {
                    m_blnResult = m_objFrameworkPropertyCollection.GetPropertiesWithAttribute(objAttr, ref objPropColl);
                }
                if (null != m_objPluginPropertyCollection)
                {
                    m_blnResult = m_objPluginPropertyCollection.GetPropertiesWithAttribute(objAttr, ref objPropColl);
                }
            }
            return m_blnResult;
        }

        /// <summary>
        /// Set property value to any object (primitive or user defined objects.
        /// User defined objects should be serializable. If Should be able to Deserialize objectwise even when project reloaded)
        /// </summary>
        /// <typeparam name="T">Type of object that you are trying to add to set value</typeparam>
        /// <param name="strPropName">Property name</param>
        /// <param name="objValue">Object</param>
        /// <returns>
        /// True when the object is set to property. False otherwise</returns>
        public bool SetPropertyValueAsObject<T>(string strPropName, T objValue)
        {
            bool setStatus = false;
            if (String.IsNullOrEmpty(strPropName))
                return false ;

            if (objValue == null)
            {
                throw new InvalidObjectSetException("Invalid object set to framework");
            }

            //Checking whether object is serializable
            if (!IsSerializable(objValue))
            {
                throw new InvalidObjectSetException("Invalid object set. Only object that are serializable will be stored.");
            }
            //Convert incoming object to byte array
            byte[] serializedObj = objValue as byte[];
            if (serializedObj == null)
                serializedObj = ObjectToByteArray(objValue);
            
            if (m_objFrameworkPropertyCollection != null)
            {
                setStatus = m_objFrameworkPropertyCollection.SetPropertyValue(strPropName, serializedObj);
            }

            if (m_objPluginPropertyCollection != null && !setStatus)
            {
                //If framework property set success. Then no need to set the values in plugin prop collection. (No harm in setting both).
                setStatus = m_objPluginPropertyCollection.SetPropertyValue(strPropName, serializedObj);
            }

             //Return final status up to which level the value set was success.
            return setStatus;
        }

        /// <summary>
        /// Check whether the object given are serializable.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool IsSerializable(object obj)
        {
            return obj.GetType().IsSerializable;
        }
        /// <summary>
        /// Will convert the object given in to byte array
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private byte[] ObjectToByteArray(object obj)
        {
            //If it is byte array return as it is
            byte[] byteArray = obj as byte[];
            if (byteArray != null) 
                return byteArray ;

            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (MemoryStream ms = new System.IO.MemoryStream())
            {
                bformatter.Serialize(ms, obj);
               
                return ms.ToArray() ;
            }
        }

        /// <summary>
        /// Reads back an object stored by SetPropertyValueAsObject. The bytes come from the project
        /// file, so only the type asked for and the types it is made of (StoredTypeBinder) are read.
        /// </summary>
        private object ByteArrayToObject(byte[] arrBytes, Type objType)
        {
            using (MemoryStream memStream = new MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binForm = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                binForm.Binder = new StoredTypeBinder(objType);
                memStream.Write(arrBytes, 0, arrBytes.Length);
                memStream.Seek(0, SeekOrigin.Begin);

                return binForm.Deserialize(memStream);
            }
        }

        /// <summary>
        /// Binds the types named in a stored object's bytes to the type it is read as and the
        /// types of its serialized fields, their base classes', generic arguments' and array
        /// elements', in turn; any other type is refused. Names are compared without assembly
        /// versions, so that the bytes another build of the program wrote still read.
        /// </summary>
        private class StoredTypeBinder : System.Runtime.Serialization.SerializationBinder
        {
            private System.Collections.Generic.Dictionary<string, Type> m_objTypes = new System.Collections.Generic.Dictionary<string, Type>();

            public StoredTypeBinder(Type objType)
            {
                AddType(objType);
            }

            private void AddType(Type objType)
            {
                if (objType.FullName == null || m_objTypes.ContainsKey(Unversioned(objType.FullName)))
                    return;
                m_objTypes.Add(Unversioned(objType.FullName), objType);
                if (objType.HasElementType)
                    AddType(objType.GetElementType());
                foreach (Type objArgument in objType.GetGenericArguments())
                    AddType(objArgument);
                for (Type objDeclaring = objType; objDeclaring != null; objDeclaring = objDeclaring.BaseType)
                {
                    foreach (System.Reflection.FieldInfo objField in objDeclaring.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        if (!objField.IsNotSerialized)
                            AddType(objField.FieldType);
                    }
                }
            }

            private static string Unversioned(string strTypeName)
            {
                return System.Text.RegularExpressions.Regex.Replace(strTypeName, @", (Version|Culture|PublicKeyToken)=[^,\]]*", String.Empty);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type objType;
                if (!m_objTypes.TryGetValue(Unversioned(typeName), out objType))
                    throw new System.Runtime.Serialization.SerializationException("The stored value names a type it is not made of: " + typeName);
                return objType;
            }
        }

        /// <summary>
        /// Sets the property value to both framework and plugin collections - if present
        /// </summary>
        /// <param name="strPropName"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public bool SetPropertyValue(string strPropName, string strValue)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strPropName) && (Constants.EMPTY_STRING != strPropName))
            {
                if (strValue != Constants.NULL_STRING)
                {
                    if (null != m_objFrameworkPropertyCollection)
                    {
                        //Set the value in framework popert collection
                        m_blnResult = m_objFrameworkPropertyCollection.SetPropertyValue(strPropName, strValue);
                    }
                    if ((null != m_objPluginPropertyCollection) && (!m_blnResult))
                    {
                        //If framework property set success. Then no need to set the values in plugin prop collection. (No harm in setting both).
                        m_blnResult = m_objPluginPropertyCollection.SetPropertyValue(strPropName, strValue);
                    }
                }
            }
            return m_blnResult;
        }

        /// <summary>
        /// Overloaded method - to set the value into either framwork field or the plugin field
        /// </summary>
        /// <param name="strPropName"></param>
        /// <param name="Type"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private bool SetPropertyValue(string strPropName, enmType Type, string strValue)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strPropName) && (Constants.EMPTY_STRING != strPropName))
            {
                if (strValue != Constants.NULL_STRING)
                {
                    if ((null != m_objFrameworkPropertyCollection) && (Type == enmType.Framework))
                    {
                        m_blnResult = m_objFrameworkPropertyCollection.SetPropertyValue(strPropName, strValue);
                    }
                    if ((null != m_objPluginPropertyCollection)  && (Type == enmType.Custom))
                    {
                        m_blnResult = m_objPluginPropertyCollection.SetPropertyValue(strPropName, strValue);
                    }
                }
            }
            return m_blnResult;
        }
        #endregion

        #region Child Entity Related
        /// <summary>
        /// Given the ClassId the child collection falling under this classification is retrieved
        /// </summary>
        /// <param name="intEntityTypeCode"></param>
        /// <param name="objChildCollection"></param>
        /// <returns></returns>
        public bool GetChildCollectionOfType(int intEntityTypeCode, ref EntityCollection objChildCollection)
        {
            bool m_blnResult = false;
            if ((-1 != intEntityTypeCode) && (null != objChildCollection))
            {
                m_blnResult = m_objEntityCollection.GetCollectionOfType(intEntityTypeCode, ref objChildCollection);
            }
            return m_blnResult;
        }

        /// <summary>
        /// Given the EntityType the child collection falling under this classification is retrieved
        /// </summary>
        /// <param name="strEntityType"></param>
        /// <param name="objChildCollection"></param>
        /// <returns></returns>
        public bool GetChildCollectionOfType(string strEntityType, ref EntityCollection objChildCollection)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strEntityType) && (Constants.EMPTY_STRING != strEntityType) && (null != objChildCollection))
            {
                m_blnResult = m_objEntityCollection.GetCollectionOfType(strEntityType, ref objChildCollection);
            }
            return m_blnResult;
        }

        /// <summary>
        /// Retrieves the child entities having the specified property and with the specified property string value 
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="strPropertyValue"></param>
        /// <param name="objChildCollection"></param>
        /// <returns></returns>
        public bool GetChildCollectionWithProperty(string strPropertyName, string strPropertyValue, ref EntityCollection objChildCollection)
        {
            bool m_blnResult = false;
            if ((Constants.NULL_STRING != strPropertyName) && (Constants.EMPTY_STRING != strPropertyName))
            {
                if ((Constants.NULL_STRING != strPropertyValue) && (Constants.EMPTY_STRING != strPropertyValue))
                {
                    if (null != objChildCollection)
                    {
                        m_blnResult = m_objEntityCollection.GetCollectionWithProperty(strPropertyName, strPropertyValue, ref objChildCollection);
                    }
                }
            }
            return m_blnResult;
        }

        /// <summary>
        /// Checks whether a perticular value for a particular property is present or not
        /// </summary>
        /// <returns></returns>
        public bool IsPropertyValuePresent(string strPropertyName, string strPropertyValue)
        {
            bool m_blnResult = false;
            string m_strTemp = Constants.EMPTY_STRING;
            if ((strPropertyName != Constants.NULL_STRING) && (strPropertyName != Constants.EMPTY_STRING))
            {
                m_strTemp = GetPropertyValue(strPropertyName);
                if (strPropertyValue == m_strTemp)
                {
                    m_blnResult = true;
                }
            }
            return m_blnResult;
        }

        public object Clone()
        {
            Entity m_objEntity = new Entity();
            m_objEntity.ReadOnly = ReadOnly;
            m_objEntity.FrameworkPropertyCollection = this.FrameworkPropertyCollection.Clone();
            m_objEntity.FrameworkPropertyCollection.SetParent(m_objEntity);
            m_objEntity.PluginPropertyCollection = this.PluginPropertyCollection.Clone();
            m_objEntity.PluginPropertyCollection.SetParent(m_objEntity);
            
            if (this.EntityCollection != null)
            {
                for (int icount = 0; icount < this.EntityCollection.Count; icount++)
                {
                    m_objEntity.EntityCollection.Add((Entity)(this.EntityCollection[icount].Clone()));
                }
            }
            
            m_objEntity.FrameworkEventCollection = this.FrameworkEventCollection.Clone();
            m_objEntity.PluginEventCollection = this.PluginEventCollection.Clone();
            m_objEntity.CollectionChanged = this.CollectionChanged;
            m_objEntity.PropertyValueChanged = this.PropertyValueChanged;
            return m_objEntity;
        }

        /// <summary>
        /// Given the Unique ID of the Entity the souce entity will be returned.
        /// If bChild is set true then - the source entity will be searched for in the entire hierarchy, else it s checked in the immediate child collection only
        /// </summary>
        /// <param name="strEntityGUID"></param>
        /// <param name="blnChildCheck"></param>
        /// <returns></returns>
        public Entity GetEntity(string strEntityGUID, Boolean blnChildCheck)
        {
            m_objEntity = null;
            Entity m_objEntity_1 = null;
            if ((null != strEntityGUID) && (strEntityGUID != Constants.EMPTY_STRING))
            {
                if (blnChildCheck == true)
                {
                    if (strEntityGUID == this.GetPropertyValue("Id"))
                    {
                        return this;
                    }
                    m_objEntity_1 = this;
                    GetEntityByGUID(strEntityGUID, ref m_objEntity_1);
                    return m_objEntity;
                }
                else
                {
                    if (strEntityGUID == this.GetPropertyValue("Id"))
                    {
                        return this;
                    }
                    for (int icount = 0; icount < this.EntityCollection.Count; icount++)
                    {
                        if (strEntityGUID == this.EntityCollection[icount].GetPropertyValue("Id"))
                        {
                            m_objEntity_1 = this.EntityCollection[icount];
                            break;
                        }
                    }
                }
            }
            return m_objEntity_1;
        }

        private void GetEntityByGUID(string strEntityGUID, ref Entity objEntity)
        {
            Entity m_objEntity_2 = null;
            if (strEntityGUID == objEntity.GetPropertyValue("Id"))
            {
                m_objEntity = objEntity;
                return;
            }
            else
            {
                for (int icount = 0; icount < objEntity.EntityCollection.Count; icount++)
                {
                    m_objEntity_2 = objEntity.EntityCollection[icount];
                    GetEntityByGUID(strEntityGUID, ref m_objEntity_2);
                }
            }
        }

        public EntityCollection GetEntityCollection(int intEntityTypeCode, Boolean blnChildCheck)
        {
            EntityCollection m_objColl = new EntityCollection();
            if (intEntityTypeCode != -1)
            {
                if (intEntityTypeCode == this.EntityTypeCode)
                {
                    m_objColl.Add(this);
                    return m_objColl;
                }
                else
                {
                    if (!blnChildCheck)
                    {
                        for (int icount = 0; icount < this.EntityCollection.Count; icount++)
                        {
                            if (intEntityTypeCode == this.EntityCollection[icount].EntityTypeCode)
                            {
                                m_objColl.Add(this.EntityCollection[icount]);
                            }
                        }
                    }
                    else
                    {
                        Entity objEnt = this;
                        return GetEntityByTypeCode(intEntityTypeCode, ref objEnt, ref m_objColl);
                    }
                }
            }
            return m_objColl;
        }

        public EntityCollection GetEntityCollection(string strEntityType, Boolean blnChildCheck)
        {
            EntityCollection m_objColl = new EntityCollection();
            if ((null != strEntityType) && (strEntityType != Constants.EMPTY_STRING))
            {
                if (strEntityType == this.EntityType)
                {
                    m_objColl.Add(this);
                    return m_objColl;
                }
                else
                {
                    if (!blnChildCheck)
                    {
                        for (int icount = 0; icount < this.EntityCollection.Count; icount++)
                        {
                            if (strEntityType == this.EntityCollection[icount].EntityType)
                            {
                                m_objColl.Add(this.EntityCollection[icount]);
                            }
                        }
                    }
                    else
                    {
                        Entity objEnt = this;
                        return GetEntityByType(strEntityType, ref objEnt, ref m_objColl);
                    }
                }
            }
            return m_objColl;
        }

        private EntityCollection GetEntityByTypeCode(int intTypeCode, ref Entity objEntity, ref EntityCollection objColl)
        {
            if (intTypeCode == objEntity.EntityTypeCode)
            {
                objColl.Add(objEntity);
            }
            else if (objEntity.EntityCollection.Count > 0)
            {
                for (int icount = 0; icount < objEntity.EntityCollection.Count; icount++)
                {
                    Entity objEnt = objEntity.EntityCollection[icount];
                    GetEntityByTypeCode(intTypeCode, ref objEnt, ref objColl);
                }
            }
            else
            {
                return objColl;
            }
            return objColl;
        }

        private EntityCollection GetEntityByType(string strEntityType, ref Entity objEntity, ref EntityCollection objColl)
        {
            if (strEntityType == objEntity.EntityType)
            {
                objColl.Add(objEntity);
            }
            else if (objEntity.EntityCollection.Count > 0)
            {
                for (int icount = 0; icount < objEntity.EntityCollection.Count; icount++)
                {
                    Entity objEnt = objEntity.EntityCollection[icount];
                    GetEntityByType(strEntityType, ref objEnt, ref objColl);
                }
            }
            else
            {
                return objColl;
            }
            return objColl;
        }

        private string GetEntityInfoInText()
        {
            string m_strEditorType = GetPropertyValue("EditorType");
            StringBuilder m_objEntityInfo = new StringBuilder();
            m_objEntityInfo = new StringBuilder();
            m_objEntityInfo.Append("Name   :" + this.Name);
            m_objEntityInfo.Append("\n");
            for (int jcount = 0; jcount < m_objPluginPropertyCollection.Count; jcount++)
            {
                m_objEntityInfo.Append(m_objPluginPropertyCollection[jcount].Name);
                m_objEntityInfo.Append(" :  ");
                m_objEntityInfo.Append(m_objPluginPropertyCollection[jcount].Value);
                m_objEntityInfo.Append("\n");
            }
            return m_objEntityInfo.ToString();
        }

        public System.Drawing.Bitmap GetBitmap()
        {
            return null;
        }

        public Boolean SetBitmap(System.Drawing.Bitmap objBitmap)
        {
            return false;
        }

        private void GetEntityByID(long lnID, ref Entity objEntity)
        {
            Entity m_objEntity_2 = null;
            if (objEntity != null)
            {
                if (lnID == System.Convert.ToInt64(objEntity.GetPropertyValue("Id")))
                {
                    m_objEntity = objEntity;
                    return;
                }
                else
                {
                    for (int icount = 0; icount < objEntity.EntityCollection.Count; icount++)
                    {
                        m_objEntity_2 = objEntity.EntityCollection[icount];
                        GetEntityByID(lnID, ref m_objEntity_2);
                    }
                }
            }
        }
        #endregion

        #region Event Related
        //When ever a property value changes in the internal structure this method is called
        internal void OnPropertyValueChanged(string ProjectId, enmType Type, Property changedProperty)
        {
            //Keep track of the updated properties - so that the changes are reflected in a delta file during save.
            //During a delta save all the updated properties starting from the first save in the session to the last save will be reflected - thus saving space.
            this.UpdatedPropertyCollection.Add((Property)changedProperty.Clone());
            if (PropertyValueChanged != null)
            {
                PropertyValueChanged(ProjectId, Type);
            }
        }

        //Clears the collection keeping track of the updated properties
        public void ClearUpdatedPropertyCollection()
        {
            PropertyCollection updatedPropColl = UpdatedPropertyCollection.Clone();
            for (int propCount = 0; propCount < updatedPropColl.Count; propCount++)
            {
                UpdatedPropertyCollection.Remove(updatedPropColl[propCount]);
            }
        }

        //When ever a child entity is added/removed in the internal structure this method is called
        public void OnCollectionChanged(string ProjectId, string strEntityID, string strEntityType, enmOperation enmOper)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(ProjectId, strEntityID, strEntityType, enmOper);
            }
        }

        //Clears the delegate handlers for the property added and entity added events
        public void MakeHandlerAssignmentNull()
        {
            CollectionChanged = null;
            PropertyValueChanged = null;
        }

        private void FillInternalEvents(EventCollection m_objInternalEventCollection)
        {
            if (m_objInternalEventCollection != null)
            {
                Event m_objEvent = new Event();
                m_objEvent = new Event();
                m_objEvent.Name = "PropertyAdded";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYADDED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "PropertyRemoved";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYREMOVED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityAddedBegin";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYADDEDBEGIN;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityRemovedBegin";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYREMOVEDBEGIN;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "PropertyValueChanged";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityAdded";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYADDED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityRemoved";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYREMOVED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityReplaced";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYREPLACED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
                m_objEvent = new Event();
                m_objEvent.Name = "EntityInserted";
                m_objEvent.EventCode = Constants.EVENT_FRAMEWORK_ENTITYINSERTED;
                m_objEvent.GroupName = Constants.STRING_FRAMEWORK;
                m_objEvent.State = enmEventState.Enabled;
                m_objEvent.Type = enmType.Framework;
                m_objEvent.AccessControl = false;
                m_objInternalEventCollection.Add(m_objEvent);
            }
        }
        #endregion

        #region Load/Save Related
        private bool SaveProject(string strActivePlugin, string strFilename)
        {
            bool m_blnResult = false;
            XmlTextWriter mywriter = new XmlTextWriter(strFilename, System.Text.Encoding.Default);
            // create the xml document
            // start element ROOT
            mywriter.WriteStartElement("PROJECT");
            mywriter.WriteAttributeString("PluginName", strActivePlugin);
            mywriter.WriteAttributeString("FV", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
            mywriter.WriteStartElement("EC");
            this.writeentity(this, mywriter);
            //End the element EC
            mywriter.WriteEndElement();
            //End the element PROJECT
            mywriter.WriteEndElement();
            mywriter.Flush();
            mywriter.Close();
            m_blnResult = true;
            return m_blnResult;
        }

        private void writeentity(Entity objentity, XmlTextWriter mywriter)
        {
            mywriter.WriteStartElement("E");
            mywriter.WriteAttributeString("EntityType", objentity.GetPropertyValue("EntityType"));
            mywriter.WriteAttributeString("Category", objentity.GetPropertyValue("Category"));
            mywriter.WriteStartElement("PC");
            int intPropCount = 0;
            for (int icount = 0; icount < objentity.FrameworkPropertyCollection.Count; icount++)
            {
                writeProperty(objentity.FrameworkPropertyCollection[icount], mywriter);
                intPropCount++;
            }
            for (int icount = 0; icount < objentity.PluginPropertyCollection.Count; icount++)
            {
                writeProperty(objentity.PluginPropertyCollection[icount], mywriter);
                intPropCount++;
            }
            if (intPropCount == 0)
            {
                mywriter.WriteString(Constants.NULL_STRING);
            }
            mywriter.WriteEndElement();
            mywriter.WriteStartElement("EC");
            int intEntityCount = 0;
            for (int icount = 0; icount < objentity.EntityCollection.Count; icount++)
            {
                writeentity(objentity.EntityCollection[icount], mywriter);
                intEntityCount++;
            }
            if (intEntityCount == 0)
            {
                mywriter.WriteString(Constants.NULL_STRING);
            }
            mywriter.WriteEndElement();
            mywriter.WriteEndElement();
        }
        private void writeEvent(Event objevent, XmlTextWriter mywriter)
        {
            mywriter.WriteStartElement("EV");
            mywriter.WriteString("\n");
            mywriter.WriteElementString("N", objevent.Name);
            mywriter.WriteElementString("EC", objevent.EventCode.ToString());
            mywriter.WriteElementString("T", objevent.Type.ToString());
            mywriter.WriteElementString("S", objevent.State.ToString());
            mywriter.WriteElementString("GN", objevent.GroupName);
            mywriter.WriteElementString("AC", objevent.AccessControl.ToString());
            mywriter.WriteString("\n");
            mywriter.WriteEndElement();
            mywriter.WriteString("\n");
        }

        private void writeProperty(Property objprop, XmlTextWriter mywriter)
        {
            mywriter.WriteStartElement("P");
            mywriter.WriteString("\n");
            mywriter.WriteElementString("N", objprop.Name);
            mywriter.WriteString("\n");
            mywriter.WriteElementString("V", objprop.Value);
            mywriter.WriteString("\n");
            mywriter.WriteStartElement("AC");
            mywriter.WriteString("\n");
            for (int icount = 0; icount < objprop.TFAttrCollection.Count; icount++)
            {
                if ((objprop.TFAttrCollection[icount].Name != Constants.ATTRIBUTE_NAME) && (objprop.TFAttrCollection[icount].Name != Constants.ATTRIBUTE_VALUE))
                {
                    writeAttribute(objprop.TFAttrCollection[icount], mywriter);
                }
            }
            mywriter.WriteEndElement();
            mywriter.WriteString("\n");
            mywriter.WriteEndElement();
            mywriter.WriteString("\n");
        }
        private void writeAttribute(TFAttribute objattr, XmlTextWriter mywriter)
        {
            mywriter.WriteStartElement("A");
            mywriter.WriteString("\n");
            mywriter.WriteElementString("N", objattr.Name);
            mywriter.WriteString("\n");
            mywriter.WriteElementString("V", objattr.Value);
            mywriter.WriteString("\n");
            mywriter.WriteEndElement();
            mywriter.WriteString("\n");
        }
        private Boolean writeEntity(Entity objEntity, XmlTextWriter mywriter)
        {
            Boolean m_blnResult = false;
            if ((null != objEntity) && (null != mywriter))
            {
                // create the xml document
                // start element ROOT
                mywriter.WriteStartElement("E");
                mywriter.WriteAttributeString("T", objEntity.Type.ToString());
                mywriter.WriteAttributeString("FV", objEntity.FrameworkVersion);
                mywriter.WriteAttributeString("PV", objEntity.PlugInVersion);
                mywriter.WriteAttributeString("R", objEntity.Root.ToString());
                mywriter.WriteString("\n");
                mywriter.WriteStartElement("PC");
                mywriter.WriteString("\n");
                for (int icount = 0; icount < objEntity.FrameworkPropertyCollection.Count; icount++)
                {
                    writeProperty(objEntity.FrameworkPropertyCollection[icount], mywriter);
                }
                for (int icount = 0; icount < objEntity.PluginPropertyCollection.Count; icount++)
                {
                    writeProperty(objEntity.PluginPropertyCollection[icount], mywriter);
                }
                //End the element PC
                mywriter.WriteEndElement();
                mywriter.WriteString("\n");
                mywriter.WriteString("\n");
                mywriter.WriteStartElement("EC");
                mywriter.WriteString("\n");
                for (int icount = 0; icount < objEntity.EntityCollection.Count; icount++)
                {
                    writeEntity(objEntity.EntityCollection[icount], mywriter);
                }
                //End the element ENTITYCOLLECTION
                mywriter.WriteEndElement();
                mywriter.WriteString("\n");
                //End the element E
                mywriter.WriteEndElement();
                m_blnResult = true;
            }
            return m_blnResult;
        }

        private Boolean SaveAsInstance(Entity objEntity, string strFileName)
        {
            Boolean m_blnResult = false;
            XmlTextWriter myWriter = null;
            if (objEntity != null)
            {
                if ((strFileName != Constants.NULL_STRING) && (strFileName != Constants.EMPTY_STRING))
                {
                    // create the xml document
                    try
                    {
                        myWriter = new XmlTextWriter(strFileName, System.Text.Encoding.Default);
                        if (myWriter != null)
                        {
                            m_blnResult = writeEntity(objEntity, myWriter);
                            myWriter.Flush();
                            myWriter.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return m_blnResult;
        }
        #endregion

        public EntityCollection GetChildCollectionWithPropertyName(string strPropertyName)
        {
            EntityCollection objChildCollection = null;
            if ((strPropertyName != Constants.NULL_STRING) && (strPropertyName != Constants.EMPTY_STRING))
            {
                objChildCollection = this.EntityCollection.GetCollectionWithPropertyName(strPropertyName);
            }
            return objChildCollection;
        }

        public string GetSourceId()
        {
            string m_strResult = Constants.EMPTY_STRING;
            string m_strValue = Constants.EMPTY_STRING;
            m_strValue = GetPropertyValue("Source");
            if ((Constants.EMPTY_STRING != m_strValue) && (Constants.NULL_STRING != m_strValue))
            {
                try
                {
                    m_strResult = m_strValue.Split(new char[] { '.' })[0];
                }
                catch (System.Exception)
                {
                }
            }
            return m_strResult;
        }

        public string GetSourcePropertyName()
        {
            string m_strResult = Constants.EMPTY_STRING;
            string m_strValue = Constants.EMPTY_STRING;
            m_strValue = GetPropertyValue("Source");
            if ((Constants.EMPTY_STRING != m_strValue) && (Constants.NULL_STRING != m_strValue))
            {
                try
                {
                    m_strResult = m_strValue.Substring((m_strValue.IndexOf(".") + 1));
                }
                catch (System.Exception)
                {
                }
            }
            return m_strResult;
        }

        public string GetDestinationId()
        {
            string m_strResult = Constants.EMPTY_STRING;
            string m_strValue = Constants.EMPTY_STRING;
            m_strValue = GetPropertyValue("Destination");
            if ((Constants.EMPTY_STRING != m_strValue) && (Constants.NULL_STRING != m_strValue))
            {
                try
                {
                    m_strResult = m_strValue.Split(new char[] { '.' })[0];
                }
                catch (System.Exception)
                {
                }
            }
            return m_strResult;

        }

        public string GetDestinationPropertyName()
        {
            string m_strResult = Constants.EMPTY_STRING;
            string m_strValue = Constants.EMPTY_STRING;
            m_strValue = GetPropertyValue("Destination");
            if ((Constants.EMPTY_STRING != m_strValue) && (Constants.NULL_STRING != m_strValue))
            {
                try
                {
                    m_strResult = m_strValue.Substring((m_strValue.IndexOf(".") + 1));
                }
                catch (System.Exception)
                {
                }
            }
            return m_strResult;
        }

        public void SendToBack(EntityCollection objEC)
        {
            if ((null != objEC) && (null != this.EntityCollection))
            {
                for (int icount = 0; icount < this.EntityCollection.Count; icount++)
                {
                    this.EntityCollection[icount].SetPropertyValue("ZIndex", "0");
                }
                for (int jcount = 0; jcount < objEC.Count; jcount++)
                {
                    string m_strGUID = objEC[jcount].GetPropertyValue("Id");
                    if (Constants.EMPTY_STRING != m_strGUID && Constants.NULL_STRING != m_strGUID)
                    {
                        Entity objEntity = this.GetEntity(m_strGUID, true);
                        if (null != objEntity)
                        {
                            objEntity.SetPropertyValue("ZIndex", "1");
                        }
                    }
                }
            }
        }
    }
}
