/*
 * Turns a "mode|base64" string into bytes. ParseEntityImageStringValue stores both halves in
 * shared static fields, GetBackGroundMode maps the stored code to a name, and
 * ConvertStringDataToByteArray decodes the data, prefixing one byte for image mode.
 */
using System;

namespace PlanningEditor.FrameworkAdapter
{
    public static class DataPorter
    {
        /// <summary>
        /// Hold the last successfully parsed halves and are overwritten only on a successful parse.
        /// </summary>
        private static string backGroundData = string.Empty;
        private static string backGroundMode = string.Empty;

        public static bool ParseEntityImageStringValue(string entityImageValue)
        {
            if (string.IsNullOrEmpty(entityImageValue))
            {
                return false;
            }

            // BackGroundMode + BackGroundData
            string[] tmpSplit = entityImageValue.Split('|');
            // check whether the parse was correct        
            if (tmpSplit.Length != 2)
            {
                // For example, "0|ab|c" splits into three parts and is rejected, leaving the
                // previous values in place.
                return false;
            }

            backGroundMode = tmpSplit[0];
            backGroundData = tmpSplit[1];

            return true;
        }

        private static string GetBackGroundMode()
        {
            string returnValue = string.Empty;
            // Unknown codes return an empty string, so the caller returns the decoded data
            // unchanged.
            switch (backGroundMode)
            {
                case "0": returnValue = "DXFVectorDrawing"; break;
                case "1": returnValue = "ImageDrawing"; break;
                case "2": returnValue = "DXFImageDrawing"; break;
            }
            return returnValue;
        }

        public static byte[] ConvertStringDataToByteArray(string entityImageValue)
        {
            //let's parse the different values
            if (!ParseEntityImageStringValue(entityImageValue))
            {
                //text was empty or malformed hence exit
                return null;
            }

            // This local hides the field and holds the mapped name, not the code.
            string backGroundMode = GetBackGroundMode();
            // Convert.FromBase64String throws a FormatException if the data is not valid base64.
            byte[] data = Convert.FromBase64String(backGroundData);
            byte[] imageBytes = null;
            if (backGroundMode == "ImageDrawing")
            {
                // For example, mode "1" with three decoded bytes yields four bytes, the first
                // being 'o'.
                byte header = (byte)'o';
                byte[] imageTypeHeader = new byte[] { header };
                imageBytes = ToolFramework.Helper.ConcatArrays<byte>(imageTypeHeader, data);
            }
            else
            {
                imageBytes = data;
            }
            return imageBytes;
        }
    }
}
