namespace ToolFramework
{
    /// <summary>
    /// Raised by a TAPI driver when the telephony line reports an event.
    /// </summary>
    public delegate void TapiEventReceivedEventHandler(object sender, System.EventArgs e);
}
