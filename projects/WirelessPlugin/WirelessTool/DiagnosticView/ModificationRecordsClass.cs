/*
 * Serializable record of the site-survey and mesh-formation timestamps, kept as strings.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    [System.Serializable()]
    public class ModificationRecordsClass
    {
        public string strSiteSurvey;
        public string strMeshFormed;
    }
}
