/*
 * Keeps one tool's shared editing memory: a clipboard object, the current event and selection
 * contexts, and bounded undo and redo stacks. Edits arrive as EntityEventArgs and are turned into
 * UndoRedoData snapshots that hold cloned entities and properties plus a "Window,View" key. Each
 * snapshot goes onto a CustomStack that drops its oldest entry when full. Undo and redo queries
 * and pops act only when the top entry's key matches the calling window and view, and a popped
 * snapshot is turned back into a fresh EntityEventArgs. Connect must run with a non-null
 * infrastructure before any stack method, because it creates both stacks with the configured size.
 */
using System.Globalization;
using System.Collections;
using System.Resources;
using System;
using System.Collections.Generic;
using System.Text;

namespace ToolFramework
{
    #region [Class: UndoRedoData]
    /// <summary>
    /// Snapshot of one undoable action. strChecker is the "Window,View" key that the CanUndo,
    /// CanRedo and Pop methods compare against, and strIndex keeps the event's Parameter text.
    /// Entities and properties are clones taken when the action was pushed.
    /// </summary>
    class UndoRedoData
    {
        public string strParentID = null;
        public EntityCollection objEntities = new EntityCollection();
        public ArrayList objEntitiesGuid = new ArrayList();
        public PropertyCollection objProperties = new PropertyCollection();
        public string strIndex = null;
        public string strOperation = null;
        public int nEventCode;
        public string strChecker = null;
        public object Tag;
    }
    #endregion [Class: UndoRedoData]

    /// <summary>
    /// Holds the clipboard data, the event and select contexts and the undo/redo stacks
    /// </summary>
    public class MemoryMgr : IMemoryMgr
    {
        #region [Private Members]

        private ClipBoardData clipBoardData;
        private EntityEventArgs eventContext;
        private EntityEventArgs selectContext;
        private IToolInfrastructure toolInfrastructure;
        /// <summary>
        /// Both stacks stay null until Connect creates them, so every push, pop, query and
        /// ClearMemory call depends on Connect having run first.
        /// </summary>
        private CustomStack<UndoRedoData> undoActionStack;
        private CustomStack<UndoRedoData> redoActionStack;
        /// <summary>
        /// Replaced by the configured count in Connect; -1 is only the value before that.
        /// </summary>
        private int maxUndoRedoCount = -1;

        #endregion [Private Members]

        #region [IMgr Implementation]

        public bool Initialize()
        {
            return true;
        }

        public bool Uninitialize()
        {
            ClearMemory();
            return true;
        }

        /// <summary>
        /// A null argument returns early without creating the stacks.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            if (objIToolInfrastructure == null)
                return;
            else
                this.toolInfrastructure = objIToolInfrastructure;

            maxUndoRedoCount = toolInfrastructure.GetIConfigMgr().GetNoofUndoRedo();
            undoActionStack = new CustomStack<UndoRedoData>(maxUndoRedoCount);
            redoActionStack = new CustomStack<UndoRedoData>(maxUndoRedoCount);
        }

        #endregion [IMgr Implementation]

        #region [IMemoryMgr Implementation]

        /// <summary>
        /// A null argument is rejected and leaves any earlier clipboard object in place.
        /// </summary>
        public bool SetClipBoardData(ClipBoardData objData)
        {
            bool success = (objData == null) ? false : true;

            if (success)
            {
                this.clipBoardData = objData;
            }

            return success;
        }
        public ClipBoardData GetClipBoardData()
        {
            return clipBoardData;
        }

        public bool IsAnyClipDataPresent()
        {
            bool bCopyCut = false;

            if (clipBoardData != null)
            {
                bCopyCut = clipBoardData.IsDataPresent();
            }

            return bCopyCut;
        }

        /// <summary>
        /// Returns false only when no clipboard object exists; after ClearMemory one always does.
        /// </summary>
        public bool ClearClipBoard()
        {
            bool bSuccess = (clipBoardData == null) ? false : true;
            if (bSuccess)
                clipBoardData.ClearClipBoard();
            return bSuccess;
        }

