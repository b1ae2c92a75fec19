using System;

namespace ToolFramework
{
    /// <summary>
    /// The migration's conversion of a stored entity image: "mode|base64 data" to the bytes
    /// of the image (an image drawing, mode 1, gets the 'o' header byte). The planning editor
    /// reads the same format (PlanningEditor.FrameworkAdapter.DataPorter, in the assembly
    /// that stands on this one).
    /// </summary>
    internal static class Helper
    {
        internal static class DataPorter
        {
            public static bool ParseEntityImageStringValue(string entityImageValue)
            {
                return !string.IsNullOrEmpty(entityImageValue) && entityImageValue.Split('|').Length == 2;
            }

            public static byte[] ConvertStringDataToByteArray(string entityImageValue)
            {
                if (!ParseEntityImageStringValue(entityImageValue))
                {
                    return null;
                }
                string[] arrParts = entityImageValue.Split('|');
                byte[] data = Convert.FromBase64String(arrParts[1]);
                if (arrParts[0] != "1")
                {
                    return data;
                }
                byte[] imageBytes = new byte[data.Length + 1];
                imageBytes[0] = (byte)'o';
                data.CopyTo(imageBytes, 1);
                return imageBytes;
            }
        }
    }
}
