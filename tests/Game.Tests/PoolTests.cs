/*
 * Checks two pieces of pooling support. UIPool hands out copies of a template through a Pool_Comp
 * found under "Pool_Tip", and returned copies wait under an Idle child to be reused before any new
 * clone is made. BaseBehavior runs each init step once before its per-frame updates. Each test
 * starts with EngineHost.Reset so objects from earlier tests don't carry over.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PoolTests
    {
        [Fact]
        public void TakeRestoreAndTakeAgainReusesTheUnit()
        {
            EngineHost.Reset();
            GameObject template = new GameObject("Tip");
            template.AddComponent<UIPoolItem>();
            UIPool uiPool = new GameObject("UIPool").AddComponent<UIPool>();
            // Adding the component sets UIPool.instance at once, so CreateItem can be called
            // without stepping a frame.
            Assert.Same(uiPool, UIPool.instance);
            uiPool.itemPrefab = new List<GameObject> { template };
            // The list starts empty and RestoreAll empties it again, as the check after the
            // restore shows.
            uiPool.itemList = new List<UIPoolItem>();
            Transform target = new GameObject("Target").transform;

            GameObject first = uiPool.CreateItem(0, target);
            Pool_Comp pool = Singletons.Get<Pool_Comp>("Pool_Tip");
            Transform work = pool.transform.Find("Work");
            Transform idle = pool.transform.Find("Idle");
            Assert.NotSame(template, first);
            // Clone names carry a running index. The first copy is _0, taking it back from Idle
            // uses no index, and the next fresh clone is _1.
            Assert.Equal("Tip(Clone)_0", first.name);
            // The pool object hangs under the UIPool's own transform, and the taken unit goes
            // under the given target.
            Assert.Same(uiPool.transform, pool.transform.parent);
            Assert.Same(target, first.transform.parent);
            Assert.True(first.activeSelf);
            Assert.Equal(Pool_Type.Work, first.GetComponent<UIPoolItem>().state().InPool);

            uiPool.RestoreAll();
            Assert.Empty(uiPool.itemList);
            Assert.Same(idle, first.transform.parent);
            Assert.False(first.activeSelf);
            Assert.Equal(Pool_Type.Idle, first.GetComponent<UIPoolItem>().state().InPool);

            // With no target the unit stays under the pool's Work child, as the next checks show.
            GameObject again = uiPool.CreateItem(0);
            Assert.Same(first, again);
            Assert.Same(work, again.transform.parent);
            Assert.True(again.activeSelf);

            // The one unit is out, so the next take makes a new one.
            GameObject second = uiPool.CreateItem(0);
            Assert.NotSame(first, second);
            Assert.Equal("Tip(Clone)_1", second.name);
            Assert.Same(work, second.transform.parent);
        }

        [Fact]
        public void BaseBehaviorRunsEachInitStepOnceThenUpdates()
        {
            EngineHost.Reset();
            CountingBehavior counting = new GameObject("Counting").AddComponent<CountingBehavior>();
            // OnInitFirst has already run as the component was added, but OnInitSecond waits for
            // the first step.
            Assert.Equal(1, counting.first);
            Assert.Equal(0, counting.second);

            EngineHost.Step();
            EngineHost.Step();
            Assert.Equal(1, counting.first);
            Assert.Equal(1, counting.second);
            // The first step runs OnInitSecond and an update, and the second step only updates, so
            // two steps give second=1 and updates=2.
            Assert.Equal(2, counting.updates);

            // A pool's new unit is brought to SecondInited at once; steps already run are skipped.
            GameObject inactive = new GameObject("Inactive");
            inactive.SetActive(false);
            CountingBehavior early = inactive.AddComponent<CountingBehavior>();
            // Forcing SecondInited on an inactive object runs both init steps once. After it is
            // activated, one step adds only an update and no second run of either init.
            early.DoInit(InitState.SecondInited);
            inactive.SetActive(true);
            EngineHost.Step();
            Assert.Equal(1, early.first);
            Assert.Equal(1, early.second);
            Assert.Equal(1, early.updates);
        }

        /// <summary>
        /// Counts each hook call so the test can check how many times the base class invoked it.
        /// </summary>
        public class CountingBehavior : BaseBehavior
        {
            public int first;
            public int second;
            public int updates;

            protected override void OnInitFirst()
            {
                first++;
            }

            protected override void OnInitSecond()
            {
                second++;
            }

            protected override void OnUpdate()
            {
                updates++;
            }
        }
    }
}
