// Stand-in for DOTween's UI module: tweens on Image and CanvasGroup.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(target, () => target.alpha, x => target.alpha = x,
                TweenMath.Lerp, endValue, duration));
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<Color>(target, () => target.color, x => target.color = x,
                TweenMath.Lerp, endValue, duration));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Add(new ValueTweener<float>(target, () => target.fillAmount, x => target.fillAmount = x,
                TweenMath.Lerp, endValue, duration));
        }
    }
}
