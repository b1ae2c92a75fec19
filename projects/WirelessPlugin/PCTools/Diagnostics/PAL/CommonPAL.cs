/*
 * Shows message boxes and writes a plain-text log for the diagnostics code. DisplayMessageToUser
 * picks buttons and icon from the message type and returns the user's choice; WriteToLog appends
 * one line per call to a fixed file and swallows any failure.
 */
using System;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.PAL;

using System.IO;

namespace Honeywell.PCTools.Diagnostics.PAL
{
    public static class CommonPAL
    {
       
        /// <summary>
        /// ERROR is 0, so a default-valued field of this type shows an error box.
        /// </summary>
        public enum DisplayMessageType
        {
            ERROR = 0,
            WARNING,
            CONFIRMATION,
            CONFIRMATION_WITHOUT_CANCEL_BUTTON, /* Used for Multi UIM - when Yes/No option is required */ 
            INFORMATION
        };

        /// <summary>
        /// This function is used for displaying message in various formats
        /// </summary>
        /// <param name="strMessageToBeDisplayed">Message to be displayed</param>
        /// <param name="displayMessageType">
        /// Message Type - Information, Error etc...Display OK button </param>
        /// <returns>
        /// Returns result of YES(when confirm selected) , No(Confirmation is not selected) or any other value(no applicable)</returns>
        public static DialogResult DisplayMessageToUser(string strMessageToBeDisplayed, DisplayMessageType displayMessageType)
        {
            // Stays None when the type matches no branch, such as an undefined value cast to the
            // enum, and then no box is shown.
            DialogResult dlgResult = DialogResult.None;
            // Every box uses the same caption, taken from PopupMessages.MESH_WIRELESS.
            String displayMessage = PopupMessages.MESH_WIRELESS;
            // Only CONFIRMATION offers Yes, No and Cancel; CONFIRMATION_WITHOUT_CANCEL_BUTTON
            // offers Yes and No; the other types show a single OK button.
            if (displayMessageType == DisplayMessageType.WARNING)
                dlgResult = MessageBox.Show(strMessageToBeDisplayed, displayMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (displayMessageType == DisplayMessageType.ERROR)
                dlgResult= MessageBox.Show(strMessageToBeDisplayed, displayMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (displayMessageType == DisplayMessageType.CONFIRMATION)
                dlgResult= MessageBox.Show(strMessageToBeDisplayed, displayMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            else if (displayMessageType == DisplayMessageType.INFORMATION)
                dlgResult = MessageBox.Show(strMessageToBeDisplayed, displayMessage, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (displayMessageType == DisplayMessageType.CONFIRMATION_WITHOUT_CANCEL_BUTTON)
                dlgResult = MessageBox.Show(strMessageToBeDisplayed, displayMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            
            return dlgResult;
          
        }

        static string strLogFilePath = @"C:\DNPLog.txt";
        public static void WriteToLog(string str)
        {
            try
            {
                
                if (!File.Exists(strLogFilePath))
                {
                    // File.Create returns an open stream, which is closed at once so the writer
                    // below can open the file.
                    File.Create(strLogFilePath).Close();
                }
                // Passing true appends, so earlier lines are kept; the empty catch below drops any
                // I/O error, such as missing write permission, without telling the caller.
                StreamWriter objStream = new StreamWriter(strLogFilePath, true);
                objStream.WriteLine(str);
                objStream.Close();
            }
            catch
            { 
            
            }
        }
    }
}
