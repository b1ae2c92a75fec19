using System;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// wrapper to communicate with IWin32Window
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// window handle
        /// </summary>
        private IntPtr _hwnd;
        /// <summary>
        /// Initializer for accepting window handle
        /// </summary>
        /// <param name="handle">a new window handle</param>
        public WindowWrapper(IntPtr handle)
        {
            // The handle is kept only so WinForms dialogs can be owned by a native or WPF window.
            _hwnd = handle;
        }
        /// <summary>
        /// implement the IWin32Window interface.
        /// </summary>
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
