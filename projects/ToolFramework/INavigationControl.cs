/*
 * Contract for a navigation view; Connect gives it the view XML path, events, features, display
 * property and docking content, the last passed by reference.
 */
namespace ToolFramework
{
    using Honeywell.Aegis.Docking;

    public interface INavigationControl : IView, IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure, string strViewXMLPath, string strEvents, string strFeatures, string strViewName, string strDisplayPropertyForEntities, ref Content objContent, bool blnAutoSize);
    }
}
