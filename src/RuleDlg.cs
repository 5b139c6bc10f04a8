/*
 * Rules popup that grows its center panel in from zero scale on show and shrinks it out on close,
 * then hides and runs an optional callback passed as the show argument.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RuleDlg : BaseDlg
{
    private System.Action callback;

    [SerializeField] private Transform center;
    [SerializeField] private ScrollRect _scrollRect;

    public override void OnShow(object obj)
    {
        base.OnShow(obj);
        this.gameObject.SetActive(true);
        center.localScale = Vector3.zero;
        // Scrolling stays locked until the open tween finishes.
        _scrollRect.vertical = false;
        center.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _scrollRect.vertical = true;
        });

        if (obj != null)
        {
            // obj must be a System.Action; any other non-null type throws on this cast.
            callback = (System.Action)obj;
        }
    }

    public void OnClick()
    {
        // Stops the opening tween first so the two scale tweens do not run together; the killed
        // tween's OnComplete never runs, and the next OnShow unlocks scrolling again.
        center.DOKill();
        center.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).OnComplete(()=> 
        {
            OnHide();
            callback?.Invoke();
            // Cleared so that a later show without an argument does not run it again.
            callback = null;
        });
    }
}
