/*
 * Dialog that shows a fixed money amount and closes itself with an exit animation when one of its
 * buttons is pressed. Buttons route by name through BtnClickList, which plays a click sound and
 * starts OutHide. OutHide waits, plays "CenterOut", and hides the dialog once the animation
 * listener reports that it finished.
 */
using System.Collections;
using Events;
using UnityEngine;
using UnityEngine.UI;
using Enums;

    /// <summary>
    /// 添加金钱界面
    /// </summary>
public class AddMoneyDlg : BaseDlg
{

    [Header("获得的钱的数量")]
    int moneyNum = 100;
    [Header("进出场动画")]
    public Animation anim;
    [Header("金钱文本")]
    public Text moneyText;
    [Header("生成钱的点")]
    public Transform point;
    public override void OnShow(object obj)
    {
        moneyText.text = moneyNum.ToString();
        base.OnShow(obj);
  

    }

 


    public void BtnClickList(Button btn)
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.UIBtn);
        // Names other than these two only play the sound.
        switch (btn.name)
        {
            case "GetBtn":
                StartCoroutine(OutHide(1));
            break;

            case "CloseBtn":
                StartCoroutine(OutHide(0));
            break;
        }
    }


    IEnumerator OutHide(int _time)
    {

        yield return new WaitForSeconds(_time);
        anim.Play("CenterOut");
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "CenterOut", () =>
        {
            MonoSingleton<UIManager>.instance.HideDlg<AddMoneyDlg>();
        }));

    }

   
}
