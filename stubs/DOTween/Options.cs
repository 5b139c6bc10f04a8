// Stand-in for DOTween's DG.Tweening.Plugins.Options: per-tween settings of vector tweens.
namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions
    {
        /// <summary>Round every value to whole numbers.</summary>
        public bool snapping;
    }
}
