/*
 * Keeps a fixed registry of named framework menu events and lets callers subscribe handlers to
 * them by name and raise them by name. The constructor fills one EventCollection with a Begin,
 * main or Completed event per operation, and also keeps each Event in a public field.
 * SubscribeEvent and UnsubscribeEvent combine or remove delegates on the matching Event's TFEvent.
 * RaiseEvent finds the event named in the arguments and calls each handler in turn, sending
 * handler exceptions to the exception manager from the infrastructure. Connect must therefore run
 * before any raise whose handler might throw. Localize sets the current thread's culture.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing;
using System.Globalization;
using System.Resources;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;




namespace ToolFramework
{
    #region ToolFramwork
    /// <summary>
    /// The manager holds no lock. Subscribing, unsubscribing and raising all read and write the
    /// shared Event objects directly, and handlers run on whichever thread calls RaiseEvent.
    /// </summary>
    public class ToolEventMgr : IToolEventMgr
    {
        /// <summary>
        /// Null until Connect runs. In this class it is read only inside RaiseEvent's catch block,
        /// to reach the exception manager.
        /// </summary>
        private IToolInfrastructure m_objIToolInfrastructure;

        //Localization
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// Stored by Localize together with m_objCultureInfo. Neither value is read again in this
        /// class; the effect of Localize is the thread culture it sets.
        /// </summary>
        private ResourceManager m_objRM;

        //Event declarations
        public Event m_objAddChildBeginEvent;
        /// <summary>
        /// Each field refers to the same Event object that sits in m_objToolEventColl. Changing
        /// State or TFEvent through a field is seen by the name-based methods, and the reverse is
        /// also true.
        /// </summary>
        public Event m_objAddChildEvent;
        public Event m_objAddChildCompletedEvent;
        public Event m_objCascadeEvent;
        public Event m_objCascadeCompletedEvent;
        public Event m_objChangePasswordEvent;
        public Event m_objChangePasswordCompletedEvent;
        public Event m_objCloseFileBeginEvent;
        public Event m_objCloseFileEvent;
        public Event m_objCloseFileCompletedEvent;
        public Event m_objCloseWindowsBeginEvent;
        public Event m_objCloseWindowsEvent;
        public Event m_objCloseWindowsCompletedEvent;
        public Event m_objConfigureUsersAndRolesEvent;
        public Event m_objConfigureUsersAndRolesCompletedEvent;
        public Event m_objCopyBeginEvent;
        public Event m_objCopyEvent;
        public Event m_objCopyCompletedEvent;
        public Event m_objCreateNewFileBeginEvent;
        public Event m_objCreateNewFileEvent;
        public Event m_objCreateNewFileCompletedEvent;
        public Event m_objCutBeginEvent;
        public Event m_objCutEvent;
        public Event m_objCutCompletedEvent;
        public Event m_objDeleteBeginEvent;
        public Event m_objDeleteEvent;
        public Event m_objDeleteCompletedEvent;
        public Event m_objExitEvent;
        public Event m_objFindEvent;
        public Event m_objFindCompletedEvent;
        public Event m_objLogOffBeginEvent;
        public Event m_objLogOffEvent;
        public Event m_objLogOffCompletedEvent;
        public Event m_objLogOnBeginEvent;
        public Event m_objLogOnEvent;
        public Event m_objLogOnCompletedEvent;
        public Event m_objNavigateEvent;
        public Event m_objOpenFileBeginEvent;
        public Event m_objOpenFileEvent;
        public Event m_objOpenFileCompletedEvent;
        public Event m_objPageSetupEvent;
        public Event m_objPasteBeginEvent;
        public Event m_objPasteEvent;
        public Event m_objPasteCompletedEvent;
        public Event m_objPrintEvent;
        public Event m_objPrintCompletedEvent;
        public Event m_objPrintPreviewEvent;
        public Event m_objRedoBeginEvent;
        public Event m_objRedoEvent;
        public Event m_objRedoCompletedEvent;
        public Event m_objRenameEvent;
        public Event m_objRenameCompletedEvent;
        public Event m_objReplaceEvent;
        public Event m_objReplaceCompletedEvent;
        public Event m_objSaveAsFileBeginEvent;
        public Event m_objSaveAsFileEvent;
        public Event m_objSaveAsFileCompletedEvent;
        public Event m_objSaveFileBeginEvent;
        public Event m_objSaveFileEvent;
        public Event m_objSaveFileCompletedEvent;
        public Event m_objSelectAllEvent;
        public Event m_objSelectAllCompletedEvent;
        public Event m_objShowAboutInfoEvent;
        public Event m_objShowHelpEvent;
        public Event m_objShowPropertiesEvent;
        public Event m_objTileHorizontallyEvent;
        public Event m_objTileHorizontallyCompletedEvent;
        public Event m_objTileVerticallyEvent;
        public Event m_objTileVerticallyCompletedEvent;
        public Event m_objUndoBeginEvent;
        public Event m_objUndoEvent;
        public Event m_objUndoCompletedEvent;
        public Event m_objZoomEvent;
        public Event m_objZoomCompletedEvent;
        public Event m_objZoomInEvent;
        public Event m_objZoomInCompletedEvent;
        public Event m_objZoomOutEvent;
        public Event m_objZoomOutCompletedEvent;
        public Event m_objPasteSpecialEvent;
        public Event m_objGenerateSystemInfoEvent;
        public Event m_objGenerateSystemInfoCompletedEvent;
        public Event m_objInstallLicenseBeginEvent;
        public Event m_objInstallLicenseEvent;
        public Event m_objInstallLicenseCompletedEvent;
        public Event m_objTerminateLicenseBeginEvent;
        public Event m_objTerminateLicenseEvent;
        public Event m_objTerminateLicenseCompletedEvent;

        /// <summary>
        /// Holds every event the manager knows about. Only names in this collection can be
        /// subscribed to or raised.
        /// </summary>
        public EventCollection m_objToolEventColl;

        /// <summary>
        /// Returns the live collection, not a copy. Changes made by the caller affect subscription
        /// and raising here.
        /// </summary>
        public EventCollection GetToolEventCollection()
        {
            return m_objToolEventColl;
        }

        /// <summary>
        /// Filled in the constructor like the fields above, even though they are declared after the
        /// collection field.
        /// </summary>
        public Event m_objReportsEvent;
        public Event m_objLocateEvent;

        /// <summary>
        /// Identifies this class as the source in exception log entries.
        /// </summary>
        private string m_strFileName = "ToolEventMgr";
        /// <summary>
        /// Builds the fixed set of framework menu events. Every event starts Enabled, of type
        /// ToolMenu, with AccessControl off, in the framework group. Each is also kept in its own
        /// public field so callers can reach it without a name lookup.
        /// </summary>
        public ToolEventMgr()
        {

            // The collection must exist before any Add call below. SubscribeEvent,
            // UnsubscribeEvent and RaiseEvent all search it by Name, so the Name strings here are
            // the public contract that plug-ins subscribe with.
            m_objToolEventColl = new EventCollection();
            // A single local variable is reused for every event. Each block must create a new
            // Event before setting its fields, or the previous event's field and collection entry
            // would be overwritten.
            Event objEvent;

            //adding Add Child Begin
            objEvent = new Event();
            // First of the three AddChild events. GroupName, Enabled state, ToolMenu type and
            // AccessControl false are set the same way in every block below; only Name, EventCode
            // and the field that receives the object change from block to block.
            objEvent.Name = "AddChildBegin";
            // EventCode is only stored. No method in this class reads it: subscribing and raising
            // go by Name alone.
            objEvent.EventCode = 126;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objAddChildBeginEvent = objEvent;
            // The field is assigned before Add, but both refer to the same object, so the order of
            // these two lines does not matter.
            m_objToolEventColl.Add(objEvent);

            // Separate from AddChildBegin. Raising the Begin name never raises this one, so a
            // caller that wants all three stages raises each name with its own RaiseEvent call.
            objEvent = new Event();
            objEvent.Name = "AddChild";
            objEvent.EventCode = 220;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objAddChildEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Handlers that must run after the operation subscribe to "AddChildCompleted".
            // Subscribing to "AddChild" does not deliver the completion, because names must match
            // exactly.
            objEvent = new Event();
            objEvent.Name = "AddChildCompleted";
            objEvent.EventCode = 221;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objAddChildCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // No "CascadeBegin" is registered. Raising that name finds no entry and does nothing,
            // and subscribing to it is silently ignored.
            objEvent = new Event();
            objEvent.Name = "Cascade";
            objEvent.EventCode = 152;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCascadeEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CascadeCompleted";
            objEvent.EventCode = 153;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCascadeCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Same two-event shape as Cascade: the command and its completion, with no Begin
            // entry.
            objEvent = new Event();
            objEvent.Name = "ChangePassword";
            objEvent.EventCode = 154;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objChangePasswordEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ChangePasswordCompleted";
            objEvent.EventCode = 155;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objChangePasswordCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // The Begin code here is not next to CloseFile's code, so the codes of one operation
            // cannot be worked out from each other; each must be read from its own block.
            objEvent = new Event();
            objEvent.Name = "CloseFileBegin";
            objEvent.EventCode = 129;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseFileBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CloseFile";
            objEvent.EventCode = 156;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseFileEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CloseFileCompleted";
            objEvent.EventCode = 157;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseFileCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Three stages again: Begin, main and Completed, each a separate entry with its own
            // field.
            objEvent = new Event();
            objEvent.Name = "CloseWindowsBegin";
            objEvent.EventCode = 130;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseWindowsBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CloseWindows";
            objEvent.EventCode = 158;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseWindowsEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CloseWindowsCompleted";
            objEvent.EventCode = 159;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCloseWindowsCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Two-event shape with no Begin. AccessControl is false here as well, like every event
            // this constructor creates.
            objEvent = new Event();
            objEvent.Name = "ConfigureUsersAndRoles";
            objEvent.EventCode = 160;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objConfigureUsersAndRolesEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ConfigureUsersAndRolesCompleted";
            objEvent.EventCode = 161;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objConfigureUsersAndRolesCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Copy follows the Begin, main and Completed pattern. Cut and Paste below use the same
            // pattern, with their own names and fields.
            objEvent = new Event();
            objEvent.Name = "CopyBegin";
            objEvent.EventCode = 132;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCopyBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Copy";
            objEvent.EventCode = 162;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCopyEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CopyCompleted";
            objEvent.EventCode = 163;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCopyCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // CreateNewFile has all three stages. Its names share no prefix matching with OpenFile
            // or SaveFile, because comparisons are whole-string.
            objEvent = new Event();
            objEvent.Name = "CreateNewFileBegin";
            objEvent.EventCode = 133;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCreateNewFileBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CreateNewFile";
            objEvent.EventCode = 164;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCreateNewFileEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CreateNewFileCompleted";
            objEvent.EventCode = 165;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCreateNewFileCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Cut has three stages. Handlers subscribed to Copy never see Cut, since every name is
            // matched in full.
            objEvent = new Event();
            objEvent.Name = "CutBegin";
            objEvent.EventCode = 134;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCutBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Cut";
            objEvent.EventCode = 166;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCutEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "CutCompleted";
            objEvent.EventCode = 167;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objCutCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Delete has three stages, added in the same order as the other operations: Begin,
            // main, Completed.
            objEvent = new Event();
            objEvent.Name = "DeleteBegin";
            objEvent.EventCode = 135;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objDeleteBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Delete";
            objEvent.EventCode = 168;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objDeleteEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "DeleteCompleted";
            objEvent.EventCode = 169;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objDeleteCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Exit is a single event with no Begin and no Completed entry, so subscribers have no
            // registered completion to wait for.
            objEvent = new Event();
            objEvent.Name = "Exit";
            objEvent.EventCode = 175;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objExitEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Find has a command and a completion but no Begin entry.
            objEvent = new Event();
            objEvent.Name = "Find";
            objEvent.EventCode = 176;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objFindEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "FindCompleted";
            objEvent.EventCode = 177;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objFindCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // LogOff follows the three-stage pattern. LogOn below has the same pattern with
            // separate names, so one subscription never covers both.
            objEvent = new Event();
            objEvent.Name = "LogOffBegin";
            objEvent.EventCode = 137;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOffBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "LogOff";
            objEvent.EventCode = 178;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOffEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "LogOffCompleted";
            objEvent.EventCode = 179;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOffCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // LogOn has three stages, each stored in its own field and added to the collection.
            objEvent = new Event();
            objEvent.Name = "LogOnBegin";
            objEvent.EventCode = 138;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOnBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "LogOn";
            objEvent.EventCode = 180;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOnEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "LogOnCompleted";
            objEvent.EventCode = 181;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLogOnCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Navigate is a single event, like Exit.
            objEvent = new Event();
            objEvent.Name = "Navigate";
            objEvent.EventCode = 182;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objNavigateEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // OpenFile has three stages. The Begin entry must be raised by the caller; RaiseEvent
            // never raises one event from another.
            objEvent = new Event();
            objEvent.Name = "OpenFileBegin";
            objEvent.EventCode = 139;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objOpenFileBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "OpenFile";
            objEvent.EventCode = 183;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objOpenFileEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "OpenFileCompleted";
            objEvent.EventCode = 184;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objOpenFileCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // PageSetup is a single event with no completion entry.
            objEvent = new Event();
            objEvent.Name = "PageSetup";
            objEvent.EventCode = 185;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPageSetupEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Paste has three stages. PasteSpecial, added further down, is a separate name:
            // subscribing to "Paste" does not catch it, because there is no prefix matching.
            objEvent = new Event();
            objEvent.Name = "PasteBegin";
            objEvent.EventCode = 140;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPasteBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Paste";
            objEvent.EventCode = 186;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPasteEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "PasteCompleted";
            objEvent.EventCode = 187;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPasteCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Print has a command and a completion but no Begin entry.
            objEvent = new Event();
            objEvent.Name = "Print";
            objEvent.EventCode = 188;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPrintEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "PrintCompleted";
            objEvent.EventCode = 189;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPrintCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // PrintPreview is a single event, separate from Print. A Print handler is not called
            // for it.
            objEvent = new Event();
            objEvent.Name = "PrintPreview";
            objEvent.EventCode = 190;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPrintPreviewEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Redo follows the Begin, main and Completed pattern, like Undo further down.
            objEvent = new Event();
            objEvent.Name = "RedoBegin";
            objEvent.EventCode = 142;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objRedoBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Redo";
            objEvent.EventCode = 191;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objRedoEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "RedoCompleted";
            objEvent.EventCode = 192;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objRedoCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Rename has a command and a completion only.
            objEvent = new Event();
            objEvent.Name = "Rename";
            objEvent.EventCode = 193;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objRenameEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "RenameCompleted";
            objEvent.EventCode = 194;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objRenameCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Replace has a command and a completion only. It is separate from Find, whose
            // handlers are not called for it.
            objEvent = new Event();
            objEvent.Name = "Replace";
            objEvent.EventCode = 195;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objReplaceEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ReplaceCompleted";
            objEvent.EventCode = 196;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objReplaceCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // SaveAsFile has three stages. Whole-string comparison keeps "SaveFile" subscribers
            // from receiving these.
            objEvent = new Event();
            objEvent.Name = "SaveAsFileBegin";
            objEvent.EventCode = 145;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveAsFileBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "SaveAsFile";
            objEvent.EventCode = 197;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveAsFileEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "SaveAsFileCompleted";
            objEvent.EventCode = 198;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveAsFileCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // SaveFile has three stages, each kept in its own field.
            objEvent = new Event();
            objEvent.Name = "SaveFileBegin";
            objEvent.EventCode = 123;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveFileBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "SaveFile";
            objEvent.EventCode = 216;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveFileEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "SaveFileCompleted";
            objEvent.EventCode = 217;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSaveFileCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // SelectAll has a command and a completion only.
            objEvent = new Event();
            objEvent.Name = "SelectAll";
            objEvent.EventCode = 199;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSelectAllEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "SelectAllCompleted";
            objEvent.EventCode = 200;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objSelectAllCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // ShowAboutInfo, ShowHelp and ShowProperties are each single events with no Begin or
            // Completed entry.
            objEvent = new Event();
            objEvent.Name = "ShowAboutInfo";
            objEvent.EventCode = 201;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objShowAboutInfoEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ShowHelp";
            objEvent.EventCode = 202;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objShowHelpEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ShowProperties";
            objEvent.EventCode = 203;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objShowPropertiesEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // TileHorizontally has a command and a completion; TileVertically below has the same
            // shape.
            objEvent = new Event();
            objEvent.Name = "TileHorizontally";
            objEvent.EventCode = 204;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTileHorizontallyEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "TileHorizontallyCompleted";
            objEvent.EventCode = 205;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTileHorizontallyCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Separate from TileHorizontally, so a layout handler that should react to both must
            // subscribe to both names.
            objEvent = new Event();
            objEvent.Name = "TileVertically";
            objEvent.EventCode = 206;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTileVerticallyEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "TileVerticallyCompleted";
            objEvent.EventCode = 207;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTileVerticallyCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Undo has three stages, matching Redo above.
            objEvent = new Event();
            objEvent.Name = "UndoBegin";
            objEvent.EventCode = 149;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objUndoBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "Undo";
            objEvent.EventCode = 208;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objUndoEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "UndoCompleted";
            objEvent.EventCode = 209;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objUndoCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Zoom, ZoomIn and ZoomOut are three separate commands. Each has its own Completed
            // entry and none has a Begin entry, so a handler for any zoom must subscribe to each
            // name it cares about.
            objEvent = new Event();
            objEvent.Name = "Zoom";
            objEvent.EventCode = 406;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ZoomCompleted";
            objEvent.EventCode = 409;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // ZoomIn is matched only by its exact name; "Zoom" subscribers are not called for it.
            objEvent = new Event();
            objEvent.Name = "ZoomIn";
            objEvent.EventCode = 407;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomInEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ZoomInCompleted";
            objEvent.EventCode = 410;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomInCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ZoomOut";
            objEvent.EventCode = 408;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomOutEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "ZoomOutCompleted";
            objEvent.EventCode = 409;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objZoomOutCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // PasteSpecial is a single event with no completion entry.
            objEvent = new Event();
            objEvent.Name = "PasteSpecial";
            objEvent.EventCode = 224;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objPasteSpecialEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Reports is a single event. Its field is declared next to Locate's, not with the
            // fields above.
            objEvent = new Event();
            objEvent.Name = "Reports";
            objEvent.EventCode = 251;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objReportsEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            // The event name here differs from the field name. Plug-ins must subscribe using
            // "GenerateMachineInformation", not the field's wording.
            objEvent.Name = "GenerateMachineInformation";
            objEvent.EventCode = 226;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objGenerateSystemInfoEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            // As above, subscribers use the name "GenerateMachineInformationCompleted".
            objEvent.Name = "GenerateMachineInformationCompleted";
            objEvent.EventCode = 227;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objGenerateSystemInfoCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // InstallLicense has three stages. The Begin entry here is created and stored exactly
            // like every other event.
            objEvent = new Event();
            objEvent.Name = "InstallLicenseBegin";
            objEvent.EventCode = 228;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objInstallLicenseBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "InstallLicense";
            objEvent.EventCode = 233;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objInstallLicenseEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "InstallLicenseCompleted";
            objEvent.EventCode = 229;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objInstallLicenseCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // TerminateLicense has three stages, separate from the InstallLicense names.
            objEvent = new Event();
            objEvent.Name = "TerminateLicenseBegin";
            objEvent.EventCode = 234;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTerminateLicenseBeginEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "TerminateLicense";
            objEvent.EventCode = 230;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTerminateLicenseEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            objEvent = new Event();
            objEvent.Name = "TerminateLicenseCompleted";
            objEvent.EventCode = 231;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objTerminateLicenseCompletedEvent = objEvent;
            m_objToolEventColl.Add(objEvent);

            // Last entry added. After this the collection holds every name the manager raises by
            // itself; more can appear only if a caller changes the live collection returned by
            // GetToolEventCollection.
            objEvent = new Event();
            objEvent.Name = "Locate";
            objEvent.EventCode = 225;
            objEvent.GroupName = Constants.STRING_FRAMEWORK;
            objEvent.State = enmEventState.Enabled;
            objEvent.Type = enmType.ToolMenu;
            objEvent.AccessControl = false;
            m_objLocateEvent = objEvent;
            m_objToolEventColl.Add(objEvent);
        }

        /// <summary>
        /// Stores the infrastructure used for exception logging. This must run before any event is
        /// raised whose handler might throw.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
        }


        /// <summary>
        /// Adds a handler to every event named strEventName. Unlike RaiseEvent, the loop does not
        /// stop at the first match. A name that matches no event is silently ignored, so a misspelt
        /// name never fires and reports no error.
        /// </summary>
        public void SubscribeEvent(string strEventName, TFEvent objDelegate)
        {
            Event objEvent;
            int i;

            // Every name created in the constructor is distinct, so for those events this loop
            // that checks all entries and RaiseEvent's first-match loop both reach the same single
            // Event.
            for (i = 0; i < m_objToolEventColl.Count; i++)
            {
                // String == compares ordinally and is case-sensitive, so "copy" does not subscribe
                // to "Copy". A null name matches none of the names created in the constructor.
                if (m_objToolEventColl[i].Name == strEventName)
                {
                    objEvent = m_objToolEventColl[i];
                    // Delegate.Combine appends to the existing invocation list and accepts a null
                    // starting value, so the first subscriber needs no special case. Subscribing
                    // the same handler twice adds it twice; it does not replace it.
                    objEvent.TFEvent = (TFEvent)System.Delegate.Combine(objEvent.TFEvent, objDelegate);
                }
            }

        }

        /// <summary>
        /// Removes a handler from every event named strEventName. An unknown name, or a handler
        /// that was never subscribed, leaves the list unchanged.
        /// </summary>
        public void UnsubscribeEvent(string strEventName, TFEvent objDelegate)
        {
            Event objEvent;
            int i;
            for (i = 0; i < m_objToolEventColl.Count; i++)
            {
                // Uses the same exact, case-sensitive match as SubscribeEvent, so the name must be
                // spelled the same way in both calls.
                if (m_objToolEventColl[i].Name == strEventName)
                {
                    objEvent = m_objToolEventColl[i];
                    // Delegate.Remove takes out only the last matching occurrence. A handler
                    // subscribed twice must therefore be unsubscribed twice. Removing the only
                    // handler leaves TFEvent null, which RaiseEvent treats as "no subscribers".
                    objEvent.TFEvent = (TFEvent)System.Delegate.Remove(objEvent.TFEvent, objDelegate);
                }
            }
        }


        /// <summary>
        /// Raises the event whose Name equals args.EventName, using an ordinal, case-sensitive
        /// comparison. An unknown name, or an event with no subscribers, does nothing and does not
        /// throw.
        /// </summary>
        public void RaiseEvent(object sender, EntityEventArgs args)
        {
            Event objEvent = null;
            string strFunctionName = "RaiseEvent";
            int i;

            // The lookup stops at the first match. Event names in the collection therefore need to
            // stay unique, or later entries with the same name are never raised here.
            for (i = 0; i < m_objToolEventColl.Count; i++)
            {
                // Reading args.EventName throws NullReferenceException when args itself is null,
                // before any handler runs.
                if (m_objToolEventColl[i].Name == args.EventName)
                {
                    objEvent = m_objToolEventColl[i];
                    break;
                }
            }

            if (objEvent != null)
            {
                // TFEvent is null when no handler was ever subscribed or when the last one was
                // removed.
                if (objEvent.TFEvent != null)
                {
                    // Each handler is called separately from the invocation list instead of
                    // through the combined delegate. This way a handler that throws is logged and
                    // the remaining handlers still run. Calling the multicast delegate directly
                    // would stop at the first exception.
                    System.Delegate[] d = objEvent.TFEvent.GetInvocationList();
                    TFEvent handler;
                    // Reusing i here is fine because the lookup loop has already finished with it.
                    for (i = 0; i < d.Length; i++)
                    {
                        // Handlers run in subscription order, on the caller's thread. A handler
                        // subscribed twice runs twice.
                        handler = (TFEvent)d[i];
                        try
                        {
                            // Every handler receives the same sender and args references the
                            // caller passed in.
                            handler(sender, args);
                        }
                        catch (Exception e)
                        {
                            // This log call needs Connect to have been called first, because the
                            // exception manager comes from m_objIToolInfrastructure. The exception
                            // is logged with LogAndContinue, and RaiseEvent returns normally even
                            // if every handler failed.
                            m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo(m_strFileName, strFunctionName, "Exception found in Raise Event of" + args.EventName + "Exception Msg is " + e,
                                enmExceptionType.LogAndContinue, e.StackTrace);
                        }
                    }
                }
            }
        }
        #region abstract functions.

        /// <summary>
        /// Always reports success. No setup beyond the constructor is needed.
        /// </summary>
        public bool Initialize()
        {
            // The flag is set straight to true, so the result never depends on any state.
            bool blnRetVal = false;
            blnRetVal = true;
            return blnRetVal;
        }

        /// <summary>
        /// Always reports success. Subscribed handlers are not cleared here.
        /// </summary>
        public bool Uninitialize()
        {
            // Like Initialize, this reports success without checking anything.
            bool blnRetVal = false;
            blnRetVal = true;
            return blnRetVal;
        }



        public void ExecuteTest()
        {

        }



        /// <summary>
        /// Applies the culture only when both the culture and the resource manager are supplied. If
        /// either is null, the call is ignored and the previous culture stays in effect.
        /// </summary>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                // Only the resource manager and culture pair passed together is stored, so a later
                // call with one null value keeps the earlier pair and the thread culture.
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                //Sets the culture info object for the current thread
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                // The UI culture controls which resources ResourceManager lookups return. The
                // plain culture controls number and date formatting. Both are set to the same
                // value.
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {

        }
        #endregion
    }
    #endregion
}
