/*
 * Pins the command port constant to 50000, where the XT endpoint listens.
 */
using Xunit;

namespace XNetMonitor.Tests.LinX
{
    public class LinXCsApiTests
    {
        [Fact]
        public void CommandPortIsTheOneTheXtListensOn()
        {
            Assert.Equal(50000, LinXCsApi.LinXCsApi.LINX_TCP_CMD_PORT);
        }
    }
}
