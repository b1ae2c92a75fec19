/*
 * Builds one WinForms StatusStrip out of named panels, each either a status label or a progress
 * bar, and drives it for the rest of the program. Three dictionaries keyed by panel name hold the
 * control, its PanelType and, for label panels only, a table of PanelItems keyed by message type
 * or state. Showing a message or state looks up the PanelItem (creating it if needed), updates it,
 * and then copies its text, image and colour onto the label in ShowPanelItem. Colour and image
 * changes alone only touch the stored item and appear on the label the next time that message type
 * or state is shown. Connect must run before Initialize, which creates the reserved panels and
 * hands the strip to the main frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The main frame's status bar: named panels (message, progress bar, status) on one
    /// StatusStrip, with the three reserved panels Information, Progress and Status. Message and
    /// status panels keep their message/state items (text, image, colour); a state or message
    /// type shown picks its item.
    /// </summary>
    public class StatusbarMgr : IStatusbarMgr
    {
        /// <summary>
        /// Names of the panels Initialize creates. SetInformationPanelInfo,
        /// FillProgressbarPanel(int), SetProgressPanelInfo and SetStatusPanelInfo always target
        /// these names.
        /// </summary>
        private const string INFORMATION_PANEL = "Information";
        private const string PROGRESS_PANEL = "Progress";
        private const string STATUS_PANEL = "Status";

        private IToolInfrastructure m_objIToolInfrastructure;
        private IMainFrame m_objIMainFrame;
        private ResourceManager m_objRM;
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// The strip is created with the manager and lives as long as it does. Show, Hide, Enable
        /// and Disable act on the whole strip, while the *Item methods act on single panels.
        /// </summary>
        private readonly StatusStrip m_objStatusStrip = new StatusStrip();
        /// <summary>
        /// Panel name to control. Keys use the default case-sensitive comparer, and AddCustomPanel
        /// refuses a name already present, so each name maps to exactly one control.
        /// </summary>
        private readonly Dictionary<string, ToolStripItem> m_objPanels = new Dictionary<string, ToolStripItem>();
        /// <summary>
        /// Kept in step with m_objPanels, so the type-based ShowItem, HideItem and ChangePanelSize
        /// overloads can find every panel of a given type.
        /// </summary>
        private readonly Dictionary<string, PanelType> m_objPanelTypes = new Dictionary<string, PanelType>();
        // Items of message and status panels: panel name -> (message type or state -> item).
        private readonly Dictionary<string, Dictionary<string, PanelItem>> m_objPanelItems = new Dictionary<string, Dictionary<string, PanelItem>>();

        /// <summary>
        /// A Text of null means the text was never set. ChangeStatusOfStatusbarPanel relies on this
        /// to fill in the state name the first time a state is shown. Color starts as
        /// SystemColors.ControlText until an AddItem or colour call changes it.
        /// </summary>
        private class PanelItem
        {
            public string Text;
            public Image Image;
            public Color Color = SystemColors.ControlText;
        }

        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            // Initialize depends on the main frame fetched here. Without Connect it builds nothing
            // and returns false.
            m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Both values must be supplied, otherwise the earlier pair stays. Only m_objRM is read
            // in this class, by SetStatusPanelInfo.
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>Builds the strip with the reserved panels and places it on the main frame.</summary>
        public bool Initialize()
        {
            bool bRet = false;
            // Panels appear on the strip in the order they are added: Information on the left,
            // then Progress, then Status. Spring makes the Information label take up whatever
            // width the other two leave free.
            if (m_objIMainFrame != null)
            {
                AddCustomPanel(INFORMATION_PANEL, PanelType.MessagePanel);
                ((ToolStripStatusLabel)m_objPanels[INFORMATION_PANEL]).Spring = true;
                m_objPanels[INFORMATION_PANEL].TextAlign = ContentAlignment.MiddleLeft;
                AddCustomPanel(PROGRESS_PANEL, PanelType.Progressbar);
                AddCustomPanel(STATUS_PANEL, PanelType.StatusbarPanel);
                // Runs before the strip is handed over, so the status label already shows the
                // Ready text when the frame first displays it.
                SetStatusPanelInfo(enmStatusType.Ready);
                // The method's result is simply the main frame's answer. Panels are built even
                // when that call returns false.
                bRet = m_objIMainFrame.SetMainStatusStrip(m_objStatusStrip);
            }
            return bRet;
        }

        public bool Uninitialize()
        {
            return true;
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        public bool Show()
        {
            m_objStatusStrip.Visible = true;
            return true;
        }

        public bool Hide()
        {
            m_objStatusStrip.Visible = false;
            return true;
        }

        public bool ShowItem(string strItemName)
        {
            return SetVisible(strItemName, true);
        }

        public bool HideItem(string strItemName)
        {
            return SetVisible(strItemName, false);
        }

        public bool Enable()
        {
            m_objStatusStrip.Enabled = true;
            return true;
        }

        public bool Disable()
        {
            m_objStatusStrip.Enabled = false;
            return true;
        }

        public bool EnableItem(string strItemName)
        {
            return SetEnabled(strItemName, true);
        }

        public bool DisableItem(string strItemName)
        {
            return SetEnabled(strItemName, false);
        }

        /// <summary>Panels have names, not codes.</summary>
        public bool EnableItem(int iItemCode)
        {
            // Returns false for every code and changes nothing, so a false result here does not
            // mean the code was unknown.
            return false;
        }

        /// <summary>Panels have names, not codes.</summary>
        public bool DisableItem(int iItemCode)
        {
            return false;
        }

        public bool IsExist(string strItemName)
        {
            // The null check comes first because Dictionary.ContainsKey throws
            // ArgumentNullException on a null key.
            return strItemName != null && m_objPanels.ContainsKey(strItemName);
        }

        public bool DeleteItem(string strItemName)
        {
            if (!IsExist(strItemName))
            {
                return false;
            }
            // The name is removed from the strip and from all three dictionaries, so a later
            // AddCustomPanel with the same name succeeds. A progress panel has no m_objPanelItems
            // entry, and Remove just returns false for it.
            m_objStatusStrip.Items.Remove(m_objPanels[strItemName]);
            m_objPanels.Remove(strItemName);
            m_objPanelTypes.Remove(strItemName);
            m_objPanelItems.Remove(strItemName);
            return true;
        }

        public ToolStripStatusLabel GetMessagePanelControl(string strMessagePanelName)
        {
            ToolStripItem objPanel;
            if (strMessagePanelName != null && m_objPanels.TryGetValue(strMessagePanelName, out objPanel))
            {
                // Returns null for a progress panel, because the cast fails.
                return objPanel as ToolStripStatusLabel;
            }
            return null;
        }

        public bool ShowItem(PanelType enmPanelType)
        {
            return SetVisible(enmPanelType, true);
        }

        public bool HideItem(PanelType enmPanelType)
        {
            return SetVisible(enmPanelType, false);
        }

        public bool AddCustomPanel(string strCustomPanelName, PanelType enmPanelType)
        {
            // Any type other than Progressbar becomes a status label, so MessagePanel and
            // StatusbarPanel panels are built the same way and differ only in the type recorded.
            if (strCustomPanelName == null || m_objPanels.ContainsKey(strCustomPanelName) || enmPanelType == PanelType.None)
            {
                return false;
            }
            ToolStripItem objPanel;
            if (enmPanelType == PanelType.Progressbar)
            {
                ToolStripProgressBar objBar = new ToolStripProgressBar();
                // A 0–100 range with step 1 makes a percentage equal to Value until the start or
                // end point is changed.
                objBar.Minimum = 0;
                objBar.Maximum = 100;
                objBar.Step = 1;
                objPanel = objBar;
            }
            else
            {
                ToolStripStatusLabel objLabel = new ToolStripStatusLabel();
                objLabel.BorderSides = ToolStripStatusLabelBorderSides.Left;
                objPanel = objLabel;
                // Only label panels get an item table. AddItem and GetItem therefore fail on
                // progress panels, because they find no entry.
                m_objPanelItems[strCustomPanelName] = new Dictionary<string, PanelItem>();
            }
            objPanel.Name = strCustomPanelName;
            m_objPanels[strCustomPanelName] = objPanel;
            m_objPanelTypes[strCustomPanelName] = enmPanelType;
            m_objStatusStrip.Items.Add(objPanel);
            return true;
        }

        public bool ChangeMessageInMessagePanel(string strMessagePanelName, string strMsgType, string strMessage)
        {
            // bCreate is true, so a message type never added before is created on the spot with
            // the default colour and no image.
            PanelItem objItem = GetItem(strMessagePanelName, strMsgType, true);
            if (objItem == null)
            {
                return false;
            }
            objItem.Text = strMessage;
            return ShowPanelItem(strMessagePanelName, objItem);
        }

        public bool AddNewMessagePanelMessageItem(string strMessagePanelName, string strMsgType, string strImage, string strColor)
        {
            return AddItem(strMessagePanelName, strMsgType, strImage, strColor);
        }

        public bool ChangeMessagePanelItemColor(string strMessagePanelName, string strMsgType, string strColor)
        {
            PanelItem objItem = GetItem(strMessagePanelName, strMsgType, false);
            if (objItem == null)
            {
                return false;
            }
            // Only the stored item changes. The label shows the new colour the next time
            // ChangeMessageInMessagePanel shows this message type.
            objItem.Color = Color.FromName(strColor);
            return true;
        }

        public bool ChangeMessagePanelItemImage(string strMessagePanelName, string strMsgType, string strImage)
        {
            PanelItem objItem = GetItem(strMessagePanelName, strMsgType, false);
            if (objItem == null)
            {
                return false;
            }
            // LoadImage returns null for a null or missing path, so such a call clears the item's
            // image instead of failing.
            objItem.Image = LoadImage(strImage);
            return true;
        }

        public bool DeleteMessagePanelItem(string strMessagePanelName, string strMsgType)
        {
            Dictionary<string, PanelItem> objItems;
            // A null name is swapped for an empty string because Dictionary lookups throw on a
            // null key. Removing an item does not change what the label is currently showing.
            return m_objPanelItems.TryGetValue(strMessagePanelName ?? "", out objItems) && strMsgType != null && objItems.Remove(strMsgType);
        }

        public bool FillProgressbarPanel(string strProgressbarPanelName, int nPercentage)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            if (objBar == null || nPercentage < 0 || nPercentage > 100)
            {
                return false;
            }
            // Multiplying before dividing keeps integer precision. With Minimum 20 and Maximum
            // 120, 50% gives 20 + 100*50/100 = 70. With Minimum 0 and Maximum 3, 50% gives 150/100
            // = 1 after truncation.
            objBar.Value = objBar.Minimum + (objBar.Maximum - objBar.Minimum) * nPercentage / 100;
            return true;
        }

        public bool FillProgressbarPanel(int intPercentage)
        {
            return FillProgressbarPanel(PROGRESS_PANEL, intPercentage);
        }

        public bool ChangeProgressbarPanelColor(string strProgressbarPanelName, string strColor)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            if (objBar == null)
            {
                return false;
            }
            objBar.ForeColor = Color.FromName(strColor);
            return true;
        }

        public bool ChangeProgressbarStartPoint(string strProgressbarPanelName, int nStartPoint)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            // A start point equal to Maximum is allowed; only a larger one is refused.
            if (objBar == null || nStartPoint > objBar.Maximum)
            {
                return false;
            }
            objBar.Minimum = nStartPoint;
            return true;
        }

        public bool ChangeProgressbarEndPoint(string strProgressbarPanelName, int nEndPoint)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            if (objBar == null || nEndPoint < objBar.Minimum)
            {
                return false;
            }
            objBar.Maximum = nEndPoint;
            return true;
        }

        public bool ChangeProgressbarStepSize(string strProgressbarPanelName, int nStepSize)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            if (objBar == null)
            {
                return false;
            }
            // PerformStep in StepProgressbar adds this amount to Value.
            objBar.Step = nStepSize;
            return true;
        }

        public int GetProgressbarStartPoint(string strProgressbarPanelName)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            // -1 is returned when the name is null, unknown, or names a label panel. The other
            // getters below follow the same rule.
            return objBar == null ? -1 : objBar.Minimum;
        }

        public int GetProgressbarEndPoint(string strProgressbarPanelName)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            return objBar == null ? -1 : objBar.Maximum;
        }

        public int GetProgressbarStepSize(string strProgressbarPanelName)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            return objBar == null ? -1 : objBar.Step;
        }

        public int GetProgressbarValue(string strProgressbarPanelName)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            return objBar == null ? -1 : objBar.Value;
        }

        public void StepProgressbar(string strProgressbarPanelName)
        {
            ToolStripProgressBar objBar = GetProgressBar(strProgressbarPanelName);
            if (objBar != null)
            {
                // PerformStep advances Value by Step and does not go past Maximum. An unknown name
                // is ignored without any result.
                objBar.PerformStep();
            }
        }

        public bool AddNewStatusbarPanelItem(string strStausbarPanelName, string strState, string strImage, string strColor)
        {
            return AddItem(strStausbarPanelName, strState, strImage, strColor);
        }

        public bool ChangeStatusOfStatusbarPanel(string strStatusbarPanelName, string strState)
        {
            // Creates the state on first use, like ChangeMessageInMessagePanel.
            PanelItem objItem = GetItem(strStatusbarPanelName, strState, true);
            if (objItem == null)
            {
                return false;
            }
            // Text is filled only while still unset, so resource text placed by
            // SetStatusPanelInfo, or text from an earlier call, wins over the raw state name.
            if (objItem.Text == null)
            {
                objItem.Text = strState;
            }
            return ShowPanelItem(strStatusbarPanelName, objItem);
        }

        public bool ChangeStatusbarPanelItemColor(string strStatusbarPanelName, string strState, Color strColor)
        {
            PanelItem objItem = GetItem(strStatusbarPanelName, strState, false);
            if (objItem == null)
            {
                return false;
            }
            // Takes a Color directly, unlike the message-panel version, which parses a colour
            // name.
            objItem.Color = strColor;
            return true;
        }

        public bool ChangeStatusbarPanelItemImage(string strStatusbarPanelName, string strState, string strImage)
        {
            // Status and message panels share the same item tables, so the message-panel routine
            // serves both.
            return ChangeMessagePanelItemImage(strStatusbarPanelName, strState, strImage);
        }

        public bool DeleteStatusbarPanelState(string strStatusbarPanelName, string strState)
        {
            return DeleteMessagePanelItem(strStatusbarPanelName, strState);
        }

        public bool SetInformationPanelInfo(enmMessgeType enmMessgeType, string strMessage)
        {
            // The enum member's name is the message-type key. Items added with
            // AddNewMessagePanelMessageItem for these types must use the same spelling.
            return ChangeMessageInMessagePanel(INFORMATION_PANEL, enmMessgeType.ToString(), strMessage);
        }

        public bool SetProgressPanelInfo(enmProgressType enmProgress, object data)
        {
            // Only a boxed int is accepted. Any other data returns false without touching the bar.
            return data is int && FillProgressbarPanel(PROGRESS_PANEL, (int)data);
        }

        public bool SetStatusPanelInfo(enmStatusType enmStatusType)
        {
            string strState = enmStatusType.ToString();
            PanelItem objItem = GetItem(STATUS_PANEL, strState, true);
            if (objItem != null && objItem.Text == null && m_objRM != null)
            {
                // The resource key is the state name upper-cased in the invariant culture, so
                // Ready is looked up as "READY". A missing resource falls back to the state name.
                // Because the text then stays set, a later Localize does not translate it again.
                objItem.Text = m_objRM.GetString(strState.ToUpper(CultureInfo.InvariantCulture)) ?? strState;
            }
            return ChangeStatusOfStatusbarPanel(STATUS_PANEL, strState);
        }

        public bool ChangePanelSize(PanelType enmPanelType, int intWidth)
        {
            bool bRet = false;
            foreach (KeyValuePair<string, PanelType> objPanel in m_objPanelTypes)
            {
                // Every panel of the type is resized. The result reflects only the last matching
                // panel, and it is false when no panel has that type.
                if (objPanel.Value == enmPanelType)
                {
                    bRet = ChangePanelSize(objPanel.Key, intWidth);
                }
            }
            return bRet;
        }

        public bool ChangePanelSize(string strPanelName, int intWidth)
        {
            ToolStripItem objPanel;
            if (strPanelName == null || !m_objPanels.TryGetValue(strPanelName, out objPanel) || intWidth < 0)
            {
                return false;
            }
            // AutoSize is switched off so the width is not recalculated from the content. A width
            // of 0 is accepted.
            objPanel.AutoSize = false;
            objPanel.Width = intWidth;
            return true;
        }

        private bool SetVisible(string strPanelName, bool bVisible)
        {
            ToolStripItem objPanel;
            if (strPanelName == null || !m_objPanels.TryGetValue(strPanelName, out objPanel))
            {
                return false;
            }
            objPanel.Visible = bVisible;
            return true;
        }

        private bool SetEnabled(string strPanelName, bool bEnabled)
        {
            ToolStripItem objPanel;
            if (strPanelName == null || !m_objPanels.TryGetValue(strPanelName, out objPanel))
            {
                return false;
            }
            objPanel.Enabled = bEnabled;
            return true;
        }

        private bool SetVisible(PanelType enmPanelType, bool bVisible)
        {
            bool bRet = false;
            foreach (KeyValuePair<string, PanelType> objPanel in m_objPanelTypes)
            {
                if (objPanel.Value == enmPanelType)
                {
                    // Same result rule as ChangePanelSize by type: the last matching panel
                    // decides, and no match gives false.
                    bRet = SetVisible(objPanel.Key, bVisible);
                }
            }
            return bRet;
        }

        private ToolStripProgressBar GetProgressBar(string strPanelName)
        {
            ToolStripItem objPanel;
            if (strPanelName != null && m_objPanels.TryGetValue(strPanelName, out objPanel))
            {
                return objPanel as ToolStripProgressBar;
            }
            return null;
        }

        private bool AddItem(string strPanelName, string strKey, string strImage, string strColor)
        {
            Dictionary<string, PanelItem> objItems;
            // A key already present is refused and the existing item is left as it was. A null
            // colour keeps the ControlText default.
            if (strPanelName == null || strKey == null || !m_objPanelItems.TryGetValue(strPanelName, out objItems) || objItems.ContainsKey(strKey))
            {
                return false;
            }
            PanelItem objItem = new PanelItem();
            objItem.Image = LoadImage(strImage);
            if (strColor != null)
            {
                objItem.Color = Color.FromName(strColor);
            }
            objItems[strKey] = objItem;
            return true;
        }

        private PanelItem GetItem(string strPanelName, string strKey, bool bCreate)
        {
            Dictionary<string, PanelItem> objItems;
            if (strPanelName == null || strKey == null || !m_objPanelItems.TryGetValue(strPanelName, out objItems))
            {
                return null;
            }
            PanelItem objItem;
            // With bCreate false, a missing key leaves objItem null, which callers treat as
            // failure.
            if (!objItems.TryGetValue(strKey, out objItem) && bCreate)
            {
                objItem = new PanelItem();
                objItems[strKey] = objItem;
            }
            return objItem;
        }

        private bool ShowPanelItem(string strPanelName, PanelItem objItem)
        {
            // The indexer does not fail for callers here, because GetItem already found this name
            // in m_objPanelItems, and AddCustomPanel and DeleteItem keep that dictionary in step
            // with m_objPanels.
            ToolStripItem objPanel = m_objPanels[strPanelName];
            objPanel.Text = objItem.Text;
            objPanel.Image = objItem.Image;
            objPanel.ForeColor = objItem.Color;
            return true;
        }

        private static Image LoadImage(string strImage)
        {
            if (strImage != null && File.Exists(strImage))
            {
                // A file that exists but is not a readable image makes Image.FromFile throw, and
                // the exception reaches the caller.
                return Image.FromFile(strImage);
            }
            return null;
        }
    }
}
