using System.IO;
using System.Windows.Forms;
using Honeywell.DORVEREX.Licence;
using Xunit;

namespace Tests.UserManagement
{
    /// <summary>
    /// The licence library (008) through LicenceManager, on the CrypKey stand-in that holds no licence.
    /// </summary>
    public class LicenceTests
    {
        [Fact]
        public void EveryLicenceStepIsRefusedThroughLicenceManager()
        {
            LicenceManager objManager = LicenceManager.Instance;
            // The session is started on a file that stands in the program's start folder.
            string strExe = Path.GetFileName(Directory.GetFiles(Application.StartupPath)[0]);
            Assert.True(objManager.InitialiseManager(strExe, "master-key", "user-key"));
            Assert.False(string.IsNullOrEmpty(objManager.SiteCode));

            objManager.GetAuthorization();
            Assert.False(objManager.IsSiteAuthorized);
            Assert.Equal(LicenceType.NoLicence, objManager.LicenceType);
            Assert.Equal("Not Authorized. Contact Licence Admin for Authorization.", objManager.Text);

            string strKillCode = null;
            string strDir = Path.GetTempPath();
            Assert.False(objManager.ValidateLicence("0123-4567-89AB"));
            Assert.False(objManager.KillLicence(ref strKillCode));
            Assert.False(objManager.RegisterForTransfer(strDir));
            Assert.False(objManager.TransferIn(strDir));
            Assert.False(objManager.TransferOut(strDir, ref strKillCode));
            Assert.Contains("No licence is installed", objManager.Messages);
            Assert.True(objManager.UnInitialiseManager());
        }
    }
}
