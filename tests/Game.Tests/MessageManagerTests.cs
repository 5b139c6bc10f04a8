using Xunit;

namespace Game.Tests
{
    public class MessageManagerTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.True(true);
        }
    }
}
