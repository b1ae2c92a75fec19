/*
 * Contract for a graphical view offering zoom, placed text, and notices when a simulation starts
 * or completes.
 */
namespace ToolFramework
{
    using System.Drawing;

    public interface IGraphicalEditor : IView, IMgr, ILocalizable, IHandler
    {
        bool DisplayText(string strText, Font objFont, Color objColor, enmDisplayLocation enmLocation);

        void ZoomIn();

        void ZoomOut();

        void Zoom(int iZoomFactor);

        void SimulationCompleted();

        void SimulationStarted();
    }
}
