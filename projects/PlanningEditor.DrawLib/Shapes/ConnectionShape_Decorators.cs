/*
 * Keeps the line decorators of a connection in a dictionary keyed by position, one per position,
 * and controls whether Draw paints them. Decorate and AllowDecorate trigger a Refresh, but
 * ClearDecorators does not, so a cleared connection keeps its old look until something else
 * redraws it. GetPossibleDecoratorLocationBounds suggests spots for the Middle decorator beside
 * the path's corners, using that decorator's current size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using PlanningEditor.DrawLib.Globals;

namespace PlanningEditor.DrawLib.Shapes
{
    public partial class ConnectionShape
    {
        /// <summary>
        /// Unlike Bounds, this includes the stroke thickness of the current border pen; it returns
        /// an empty Rect before any geometry exists.
        /// </summary>
        public Rect GetBounds()
        {
            if (pathGeometry != null)
                return pathGeometry.GetRenderBounds(new Pen(BorderBrush, ActualLineWidth));
            return new Rect();
        }

        /// <summary>
        /// Setting a position that already holds a decorator replaces it.
        /// </summary>
        public void Decorate(PlanningEditor.DrawLib.Globals.LineDecoratorPosition position, Decorator drawing)
        {
            if (decorators.ContainsKey(position))
                decorators[position] = drawing;
            else
                decorators.Add(position, drawing);
            Refresh();
        }

        public IList<Rect> GetPossibleDecoratorLocationBounds()
        {
            IList<Rect> decorationRectsList = new List<Rect>();
            double decoratorWidth;
            double decoratorHeight;
            Rect decoratorRect;

            // A Middle decorator must already be registered; otherwise the dictionary indexer
            // throws KeyNotFoundException.
            decoratorWidth = decorators[PlanningEditor.DrawLib.Globals.LineDecoratorPosition.Middle].Rect.Width;
            decoratorHeight = decorators[PlanningEditor.DrawLib.Globals.LineDecoratorPosition.Middle].Rect.Height;
            decoratorRect = decorators[PlanningEditor.DrawLib.Globals.LineDecoratorPosition.Middle].Rect;



            // Walks the segments backwards from the last one and stops at index 1, so the first
            // segment is never offered. Equality is exact here, not rounded as in
            // ConvertPointsToGeometry.
            for (int i = points.Count() - 2; i >= 1; i--)
            {
                if (points[i].Y == points[i + 1].Y)
                {
                    // Last segment. For (0,0),(0,50),(100,50) with a 20x10 decorator, i=1 gives
                    // rects at (-20,38) and (-20,52), above and below the corner.
                    if ((i + 2) == points.Count())
                    {
                        if (points[i].X < points[i + 1].X)
                        {
                            // Rect is a struct, so each Add stores a copy and later edits do not
                            // change it.
                            decoratorRect.X = ((points[i].X - decoratorWidth));
                            decoratorRect.Y = (points[i].Y - decoratorHeight - 2);
                            decorationRectsList.Add(decoratorRect);
                            decoratorRect.X = ((points[i].X - decoratorWidth));
                            decoratorRect.Y = (points[i].Y + 2);
                            decorationRectsList.Add(decoratorRect);
                        }
                        else
                        {
                            decoratorRect.X = (points[i].X + 2);
                            decoratorRect.Y = (points[i].Y - decoratorHeight - 2);
                            decorationRectsList.Add(decoratorRect);
                            decoratorRect.X = (points[i].X + 2);
                            decoratorRect.Y = (points[i].Y + 2);
                            decorationRectsList.Add(decoratorRect);
                        }
                    }
                    else
                    {
                        decoratorRect.X = (points[i].X + 2);
                        decoratorRect.Y = (points[i].Y - decoratorHeight - 2);
                        decorationRectsList.Add(decoratorRect);
                        decoratorRect.X = (points[i].X + 2);
                        decoratorRect.Y = (points[i].Y + 2);
                        decorationRectsList.Add(decoratorRect);
                    }
                }
                else if ((points[i].X == points[i + 1].X) && points[i].Y < points[i + 1].Y)
                {
                    // Only vertical segments that run downward add spots.
                    decoratorRect.X = ((points[i].X - decoratorWidth - 2));
                    decoratorRect.Y = (points[i].Y + decoratorHeight + 2);
                    decorationRectsList.Add(decoratorRect);
                    decoratorRect.X = (points[i].X + 2);
                    decoratorRect.Y = (points[i].Y + 2);
                    decorationRectsList.Add(decoratorRect);
                }
            }

            return decorationRectsList;
        }

        public bool AllowDecorate
        {
            get
            {
                return allowDecorate;
            }
            set
            {
                allowDecorate = value;
                Refresh();
            }
        }

        public void ClearDecorators()
        {
            decorators.Clear();
        }

        public IList<Rect> GetAllDecoratorBounds()
        {
            IList<Rect> result = new List<Rect>();
            // These are the Rects last assigned to each decorator, which Draw refreshes only for
            // visible decorators while decorating is allowed.
            result = decorators.Values.Select(dec => dec.Rect).ToList();
            return result;
        }
    }
}
