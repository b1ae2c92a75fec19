using System;
using System.Collections.Generic;

using System.Drawing;
using System.Collections;

namespace ToolFramework
{
    /// <summary>
    /// Represents the graphical shape of the element to be drawn on the Canvas
    /// This can represent a Partition / a Shape / Image/ Polygon
    /// </summary>
    public class BaseShape
    {
        /// <summary>
        /// Stores the BorderColor.
        /// </summary>
        public Color m_cBorderColor = Color.Red;

        /// <summary>
        /// Backing field for LockOptions; the setter raises no event of its own.
        /// </summary>
        private EntityLockMode _LockOptions;
        public EntityLockMode LockOptions
        {
            set
            {
                _LockOptions = value;
            }
            get
            {
                return _LockOptions;
            }
        }//LockOptions property definition ends

        /// <summary>
        /// Returns the TextColor of an Entity.
        /// </summary>
        public Color TextColor
        {
            get
            {
                return this.m_cTextColor;
            }
        }//TextColor property definition ends

        /// <summary>
        /// Returns the FillColor of an Entity.
        /// </summary>
        public Color FillColor
        {
            get
            {
                // This returns the border colour, not a separate fill colour, so the two always
                // match.
                return this.m_cBorderColor;
            }
        }//FillColor property definition ends

        /// <summary>
        /// Stores the Border width.
        /// </summary>
        public int m_intBorderWidth = 1;

        /// <summary>
        /// Stores the selection color.
        /// </summary>
        public Color m_cSelectionColor = Color.Blue;

        /// <summary>
        /// Stores the text color.
        /// </summary>
        public Color m_cTextColor = Color.Black;

        /// <summary>
        /// Stores the Entity object.
        /// </summary>
        public Entity m_objEntity;

        /// <summary>
        /// Whether shape is selected.
        /// </summary>
        public bool m_blnIsSelected;

