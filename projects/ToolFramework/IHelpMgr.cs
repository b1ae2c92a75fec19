/*
 * Contract for showing help, either generally or at a given index, with getters for per-dialog
 * help indexes and a handler for Windows Forms help requests.
 */
using System.Windows.Forms;

namespace ToolFramework
{
    public interface IHelpMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);

        string GetHelpfilePath();
        
        bool ShowHelp(string strHelpIndex);

        bool ShowHelp();

        void HelpRequestedHandler(object sender, HelpEventArgs args);

        string GetOpenHelpIndex();

        string GetSaveHelpIndex();

        string GetZoomHelpIndex();

        string GetLoginHelpIndex();

        string GetFindHelpIndex();

        string GetNewHelpIndex();
    }
}
