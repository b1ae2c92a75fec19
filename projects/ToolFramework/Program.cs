using System;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The tool's entry point: creates the main frame and the infrastructure, which starts the
    /// managers and loads the plug-in named in Config.config; then runs the main frame.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            MainFrame objMainFrame = new MainFrame();
            ToolInfrastructure objToolInfrastructure = new ToolInfrastructure("Config.config");
            objToolInfrastructure.Connect(args, objMainFrame);
            if (objToolInfrastructure.Initialize())
            {
                Application.Run(objMainFrame);
            }
            objToolInfrastructure.Uninitialize();
        }
    }
}
