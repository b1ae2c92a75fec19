using System.Globalization;
using System.Windows;

namespace PlanningEditor.DrawLib.Globals
{
    public class TextShapeArgs : RectShapeArgs
    {
        public TextShapeArgs(string shapeID)
            : base(shapeID)
        {
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Text; }
        }

        public string Text { get; set; }

        public string FontFamilyName { get; set; }

        public double FontSize { get; set; }

        public FontStyle FontStyle { get; set; }

        public FontWeight FontWeight { get; set; }

        public FontStretch FontStrech { get; set; }

        public FlowDirection FlowDirection { get; set; }

        public CultureInfo CultureInfo { get; set; }

        public bool AllowBorder { get; set; }

        public bool AllowEditText { get; set; }

        protected override void InitializeDefaults()
        {
            base.InitializeDefaults();
            this.Text = string.Empty;
            this.FontFamilyName = "Segoe UI";
            this.FontSize = 12;
            this.FontStyle = FontStyles.Normal;
            this.FontWeight = FontWeights.Normal;
            this.FontStrech = FontStretches.Normal;
            this.FlowDirection = FlowDirection.LeftToRight;
            this.CultureInfo = CultureInfo.InvariantCulture;
            this.AllowEditText = true;
        }
    }
}
