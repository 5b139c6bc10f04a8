using UnityEngine;

#pragma warning disable 1591
namespace DG.Tweening
{
    /// <summary>
    /// Every wait here also ends when the tween is killed, because each check starts with t.active.
    /// </summary>
    public static class DOTweenCYInstruction
    {
        /// <summary>Waits until the tween is killed or complete</summary>
        public class WaitForCompletion : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active && !t.IsComplete(); }
            }

            public WaitForCompletion(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>Waits until the tween is killed or rewinded</summary>
        public class WaitForRewind : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                // Before the first play this always waits. After that, waiting ends once position
                // is 0; the loop factor is at least 1, so it cannot make the product 0.
                get { return t.active && (!t.playedOnce || t.position * (t.CompletedLoops() + 1) > 0); }
            }

            public WaitForRewind(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>Waits until the tween is killed</summary>
        public class WaitForKill : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active; }
            }

            public WaitForKill(Tween tween)
            {
                t = tween;
            }
        }

        /// <summary>Waits until the tween has elapsed the given loops</summary>
        public class WaitForElapsedLoops : CustomYieldInstruction
        {
            readonly Tween t;
            readonly int elapsedLoops;

            public override bool keepWaiting
            {
                // Counts completed loops only; elapsedLoops = 2 stops after the second loop ends,
                // and zero or less never waits.
                get { return t.active && t.CompletedLoops() < elapsedLoops; }
            }

            public WaitForElapsedLoops(Tween tween, int elapsedLoops)
            {
                t = tween;
                this.elapsedLoops = elapsedLoops;
            }
        }

        /// <summary>Waits until the tween has reached the given position (completed loops included)</summary>
        public class WaitForPosition : CustomYieldInstruction
        {
            readonly Tween t;
            readonly float position;

            public override bool keepWaiting
            {
                // Position within the loop is scaled by completed loops plus one: position 0.5
                // with 2 loops done gives 1.5.
                get { return t.active && t.position * (t.CompletedLoops() + 1) < position; }
            }

            public WaitForPosition(Tween tween, float position)
            {
                t = tween;
                this.position = position;
            }
        }

        /// <summary>Waits until the tween is started (meaning until it's activated AND has passed its delay, if any)</summary>
        public class WaitForStart : CustomYieldInstruction
        {
            readonly Tween t;

            public override bool keepWaiting
            {
                get { return t.active && !t.playedOnce; }
            }

            public WaitForStart(Tween tween)
            {
                t = tween;
            }
        }
    }
}
#pragma warning restore 1591
