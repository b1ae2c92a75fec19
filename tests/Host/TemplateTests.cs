/*
 * Reads the Device type built from the entity definitions and clones the template with code 1
 * twice. The test requires that the first clone's area carries that clone's Id as its ParentId,
 * and that the two clones get different Ids.
 */
using System.Linq;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Entity types from the definitions (EDL) and clones of the project template.</summary>
    public class TemplateTests
    {
        [Fact]
        public void TemplateCloneIsAProjectWithItsAreaUnderNewIds()
        {
            string[] arrResult = Host.Run(CloneTemplate);
            Assert.Equal(new[] { "ParentId", "Value", "2", "Area" }, arrResult.Take(4).ToArray());
            Assert.Equal(arrResult[4], arrResult[5]);
            Assert.NotEqual(arrResult[4], arrResult[6]);
        }

        private static string[] CloneTemplate(HostRunner objHost)
        {
            IPluginContainer objContainer = objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer();
            Entity objDevice = objContainer.GetIEntityMgr().GetEntityFromTypeCode(3);
            // The second clone is made with identical arguments only so its Id can be compared
            // with the first.
            Entity objFirst = objContainer.GetITemplateMgr().CloneEntity(1, null, null);
            Entity objSecond = objContainer.GetITemplateMgr().CloneEntity(1, null, null);
            return new[] {
                objDevice.FrameworkPropertyCollection.GetProperty("ParentId").Name, objDevice.PluginPropertyCollection.GetProperty("Value").Name,
                objDevice.GetPropertyValue("ParentTypeCode"), objFirst.EntityCollection[0].Name,
                objFirst.GetPropertyValue("Id"), objFirst.EntityCollection[0].GetPropertyValue("ParentId"), objSecond.GetPropertyValue("Id") };
        }
    }
}
