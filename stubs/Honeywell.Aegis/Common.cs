// Stand-in for the maker's UI library, namespace Honeywell.Aegis.Common: the visual style the
// docking manager is created with.
namespace Honeywell.Aegis.Common
{
    public enum VisualStyle
    {
        IDE,
        Plain
    }
}
