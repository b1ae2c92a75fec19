namespace ToolFramework
{
    using System;
    using System.Linq;

    /// <summary>
    /// Tool's internal block structure, used to store temperory data for effecient retrival in the later operations.
    /// Some entity operations like copy, cut etc, supply the entity type as heiratical string
    /// For eg, To add a pump, the operation will supply following heiratical string :
    //// Plant#General#Pump
    /// The list describes to data storage mechanism in the tool.
    /// * Plant : It is a block for type Plant, with Plant's ID as value of the key : "General" . 
    ///           The tool allows developer to specify key/value pair if needed. different properties like from view, status etc
    /// * General: Plant holds a block for the key General. Using heiratical string, it indentifies that General should be fetched from plant block!
    ///            For General, it might store Plant and QE block...!
    ///            Similarly pump is calculated from Plant --> QE --> Pump's blocks.
    /// * Pump: As the block for the last element of the heitariacal string, it stores the ID of the pump as value of the key "Pump". 
    ///         
    /// </summary>
    public interface IBlock
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// Set_Attribute(objKey, objValue): Sets the key value pair
        /// </summary>
        /// <param name="objKey">The object key.</param>
        /// <param name="objValue">The object value.</param>
        void Set_Attribute(object objKey, object objValue);

        /// <summary>
        /// Get_Attributes(objKey): Get the value from the attribute store
        /// </summary>
        /// <param name="objKey">The object key.</param>
        /// <returns>A object</returns>
        object Get_Attribute(object objKey);

        /// <summary>
        /// AddBlock(strID): Add a new block with given ID... 
        /// To store a value against the key for example 'Plant', we have to,
        /// 1. Store k,v pair in the Block_Attribute_Store store
        /// 2. Increment the Child_Count attribute
        /// 3. Increment all the ancestors Descendent_Count attribute
        /// </summary>
        /// <param name="strID">The STR identifier.</param>
        /// <returns>A block</returns>
        IBlock AddBlock(string strID); 
        
        /// <summary>
        /// Removes the block.
        /// </summary>
        /// <param name="strID">The STR identifier.</param>
        /// <returns>A bool</returns>
        bool RemoveBlock(string strID);

        /// <summary>
        /// GetBlock(objKey): Returns the value stored in the block store for a key!
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns>A block</returns>
        IBlock GetBlock(string ID);

        /// <summary>
        /// Gets the index of the block.
        /// This may be useful for getting Block Index. It may be useful in sibling elements handling for a single level
        /// For example; In PDP calculations, A. PDP calculations --> PDP --> Pump1..1000
        /// for index based Get_Block_Info.., we have provide index as a params.!
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns>A int</returns>
        int GetBlockIndex(string ID);
    }
}
