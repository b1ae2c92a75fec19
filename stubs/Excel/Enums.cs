// Stand-in for Microsoft.Office.Interop.Excel: the constants the export passes.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Only two of Excel's many Constants members are declared here.
    /// </summary>
    public enum Constants
    {
        xlLeft = -4131,
        xlTop = -4160
    }

    public enum XlLineStyle
    {
        xlContinuous = 1
    }

    public enum XlBorderWeight
    {
        xlMedium = -4138
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105
    }

    public enum XlFileFormat
    {
        xlXMLSpreadsheet = 46
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }
}
