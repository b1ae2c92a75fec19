using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 4: the list view shows the entities of a type of the open project.</summary>
    public class ViewTests
    {
        [Fact]
        public void ListViewShowsTheProjectsDevices()
        {
            string[] arrResult = Host.Run(ListDevices);
            Assert.Equal(new[] { "True", "Device1|Device1|Area value", "Device2|Device2|Area1 value" }, arrResult);
        }

        private static string[] ListDevices(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            ListViewControl objList = new ListViewControl();
            objList.Connect(objHost.Infrastructure, string.Empty, "List", "Name,Value", "3");
            objList.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            bool bLoaded = objList.Initialize();
            ListView objView = objList.Controls.OfType<ListView>().First();
            return new[] { bLoaded.ToString() }.Concat(objView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()))).ToArray();
        }
    }
}
