using UnityEngine;

namespace JalveTia.Comp
{
    /// <summary>
    /// Awake reaches FirstInited and Start reaches SecondInited; DoInit can reach either earlier
    /// (a pool's new unit gets SecondInited at once). Each step runs once, in order.
    /// </summary>
    public abstract class BaseBehavior : AbstractBehavior
    {
        private InitState m_initState = InitState.NothingInited;

        protected override void Awake()
        {
            DoInit(InitState.FirstInited);
        }

        protected override void Start()
        {
            DoInit(InitState.SecondInited);
        }

        protected override void Update()
        {
            OnUpdate();
        }

        public void DoInit(InitState state)
        {
            if (m_initState < InitState.FirstInited && state >= InitState.FirstInited)
            {
                m_initState = InitState.FirstInited;
                OnInitFirst();
            }
            if (m_initState < InitState.SecondInited && state >= InitState.SecondInited)
            {
                m_initState = InitState.SecondInited;
                OnInitSecond();
            }
        }

        protected abstract void OnInitFirst();

        protected abstract void OnInitSecond();

        protected abstract void OnUpdate();
    }
}
