using System.Collections.Generic;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Decides whether the user may send a protected command to a gateway: a gateway whose
    /// password was verified in this session is allowed at once, any other one asks for its
    /// password and verifies it on the gateway. Typing the reset command text instead of a
    /// password resets the gateway's password when the reset option is shown.
    /// </summary>
    public class PasswordManagement
    {
        private readonly List<string> lstVerifiedSerialNumbers = new List<string>();

        public bool AllowAccess(WirelessNode wNode)
        {
            if (wNode == null || WirelessPlugin.objScanForm == null)
            {
                return false;
            }
            if (lstVerifiedSerialNumbers.Contains(wNode.SerialNo))
            {
                return true;
            }

            PasswordForm.lableText = "Enter the password of gateway " + wNode.SerialNo + ":";
            using (PasswordForm objDialog = new PasswordForm())
            {
                objDialog.ShowDialog();
            }
            if (ScanForm.bIsPasswordCancelled)
            {
                return false;
            }

            if (ToolGlobals.bShowResetOption && PasswordForm.strFactoryPWText.Equals(ToolGlobals.strResetPWCommandText))
            {
                return WirelessPlugin.objScanForm.ResetPassword(wNode);
            }

            EResult result = WirelessPlugin.objScanForm.passwordVerification(wNode, PasswordForm.strFactoryPWText);
            if (result == EResult.SUCCESS)
            {
                lstVerifiedSerialNumbers.Add(wNode.SerialNo);
                return true;
            }
            MessageBox.Show(result == EResult.SYSTEM_EXCEPTION ? "No response from the gateway. Verify the gateway is in range and try again." : "Incorrect password.",
                "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }
    }
}
