using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>Stops the live events the topology table shows.</summary>
    public delegate void deltypeHandleStopLiveEvents();

    /// <summary>
    /// The network statistics view: the retrieved topology as a table, one row per device, with a
    /// button that stops the live events.
    /// </summary>
    public class TabularTopology : Form
    {
        public IToolInfrastructure m_objIToolInfrastructure;
        public Entity m_objRootEntity;
        public IProjectMgr m_objIProjectMgrLocal;
        public DiagnosticPlugin objDiagnosticPlugin;
        public deltypeHandleStopLiveEvents delHandleStopLiveEvents;

        private readonly ICommManager m_objCommMgr;
        private DataGridView gridTopology;

        public TabularTopology(ICommManager objCommMgr)
        {
            m_objCommMgr = objCommMgr;
            gridTopology = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            Button buttonStopLiveEvents = new Button { Dock = DockStyle.Bottom, Height = 28, Text = "Stop Live Events" };
            buttonStopLiveEvents.Click += delegate
            {
                if (delHandleStopLiveEvents != null)
                {
                    delHandleStopLiveEvents();
                }
            };
            Controls.Add(gridTopology);
            Controls.Add(buttonStopLiveEvents);
            Text = "Network Statistics";
            ClientSize = new Size(900, 500);
        }

        /// <summary>Shows the topology table given.</summary>
        public void SetAndConfigureTopologyDatabaseAndUI(DataTable dtDisplay)
        {
            gridTopology.DataSource = dtDisplay;
        }
    }
}
