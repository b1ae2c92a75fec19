/*
 * Holds the status code that CrypKey calls return on success.
 */
namespace Honeywell.DORVEREX.Licence
{
    internal class Constants
    {
        public const int INT_OK = 0;
    }
}
