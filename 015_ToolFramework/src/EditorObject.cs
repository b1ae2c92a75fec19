using System.Collections;

namespace ToolFramework
{
    /// <summary>
    /// A list of plan objects (zones, devices, connections) as the editor copies and relocates them.
    /// </summary>
    public class EditorObject : ArrayList
    {
    }
}