        /// <summary>
        /// Takes a comma-separated list and stops at the first code the clipboard matches. For
        /// example, " A, ,B" is checked as "A" and then "B", with the blank entry skipped. A null
        /// clipboard or null list gives false.
        /// </summary>
        public bool IsClipDataPresentWhoseParentTypeCode(string strParentTypeCode)
        {
            if (clipBoardData == null || strParentTypeCode == null)
            {
                return false;
            }

            bool success = false;

            string[] strParentTypeCodeArr = strParentTypeCode.Split(',');

            foreach (string strTypeCode in strParentTypeCodeArr)
            {
                string tempStrTypeCode = strTypeCode.Trim();
                if (!string.IsNullOrEmpty(tempStrTypeCode))
                {
                    success = clipBoardData.IsClipDataPresentWhoseParentTypecode(tempStrTypeCode);

                    if (success)
                        break;
                }
            }

            return success;
        }
        public bool PushToUndoStack(EntityEventArgs objData, bool clearRedo = false)
        {
            bool bSuccess = false;

            // Overwrites Parameter on the caller's args before conversion. For example, EventCode
            // 7 with EventName "Delete" becomes "7,Delete", and ConvertEEAtoURD stores that text
            // as strIndex.
            objData.Parameter = string.Format("{0},{1}", objData.EventCode, objData.EventName);
            UndoRedoData objUndoRedoData = ConvertEEAtoURD(objData);

            if (objUndoRedoData != null)
            {
                undoActionStack.CheckStackLimitAndPush(objUndoRedoData);
                bSuccess = true;

                // Lets the caller drop redo history when a new action makes the redone states
                // unreachable.
                if (clearRedo)
                {
                    redoActionStack.Clear();
                }
            }

            return bSuccess;
        }
        /// <summary>
        /// Unlike PushToUndoStack, this leaves Parameter untouched, so strIndex keeps whatever
        /// Parameter the caller set.
        /// </summary>
        public bool PushToRedoStack(EntityEventArgs objData)
        {
            bool bSuccess = false;

            UndoRedoData objUndoRedoData = ConvertEEAtoURD(objData);
            if (objUndoRedoData != null)
            {
                redoActionStack.CheckStackLimitAndPush(objUndoRedoData);
                bSuccess = true;
            }

            return bSuccess;
        }
        /// <summary>
        /// Returns null when the args or either source name is null; both push methods then report
        /// false and push nothing.
        /// </summary>
        private UndoRedoData ConvertEEAtoURD(EntityEventArgs objData)
        {
            UndoRedoData objUndoRedoData = null;
            if (objData != null && objData.SourceWindowName != null && objData.SourceViewName != null)
            {
                objUndoRedoData = new UndoRedoData();

                StringBuilder strBldr = new StringBuilder(objData.SourceWindowName);
                strBldr.Append(",");
                strBldr.Append(objData.SourceViewName);
                // Window name comes first, then view, for example "Main,Design". CanUndo, CanRedo
                // and the Pop methods rebuild the key in the same order, so changing it here
                // breaks all of them.
                objUndoRedoData.strChecker = strBldr.ToString();

                objUndoRedoData.strParentID = objData.ParentId;
                objUndoRedoData.nEventCode = objData.EventCode;

                objUndoRedoData.Tag = objData.Tag;

                if (objData.PropertiesOnEvent != null)
                {
                    for (int propertyCounter = 0; propertyCounter < objData.PropertiesOnEvent.Count; propertyCounter++)
                    {
                        // Properties are cloned so that later changes to the live objects do not
                        // alter the stored snapshot.
                        objUndoRedoData.objProperties.Add((Property)objData.PropertiesOnEvent[propertyCounter].Clone());
                    }
                }

                if (objData.Parameter != null)
                    objUndoRedoData.strIndex = objData.Parameter.ToString();

                // The reference returned by EntitiesGuid is stored as is, without cloning its
                // items.
                objUndoRedoData.objEntitiesGuid = objData.EntitiesGuid;
                objUndoRedoData.strOperation = objData.EventName;

                // With multiple selection every entry of EntitiesOnEvent is cloned; otherwise only
                // EntityOnEvent is, and a null EntityOnEvent leaves objEntities empty.
                if (objData.MultipleSelection == true)
                {
                    if (objData.EntitiesOnEvent != null)
                    {
                        int entityCount = objData.EntitiesOnEvent.Count;
                        StringBuilder strBld = new StringBuilder();

                        bool contextIsInArr = false;
                        if (objData.Parent != null)
                        {
                            if (objData.EventCode == (int)Events.Paste || objData.EventCode == (int)Events.EntityPasted)
                            {
                                contextIsInArr = true;

                            }
                        }
                        for (int counter = 0; counter < entityCount; counter++)
                        {
                            if (contextIsInArr)
                            {
                                strBld.Append(objData.Parent.EntityCollection[objData.EntityOnEvent]);
                                strBld.Append(',');
                            }
                            objUndoRedoData.objEntities.Add((Entity)objData.EntitiesOnEvent[counter].Clone());
                        }
                    }
                }
                else
                {
                    if (objData.EntityOnEvent != null)
                    {
                        Entity objNewEntity = (Entity)objData.EntityOnEvent.Clone();
                        objUndoRedoData.objEntities.Add(objNewEntity);
                    }
                }
            }
            return objUndoRedoData;
        }
        /// <summary>
        /// Builds a new args object from a popped snapshot and clones the entities and properties
        /// again. MultipleSelection is always set to true, so consumers read EntitiesOnEvent even
        /// when one entity was stored. The source window and view names are not restored.
        /// </summary>
        private EntityEventArgs ConvertURDToEEA(UndoRedoData undoRedoList)
        {
            EntityEventArgs objData = null;
            if (undoRedoList != null)
            {
                objData = new EntityEventArgs();
                objData.MultipleSelection = true;

                if (undoRedoList.objEntities != null)
                {
                    int entityCount = undoRedoList.objEntities.Count;
                    EntityCollection entityList = new EntityCollection();
                    for (int counter = 0; counter < entityCount; counter++)
                    {
                        entityList.Add((Entity)undoRedoList.objEntities[counter].Clone());
                    }

                    objData.EntitiesOnEvent = entityList;
                }
                else
                    objData.EntitiesOnEvent = null;

                if (undoRedoList.objProperties != null)
                {
                    objData.PropertiesOnEvent = new PropertyCollection();
                    for (int propertyCounter = 0; propertyCounter < undoRedoList.objProperties.Count; propertyCounter++)
                    {
                        objData.PropertiesOnEvent.Add((Property)undoRedoList.objProperties[propertyCounter].Clone());
                    }
                }
                else
                    objData.PropertiesOnEvent = null;

                objData.EntitiesGuid = undoRedoList.objEntitiesGuid;

                objData.EventCode = undoRedoList.nEventCode;

                objData.Parameter = undoRedoList.strIndex;

                objData.EventName = undoRedoList.strOperation;

                objData.ParentId = undoRedoList.strParentID;

                objData.Tag = undoRedoList.Tag;
            }

            return objData;
        }
        /// <summary>
        /// Only the top entry is checked. If an entry from another window or view is on top, this
        /// returns false even when deeper entries match.
        /// </summary>
        public bool CanUndo(string strViewName, string strWindowName)
        {
            if (strViewName == null || strWindowName == null)
            {
                return false;
            }

            bool bCanUndo = false;

            StringBuilder strBldr = new StringBuilder(strWindowName);
            strBldr.Append(",");
            strBldr.Append(strViewName);
            string strChecker = strBldr.ToString();

            // An empty stack gives false without a Peek, which would throw on an empty Stack<T>.
            if (undoActionStack.Count > 0)
            {
                if (strChecker == undoActionStack.Peek().strChecker)
                {
                    bCanUndo = true;
                }
            }

            return bCanUndo;
        }
        /// <summary>
        /// Mirrors CanUndo against the redo stack, including the top-only check.
        /// </summary>
        public bool CanRedo(string strViewName, string strWindowName)
        {
            if (strViewName == null || strWindowName == null)
            {
                return false;
            }

            bool bCanRedo = false;

            StringBuilder strBldr = new StringBuilder(strWindowName);
            strBldr.Append(",");
            strBldr.Append(strViewName);
            string strChecker = strBldr.ToString();

            if (redoActionStack.Count > 0)
            {
                if (strChecker == redoActionStack.Peek().strChecker)
                {
                    bCanRedo = true;
                }
            }

            return bCanRedo;
        }

