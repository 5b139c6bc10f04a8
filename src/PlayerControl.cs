/*
 * Drives the player avatar in a swipe-to-dash level. Update reads the pointer through
 * InputManager, which picks one of four axis directions and calls RaycastHit to find where the
 * dash stops against an obstacle or boundary. LateUpdate then slides moveObj toward endPoint with
 * rising speed and, on arrival, handles the kill-streak feedback, the step countdown and the win
 * check. ReduceBloodVolume spends the shield pool otherHp before bloodVolume and calls Die when
 * health runs out. Init resets a whole level, BeReborn revives with timed invincibility, and
 * Recovery reloads base stats; the flags gameStart, dieBool, gameOver and moveBoolIng gate input
 * and movement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using Pathfinding;
using SnazzlebotTools.ENPCHealthBars;
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Static access point assigned in Awake, so the most recently awakened PlayerControl is the
    /// one other scripts reach.
    /// </summary>
    public static PlayerControl instance;

    [Header("残影")]
    public GhostEffect ghostEffect;

    [Header("无敌")]
    public bool invincible;

    [Header("展示的角色的模型")]
    public List<GameObject> playerList;

    [Header("开始游戏")]
    public bool gameStart;

    [Header("游戏结算")]
    public bool gameOver;

    [Header("是否死亡")]
    public bool dieBool;

    [Header("成功还是失败")]
    public bool gameResult;

    [Header("摄像机")]
    public Camera mCamera;

    [Header("UI摄像机")]
    public Camera uiCamera;

    [Header("选择技能的时候亮起来的摄像机")]
    public GameObject uiPlayerCamera;

    [Header("背景摄像机")]
    public Camera uiBGCamera;

    [Header("移动的物体")]
    public GameObject moveObj;

    [Header("射线起始点")]
    public Transform rayPoint;

    private Vector2 firstV2 = Vector2.zero;

    private Vector2 secondV2 = Vector2.zero;

    private float drag_X;

    private float drag_Y;

    private Vector3 touchDeltaPosition = Vector3.zero;

    [Header("角色动画")]
    [Space(20f)]
    public Animator playerAnim;

    [Header("移动中")]
    public bool moveBoolIng;

    /// <summary>
    /// Grows by addMoveSpeed on every LateUpdate frame of a dash, not per second. It returns to
    /// startMoveSpeed on arrival and in Init: after 10 moving frames it is 18 + 10 × 1.5 = 33 units
    /// per second.
    /// </summary>
    [Header("移动速度")]
    private float moveSpeed = 18f;

    private float startMoveSpeed = 18f;

    [Header("加速")]
    public float addMoveSpeed = 1.5f;

    [Header("移动的方向")]
    private List<Vector3> direction = new List<Vector3>
    {
        new Vector3(-1f, 0f, 0f),
        new Vector3(1f, 0f, 0f),
        new Vector3(0f, 0f, 1f),
        new Vector3(0f, 0f, -1f)
    };

    /// <summary>
    /// -1 means no direction is chosen. It is set on press and release and by the early returns in
    /// InputManager. While a dash runs it keeps its value, because MoveIng passes it to
    /// PlayHuaPanAnim on arrival.
    /// </summary>
    public int moveDirection;

    [Header("距离")]
    private float des = 10f;

    [Header("移动到的点")]
    public Vector3 endPoint = Vector3.zero;

    [Header("灵敏度控制")]
    private float sensitivity = 1.5f;

    [Header("滑动距离够了")]
    private bool inputBool;

    private float timer;

    private float offsetTime = 0.05f;

    [Header("距离障碍物多远")]
    private float desObst = 1f;

    private Quaternion quStart = Quaternion.Euler(0f, 0f, 0f);

    private Quaternion quLeft = Quaternion.Euler(0f, 90f, 0f);

    private Quaternion quRight = Quaternion.Euler(0f, -90f, 0f);

    private Quaternion quDown = Quaternion.Euler(0f, 180f, 0f);

    [Header("被攻击点")]
    public Transform hitPoint;

    [Header("血量")]
    public float bloodVolume;

    [Header("击中检测")]
    public BoxCollider attackHit;

    [Header("攻击力")]
    public float attackNum = 135f;

    [Header("攻击中")]
    public bool attackBool;

    [Header("攻击特效点")]
    public Transform attackHitPoint;

    [Header("相机初始位置")]
    public Vector3 mcV3;

    [Header("相机初始角度")]
    private Quaternion mcQuStart = Quaternion.Euler(78f, 0f, 0f);

    [Header("胜利后相机聚焦到的点")]
    public Transform mcPoint;

    public Transform MCPoint0;

    [Header("检测到AI")]
    public bool testPlayerBool;

    [Header("检测区域")]
    public MyEnemyVision myEnemyVision;

    [Header("角色的上限血量")]
    public float maxbloodVolume = 300f;

    [Header("血量UI的位置")]
    public Transform hpPoint2;

    [Header("攻击力加成")]
    [Space(10f)]
    public float ATK_UP;

    [Header("是否有翻倍金币")]
    public bool REWARD_UP;

    [Header("所受的伤害减免")]
    public float DAMAGE_REDUCE;

    [Header("是否有逆天攻击")]
    public bool ATK_HIKE;

    [Header("是否有中毒技能，0是没有")]
    public float skill_5 = 0f;
    [Header("是否有吸血技能，0是没有")]
    public float skill_6 = 0f;
    [Header("是否有冰冻x秒技能，0是没有")]
    public float skill_7 = 0f;
    [Header("恢复血量的比例")]
    public float skill_3 = 0f;

    [Header("血量上限增加的比例")]
    public float skill_1 = 0f;

    [Header("血条")]
    public ENPCHealthBar enpcHealthBar;

    [Header("血条")]
    public Image hpImg;

    [Header("灰盾血条")]
    public Image DAMAGE_REDUCESlider;

    [Header("回盾血条数值")]
    public float otherHp;

    public float otherHpMax;

    [Header("掉血的Item的父节点")]
    public Transform bloodLossParent;

    /// <summary>
    /// Holds the EfItem children of bloodLossParent so HideEfItemList can restore them. It is
    /// rebuilt just before each call.
    /// </summary>
    [Header("需要隐藏的血条")]
    private List<EfItem> efItemList = new List<EfItem>();

    public Obstacles obstacles;

    private Vector3 startV3 = new Vector3(0f, 13.24f, -3.02f);

    private Vector3 startQu = new Vector3(67f, 0f, 0f);

    private Vector3 endV3 = new Vector3(0f, 8f, -5f);

    private Vector3 endQu = new Vector3(66f, 0f, 0f);

    private Vector3 mEndV3 = new Vector3(0f, 8f, -5f);

    private Vector3 mEndQu = new Vector3(66f, 0f, 0f);

    [Header("是否停止移动")]
    public bool stopBool;

    public int lv_Id = 1;

    [Header("拖尾")]
    public List<GameObject> tailList;

    [Header("A*类")]
    public AIPath aiPath;

    private float endPointDes;

    private int canSearchTime;

    [Header("无敌时间")]
    private int invincibleTime = 180;

    [Header("无敌计时")]
    private int invincibleToTime;

    [Header("无敌的保护罩")]
    public GameObject baohuzhao;

    [Header("武器")]
    public List<GameObject> weaponList;

    [Header("攻击的动作名字")]
    private Enums.AnimName attackName = Enums.AnimName.AiWalk;


    public float visionDes = 1f;

    [Header("教学摄像机")]
    public GameObject teachCamera;

    [Header("拖尾")]
    public List<TrailRenderer> trailRendererList;

    [Header("显示血量的类型，大于3个，显示个数，小于等于3个，用图片")]
    public List<GameObject> showHpType;

    [Header("三个血量图片")]
    public List<GameObject> hpIconList;

    [Header("血量")]
    public Text hpNumText;

    private bool isTouched;

    private Vector2 downMousePos = Vector2.zero;

    /// <summary>
    /// WaitForSeconds runs on scaled time. With Attack's timeScale of 0.08, this 0.06 wait lasts
    /// about 0.06 / 0.08 = 0.75 real seconds.
    /// </summary>
    private float recoveryTime = 0.06f;

    public bool resultBool;

    /// <summary>
    /// Index into showHpType: 1 shows the numeric counter when health is above 3, and 0 shows the
    /// icon row otherwise.
    /// </summary>
    private int showHpTypeId;

    private void Awake() => instance = this;

    private void Start()
    {
        // Loads stats before the first level. The long-screen branch then widens all three cameras
        // to the same field of view.
        Recovery();
        des = 10f;

        if (MonoSingleton<App>.instance.longScreen)
        {
            mCamera.fieldOfView = 68;
            uiPlayerCamera.GetComponent<Camera>().fieldOfView = 68;
            teachCamera.GetComponent<Camera>().fieldOfView = 68;
        }
    }

    /// <summary>
    /// Base stats come from AppData, and every buff, skill and shield value is cleared. TestTry
    /// runs after bloodVolume is set, so a trial hero's or weapon's config values replace the base
    /// health or attack. Hp then refreshes the display.
    /// </summary>
    public void Recovery()
    {
        attackNum = AppData.instance.atk;

        maxbloodVolume = AppData.instance.maxbloodVolume;
        ATK_UP = 0.0f;

        bloodVolume = maxbloodVolume;

        REWARD_UP = false;

        DAMAGE_REDUCE = 0.0f;

        ATK_HIKE = false;
        enpcHealthBar.MaxValue = (int)maxbloodVolume;
        enpcHealthBar.Value = (int)bloodVolume;
        skill_1 = 0.0f;

        skill_3 = 0.0f;

        skill_5 = 0.0f;

        skill_6 = 0.0f;

        skill_7 = 0.0f;

        otherHp = 0.0f;
        otherHpMax = 0.0f;
        TestTry();
        Hp();
    }

    /// <summary>
    /// Revives in place after death. Unlike Init it leaves pools, position and max health alone,
    /// but it refills health and arms invincibility for invincibleTime frames.
    /// </summary>
    public void BeReborn()
    {
        invincibleToTime = 0;
        bloodVolume = maxbloodVolume;
        enpcHealthBar.MaxValue = (int)maxbloodVolume;
        enpcHealthBar.Value = (int)bloodVolume;
        gameResult = false;

        dieBool = false;
        inputBool = false;

        des = 10f;

        moveBoolIng = false;

        timer = 0f;

        PlayAnim(Enums.AnimName.Idle, false);

        QuMoveObj(quStart);
        testPlayerBool = false;
        gameOver = false;
        if (EnemyPool.instance != null)
        {
            EnemyPool.instance.aiMoveBool = false;
        }
        enpcHealthBar.gameObject.SetActive(true);
        mCamera.transform.position = startV3;
        mCamera.transform.rotation = Quaternion.Euler(startQu.x,startQu.y, startQu.z);
        
        resultBool = false;
        
        ShowTail();
        aiPath.canMove = false;

        canSearchTime = 0;
        aiPath.canSearch = true;

        // Collects the damage-number items still under bloodLossParent so HideEfItemList returns
        // them before play resumes.
        efItemList = new List<EfItem>();
        for (int i = 0; i < bloodLossParent.childCount; i++)
        {
            if (bloodLossParent.GetChild(i).GetComponent<EfItem>() != null)
                efItemList.Add(bloodLossParent.GetChild(i).GetComponent<EfItem>());
        }

        HideEfItemList();
        
        invincible = true;

        Hp();

        ClearTrailRendererList();
    }

    private void OnEnable()
    {
    }

    /// <summary>
    /// Resets everything for a fresh level. It restores every object pool that exists, clears state
    /// flags and position, reapplies the selected model, tail and weapon, and starts ScenesInfo's
    /// intro after a 0.1 second delay.
    /// </summary>
    public void Init(bool _ATK_HIKE = false)
    {
        moveSpeed = startMoveSpeed;

        UiPlayerCameraDepth(8);
        
        invincibleToTime = 0;
        invincible = false;
        moveObj.gameObject.SetActive(true);
        lv_Id = AppData.instance.lv_Id;
        stopBool = false;
        efItemList = new List<EfItem>();
        for (int i = 0; i < bloodLossParent.childCount; i++)
        {
            if (bloodLossParent.GetChild(i).GetComponent<EfItem>() != null)
                efItemList.Add(bloodLossParent.GetChild(i).GetComponent<EfItem>());
        }

        HideEfItemList();
        uiPlayerCamera.SetActive(false);
        gameStart = false;
        // Deactivating and reactivating the vision object reruns its OnDisable/OnEnable before
        // Init is called on it.
        myEnemyVision.gameObject.SetActive(false);
        myEnemyVision.gameObject.SetActive(true);
        myEnemyVision.Init();

        mCamera.transform.localPosition = mcV3;
        mCamera.transform.localRotation = mcQuStart;
        
        if (ObstaclesPool.instance != null)
        {
            ObstaclesPool.instance.RestoreAll();
        }

        if (EnemyPool.instance != null)
        {
            EnemyPool.instance.RestoreAll();
        }
            

        if (EfPool.instance != null)
            EfPool.instance.RestoreAll();

        if (ItemObsPool.instance != null)
            ItemObsPool.instance.RestoreAll();

        gameResult = false;

        dieBool = false;
        inputBool = false;

        isTouched = false;

        des = 10;

        moveBoolIng = false;

        timer = 0.0f;

        PlayAnim(Enums.AnimName.Idle, false);

        QuMoveObj(quStart);

        moveObj.transform.localPosition = Vector3.zero;

        // Waits 0.1 seconds of scaled time before starting ScenesInfo.OutTime.
        StartCoroutine(OutTime());

        testPlayerBool = false;
        gameOver = false;
        if (EnemyPool.instance != null)
        {
            EnemyPool.instance.aiMoveBool = false;
        }

        enpcHealthBar.gameObject.SetActive(true);

        ShowPlayerObj();
        mCamera.transform.position = startV3;
        mCamera.transform.rotation = Quaternion.Euler(startQu.x,startQu.y, startQu.z);
        ATK_HIKE = _ATK_HIKE;
        

        UIManager.instance.HideMoveTips();
        
        resultBool = false;
        
        ShowTail();
        aiPath.canMove = false;

        canSearchTime = 0;
        aiPath.canSearch = true;
        
        Hp();
        baohuzhao.SetActive(false);
        ClearTrailRendererList();
        
    }

    /// <summary>
    /// Activates only the model at AppData's nowPlayerId and hides the rest. It also shows the
    /// equipped weapon and gives the ghost effect that model's SkinnedMeshRenderer. If no index
    /// matches, every model stays hidden.
    /// </summary>
    public void ShowPlayerObj()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (i == AppData.instance.nowPlayerId)
            {
                playerList[i].SetActive(true);
                ShowWeapon(AppData.instance.weaponId);
                ghostEffect.McachedSkinnedMeshRenderer(playerList[i].GetComponent<SkinnedMeshRenderer>());
            }
            else
            {
                playerList[i].SetActive(false);
            }
        }
    }

    private IEnumerator OutTime()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(ScenesInfo.instance.OutTime());
        yield break;
    }

    /// <summary>
    /// The HP anchor and camera point follow moveObj every frame. Input is read only while the
    /// level runs, the player is alive and not stopped, and no video ad is playing.
    /// </summary>
    private void Update()
    {
        hpPoint2.position = moveObj.transform.position;
        MCPoint0.localPosition = moveObj.transform.localPosition;
        if (gameStart && !dieBool && !gameOver && !stopBool && !SDKControl.Instance.videoAdPlayingBool)
            InputManager();

        // If the player is dead but the Animator is still on the Walk clip, Die is forced to
        // restart so a dash cannot leave the body walking.
        if (dieBool)
        {
            var _animClip = playerAnim.GetCurrentAnimatorClipInfo(0);
            if (_animClip != null && _animClip.Length > 0)
            {
                if (_animClip[0].clip.name == Enums.AnimName.Walk.ToString())
                {
                    if (_animClip[0].clip.name != Enums.AnimName.Die.ToString())
                    {
                        PlayAnim(Enums.AnimName.Die, true);
                    }
                }
            }
        }

        // canMove is switched on only by WinAnim for the Run exit. Once moveObj comes within 0.6
        // of the scene's end point, the object is hidden, pathing stops and ScenesInfo plays its
        // closing animation.
        if (aiPath.canMove == true)
        {
            canSearchTime++;
            endPointDes = (moveObj.transform.position - ScenesInfo.instance.endPoint.position).magnitude;

            if (endPointDes <= 0.6f)
            {
                moveObj.gameObject.SetActive(false);
                aiPath.canMove = false;
                ScenesInfo.instance.LoadIngAnimBack1();
            }
        }
    }

    private void FixedUpdate()
    {
    }

    /// <summary>
    /// Runs after Update, so a dash that InputManager starts is stepped in the same frame.
    /// Invincibility is counted only while the level is live.
    /// </summary>
    private void LateUpdate()
    {
        if (gameStart && !dieBool && !stopBool)
        {
            MoveIng();
            InvincibleIng();
        }
    }

    /// <summary>
    /// Takes at most one dash per press. While a dash runs, isTouched is cleared, so a new dash
    /// needs a fresh press. A press that hits a wall closer than 1.2 can still try another
    /// direction.
    /// </summary>
    public void InputManager()
    {
        if (moveBoolIng || !ScenesInfo.instance.isResetData)
        {
            // Only when not dashing is the direction cleared. During a dash it must survive for
            // MoveIng's arrival step.
            if (!moveBoolIng) moveDirection = -1;
            isTouched = false;
            return;
        }

        if (dieBool)
        {
            moveDirection = -1;
            isTouched = false;
            return;
        }

        if (!gameStart)
        {
            moveDirection = -1;
            isTouched = false;
            return;
        }

        if (gameOver)
        {
            moveDirection = -1;
            isTouched = false;
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            UIManager.instance.HideMoveTips();
            moveDirection = -1;
            isTouched = true;
            downMousePos = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            moveDirection = -1;
            downMousePos = Vector2.zero;
            isTouched = false;
        }

        if (isTouched)
        {
            // downMousePos is zero right after release, so a stray frame without a press is
            // skipped.
            if (downMousePos != Vector2.zero)
            {
                var _offset = (Vector2)Input.mousePosition - downMousePos;
                // Example: a frame delta of (5, -2) passes the 1.5 threshold, and since |5| > |2|
                // with x positive it gives direction 1 (+x). A delta of (1, -1) is ignored.
                if (Mathf.Abs(_offset.x) >= sensitivity || Mathf.Abs(_offset.y) >= sensitivity)
                {
                    var _newMoveDirection = -1;
                    if (Mathf.Abs(_offset.x) > Mathf.Abs(_offset.y))
                        _newMoveDirection = (_offset.x > 0.0f) ? 1 : 0;
                    else
                        _newMoveDirection = (_offset.y > 0.0f) ? 2 : 3;

                    // Cleared before each evaluation, so only a raycast from this swipe can mark
                    // an obstacle for the arrival animation.
                    obstacles = null;
                    // A raycast runs only on a change of direction. Because a press resets
                    // moveDirection to -1, the first qualifying frame of a press always raycasts.
                    if (_newMoveDirection != moveDirection)
                    {
                        moveDirection = _newMoveDirection;
                        RaycastHit();
                    }
                }
            }

            downMousePos = Input.mousePosition;
        }
    }

   

    private void OnGUI()
    {
    }

    /// <summary>
    /// Casts up to 100 units from rayPoint along the chosen axis on DatasInfo's layer mask. For
    /// obstacle tags the stop point lies desObst before the hit point. For boundary tags it lies
    /// 0.75 before the boundary's centre. The cross-axis coordinate is kept and y is forced to 0.
    /// Nothing moves when there is no hit or the hit is closer than 1.2.
    /// </summary>
    public void RaycastHit()
    {
        var _ray = new Ray(rayPoint.transform.position, direction[moveDirection]);


        RaycastHit _rctHit;
        if (Physics.Raycast(_ray, out _rctHit, 100.0f, DatasInfo.instance.layerMask))
        {
            var _hitTransform = _rctHit.transform;

            des = (moveObj.transform.position - _hitTransform.position).magnitude;

            if (des >= 1.2f)
            {
                if (_hitTransform.GetComponent<ObstaclesBox>() != null)
                {
                    desObst = _hitTransform.GetComponent<ObstaclesBox>().desObst;
                }

                if (_rctHit.collider.gameObject.CompareTag(Enums.Obst.Obstacle.ToString()))
                {
                    if (_rctHit.transform.GetComponent<ObstaclesBox>() != null)
                    {
                        if (_rctHit.transform.GetComponent<ObstaclesBox>().obstacles != null)
                        {
                            // Only these two obstacle types are remembered, so MoveIng can play
                            // their arrival animation from the side the player came from.
                            if ((_rctHit.transform.GetComponent<ObstaclesBox>().obstacles.obstaclesInfo.obstaclesId ==
                                 Enums.ObstaclesId.Obstacles2) || (_rctHit.transform.GetComponent<ObstaclesBox>()
                                     .obstacles.obstaclesInfo.obstaclesId == Enums.ObstaclesId.Obstacles8))
                            {
                                obstacles = _rctHit.transform.GetComponent<ObstaclesBox>().obstacles;
                            }
                        }
                    }

                    if (moveDirection == 0)
                    {
                        endPoint = new Vector3(_rctHit.point.x + desObst, 0.0f, moveObj.transform.position.z);
                    }

                    if (moveDirection == 1)
                    {
                        endPoint = new Vector3(_rctHit.point.x - desObst, 0.0f, moveObj.transform.position.z);
                    }

                    if (moveDirection == 2)
                    {
                        endPoint = new Vector3(moveObj.transform.position.x, 0.0f, _rctHit.point.z - desObst);
                    }

                    if (moveDirection == 3)
                    {
                        endPoint = new Vector3(moveObj.transform.position.x, 0.0f, _rctHit.point.z + desObst);
                    }
                }

                if (_rctHit.collider.gameObject.CompareTag(Enums.Obst.Boundary.ToString()))
                {
                    if (moveDirection == 0)
                    {
                        endPoint = new Vector3(_rctHit.transform.position.x + 0.75f, 0.0f,
                            moveObj.transform.position.z);
                    }

                    if (moveDirection == 1)
                    {
                        endPoint = new Vector3(_rctHit.transform.position.x - 0.75f, 0.0f,
                            moveObj.transform.position.z);
                    }

                    if (moveDirection == 2)
                    {
                        endPoint = new Vector3(moveObj.transform.position.x, 0.0f,
                            _rctHit.transform.position.z - 0.75f);
                    }

                    if (moveDirection == 3)
                    {
                        endPoint = new Vector3(moveObj.transform.position.x, 0.0f,
                            _rctHit.transform.position.z + 0.75f);
                    }
                }

                // Snaps the target to whole units. Example: a +x dash with hit point x = 6.4 and
                // desObst 1 gives 5.4, which rounds to 5.
                endPoint.x = Mathf.RoundToInt(endPoint.x);
                endPoint.z = Mathf.RoundToInt(endPoint.z);
                if (moveDirection == 0)
                {
                    SoundManager.instance.Play(Enums.SoundId.MoveRight);
                    QuMoveObj(quRight);
                }

                if (moveDirection == 1)
                {
                    SoundManager.instance.Play(Enums.SoundId.MoveLeft);
                    QuMoveObj(quLeft);
                }

                if (moveDirection == 2) // 上
                {
                    QuMoveObj(quStart);
                    if (des <= 5.0f)
                        SoundManager.instance.Play(Enums.SoundId.MoveUp1);
                    else
                        SoundManager.instance.Play(Enums.SoundId.MoveUp2);
                }

                if (moveDirection == 3) // 下
                {
                    QuMoveObj(quDown);
                    if (des <= 5.0f)
                        SoundManager.instance.Play(Enums.SoundId.MoveDown1);
                    else
                        SoundManager.instance.Play(Enums.SoundId.MoveDown2);
                }

                if (playerAnim != null) playerAnim.SetBool(Enums.AnimName.Idle.ToString(), false);
                PlayAnim(Enums.AnimName.Walk);
                moveBoolIng = true;
                // Resets the streak count at the start of each dash; MoveIng reads it on arrival.
                ScenesInfo.instance.killContinuity = 0;
            }
        }
    }

    /// <summary>
    /// The attack collider is enabled only while dashing, so contact hits count only mid-dash. On
    /// arrival, within 0.1 of endPoint, the order is: reset speed, play Walk_end, run the win
    /// check, then clear moveBoolIng, play streak feedback for exactly 2, 3 or 4 kills, and finally
    /// reset the streak.
    /// </summary>
    public void MoveIng()
    {
        if (moveObj != null && moveBoolIng)
        {
            attackHit.enabled = true;

            moveSpeed += addMoveSpeed;
            moveObj.transform.position = Vector3.MoveTowards(moveObj.transform.position, endPoint, moveSpeed * Time.deltaTime);
            if ((moveObj.transform.position - endPoint).magnitude <= 0.1f)
            {
                moveSpeed = startMoveSpeed;

                if (playerAnim != null)
                {
                    PlayAnim(Enums.AnimName.Walk_end);
                }

                TestGameOver();

                moveBoolIng = false;

                if (ScenesInfo.instance.killContinuity == 2)
                {
                    SoundManager.instance.Play(Enums.SoundId.DOUBLE_KILL);
                    RunDlg.instance.ShowKillAnim(0);
                }

                if (ScenesInfo.instance.killContinuity == 3)
                {
                    SoundManager.instance.Play(Enums.SoundId.TRIPLE_KILL);
                    RunDlg.instance.ShowKillAnim(1);
                }

                if (ScenesInfo.instance.killContinuity == 4)
                {
                    SoundManager.instance.Play(Enums.SoundId.MEGA_KILL);
                    RunDlg.instance.ShowKillAnim(2);
                }

                ScenesInfo.instance.killContinuity = 0;
                if (obstacles != null)
                {
                    obstacles.PlayHuaPanAnim(moveDirection);
                }

                obstacles = null;
                testPlayerBool = false;
                if (ScenesInfo.instance.gameType == Enums.GameType.steps)
                {
                    // In step-limited mode each finished dash spends one step, even when it killed
                    // nothing.
                    if (RunDlg.instance != null)
                        RunDlg.instance.stepsCountDown.ReduceSteps();
                }
            }
        }
        else
            attackHit.enabled = false;
    }

    /// <summary>
    /// With nowPlay, the state restarts from normalized time 0; this is used for Die, Wound and
    /// attacks so repeated triggers replay from the start.
    /// </summary>
    public void PlayAnim(Enums.AnimName _animName, bool nowPlay = false)
    {
        if (playerAnim != null)
        {
            if (nowPlay)
                playerAnim.Play(_animName.ToString(), 0, 0.0f);
            else
                playerAnim.Play(_animName.ToString());
        }
    }

    public void QuMoveObj(Quaternion qu)
    {
        moveObj.transform.localRotation = qu;
    }

    /// <summary>
    /// Negative damage is clamped to 0 and shown as a floating number. With a shield, damage comes
    /// out of otherHp first. For example, shield 30 and damage 50 leave otherHp at -20, so 20 comes
    /// off health, the shield is zeroed and its bar hidden. The bar takes int-truncated values, so
    /// 12.7 damage lowers it by 12.
    /// </summary>
    public void ReduceBloodVolume(float _volume)
    {
        if (invincible)
        {
            return;
        }

        if (!dieBool)
        {
            RunDlg.instance.tophpShowBool = true;

            if (_volume <= 0.0f)
                _volume = 0.0f;
            EfPool.instance.CreateItem(4, Vector3.zero, bloodLossParent,(int)_volume);

            if (otherHp > 0)
            {
                var _reduceDifference = otherHp - _volume;
                otherHp -= _volume;
                if (otherHp < 0)
                {
                    bloodVolume += _reduceDifference;
                    enpcHealthBar.Value += (int) _reduceDifference;
                }

                DAMAGE_REDUCESlider.fillAmount = otherHp / otherHpMax;
                
            }
            else
            {
                bloodVolume -= _volume;
                enpcHealthBar.Value -= (int) _volume;
            }
            // The hurt sound plays only if the player survives; the Wound animation plays only
            // when the player is not dashing.
            if (bloodVolume > 0.0f)
            {
                SoundManager.instance.Play(Enums.SoundId.Player_atked);
                if (!moveBoolIng)
                {
                    PlayAnim(Enums.AnimName.Wound, true);
                }
            }
            // The display refreshes before Die, so the text may briefly show zero or a negative
            // count.
            Hp();

            if (bloodVolume <= 0.0f)
            {
                Die();
            }

            if (otherHp <= 0.0f)
            {
                otherHp = 0.0f;
                DAMAGE_REDUCESlider.gameObject.SetActive(false);
            }
        }
    }
    
    

    /// <summary>
    /// Ends the level as a loss. timeOver selects the Lose animation and skips the death sound.
    /// Clearing gameStart and setting dieBool stop input and movement. The top HP display hides
    /// after a one-second delay.
    /// </summary>
    public void Die(bool timeOver = false)
    {
        bloodVolume = 0;

        gameOver = true;
        dieBool = true;
        if (!timeOver)
        {
            PlayAnim(Enums.AnimName.Die, true);
            SoundManager.instance.Play(Enums.SoundId.Player_dead);
        }
        else
        {
            PlayAnim(Enums.AnimName.Lose, true);
        }

        gameStart = false;
        StartCoroutine(ScenesInfo.instance.OutTime2());
        StartCoroutine(OutTime2());

        enpcHealthBar.gameObject.SetActive(false);

        UIManager.instance.moveTips.SetActive(false);
    }

    /// <summary>
    /// Hit-stop: time slows to 0.08 and RecoveryTime restores it, about 0.75 real seconds later.
    /// The animation comes from the trial weapon id during a weapon trial, otherwise from the
    /// equipped weapon id: 0, 2 and 3 use atk01, 1 uses atk02, and 4 to 6 use atk04 to atk06.
    /// </summary>
    public void Attack()
    {
        SoundManager.instance.Play(Enums.SoundId.Player_ATK1);
        Time.timeScale = 0.08f;
        if (AppData.instance.tryType != Enums.TryType.Weapon)
        {
            if (AppData.instance.weaponId == 0 || AppData.instance.weaponId == 2 || AppData.instance.weaponId == 3)
                attackName = Enums.AnimName.atk01;
            if (AppData.instance.weaponId == 1)
                attackName = Enums.AnimName.atk02;
            if (AppData.instance.weaponId == 4)
                attackName = Enums.AnimName.atk04;
            if (AppData.instance.weaponId == 5)
                attackName = Enums.AnimName.atk05;
            if (AppData.instance.weaponId == 6)
                attackName = Enums.AnimName.atk06;
        }
        else
        {
            if (AppData.instance.tryId == 0 || AppData.instance.tryId == 2 || AppData.instance.tryId == 3)
                attackName = Enums.AnimName.atk01;
            if (AppData.instance.tryId == 1)
                attackName = Enums.AnimName.atk02;
            if (AppData.instance.tryId == 4)
                attackName = Enums.AnimName.atk04;
            if (AppData.instance.tryId == 5)
                attackName = Enums.AnimName.atk05;
            if (AppData.instance.tryId == 6)
                attackName = Enums.AnimName.atk06;
        }

        PlayAnim(attackName, true);
        StartCoroutine(RecoveryTime());
        if (SoundManager.instance.isVibrationOn)
            Handheld.Vibrate();
    }

    private IEnumerator RecoveryTime()
    {
        yield return new WaitForSeconds(recoveryTime);
        Time.timeScale = 1f;
        yield break;
    }

    /// <summary>
    /// Waits 1.5 scaled seconds and plays the animation only if still alive. For Run it also starts
    /// A* pathing, which Update watches for reaching the exit.
    /// </summary>
    public IEnumerator WinAnim(Enums.AnimName _animName)
    {
        yield return new WaitForSeconds(1.5f);
        if (!dieBool)
        {
            PlayAnim(_animName);
            if (_animName == Enums.AnimName.Run)
            {
                canSearchTime = 0;
                aiPath.canSearch = true;
                aiPath.canMove = true;
            }
        }

        yield break;
    }

    public void Show()
    {
    }

    private IEnumerator OutTime2()
    {
        yield return new WaitForSeconds(1f);
        RunDlg.instance.tophpShowBool = false;
        yield break;
    }

    /// <summary>
    /// resultBool latches the win, so WinAnim starts once per level even though this runs after
    /// every dash. Init and BeReborn clear the latch.
    /// </summary>
    public void TestGameOver()
    {
        if (dieBool)
            return;

        if (resultBool)
            return;

        if (ScenesInfo.instance.TestGameOver())
        {
            resultBool = true;
            StartCoroutine(WinAnim(Enums.AnimName.Run));
        }
    }

    public void ShowTail()
    {
        for (int i = 0; i < tailList.Count; i++)
        {
            if (i == AppData.instance.tailId)
            {
                tailList[i].SetActive(true);
            }
            else
            {
                tailList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// When invincible, it shows the shield object and counts frames; at invincibleTime it resets
    /// the counter and ends invincibility.
    /// </summary>
    private void InvincibleIng()
    {
        if (invincible)
        {
            baohuzhao.SetActive(true);
            invincibleToTime++;
            if (invincibleToTime >= invincibleTime)
            {
                invincibleToTime = 0;
                invincible = false;
            }
        }
        else
        {
            baohuzhao.SetActive(false);
        }
    }

    /// <summary>
    /// Above 3 health the numeric counter is shown. Otherwise icon i is lit when i &lt;= health -
    /// 1: health 2 lights icons 0 and 1, and health 2.5 does the same. RunDlg's attack/HP display
    /// is refreshed when that dialog exists.
    /// </summary>
    private void Hp()
    {
        hpNumText.text = "x"+(int)bloodVolume;
        if (bloodVolume > 3)
        {
            showHpTypeId = 1;
        }
        else
        {
            showHpTypeId = 0;
            for (int i = 0; i < hpIconList.Count; i++)
            {
                if (i <= bloodVolume - 1)
                {
                    hpIconList[i].SetActive(true);
                }
                else
                {
                    hpIconList[i].SetActive(false);
                }
            }
        }

        for (int i = 0; i < showHpType.Count; i++)
        {
            if (showHpTypeId == i)
            {
                showHpType[i].SetActive(true);
            }
            else
            {
                showHpType[i].SetActive(false);
            }
        }
        
        if (RunDlg.instance != null)
        {
            RunDlg.instance.RefreshAtkHp();
        }
    }

    /// <summary>
    /// _value is a fraction of max health and stacks onto the current shield. With max 300, 0.2
    /// adds 60. otherHpMax resets to max health, so a shield above max fills the bar completely,
    /// since fillAmount is clamped to 1.
    /// </summary>
    public void AddOtherHp(float _value)
    {
        otherHpMax = this.maxbloodVolume;
        otherHp += _value * this.maxbloodVolume;
        this.DAMAGE_REDUCESlider.fillAmount = otherHp / otherHpMax;
        this.DAMAGE_REDUCESlider.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns every collected damage-number item through restore, then drops the list so a later
    /// call cannot restore them twice.
    /// </summary>
    private void HideEfItemList()
    {
        for (int i = 0; i < efItemList.Count; i++)
        {
            efItemList[i].restore();
        }

        efItemList = new List<EfItem>();
    }

    /// <summary>
    /// Shows only the weapon at _index; an out-of-range index hides them all.
    /// </summary>
    public void ShowWeapon(int _index)
    {
        for (int i = 0; i < weaponList.Count; i++)
        {
            if (i == _index)
            {
                weaponList[i].SetActive(true);
            }
            else
            {
                weaponList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only weapons 0 to 4 spawn a hit effect; other ids spawn nothing. During a weapon trial the
    /// trial weapon decides, as it does the attack animation.
    /// </summary>
    public void CreateItemEfPool()
    {
        int weaponId = AppData.instance.tryType == Enums.TryType.Weapon ? AppData.instance.tryId : AppData.instance.weaponId;
        if (weaponId == 0 || weaponId == 1 || weaponId == 2 ||
            weaponId == 3)
        {
            EfPool.instance.CreateItem(1, attackHitPoint.position, attackHitPoint);
        }

        if (weaponId == 4)
        {
            EfPool.instance.CreateItem(17, attackHitPoint.position, attackHitPoint);
        }
    }

    /// <summary>
    /// Init sets depth 8 for the skill-selection camera.
    /// </summary>
    public void UiPlayerCameraDepth(int _depth)
    {
        uiPlayerCamera.GetComponent<Camera>().depth = _depth;
    }

    /// <summary>
    /// Tweens the main camera to the start pose over 0.1 seconds with DOTween. The callback runs
    /// when the move tween completes, and a null callback is skipped.
    /// </summary>
    public void mCameraMove(Action _act, Enums.CameraState _cameraState)
    {
        _cameraState = Enums.CameraState.Start;
        if (_cameraState == Enums.CameraState.Start)
        {
            mEndV3 = startV3;
            mEndQu = startQu;
        }

        if (_cameraState == Enums.CameraState.End)
        {
            mEndV3 = endV3;
            mEndQu = endQu;
        }

        mCamera.transform.DORotate(this.mEndQu, 0.1f, RotateMode.Fast);
        mCamera.transform.DOMove(this.mEndV3, 0.1f, false)
            .OnComplete(delegate
            {
                if (_act != null)
                {
                    _act();
                }
            });
    }

    /// <summary>
    /// Clearing every trail removes the old points, so resets in Init and BeReborn do not draw a
    /// streak from the previous spot.
    /// </summary>
    public void ClearTrailRendererList()
    {
        for (int i = 0; i < this.trailRendererList.Count; i++)
        {
            trailRendererList[i].Clear();
        }
    }

    /// <summary>
    /// Applies a trial. A hero trial shows only the trial model and replaces both current and max
    /// health with that skin's configured hp. A weapon trial shows that weapon and takes attack
    /// from the weapon config. Any other trial type changes nothing but still refreshes RunDlg's
    /// display.
    /// </summary>
    public void TestTry()
    {
        if (AppData.instance.tryType == Enums.TryType.Hero)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                if (i == AppData.instance.tryId)
                {
                    
                    playerList[i].SetActive(true);
                }
                else
                {
                    playerList[i].SetActive(false);
                }
            }

            bloodVolume = MonoSingleton<ConfigManager>.instance.SkinConfig.GetInfo(AppData.instance.tryId).hp;
            this.maxbloodVolume = this.bloodVolume;
            enpcHealthBar.MaxValue = (int) maxbloodVolume;
            enpcHealthBar.Value = (int) bloodVolume;
        }

        if (AppData.instance.tryType == Enums.TryType.Weapon)
        {
            ShowWeapon(AppData.instance.tryId);
            attackNum = MonoSingleton<ConfigManager>.instance.weaponConfig.GetInfo(AppData.instance.tryId).atk;
        }

        if (RunDlg.instance != null)
        {
            RunDlg.instance.RefreshAtkHp();
        }
    }
}
