using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// A form-layout editor view; the main frame asks the document manager to save it when its
    /// window closes.
    /// </summary>
    public class FormEditor : UserControl
    {
    }
}
