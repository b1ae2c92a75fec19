/*
 * Routes jobsite commands and screen changes from the topology screen to static members of
 * WirelessPlugin. Jobsite commands act on the project through WirelessPlugin and may then show a
 * start screen. Back and Next swap visibility between this screen and the mesh configuration
 * screen. ShowStartScreen does nothing when the shared base form is null.
 */
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Jobsite navigation from the topology screen (INavigationManager): the jobsite commands go
    /// to the plug-in's own create/open/edit/close code and its start screens.
    /// </summary>
    public partial class NetworkTopologyDetailed
    {
        private static void ShowStartScreen(InitialScreenType enumScreen)
        {
            if (WirelessPlugin.objBaseFormTillDatabaseOp != null)
            {
                WirelessPlugin.ChangeInitialScreen(enumScreen);
                WirelessPlugin.objBaseFormTillDatabaseOp.Show();
                WirelessPlugin.objBaseFormTillDatabaseOp.BringToFront();
            }
        }

        public bool NewJobsite()
        {
            // The result of CloseProject is ignored here and true is always returned, unlike
            // CloseJobsite.
            WirelessPlugin.CloseProject();
            ShowStartScreen(InitialScreenType.CREATE_JOBSITE);
            return true;
        }

        public bool OpenJobsite()
        {
            return WirelessPlugin.OpenProject(null);
        }

        public bool SaveAs()
        {
            // Saves every project through the project manager and always reports true.
            WirelessPlugin.m_objIProjectMgr.SaveAllProject();
            return true;
        }

        public bool EditJobsite()
        {
            ShowStartScreen(InitialScreenType.VIEW_SELECTION_FOREGROUND);
            return true;
        }

        public void CloseJobsite()
        {
            // When closing fails, no start screen is shown.
            if (WirelessPlugin.CloseProject())
            {
                ShowStartScreen(InitialScreenType.CREATE_OR_OPEN_JOBSITE);
            }
        }

        public void Home()
        {
            ShowStartScreen(InitialScreenType.VIEW_SELECTION_FOREGROUND);
        }

        /// <summary>Back to the mesh configuration screen, when there is one.</summary>
        public void Back()
        {
            // Without a mesh configuration screen, this screen stays visible.
            if (WirelessPlugin.objCreateMeshNetwork != null)
            {
                Hide();
                WirelessPlugin.objCreateMeshNetwork.Show();
                WirelessPlugin.objCreateMeshNetwork.BringToFront();
            }
        }

        /// <summary>On to this topology screen from the mesh configuration screen.</summary>
        public void Next()
        {
            if (WirelessPlugin.objCreateMeshNetwork != null)
            {
                WirelessPlugin.objCreateMeshNetwork.Hide();
            }
            // This screen is shown even when no mesh screen exists.
            Show();
            BringToFront();
        }
    }
}
