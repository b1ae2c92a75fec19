/*
 * Win32 and GDI helpers for capturing a scrollable UserControl as an image, converting images to
 * and from Base64 text, and taking the directory part of a path. GetImage has the control paint
 * itself into a bitmap and then restores its scroll offset.
 */
namespace ToolFramework
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    public class Utility
    {
        private const int WM_SETREDRAW = 11;

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        
        [DllImport("USER32.DLL")]
        private static extern IntPtr WindowFromPoint(System.Drawing.Point pnt);

        public Image GetImage(UserControl objUserControl)
        {
            // AutoScrollPosition reads back negative offsets but is set with positive ones.
            // Scrolled 40 pixels down, Y reads -40, so _y becomes 40 and the restore sets (0, 40).
            int _x = -1 * objUserControl.AutoScrollPosition.X;
            int _y = -1 * objUserControl.AutoScrollPosition.Y;
            // Scrolling to the origin makes the control paint from its top-left corner.
            objUserControl.AutoScrollPosition = new Point(0, 0);
            Image imgCanvas = null;
            try
            {
                IntPtr WindowDC = GetDC(IntPtr.Zero);
                IntPtr memDC = CreateCompatibleBitmap(WindowDC, objUserControl.Width, objUserControl.Height);

                // FromHbitmap copies the GDI bitmap, which is why the handle can be deleted right
                // after painting.
                imgCanvas = Image.FromHbitmap(memDC);
                Graphics gfx = Graphics.FromImage(imgCanvas);
                gfx.FillRectangle(new SolidBrush(objUserControl.BackColor), 0, 0, objUserControl.Width, objUserControl.Height);
                IntPtr hdc = gfx.GetHdc();
                // Sends WM_PRINT (791) with PRF_ERASEBKGND, PRF_CLIENT and PRF_CHILDREN, so the
                // client area and child controls draw into the image's device context.
                SendMessage(objUserControl.Handle, 791, hdc, 8 | 4 | 16);
                gfx.ReleaseHdc(hdc);

                DeleteObject(memDC);
                ReleaseDC(IntPtr.Zero, WindowDC);
                objUserControl.AutoScrollPosition = new Point(_x, _y);
            }
            catch (Exception excepn) //Ignore
            {
            }
            // Any exception is swallowed. The result is then null or partly drawn, and the scroll
            // offset stays at the origin.
            return imgCanvas;
        }

        public string ImageToBase64(Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, format);
                // The image's encoding is decided by the format passed in.
                byte[] imageBytes = ms.ToArray();

                // Convert byte[] to Base64 String
                return Convert.ToBase64String(imageBytes);
            }
        }

        public Image Base64ToImage(string base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            // The stream is left open because an image loaded from a stream needs that stream for
            // its whole lifetime.
            return Image.FromStream(ms, true);
        }

        public string GetExecutablePath(string filepath)
        {
            // Returns the directory part of the path, for example C:\Tools\app.exe gives C:\Tools.
            return Path.GetDirectoryName(filepath);
        }
    }
}
