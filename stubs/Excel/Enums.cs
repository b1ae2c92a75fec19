// Stand-in for Microsoft.Office.Interop.Excel: the constants the export passes.
namespace Microsoft.Office.Interop.Excel
{
    public enum Constants
    {
        xlLeft = -4131,
        xlTop = -4160,
        xlCenter = -4108
    }

    public enum XlLineStyle
    {
        xlContinuous = 1,
        xlLineStyleNone = -4142
    }

    public enum XlBorderWeight
    {
        xlThin = 2,
        xlMedium = -4138,
        xlThick = 4
    }

    public enum XlColorIndex
    {
        xlColorIndexAutomatic = -4105,
        xlColorIndexNone = -4142
    }

    public enum XlFileFormat
    {
        xlWorkbookDefault = 51,
        xlXMLSpreadsheet = 46,
        xlCSV = 6
    }

    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }
}
