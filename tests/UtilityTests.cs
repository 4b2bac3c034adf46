using Utility;
using Xunit;

namespace Tests
{
    public class UtilityTests
    {
        [Fact]
        public void Natural()
        {
            Assert.True(Util.CompareNameDelegate("P2-9", "P2-10") < 0);
        }
    }
}
