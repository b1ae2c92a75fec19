/*
 * Implements the host framework's plug-in callbacks for the pre-commissioning view and adds
 * helpers for display text, device labels and site survey channels. Connect must run first: it
 * caches the framework managers and the active project that Initialize, the menu handlers and
 * Uninitialize all use. Initialize fills m_dctPreComMenuItems with three menu items and hangs them
 * under the Tools menu, whose clicks all reach MenuEventHandler; that handler acts on the main
 * container form. Uninitialize stops the static scan timer, takes the same item instances back off
 * the menu and clears the static scan list. Most other callbacks return fixed answers.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Collections.Generic;
using System.IO;

using Honeywell.WirelessTool.PreCommView.Managers;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.PreCommView.GUI;


namespace Honeywell.WirelessTool.PreCommView
{
    partial class PreCommPlugin : IWirelessViewPlugin
    {
        #region IPlugin Members
        
        /// <summary>
        /// Function to initialize this plug-in
        /// </summary>
        /// <returns>bool</returns>
        public bool Initialize()
        {
            // Nothing is caught here: with Connect not yet called, m_objIToolInfrastructure is
            // null and the next line throws to the caller.
            bool m_bRetVal = false;
            
            ToolGlobals.ToolName = m_objIToolInfrastructure.GetToolName();

            // Creation must come first, because AddPreCommMenuItems attaches whatever this step
            // has put into the dictionary.
            if (CreatePreCommMenuItems())
            {
                m_bRetVal = true;
            }
            else
            {
                m_bRetVal = false;
            }

            // The flag is assigned again here, so the value returned is the outcome of this step.
            if (AddPreCommMenuItems())
            {
                m_bRetVal = true;
            }
            else
            {
                m_bRetVal = false;
            }


            return m_bRetVal;
        }

        public PlanningEditorSettings InitializePlanningEditorDefaults(string sourceView, ToolFramework.Entity editorEntity)
        {
            return new PlanningEditorSettings();
        }

        /// <summary>
        /// The view has no planning editor, so there are no editor events to attach, and the
        /// project database is neither migrated nor recovered by this view.
        /// </summary>
        public void InitializePlanningEditorEvents(IPlanMonEditorX planMonEditor, string sourceView, ToolFramework.Entity editorEntity)
        {
        }

        public bool IsAutoDBMigrationNeeded()
        {
            return false;
        }

        public bool IsProjectExtensionRecoveryRequired()
        {
            return false;
        }

        public bool CanMainFrameBeClosed()
        {
            return true;
        }

        public bool UpdateEntityContextMenu(IView objIView, string strViewName, EntityCollection objSelectedEntities, ref ContextMenuStrip objICntxMenuStrip)
        {
            return true;
        }

        /// <summary>
        /// Connects the plug-in to the framework and gets the managers it needs
        /// </summary>
        /// <param name="objIToolInfrastructure"></param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            // The project manager is reached through the plug-in container, while the other
            // managers come from the main frame or the infrastructure itself.
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIStatusbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIStatusbarMgr();
            m_objIMenuMgr = m_objIToolInfrastructure.GetIMainFrame().GetIMenuMgr();
            m_objIToolbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIToolbarMgr();
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();

            //Get the active project as root entity
            m_objRootEntity = m_objIProjectMgr.GetActiveProject();
        }

        public void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName)
        {
        }

        public bool CanEntityDrop(ToolFramework.Entity objSourceEntity, ToolFramework.Entity objDestinationEntity)
        {
            return true;
        }

        public bool IsUserManagementSupported()
        {
            return false;
        }

        public bool IsAutoLogOffNeeded()
        {
            return false;
        }

        public bool IsLicenseNeeded()
        {
            return false;
        }

        public bool HandleLicense()
        {
            return true;
        }

        public bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList)
        {
            return false;
        }

        public ToolFramework.Entity GetEntityFromProject(string strEntityId)
        {
            Entity objEntity = null;

            // A null or empty id skips the search, so the method returns null.
            if (strEntityId != null && strEntityId != "")
            {
                //Get the Project Manager
                IProjectMgr objProjMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();

                //Get the EntityCollection
                if (objProjMgr != null)
                {
                    // Each project is searched in collection order and the first hit wins, so with
                    // the same id in two projects only the earlier one is returned. The true flag
                    // is passed to each project's GetEntity lookup.
                    EntityCollection objEntities = objProjMgr.GetProjects();

                    //Search for the Entity according to it's id
                    if (objEntities != null)
                    {
                        for (int i = 0; i < objEntities.Count; i++)
                        {
                            objEntity = objEntities[i].GetEntity(strEntityId, true);
                            if (objEntity != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            //return the entity
            return objEntity;
        }

        public void EventHandler(object objb, EntityEventArgs objEvent)
        {
            //Open the File/Create the file type: Clear Screen-> Open the view associated with file type
            if (objEvent != null)
            {
                // Both completion events share one case and never touch the status bar; any other
                // event name is written to the information panel and the status is reset to Ready.
                switch (objEvent.EventName)
                {
                    case "CreateNewFileCompleted":
                    case "OpenFileCompleted":
                        {
                            Entity objEntity = objEvent.EntityOnEvent;

                            if (objEntity != null)
                            {
                                String strName = objEntity.GetPropertyValue("Name");
                                String strId = objEntity.GetPropertyValue("Id");

                                if (m_objIToolInfrastructure != null)
                                {
                                    String strToolName = m_objIToolInfrastructure.GetToolName();
                                }
                            }
                        }
                        break;

                    default:
                        {
                            //if key is not handled, then show its event name
                            if (m_objIStatusbarMgr != null)
                            {
                                m_objIStatusbarMgr.SetInformationPanelInfo(enmMessgeType.Information, objEvent.EventName);
                                m_objIStatusbarMgr.SetStatusPanelInfo(enmStatusType.Ready);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// To add a customised editor
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="objEditorRule"></param>
        /// <returns></returns>
        public bool CustomEntityEditor(ref object objEntity, EditorRules objEditorRule)
        {
            return false;
        }

        public bool CustomEntityEditor(object tabsheet, ref object objEntity, EditorRules objEditorRule)
        {
            return false;
        }

        /// <summary>
        /// Used to customize the Framework menu bar based on user rights for menu. It is OPTIONAL.
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="objEditorRule"></param>
        /// <returns></returns>
        public bool CustomFrameworkMenuEditor(ref object objEntity, EditorRules objEditorRule)
        {
            return true;
        }
        /// <summary>
        /// Used to inform tool to do any action when editor is activated
        /// </summary>
        /// <param name="strEventName"></param>
        /// <param name="WindowName"></param>
        /// <param name="Entity"></param>
        public void EditorActivateHandler(string strEventName, string strWindowName, object Entity)
        {
        }

        public void EntityCreated(object objb)
        {
        }

        /// <summary>
        /// Handles the Layout based editors
        /// This forn is not supported in this mfgtool release
        /// </summary>
        /// <param name="Eventname"></param>
        /// <param name="CtrlName"></param>
        /// <param name="CtrlType"></param>
        /// <param name="EntityInvolved"></param>
        /// <returns></returns>
        public bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved)
        {
            return true;
        }

        public void MenuEventHandler(object objd, EventArgs e)
        {
            string strFunctionName = "MenuEventHandler";

            try
            {
                // A sender that is not a CustomMenuItem makes this cast throw, and the catch below
                // reports it through the exception manager.
                CustomMenuItem objCustomMenuItem = (CustomMenuItem)objd;
                
                // If it used to exit from app.
                if (NodeListViewer.bExitFlag == false)                
                    NodeListViewer.bExitFlag = true;

                if (objCustomMenuItem != null)
                {
                    int nMenuCode = -1;

                    // Tag takes priority over MenuCode. A Tag that does not parse as an int leaves
                    // nMenuCode at 0, since TryParse writes 0 on failure; the click then goes to
                    // whichever case has code 0, or does nothing.
                    if (objCustomMenuItem.Tag != null)
                    {
                        int.TryParse(objCustomMenuItem.Tag.ToString(), out nMenuCode);
                    }
                    else
                    {
                        nMenuCode = objCustomMenuItem.MenuCode;
                    }

                    // Menu actions need the main container; until InitiateAndDisplayMainContainer
                    // has created it, every click returns here without effect.
                    if (m_frmMainContainer == null)
                    {
                        return;
                    }

                    switch (nMenuCode)
                    {
                        case PreCommMenuItems.FindDevice:
                            // The scan list is dropped before each new scan, so results from an
                            // earlier scan are not kept.
                            if (NodeManager.lstWirelessNodeForScan != null)
                                NodeManager.lstWirelessNodeForScan = null;
                            m_frmMainContainer.InvokeScanNode();
                            break;

                        case PreCommMenuItems.ExportProfile:
                            m_frmMainContainer.ExportProfile();
                            break;

                        case PreCommMenuItems.SetDeviceLabels:
                            // The labels dialog opens only when a scan has produced at least one
                            // device; a null or empty list shows the warning instead.
                            if ((NodeManager.lstWirelessNodeForScan != null) && (NodeManager.lstWirelessNodeForScan.Count > 0))
                            {                                
                                Set_Device_Labels objSetDeviceLabel = new Set_Device_Labels(m_objRootEntity,m_objIProjectMgr,m_objViewRootEntity);
                                // ShowDialog is modal, so this handler does not return until the
                                // labels dialog closes.
                                objSetDeviceLabel.ShowDialog();
                            }
                            else
                            {
                                MessageBox.Show("There are no wireless devices in the list.Please scan for wireless devices.", "Wireless Tools", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            break;
                        default:
                            break;
                    }
                } //End of if ( objCustomMenuItem != null)
            }
            catch (Exception ex)
            {
                // Every failure inside the handler ends here and is logged as handled by the tool,
                // so no exception reaches the menu's click dispatch.
                m_objIExceptionMgr.HandleInfo(strFileName,strFunctionName,ex.Message,enmExceptionType.HANDLEDBYTOOL,"");
            }
        }

        public void MonitorValues(string strPropertyPath, string strPropertyName, string strAccessType)
        {
        }

        public void RemoveWatchEntry(string strPropertyPath, string strPropertyName, string strAccessType)
        {
        }

        /// <summary>
        /// Method to uninitialize a plug-in
        /// </summary>
        /// <returns>bool</returns>
        public bool Uninitialize()
        {
            // The timer is static on NodeListViewer and is not tied to this instance, so it is
            // stopped explicitly before the rest of the teardown.
            if (NodeListViewer.timerSCan.Enabled)
            {
                NodeListViewer.timerSCan.Stop();
                NodeListViewer.timerSCan.Enabled = false;
            }
            
            bool bRetVal = false;

            // Removal relies on the same item instances that AddPreCommMenuItems inserted, which
            // is why the dictionary entries must stay unchanged between the two calls.
            if (RemovePreCommMenuItems())
            {
                bRetVal = true;
            }
            else
            {
                bRetVal = false;
            }

            if (m_objIMainFrame != null)
                m_objIMainFrame.Uninitialize();

            // Clearing the field after Uninitialize means a later call skips the main frame step
            // through the null check above.
            m_objIMainFrame = null;           

            // The static scan list is cleared so the labels action finds no devices until a new
            // scan runs.
            NodeManager.lstWirelessNodeForScan = null;

            return bRetVal;
        }

        public bool ValidatePropertyValue(object objEntity, object objParent, string strPropName, string strValue)
        {
            bool bRetVal = true;


            return bRetVal;
        }

        public void WriteData(string strPropertyPath, string strPropertyName, string strPropertyValue)
        {
        }

        /// <summary>
        /// Function to return relative path of a file with respect to the bin/debug folder
        /// </summary>
        /// <param name="strCurrentDirectory"></param>
        /// <param name="strFilePath"></param>
        /// <returns></returns>
        private static string GetRelativePath(string strCurrentDirectory, string strFilePath)
        {
            string strRelativePath = String.Empty;
            string strNull = null;
            int nSkipCharCnt = 3; // Skip the drive letter name. eg: "C:\"
            char chBackSlash = '\\';
            string strBackslash = "\\"; // For concatenating "\"

            // Counters and backup counters
            int nCntDir = 0;
            int nCntBkDir = 0;
            int nLenDir = 0;
            int nLenFile = 0;
            int nCntBkFile = 0;
            int nCntDots = 0;


            strRelativePath = String.Empty;

            // A null or empty directory or file path returns an empty string.
            if (!(strCurrentDirectory == String.Empty || strCurrentDirectory == strNull))
            {
                if (!(strFilePath == String.Empty || strFilePath == strNull))
                {
                    nLenDir = strCurrentDirectory.Length;
                    nLenFile = strFilePath.Length;

                    // Only the first character is compared to decide whether both paths share a
                    // drive. Characters 1 and 2 are then skipped on the assumption of a "C:\"
                    // prefix, and the comparison is ordinal, so it is case-sensitive.
                    if (strCurrentDirectory[0] == strFilePath[0])
                    {
                        // Skip comparing the drive letter.
                        nCntDir = nSkipCharCnt;

                        // Afterwards nCntDir is the length of the common prefix. Example:
                        // "C:\A\bin" and "C:\A\Test\f.txt" agree up to index 4, so nCntDir becomes
                        // 5.
                        while (nCntDir < nLenFile && nCntDir < nLenDir
                                    && strCurrentDirectory[nCntDir] == strFilePath[nCntDir])
                        {
                            nCntDir++;
                        }

                        // This branch handles a file that lies inside the directory itself.
                        // Example: "C:\A" and "C:\A\f.txt" stop at 4, which equals the directory
                        // length; file[4] is a backslash and is skipped, giving "f.txt". A
                        // directory with a trailing backslash is matched through the second test
                        // instead.
                        if (nCntDir == nLenDir && (strFilePath[nCntDir] == chBackSlash
                                                 || strFilePath[nCntDir - 1] == chBackSlash))
                        {
                            if (strFilePath[nCntDir] == chBackSlash)
                            {
                                nCntDir++;
                            }
                            strRelativePath = strFilePath.Substring(nCntDir);
                        }
                        else
                        {
                            // nCntBkFile keeps the mismatch point in the file path, so the tail
                            // can be cut from there once it is moved back to a separator.
                            nCntBkFile = nCntDir;

                            // Now Find no.of dir's to skip "\"
                            nCntBkDir = 1;
                            // Counts the directory levels below the common point. The first level
                            // is already counted by the initial 1, and each further backslash
                            // followed by a character adds one. Example: "C:\A\bin\x" against
                            // "C:\A\T\f" finds the backslash at index 8 with 'x' after it, so the
                            // count becomes 2.
                            while(nCntDir < nLenDir - 1)
                            {
                                nCntDir++;
                                if(strCurrentDirectory[nCntDir] == chBackSlash)
                                {
                                    nCntDir++;
                                    // Don't count for the Last back slash in the current path
                                    //  E.g: C:\Mft_0_0_0_42\bin\ -  C:\Mft_0_0_0_42\bin
                                    if (nCntDir < nLenDir && strCurrentDirectory[nCntDir] != '\0')
                                        nCntBkDir++;
                                }
                            }

                            // sending back skipping is not possible, so reset
                            while (nCntBkFile > 0 && strFilePath[nCntBkFile - 1] != chBackSlash)
                            {
                                   nCntBkFile--;

                            }

                            nCntDots = 0;
                            nCntDir = 0;

                            // Concatenate "..\" eg: "..\..\Test\file1.txt"
                            for(; nCntDir < nCntBkDir; nCntDir++)
                            {
                                strRelativePath += ".";
                                nCntDots++;

                                strRelativePath += ".";
                                nCntDots++;

                                strRelativePath += strBackslash;
                                nCntDots++;

                            }
                            // Now concatenate the file
                            strRelativePath += strFilePath.Substring(nCntBkFile);
                        }
                    }
                    else //No Relative path exists, so send the filepath itself
                    {
                        // Paths with different first characters are treated as being on different
                        // drives, and the absolute file path is returned unchanged.
                        strRelativePath = strFilePath;
                    }
                }
            }

            return strRelativePath;
        }

        /// <summary>
        /// Function to execute the custom test just for validation.
        /// </summary>
        public void ExecuteTest()
        {
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager rm)
        {
            m_objCultureInfo = objCultureInfo;
            m_objRM = rm;
        }

        public void CustomPropertyEditor(ref object refobj, ref object refProperty, string strb)
        {
        }

        public string CustomPropertyEditor(CustomEditorInput[] objTCustom)
        {
            // Only the first input is used. An empty array throws IndexOutOfRangeException and a
            // null array throws NullReferenceException.
            return objTCustom[0].SourcePropertyValue;
        }

        /// <summary>
        /// For the tool-level project login authentication
        /// </summary>
        /// <returns></returns>
        public ToolFramework.DatabaseCredentials GetDatabaseCredentials()
        {
            //Create the structure
            DatabaseCredentials objCred = new DatabaseCredentials();

            //Fill it up
            objCred.Username = "";
            objCred.Password = "<DATABASE_PASSWORD>";

            //return it
            return objCred;
        }

        /// <summary>
        /// Execution of function block
        /// This function will invoke on "BeginSimulation" Event.
        /// </summary>
        /// <param name="FnBlockEntity"></param>
        /// <param name="strValues"></param>
        /// <returns></returns>
        public string ExecuteFnBlock(Entity FnBlockEntity, string[] strValues)
        {
            return Constants.EMPTY_STRING;
        }

        /// <summary>
        /// Will be used in further developement
        /// </summary>
        /// <returns></returns>
        public enmCEapproach GetApproach()
        {
            return enmCEapproach.PURETOOLLEVEL;
        }

        public bool IsEntityLevEvtsRqd()
        {
            return false;
        }

        public bool IsFrameworkEvtsRqd()
        {
            return false;
        }

        public bool IsSimulationNeeded()
        {
            return true;
        }

        public bool IsUserLevEvtsRqd()
        {
            return false;
        }

        public bool IsUserMgmtRqd()
        {
            return false;
        }

        public void SetSelectContext(ToolFramework.EntityEventArgs args)
        {
        }

        public void SelectedContextChanged(ToolFramework.EntityEventArgs args)
        {
        }

        /// <summary>
        /// Handles the cleanup functions as per the standards
        /// </summary>
        public void Dispose()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
        /// <summary>
        /// Create the PreCom Menu item and store them to the dictionary
        /// </summary>
        /// <returns></returns>
        private bool CreatePreCommMenuItems()
        {
            string strFunctioName = "CreatePreCommMenuItems";
            bool bRetVal = false;

            try
            {
                //Find Wireless Devices
                CustomMenuItem findWirelessDevices = new CustomMenuItem();
                // Text, name and tooltip all get the same string; the name matters because menu
                // lookups such as FindMenuItemByName work by name.
                findWirelessDevices.Text = findWirelessDevices.Name = findWirelessDevices.ToolTipText = ControlStrings.FINDWIRELESSDEVICES;
                findWirelessDevices.MenuCode = PreCommMenuItems.FindDevice;
                findWirelessDevices.MenuType = enmType.ItemLeaf;
                // All three items share one click handler, which tells them apart by Tag or
                // MenuCode.
                findWirelessDevices.Click += new EventHandler(MenuEventHandler);
                // Dictionary.Add throws on a duplicate key, so a second Initialize without
                // Uninitialize fails here. The catch then makes the method return false.
                m_dctPreComMenuItems.Add(PreCommMenuItems.FindDevice, findWirelessDevices);

                //Export Profile
                CustomMenuItem exportProfile = new CustomMenuItem();
                exportProfile.Text = exportProfile.Name = exportProfile.ToolTipText = ControlStrings.EXPORTPROFILE;
                exportProfile.MenuCode = PreCommMenuItems.ExportProfile;
                // Export starts disabled; nothing in this method enables it.
                exportProfile.Enabled = false;
                exportProfile.MenuType = enmType.ItemLeaf;
                exportProfile.Click += new EventHandler(MenuEventHandler);
                m_dctPreComMenuItems.Add(PreCommMenuItems.ExportProfile, exportProfile);

                // SetDevice Label
                CustomMenuItem SetDeviceLabel = new CustomMenuItem();
                SetDeviceLabel.Text = SetDeviceLabel.Name = SetDeviceLabel.ToolTipText = ControlStrings.SET_DEVICE_LABEL;
                SetDeviceLabel.MenuCode = PreCommMenuItems.SetDeviceLabels;
                SetDeviceLabel.Enabled = true;
                SetDeviceLabel.MenuType = enmType.ItemLeaf;
                SetDeviceLabel.Click += new EventHandler(MenuEventHandler);
                m_dctPreComMenuItems.Add(PreCommMenuItems.SetDeviceLabels, SetDeviceLabel);            
                
                bRetVal = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strFunctioName, ex.Message, enmExceptionType.HANDLEDBYTOOL, "");
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// This item add's the PreCom Menu item to the Tools tole specified
        /// </summary>
        /// <returns></returns>
        private bool AddPreCommMenuItems()
        {
            string strFunctionName = "AddPreCommMenuItems";
            bool bRetVal = false;

            //Tools
            try
            {
                // Without a "Tools" menu nothing is attached, but the method still reports
                // success.
                CustomMenuItem objToolsMenuItem = m_objIMenuMgr.FindMenuItemByName("Tools");

                if (objToolsMenuItem != null)
                {
                    // Items are added in the dictionary's key enumeration order, each under its
                    // menu code.
                    foreach (Int32 nMenutag in m_dctPreComMenuItems.Keys)
                    {
                        objToolsMenuItem.DropDownItems.Add(m_dctPreComMenuItems[nMenutag]);
                    }
                }

                // The shared menu manager reference in ToolGlobals is set only once, so an
                // existing value is kept.
                if (ToolGlobals.m_objIMenuMgr == null)
                {
                    ToolGlobals.m_objIMenuMgr = m_objIMenuMgr;
                }
                // Runs on every successful add, passing false to the ToolGlobals helper.
                ToolGlobals.EnalbleOrDisableToolbarItems(false);

                bRetVal = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strFunctionName, ex.Message, enmExceptionType.HANDLEDBYTOOL, "");
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// This method removes the menu items from the main menu strip
        /// </summary>
        /// <returns></returns>
        private bool RemovePreCommMenuItems()
        {
            bool bRetVal = false;
            string strFunctionName = "RemovePreCommMenuItems";

            try
            {
                //Remove Menu items from ToolsMenuItem
                CustomMenuItem objToolsMenuItem = m_objIMenuMgr.FindMenuItemByName("Tools");

                // As in AddPreCommMenuItems, a missing "Tools" menu still counts as success.
                // Removing an item that is not present in DropDownItems does not throw.
                if (objToolsMenuItem != null)
                {
                    foreach (Int32 nMenutag in m_dctPreComMenuItems.Keys)
                    {
                        objToolsMenuItem.DropDownItems.Remove(m_dctPreComMenuItems[nMenutag]);
                    }
                } 

                bRetVal = true;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strFunctionName, ex.Message, enmExceptionType.HANDLEDBYTOOL, "");
                bRetVal = false;
            }

            return bRetVal;
        }

        public void RaiseViewRequestEvent(Honeywell.WirelessTool.WirelessInterfaces.ViewRequestEventArgs args)
        {
            // The null check skips the call when nothing subscribes; subscribers run synchronously
            // on the caller's thread.
            if (ViewRequest != null)
            {
                ViewRequest(this, args);
            }
        }
      
        public string GetNodeTypeString(NodeType enumNodeType)
        {
            // Any node type not listed, including values added to the enum later, maps to the
            // unknown text.
            switch (enumNodeType)
            {
                case NodeType.EVOH:
                    return ControlStrings.DETECTOR;
                case NodeType.DORVEREX:
                    return ControlStrings.DORVEREX_DETECTOR;
                case NodeType.PHYSICAL_GATEWAY:
                    return ControlStrings.GATEWAY;
                case NodeType.MCP:
                    return ControlStrings.MCP;
                case NodeType.WIRELESSOUTPUT:
                    return ControlStrings.OUTPUT;
                case NodeType.WIRELESSSOUNDER:
                    return ControlStrings.SOUNDER;
                case NodeType.SOUNDERSTROBE:
                    return ControlStrings.SOUNDER_STROBE;
                case NodeType.STROBE:
                    return ControlStrings.STROBE;
                case NodeType.USB_ADAPTER:
                    return ControlStrings.USB_ADAPTER;
                case NodeType.SITESURVEY:
                    return ControlStrings.SITE_SURVEY;
                case NodeType.LCD_UI:
                    return ControlStrings.LCD_UI;
                default:
                    return ControlStrings.UNKNOWN;
            }
        }

        public string GetNodeStateString(NodeState enumNodeState)
        {
            // State values without a case fall through to the unknown text.
            switch (enumNodeState)
            {
                case NodeState.Indelible:
                    return ControlStrings.PRE_ALLOCATION;
                case NodeState.Factory:
                    return ControlStrings.FACTORYFRESH;
                case NodeState.Commissioning:
                    return ControlStrings.COMMISSIONING;
                case NodeState.Optimization:
                    return ControlStrings.MESH_OPTIMIZATION;
                case NodeState.Normal:
                    return ControlStrings.NORMAL;
                case NodeState.Rescue:
                    return ControlStrings.RESCUE;
                default:
                    return ControlStrings.UNKNOWN;

            }
        }

        public static string GetDisplaySerialNumber(string strSerialNumber)
        {
            // Convert.ToUInt32 returns 0 for a null string, so the label becomes "0". Non-numeric
            // or out-of-range text throws FormatException or OverflowException to the caller,
            // because nothing here catches them.
            uint u32SerialNumber = Convert.ToUInt32(strSerialNumber);
            UInt64 u64DeviceLabel = 0;
            int iRetVal;
            iRetVal = calculateDeviceLabel(u32SerialNumber, ref u64DeviceLabel);
            // A nonzero code makes the method return the serial text exactly as given. Examples:
            // "16" gives "16"; "2147483648" has only bit 31 set, so the prefix is 200 and the
            // result is "20000000000"; "4294967295" gives "36316777215".
            if(iRetVal == 0)
            {
                return u64DeviceLabel.ToString();
            }
            else
            {
                return strSerialNumber;
            }            
        }

    /// <summary>
    /// Label layout: the top two bits form a value from 0 to 3, which becomes the hundreds digit
    /// of a prefix. Bits 24 to 29 (0 to 63) form the rest of the prefix, so the prefix ranges from
    /// 0 to 363. The prefix is multiplied by 100000000 and the low 24 bits (at most 16777215) are
    /// added, so they never carry into the prefix and the label has at most 11 digits. Example:
    /// serial 1090519056 (0x41000010) has bit 30 set, bits 24-29 equal 1 and low bits equal 16,
    /// giving prefix 101 and label 10100000016.
    /// </summary>
    private static int calculateDeviceLabel(UInt32 u32MACAddress, ref UInt64 u64DeviceLabelNumber)
    {
        try
        {
            u64DeviceLabelNumber = 0;

            ushort u16Val_2_30_29 = 0;
            ushort u16Val_29_25 = 0;
            
            // Bit 30 gives 1 and bit 31 gives 2.
            u16Val_2_30_29 = (ushort)(((u32MACAddress & 0x40000000) >> 30) | ((u32MACAddress & 0x80000000) >> 30));
            // The masked field fits in six bits, so the byte cast loses nothing.
            u16Val_29_25 = (byte)((u32MACAddress & 0x3F000000) >> 24);
            // Splitting into tens and units and then rejoining them leaves the value unchanged, so
            // this equals top two bits x 100 + bits 24-29.
            u16Val_2_30_29 = (ushort)(u16Val_2_30_29 * 100 + ((u16Val_29_25 / 10) * 10) + (u16Val_29_25 % 10));


            u64DeviceLabelNumber = 100000000UL * u16Val_2_30_29;

            // Only the low 24 bits are kept. The masked value is added in the next step, so the
            // high bits are not counted twice.
            u32MACAddress &= 0x00FFFFFF;

            u64DeviceLabelNumber = u64DeviceLabelNumber + u32MACAddress;


            ushort[] pgDeviceCompleteLabelDigits = new ushort[11];

            // The label is split into eleven decimal digits, most significant first, with leading
            // zeros. For 10100000016 the digits are 1,0,1,0,0,0,0,0,0,1,6.
            pgDeviceCompleteLabelDigits[0] = (ushort)((u64DeviceLabelNumber / 10000000000) % 10);
            pgDeviceCompleteLabelDigits[1] = (ushort)((u64DeviceLabelNumber / 1000000000) % 10);
            pgDeviceCompleteLabelDigits[2] = (ushort)((u64DeviceLabelNumber / 100000000) % 10);
            pgDeviceCompleteLabelDigits[3] = (ushort)((u64DeviceLabelNumber / 10000000) % 10);
            pgDeviceCompleteLabelDigits[4] = (ushort)((u64DeviceLabelNumber / 1000000) % 10);
            pgDeviceCompleteLabelDigits[5] = (ushort)((u64DeviceLabelNumber / 100000) % 10);
            pgDeviceCompleteLabelDigits[6] = (ushort)((u64DeviceLabelNumber / 10000) % 10);
            pgDeviceCompleteLabelDigits[7] = (ushort)((u64DeviceLabelNumber / 1000) % 10);
            pgDeviceCompleteLabelDigits[8] = (ushort)((u64DeviceLabelNumber / 100) % 10);
            pgDeviceCompleteLabelDigits[9] = (ushort)((u64DeviceLabelNumber / 10) % 10);
            pgDeviceCompleteLabelDigits[10] = (ushort)((u64DeviceLabelNumber / 1) % 10);

            ushort u16SumOfOddDigits = 0;
            ushort u16SumOfOddAndEvenDigits = 0;
            ushort u16SumOfOddDigitsMultipliedThree = 0;
            ushort u16SumOfEvenDigits = 0;
            ushort u16CheckDigit = 0;
            ushort u16RoundedChecSum = 0;


            // Digits in positions 0, 2, 4, 6, 8 and 10 are weighted by three and the rest by one.
            // In the example that gives (1+1+0+0+0+6)×3 = 24, plus 0+0+0+0+1 = 1, for a total of
            // 25.
            u16SumOfOddDigits = (ushort)(pgDeviceCompleteLabelDigits[0] + pgDeviceCompleteLabelDigits[2] + 
                pgDeviceCompleteLabelDigits[4] + pgDeviceCompleteLabelDigits[6] + 
                pgDeviceCompleteLabelDigits[8] + pgDeviceCompleteLabelDigits[10]);

            u16SumOfOddDigitsMultipliedThree =(ushort)(u16SumOfOddDigits * 3);

            u16SumOfEvenDigits = (ushort)(pgDeviceCompleteLabelDigits[1] + pgDeviceCompleteLabelDigits[3] + 
                pgDeviceCompleteLabelDigits[5] + pgDeviceCompleteLabelDigits[7] + pgDeviceCompleteLabelDigits[9]);

            u16SumOfOddAndEvenDigits = (ushort)(u16SumOfOddDigitsMultipliedThree + u16SumOfEvenDigits);

            // The total is rounded up to the next multiple of ten above it. For 25 that is 30, so
            // the difference on the next line is 5.
            u16RoundedChecSum = (ushort) (((ushort)(u16SumOfOddAndEvenDigits / 10) + 1) * 10);

            u16CheckDigit = (ushort)(u16RoundedChecSum - u16SumOfOddAndEvenDigits);

            // Reaching the end of the try block returns 0; only an exception gives -1.
            return 0;

            }//End of try
        catch
        {
            return -1;
        }
    }//End of function 

    /// <summary>
      /// This function reads Rf Site SUrvey values from database
      /// </summary>
      /// <returns></returns>
      private int getSiteSurveyDataFromDatabase()
      {
          try
          {
              bool bRes = false;
              int iValue = 0;
              SiteSurveyMapping objSiteSurveyMap = new SiteSurveyMapping();
              Entity objSiteSurveyViewEntity = null;
              // A missing entity anywhere on the path SiteSurveyView, RFEnergyDetails,
              // RFEnergyDetail makes a later dereference throw, and the catch returns -1.
              objSiteSurveyViewEntity = m_objRootEntity.EntityCollection.GetEntity("SiteSurveyView");
              Entity objSiteSurveyHeaderEntity = objSiteSurveyViewEntity.EntityCollection.GetEntity("RFEnergyDetails");
              Entity objSiteSurveyEntity = objSiteSurveyHeaderEntity.EntityCollection.GetEntity("RFEnergyDetail");
              this.m_objIProjectMgr.LoadEntityUptoLeaf(ref objSiteSurveyEntity);

              // If the leaf is null after loading, 36 enabled entries are appended without
              // clearing the list first, and -1 is returned.
              if (objSiteSurveyEntity == null)
              {
                  for (int nIdx = 0; nIdx < 36; nIdx++)
                  {
                      bChannelList.Add(true);
                  }
                  return -1;
              }
              // No stored surveys means the flag is cleared and the channel list is left as it
              // was.
              if (objSiteSurveyEntity.EntityCollection.Count == 0)
              {
                  bIsSiteSurveyPerformed = false;
                  return 0;
              }
              else
              {
                  bIsSiteSurveyPerformed = true;
              }
              List<List<SiteSurveyMapping.SiteSurveyData>> objList = new List<List<SiteSurveyMapping.SiteSurveyData>>(); 
              foreach (Entity objEntity in objSiteSurveyEntity.EntityCollection)
              {
                  List<SiteSurveyMapping.SiteSurveyData> elmList = new List<SiteSurveyMapping.SiteSurveyData>();
                  // Each child holds one record per channel position. A Value or Quality that does
                  // not parse as an int is left at the record's initial value.
                  foreach(Entity objChildEntity in objEntity.EntityCollection)
                 {
                     SiteSurveyMapping.SiteSurveyData objProfileData = new SiteSurveyMapping.SiteSurveyData();
                     bRes = Int32.TryParse(objChildEntity.GetPropertyValue("Value"), out iValue);
                     if (bRes == true)
                     {
                         objProfileData.iRFValue = Convert.ToInt32(objChildEntity.GetPropertyValue("Value")); 
                     }
                     bRes = Int32.TryParse(objChildEntity.GetPropertyValue("Quality"), out iValue);
                     if (bRes == true)
                     {
                         objProfileData.iQuality = Convert.ToInt32(objChildEntity.GetPropertyValue("Quality"));
                     }                     
                     elmList.Add(objProfileData);
                 }
                 objList.Add(elmList);                 
              }

              // The list is reset to exactly 36 disabled channels before the survey results are
              // applied.
              bChannelList.Clear();
              for (int nIdx = 0; nIdx < 36; nIdx++)
              {
                  bChannelList.Add(false);
              }
              foreach(List<SiteSurveyMapping.SiteSurveyData> list in objList)
              {
                  int iPos = 0;
                  // Records are matched to channels by position, and a later survey overwrites an
                  // earlier one at the same index. A channel is enabled only when the last record
                  // seen there has nonzero quality. A survey with more than 36 records throws on
                  // index 36, and the method returns -1 with the list partly updated.
                  foreach (SiteSurveyMapping.SiteSurveyData objSurveyData in list)
                  {
                     if (objSurveyData.iQuality == 0)
                      {
                          bChannelList[iPos] = false;
                      }
                     else
                      {
                          bChannelList[iPos] = true;
                      }
                     iPos++;
                  }
              }
              return 0;
          }
          catch (Exception)
          {
              return -1;
          }          
      }
}
}
