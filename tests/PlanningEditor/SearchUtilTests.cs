using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Moq;
using ToolFramework;
using Xunit;

namespace Tests.PlanningEditor
{
    /// <summary>
    /// The plan editor's search (toolbar box, PlanningEditorAdaptor.Search, ICanvas.Search) finds
    /// the plan's entities through SearchUtil before the canvas locates them; the options the
    /// editor passes are the ones searched with here.
    /// </summary>
    public class SearchUtilTests
    {
        private static Entity MakeEntity(string strType, string strId, string strName)
        {
            Entity objEntity = new Entity();
            objEntity.FrameworkPropertyCollection.Add(new Property { Name = "EntityType", Value = strType });
            objEntity.FrameworkPropertyCollection.Add(new Property { Name = "Id", Value = strId });
            objEntity.FrameworkPropertyCollection.Add(new Property { Name = "Name", Value = strName });
            return objEntity;
        }

        private static SearchUtil MakeSearchUtil()
        {
            Mock<IRuleMgr> mockRules = new Mock<IRuleMgr>();
            Mock<IPluginContainer> mockContainer = new Mock<IPluginContainer>();
            mockContainer.Setup(m => m.GetIRulesMgr()).Returns(mockRules.Object);
            Mock<IPluginMgr> mockPlugins = new Mock<IPluginMgr>();
            mockPlugins.Setup(m => m.GetIPluginContainer()).Returns(mockContainer.Object);
            Mock<IToolInfrastructure> mockInfrastructure = new Mock<IToolInfrastructure>();
            mockInfrastructure.Setup(m => m.GetIPluginMgr()).Returns(mockPlugins.Object);
            mockInfrastructure.Setup(m => m.GetIExceptionMgr()).Returns(new Mock<IExceptionMgr>().Object);
            return new SearchUtil(mockInfrastructure.Object, new Mock<ResourceManager>().Object, "PlanView");
        }

        private static Entity MakePlan()
        {
            Entity objPlan = MakeEntity("Plan", "P", "Floor 1");
            objPlan.EntityCollection.Add(MakeEntity("Device", "D1", "Gateway"));
            objPlan.EntityCollection.Add(MakeEntity("Device", "D2", "gateway 2"));
            objPlan.EntityCollection.Add(MakeEntity("Zone", "Z1", "Gateway"));
            return objPlan;
        }

        // The editor's own search (whole word on): the whole name, ignoring case, of the chosen type.
        [Fact]
        public void Toolbar_search_finds_the_whole_name_of_the_chosen_type()
        {
            IList<string> lstIds = MakeSearchUtil().Search("GATEWAY", "Device", MakePlan());

            Assert.Equal(new[] { "D1" }, lstIds);
        }

        // The suggestions (whole word off) take the text as the start of a name, '*' and '?' as wild cards.
        [Fact]
        public void Suggestions_match_the_start_of_names()
        {
            SearchUtil objSearch = MakeSearchUtil();
            objSearch.AllowWholeWord = false;

            Assert.Equal(new[] { "D1", "D2" }, objSearch.Search("gate", "Device", MakePlan()));
            Assert.Equal(new[] { "D2" }, objSearch.Search("g*2", "Device", MakePlan()));
        }

        // ICanvas.Search and PlanningEditorAdaptor.Search pass CaseSensetiveWholeWord (the canvas
        // default) or CaseInsensitive; a search with either finds what it names.
        [Fact]
        public void Canvas_search_options_find_entities()
        {
            SearchUtil objSearch = MakeSearchUtil();
            Entity objPlan = MakePlan();

            List<string> lstWhole = objSearch.Search("Gateway", "Device", objPlan, SearchOption.CaseSensetiveWholeWord).Select(e => e.GetPropertyValue("Id")).ToList();
            List<string> lstWholeOtherCase = objSearch.Search("GATEWAY", "Device", objPlan, SearchOption.CaseSensetiveWholeWord).Select(e => e.GetPropertyValue("Id")).ToList();
            List<string> lstAnyCase = objSearch.Search("GATEWAY", "Device", objPlan, SearchOption.CaseInsensitive).Select(e => e.GetPropertyValue("Id")).ToList();

            Assert.Equal(new[] { "D1" }, lstWhole);
            Assert.Empty(lstWholeOtherCase);
            Assert.Equal(new[] { "D1", "D2" }, lstAnyCase);
        }
    }
}
