namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// The estimate of the time left that DiagnosticPlugin keeps (objEstimatedTimeRemaining); no
    /// caller reads it.
    /// </summary>
    public class EstimatedTimeRemainingClass
    {
    }
}
