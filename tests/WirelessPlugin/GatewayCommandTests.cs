using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Tests.Comm;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// Against the radio adapter stand-in (two gateways, four devices): device and gateway
    /// resets, gateway passwords and lock/unlock, through the communicator's own methods; the
    /// dialogs they open are answered as a user would.
    /// </summary>
    [Collection("WirelessPlugin")]
    public class GatewayCommandTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly ScanForm m_objScanForm;

        public GatewayCommandTests(RadioAdapterFixture fixture)
        {
            m_objScanForm = WirelessPluginTests.ScanFormOn(fixture.Comm);
            // The first open after the stand-in starts may fail while it settles.
            for (int i = 0; i < 3 && fixture.Comm.OpenPort() != EResult.SUCCESS; i++) { }
        }

        private static WirelessNode Gateway(string strSerial)
        {
            return new WirelessNode { SerialNo = strSerial, Type = NodeType.GATEWAY_WITH_RANGE_EXTENDER, State = NodeState.Normal, strSoftwareVersion = "2.5", gateOnlyAttributes = new GatewayMeshAttribute(0) };
        }

        /// <summary>The results the communicator reports for each node of a reset, by serial number.</summary>
        private List<KeyValuePair<string, EResult>> WatchResets()
        {
            List<KeyValuePair<string, EResult>> lstResults = new List<KeyValuePair<string, EResult>>();
            m_objScanForm.mHandler.UpdateResetProgressEvent += (sender, e) => lstResults.Add(new KeyValuePair<string, EResult>(e.strSerialNo, e.Result));
            return lstResults;
        }

        private static KeyValuePair<string, EResult> Reset(string strSerial, EResult enumResult)
        {
            return new KeyValuePair<string, EResult>(strSerial, enumResult);
        }

        // Three devices reset together: the two the stand-in knows go back to factory default,
        // the serial it does not know has no answer.
        [Fact]
        public void Devices_reset_together_report_each_result()
        {
            List<KeyValuePair<string, EResult>> lstResults = WatchResets();
            Dictionary<WirelessNode, bool> dctNodes = new Dictionary<WirelessNode, bool>
            {
                { new WirelessNode { SerialNo = "200001", Type = NodeType.FNM225A }, true },
                { new WirelessNode { SerialNo = "200002", Type = NodeType.Detector }, true },
                { new WirelessNode { SerialNo = "299999", Type = NodeType.Detector }, true },
            };

            Assert.True(m_objScanForm.resetDevice(ref dctNodes));

            Assert.Equal(new[] { Reset("200001", EResult.SUCCESS), Reset("200002", EResult.SUCCESS), Reset("299999", EResult.NORESPONSE) }, lstResults.ToArray());
        }

        // A gateway that is not locked is locked first with a new password (change password,
        // lock), then reset; afterwards the new password verifies and the old one is refused.
        [Fact]
        public void Gateway_reset_locks_it_with_a_new_password_first()
        {
            List<KeyValuePair<string, EResult>> lstResults = WatchResets();
            WirelessNode objGateway = Gateway("100001");
            m_objScanForm.lstGUINodesGateways.Clear();
            m_objScanForm.lstGUINodesGateways.Add(objGateway);
            Dictionary<WirelessNode, bool> dctNodes = new Dictionary<WirelessNode, bool> { { objGateway, true } };
            List<string> lstDialogs;

            using (DialogAnswers objAnswers = new DialogAnswers("Gateway#77"))
            {
                Assert.True(m_objScanForm.resetDevice(ref dctNodes));
                lstDialogs = objAnswers.Seen;
            }

            Assert.Equal(new[] { Reset("100001", EResult.SUCCESS) }, lstResults.ToArray());
            Assert.True(objGateway.gateOnlyAttributes.bIsLocked);
            Assert.Equal(new[] { "MessageBox", "GatewayLock", "MessageBox" }, lstDialogs.ToArray());
            Assert.Equal(EResult.SUCCESS, m_objScanForm.passwordVerification(objGateway, "Gateway#77"));
            Assert.NotEqual(EResult.SUCCESS, m_objScanForm.passwordVerification(objGateway, "4321"));
        }

        // Access to a gateway: a wrong password is refused with a message, the right one lets the
        // user in; a password reset then leaves the old password refused.
        [Fact]
        public void Gateway_access_asks_for_its_password_and_a_reset_clears_it()
        {
            WirelessNode objGateway = Gateway("100002");
            PasswordManagement objPasswords = new PasswordManagement();
            bool bWrong, bRight, bReset;
            List<string> lstDialogs;

            using (DialogAnswers objAnswers = new DialogAnswers("wrong-pass"))
            {
                bWrong = objPasswords.AllowAccess(objGateway);
                objAnswers.Password = "8765";
                bRight = new PasswordManagement().AllowAccess(objGateway);
                bReset = m_objScanForm.ResetPassword(objGateway);
                lstDialogs = objAnswers.Seen;
            }

            Assert.False(bWrong);
            Assert.True(bRight);
            Assert.True(bReset);
            Assert.Equal(new[] { "PasswordForm", "MessageBox", "PasswordForm" }, lstDialogs.ToArray());
            Assert.NotEqual(EResult.SUCCESS, m_objScanForm.passwordVerification(objGateway, "8765"));
        }

        // Lock and unlock a gateway; a second unlock is refused as already unlocked.
        [Fact]
        public void Gateway_locks_and_unlocks_and_a_second_unlock_is_refused()
        {
            Func<byte, int> fnSend = bCode => m_objScanForm.lockUnlockGatewayCode(new WirelessPacket(Gateway("100002")) { MessageType = MessageType.WIRELESS_LOCK_UNLOCK_GATEWAY_COMMAND, Payload = new[] { bCode } }, bCode == 2);
            int iLock, iUnlock, iUnlockAgain;
            List<string> lstDialogs;

            using (DialogAnswers objAnswers = new DialogAnswers(null))
            {
                iLock = fnSend(2);
                iUnlock = fnSend(1);
                iUnlockAgain = fnSend(1);
                lstDialogs = objAnswers.Seen;
            }

            Assert.Equal(new[] { 0, 0, -2 }, new[] { iLock, iUnlock, iUnlockAgain });
            Assert.Equal(new[] { "MessageBox" }, lstDialogs.ToArray());
        }

        /// <summary>
        /// Answers the dialogs that open while it lives, as a user would: a message box with its
        /// first button (OK, Yes), the gateway lock dialog and the password dialog with Password.
        /// Seen lists the kinds of dialog answered, in order.
        /// </summary>
        private sealed class DialogAnswers : IDisposable
        {
            public string Password;
            public readonly List<string> Seen = new List<string>();
            private readonly Timer m_objTimer = new Timer { Interval = 100 };
            private readonly HashSet<Form> m_setAnswered = new HashSet<Form>();

            public DialogAnswers(string strPassword)
            {
                Password = strPassword;
                m_objTimer.Tick += delegate { Answer(); };
                m_objTimer.Start();
            }

            private void Answer()
            {
                foreach (Form objForm in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!objForm.Visible || m_setAnswered.Contains(objForm))
                    {
                        continue;
                    }
                    List<TextBox> lstBoxes = Controls(objForm).OfType<TextBox>().ToList();
                    List<Button> lstButtons = Controls(objForm).OfType<Button>().ToList();
                    if (objForm is GatewayLock || objForm is PasswordForm)
                    {
                        lstBoxes.ForEach(t => t.Text = Password);
                        Click(objForm, objForm.GetType().Name, lstButtons.First(b => b.Text == "Lock" || b.Text == "OK"));
                    }
                    else if (objForm.GetType().Name == "MessageBoxForm" && lstButtons.Count > 0)
                    {
                        Click(objForm, "MessageBox", lstButtons.First());
                    }
                }
            }

            private void Click(Form objForm, string strKind, Button objButton)
            {
                m_setAnswered.Add(objForm);
                Seen.Add(strKind);
                objButton.PerformClick();
            }

            private static IEnumerable<Control> Controls(Control objParent)
            {
                foreach (Control objControl in objParent.Controls)
                {
                    yield return objControl;
                    foreach (Control objChild in Controls(objControl))
                    {
                        yield return objChild;
                    }
                }
            }

            public void Dispose()
            {
                m_objTimer.Stop();
                m_objTimer.Dispose();
            }
        }
    }
}