        /// <summary>
        /// Empty names return null here, while CanUndo only rejects null names. A mismatched or
        /// empty stack also gives null and leaves the stack unchanged.
        /// </summary>
        public EntityEventArgs PopUndoFromStack(string strViewName, string strWindowName)
        {
            if (string.IsNullOrEmpty(strViewName) || string.IsNullOrEmpty(strWindowName))
                return null;

            EntityEventArgs objData = null;

            StringBuilder strBldr = new StringBuilder(strWindowName);
            strBldr.Append(",");
            strBldr.Append(strViewName);
            string strChecker = strBldr.ToString();
        
            if (undoActionStack.Count > 0)
            {
                if (strChecker == undoActionStack.Peek().strChecker)
                {
                    objData = ConvertURDToEEA(undoActionStack.Pop());
                    // Rewrites Parameter in the same "code,name" form used on push. The redo pop
                    // keeps the stored strIndex as it is.
                    objData.Parameter = string.Format("{0},{1}", objData.EventCode, objData.EventName);
                }
            }
            return objData;
        }

        /// <summary>
        /// Returns null unless the top redo entry belongs to the given window and view.
        /// </summary>
        public EntityEventArgs PopRedoFromStack(string strViewName, string strWindowName)
        {
            if (string.IsNullOrEmpty(strViewName) || string.IsNullOrEmpty(strWindowName))
                return null;

            EntityEventArgs objData = null;

            StringBuilder strBldr = new StringBuilder(strWindowName);
            strBldr.Append(",");
            strBldr.Append(strViewName);
            string strChecker = strBldr.ToString();

            if (redoActionStack.Count > 0)
            {
                if (strChecker == redoActionStack.Peek().strChecker)
                {
                    objData = ConvertURDToEEA(redoActionStack.Pop());
                }
            }
            return objData;
        }
        /// <summary>
        /// Sets the selection context to null, whereas ClearMemory replaces it with an empty args
        /// object.
        /// </summary>
        public bool ResetSelectContext()
        {
            bool bRetVal = false;

            selectContext = null;
            bRetVal = true;

            return bRetVal;
        }
        /// <summary>
        /// Accepts null and always reports true.
        /// </summary>
        public bool SetSelectContext(EntityEventArgs e)
        {
            bool bSuccess = false;
            selectContext = e;
            bSuccess = true;

            return bSuccess;
        }
        public bool SetEventContext(EntityEventArgs e)
        {
            bool bSuccess = false;
            eventContext = e;
            bSuccess = true;

            return bSuccess;
        }
        public EntityEventArgs GetEventContext()
        {
            return eventContext;
        }
        public EntityEventArgs GetSelectContext()
        {
            return selectContext;
        }
        /// <summary>
        /// Afterwards, the Get methods return new empty objects rather than null, and both stacks
        /// are emptied. Uninitialize relies on this.
        /// </summary>
        public void ClearMemory()
        {
            this.clipBoardData = null;
            this.eventContext = null;
            clipBoardData = new ClipBoardData();
            eventContext = new EntityEventArgs();
            selectContext = new EntityEventArgs();
            undoActionStack.Clear();
            redoActionStack.Clear();
        }