        /// <summary>
        /// Returns the value of m_blnIsSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return this.m_blnIsSelected;
            }
        }//IsSelected property definition ends

        /// <summary>
        /// Stores whether Control is visible or not.
        /// </summary>
        public bool m_blnVisible = true;

        /// <summary>
        /// Returns the visibility
        /// </summary>
        public bool IsVisible
        {
            get
            {
                // Reads the same field as m_blnIsVisible, so both members always agree.
                return m_blnVisible;
            }
        }//IsVisible property definition ends

        /// <summary>
        /// Stores the value of m_blnVisible.
        /// </summary>
        public bool m_blnIsVisible
        {
            // Despite the field-style name, this is a property that writes m_blnVisible.
            set
            {
                m_blnVisible = value;
            }
            get
            {
                return m_blnVisible;
            }
        }//m_blnIsVisible property definition ends

        /// <summary>
        /// Stores the CanvasShapeType.
        /// </summary>
        public CanvasShapeType ShapeType
        {
            set;
            get;
        }//ShapeType property definition ends

        /// <summary>
        /// Stores Shape cell level ZIndex value.
        /// </summary>
        public int m_intCellLevelZIndex;

        /// <summary>
        /// Stores Shape editor level ZIndex value.
        /// </summary>
        public int m_intEditorLevelZIndex;

    }//class definition ends

    /// <summary>
    /// Represents the graphical shape of the element to be drawn on the Canvas
    /// This can represent a Partition / a Shape / Image/ Polygon
    /// </summary>
    public class Shape : BaseShape
    {
        /// <summary>
        /// Shared by every Shape, so the generated names are unique only within one run of the
        /// process. The counter is not locked, so constructing shapes on several threads at once
        /// can repeat or skip a number.
        /// </summary>
        private static int m_intCounter = 0;
        /// <summary>
        /// Stores the display property.
        /// </summary>
        public string m_strDisplayProperty;

        /// <summary>
        /// Stores the section of the property.
        /// </summary>
        public enmDisplaySection m_enmDisplaySection;

        /// <summary>
        /// Stores the display text.
        /// </summary>
        public string m_strDisplayText;
        /// <summary>
        /// Constructor
        /// </summary>
        public Shape()
        {
            // Only this constructor sets the orange selection colour and the Shape type. The other
            // one leaves the base class defaults.
            this.m_cSelectionColor = Color.Orange;
            m_arlstListOfConnections = new ArrayList();
            // For example, the third shape built gets the name "Device2", because the counter
            // starts at 0.
            m_strName = "Device" + m_intCounter;
            m_intCounter++;
            m_strDisplayProperty = string.Empty;
            m_strDisplayText = string.Empty;
            m_enmDisplaySection = enmDisplaySection.NO_DISPLAY_SELECTED;
            this.ShapeType = CanvasShapeType.Shape;
        }//Constructor definition ends

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="blnIncrementCounter">Whether a name is generated from the shape counter.</param>
        public Shape(bool blnIncrementCounter)
        {
            // The display text and display property stay null here, not empty, and ShapeType keeps
            // its default value. Callers using this constructor must set them if they need them.
            m_arlstListOfConnections = new ArrayList();
            // With false, no name is generated and the counter is not advanced, so the shapes that
            // follow keep consecutive numbers.
            if (blnIncrementCounter)
            {
                m_strName = "Device" + m_intCounter;
                m_intCounter++;
            }
        }//Constructor definition ends

        /// <summary>
        /// Stores the arraylist of Connection objects.
        /// </summary>
        public System.Collections.ArrayList m_arlstListOfConnections;

        /// <summary>
        /// Stores the shape name
        /// </summary>
        public string m_strName;

        /// <summary>
        /// Extent of the Shape Layer.
        /// </summary>
        public RectangleF m_objRectangleF;

        /// <summary>
        /// Stores a flag, True if the shape has an Image else
        /// False, if the shape is a polygon.
        /// </summary>
        public bool m_blnIsImage;

        /// <summary>
        /// Holds the image to be drawn
        /// </summary>
        public Image m_objImage;

        /// <summary>
        /// Holds the reference to the Visio Symbol object
        /// if the ShapeInstance was created from a Visio Instance (semantic shape)
        /// This object will be used while Exploding a Semantic Shape
        /// i.e.while drawing the internal geometry encoded in the Visio Symbol
        /// </summary>
        public object m_objSymbol;
    }//class definition ends

    /// <summary>
    /// Represents the shape of the stand alone partitions.
    /// </summary>
    public class Partition : BaseShape
    {
        /// <summary>
        /// Stores whether a reference entity is linked.
        /// </summary>
        public bool m_blnIsRefEntityLinked = false;

        /// <summary>
        /// Name of Partition.
        /// </summary>
        public string m_strName = string.Empty;

        /// <summary>
        /// Stores the Angle of Partition.
        /// </summary>
        public float m_fltAngle;

        /// <summary>
        /// Extent of the Shape Layer.
        /// </summary>
        public RectangleF m_objRectangleF;

        /// <summary>
        /// Stores the outline path of the Partition.
        /// </summary>
        public System.Drawing.Drawing2D.GraphicsPath m_objGraphicsPath;

        /// <summary>
        /// Stores the List of Shapes in the shape layer.
        /// </summary>
        public System.Collections.ArrayList m_objArrLstShapes;

        /// <summary>
        /// Stores the Type of the Shape - Regular/Irregular/Image.
        /// </summary>
        public enmShapeCategory m_enmShapeCategory;

        /// <summary>
        /// Holds the Image contained in the Partition.
        /// </summary>
        public System.Drawing.Image m_objImage;

        /// <summary>
        /// Stores the BodyColor.
        /// </summary>
        public Color m_cBodyColor;

        /// <summary>
        /// Stores the start point of Partition.
        /// </summary>
        public System.Drawing.Point m_ptStartPoint;

        /// <summary>
        /// Constructor
        /// </summary>
        public Partition()
        {
            this.m_cBodyColor = Color.Gray;
            this.m_cSelectionColor = Color.LightBlue;
            m_cBorderColor = Color.Red;
            this.m_enmShapeCategory = enmShapeCategory.REGULAR;
            this.ShapeType = CanvasShapeType.Partition;
            this.m_ptStartPoint = new Point();
            // The path starts empty, so the rectangle is the only usable extent until the path is
            // filled in.
            m_objGraphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
        }//Constructor definition ends

        /// <summary>
        /// To check whether entered point lies in drawing area.
        /// </summary>
        public bool Contains(PointF pt)
        {
            // Hit test that checks the rectangle when the partition is not rotated.
            bool blnContains = false;
            if (m_fltAngle == 0)
            {
                blnContains = this.m_objRectangleF.Contains(pt.X, pt.Y);
            }
            else
            {
                // A rotated partition is tested against the axis-aligned bounds of its path, so
                // points near its corners outside the outline can still count as inside.
                blnContains = this.m_objGraphicsPath.GetBounds().Contains(pt.X, pt.Y);
            }
            return blnContains;
        }
    }//class definition ends
}
