/*
 * A WinForms tooltip that shows a WPF control as its picture. SetToolTipContent stores the
 * control. On each popup the tooltip is sized to the control's rounded Width and Height, or to
 * zero when no control is set. On each draw the control is laid out, rendered to a bitmap, turned
 * into a System.Drawing bitmap and painted at that size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrawingBitmap = System.Drawing.Bitmap;

namespace Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip
{
    internal class GraphicalToolTip : System.Windows.Forms.ToolTip
    {
        // Kept as object with a typed property: a WPF-typed field would keep this WinForms tooltip
        // (and the scan screen that creates it) from loading where WPF does not run.
        private object objTooltipContent;
        private System.Windows.Controls.Control tooltipContent { get { return (System.Windows.Controls.Control)objTooltipContent; } set { objTooltipContent = value; } }

        private IContainer components;

        public GraphicalToolTip()
        {
            // OwnerDraw must be true for the Draw event to fire; otherwise the system paints a
            // plain text tooltip and OnDraw never runs.
            this.OwnerDraw = true;
            this.IsBalloon = false;
            this.Popup += new PopupEventHandler(this.OnPopup);
            this.Draw += new DrawToolTipEventHandler(this.OnDraw);
        }

        public void SetToolTipContent(System.Windows.Controls.Control tooltipControl)
        {
            this.tooltipContent = tooltipControl;
        }

        private void OnPopup(object sender, PopupEventArgs e)
        {
            if (this.tooltipContent == null)
            {
                // A zero size keeps an empty box from appearing when no content has been set.
                e.ToolTipSize = new System.Drawing.Size(0, 0);
                return;
            }
            // Width and Height are WPF units and are rounded here, so 120.6 gives 121 pixels.
            int height = (int)Math.Round(this.tooltipContent.Height);
            int width = (int)Math.Round(this.tooltipContent.Width);
            e.ToolTipSize = new System.Drawing.Size(width, height);
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            if (this.tooltipContent == null)
            {
                return;
            }
            System.Drawing.Graphics graphics = e.Graphics;
            int height = (int)Math.Round(this.tooltipContent.Height);
            int width = (int)Math.Round(this.tooltipContent.Width);
            // A fresh bitmap is rendered for every paint and disposed as soon as it has been
            // drawn.
            using (DrawingBitmap jpeg = this.ExportToJpeg(this.tooltipContent))
            {
                graphics.DrawImage(jpeg, 0, 0, width, height);
            }
        }

        public DrawingBitmap ExportToJpeg(System.Windows.Controls.Control advControl)
        {
            System.Windows.Controls.Control control = advControl;
            Transform layoutTransform = control.LayoutTransform;
            // The layout transform is cleared so the render uses the control's untransformed Width
            // and Height.
            control.LayoutTransform = null;
            System.Windows.Size size = new System.Windows.Size(control.Width, control.Height);
            // Measure and Arrange lay the control out at its own size, so it renders even if it is
            // not in a visible window.
            control.Measure(size);
            control.Arrange(new System.Windows.Rect(size));
            // At 96 dpi one WPF unit is one pixel, but the cast truncates: 120.6 gives 120, while
            // OnDraw stretches the image to the rounded 121.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
            renderTargetBitmap.Render(control);
            MemoryStream memoryStream = new MemoryStream();
            BmpBitmapEncoder bmpBitmapEncoder = new BmpBitmapEncoder();

            // Encoding to BMP in memory lets the System.Drawing bitmap constructor read the WPF
            // render from a stream.
            bmpBitmapEncoder.Frames.Add(BitmapFrame.Create((BitmapSource)renderTargetBitmap));
            bmpBitmapEncoder.Save((Stream)memoryStream);
            return new DrawingBitmap((Stream)memoryStream);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
