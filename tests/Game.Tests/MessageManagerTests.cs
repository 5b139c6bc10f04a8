using System;
using Commons;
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

        private static MessageManager NewManager()
        {
            EngineHost.Reset();
            return new GameObject("MessageManager").AddComponent<MessageManager>();
        }

        /// <summary>
        /// A broadcast goes on to the later listeners past one whose parameters its arguments (one int, or a
        /// null) don't fill, and past one that adds a listener to the same event.
        /// </summary>
        [Fact]
        public void BroadcastGoesOnPastUnfilledListenersAndOnesThatAddListeners()
        {
            MessageManager messages = NewManager();
            int map = 0;
            int calls = 0;
            messages.AddListener<int, int>("StartRacingGame", (a, b) => { });
            messages.AddListener<int>("StartRacingGame", m =>
            {
                map = m;
                messages.AddListener<string>("StartRacingGame", t => { });
            });
            messages.AddListener("StartRacingGame", objs => calls++);
            messages.Broadcast("StartRacingGame", 3);
            messages.Broadcast("StartRacingGame", (object)null);
            Assert.Equal(3, map);
            Assert.Equal(2, calls);
        }

        /// <summary>
        /// Two listeners of different types removed in one frame are both gone a frame later.
        /// </summary>
        [Fact]
        public void RemovalsInOneFrameEachTakeTheirOwnListener()
        {
            MessageManager messages = NewManager();
            int map = 0;
            string text = null;
            MessageManager.Callback<int> onMap = m => map = m;
            MessageManager.Callback<string> onText = t => text = t;
            messages.AddListener("StartBreakThroughGame", onMap);
            messages.AddListener("StartBreakThroughGame", onText);
            messages.RemoveListener("StartBreakThroughGame", onMap);
            messages.RemoveListener("StartBreakThroughGame", onText);
            for (int i = 0; i < 5; i++)
            {
                EngineHost.Step();
            }
            messages.Broadcast("StartBreakThroughGame", 2);
            messages.Broadcast("StartBreakThroughGame", "2");
            Assert.Equal(0, map);
            Assert.Null(text);
            Assert.Empty(messages.eventDic["StartBreakThroughGame"]);
        }

        /// <summary>
        /// A delayed call, such as a pending removal, no longer counts once its behaviour is inactive.
        /// </summary>
        [Fact]
        public void ADelayedCallEndsWhenItsBehaviourIsDeactivated()
        {
            MessageManager messages = NewManager();
            Action call = () => { };
            messages.WaitFrame(call);
            Assert.True(messages.IsInvoking(call));
            messages.gameObject.SetActive(false);
            Assert.False(messages.IsInvoking(call));
        }
    }
}
