using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coin counter in the top bar; the static instance is the last one that ran Awake.
/// </summary>
public class TopMoney : MonoBehaviour
{
    public static TopMoney instance;

    [Header("金钱图标")]
    public GameObject moneyIcon;

    [Header("钱的数量")]
    public Text moneyNum;

    [Header("钱动画")]
    public Animator moneyAnim;
    // 当前显示的金钱
    private double _moneyNum;

    // 文本增加动画
    private Sequence mMoneySequence;

    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        _moneyNum = AppData.instance.moneyNum;
        RefreshMoney();
        // Opening the top bar also marks the game as running, which the step countdown checks.
        Singleton<DynamicData>.Instance.inGame = true;
        // Shifts the Top panel's upper edge down by the screen area above the safe area, so it
        // avoids notches. It requires a child named Top that is a RectTransform.
        RectTransform rt = (RectTransform)transform.Find("Top");
        rt.offsetMax = new Vector2(0, -(Screen.height - Screen.safeArea.yMax));
    }

    public void RefreshMoney()
    {
        // Gaps of half a coin or less are written directly; larger gaps count up over 0.4 s. Each
        // call builds a new sequence, killed once it completes, and does not stop the previous one.
        if (Math.Abs(_moneyNum - AppData.instance.moneyNum) > 0.5)
        {
            mMoneySequence = DOTween.Sequence();
            mMoneySequence.SetAutoKill(true);
            mMoneySequence.Append(DOTween.To(value =>
            {
                double dvalue = Math.Floor(value);
                // Tween values are floats, so very large balances lose precision while counting;
                // the final text comes from the stored total.
                moneyNum.text = Mathf.Ceil((float)dvalue).ToString();
            }, (float)_moneyNum, (float)AppData.instance.moneyNum, 0.4f));
            mMoneySequence.OnComplete(() => {
                _moneyNum = AppData.instance.moneyNum;
                moneyNum.text = ((int)AppData.instance.moneyNum).ToString();
            });
        } else {
            moneyNum.text = ((int)AppData.instance.moneyNum).ToString();
        }
        //购买界面刷新
        if(MainLayer.instance != null && MainLayer.instance.gameObject.activeInHierarchy)
        {
            MainLayer.instance.HeroItemInit();
        }
    }

    private void Update()
    {
        
    }
}
