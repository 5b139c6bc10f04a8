/*
 * Shows the tutorial panel for the stage in AppData.teaching and waits for the player to end it.
 * Stage 1 hides the close button, shows the finger animation and ends on an upward swipe through
 * Close. Other stages close with the button through ClickBtn, which in stage 3 also starts the run
 * countdown and enemy movement. Both routes hide the panel via RunDlg.ShowTeach and set
 * PlayerControl.gameStart.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Teach : MonoBehaviour
{
    [Header("教学文本")]
    public Text teachText;
    /// <summary>
    /// Keeps its previous text when teaching is outside 1 to 3.
    /// </summary>
    string str = "";

    [Header("手指动画")]
    public GameObject teachAnim;

    public GameObject closeBtn;

    /// <summary>
    /// Seconds of moving-touch time between swipe samples; timer grows only on frames where the
    /// single touch is moving.
    /// </summary>
    private float offsetTime = 0.05f;

    [Header("滑动距离够了")]
    private bool inputBool;
    private float timer = 0;

    [Header("灵敏度控制")]
    float sensitivity = 0.5f;
    Vector2 firstV2 = Vector2.zero;
    Vector2 secondV2 = Vector2.zero;
    Vector3 touchDeltaPosition = Vector3.zero;
    float drag_X, drag_Y;


    private void OnEnable()
    {
        // Defaults for every stage except 1: close button shown, finger hidden.
        closeBtn.SetActive(true);
        teachAnim.SetActive(false);
        //条件：教学为1
        if (AppData.instance.teaching == 1)
        {
            closeBtn.SetActive(false);
            teachAnim.SetActive(true);
            //中文
            if (AppData.instance.languageType == Enums.LanguageType.Chinese)
            {
                str = "滑屏移动              靠近目标自动攻击";
            }
            else
            {
                str = "Touch swipe screen           Auto attack near the enemy";
            }
        }
        //条件：教学为2
        if (AppData.instance.teaching == 2)
        {
            //中文
            if (AppData.instance.languageType == Enums.LanguageType.Chinese)
            {
                str = "角色靠近敌人检测区域会受伤";
            }
            else
            {
                str = "Entering the enemy's redzone will be attacked";
            }
        }
        //条件：教学为3
        if (AppData.instance.teaching == 3)
        {
            //中文
            if (AppData.instance.languageType == Enums.LanguageType.Chinese)
            {
                str = "击杀敌人同时，注意剩余时间";
            }
            else
            {
                str = "Kill the enemy within time";
            }
        }
        //教学文本
        teachText.text = str;
    }

    private void Update()
    {
        // Swipe input is read only in stage 1.
        if (AppData.instance.teaching == 1)
        {
            InputManager();
        }
    }
    
    /// <summary>
    /// 输入控制
    /// </summary>
    public void InputManager()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // The move hint hides on any moving frame, even before a sample is taken.
                UIManager.instance.HideMoveTips();

                timer += Time.deltaTime;
                if (timer >= offsetTime)
                {
                    timer = 0;
                    // deltaPosition is the movement since the last frame, not since the previous
                    // sample.
                    touchDeltaPosition = Input.GetTouch(0).deltaPosition;
                    drag_X = touchDeltaPosition.x;
                    drag_Y = touchDeltaPosition.y;
                    if (drag_X < -sensitivity && Mathf.Abs(drag_X) > Mathf.Abs(drag_Y))
                    {
                        inputBool = true;
                    }
                    else if (drag_X > sensitivity && Mathf.Abs(drag_X) > Mathf.Abs(drag_Y))
                    {
                        inputBool = true;
                    }
                    else if (drag_Y < -sensitivity && Mathf.Abs(drag_X) < Mathf.Abs(drag_Y))
                    {
                        inputBool = true;

                    }
                    else if (drag_Y > sensitivity && Mathf.Abs(drag_X) < Mathf.Abs(drag_Y))
                    {
                        inputBool = true;
                        // Only an upward swipe that is larger vertically than horizontally ends
                        // the lesson, for example a delta of (0.2, 3). Left, right and down swipes
                        // match their branches but close nothing.
                        Close();
                    }
                    drag_X = 0f;
                    drag_Y = 0f;
                    inputBool = false;
                }

            }
        }
    }


    private void OnGUI()
    {

    }

    /// <summary>
    /// Acts only in stage 1: sets moveDirection 2, starts the game, hides the panel and runs an
    /// attack check at once.
    /// </summary>
    private void Close()
    {
        //条件：帮助界面为1
        if (AppData.instance.teaching == 1)
        {
            //角色朝向前
            PlayerControl.instance.moveDirection = 2;
            //开始游戏
            PlayerControl.instance.gameStart = true;
            //帮助界面False
            RunDlg.instance.ShowTeach(false);
            //检查攻击
            PlayerControl.instance.RaycastHit();
        }
    }
    /// <summary>
    /// Button route; in stage 3 it also turns on the run countdown and enemy movement.
    /// </summary>
    public void ClickBtn()
    {
        //帮助界面False
        RunDlg.instance.ShowTeach(false);
        //开始游戏
        PlayerControl.instance.gameStart = true;
        //新手教程三,检测
        if (AppData.instance.teaching == 3)
        {
            //开始倒计时
            RunDlg.instance.runCountDown.goTimeBool = true;
            //开启敌人移动
            EnemyPool.instance.aiMoveBool = true;
        } 
    }
}
