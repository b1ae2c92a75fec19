// Stand-in for the report engine's database logon details (CrystalDecisions.Shared), passed with
// a report to the framework's report viewer form.
namespace CrystalDecisions.Shared
{
    public class ConnectionInfo
    {
    }
}
