/*
 * Pooled obstacle that picks a directional animation on shuAnim from the player's move direction
 * and its own yaw. It pops into view by tweening up from zero scale each time it is enabled.
 * ObstaclesPool calls Init after placement, and Init does nothing here. ItemObs reads
 * obstaclesInfo.obstaclesId to pick out Obstacles2 and Obstacles8.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 障碍
/// </summary>
public class Obstacles : Pooled_BehaviorUnit
{

    /// <summary>
    /// 障碍物信息
    /// </summary>
    [Header("障碍物信息")]
    public ObstaclesInfo obstaclesInfo;

    /// <summary>
    /// 花盆动画
    /// </summary>
    [Header("花盆动画")]
    public Animator shuAnim;
    int randomNum;
    Enums.ShuAnimName shuAnimName;
    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {
       
    }

    protected override void OnUpdate()
    {
        
    }

    public void Init(int _index)
    {
       
    }

    /// <summary>
    /// 播放花盆的动画
    /// </summary>
    public void PlayHuaPanAnim(int moveDirection)
    {
  

        if (shuAnim != null)
        {
            // Yaw is rounded to whole degrees and compared with 0, 90, 180 and 270; any other yaw
            // keeps the name from the previous call.
            int y = Mathf.RoundToInt(transform.localRotation.eulerAngles.y) % 360;
            // The chosen name turns with the obstacle. For Up, yaw 0 gives Left, 90 gives Up, 180
            // gives Right and 270 gives Down; each other move direction has its own quarter-turn
            // table.
            if (moveDirection == (int)Enums.MoveDirection.Up)
            {
                if (y == 0)
                {
                    shuAnimName = Enums.ShuAnimName.Left;
                }
                if (y == 90)
                {
                    shuAnimName = Enums.ShuAnimName.Up;
                }
                if (y == 180)
                {
                    shuAnimName = Enums.ShuAnimName.Right;
                }
                if (y == 270)
                {
                    shuAnimName = Enums.ShuAnimName.Down;
                }


            }
            if (moveDirection == (int)Enums.MoveDirection.Left)
            {
                if (y == 0)
                {
                    shuAnimName = Enums.ShuAnimName.Right;
                }
                if (y == 90)
                {
                    shuAnimName = Enums.ShuAnimName.Down;
                }
                if (y == 270)
                {
                    shuAnimName = Enums.ShuAnimName.Up;
                }
                if (y == 180)
                {
                    shuAnimName = Enums.ShuAnimName.Left;
                }
            }
            if (moveDirection == (int)Enums.MoveDirection.Down)
            {
                if (y == 0)
                {
                    shuAnimName = Enums.ShuAnimName.Up;
                }
                if (y == 90)
                {
                    shuAnimName = Enums.ShuAnimName.Left;
                }
                if (y == 180)
                {
                    shuAnimName = Enums.ShuAnimName.Down;
                }
                if (y == 270)
                {
                    shuAnimName = Enums.ShuAnimName.Right;
                }
            }
            if (moveDirection == (int)Enums.MoveDirection.Right)
            {
                if (y == 0)
                {
                    shuAnimName = Enums.ShuAnimName.Down;
                }
                if (y == 90)
                {
                    shuAnimName = Enums.ShuAnimName.Left;
                }
                if (y == 180)
                {
                    shuAnimName = Enums.ShuAnimName.Up;
                }
                if (y == 270)
                {
                    shuAnimName = Enums.ShuAnimName.Right;
                }
            }
            // Animator.Play looks up a state whose name equals the enum's name, so the controller
            // needs a state named after each Enums.ShuAnimName value used here.
            shuAnim.Play(shuAnimName.ToString());

        }
    }

    void OnEnable()
    {
        // The tween's target is whatever local scale the object has at the moment it is enabled. A
        // caller must therefore set the final scale before activation, as ObstaclesPool's first
        // CreateItem does by toggling the object off and on. The shrink to zero and the 0.3 s
        // DOScale start on the same frame.
        Vector3 currentScaleV3 = transform.localScale;
        transform.localScale = Vector3.zero;
        transform.DOScale(currentScaleV3, 0.3f);
    }
}
