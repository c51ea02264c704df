using Connector;
using Xunit;

namespace IxriLia.Tests
{
    public class ConnectorTests
    {
        [Fact]
        public void StateChangeArgumentsReachSubscriberInOrder()
        {
            ConnectorStateChangedEventArgs seen = null;
            System.EventHandler<ConnectorStateChangedEventArgs> handler = (s, e) => seen = e;

            handler(null, new ConnectorStateChangedEventArgs(ConnectorState.Connecting, ConnectorState.Connected));

            Assert.Equal(ConnectorState.Connecting, seen.OldState);
            Assert.Equal(ConnectorState.Connected, seen.NewState);
        }
    }
}
