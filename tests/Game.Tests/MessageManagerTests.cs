using Events;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MessageManagerTests
    {
        /// <summary>
        /// The host's calls reach only the listeners whose parameters fit the arguments' types (a map number
        /// goes to the int listeners of the theme cards, not to a string listener of the same name).
        /// </summary>
        [Fact]
        public void BroadcastReachesTheListenersOfTheArgumentsTypes()
        {
            EngineHost.Reset();
            MessageManager messages = new GameObject("MessageManager").AddComponent<MessageManager>();
            int map = 0;
            string text = null;
            messages.AddListener<int>("StartBreakThroughGame", m => map = m);
            messages.AddListener<string>("StartBreakThroughGame", t => text = t);
            messages.Broadcast("StartBreakThroughGame", 2);
            Assert.Equal(2, map);
            Assert.Null(text);
        }
    }
}
