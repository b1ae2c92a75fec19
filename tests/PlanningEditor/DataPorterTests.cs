using System;
using System.Text;
using PlanningEditor.FrameworkAdapter;
using Xunit;

namespace Tests.PlanningEditor
{
    /// <summary>
    /// The stored background value "mode|base64" the migration turns back into the editor's image
    /// bytes: a picture (mode 1) gets the one-byte 'o' header, a DXF drawing keeps its bytes.
    /// </summary>
    public class DataPorterTests
    {
        [Fact]
        public void PictureBackgroundGetsImageHeader()
        {
            string stored = "1|" + Convert.ToBase64String(Encoding.ASCII.GetBytes("JPG"));

            byte[] bytes = DataPorter.ConvertStringDataToByteArray(stored);

            Assert.Equal("oJPG", Encoding.ASCII.GetString(bytes));
        }

        [Fact]
        public void DxfBackgroundKeepsItsBytes()
        {
            string stored = "0|" + Convert.ToBase64String(Encoding.ASCII.GetBytes("DXF"));

            Assert.Equal("DXF", Encoding.ASCII.GetString(DataPorter.ConvertStringDataToByteArray(stored)));
        }

        [Theory]
        [InlineData("")]
        [InlineData("1")]
        [InlineData("1|QQ==|x")]
        public void MalformedValueGivesNoBytes(string stored)
        {
            Assert.Null(DataPorter.ConvertStringDataToByteArray(stored));
        }
    }
}
