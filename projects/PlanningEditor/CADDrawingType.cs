namespace PlanningEditor
{
    /// <summary>
    /// How a DXF background is brought onto the canvas: as WPF layer geometries (VectorDrawing,
    /// DynamicDXF) or as a JPEG rendered from the chosen layers (ImageDrawing).
    /// </summary>
    public enum CADDrawingType
    {
        VectorDrawing,
        ImageDrawing,
        DynamicDXF
    }
}
