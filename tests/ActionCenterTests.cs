using UnityActionCenter;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class ActionCenterTests
    {
        [Fact]
        public void ListenersAreCalledRemovedAndDroppedWithTheirOwner()
        {
            EngineHost.Reset();
            ActionCenter.I.Init();
            var owner = new GameObject("owner");
            int calls = 0;
            UnityEngine.Events.UnityAction listener = () => calls++;
            ActionCenter.I.AddListener("k", owner, listener);
            ActionCenter.I.Send("k");
            Assert.Equal(1, calls);

            ActionCenter.I.RemoveListener("k", listener);
            ActionCenter.I.Send("k");
            Assert.Equal(1, calls);

            int got = 0;
            var dying = new GameObject("dying");
            ActionCenter.I.AddListener<int>("n", dying, v => got += v);
            ActionCenter.I.Send("n", 2);
            Object.Destroy(dying);
            EngineHost.Frame(0.02f);
            ActionCenter.I.Send("n", 5);
            Assert.Equal(2, got);

            ActionCenter.I.AddResultListener<int, int>("sq", owner, v => v * v);
            Assert.Equal(49, ActionCenter.I.SendResult<int, int>("sq", 7));
        }
    }
}