        #endregion [IMemoryMgr Implementation]
        #region [ILocalizable Implementation]

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
        }

        #endregion [ILocalizable Implementation]

        #region [IHandler Implementation]

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        #endregion [IHandler Implementation]
    }

    #region [class CustomStack]

    /// <summary>
    /// A Stack&lt;T&gt; whose CheckStackLimitAndPush keeps the count at maxSize by discarding the
    /// bottom, oldest item before pushing.
    /// </summary>
    public class CustomStack<T> : Stack<T>
    {
        private readonly int maxSize;
        /// <summary>
        /// Scratch list that is reused on each overflow to hold the items being kept, from top to
        /// bottom.
        /// </summary>
        private IList<T> stackCollection = new List<T>();

        public CustomStack(int size)
        {
            this.maxSize = size;
        }

        public void CheckStackLimitAndPush(T newItem)
        {
            // Trace with maxSize 3 and stack A,B,C (bottom to top): pop C and B into the list, pop
            // A and discard it, push B then C back, then push D to get B,C,D. With a size of zero
            // or less, the stack holds one item after the first push.
            if (this.Count >= this.maxSize)
            {
                stackCollection.Clear();
                T o = default(T);
                while (this.Count > 0)
                {
                    o = base.Pop();
                    // The count reaches zero only after the bottom item is popped, so that one
                    // item is not kept.
                    if (this.Count >= 1)
                        this.stackCollection.Add(o);
                }
                // Iterating backwards restores the kept items in their original bottom-to-top
                // order.
                for (int i = this.stackCollection.Count - 1; i >= 0; i--)
                    base.Push(this.stackCollection[i]);
            }
            base.Push(newItem);
        }
    }

    #endregion [class CustomStack]
}
