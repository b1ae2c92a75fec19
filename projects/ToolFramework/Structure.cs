/*
 * Shared value types, delegate signatures and enums used across the framework. They cover
 * configuration limits, about-box text, assembly location, event mapping, logging settings, data
 * parity and stop bits, editor layers and entity lock modes. None of them carries behaviour; they
 * only fix field layout, member values and callback signatures.
 */
namespace ToolFramework
{
    using System;
    using System.Windows.Forms;

    public struct AT_ConfigValues
    {
        public int MaxProperties;
        public int MaxEvents;
        public int MaxUsers;
        public int MaxEntities;
        public float PromptPercent;
    }

    public struct AT_entEvents
    {
        public string isAddLogged;
        public string isRemLogged;
    }

    public struct AboutBoxInfo
    {
        public string strAboutImage;
        public string strVersionInfo;
        public string strProductName;
        public string strCopyrightInfo;
    }

    public struct AssemblyInfo
    {
        public string strAsmPath;
        public string strNameSpace;
    }

    public delegate void CanvasZoom(float flZoomFactor, enmZoomAction enmZoomAction);

    [Serializable]
    public delegate void CollectionChangedEventHandler(string ProjectId, string strEntityID, string strEntityType, enmOperation enmOper);

    public enum CustomWindowState
    {
        Normal,
        Maximized,
        Minimized,
        Inactive
    }

    public enum DataParity
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }

    public delegate void DataReceivedEventHandler(int DeviceId, byte[] DataBuffer);
    
    public delegate void DataReceiverDelegate(byte[] bRcvData);

    public enum DataStopBit
    {
        /// <summary>
        /// Members start at 1, so default(DataStopBit), which is 0, matches no named member.
        /// </summary>
        None = 1,
        One = 2,
        OnePointFive = 3,
        Two = 4
    }

    public delegate void EditorActivateHandler(string strEventName, string strWindowName, object objEntity);

    [Flags]
    public enum EditorLayers
    {
        None = 0,
        BackgroundImage = 1,
        /// <summary>
        /// This is the same value as BackgroundImage rather than a layer of its own, and All equals
        /// 1 | 2 | 4.
        /// </summary>
        BackgroundPlan = BackgroundImage,
        DeviceWithConnection = 2,
        Partition = 4,
        All = 7
    }

    [Flags]
    public enum EntityLockMode
    {
        None = 0,
        LockResize = 1,
        LockRotate = 2,
        LockMove = 4,
        /// <summary>
        /// Equals LockResize | LockRotate | LockMove.
        /// </summary>
        LockAll = 7,
        // names the plan editor (PlanMonEditor) uses for the same locks
        Size = LockResize,
        /// <summary>
        /// Several names share one value, so Enum.ToString can print any of those names for that
        /// value.
        /// </summary>
        Resizable = LockResize,
        Rotation = LockRotate,
        Move = LockMove,
        ElementMove = LockMove,
        RestrictedPoint = LockMove,
        All = LockAll,
        /// <summary>
        /// Uses bit 8, which lies outside LockAll, so it can be tested apart from the three locks.
        /// </summary>
        NotSet = 8
    }

    public struct EventMap
    {
        public int EventCode;
        public int EntityTypeCode;
        public bool RaiseEvent;
        public string EventName;
    }

    public struct ExceptionInfo
    {
        public string strIPAddress;
        public int intPort;
        public string strLogFilePath;
        public int intNoOfBackups;
        public int intSizeOfBackups;
        public bool bAllowLogFile;
    }
}
