namespace PlanningEditor.DrawLib
{
    // One-property holders whose property name is the name a dash style is saved under
    // (CanvasUtils.GetDashStyleString reads the name of the first property).

    internal class DDash<T>
    {
        public DDash(T dash)
        {
            this.Dash = dash;
        }

        public T Dash { get; private set; }
    }

    internal class DSolid<T>
    {
        public DSolid(T solid)
        {
            this.Solid = solid;
        }

        public T Solid { get; private set; }
    }

    internal class DDashDot<T>
    {
        public DDashDot(T dashDot)
        {
            this.DashDot = dashDot;
        }

        public T DashDot { get; private set; }
    }

    internal class DDashDotDot<T>
    {
        public DDashDotDot(T dashDotDot)
        {
            this.DashDotDot = dashDotDot;
        }

        public T DashDotDot { get; private set; }
    }

    internal class DDot<T>
    {
        public DDot(T dot)
        {
            this.Dot = dot;
        }

        public T Dot { get; private set; }
    }
}
