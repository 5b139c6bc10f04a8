/*
 * Colours one stat card by grade. On each enable it loads the C, B, A and S thresholds from the
 * first skill-detail entry. It then reads the player's stat for the card's id, scales it and
 * passes it to ChangeBG. ChangeBG picks one of four backgrounds from RunDlg.bgSpriteList.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopItem : MonoBehaviour
{
    [Header("卡片ID")]
    public int id;
    [Header("卡片背景")]
    public Image bg;
    [Header("背景ID")]
    public int bgId;

    [Header("等级")]
    public float skill_C;
    public float skill_B;
    public float skill_A;
    public float skill_S;

    public int index;
    public float num;
    /// <summary>
    /// Ids 0 to 3 and 5 to 7 take thresholds from infos[0]; any other id keeps the inspector
    /// values.
    /// </summary>
    private void OnEnable()
    {
        //ai、天赋配置表
        SkillDetailedConfig skillDetailedConfig= ConfigManager.instance.skillDetailedConfig;
        //皮肤序列
        index= 0;
        //控制前4个的等级
        if (id <= 3)
        {
            //获取等级配置
            skill_C = skillDetailedConfig.infos[index].skillList[0];
            //获取等级配置
            skill_B = skillDetailedConfig.infos[index].skillList[1];
            //获取等级配置
            skill_A = skillDetailedConfig.infos[index].skillList[2];
            //获取等级配置
            skill_S = skillDetailedConfig.infos[index].skillList[3];
        }
        //控制5到7的等级
        if (id >= 5 && id <= 7)
        {
            //获取等级配置
            skill_C = skillDetailedConfig.infos[index].skillList[0];
            //获取等级配置
            skill_B = skillDetailedConfig.infos[index].skillList[1];
            //获取等级配置
            skill_A = skillDetailedConfig.infos[index].skillList[2];
            //获取等级配置
            skill_S = skillDetailedConfig.infos[index].skillList[3];
        }
        // Ids outside the cases never change their background. Cards 0 to 3 grade from C upward:
        // at most C gives 0, up to B gives 1, below S gives 2, S or more gives 3, and skill_A is
        // not consulted. With C 10, B 20 and S 40, a value of 35 gives 2.
        switch (id)
        {
            case 0:
                {
                    num = PlayerControl.instance.ATK_UP * 100;
                    ChangeBG(num);
                }
                break;

            case 1:
                {
                    num = PlayerControl.instance.skill_1 * 100;
                    ChangeBG(num);
                }
                break;

            case 2:
                {
                    num = PlayerControl.instance.DAMAGE_REDUCE * 100;
                    ChangeBG(num);
                }
                break;

            case 3:
                {
                    // num is not assigned for this card, so it keeps its earlier value.
                    ChangeBG(PlayerControl.instance.skill_3 * 100);
                }
                break;

            // Cards 5 to 7 skip the C band: B up to A gives 1, A up to S gives 2, S or more gives
            // 3. Anything below B leaves bgId at its earlier value.
            case 5:
                {
                    num = PlayerControl.instance.skill_5 * 100;
                    ChangeBG(num, false);
                }
                break;

            case 6:
                {
                    // Scaled twice by 100, so 0.05 becomes 500 before grading.
                    num = PlayerControl.instance.skill_6 * 100 * 100;
                    ChangeBG(num, false);
                }
                break;

            case 7:
                {
                    // Graded unscaled.
                    num = PlayerControl.instance.skill_7;
                    ChangeBG(num, false);
                }
                break;
        }
    }

    /// <summary>
    /// 换背景
    /// </summary>
    /// <param name="_num">传入数值</param>
    private void ChangeBG(float _num, bool startC = true)
    {
        //条件：true
        if (startC)
        {
            //C级
            if (_num <= skill_C)
            {
                //显示C背景
                bgId = 0;
            }
            //B级
            else if (_num > skill_C && _num <= skill_B)
            {
                //显示B背景
                bgId = 1;
            }
            //A级
            else if (_num > skill_B && _num < skill_S)
            {
                //显示A背景
                bgId = 2;
            }
            //S级
            else if (_num >= skill_S)
            {
                //显示S背景
                bgId = 3;
            }
        }
        else
        {
            //B级
            if (_num >= skill_B && _num < skill_A)
            {
                //显示B背景
                bgId = 1;
            }
            //A级
            else if (_num >= skill_A && _num < skill_S)
            {
                //显示A背景
                bgId = 2;
            }
            //S级
            else if (_num >= skill_S)
            {
                //显示S背景
                bgId = 3;
            }
        }

        //赋值背景
        bg.sprite = RunDlg.instance.bgSpriteList[bgId];
    }
}
