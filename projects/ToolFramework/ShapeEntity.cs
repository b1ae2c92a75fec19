using System;
using System.Linq;
using System.Drawing;


namespace ToolFramework
{
    [Serializable]
    public abstract class ShapeEntity
    {
        #region Member Data
        public string m_strId = Constants.NULL_STRING;
        public int m_RelativeX;         //used to store relative x position of this ShapeEntity w.r.t the boundary of the first SEBlock of the Collection in which it exists
        public int m_RelativeY;         //used to store relative y position of this ShapeEntity w.r.t the boundary of the first SEBlock of the Collection in which it exists
        public Entity m_objEntity;      //Entity associated with this ShapeEntity
        public int m_MatrixX;           //The index of the column in which this shape entity is present in a ShapeEntityCollection of SESBlocks.
        public int m_MatrixY;           //The index of the row in which this shape entity is present in a ShapeEntityCollection of SESBlocks 
        public ShapeEntityCollection m_objSECollection; //The ShapeEntityCollection(SESBlock type)to whome this ShapeEntity belongs
        protected bool m_IsSelected;
        public bool bMouseHoverflag = false;
        #endregion

        #region Public Properties
        public string Id
        {
            get { return m_strId; }
        }

        public int X
        {
            // Coordinates are kept as "x,y" text on the entity, so this parses on every read and
            // throws if the property is missing or malformed.
            get { return int.Parse(m_objEntity.GetPropertyValue("Coordinates").Split(',')[0]); }
            // Y is read back from the stored text before writing, so both halves must already
            // parse or the setter throws too.
            set { m_objEntity.SetPropertyValue("Coordinates", value.ToString() + "," + Y); }
        }

        public int Y
        {
            get { return int.Parse(m_objEntity.GetPropertyValue("Coordinates").Split(',')[1]); }
            set { m_objEntity.SetPropertyValue("Coordinates", X + "," + value.ToString()); }
        }

        public Entity Entity
        {
            get { return m_objEntity; }
            set { m_objEntity = value; }
        }

        public ShapeEntityCollection ShapeEntityCollection
        {
            get { return m_objSECollection; }
            set { m_objSECollection = value; }
        }

        public int Width
        {
            // Size uses the same "width,height" text form as Coordinates; for "40,20" Width is 40
            // and Height is 20.
            get { return int.Parse(m_objEntity.GetPropertyValue("Size").Split(',')[0]); }
            set { m_objEntity.SetPropertyValue("Size", value.ToString() + "," + Height); }
        }

        public int Height
        {
            get { return int.Parse(m_objEntity.GetPropertyValue("Size").Split(',')[1]); }
            set { m_objEntity.SetPropertyValue("Size", Width + "," + value.ToString()); }
        }

        public Rectangle Rect
        {
            get
            {
                // If any parse fails, the catch keeps the values set so far, so a bad entity still
                // gives a rectangle instead of an exception; with nothing parsable it is 0,0,1,1.
                Rectangle objRect = new Rectangle(0, 0, 1, 1);
                try
                {
                    objRect.X = X;
                    objRect.Y = Y;
                    objRect.Width = int.Parse(m_objEntity.GetPropertyValue("Size").Split(',')[0]);
                    objRect.Height = int.Parse(m_objEntity.GetPropertyValue("Size").Split(',')[1]);
                }
                catch (Exception) { }
                return objRect;
            }
        }

        public virtual bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;
            }
        }
        #endregion

        #region Constructor

        public ShapeEntity()
        {
            // Both are created up front so the property getters and collection links can be used
            // right after construction.
            m_objEntity = new Entity();
            m_objSECollection = new ShapeEntityCollection();
        }
        #endregion

        #region Helper methods
        public RectangleF ConvertRectToRectF()
        {
            float fX; float fY; float fWidth; float fHeight;
            // One pixel is added to width and height; a shape at 10,10 sized 40x20 gives
            // 10,10,41,21.
            fX = Rect.X; fY = Rect.Y; fWidth = Rect.Width + 1; fHeight = Rect.Height + 1;

            return new RectangleF(fX, fY, fWidth, fHeight);
        }
        #endregion

        #region Mouse Hovering Implementation
        public virtual bool Hit(Point objPoint)
        {
            // Each Rect read reparses the entity properties, so this parses four times per hit
            // test.
            RectangleF rfTempRect = new RectangleF(Rect.X, Rect.Y, Rect.Width, Rect.Height);
            // RectangleF.Contains includes the left and top edges but excludes the right and
            // bottom ones.
            return rfTempRect.Contains((PointF)objPoint);
        }
        /// <summary>
        /// This method encapsulates basic Hit method; it can be overridden as per the 
        /// basic geometery used in drawing the shape
        /// </summary>
        public virtual ShapeEntity HitTest(Point objPoint)
        {
            if (this.Hit(objPoint))
            {
                return this;
            }
            else
                return null;
        }
        #endregion

        #region Shape Entity selection operation methods
        public virtual void Select(Canvas objCnv)
        {
            // Only the flag is set here; the canvas is not used, and overrides that redraw should
            // still set it.
            this.m_IsSelected = true;
        }
        public virtual void DeSelect(Canvas objCnv)
        {
            this.m_IsSelected = false;
        }        
        #endregion

        #region Methods
        public abstract void RightClickHandler(Point objPoint, Canvas objCnv);
        public abstract bool MouseHover(Point objPoint, Canvas objCnv);
        public abstract void Move(Point objPoint, Canvas objCnv);
        public abstract void delete(Canvas objCnv);
        /// <summary>
        /// This overload tests against an area, such as a selection box, rather than a single
        /// point.
        /// </summary>
        public abstract bool Hit(Rectangle objRect);
        public abstract void Paint(Graphics g, Canvas objCnv);
        #endregion
    }
}
