/*
 * Exception for a rejected editor zoom; it only passes its message to the base class.
 */
using System;

namespace ToolFramework
{
    public class InvalidEditorZoomException: Exception
    {
        public InvalidEditorZoomException(string message)
            : base(message)
        { }
    }
}
