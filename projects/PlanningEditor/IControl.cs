namespace PlanningEditor
{
    /// <summary>
    /// The parts of the planning editor (toolbar, status bar, rulers, bird's eye view, north arrow)
    /// that the handler shows, hides and tears down.
    /// </summary>
    public interface IControl
    {
        void Show();

        void Hide();

        void Uninitialize();
    }
}
