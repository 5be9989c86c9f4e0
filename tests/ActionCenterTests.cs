/*
 * Tests ActionCenter's keyed listeners: plain sends, typed sends and result sends, and explicit
 * removal. They also check that a listener is dropped once its owner GameObject is destroyed and a
 * frame has run, and what happens when listeners change the list while a Send is running. Each
 * test first resets the engine and re-initialises the ActionCenter singleton, because both hold
 * static state.
 */
using UnityActionCenter;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Puts this class in the shared "Engine" collection, so it never runs alongside other tests
    /// that use the same static engine.
    /// </summary>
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
            // Destroy only takes effect once the frame has run, so the Send(5) after it reaches no
            // listener and got stays at the 2 from the first send.
            Object.Destroy(dying);
            EngineHost.Frame(0.02f);
            ActionCenter.I.Send("n", 5);
            Assert.Equal(2, got);

            ActionCenter.I.AddResultListener<int, int>("sq", owner, v => v * v);
            // The result listener squares its argument, so sending 7 returns 49.
            Assert.Equal(49, ActionCenter.I.SendResult<int, int>("sq", 7));
        }

        [Fact]
        public void AListenerMayRemoveItselfOrAddAnotherWhileSendRuns()
        {
            EngineHost.Reset();
            ActionCenter.I.Init();
            var owner = new GameObject("owner");
            int once = 0, other = 0, added = 0;
            UnityEngine.Events.UnityAction self = null;
            self = () => { once++; ActionCenter.I.RemoveListener("k", self); };
            ActionCenter.I.AddListener("k", owner, self);
            ActionCenter.I.AddListener("k", owner, () => other++);
            ActionCenter.I.Send("k");
            ActionCenter.I.Send("k");
            // The first Send calls self (once = 1), which removes itself, and also calls the other
            // listener. The second Send reaches only the other listener, so other ends at 2.
            Assert.Equal(1, once);
            Assert.Equal(2, other);

            // each Send adds a listener, which the next Send reaches
            ActionCenter.I.AddListener<int>("n", owner, v => ActionCenter.I.AddListener<int>("n", owner, w => added += w));
            // Send(3) only adds a listener, so 3 is never counted. Send(4) reaches that listener
            // (adding 4) but not the one it adds in turn, so added is 4. This shows a listener
            // added during a Send is not called by that same Send.
            ActionCenter.I.Send("n", 3);
            ActionCenter.I.Send("n", 4);
            Assert.Equal(4, added);
        }
    }
}
