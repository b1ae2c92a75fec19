using System;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Tells how long the user has left the application alone: while anyone listens to
    /// ApplicationIdle, it is raised every second with the time since the last key press or mouse
    /// action in the application.
    /// </summary>
    public static class ApplicationIdleTimer
    {
        public delegate void ApplicationIdleEventHandler(ApplicationIdleEventArgs e);

        public class ApplicationIdleEventArgs : EventArgs
        {
            private TimeSpan m_objIdleDuration;

            public ApplicationIdleEventArgs(TimeSpan objIdleDuration)
            {
                m_objIdleDuration = objIdleDuration;
            }

            /// <summary>
            /// Time since the last user input.
            /// </summary>
            public TimeSpan IdleDuration
            {
                get { return m_objIdleDuration; }
            }
        }

        private static ApplicationIdleEventHandler s_objHandlers;
        private static DateTime s_dtLastInput = DateTime.Now;
        private static Timer s_objTimer;

        public static event ApplicationIdleEventHandler ApplicationIdle
        {
            add
            {
                if (s_objTimer == null)
                {
                    Application.AddMessageFilter(new InputFilter());
                    s_objTimer = new Timer();
                    s_objTimer.Interval = 1000;
                    s_objTimer.Tick += delegate { RaiseApplicationIdle(); };
                }
                if (s_objHandlers == null)
                {
                    s_dtLastInput = DateTime.Now;
                    s_objTimer.Start();
                }
                s_objHandlers += value;
            }
            remove
            {
                s_objHandlers -= value;
                if (s_objHandlers == null && s_objTimer != null)
                {
                    s_objTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Raises ApplicationIdle with the time since the last user input.
        /// </summary>
        internal static void RaiseApplicationIdle()
        {
            ApplicationIdleEventHandler objHandlers = s_objHandlers;
            if (objHandlers != null)
            {
                objHandlers(new ApplicationIdleEventArgs(DateTime.Now - s_dtLastInput));
            }
        }

        /// <summary>
        /// Notes the time of every key and mouse message; lets every message through.
        /// </summary>
        private class InputFilter : IMessageFilter
        {
            private const int WM_KEYFIRST = 0x0100, WM_KEYLAST = 0x0109;
            private const int WM_MOUSEFIRST = 0x0200, WM_MOUSELAST = 0x020E;

            public bool PreFilterMessage(ref Message m)
            {
                if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
                {
                    s_dtLastInput = DateTime.Now;
                }
                return false;
            }
        }
    }
}
