/*
 * Draws a small copy of the editor's plan, scaled to fit the control, and frames in red the part
 * of the plan the editor now shows. Each paint reads the editor's picture, zoom, scroll position
 * and client size afresh, so the frame matches the editor as it was at the last repaint.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// Small overview of the whole plan, shown over the editor: the plan scaled into the control
    /// with the part the editor shows framed.
    /// </summary>
    public class BirdEyeViewControl : Control
    {
        private EditorControl m_objEditorControl;
        private bool m_blnIsImageLoaded;

        public BirdEyeViewControl(EditorControl objEditorControl, bool blnIsImageLoaded)
        {
            m_objEditorControl = objEditorControl;
            m_blnIsImageLoaded = blnIsImageLoaded;
            this.Name = "BirdEyeViewControl";
            this.Size = new Size(200, 150);
            this.BackColor = Color.White;
            this.DoubleBuffered = true;
            // Placed once, 20 pixels in from the editor's right edge and 10 below its top; later
            // moves or resizes of the editor do not move it.
            this.Location = new Point(objEditorControl.Right - this.Width - 20, objEditorControl.Top + 10);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // When there is no picture the editor surface still supplies the plan size for
            // scaling, but only the picture itself is ever drawn below.
            Bitmap objPlan = m_objEditorControl.m_objBmpImage ?? m_objEditorControl.m_objBmpEditor;
            if (!m_blnIsImageLoaded || objPlan == null)
                return;
            // One uniform scale so the whole plan fits without distortion: a 1000x600 plan in
            // 200x150 gives min(0.2, 0.25) = 0.2, drawn as 200x120.
            float fltScale = System.Math.Min((float)Width / objPlan.Width, (float)Height / objPlan.Height);
            if (m_objEditorControl.m_objBmpImage != null)
                e.Graphics.DrawImage(m_objEditorControl.m_objBmpImage, 0, 0, objPlan.Width * fltScale, objPlan.Height * fltScale);
            float fltZoom = m_objEditorControl.Fzoomlevel;
            // AutoScrollPosition is negative once scrolled, so it is negated; dividing by zoom
            // gives plan units and fltScale maps them into the overview. Scroll -400 at zoom 2
            // gives plan x 200, overview x 40.
            RectangleF objView = new RectangleF(-m_objEditorControl.AutoScrollPosition.X / fltZoom * fltScale, -m_objEditorControl.AutoScrollPosition.Y / fltZoom * fltScale,
                m_objEditorControl.ClientSize.Width / fltZoom * fltScale, m_objEditorControl.ClientSize.Height / fltZoom * fltScale);
            e.Graphics.DrawRectangle(Pens.Red, objView.X, objView.Y, objView.Width, objView.Height);
        }
    }
}
