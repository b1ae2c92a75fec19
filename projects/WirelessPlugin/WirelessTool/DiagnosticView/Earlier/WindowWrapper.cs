/*
 * Wraps a raw window handle as an IWin32Window so that WinForms calls that take an owner window
 * can use it.
 */
using System;
using System.Windows.Forms;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
        #region IWin32Window Members
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
        #endregion
    }
}
