/*
 * A toast that shows the "_text" value from its argument and hides itself after showTime Update
 * frames. The timing depends on frame rate: at 60 fps, 70 frames is about 1.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TipDlg : BaseDlg
{
    int goTime;
    int showTime = 70;
    bool goBool = true;
    [Header("文本")]
    public Text mText;
    public override void OnShow(object obj)
    {
        goBool = true;
        // Restarting the count here means each new message gets the full display time.
        goTime = 0;
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        _text = data["_text"].ToString();
        mText.text = _text;
        base.OnShow(obj);
    }
    string _text = "_text";
    void OnEnbale()
    {
        goBool = true;
        goTime = 0;
    }
    void Update()
    {
        CountDown();
    }
    void CountDown()
    {
        if(goBool)
        {
            goTime++;
            if(goTime>=showTime)
            {
                goTime = 0;
                goBool = false;
                UIManager.instance.HideDlg<TipDlg>();
            }
        }
    }
}
