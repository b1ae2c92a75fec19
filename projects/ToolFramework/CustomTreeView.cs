/*
 * Handles double-clicks itself when the flag is cleared: it swallows left and right double-click
 * messages so the base TreeView never processes them, then raises node, mouse and plain
 * double-click events. Otherwise every message passes through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    public class CustomTreeView : System.Windows.Forms.TreeView
    {
        public List<System.Drawing.Image> ImageList32
        {
            get { return m_ImageList32; }
            set { m_ImageList32 = value; }
        }

        public bool ToggleNodeExpansionOnDoubleClick
        {
            get { return m_isCollapseNodeOnDoubleClick; }
            set { m_isCollapseNodeOnDoubleClick = value; }
        }

        // Fields
        private System.Collections.Generic.List<System.Drawing.Image> m_ImageList32 = new System.Collections.Generic.List<System.Drawing.Image>();
        /// <summary>
        /// Defaults to true, so double-clicks reach the base control unless cleared.
        /// </summary>
        private bool m_isCollapseNodeOnDoubleClick = true;

        public CustomTreeView() : base() 
        {
        }

        public CustomTreeView(bool p_CollapseNodeOnDoubleClick) : base()
        {
            m_isCollapseNodeOnDoubleClick = p_CollapseNodeOnDoubleClick;
        }

        protected override void WndProc(ref Message m)
        {
            // Stays Left unless the right-button message arrives.
            MouseButtons mb = MouseButtons.Left;

            if (m_isCollapseNodeOnDoubleClick == false)
            {
                // WM_LBUTTONDBLCLK or WM_RBUTTONDBLCLK
                if (m.Msg == 0x203 || m.Msg == 0x206)
                {
                    if(m.Msg == 0x206)
                    {
                        mb = MouseButtons.Right;
                    }
                    // Uses the current cursor position, not the message's own coordinates.
                    Point pt = this.PointToClient(Cursor.Position);
                    // Null over empty space; then only the control-level events fire.
                    TreeNode tn = this.GetNodeAt(pt);
                    if (tn != null)
                    {
                        this.OnNodeMouseDoubleClick(
                            new TreeNodeMouseClickEventArgs(tn,
                                                      mb, 0, pt.X,
                                                      pt.Y));
                    }
                    this.OnMouseDoubleClick(new MouseEventArgs(mb, 0,
       pt.X, pt.Y, 0));
                    this.OnDoubleClick(EventArgs.Empty);
                    // Skipping base.WndProc means the native double-click handling never runs.
                    return;
                }
            }

            base.WndProc(ref m);
        }
    }

}
