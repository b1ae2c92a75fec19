/*
 * Holds one cloned Entity as clipboard content, together with a tool name, an operation and a
 * comma-separated list of parent type codes under which it may be pasted. SetData stores a clone,
 * but it reports success only when a usable tool name and a non-empty parent list are also given.
 * IsDataPresent and the paste-side getters depend on that parent list being set. GetData returns a
 * clone of the stored entity or, in multi-selection mode, a new container holding clones of the
 * matching children. GetClipBoardEntity returns a clone only when the requested parent type code
 * is in the stored list, and ClearClipBoard drops both the entity and the list.
 */
using System;
namespace ToolFramework
{
    public class ClipBoardData
    {
        /// <summary>
        /// Holds either a clone made in SetData or null, and every getter hands out a further
        /// clone, so callers never share this instance.
        /// </summary>
        Entity m_objClipBoardEntity;
        /// <summary>
        /// Parent type codes split from the string given to SetData; while this is null,
        /// IsDataPresent is false and nothing can be pasted.
        /// </summary>
        string[] m_strParantEntityTypeCode;
        string m_strToolName;
        enmOperation m_objenmOperation;
        /// <summary>
        /// In multi-selection mode the stored entity is a container whose EntityCollection holds
        /// the selected entities, and GetData filters those children by type code.
        /// </summary>
        bool m_bMultipleSelection;

        public ClipBoardData()
        {
        }

        /// <summary>
        /// Returns the status of multiple selection
        /// </summary>
        /// <returns></returns>
        public bool IsMultySelected()
        {
            return m_bMultipleSelection;
        }

        /// <summary>
        /// Sets the entity status
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="srtParentTypeCode"></param>
        /// <param name="strToolName"></param>
        /// <param name="objenmOperation"></param>
        /// <param name="bMultipleSelection"></param>
        /// <returns></returns>
        public bool SetData(Entity objEntity, string srtParentTypeCode, string strToolName, enmOperation objenmOperation, bool bMultipleSelection)
        {
            bool bSetData = false;
            if (objEntity != null)
            {
                // The entity is cloned and the parent list reset before the other checks run, so a
                // call that later fails still replaces the previous content and leaves
                // IsDataPresent false.
                m_objClipBoardEntity = (Entity)objEntity.Clone();
                m_strParantEntityTypeCode = null;
                // Tool name, operation and selection mode are updated only when the name equals
                // neither constant; otherwise the previous values remain.
                if (strToolName != Constants.EMPTY_STRING && strToolName != Constants.NULL_STRING)
                {
                    m_strToolName = strToolName;
                    m_objenmOperation = objenmOperation;
                    m_bMultipleSelection  = bMultipleSelection;
                    if(srtParentTypeCode != null && srtParentTypeCode != Constants.EMPTY_STRING)
                    {
                        // The split keeps spaces and empty entries: "3,7" gives "3" and "7", but
                        // "3, 7" gives "3" and " 7", and " 7" never matches "7" later.
                        m_strParantEntityTypeCode = srtParentTypeCode.Split(',');
                        bSetData = true;
                    }
                }
            }
            // True only when the entity, tool name and parent list were all accepted; a null
            // entity leaves everything unchanged.
            return bSetData;
        }

        public Entity GetData(int intEntityTypeCode)
        {
            Entity objEntity = null;
            int intEntityCount;
            int intLoopCounter;
            // A type code of zero or less, or an empty clipboard, returns null.
            if (intEntityTypeCode > 0 && m_objClipBoardEntity != null)
            {
                if (!m_bMultipleSelection)
                {
                    // Single selection returns a clone only when the stored entity's own type code
                    // matches; otherwise it returns null.
                    if ((m_objClipBoardEntity.EntityTypeCode).Equals(intEntityTypeCode))
                    {
                        objEntity = (Entity)m_objClipBoardEntity.Clone();
                    }
                }
                else
                {
                    // Multi selection always returns a container with type code -1, even when no
                    // child matches, so callers then get an empty collection rather than null.
                    objEntity = new Entity();
                    objEntity.EntityTypeCode =-1;
                    intEntityCount = m_objClipBoardEntity.EntityCollection.Count;
                    for (intLoopCounter = 0; intLoopCounter < intEntityCount; intLoopCounter++)
                    {
                        if (m_objClipBoardEntity.EntityCollection[intLoopCounter].EntityTypeCode.Equals(intEntityTypeCode))
                        {
                            // Children are added as clones, so changes to them do not change the
                            // clipboard content.
                            objEntity.EntityCollection.Add((Entity)m_objClipBoardEntity.EntityCollection[intLoopCounter].Clone());
                        }
                    }
                    
                }
            }
            return objEntity;
        }
        /// <summary>
        /// Returns the Operation code
        /// </summary>
        /// <returns></returns>
        public enmOperation GetOperation()
        {
            return m_objenmOperation;
        }

        /// <summary>
        /// Returns the Data present or not
        /// </summary>
        /// <returns></returns>
        public bool IsDataPresent()
        {
            bool bDataPresent = false;
            // Requires the parent list, so after SetData fails on the tool name or the parent
            // string, an entity can be stored while this still returns false.
            if (m_strParantEntityTypeCode != null && m_strParantEntityTypeCode.Length > 0 && m_objClipBoardEntity != null)
            {
                bDataPresent = true;
            }
            return bDataPresent;
        }

        /// <summary>
        /// Sets the entity to null
        /// </summary>
        /// <returns></returns>
        public bool ClearClipBoard()
        {
            bool bOperation = false;
            m_strParantEntityTypeCode = null;
            m_objClipBoardEntity = null;           
            // Always returns true, and the tool name, operation and selection flag keep their
            // values.
            bOperation = true;
            return bOperation;
        }

        public Entity GetClipBoardEntity(string strParentTypeCode)
        {
            Entity objEntity = null; 
            // Unlike GetData, this ignores the selection mode and type code and clones the whole
            // stored entity, container included.
            if (IsClipDataPresentWhoseParentTypecode(strParentTypeCode))
            {
                objEntity = (Entity)m_objClipBoardEntity.Clone();   
            }
            return objEntity;           
        }

        public bool IsClipDataPresentWhoseParentTypecode(string strParentTypeCode)
        {
             bool bDataPresent = false;
             if (IsDataPresent() && CheckParentTypeCodeOfEntity(strParentTypeCode))
             {
                 bDataPresent = true;
             }
             return bDataPresent;
        }

        private bool CheckParentTypeCodeOfEntity(string strParentTypeCode)
        {
            bool bParentTypeCode = false;
            if (strParentTypeCode != null && strParentTypeCode != Constants.EMPTY_STRING && m_strParantEntityTypeCode != null && m_strParantEntityTypeCode.Length > 0)
            {
                int intLenth = m_strParantEntityTypeCode.Length;
                for (int intLoopCounter = 0; intLoopCounter < intLenth; intLoopCounter++)
                {
                    // Exact, case-sensitive string match against each stored entry; for example, a
                    // stored "3,7" accepts "7" but not "07".
                    if (m_strParantEntityTypeCode[intLoopCounter].Equals(strParentTypeCode))
                    {
                        bParentTypeCode = true;
                        break;
                    }
                }
            }
            
            
            return bParentTypeCode;
        }

    }
}
