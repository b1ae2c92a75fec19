namespace ToolFramework
{
    using System.Collections;

    /// <summary>
    /// Entity manager contract; it keeps entity types, instances and the entity collection.
    /// </summary>
    public interface IEntityMgr : IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Links the manager to the tool infrastructure.
        /// </summary>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// Loads an entity definition from an EDL file.
        /// </summary>
        bool AddEntity(string strEDLFilePath);

        /// <summary>
        /// Adds an entity instance file from the source folder to the destination folder.
        /// </summary>
        bool AddEntityInstance(string strSourceFolder, string strDestinationFolder, string strInstanceFileName);

        /// <summary>
        /// Loads an include file.
        /// </summary>
        bool AddIncludeFile(string strIncludeFilePath);

        /// <summary>
        /// Entities can be cloned by type name or by type code.
        /// </summary>
        Entity CloneEntity(string strEntityType);

        /// <summary>
        /// Code-based form of CloneEntity.
        /// </summary>
        Entity CloneEntity(int iEntityTypeCode);

        //This method clones an entity instance
        Entity CloneEntityInstance(string strInstanceName);

        //Get the all the child Entities of an Entity
        ArrayList GetAllChildEntityTypes(Entity objEntity);

        /// <summary>
        /// Return the list of Child objects for the given Entity Type.
        /// </summary>
        /// <param name="EntityTypeCode"></param>
        /// <returns></returns>
        ArrayList GetChildCollection(string EntityTypeCode);

        /// <summary>
        /// Entity looked up by its type name.
        /// </summary>
        Entity GetEntity(string stEntityType);

        /// <summary>
        /// Whole entity collection.
        /// </summary>
        EntityCollection GetEntityCollection();

        //Get the entity for the entity type code
        Entity GetEntityFromTypeCode(int intEntityTypeCode);

        //Get an entity instance from the Instance collection
        Entity GetEntityInstance(string strName);

        //Clears all the framework's entities
        void ClearAllEntities();

        /// <summary>
        /// Clear the entity collection object
        /// </summary>
        void ClearAll();

        //Clears all the framework's entity instances from memory
        void ClearAllEntityInstance();

        /// <summary>
        /// Gets the dummy entity object.
        /// </summary>
        Entity GetDummyEntity();

        /// <summary>
        /// Resource key for the entity type code, passed as a string.
        /// </summary>
        string GetEntityResxKey(string strEntityTypeCode);

        //Get the Event by passing entity type code and localized Event name
        string GetEventName(int iEntityCode, string strLocalizedEventName);
    }
}
