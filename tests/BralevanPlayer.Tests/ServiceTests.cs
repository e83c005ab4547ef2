using Bralevan.Player.Data;
using Xunit;

namespace Bralevan.Player.Tests
{
    public class ServiceTests
    {
        [Fact]
        public void RegisteredEmailOpensTheGateAndAnUnknownOneDoesNot()
        {
            using (Service.Start())
            {
                WindowTests.Run((form, handler, player) =>
                {
                    Assert.False(Service.Register(handler, "stranger@example.org"));
                    Assert.Equal(0, handler.UserId);
                    Assert.True(Service.Register(handler, Service.RegisteredEmail));
                    Assert.Equal(1001, handler.UserId);
                });
            }
        }
    }
}
