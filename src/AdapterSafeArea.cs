/*
 * Shifts this UI element down on start when the screen has an unsafe area, by that area's height
 * in the element's units plus downNum.
 */
using UnityEngine;
/// <summary>
/// 系统标题栏的适配方案
/// </summary>
public class AdapterSafeArea : MonoBehaviour
{
    private float top;
    public float downNum = 40;//刘海屏的时候往下的长度
    //判断是否是刘海屏
    private string hasNotchAt = "0";
    void Start()
    {
        // Example: a width of 720 on a screen 1080 pixels wide and 2340 high, with a 2220 safe
        // area, gives 720/1080*120 = 80, so y drops by 120.
        top = ((RectTransform)transform).sizeDelta.x / Screen.width *(Screen.height - Screen.safeArea.height);
        Vector2 position = transform.localPosition;
          
        if (top != 0)
        {
            position.y -= (top+ downNum);
            transform.localPosition = position;
            hasNotchAt ="1";
        }
        else
        {
            hasNotchAt ="0";
        }
    }



}
