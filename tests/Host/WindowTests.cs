using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 5: editor windows of the main frame tiled and cascaded.</summary>
    public class WindowTests
    {
        [Fact]
        public void WindowsAreTiledSideBySideAndCascaded()
        {
            string[] arrResult = Host.Run(TileAndCascade);
            // A second window of the same name is numbered.
            Assert.Equal(new[] { "Plant", "Plant[1]" }, arrResult.Take(2).ToArray());
            Assert.Equal("side by side", arrResult[2]);
            Assert.Equal("cascaded", arrResult[3]);
        }

        private static string[] TileAndCascade(HostRunner objHost)
        {
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            CustomWindow objFirst = new CustomWindow { Text = "Plant" };
            CustomWindow objSecond = new CustomWindow { Text = "Plant" };
            objHost.MainFrame.SetMainFrameMDIChild(objFirst);
            objHost.MainFrame.SetMainFrameMDIChild(objSecond);
            objFirst.Show();
            objSecond.Show();
            Application.DoEvents();
            objHost.MainFrame.TileVertically();
            Application.DoEvents();
            string strTiled = objFirst.Top == objSecond.Top && objFirst.Left != objSecond.Left ? "side by side" : objFirst.Bounds + " " + objSecond.Bounds;
            objHost.MainFrame.Cascade();
            Application.DoEvents();
            string strCascaded = objFirst.Top != objSecond.Top && objFirst.Left != objSecond.Left ? "cascaded" : objFirst.Bounds + " " + objSecond.Bounds;
            return new[] { objFirst.Text, objSecond.Text, strTiled, strCascaded };
        }
    }
}
