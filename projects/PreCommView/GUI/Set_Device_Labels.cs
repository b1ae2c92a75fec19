/*
 * Lists the devices in NodeManager's scan list in a grid, lets the user type one label per device,
 * and saves those labels as child records of a "DeviceLabels" entity in the project tree. On load,
 * fillDeviceDetails adds grid rows for the scan list and prefills labels already stored under the
 * root entity. On save, fillDeviceLabels first copies the edited grid labels onto the matching
 * scan nodes by serial number. AddDeviceLabels then writes each non-empty label into the tree. It
 * updates a record that has the same serial or creates a new one. The entLabels field carries the
 * stored label collection from loading over to saving.
 */
using System;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.PreCommView.Managers;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    public partial class Set_Device_Labels : Form
    {
        #region Declarations

        /// <summary>
        /// Root whose "DeviceLabels" child is read to find labels already saved; reads go through
        /// this entity while new records are written under m_objViewRootEntity.
        /// </summary>
        Entity m_objRootEntity = null;
        IProjectMgr m_objIProjectMgr = null;
        /// <summary>
        /// Parent for new label records; when null, AddDeviceLabels replaces it with the active
        /// project on first use.
        /// </summary>
        Entity m_objViewRootEntity = null;
        /// <summary>
        /// Cached stored-label collection, set by fillDeviceDetails or filled lazily by
        /// AddDeviceLabels, so every serial lookup during one save searches the same collection.
        /// </summary>
        EntityCollection entLabels = null;
        private const string strSaveMessage = "Data successfully saved for device labels.";
        private const string strWirelessTools = "Wireless Tools";
        #endregion
        #region Methods
        public Set_Device_Labels(Entity objRootEntity, IProjectMgr objIProjectMgr, Entity objViewRootEntity)
        {
            m_objRootEntity = objRootEntity;
            m_objIProjectMgr = objIProjectMgr;
            m_objViewRootEntity = objViewRootEntity;
            InitializeComponent();
        }

        #region AddDeviceLabels
        /// <summary>
        /// Returns 0 when a label was updated or created and -1 when an exception is raised inside
        /// the try; exceptions from loading the view root or reading ProjectId happen before the
        /// try and reach the caller. A serial already present in entLabels has its label and type
        /// overwritten in place rather than getting a second record.
        /// </summary>
        private int AddDeviceLabels(string strDeviceLabel, string strSerialNumber, string strDeviceType)
        {
            if (m_objViewRootEntity == null)
            {
                m_objViewRootEntity = m_objIProjectMgr.GetActiveProject();
            }
            m_objIProjectMgr.LoadEntityUptoLeaf(ref m_objViewRootEntity);
            string strProject = m_objViewRootEntity.GetPropertyValue("ProjectId");
            try
            {
                Entity m_tagDeviceLabels = m_objViewRootEntity.EntityCollection.GetEntity("DeviceLabels");
                if (m_tagDeviceLabels == null)
                {
                    // No "DeviceLabels" container exists under the view root, so one is created
                    // under the root's Id; it is attached to the tree only further down, together
                    // with a new record.
                    m_tagDeviceLabels = m_objIProjectMgr.CreateEntity(strProject, m_objViewRootEntity.GetPropertyValue("Id"),
                                                                         41, true);
                }
                if (m_tagDeviceLabels != null)
                {
                    if (entLabels == null)
                    {
                        entLabels = GetDeviceLabels(m_objRootEntity);
                    }
                    if (entLabels != null)
                    {
                        foreach (Entity m_tagLabels in entLabels)
                        {
                            String strLabelSerial = m_tagLabels.GetPropertyValue("SerialNumber");
                            if (strLabelSerial == strSerialNumber)
                            {
                                m_tagLabels.SetPropertyValue("DeviceLabel", strDeviceLabel);
                                m_tagLabels.SetPropertyValue("DeviceType", strDeviceType);
                                return 0;
                            }
                        }
                    }

                    // No stored record matched this serial, so a new record is created under the
                    // container and filled in, then the container is attached to the view root
                    // again for each new record.
                    Entity m_tagDeviceLabel = m_objIProjectMgr.CreateEntity(strProject, m_tagDeviceLabels.GetPropertyValue("Id"), 42, true);
                    m_tagDeviceLabel.SetPropertyValue("DeviceLabel", strDeviceLabel);
                    m_tagDeviceLabel.SetPropertyValue("SerialNumber", strSerialNumber);
                    m_tagDeviceLabel.SetPropertyValue("DeviceType", strDeviceType);
                    m_objIProjectMgr.AddToParent(m_tagDeviceLabel, m_tagDeviceLabels);
                    m_objIProjectMgr.AddToParent(m_tagDeviceLabels, m_objViewRootEntity);
                    return 0;
                }
            }
            catch
            {
                return -1;
            }
            // Reached only when creating the container returned null, in which case the caller
            // sees success although nothing was stored.
            return 0;
        }
        #endregion

        #region GetDeviceLabels
        /// <summary>
        /// Returns the children of the "DeviceLabels" entity under the given root, or null when
        /// that entity is missing or any exception occurs, for example when the root is null.
        /// </summary>
        public EntityCollection GetDeviceLabels(Entity m_objPrjRootEntity)
        {
            try
            {
                Entity m_objDeviceLabelsEntity = m_objPrjRootEntity.EntityCollection.GetEntity("DeviceLabels");
                if (m_objDeviceLabelsEntity != null)
                    return m_objDeviceLabelsEntity.EntityCollection;
            }
            catch { }
            return null;
        }
        #endregion
        #endregion
        #region Events

        /// <summary>
        /// Any nonzero result from filling the grid shows the generic error message, but the form
        /// still opens.
        /// </summary>
        private void Set_Device_Labels_Load(object sender, EventArgs e)
        {
            int iRet = -1;
            iRet = fillDeviceDetails();
            if (iRet != 0)
            {
                MessageBox.Show(PopupMessages.UNEXPECTED_ERROR);
            }
        }

        /// <summary>
        /// Grid rows are matched to the scan list by index, so row i shows node i. For example,
        /// with scanned serials A, B, C and a stored record for B labelled Pump, three rows are
        /// added, row 1 gets Pump, then rows 0 to 2 get serials A, B, C and their types.
        /// </summary>
        private int fillDeviceDetails()
        {
            try
            {
                EntityCollection entLabel = GetDeviceLabels(m_objRootEntity);
                // Rows are added only when the grid has no data rows; a count of 1 covers the
                // empty new-row line the grid can show for user entry.
                if (gridDevicelabels.Rows.Count == 0 || gridDevicelabels.Rows.Count == 1)
                {
                    int iCount = 0;
                    if (NodeManager.lstWirelessNodeForScan != null)
                    {
                        iCount = NodeManager.lstWirelessNodeForScan.Count;
                    }
                    gridDevicelabels.Rows.Add(iCount);
                }

                // Caches the collection for AddDeviceLabels, including a null result.
                entLabels = entLabel;
                if (entLabel != null)
                {
                    foreach (Entity eL in entLabel)
                    {
                        string strSerial = eL.GetPropertyValue("SerialNumber");
                        if (NodeManager.lstWirelessNodeForScan != null)
                        {
                            for (int i = 0; i < NodeManager.lstWirelessNodeForScan.Count; i++)
                            {
                                // Only the first node carrying this serial receives the stored
                                // label.
                                if (NodeManager.lstWirelessNodeForScan[i].SerialNo == strSerial)
                                {
                                    string strLabelname = eL.GetPropertyValue("DeviceLabel");
                                    gridDevicelabels[(int)DeviceLablTable.strDeviceLabel, i].Value = strLabelname;
                                    break;
                                }
                            }
                        }
                    }
                }
                 // Serials and types are written after the labels, for every scan node, so each
                 // row is identified even when it has no stored label.
                 int iScanCount = 0;
                    if (NodeManager.lstWirelessNodeForScan != null)
                    {
                        iScanCount = NodeManager.lstWirelessNodeForScan.Count;
                    }
                    for (int i = 0; i < iScanCount; i++)
                    {
                        gridDevicelabels[(int)DeviceLablTable.SerialNumber, i].Value = NodeManager.lstWirelessNodeForScan[i].SerialNo;
                        gridDevicelabels[(int)DeviceLablTable.DeviceType, i].Value = NodeManager.lstWirelessNodeForScan[i].Type;
                    }
                
            }
            catch (Exception)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Copies labels typed in the grid onto the scan nodes whose serial equals the row's serial
        /// cell; rows with a null serial or a null label leave the node unchanged. Returns -1 if
        /// anything throws, including when the scan list is null.
        /// </summary>
        private int fillDeviceLabels()
        {
            try
            {
                int iCount = gridDevicelabels.Rows.Count;
                for (int j = 0; j < iCount; j++)
                {
                    for (int dev = 0; dev < NodeManager.lstWirelessNodeForScan.Count; dev++)
                    {
                        if (gridDevicelabels[(int)DeviceLablTable.SerialNumber, j].Value != null)
                        {
                            if (NodeManager.lstWirelessNodeForScan[dev].SerialNo ==
                               gridDevicelabels[(int)DeviceLablTable.SerialNumber, j].Value.ToString())
                            {
                                if (gridDevicelabels[(int)DeviceLablTable.strDeviceLabel, j].Value != null)
                                {
                                    NodeManager.lstWirelessNodeForScan[dev].strDeviceLabel =
                                        gridDevicelabels[(int)DeviceLablTable.strDeviceLabel, j].Value.ToString();
                                }
                            }
                        }
                    }
                }
               
                return 0;
            }
            catch
            {
                return -1;
            }
        }
        #endregion
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saving reads labels from the scan nodes rather than the grid, so the grid values must be
        /// copied onto the nodes first.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            fillDeviceLabels();
            int ret = 0;
            // iAddResult stays at -10 only when no device had a non-empty label, and that case triggers
            // the warning below.
            int iAddResult = -10;
            for (int i = 0; NodeManager.lstWirelessNodeForScan != null && i < NodeManager.lstWirelessNodeForScan.Count; i++)
            {
                // Nodes with a null or empty label are skipped and cause no write to the tree.
                if (NodeManager.lstWirelessNodeForScan[i].strDeviceLabel != null)
                {
                    if (NodeManager.lstWirelessNodeForScan[i].strDeviceLabel.Length > 0)
                    {
                        iAddResult = AddDeviceLabels(NodeManager.lstWirelessNodeForScan[i].strDeviceLabel,
                            NodeManager.lstWirelessNodeForScan[i].SerialNo, NodeManager.lstWirelessNodeForScan[i].Type.ToString());
                    }
                }
                // ret is never reset, so it stays -1 once any call fails even if later calls
                // succeed.
                if (iAddResult == -1) ret = -1;
            }
            if (iAddResult == -10)
            {
                MessageBox.Show("Please provide device labels for at least one of the devcie.",
                                strWirelessTools, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A failed save shows no message; only a save where every call succeeded is reported.
            if (ret == 0)
                MessageBox.Show(strSaveMessage, strWirelessTools, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
