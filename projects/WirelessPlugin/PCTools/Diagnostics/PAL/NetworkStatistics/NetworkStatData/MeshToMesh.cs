/*
 * Holds MeshToMesh rows, each a name and value plus an error value and three error description
 * strings, with a WPF Control whose Source lists the rows.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using WirelessPluginInterface;
//using Honeywell.Firesecurity.NetworkStatistics;
using System.Collections;
namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public class MeshToMesh
    {
        #region Properties

        public string MeshToMesh_PropertyName { get; set; }
        public string MeshToMesh_PropertyValue { get; set; }
        /// <summary>
        /// Unlike the other row types, the errors here are kept as separate strings rather than in
        /// a NetworkStatsValidationError object, and each stays null until set.
        /// </summary>
        public string MeshToMesh_ErrorValue { get; set; }        
        public string MeshToMesh_ErrorDescription { get; set; }
        public string MeshToMesh_TroubleInfoErrorDescription { get; set; }
        public string MeshToMesh_RssiInfoErrorDescription { get; set; }

        #endregion Properties
    }

    public class MeshToMeshControl : Control
    {
        #region Data Properties
        public IList<MeshToMesh> Source
        {
            get;
            set;
        }
        #endregion Data Properties
    }
}
