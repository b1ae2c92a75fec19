using Xunit;
namespace Tests.PreComm
{
    public class TmpDebug
    {
        [Fact]
        public void Run()
        {
            Assert.True(false, string.Join("\n", PreCommProgram.Run(PreCommTests.OpenFromTheStartDbg)));
        }
    }
}
