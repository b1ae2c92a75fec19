/*
 * Represents a port drawn on one side of a Block on a Canvas. It keeps its own rectangle, side and
 * list of attached connections, and it reads its type, visibility, label and sort order from the
 * parent block's rules manager using its connector name. Painting runs from Paint to
 * PaintConnector. PaintConnector checks visibility, fills the line, edge and negate coordinate
 * fields through the Compute methods, and then DrawConnector strokes them. The pen width depends
 * on the hover flag that MouseHover sets. Several entry points store the latest Canvas in
 * m_objCnv, which the Visible setter later needs in order to delete connections or repaint.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ToolFramework
{
	[Serializable]
    public class Connector : ShapeEntity, System.IComparable
	{
        /// <summary>
        /// Holds the attached connections. The Visible setter casts each entry to Connection, and
        /// IsConnected is true as soon as it holds at least one entry.
        /// </summary>
        public ShapeEntityCollection    m_ConnectionCollection = new ShapeEntityCollection();
        public enmIOType                eIOType;
		private Block							m_Parent;
        /// <summary>
        /// Holds the last canvas passed to MouseHover, Paint, Invalidate or RightClickHandler. It
        /// stays null until one of those runs, and while it is null the Visible setter neither
        /// deletes connections nor repaints.
        /// </summary>
        private Canvas                          m_objCnv;
        /// <summary>
        /// The point where a connection attaches. Only UpdateConnectionPoint sets it, so that
        /// method must be called again after m_Rectangle or Side changes.
        /// </summary>
        public  Point                           m_ConnectionPoint;
        public  enmSide 				        m_SideOfConnector;
        public  string				            strConnectorName;
        /// <summary>
        /// The connector's bounds. Hit testing and invalidation use it, and every stroke
        /// DrawConnector draws is computed from it.
        /// </summary>
        public  Rectangle 				        m_Rectangle;
        /// <summary>
        /// Endpoints of the main stroke, recomputed by ComputeLineDimension on every visible paint.
        /// </summary>
        private float                           m_ConnectorX1;
        private float                           m_ConnectorY1;
        private float                           m_ConnectorX2;
        private float                           m_ConnectorY2;
        /// <summary>
        /// The two edge strokes share their first point and differ only in their second point. Only
        /// edge types refill them, so for other types they keep earlier values.
        /// </summary>
        private float                           m_EdgeLine1X1;
        private float                           m_EdgeLine1Y1;
        private float                           m_EdgeLine1X2;
        private float                           m_EdgeLine1Y2;
        private float                           m_EdgeLine2X1;
        private float                           m_EdgeLine2Y1;
        private float                           m_EdgeLine2X2;
        private float                           m_EdgeLine2Y2;
        /// <summary>
        /// The circle drawn for negate types. Only those types recompute it.
        /// </summary>
        private RectangleF                      m_NegateRectf = new RectangleF(0, 0, 0, 0);

        #region properties
        public string ConnectorName
        {
            get
            {
                return strConnectorName;
            }
            set
            {
                this.strConnectorName = value;
            }
        }

        public string ConnectorDisplayText
        {
            get
            {
                // This property and DisplayOrder both dereference Parent and its rules manager, so
                // a connector without a parent throws here.
                return Parent.m_objIRulesMgr.ResolveDisplayFormat(Parent.Entity, ConnectorName);
            }
        }

        public string DisplayOrder
        {
            get
            {
                // The value comes back as text, so CompareTo orders connectors as strings rather
                // than as numbers.
                return Parent.m_objIRulesMgr.GetAttributeValue(Parent.Entity.EntityTypeCode,
                                                               ConnectorName,
                                                               Constants.ATTR_DISPLAYORDER);
            }
        }

        public Point ConnectionPoint
        {
            get
            {
                return this.m_ConnectionPoint;
            }
        }

        public enmSide Side
        {
            get
            {
                return this.m_SideOfConnector;
            }
            set
            {
                this.m_SideOfConnector = value;
            }
        }

        /// <summary>
        /// property for connector type
        /// </summary>
        public enmIOType TypeOfIO
        {
            get
            {
                enmIOType eResult = enmIOType.Undefined;
                try
                {
                    // The attribute is stored as text and parsed to a short before the cast. An
                    // empty, null or non-numeric value throws, is caught, and leaves the result
                    // Undefined, which paints as a plain line.
                    eResult = (enmIOType)short.Parse(Parent.m_objIRulesMgr.GetAttributeValue(Parent.Entity.EntityTypeCode, this.ConnectorName, Constants.ATTR_IOTYPE));
                }
                catch (Exception e)
                {
                    // Debug.Assert only reports in debug builds; release builds return Undefined
                    // silently.
                    Debug.Assert(false, "TypeOfIO: " + e.Message);
                }
                return eResult;
            }
        }

        /// <summary>
        /// Property Visiable
        /// This property gets and sets the visibility of 
        /// a particular connector
        /// </summary>
        public bool Visible
        {
            get
            {
                bool bRet = false;
                string strVisible = "";
                strVisible = Parent.m_objIRulesMgr.GetAttributeValue(Parent.Entity.EntityTypeCode,
                                                                     this.ConnectorName,
                                                                     Constants.ATTR_VISIBLE); ;
                try
                {
                    // bool.Parse accepts "True" or "False" in any letter case, with surrounding
                    // whitespace. Anything else, including null or empty, goes to the catch, and
                    // the connector counts as hidden.
                    bRet = bool.Parse(strVisible);
                }
                catch (Exception ex)
                {
                    Debug.Assert(false, "Visible Error: " + ex.Message + " ( result = " + strVisible + " )");
                }

                return bRet;
            }
            set
            {
                // The value is written both to the rules manager, which the getter reads, and to
                // the parent's entity. value.ToString() yields "True" or "False", which the
                // getter's bool.Parse reads back.
                Parent.m_objIRulesMgr.SetAttributeValue(Parent.Entity.EntityTypeCode,
                                                        this.ConnectorName,
                                                        Constants.ATTR_VISIBLE,
                                                        value.ToString());
                Parent.Entity.SetAttributeValue(this.ConnectorName, Constants.ATTR_VISIBLE, value.ToString());
                if (!value)
                {
                    // Hiding calls delete on every attached connection and then empties the list,
                    // so IsConnected becomes false. If no canvas has been stored yet, the
                    // connections stay attached.
                    if (m_objCnv != null)
                    {
                        for (int i = 0; i < this.m_ConnectionCollection.Count; i++)
                        {
                            ((Connection)this.m_ConnectionCollection[i]).delete(m_objCnv);
                        }
                        this.m_ConnectionCollection.Clear();
                    }
                }
                else
                {
                    // Showing only repaints the parent block; it does not bring back connections
                    // that were removed when the connector was hidden.
                    if (m_objCnv != null)
                        Parent.Invalidate(m_objCnv);
                }
            }

        }

		/// <summary>
		/// Property specifies if the Receptacle(parent) is selecte or not
		/// </summary>
        public override bool IsSelected
        {
            get
            {
                // Selection is not tracked per connector; it always mirrors the parent block.
                return (Parent.IsSelected);
            }
        }

        public Block Parent
        {
            get
            {
                return this.m_Parent;
            }
            set
            {
                this.m_Parent = value;
            }
        }
        public bool IsConnected
        {
            get
            {
                if (0 < this.m_ConnectionCollection.Count)
                    return true;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// The rectangle starts empty, so Hit reports no hit until bounds are assigned, because a
        /// zero-width RectangleF contains no point.
        /// </summary>
        public Connector(Block objParent)
        {

            this.m_Rectangle = new Rectangle(0, 0, 0, 0);
            this.Parent = objParent;
        }

        /// <summary>
        /// This function checks is the mouse hover occured on the ports/connecters
        /// and makes arrangements for to paint the connectors
        /// </summary>
        /// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/mousehover/*' />
        public override bool MouseHover(Point objPoint, Canvas objCnv)
        {
            bool bRetVal = false;
            // Storing the canvas here lets a later Visible change reach it even if the connector
            // has never been painted through Paint.
            this.m_objCnv = objCnv;
            if (objCnv != null)
            {
                // Entering the rectangle invalidates only when the flag was clear, and leaving
                // invalidates only when it was set. Because PaintConnector clears the flag after
                // each paint, the next move inside the rectangle finds it clear and invalidates
                // again.
                if (this.Hit(objPoint))
                {
                    if (!this.bMouseHoverflag)
                        this.Invalidate(objCnv);
                    this.bMouseHoverflag = true;
                    bRetVal = true;
                    // The cross cursor is set only when the canvas features allow new connections.
                    // The cursor is not reset here when the pointer leaves.
                    if (true == objCnv.m_objFeatures.m_bAllowNewConnections)
                        objCnv.Cursor = Cursors.Cross;
                }
                else
                {
                    if (this.bMouseHoverflag)
                    {
                        this.Invalidate(objCnv);
                        this.bMouseHoverflag = false;
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Left and right sides get a horizontal line through the vertical middle across the full
        /// width. Top, bottom and any other side get a vertical line through the horizontal middle.
        /// Example: rect (0,0,20,10) on the left gives (0,5) to (20,5); on top it gives (10,0) to
        /// (10,10).
        /// </summary>
        private void ComputeLineDimension(RectangleF objRectf, enmSide eSide)
        {
            if (enmSide.left == eSide ||
                enmSide.right == eSide)
            {
                this.m_ConnectorX1 = objRectf.X;
                this.m_ConnectorY1 = objRectf.Y + objRectf.Height / 2;
                this.m_ConnectorX2 = objRectf.X + objRectf.Width;
                this.m_ConnectorY2 = objRectf.Y + objRectf.Height / 2;
            }
            else
            {
                m_ConnectorX1 = objRectf.X + objRectf.Width / 2;
                m_ConnectorY1 = objRectf.Y;
                m_ConnectorX2 = objRectf.X + objRectf.Width / 2;
                m_ConnectorY2 = objRectf.Y + objRectf.Height;
            }
        }

        /// <summary>
        /// The four negate types get a 10 by 10 square centred on the rectangle's centre, whatever
        /// the side. Example: rect (0,0,20,10) gives (5,0,10,10). Other types leave the previous
        /// value in place.
        /// </summary>
        private void ComputeNegateDimension(RectangleF objRectf, enmIOType eIOType, enmSide eSide)
        {
            switch (eIOType)
            {
                case enmIOType.rolenegate:
                case enmIOType.negateclientedge:
                case enmIOType.operationalnegate:
                case enmIOType.operationalnegateedge:

                    this.m_NegateRectf = new RectangleF(objRectf.X + objRectf.Width / 2 - 5,
                                                                objRectf.Y + objRectf.Height / 2 - 5,
                                                                10, 10);
                    break;
            }
        }

        /// <summary>
        /// Builds two strokes that start at the middle of one rectangle side and run 10 units
        /// inward to the two opposite corners. Client-edge types put that tip on the side opposite
        /// the connector's own side; operational types put it on the connector's own side. Example
        /// for a left connector with rect (0,0,20,10): client edge gives (20,5)-(10,0) and
        /// (20,5)-(10,10), while operational edge gives (0,5)-(10,0) and (0,5)-(10,10). Any side
        /// other than the four leaves the fields unchanged.
        /// </summary>
        private void ComputeEdgeDimension(RectangleF objRectf, enmIOType eIOType, enmSide eSide)
        {
            switch (eIOType)
            {
                case enmIOType.clientedge:
                case enmIOType.negateclientedge:
                    if (eSide == enmSide.left)
                    {

                        m_EdgeLine1X1 = objRectf.X + objRectf.Width;
                        m_EdgeLine1Y1 = objRectf.Y + objRectf.Height / 2;
                        m_EdgeLine1X2 = objRectf.X + objRectf.Width - 10;
                        m_EdgeLine1Y2 = objRectf.Y;
                        m_EdgeLine2X1 = objRectf.X + objRectf.Width;
                        m_EdgeLine2Y1 = objRectf.Y + objRectf.Height / 2;
                        m_EdgeLine2X2 = objRectf.X + objRectf.Width - 10;
                        m_EdgeLine2Y2 = objRectf.Y + objRectf.Height;
                    }
                    else if (eSide == enmSide.right)
                    {
                        m_EdgeLine1X1 = objRectf.X;
                        m_EdgeLine1Y1 = objRectf.Y + objRectf.Height / 2;
                        m_EdgeLine1X2 = objRectf.X + 10;
                        m_EdgeLine1Y2 = objRectf.Y;
                        m_EdgeLine2X1 = objRectf.X;
                        m_EdgeLine2Y1 = objRectf.Y + objRectf.Height / 2;
                        m_EdgeLine2X2 = objRectf.X + 10;
                        m_EdgeLine2Y2 = objRectf.Y + objRectf.Height;
                    }
                    else if (eSide == enmSide.top)
                    {
                        m_EdgeLine1X1 = objRectf.X + objRectf.Width / 2;
                        m_EdgeLine1Y1 = objRectf.Y + objRectf.Height;
                        m_EdgeLine1X2 = objRectf.X;
                        m_EdgeLine1Y2 = objRectf.Y + objRectf.Height - 10;
                        m_EdgeLine2X1 = objRectf.X + objRectf.Width / 2;
                        m_EdgeLine2Y1 = objRectf.Y + objRectf.Height;
                        m_EdgeLine2X2 = objRectf.X + objRectf.Width;
                        m_EdgeLine2Y2 = objRectf.Y + objRectf.Height - 10;
                    }
                    else if (eSide == enmSide.bottom)
                    {
                        m_EdgeLine1X1 = objRectf.X + objRectf.Width / 2;
                        m_EdgeLine1Y1 = objRectf.Y;
                        m_EdgeLine1X2 = objRectf.X;
                        m_EdgeLine1Y2 = objRectf.Y + 10;
                        m_EdgeLine2X1 = objRectf.X + objRectf.Width / 2;
                        m_EdgeLine2Y1 = objRectf.Y;
                        m_EdgeLine2X2 = objRectf.X + objRectf.Width;
                        m_EdgeLine2Y2 = objRectf.Y + 10;
                    }

                    break;
                case enmIOType.operationaledge:
                case enmIOType.operationalnegateedge:
                    {
                        if (eSide == enmSide.left)
                        {
                            m_EdgeLine1X1 = objRectf.X;
                            m_EdgeLine1Y1 = objRectf.Y + objRectf.Height / 2;
                            m_EdgeLine1X2 = objRectf.X + 10;
                            m_EdgeLine1Y2 = objRectf.Y;
                            m_EdgeLine2X1 = objRectf.X;
                            m_EdgeLine2Y1 = objRectf.Y + objRectf.Height / 2;
                            m_EdgeLine2X2 = objRectf.X + 10;
                            m_EdgeLine2Y2 = objRectf.Y + objRectf.Height;
                        }
                        else if (eSide == enmSide.right)
                        {
                            m_EdgeLine1X1 = objRectf.X + objRectf.Width;
                            m_EdgeLine1Y1 = objRectf.Y + objRectf.Height / 2;
                            m_EdgeLine1X2 = objRectf.X + objRectf.Width - 10;
                            m_EdgeLine1Y2 = objRectf.Y;
                            m_EdgeLine2X1 = objRectf.X + objRectf.Width;
                            m_EdgeLine2Y1 = objRectf.Y + objRectf.Height / 2;
                            m_EdgeLine2X2 = objRectf.X + objRectf.Width - 10;
                            m_EdgeLine2Y2 = objRectf.Y + objRectf.Height;
                        }
                        else if (eSide == enmSide.top)
                        {
                            m_EdgeLine1X1 = objRectf.X + objRectf.Width / 2;
                            m_EdgeLine1Y1 = objRectf.Y;
                            m_EdgeLine1X2 = objRectf.X;
                            m_EdgeLine1Y2 = objRectf.Y + 10;
                            m_EdgeLine2X1 = objRectf.X + objRectf.Width / 2;
                            m_EdgeLine2Y1 = objRectf.Y;
                            m_EdgeLine2X2 = objRectf.X + objRectf.Width;
                            m_EdgeLine2Y2 = objRectf.Y + 10;
                        }
                        else if (eSide == enmSide.bottom)
                        {
                            m_EdgeLine1X1 = objRectf.X + objRectf.Width / 2;
                            m_EdgeLine1Y1 = objRectf.Y + objRectf.Height;
                            m_EdgeLine1X2 = objRectf.X;
                            m_EdgeLine1Y2 = objRectf.Y + objRectf.Height - 10;
                            m_EdgeLine2X1 = objRectf.X + objRectf.Width / 2;
                            m_EdgeLine2Y1 = objRectf.Y + objRectf.Height;
                            m_EdgeLine2X2 = objRectf.X + objRectf.Width;
                            m_EdgeLine2Y2 = objRectf.Y + objRectf.Height - 10;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Every type gets the main line. Negate types add the circle, edge types add the two
        /// strokes, and negate-edge types add both. Undefined and any unlisted type fall to the
        /// default branch.
        /// </summary>
        private void ComputeConnectorDimension(RectangleF objRectf, enmIOType eIOType, enmSide eSide)
        {
            switch (eIOType)
            {
                case enmIOType.rolexor:
                case enmIOType.lollipopxor:
                    {
                        this.ComputeLineDimension(objRectf, eSide);
                        break;
                    }
                case enmIOType.rolenegate:
                case enmIOType.operationalnegate:
                    {
                        this.ComputeLineDimension(objRectf, eSide);
                        this.ComputeNegateDimension(objRectf, eIOType, eSide);
                        break;
                    }

                case enmIOType.clientedge:
                case enmIOType.operationaledge:
                    {
                        this.ComputeLineDimension(objRectf, eSide);
                        this.ComputeEdgeDimension(objRectf, eIOType, eSide);
                        break;
                    }
                case enmIOType.negateclientedge:
                case enmIOType.operationalnegateedge:
                    {
                        this.ComputeLineDimension(objRectf, eSide);
                        this.ComputeEdgeDimension(objRectf, eIOType, eSide);
                        this.ComputeNegateDimension(objRectf, eIOType, eSide);
                        break;
                    }
                default:
                    {
                        this.ComputeLineDimension(objRectf, eSide);
                        break;
                    }
            }
        }

        /// <summary>
        /// Only reads the coordinate fields, so it must follow ComputeConnectorDimension for the
        /// same type. It draws nothing when the graphics, pen or brush is null.
        /// </summary>
        private void DrawConnector(Graphics g, Pen objPen, SolidBrush backBrush, enmIOType eIOType)
        {
            if (g != null && objPen != null && backBrush != null)
            {
                switch (eIOType)
                {
                    case enmIOType.rolexor:
                    case enmIOType.lollipopxor:
                        {
                            g.DrawLine(objPen, m_ConnectorX1, m_ConnectorY1, m_ConnectorX2, m_ConnectorY2);
                            break;
                        }
                    case enmIOType.rolenegate:
                    case enmIOType.operationalnegate:
                        {
                            g.DrawLine(objPen, m_ConnectorX1, m_ConnectorY1, m_ConnectorX2, m_ConnectorY2);
                            g.DrawEllipse(objPen, m_NegateRectf);
                            break;
                        }

                    case enmIOType.clientedge:
                    case enmIOType.operationaledge:
                        {
                            g.DrawLine(objPen, m_ConnectorX1, m_ConnectorY1, m_ConnectorX2, m_ConnectorY2);
                            g.DrawLine(objPen, m_EdgeLine1X1, m_EdgeLine1Y1, m_EdgeLine1X2, m_EdgeLine1Y2);
                            g.DrawLine(objPen, m_EdgeLine2X1, m_EdgeLine2Y1, m_EdgeLine2X2, m_EdgeLine2Y2);
                            break;
                        }
                    case enmIOType.operationalnegateedge:
                    case enmIOType.negateclientedge:
                        {
                            g.DrawLine(objPen, m_ConnectorX1, m_ConnectorY1, m_ConnectorX2, m_ConnectorY2);
                            g.DrawLine(objPen, m_EdgeLine1X1, m_EdgeLine1Y1, m_EdgeLine1X2, m_EdgeLine1Y2);
                            g.DrawLine(objPen, m_EdgeLine2X1, m_EdgeLine2Y1, m_EdgeLine2X2, m_EdgeLine2Y2);
                            g.DrawEllipse(objPen, m_NegateRectf);
                            break;
                        }
                    default:
                        {
                            g.DrawLine(objPen, m_ConnectorX1, m_ConnectorY1, m_ConnectorX2, m_ConnectorY2);
                            break;
                        }
                }
            }
        }

        private void PaintConnector(Graphics g)
        {
            if (g != null)
            {
                // Visible and TypeOfIO each query the rules manager on every paint. A hidden
                // connector draws nothing and leaves the hover flag as it was.
                if (Visible)
                {
                    this.ComputeConnectorDimension(this.m_Rectangle, TypeOfIO, Side);
                    Pen objPen;

                    // A hovered connector is drawn with a 3-unit pen and any other with a 1-unit
                    // pen, both in the colour named by the constant.
                    if (bMouseHoverflag)
                    {
                        objPen = new Pen(Color.FromName(Constants.ConstConnectorPenColor),
                                                            3);
                    }
                    else
                    {
                        objPen = new Pen(Color.FromName(Constants.ConstConnectorPenColor),
                                                            1);
                    }
                    // Clearing the flag here makes the thick pen last for a single paint unless
                    // MouseHover sets it again.
                    bMouseHoverflag = false;
                    SolidBrush backBrush = new SolidBrush(Color.Black);
                    this.DrawConnector(g, objPen, backBrush, TypeOfIO);
                    // The brush and pen are created on every paint and disposed here.
                    backBrush.Dispose();
                    objPen.Dispose();
                }
            }
        }

		/// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/paint/*' />
		public override void Paint(Graphics g, Canvas objCnv)
        {
            // Any exception during painting, including rules-manager parse lookups, is caught and
            // dropped, so one failing connector does not stop the rest of the canvas from
            // painting.
            try
            {
                if (objCnv != null)
                    this.m_objCnv = objCnv;
                this.PaintConnector(g);
                
            }
            catch( Exception )
            {
            }
        }

		/// <summary>
		/// Invalidates the rectangle around this Connector object
		/// </summary>
		/// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/invalidate/*' />
		public void Invalidate(Canvas objCnv)
        {
            this.m_objCnv = objCnv;
            if (objCnv != null)
            {
                // The invalidated region is exactly m_Rectangle, not the one-unit larger rectangle
                // from ConvertRectToRectF.
                Region regTmp = new Region(ScaleRectf());
                objCnv.Invalidate(regTmp);
                regTmp.Dispose();
            }
        }

		/// <summary>
		/// Handles the right mouse click on the Connector.
		/// </summary>
		/// <param name="objPoint"> The mouse click position</param>
		/// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/rightclickhandler/*' />
		public override void RightClickHandler(Point objPoint, Canvas objCnv)
        {
            // Only stores the canvas for later Visible changes.
            this.m_objCnv = objCnv;
            ContextMenu cm = new ContextMenu();

        }
        /// <summary>
        /// For left and right sides the anchor sits on the outer edge 10 units above the bottom;
        /// for top and bottom it sits 10 units right of the left edge. Example: rect (100,50,20,30)
        /// on the left gives (100,70), and on the bottom it gives (110,80). For any other side the
        /// point is left unchanged.
        /// </summary>
        public void UpdateConnectionPoint()
        {
            if (enmSide.left == Side)
            {
                this.m_ConnectionPoint = new Point(m_Rectangle.X,
                                                   m_Rectangle.Y + m_Rectangle.Height - 10);
            }
            else if (enmSide.right == Side)
            {
                this.m_ConnectionPoint = new Point(m_Rectangle.X + m_Rectangle.Width,
                                                   m_Rectangle.Y + m_Rectangle.Height - 10);
            }
            else if (enmSide.top == Side)
            {
                this.m_ConnectionPoint = new Point(m_Rectangle.X + 10,
                                                   m_Rectangle.Y);
            }
            else if (enmSide.bottom == Side)
            {
                this.m_ConnectionPoint = new Point(m_Rectangle.X + 10,
                                                   m_Rectangle.Y + m_Rectangle.Height);
            }
        }
        public override bool Hit(Point objPoint)
        {
            // RectangleF.Contains includes the left and top edges and excludes the right and
            // bottom ones, so a point at X + Width misses.
            return ScaleRectf().Contains(objPoint.X, objPoint.Y);
        }
        public RectangleF ScaleRectf()
        {
            // Copies the integer rectangle into floats without any scaling.
            return (new RectangleF(m_Rectangle.X, m_Rectangle.Y, m_Rectangle.Width, m_Rectangle.Height));
        }
		/// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/delete/*' />
		public override void delete(Canvas objCnv)
        {
            // delete all connections
            this.m_ConnectionCollection.Clear();
        }
        public override bool Hit(Rectangle objRect)
        {
            return (true);
        }
		/// <include file='..\Documentation\Connector.doc.xml' path='doc/connectorlib/connector/hittest/*' />
		public override ShapeEntity HitTest(Point objPoint)
        {
            // Returns this connector or null, so the caller can check for a null result.
            if (this.Hit(objPoint))
                return this;
            return (null);

        }

		/// <summary>
		/// Select, DeSelect and Move do nothing, because selection follows the parent and position
		/// is held in m_Rectangle.
		/// </summary>
		public override void Select(Canvas objCnv)
		{
		}
		public override void DeSelect(Canvas objCnv)
		{
		}
		public override void Move(Point objPoint, Canvas objCnv)
		{
		}
        /// <summary>
        /// Adds one to width and height, so (0,0,20,10) becomes (0,0,21,11) and a point on the
        /// right or bottom edge of the integer rectangle falls inside.
        /// </summary>
        public RectangleF ConvertRectToRectF()
        {
            float x = (float)this.m_Rectangle.X;
            float y = (float)this.m_Rectangle.Y;
            float width = (float)this.m_Rectangle.Width + 1;
            float height = (float)this.m_Rectangle.Height + 1;
            return (new RectangleF(x, y, width, height));
        }
        /// <summary>
        /// The cast is unchecked: a non-Connector argument throws InvalidCastException, and null
        /// throws NullReferenceException when DisplayOrder is read. The comparison is between
        /// strings, so "10" sorts before "9".
        /// </summary>
        public int CompareTo(object obj)
        {
            Connector objCon = (Connector)obj;
            return (this.DisplayOrder.CompareTo(objCon.DisplayOrder));

        }

    }

}
