/*
 * Defines the sealed argument types that canvas events pass to their handlers. They carry shape
 * tokens for selection changes and deletions, a location for locating a shape, and a property name
 * and value for property changes. Every value is set in the constructor behind a private setter,
 * except the Handled flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows;
using PlanningEditor.DrawLib.Shapes;

#endregion

namespace PlanningEditor.DrawLib.Globals
{
    public sealed class SelectionContextChangedEventArgs : EventArgs
    {
        public SelectionContextChangedEventArgs(IEnumerable<string> shapeTokens)
        {
            this.ShapeTokens = shapeTokens;
        }

        public IEnumerable<string> ShapeTokens { get; private set; }

        /// <summary>
        /// The only settable member in these types; it lets a handler mark the selection change as
        /// dealt with.
        /// </summary>
        public bool Handled {get;set;}
    };

    public sealed class LocateShapeEventArgs : EventArgs
    {
        public LocateShapeEventArgs(Point location)
        {
            this.Location = location;
        }

        public Point Location { get; private set; }
    };

    public sealed class CanvasPropertyChangedEventArgs : EventArgs
    {
        public CanvasPropertyChangedEventArgs(
            bool isCanvasProperty,            
            string propertyName,
            object propertyValue,
            IEnumerable<string> shapeTokens)
        {
            this.IsCanvasProperty = isCanvasProperty;
            this.PropertyName = propertyName;
            this.PropertyValue = propertyValue;
            this.ShapeTokens = shapeTokens;
        }

        public bool IsCanvasProperty { get; private set; }
        public string PropertyName { get; private set; }
        public object PropertyValue { get; private set; }
        /// <summary>
        /// Stores the sequence as given, so a lazily built sequence is evaluated only when a
        /// handler enumerates it.
        /// </summary>
        public IEnumerable<string> ShapeTokens { get; private set; }
    };

    public sealed class ShapeDeletedEventArgs : EventArgs
    {
        public ShapeDeletedEventArgs(IEnumerable<string> shapeTokens)
        {
            this.ShapeTokens = shapeTokens;
        }
        public IEnumerable<string> ShapeTokens { get;private set; }
        
    }
}
