using System;

namespace ToolFramework
{
    /// <summary>
    /// Error class to handle the exception when the property value is set but the entity collection property is not set.
    /// </summary>
    public class InvalidObjectSetException : Exception
    {
        /// <summary>
        /// Custom exception constructor takes message as parameter
        /// </summary>
        /// <param name="message"></param>
        public InvalidObjectSetException(string message) : base(message) { }
    }
}
