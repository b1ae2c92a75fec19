// Stand-in for the report engine's report document (CrystalDecisions.CrystalReports.Engine);
// the framework only passes it on to its report viewer form.
namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument
    {
    }
}
