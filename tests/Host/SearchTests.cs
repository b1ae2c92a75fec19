/*
 * Exercises Locate and the search filter against projects built from the test rule files. Locate
 * and EditFind go through menu codes on the host. EditFind arms a timer before clicking Find,
 * because the click returns only once the dialog has closed; the timer's tick reads the open
 * dialog and presses Cancel. NoSearchFilterRule and Rules call the rules manager and the dialog
 * directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Locate through the main frame's windows, and the search filter dialog.</summary>
    public class SearchTests
    {
        [Fact]
        public void LocateSelectsTheEntityInTheOpenListView()
        {
            // Only Device2, the tree's selection, may be selected in the Devices list.
            Assert.Equal(new[] { "Device2" }, Host.Run(Locate));
        }

        [Fact]
        public void EditFindOpensTheSearchFilterOnTheMatchingPropertiesOfTheChosenEntity()
        {
            // The search filter rule (HostTest.rdl) starts at the areas; wildcards are the dialog's, a bracket is a plain character.
            Assert.Equal(new[] { "Device1", "Value", "", "closed" }, Host.Run(EditFind));
        }

        [Fact]
        public void WithoutOneSearchFilterRuleTheSearchFilterIsNotInitialized()
        {
            // Its load would read the rule's start type.
            Assert.Equal(new[] { "False" }, Host.Run(NoSearchFilterRule));
        }

        [Fact]
        public void RuleFilesGiveTheEditorRulesAndThePlanningEditorRuleNamesItsAdaptor()
        {
            // HostTest.rdl's rule with a type code "two" is left out; the planning editor's rule (WirelessPlugin.rdl) names a type in a DLL beside the program.
            Assert.Equal(new[] { "5", "Graphical", "AllowSearch,AllowZoom", "False", "ToolFramework.PlanningEditorAdaptor" }, Host.Run(Rules));
        }

        private static string[] Locate(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            ViewTests.OpenNewProject(objHost, "Plant");
            objHost.Select("Device2");
            objHost.Click(Constants.MENU_CODE_LOCATE);
            ListView objView = ((Control)objHost.MainFrame.GetIDocumentMgr().GetListViewControl("Devices")).Controls.OfType<ListView>().Single();
            // Returns the text of every selected item, so a second selection would fail the
            // one-element expectation.
            return objView.Items.Cast<ListViewItem>().Where(i => i.Selected).Select(i => i.Text).ToArray();
        }

        private static string[] EditFind(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            string[] arrResult = new string[4];
            // This is the Windows Forms timer, so its ticks run on the UI thread inside the
            // dialog's message loop.
            Timer objTimer = new Timer { Interval = 100 };
            objTimer.Tick += delegate
            {
                Form objDialog = Application.OpenForms.OfType<SearchFilter>().FirstOrDefault();
                // Ticks before the dialog appears do nothing. The first tick that finds it stops
                // the timer, so the body runs once.
                if (objDialog == null) return;
                objTimer.Stop();
                TextBox objText = (TextBox)objDialog.Controls.Find("txtPropertySearchString", true)[0];
                ListBox objProperties = (ListBox)objDialog.Controls.Find("lsbProperties", true)[0];
                // Entry 0 is the child entity combo's text as the dialog opens.
                arrResult[0] = ((ComboBox)objDialog.Controls.Find("cmbChildEntityType", true)[0]).Text;
                // Choosing an area lists its device's properties again with the text typed.
                ComboBox objAreas = (ComboBox)objDialog.Controls.Find("cmbEntitytype", true)[0];
                // The dialog's wildcard lets "V*e" match Value.
                objText.Text = "V*e";
                objAreas.SelectedIndex = 1;
                arrResult[1] = string.Join(",", objProperties.Items.Cast<string>().ToArray());
                // With the bracket taken literally, "Val(" matches nothing and the list ends up
                // empty.
                objText.Text = "Val(";
                objAreas.SelectedIndex = 0;
                arrResult[2] = string.Join(",", objProperties.Items.Cast<string>().ToArray());
                ((Button)objDialog.Controls.Find("btnCancel", true)[0]).PerformClick();
            };
            objTimer.Start();
            objHost.Click(Constants.MENU_CODE_FIND);
            // Evaluated after Click returns; "closed" shows that Cancel ended the dialog.
            arrResult[3] = Application.OpenForms.OfType<SearchFilter>().Any() ? "open" : "closed";
            return arrResult;
        }

        private static string[] NoSearchFilterRule(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            // An empty rule is added beside the one from the rule file, so the list no longer
            // holds exactly one rule.
            objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr().GetSearchFilterRules().Add(new SearchFilterRules());
            using (SearchFilter objDialog = new SearchFilter())
            {
                objDialog.Connect(objHost.Infrastructure);
                objDialog.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
                return new[] { objDialog.Initialize().ToString() };
            }
        }

        private static string[] Rules(HostRunner objHost)
        {
            IRuleMgr objRules = objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            EditorRules objDiagram = new EditorRules();
            // Type code 0, double-clicked in the Diagram view, gives the Graphical editor with
            // AllowSearch,AllowZoom.
            objRules.GetEditorRuleForEntity(0, Constants.STRING_DOUBLE_CLICK, "Diagram", ref objDiagram);
            EditorRules objOther = new EditorRules();
            // The List view has no rule for type 0, so this call returns false.
            bool bOther = objRules.GetEditorRuleForEntity(0, Constants.STRING_DOUBLE_CLICK, "List", ref objOther);
            // The planning editor's rule, as MainFrame.GetBitMap loads it (from the program's folder, where the program starts).
            EditorRules objPlan = new EditorRules();
            objRules.GetEditorRuleForEntity(57, Constants.STRING_DOUBLE_CLICK, "WirelessView", ref objPlan);
            // Loads the DLL named by the rule. GetType with throwOnError false returns null when
            // the name matches no type, and that is reported as "none".
            Type objAdaptor = System.Reflection.Assembly.LoadFrom(objPlan.m_strDllPath).GetType(objPlan.m_strDllNameSpace, false);
            return new[] { objRules.GetEditorRules().Count.ToString(), objDiagram.m_strEditor, objDiagram.m_strFeatures, bOther.ToString(), objAdaptor == null ? "none" : objAdaptor.FullName };
        }
    }
}
