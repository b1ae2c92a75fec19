using System;
using System.Windows;
using System.Windows.Media.Effects;

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Caption adds icon, border and trimming options that the simpler Info label lacks; all flags
    /// default to false.
    /// </summary>
    public class Caption
    {
        public string Text
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public Uri ImageIconSource
        {
            get;
            set;
        }

        public bool ImageIconVisiblity
        {
            get;
            set;
        }

        public bool AllowBorder
        {
            get;
            set;
        }

        public bool TrimDisplayText
        {
            get;
            set;
        }

        public InfoPosition Position
        {
            get;
            set;
        }
    }

    public class Info
    {
        public string Text
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public InfoPosition Position
        {
            get;
            set;
        }
    }
}

namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Common arguments of every shape: the shape is built from them and gives them back through
    /// GetShapeArgs. Subclasses call InitializeDefaults from their own constructors.
    /// </summary>
    public abstract class ShapeArgs
    {
        protected ShapeArgs(string shapeID)
        {
            this.ShapeID = shapeID;
        }

        public string ShapeID { get; private set; }

        public abstract ShapeKind ShapeKind { get; }

        public virtual Point LeftMostPoint { get; set; }

        public bool IsAttached { get; set; }

        public bool IsSelected { get; set; }

        public double ActualScale { get; set; }

        public System.Windows.Input.Cursor Cursor { get; set; }

        public DrawingParams DrawingArgs { get; set; }

        public Caption Caption { get; set; }

        public Info AdditionalInfo { get; set; }

        public bool Visible { get; set; }

        public object ToolTip { get; set; }

        public LockMode LockMode { get; set; }

        public string GroupId { get; set; }

        public bool IsGrouped { get; set; }

        public bool AllowMove { get; set; }

        public bool AllowResize { get; set; }

        /// <summary>
        /// Shows the shape's delete icon, so the user can close it from the canvas.
        /// </summary>
        public bool AllowCloseFromUI { get; set; }

        public System.Windows.Media.Brush SelectionBrush { get; set; }

        public System.Windows.Media.Brush SelectionHandleBrush { get; set; }

        public System.Windows.Media.Brush GroupSelectionBrush { get; set; }

        /// <summary>
        /// A visible, movable and resizable shape at scale 1 with a visible caption and info
        /// label; the selection brushes are the ones a shape uses when none is given.
        /// </summary>
        protected virtual void InitializeDefaults()
        {
            this.ActualScale = 1;
            this.Visible = true;
            this.AllowMove = true;
            this.AllowResize = true;
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            this.DrawingArgs = new DrawingParams();
            this.Caption = new Caption() { Visible = true, Position = InfoPosition.TopLeftBelow, AllowBorder = true };
            this.AdditionalInfo = new Info() { Visible = true, Position = InfoPosition.BottomRightAbove };
            this.LockMode = LockMode.None;
            this.SelectionHandleBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Blue);
            this.SelectionBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke) { Opacity = 0.3 };
            this.GroupSelectionBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.DarkOrange) { Opacity = 0.3 };
        }
    }
}
