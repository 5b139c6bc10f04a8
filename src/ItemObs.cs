/*
 * Drives one pooled level item whose behaviour is chosen by itemObsType. ItemObs0 spins rotateObj
 * and can slide moveObj back and forth between its start and endPos. ItemObs1 lowers and raises
 * moveObj in a timed cycle while toggling the collider. ItemObs2 works out, 0.4 s after Init, a
 * destination and facing that Turn later hands to PlayerControl. Init must run after the unit is
 * placed and, for ItemObs0, after endPos is set, because it reads both only once. OnUpdate calls
 * both per-frame movers every frame, and each does nothing for the other types.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 道具 障碍
/// </summary>
public class ItemObs : Pooled_BehaviorUnit
{

    /// <summary>
    /// 道具的ID
    /// </summary>
    [Header("道具的ID")]
    public Enums.ItemObsType itemObsType;


    /// <summary>
    /// 齿轮信息
    /// </summary>
    [Header("齿轮信息")]
    public ItemObs0 itemObs0;

    /// <summary>
    /// 地刺信息
    /// </summary>
    [Header("地刺信息")]
    public ItemObs1 itemObs1;

    /// <summary>
    /// 移动的节点
    /// </summary>
    [Header("移动的节点")]
    public Transform moveObj;


    /// <summary>
    /// 到目标点的距离
    /// </summary>
    [Header("到目标点的距离")]
     float des;

    /// <summary>
    /// 碰撞盒子
    /// </summary>
    [Header("碰撞盒子")]
    public Collider mCollider;


    /// <summary>
    /// 旋转节点
    /// </summary>
    [Header("旋转节点")]
    public Transform rotateObj;

    /// <summary>
    /// 终点
    /// </summary>
    [HideInInspector]
    public Vector3 endPos;

    /// <summary>
    /// Identity rotation that Init writes back to rotateObj, so a reused ItemObs0 starts unrotated.
    /// </summary>
    Quaternion quStart = Quaternion.Euler(0, 0, 0);

    /// <summary>
    /// 起点
    /// </summary>
    [Header("起点")]
    Vector3 item0Start = Vector3.zero;
    /// <summary>
    /// 终点
    /// </summary>
    [Header("终点")]
     Vector3 item0End = Vector3.zero;

    /// <summary>
    /// 齿轮旋转的方向
    /// </summary>
    [Header("齿轮旋转的方向")]
    public Vector3 direction = Vector3.zero;

    /// <summary>
    /// 齿轮旋转方向,顺时针
    /// </summary>
    [Header("齿轮旋转方向,顺时针")]
    Vector3 rotateN = new Vector3(0, 1, 0);
    /// <summary>
    /// 齿轮旋转方向,逆时针
    /// </summary>
    [Header("齿轮旋转方向,逆时针")]
    Vector3 _rotateN = new Vector3(0, -1, 0);


    /// <summary>
    /// 终点，中间变量
    /// </summary>
    [Header("终点，中间变量")]
     Vector3 _item0End = Vector3.zero;

    /// <summary>
    /// 当前要获取的点的index
    /// </summary>
     int pointIndex = 0;

    #region 地刺
    /// <summary>
    /// 地刺的初始位置
    /// </summary>
    [Header("地刺的初始位置")]
     Vector3 diciUp = new Vector3(0, 0.25f, 0);
    /// <summary>
    /// 地刺下降到的位置
    /// </summary>
    [Header("地刺下降到的位置")]
     Vector3 diciDown = new Vector3(0, -0.25f, 0);


    /// <summary>
    /// 上升之后停留的时间,秒
    /// </summary>
    [Header("上升之后停留的时间,秒")]
     float topStopTime;

    /// <summary>
    /// 下降之后停留的时间,秒
    /// </summary>
    [Header("下降之后停留的时间,秒")]
     float downStopTime;

    /// <summary>
    /// 地刺上升
    /// </summary>
    [Header("地刺上升")]
     bool diciUpBool = false;

    /// <summary>
    /// 地刺上升倒顶，停留
    /// </summary>
    [Header("地刺上升倒顶，停留")]
     bool diciUpStopBool = false;

    /// <summary>
    /// 地刺下降
    /// </summary>
    [Header("地刺下降")]
     bool diciDownBool = false;

    /// <summary>
    /// 地刺下降倒底，停留
    /// </summary>
    [Header("地刺下降倒底，停留")]
     bool diciDownStopBool = false;

    /// <summary>
    /// 地刺时间控制变量
    /// </summary>
     float diciTime=0;
    #endregion

    float localEulerAnglesY;
    /// <summary>
    /// Integer value of Enums.MoveDirection set by TurnInit and used to index directionList in both
    /// TurnInit and Turn. It keeps its default 0, or a previous use's value, until TurnInit has
    /// read the yaw.
    /// </summary>
    int moveDirection;

    protected override void OnInitFirst()
    {

    }

    protected override void OnInitSecond()
    {
       
    }

    protected override void OnUpdate()
    {
        Item0Move();

        DiCiMove();
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Every type starts with its collider on. ItemObs1 switches the collider off while
        // lowered, so a reused unit could otherwise begin without collision.
        ShowHideBox(true);

        //齿轮
        if (itemObsType == Enums.ItemObsType.ItemObs0)
        {
            //移动对象的位置
            moveObj.localPosition = Vector3.zero;
            //旋转对象的位置
            rotateObj.localRotation = quStart;

            //移动的起始点
            item0Start = moveObj.position;
            //移动的终点
            item0End = endPos;
            //起始点和终点交换
            _item0End = item0End;

            //0从起点出发；1从终点出发
            pointIndex = 0;

            if (itemObs0.direction)
            {
                direction = rotateN;
            }
            else
            {
                direction = _rotateN;
            }

          
        }

        //地刺
        if (itemObsType == Enums.ItemObsType.ItemObs1)
        {
            //移动对象的位置
            moveObj.localPosition = diciUp;

            //停留的时间
            topStopTime = itemObs1.topStopTime * 60;
            // Stop times are turned from seconds into sixtieths of a second: 1.5 s gives 90.
            downStopTime = itemObs1.downStopTime * 60;

            //上升的布尔
            diciUpBool = false;
            //下降的布尔
            diciDownBool = false;


            //停留在最顶上的布尔
            if (itemObs1.upDownBool)
            {
                // Starting in the top rest state makes the first cycle wait topStopTime before
                // lowering begins.
                diciUpStopBool = true;
            }
        
            //停留在最下面的布尔
            diciDownStopBool = false;


            diciTime = 0;

         

        }

        if (itemObsType == Enums.ItemObsType.ItemObs2)
        {
            // ItemObs2 does its setup in a coroutine, so moveDirection, endPoint and turnQu are
            // only ready 0.4 s later. A Turn call before then uses their previous values.
            StartCoroutine(TurnInit());


        }
      
    }

    void Item0Move()
    {
        //齿轮旋转
        if (itemObsType == Enums.ItemObsType.ItemObs0)
        {
            // Transform.Rotate works in rotateObj's local space, turning deltaTime × rotateSpeed ×
            // 10 degrees per frame. For example, rotateSpeed 9 gives 90 degrees per second about
            // +Y or -Y.
            rotateObj.Rotate(direction * Time.deltaTime * itemObs0.rotateSpeed * 10);

            //齿轮移动
            if (itemObs0.moveBool)
            {
                // MoveTowards never overshoots and moves at moveSpeed × 0.3 units per second. For
                // example, moveSpeed 10 gives 3 units per second, so a 6-unit track takes 2 s each
                // way.
                moveObj.transform.position = Vector3.MoveTowards(moveObj.transform.position, _item0End, Time.deltaTime * itemObs0.moveSpeed * 0.3f);

                des = (moveObj.transform.position - _item0End).magnitude;


                // Within 0.01 of the current target the leg flips. pointIndex 0 means heading to
                // item0End and 1 means heading back to item0Start, which gives an endless
                // ping-pong.
                if (des <= 0.01f)
                {
                    if (pointIndex == 0)
                    {
                        pointIndex = 1;
                        _item0End = item0Start;
                    }
                    else
                    {
                        pointIndex = 0;
                        _item0End = item0End;
                    }
                }
            }

          
        }

      
    }

    /// <summary>
    /// 地刺的移动
    /// </summary>
    void DiCiMove()
    {
        // Runs a four-state loop held in four flags, one set at a time after Init: rest at top,
        // lower, rest at bottom, raise. The blocks are plain ifs in that order, so a state entered
        // in one block is also processed by the next block in the same frame. For example, ending
        // the top rest starts the descent immediately.
        if (itemObsType == Enums.ItemObsType.ItemObs1)
        {
            if (itemObs1.upDownBool)
            {
                //上升停留的时间
                if (diciUpStopBool)
                {
                    // The rest counters count sixtieths of a second of game time, so rest time holds
                    // at any frame rate.
                    diciTime += Time.deltaTime * 60;
                    if (diciTime >= topStopTime)
                    {
                        diciTime = 0;
                        diciUpStopBool = false;
                        diciDownBool = true;
                    }
                }

                //地刺下降
                if (diciDownBool)
                {
                    // Travel speed is itemObs1.speed × 0.5 units per second over the 0.5-unit drop
                    // from 0.25 to -0.25. For example, speed 2 covers it in 0.5 s.
                    moveObj.transform.localPosition = Vector3.MoveTowards(moveObj.transform.localPosition, diciDown, Time.deltaTime * itemObs1.speed * 0.5f);

                    des = (moveObj.transform.localPosition - diciDown).magnitude;

                    if (des <= 0.01f)
                    {
                        // The collider goes off only once moveObj is fully down, and it stays off
                        // through the bottom rest.
                        ShowHideBox(false);

                        diciTime = 0;
                        diciDownBool = false;
                        diciDownStopBool = true;
                    }
                }

                //下降停留的时间
                if (diciDownStopBool)
                {
                    diciTime += Time.deltaTime * 60;
                    if (diciTime >= downStopTime)
                    {
                        diciTime = 0;
                        diciDownStopBool = false;
                        diciUpBool = true;
                    }
                }

                //地刺上升
                if (diciUpBool)
                {


                    // Collision returns on the first frame of rising and is set again every rising
                    // frame, so the box is live for the whole climb and the top rest.
                    ShowHideBox(true);

                    moveObj.transform.localPosition = Vector3.MoveTowards(moveObj.transform.localPosition, diciUp, Time.deltaTime * itemObs1.speed * 0.5f);

                    des = (moveObj.transform.localPosition - diciUp).magnitude;

                    if (des <= 0.01f)
                    {
                        diciTime = 0;
                        diciUpBool = false;
                        diciUpStopBool = true;

                    }
                }
            }
        }
    }

    /// <summary>
    /// With no mCollider assigned, the ItemObs1 cycle still runs, just without any collision
    /// toggling.
    /// </summary>
    void ShowHideBox(bool _show)
    {
        if (mCollider != null)
        {
            mCollider.enabled = _show;
        }
    }

    /// <summary>
    /// 转弯初始化
    /// </summary>
    /// <returns></returns>
    IEnumerator TurnInit()
    {
        // The yaw is read 0.4 s after Init, so any rotation applied to the item within that window
        // is the one that counts.
        yield return new WaitForSeconds(0.4f);

        localEulerAnglesY = transform.localEulerAngles.y;
        // Each yaw is tested within 0.1 degree, 0 also just under 360; a yaw matching none keeps
        // the previous moveDirection.
        if (Math.Abs(localEulerAnglesY) < 0.1f || Math.Abs(localEulerAnglesY - 360) < 0.1f)
        {
            moveDirection = (int)Enums.MoveDirection.Right;
        }
        if (Math.Abs(localEulerAnglesY - 90) < 0.1f)
        {
            moveDirection = (int)Enums.MoveDirection.Up;
        }
        if (Math.Abs(localEulerAnglesY - 180) < 0.1f)
        {

            moveDirection = (int)Enums.MoveDirection.Down;
        }
        if (Math.Abs(localEulerAnglesY - 270) < 0.1f)
        {
            moveDirection = (int)Enums.MoveDirection.Left;
        }


        RaycastHit hit;
        // The ray starts 0.3 units above the pivot and runs up to 100 units along
        // directionList[moveDirection]. It hits only layers in DatasInfo's layerMask.
        Ray ray = new Ray(transform.position + upR, directionList[moveDirection]);

        if (Physics.Raycast(ray, out hit, 100, DatasInfo.instance.layerMask))
        {
            Debug.DrawLine(transform.position, hit.point, Color.red);

            des = (transform.position - hit.point).magnitude;
            // A miss, or a hit closer than 1 unit, changes nothing, so endPoint and turnQu keep
            // whatever they held before.
            if (des >= 1f)
            {

                if (hit.transform.GetComponent<ObstaclesBox>() != null)
                {
                    // An ObstaclesBox on the hit object overwrites desObst for this and every
                    // later TurnInit, because nothing here resets the field.
                    desObst = hit.transform.GetComponent<ObstaclesBox>().desObst;
                }

                if (hit.collider.gameObject.CompareTag(Enums.Obst.Obstacle.ToString()))
                {
                    if (hit.transform.GetComponent<ObstaclesBox>() != null && hit.transform.GetComponent<ObstaclesBox>().obstacles != null)
                    {
                        //只有水缸 和 花盆
                        if (hit.transform.GetComponent<ObstaclesBox>().obstacles.obstaclesInfo.obstaclesId == Enums.ObstaclesId.Obstacles2
                            || hit.transform.GetComponent<ObstaclesBox>().obstacles.obstaclesInfo.obstaclesId == Enums.ObstaclesId.Obstacles8)
                        {
                            // Only obstacles with id Obstacles2 or Obstacles8 are recorded.
                            // Otherwise the field keeps its last value.
                            obstacles = hit.transform.GetComponent<ObstaclesBox>().obstacles;
                        }

                    }


                    // Against an obstacle, one axis is offset by desObst from the hit point and
                    // the other is aligned with the obstacle's centre. For example, for Up with
                    // hit.point.x 4.2, desObst 1 and obstacle z 3, the result is (5.2, 0, 3),
                    // which rounds to (5, 0, 3).
                    if (moveDirection == (int)Enums.MoveDirection.Up)
                    {
                        //hit.point  ==》是你射线碰到的物体在和你物体垂直方向的位置
                        //hit.transform.position  ==》是射线碰到的物体的中心点位置

                        endPoint = new Vector3(hit.point.x + desObst, 0, hit.transform.position.z);

                    }
                    if (moveDirection == (int)Enums.MoveDirection.Left)
                    {
                        endPoint = new Vector3(hit.point.x - desObst, 0, hit.transform.position.z);

                    }
                    if (moveDirection == (int)Enums.MoveDirection.Down)
                    {
                        endPoint = new Vector3(hit.transform.position.x, 0, hit.point.z - desObst);

                    }
                    if (moveDirection == (int)Enums.MoveDirection.Right)
                    {
                        endPoint = new Vector3(hit.transform.position.x, 0, hit.point.z + desObst);
                    }
                }

                if (hit.collider.gameObject.CompareTag(Enums.Obst.Boundary.ToString()))
                {
                    // Against a boundary, Up and Left fix x at -3 and 3 and keep the hit z. Down
                    // and Right keep the hit x and shift z by 0.75.
                    if (moveDirection == (int)Enums.MoveDirection.Up)
                    {
                        endPoint = new Vector3(-3, 0, hit.point.z);
                    }
                    if (moveDirection == (int)Enums.MoveDirection.Left)
                    {
                        endPoint = new Vector3(3, 0, hit.point.z);
                    }
                    if (moveDirection == (int)Enums.MoveDirection.Down)
                    {
                        endPoint = new Vector3(hit.point.x, 0, hit.point.z - 0.75f);
                    }
                    if (moveDirection == (int)Enums.MoveDirection.Right)
                    {
                        endPoint = new Vector3(hit.point.x, 0, hit.point.z + 0.75f);
                    }
                }

                //取整
                endPoint.x = Mathf.RoundToInt(endPoint.x);
                // Mathf.RoundToInt sends halves to the even integer, so 2.5 becomes 2 and 3.5
                // becomes 4. Both axes end on whole-unit values.
                endPoint.z = Mathf.RoundToInt(endPoint.z);


                if (moveDirection == (int)Enums.MoveDirection.Up)
                {
                    turnQu = Quaternion.Euler(0, -90, 0);
                }
                if (moveDirection == (int)Enums.MoveDirection.Left)
                {
                    turnQu = Quaternion.Euler(0, 90, 0);
                }
                if (moveDirection == (int)Enums.MoveDirection.Down)
                {
                    turnQu = Quaternion.Euler(0, 0, 0);
                }
                if (moveDirection == (int)Enums.MoveDirection.Right)
                {
                    turnQu = Quaternion.Euler(0, 180, 0);
                }


            }
        }
    }
    /// <summary>
    /// 角色需要转变方向位置，由角色碰撞触发下面的方法
    /// </summary>
    public void Turn()
    {
        //角色方向，如果碰到的不是 花盆和水缸，给控制器赋值为null
        PlayerControl.instance.obstacles = null;
        // Casts again from the item's own pivot, without the 0.3 lift, along the same direction.
        // The player gets an obstacle only for ids Obstacles2 or Obstacles8, whatever the hit's
        // tag; otherwise the player's obstacles stays null from the line above.
        RaycastHit hit;
        Ray ray = new Ray(transform.position, directionList[moveDirection]);
        if (Physics.Raycast(ray, out hit, 100, DatasInfo.instance.layerMask))
        {
            if (hit.transform.GetComponent<ObstaclesBox>() != null)
            {
                if (hit.transform.GetComponent<ObstaclesBox>().obstacles != null)
                {
                    //只有水缸 和 花盆
                    if (hit.transform.GetComponent<ObstaclesBox>().obstacles.obstaclesInfo.obstaclesId == Enums.ObstaclesId.Obstacles2
                        || hit.transform.GetComponent<ObstaclesBox>().obstacles.obstaclesInfo.obstaclesId == Enums.ObstaclesId.Obstacles8)
                    {
                        PlayerControl.instance.obstacles = hit.transform.GetComponent<ObstaclesBox>().obstacles;
                    }
                }
            }
        }

        // The player's moving node is snapped onto this item before the facing, moving flag and
        // destination from TurnInit are applied.
        PlayerControl.instance.moveObj.transform.position = transform.position;
        PlayerControl.instance.QuMoveObj(turnQu);
        PlayerControl.instance.moveBoolIng = true;
        PlayerControl.instance.endPoint = endPoint;
    }

    /// <summary>
    /// 移动的方向
    /// </summary>
    [Header("移动的方向")]
     System.Collections.Generic.List<Vector3> directionList = new System.Collections.Generic.List<Vector3> { Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
    /// <summary>
    /// 距离障碍物多远
    /// </summary>
    [Header("距离障碍物多远")]
     float desObst = 1f;
            //花盆部分
         public Obstacles obstacles;
    /// <summary>
    /// 碰到转向障碍物后，角色需要转到的角度
    /// </summary>
    [Header("碰到转向障碍物后，角色需要转到的角度")]
     Quaternion turnQu = Quaternion.Euler(0, 0, 0);
    Vector3 endPoint = Vector3.zero;
    Vector3 upR = new Vector3(0, 0.3f, 0);
}
