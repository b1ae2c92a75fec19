using System;
using System.Collections.Generic;
using System.Globalization;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Finds a place on the topology for a device entity where it does not cover another device
    /// of the same mesh. Coordinates are the entities' "x,y" text.
    /// </summary>
    public static class PlacementHelper
    {
        /// <summary>Smallest distance kept between two device centres.</summary>
        public const double MIN_DISTANCE = 60;
        /// <summary>Start point used when the caller gives none (-1, -1).</summary>
        public const double DEFAULT_START = 100;

        /// <summary>
        /// Returns "x,y": the given point when it is free, else the nearest free point stepping
        /// right along the row and then down row by row. A negative x or y starts at the default
        /// point.
        /// </summary>
        public static string GetNonOverlappingPosition(Entity objEntity, string strMeshID, double dX, double dY)
        {
            if (dX < 0 || dY < 0)
            {
                dX = DEFAULT_START;
                dY = DEFAULT_START;
            }
            List<double[]> lstTaken = new List<double[]>();
            Entity objTopology = WirelessPlugin.objDiagnosticPlugin == null ? null : WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology;
            if (objTopology != null && objTopology.EntityCollection != null)
            {
                foreach (Entity objOther in objTopology.EntityCollection)
                {
                    if (objOther == objEntity)
                    {
                        continue;
                    }
                    string strOtherMesh = objOther.GetPropertyValue("MeshID");
                    if (!string.IsNullOrEmpty(strMeshID) && !string.IsNullOrEmpty(strOtherMesh) && strOtherMesh != strMeshID)
                    {
                        continue;
                    }
                    double[] arrPoint = ParseCoordinates(objOther.GetPropertyValue("Coordinates"));
                    if (arrPoint != null)
                    {
                        lstTaken.Add(arrPoint);
                    }
                }
            }

            double dStartX = dX;
            for (int iTry = 0; iTry < 10000; iTry++)
            {
                if (!lstTaken.Exists(p => Math.Abs(p[0] - dX) < MIN_DISTANCE && Math.Abs(p[1] - dY) < MIN_DISTANCE))
                {
                    break;
                }
                dX += MIN_DISTANCE;
                if (dX > dStartX + 10 * MIN_DISTANCE)
                {
                    dX = dStartX;
                    dY += MIN_DISTANCE;
                }
            }
            return dX.ToString(CultureInfo.InvariantCulture) + "," + dY.ToString(CultureInfo.InvariantCulture);
        }

        private static double[] ParseCoordinates(string strCoordinates)
        {
            if (string.IsNullOrEmpty(strCoordinates))
            {
                return null;
            }
            string[] arrParts = strCoordinates.Split(',');
            double dX, dY;
            if (arrParts.Length < 2 ||
                !double.TryParse(arrParts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out dX) ||
                !double.TryParse(arrParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dY))
            {
                return null;
            }
            return new double[] { dX, dY };
        }
    }
}
