/*
 * Rescales editor entities in place when the canvas changes from currentSize to newSize,
 * multiplying coordinates by the new-to-old ratio. RelocateEditorEntities picks one branch from
 * the runtime type of the first element, then passes each entity's rectangle or GraphicsPath by
 * ref to the helpers below. The rectangle and connection helpers work in integer arithmetic
 * through CalculateRelativePosition, so their results are truncated. Outline paths are scaled with
 * a Matrix instead.
 */
using System;

using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ToolFramework
{
    /// <summary>
    /// used to relocate the existing EditorEntities by 'x' times
    /// </summary>
    class EditorEntityRelocator
    {//class definition begins

        internal ArrayList RelocateEditorEntities(SizeF currentSize, SizeF newSize, EditorObject objectList)
        {
            // An empty list is returned untouched.
            if (objectList.Count > 0)
            {
                float fltToChangeHeight = (float)Math.Round((double)(newSize.Height / currentSize.Height), 2);
                float fltToChangeWidth = (float)Math.Round((double)(newSize.Width / currentSize.Width), 2);
                // The comparison is on the exact type, so a derived type matches no branch and the
                // list comes back unchanged.
                Type objType = objectList[0].GetType();            
                if (objType == typeof(Partition))
                {
                    foreach (Partition objPartition in objectList)
                    {
                        UpdatePositions(currentSize, newSize, ref objPartition.m_objRectangleF);                        
                        // Irregular or rotated partitions keep their geometry in the path, and
                        // Contains tests the path bounds when the angle is non-zero, so the path
                        // must be scaled too.
                        if ((objPartition.m_enmShapeCategory == enmShapeCategory.IRREGULAR) || (objPartition.m_fltAngle != 0))
                        {
                            UpdateGraphicsPathPosition(currentSize, newSize, ref objPartition.m_objGraphicsPath);
                        }
                        UpdateSize(currentSize, newSize, ref objPartition.m_objRectangleF);
                    }
                }
                else if (objType == typeof(Shape))
                {
                    foreach (Shape objShape in objectList)
                    {
                        // Shapes are only moved; their width and height stay as they were.
                        UpdatePositions(currentSize, newSize, ref objShape.m_objRectangleF);
                    }
                }
                else if (objType == typeof(Connection))
                {
                    foreach (Connection objConnection in objectList)
                    {
                        UpDateConnectionPoints(currentSize, newSize, ref objConnection.m_objGraphicsPath);
                    }

                }
            }
            return objectList;

        }//RelocateEditorEntities() method ends

        /// <summary>
        /// Returns x1 * _x / x using integer division, e.g. x=800, x1=200, _x=1000 gives 200000/800
        /// = 250, and x=4, x1=3, _x=10 gives 7. An x of 0 throws DivideByZeroException.
        /// </summary>
        private int CalculateRelativePosition(int x, int x1, int _x)
        {
            return ((x1 * _x) / x);
        }

        private void UpdatePositions(SizeF currentSize, SizeF newSize, ref RectangleF rect)
        {
            int x = 0;
            int y = 0;
            // The int casts drop fractions before scaling, so 200.7 is scaled as 200.
            x = CalculateRelativePosition((int)currentSize.Width, (int)rect.X, (int)newSize.Width);
            y = CalculateRelativePosition((int)currentSize.Height, (int)rect.Y, (int)newSize.Height);
            rect.X = x;
            rect.Y = y;
        }

        private void UpdateGraphicsPathPosition(SizeF currentSize, SizeF newSize, ref GraphicsPath graphicsPath)
        {
            Matrix objChangePos = new Matrix();
            // This uses float ratios, so unlike the rectangle helpers nothing is truncated.
            objChangePos.Scale(newSize.Width / currentSize.Width, newSize.Height / currentSize.Height);
            graphicsPath.Transform(objChangePos);
        }

        private void UpdateSize(SizeF currentSize, SizeF newSize, ref RectangleF rect)
        {
                int intWidth = CalculateRelativePosition((int)currentSize.Width, (int)rect.Width, (int)newSize.Width);
                int intHeight = CalculateRelativePosition((int)currentSize.Height, (int)rect.Height, (int)newSize.Height);
                rect.Width = intWidth;
                rect.Height = intHeight;
        }

        private void UpDateConnectionPoints(SizeF currentSize, SizeF newSize, ref GraphicsPath objGP)
        {
            // The points are copied before Reset, since Reset clears them from objGP.
            GraphicsPath m_objTempGP = new GraphicsPath(objGP.PathPoints, objGP.PathTypes);
            Point start=new Point(0,0);
            Point end = new Point(0,0);
            objGP.Reset();
           
            // Each adjacent pair of points becomes one straight segment, so curve types are lost.
            // A path with fewer than two points ends up empty.
            for (int intPoints = 0; intPoints < m_objTempGP.PointCount-1; intPoints++)
            {
                start.X=CalculateRelativePosition((int)currentSize.Width, (int)m_objTempGP.PathPoints[intPoints].X, (int)newSize.Width);
                start.Y=CalculateRelativePosition((int)currentSize.Height, (int)m_objTempGP.PathPoints[intPoints].Y, (int)newSize.Height);
                end.X = CalculateRelativePosition((int)currentSize.Width, (int)m_objTempGP.PathPoints[intPoints+1].X, (int)newSize.Width);
                end.Y = CalculateRelativePosition((int)currentSize.Height, (int)m_objTempGP.PathPoints[intPoints+1].Y, (int)newSize.Height);
                objGP.AddLine(start, end);
            }           
        }


    }//class defintion ends
}
