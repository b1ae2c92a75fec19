using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Drawing.Imaging;


namespace ToolFramework
{
    public class Utility
    {

        #region Compact Image
        //This code generates the usercontrol and the Image file and converts in to image converts that image into base64 string and converts that base64 string to compact image.

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, int lParam);

        /// <summary>
        /// Not referenced in the code shown; only the window-print message and flags are sent below.
        /// </summary>
        private const int WM_SETREDRAW = 0xB;

        /// <summary>
        /// This overload takes the wParam as an int, while the private overload above takes an
        /// IntPtr and is the one used for the capture.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        //Used to get the device context of System
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetDC(IntPtr hWnd);

        //Used to release device context
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        //Used to create the compatible bitmap from device context
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

        //Used to delete the object
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool DeleteObject(IntPtr hObject);

        //Used to get the handle of the point clicked on screen
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr WindowFromPoint(Point pnt);

        /// <summary>
        /// Get the total image of the UserControl
        /// </summary>
        /// <param name="objUserControl"></param>
        /// This method is used to get the image from the usercontrol and return that image
        /// <returns>Image</returns>
        public Image GetImage(UserControl objUserControl)
        {
            //To apture widest and longest part of a control, a scrolled control must be scrolled to the top-left. 
            //To store the current position of scrolled control, the vertical and horizontal offset should be calculated this way
            Int32 intXHor = -1 * objUserControl.AutoScrollPosition.X;
            // AutoScrollPosition reads back as negative offsets, so both are negated here;
            // assigning them back later as positives restores the original scroll position.
            Int32 intYVer = -1 * objUserControl.AutoScrollPosition.Y;
            // Move back to the top [to capture an image of the Control we want to put this at the top] 
            objUserControl.AutoScrollPosition = new Point(0, 0);

            //Create Image object
            Image imgPrint = null;
            // Any failure inside is swallowed, so the caller gets null, or a partly drawn image,
            // and the scroll position is left at the top-left.
            try
            {
                //Get the device context
                IntPtr hdcControlCtl = GetDC(IntPtr.Zero);

                //Create a compatible bitmap
                IntPtr bmpControlCtl = CreateCompatibleBitmap(hdcControlCtl, objUserControl.Width, objUserControl.Height);
                // Image.FromHbitmap makes a managed copy, which is why the GDI bitmap can be
                // deleted below while imgPrint is still in use.
                imgPrint = Image.FromHbitmap(bmpControlCtl);
                // This Graphics object is never disposed here, so it stays open until it is
                // finalized.
                Graphics objGraphics = Graphics.FromImage(imgPrint);

                //Print the Given control on the image
                objGraphics.FillRectangle(new SolidBrush(objUserControl.BackColor), 0, 0, objUserControl.Width, objUserControl.Height);
                // The device context of the image must be released before imgPrint is used again,
                // because the image is locked while its DC is held.
                IntPtr hdcControlImg = objGraphics.GetHdc();

                //Perform the control capture
                SendMessage(objUserControl.Handle, 0x0317, hdcControlImg, 0x0008 | 0x0004 | 0x0010);

                //Free the references and Resources
                objGraphics.ReleaseHdc(hdcControlImg);
                // Frees the screen-compatible bitmap and the screen DC taken with
                // GetDC(IntPtr.Zero); each must be freed exactly once, or GDI handles leak.
                DeleteObject(bmpControlCtl);
                ReleaseDC(IntPtr.Zero, hdcControlCtl);

                // Revert back to the previous position 
                objUserControl.AutoScrollPosition = new Point(intXHor, intYVer);

            }
            catch
            {
            }
            //return the image
            return imgPrint;
        }

        /// <summary>
        /// Encodes image to base 64 string
        /// </summary>
        /// <param name="image"> Image to be encoded</param>
        /// <param name="format"> Image format (JPEG/PNG/BMP)</param>
        /// This method is used to get the base64string from the image 
        /// <returns>base64 string</returns>
        public string ImageToBase64(Image image,
          System.Drawing.Imaging.ImageFormat format)
        {
            // The whole encoded image is buffered in memory, so the Base64 text is about 4/3 of
            // the saved byte size; for example, 3000 bytes become 4000 characters.
            using (MemoryStream ms = new MemoryStream())
            {
                // Convert Image to byte []
                image.Save(ms, format);
                string base64String = Convert.ToBase64String(ms.ToArray());
                return base64String;
            }
        }

        /// <summary>
        /// converts the Base64 encoded string to image
        /// </summary> 
        /// <param name="base64String"> base64 encoded string</param>
        /// <returns>Image</returns>
        public Image Base64ToImage(string base64String)
        {
            // Convert Base64 String to byte[]

            byte[] imageBytes = Convert.FromBase64String(base64String);
            // A stream built on an existing array has a fixed size, so the Write below overwrites
            // the same bytes and leaves the position at the end.
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            // The stream is not disposed because GDI+ reads from it for as long as the Image
            // lives; invalid Base64 throws FormatException from the decode above.
            Image image = Image.FromStream(ms, true);
            return image;
        }
        #endregion



    }
}
