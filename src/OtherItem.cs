/*
 * Lets an object spin its rotateObj node around the local z axis each frame while rotateBool is
 * set, and plays the "open" or "TongPosui" clip on request. Opening also plays the reward sound
 * and hands the clip to UIManager's AnimListener, with a callback that rolls a random item.
 */
using UnityEngine;
using Enums;

public class OtherItem : MonoBehaviour
{

    [Header("敌人信息")]
    public AiEnemyItemInfo aiEnemyItemInfo;

    [Header("角色属性")]
    public EnemyPropItem enemyPropItem;

    [Header("敌人ID")]
    public int enemyId;

    [Header("是否可以被击中")]
    public bool beHitBool = true;

    [Header("动画")]
    public Animation anim;
    [Header("旋转")]
    public bool rotateBool;
    [Header("旋转方向")]
    private Vector3 rotateN = new Vector3(0, 0, 1);
    [Header("旋转速度")]
    public float rotateS = 10;
    [Header("旋转的节点")]
    public Transform rotateObj;
    Quaternion startQu = Quaternion.Euler(0, 0, 0);
    public void Init(int _index)
    {
        // Restores hittability and an unrotated spin node, so a reused object starts fresh.
        beHitBool = true;
        if (rotateObj != null)
        {
            rotateObj.localRotation = startQu;
        }
    }


    void Start()
    {

    }

    void Update()
    {
        RotateIng();
    }
    //打开宝箱
    public void XiangZiOpen()
    {
        MonoSingleton<SoundManager>.instance.Play(SoundId.Reward);
        anim.Play("open");
        // The random item roll sits in the callback given to AnimListener, not here.
        StartCoroutine(MonoSingleton<UIManager>.instance.AnimListener(anim, "open", () =>
        {
            RunDlg.instance.RandomItem();//随机技能
        }));
    }
    public void TongPoSui()
    {

        anim.Play("TongPosui");
    }
    void RotateIng()
    {
        if (rotateBool == true && rotateObj != null)
        {

            // Scaling by deltaTime makes rotateS degrees per second: 10 at 60 fps turns about 0.17
            // degrees a frame.
            rotateObj.Rotate(rotateS * rotateN * Time.deltaTime);
        }
    }

}
