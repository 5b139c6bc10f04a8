using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 特效. A damage number shows its amount in numText when the template has one.
/// </summary>
public class EfItem : Pooled_BehaviorUnit
{
    [Header("数值")]
    public Text numText;

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {

    }

    protected override void OnUpdate()
    {

    }

    public void Init(int _num, bool _add)
    {
        if (numText != null)
        {
            numText.text = (_add ? "+" : "-") + _num;
        }
    }
}
