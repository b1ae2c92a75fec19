/*
 * Licence-dependent feature holder; LicenceManager creates it and passes each newly read
 * LicenceLevel through SetLicenceLevel.
 */
using CrypKey;

namespace Honeywell.DORVEREX.Licence
{
    public class LicenceFeatures
    {
        public LicenceFeatures()
        {

        }

        public LicenceFeatures(LicenceLevel level)
            : this()
        {
            SetLicenceLevel(level);
        }

        public void SetLicenceLevel(LicenceLevel level)
        {

        }
    }
}
