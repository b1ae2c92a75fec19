/*
 * Carries a communication error to event handlers as an exception, a message text, or both, plus
 * an optional sender object. The constructors set these values, and the properties expose them
 * read-only.
 */
using System;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    public class CommErrorEventArgs : EventArgs
    {
        private Exception m_exception;
        private object m_sender;
        private string m_message = string.Empty;

        public Exception Exception
        {
            get { return m_exception; }
        }

        public object Sender
        {
            get { return m_sender; }
        }

        public string Message
        {
            get { return m_message; }
        }

        public CommErrorEventArgs() { }

        /// <summary>
        /// A null ex leaves Exception null and Message empty instead of throwing.
        /// </summary>
        public CommErrorEventArgs(Exception ex) 
        {
            if (ex != null)
            {
                this.m_exception = ex;
                this.m_message = ex.Message;
            }
        }

        public CommErrorEventArgs(string message) 
        {
            this.m_message = message;
        }

        /// <summary>
        /// Chains to the exception constructor first, so a null ex still yields an empty Message
        /// before the sender is stored.
        /// </summary>
        public CommErrorEventArgs(object sender, Exception ex)
            : this(ex)
        {
            this.m_sender = sender;
        }

        public CommErrorEventArgs(object sender, string message)
            : this(message)
        {
            this.m_sender = sender;
        }
    }
}
