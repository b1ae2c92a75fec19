using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 3: Locate through the main frame's windows, and the search filter dialog.</summary>
    public class SearchTests
    {
        [Fact]
        public void LocateSelectsTheEntityInTheOpenListView()
        {
            Assert.Equal(new[] { "Device2" }, Host.Run(Locate));
        }

        [Fact]
        public void SearchFilterListsTheMatchingPropertiesOfTheChosenEntity()
        {
            // Wildcards are the dialog's; a bracket is taken as a plain character.
            Assert.Equal(new[] { "Device1", "Value", "" }, Host.Run(SearchFilterDialog));
        }

        private static string[] Locate(HostRunner objHost)
        {
            Entity objProject = objHost.NewProject("Plant");
            ListViewControl objList = new ListViewControl();
            objList.Connect(objHost.Infrastructure, string.Empty, "List", "Name,Value", "3");
            objList.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objList.Initialize();
            CustomWindow objWindow = new CustomWindow { Text = "Devices" };
            objWindow.Controls.Add(objList);
            objHost.MainFrame.GetIDocumentMgr().AddChildToMainFrame(objWindow, enmFormStyle.Floating);
            EntityEventArgs objSelection = new EntityEventArgs();
            objSelection.EntityOnEvent = objProject.EntityCollection[1].EntityCollection[0];
            objHost.Infrastructure.GetIMemoryMgr().SetSelectContext(objSelection);
            MenuDetails objMenu = new MenuDetails();
            objMenu.MenuCode = Constants.MENU_CODE_LOCATE;
            objHost.MainFrame.DefaultHandler(null, objMenu);
            ListView objView = objList.Controls.OfType<ListView>().First();
            return objView.Items.Cast<ListViewItem>().Where(i => i.Selected).Select(i => i.Text).ToArray();
        }

        private static string[] SearchFilterDialog(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            // One search filter rule: the search starts at the project's areas (type 2).
            SearchFilterRules objRule = new SearchFilterRules();
            objRule.m_intSearchStartEntityTypeCode = 2;
            objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr().GetSearchFilterRules().Add(objRule);
            SearchFilter objDialog = new SearchFilter();
            objDialog.Connect(objHost.Infrastructure);
            objDialog.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objDialog.Initialize();
            TextBox objText = (TextBox)objDialog.Controls.Find("txtPropertySearchString", true)[0];
            ListBox objProperties = (ListBox)objDialog.Controls.Find("lsbProperties", true)[0];
                        objText.Text = "V*e";
            objDialog.Show();
            string strChild = ((ComboBox)objDialog.Controls.Find("cmbChildEntityType", true)[0]).Text;
            string strFound = string.Join(",", objProperties.Items.Cast<string>().ToArray());
            // Choosing the other area lists the properties again with the new text.
            objText.Text = "Val(";
            ((ComboBox)objDialog.Controls.Find("cmbEntitytype", true)[0]).SelectedIndex = 1;
            string strBracket = string.Join(",", objProperties.Items.Cast<string>().ToArray());
            objDialog.Close();
            return new[] { strChild, strFound, strBracket };
        }
    }
}
