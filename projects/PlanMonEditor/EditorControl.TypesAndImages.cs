/***************************************************************************
Class Name: EditorControl
Purpose:
This class is an aggregator for core classes, i.e. the purpose of this class is
to bind all the core classes that are used to create the drawing area, where
PVMon or PlanMon entities can be added and edited.
***************************************************************************/
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace ToolFramework
{
    public partial class EditorControl : UserControl
    {
        #region Global Variables

        #region Object References

        /// <summary>
        /// Kinds of file that can be imported, with None when no import applies.
        /// </summary>
        public enum ImportedFileType
        {
            Dxf,
            Image,
            None
        }


        /// <summary>
        /// Handle positions on a rectangle: None is 0, the four corners are 1 to 4, and the
        /// midpoints of the top, right, bottom and left edges are 5 to 8, going clockwise from the
        /// top.
        /// </summary>
        public enum enmRectangleCorner
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4,
            TopCenter = 5,
            RightCenter = 6,
            BottomCenter = 7,
            LeftCenter = 8

        }

        /// <summary>
        /// Uses the same names and numbers as enmRectangleCorner, so a value of one enum casts to
        /// the matching position in the other.
        /// </summary>
        public enum enmConnArrowPosition
        {
            None = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomLeft = 3,
            BottomRight = 4,
            TopCenter = 5,
            RightCenter = 6,
            BottomCenter = 7,
            LeftCenter = 8


        }

        /// <summary>
        /// Editor modes, numbered 0 to 7.
        /// </summary>
        public enum enmMode
        {
            DefaultMode = 0,
            DistanceMode = 1,
            SectionMode = 2,
            ConnectionMode = 3,
            HandOverMode = 4,
            RotationMode = 5,
            SelectMode = 6,
            ModifyMode = 7

        }
        /// <summary>
        /// The tens digit gives the target (0 for general drag actions, 1 for partitions, 2 for
        /// devices, 3 for connections) and the ones digit the action (1 select, 2 add, 3 move, 4
        /// resize, 5 rotate). For example, 14 is a partition resize and 34 is a connection resize.
        /// </summary>
        public enum enmActionFlag
        {
            None = 0,
            DragSelect = 1,
            DragFromNavigation = 2,

            PartitionSelect = 11,
            PartitionAdd = 12,
            PartitionMove = 13,
            PartitionResize = 14,
            PartitionRotate = 15,

            DeviceSelect = 21,
            DeviceAdd = 22,
            DeviceMove = 23,

            ConnectionSelect = 31,
            ConnectionResize = 34

        }


        /// <summary>
        /// Pairs a shape object with a string naming its entity type.
        /// </summary>
        public struct EntityData
        {
            public object m_objEntityShape;
            private string m_strEntityType;

            public EntityData(object objEntityShape, string strEntityType)
            {
                m_objEntityShape = objEntityShape;
                m_strEntityType = strEntityType;
            }
        }

        #endregion Variables

        #endregion Global Variables


        #region Functions

        #region Public Function

        /// <summary>	
        /// Adds a shape to the drawingarea.
        /// </summary>	
        /// <param name='objEntity'>
        /// Entity to be added.
        /// </param>
        /// <returns>
        /// No return value.
        /// </returns>	

        public void AddShapeToEditor(Entity objEntity)
        {
            // Passed to the exception manager so logged messages name this method.
            String m_strFunctionName = "AddShapeToEditor";

            try
            {
                if (objEntity != null)
                {

                    #region From Project Tree
                    string EntityCategory = Constants.EMPTY_STRING;
                    // Only entities whose rule-defined Category is "3" become shapes; any other
                    // category clears the current shape further down.
                    EntityCategory = m_objIRulesMgr.GetPropertyValue(objEntity.EntityTypeCode, "Category");

                    if (EntityCategory == "3")
                    {
                        // The default box is 20 by 20 at the origin. Stored coordinates can
                        // replace X and Y, and an image file can replace the width and height.
                        System.Drawing.RectangleF objRect = new RectangleF(0, 0, 20, 20);

                        #region EntityImage
                        m_objCurrentShape = new Shape();

                        String strEntityImage = null;
                        strEntityImage = objEntity.GetPropertyValue("EntityImage");


                        String strEntityCoordinates = objEntity.GetPropertyValue("Coordinates");
                        if ((strEntityCoordinates != null) && (strEntityCoordinates != Constants.EMPTY_STRING))
                        {
                            // Coordinates are used only when the value splits into exactly two
                            // comma-separated parts. For example, "40,75" gives X=40 and Y=75,
                            // while "40,75,3" is ignored. If X converts and Y fails, as in
                            // "40,abc", X stays 40, Y stays 0, and the error is logged.
                            if (strEntityCoordinates.Split(',').Length == 2)
                            {
                                try
                                {
                                    objRect.X = Convert.ToInt32(strEntityCoordinates.Split(',')[0]);
                                    objRect.Y = Convert.ToInt32(strEntityCoordinates.Split(',')[1]);
                                }
                                catch (Exception objException)
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, m_strFunctionName, "Error while converting the co-ordinates. Err: " + objException, enmExceptionType.Application, "Help");
                                }
                            }
                        }



                        m_objCurrentShape.m_objRectangleF = objRect;

                        //If the Entity has image
                        if (!String.IsNullOrEmpty(strEntityImage) && File.Exists(strEntityImage))
                        {
                            // The image's own pixel size replaces the 20 by 20 default. For
                            // example, a 64x48 image gives a 64 by 48 box.
                            m_objCurrentShape.m_objImage = Image.FromFile(strEntityImage);
                            m_objCurrentShape.m_objRectangleF.Width = m_objCurrentShape.m_objImage.Width;
                            m_objCurrentShape.m_objRectangleF.Height = m_objCurrentShape.m_objImage.Height;
                            m_objCurrentShape.m_blnIsImage = true;
                        }
                        #endregion EntityImage

                        m_objCurrentShape.m_objEntity = objEntity;
                        // Size is written back as "width,height", so a shape with no image stores
                        // "20,20".
                        m_objCurrentShape.m_objEntity.SetPropertyValue("Size", m_objCurrentShape.m_objRectangleF.Width + "," + m_objCurrentShape.m_objRectangleF.Height);
                        AssignText(m_objCurrentShape);

                        // The flag is held true only while the project manager adds the entity
                        // under the editor's entity. It is cleared on both outcomes, so it cannot
                        // stay set after a refusal.
                        m_blnEntityChangeBlockFlag = true;
                        if (m_objIProjectMgr.AddToParent(m_objCurrentShape.m_objEntity, m_objEditorEntity) == true)
                        {
                            m_blnEntityChangeBlockFlag = false;
                            // After a successful add, the shape starts listening for property
                            // changes, becomes the only new entry in the shape list, gets its
                            // device references, and the control repaints.
                            SubscribePropertyValueChanged(m_objCurrentShape.m_objEntity);
                            DeselectAll();
                            m_arlstShape.Add(m_objCurrentShape);
                            AddDeviceReferences(m_objCurrentShape);
                            this.Refresh();
                        }
                        else
                        {
                            m_blnEntityChangeBlockFlag = false;
                            // If the parent refuses the entity, the shape is discarded rather than
                            // left half-registered.
                            m_objCurrentShape = null;
                        }

                    }
                    else
                    {
                        m_objCurrentShape = null;
                    }
                    #endregion From Project Tree
                }
            }
            catch (Exception objException)
            {
                // Every failure is logged here and none is rethrown, so callers get no sign that
                // the shape was not added.
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, m_strFunctionName, "Err: " + objException, enmExceptionType.Application, "Help");
            }

        }


        /// <summary>
        /// Maps the client area's top-left (0,0) and bottom-right (Width,Height) through
        /// TransformPointForScale. The size is the difference between the two mapped points. If an
        /// exception occurs, an empty rectangle is returned.
        /// </summary>
        private Rectangle GetRealWorldViewingRectangle()
        {
            String m_strFunctionName = "GetRealWorldViewingRectangle";
            Rectangle objVisibleRectangle = new Rectangle();

            try
            {

                Point objClientBottomRight = new Point(Width, Height);
                Point objClientTopLeft = new Point(0, 0);

                Point objTopLeft = TransformPointForScale(objClientTopLeft);
                Point objBottomRight = TransformPointForScale(objClientBottomRight);
                Point objSize = new Point(objBottomRight.X - objTopLeft.X, objBottomRight.Y - objTopLeft.Y);

                objVisibleRectangle = new Rectangle(objTopLeft.X, objTopLeft.Y, objSize.X, objSize.Y);
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strEditorControlFileName, m_strFunctionName, "Err: " + objException, enmExceptionType.Application, "Help");
            }
            return objVisibleRectangle;

        }

        /// <summary>
        /// Encodes the image into memory in the given format, then returns those bytes as a Base64
        /// string. Any save error reaches the caller.
        /// </summary>
        public string ImageToBase64(System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // Convert Image to byte[]
                image.Save(ms, format);
                byte[] imageBytes = ms.ToArray();

                // Convert byte[] to Base64 String
                return Convert.ToBase64String(imageBytes);
            }
        }


        /// <summary>
        /// Invalid Base64 throws FormatException uncaught. The memory stream is not disposed,
        /// because an Image created from a stream needs that stream open for its whole lifetime.
        /// </summary>
        public System.Drawing.Image Base64ToImage(string base64String)
        {
            // Convert Base64 String to byte[]
            byte[] imageBytes = Convert.FromBase64String(base64String);
            MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);

            // Convert byte[] to Image
            ms.Write(imageBytes, 0, imageBytes.Length);
            return System.Drawing.Image.FromStream(ms, true);
        }


		/// <summary>	
        /// Method by which the cursor is set to the specified.
        /// </summary>	
        /// <param name='cursor'>
        /// Cursor to be set.
        /// </param>
		/// <returns>
		/// No return value.
        /// </returns>					

       internal void SetCursor(Cursor cursor)
       {

            // Assigns only on a real change, so setting the same cursor repeatedly does nothing.
            if (this.Cursor != cursor)
            {
                this.Cursor = cursor;
            }
        }

        /// <summary>
        /// WM_SETREDRAW with 0 stops the control from repainting. Each call must be matched by
        /// EndUpdate, or the control stays frozen.
        /// </summary>
        public void BeginUpdate()
        {
            SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
        }
        public void EndUpdate()
        {

            // Turns repainting back on. Paints skipped while it was off are not replayed, so the
            // parent and its children are invalidated to redraw; this needs the control to have a
            // parent.
            SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
             
            this.Parent.Invalidate(true);
        }

        #region Function SetToDefaultMode
        /// <summary>
        /// This method is used to set the editor to default mode
        /// </summary>
        /// <returns>void</returns>
        public void SetToDefaultMode()
        {
            // Resets the mode by handing off to the ruler control.
            m_objRulerCtrl.SetToDefaultMode();
        }
        #endregion SetToDefaultMode

        /// <summary>
        /// Reads the stream's whole length into one buffer, starting at its current position, and
        /// closes the stream. The caller's stream cannot be used after this call.
        /// </summary>
        public string FileStreamToBase64(FileStream fs)
        {
            Byte[] imageBytes = new Byte[fs.Length];
            fs.Read(imageBytes, 0, (int)fs.Length);
            fs.Close();

            // Convert byte[] to Base64 String
            return Convert.ToBase64String(imageBytes, 0, imageBytes.Length);

        }

        public void Base64ToFileStream(string base64String, string filePath)
        {
            Byte[] imageBytes = Convert.FromBase64String(base64String);
            // FileMode.Create replaces any existing file at the path, and FileShare.Read lets
            // other readers open it during the write.
            FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
            fs.Write(imageBytes, 0, imageBytes.Length);
            fs.Close();
        }
        #endregion Public Function
        #endregion

        
        
    }
}
