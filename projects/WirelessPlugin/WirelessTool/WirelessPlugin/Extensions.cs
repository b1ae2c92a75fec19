/*
 * Turns a FireBrand value into the text shown to users, through one switch-based extension method
 * called as brand.ToReadableString().
 */
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public static class Extensions
    {
        public static string ToReadableString(this FireBrand fireBrand)
        {
            switch (fireBrand)
            {
                case FireBrand.UNKNOWN:
                return "Unknown";
                case FireBrand.NOTIFIER:
                return "Alertline";
                case FireBrand.FIRELITE:
                return "Brightflame";
                case FireBrand.GAMEWELL:
                return "Stonebell Systems";
                case FireBrand.KNIGHT:
                return "Quiet Guard";
                case FireBrand.JCI:
                return "Contoso Controls";
                case FireBrand.HON:
                return "Honeywell";
                case FireBrand.ADT:
                return "Fabrikam";
                case FireBrand.FARENHYT:
                return "Thermalyn";
                case FireBrand.FIKE:
                return "Tailspin";
                case FireBrand.TRIGA:
                return "Wingtip";
            }
            // Reached by any value with no case above, such as an integer cast to FireBrand, so
            // the result is never null and matches the text returned for UNKNOWN.
            return "Unknown";
        }
    }
}
