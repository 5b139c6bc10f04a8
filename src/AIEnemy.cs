/*
 * Runs one pooled enemy. It picks one of four axis directions by raycasting, walks to a point just
 * short of whatever the ray hit, and turns with DOTween before each leg. LateUpdate does the
 * per-frame work only while the game is in play, the enemy is alive and the player is alive and
 * not game over. That work covers walking, frame-counted attack, grenade and boss timers, poison
 * ticks and knock-back. A hit goes through ReduceBloodVolume, which can start a knock-back toward
 * the player's move target. HitAndFly then either calls Die or starts a jump arc, and Jump runs
 * that arc from OnUpdate. The enemy lands on aiEndPoint and holds for stopTime frames before Test
 * picks a new direction. Init must run on every reuse from the pool, because it resets this state
 * and starts OutTime, which makes the first pick.
 */
using System;
using JalveTia.Pool;
using DG.Tweening;
using SnazzlebotTools.ENPCHealthBars;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// OnUpdate, restore and the pooled lifecycle come from Pooled_BehaviorUnit; jump motion runs from
/// OnUpdate and all other per-frame logic runs from LateUpdate.
/// </summary>
public class AIEnemy : Pooled_BehaviorUnit {
    [Header("血量攻击力")]
    public AiAtkHPInfo aiAtkHPInfo;

    [Header("敌人信息")]
    public AiEnemyItemInfo aiEnemyItemInfo;
    [Header("敌人ID")]
    public int enemyId;
    [Header("是否可以被击中")]
    public bool beHitBool = true;

    [Header("待机动作")]
    public Enums.AnimName idleAnimName;
    [Header("反角的攻击动作")]
    public Enums.AnimName atkAnimName;
    [Header("反角的攻击动作2")]
    public Enums.AnimName atkAnimName2 = Enums.AnimName.AiAttack;
    [Header("反角的正常行走动作")]
    public Enums.AnimName walkAnimName;
    [Header("是否死亡")]
    public bool dieBool;

    [Header("攻击")]
    public bool attackBool;
    [Header("行走时候攻击")]
    public bool moveAttackBool;
    /// <summary>
    /// Frames counted toward enemyPropItem.attackSpeed in Attack; it is reset to 0 on each shot, in
    /// StartTimeAttack and in Init.
    /// </summary>
    [Header("计时")]
    int attackTime;
    /// <summary>
    /// StartTimeAttack acts only while this is false, so detection damages the player once until
    /// the roaming branch of LateUpdate clears the flag again.
    /// </summary>
    [Header("开始计时攻击")]
    bool startTimeAttackBool;

    [Header("子弹生成点")]
    public Transform bulletPoint;
    [Header("子弹生成点2")]
    public Transform bulletPoint2;
    [Header("子弹移动到的点")]
    public Transform bulletEndPoint;

    [Header("角色属性")]
    public EnemyPropItem enemyPropItem;
    [Header("生命力（上限")]
    public float allHp;
    [Header("血量UI的位置")]
    public Transform hpPoint;

    [SpaceAttribute(10)]
    [Header("动画")]
    public Animator aiAnim;

    [Header("旋转的节点")]
    public Transform rotateObj;
    [Header("旋转速度")]
    public float rotateSpeed = 1;
    [Header("旋转速度2")]
    float rotateSpeedOld = 1;

    [Header("移动中")]
    public bool moveBoolIng;
    /// <summary>
    /// Index order matters: 0 is -x, 1 is +x, 2 is +z and 3 is -z, and the endPoint, endQu,
    /// opposite-direction and spawn-yaw switches in Test all assume it.
    /// </summary>
    [Header("移动的方向")]
    List<Vector3> direction = new List<Vector3> { new Vector3 { x = -1, y = 0, z = 0 }, new Vector3 { x = 1, y = 0, z = 0 }, new Vector3 { x = 0, y = 0, z = 1 }, new Vector3 { x = 0, y = 0, z = -1 }, };
    int moveDirection;
    /// <summary>
    /// Stays -1 until Test has made a first pick; Test stores each pick here so the next call can
    /// avoid reversing.
    /// </summary>
    int oldMoveDirection = -1;
    /// <summary>
    /// Distance from the enemy to a ray hit in Test; hits 1 unit away or closer are dropped as
    /// directions without room.
    /// </summary>
    [Header("距离")]
    float des = 10;
    [Header("移动到的点")]
    Vector3 endPoint = Vector3.zero;
    [Header("四个方向的射线")]
    List<Ray> rayList = new List<Ray>();
    [Header("可以移动到的目标点的前面的物体")]
    Dictionary<int, Transform> obsList = new Dictionary<int, Transform>();
    Dictionary<int, Vector3> obsV3List = new Dictionary<int, Vector3>();
    List<int> indexList = new List<int>();
    int index;
    /// <summary>
    /// Gap left in front of an Obstacle hit. An ObstaclesBox under the hit object overrides it;
    /// otherwise the value from the last override stays.
    /// </summary>
    [Header("距离障碍物多远")]
    float desObst = 1;
    [Header("是否检测到角色了")]
    public bool testPlayerBool;

    [Header("开始跳")]
    public bool jumpIng;
    /// <summary>
    /// Jump state: time is the flight duration, speed2 the launch velocity, Gravity the accumulated
    /// fall velocity and dTime the seconds since launch.
    /// </summary>
    float time;
    Vector3 speed2;
    Vector3 Gravity;
    float dTime;
    [Header("跳跃的时候，落地后得停2秒")]
    public bool jumpEndStop;
    /// <summary>
    /// Frames counted after landing; JumpEndStopIng releases the hold when this reaches stopTime.
    /// </summary>
    int jumpEndStopTime;

    /// <summary>
    /// Replaced by DatasInfo.instance.g in JumpInit before any jump uses it.
    /// </summary>
    [Header("重力加速度")]
    float g = 9.8f;
    [Header("目标点")]
    public Vector3 target;

    [Header("移动速度")]
    float speed = 10;
    float verticalSpeed;
    Vector3 moveDirection2;
    float angleSpeed;
    float angle;

    public bool moveBool;

    public AiBullet aiBullet;

    [Header("是否显示检测区域")]
    public bool showVision = true;
    [Header("检测区域")]
    public MyEnemyVision myEnemyVision;

    protected override void OnInitFirst() { }

    protected override void OnInitSecond() {

    }

    /// <summary>
    /// Unlike LateUpdate, this checks only dieBool, so a jump in flight and the post-landing hold
    /// keep advancing without the game and player gates.
    /// </summary>
    protected override void OnUpdate() {

        if (!dieBool) {
            JumpIng();
            JumpEndStopIng();
        }
    }

    DG.Tweening.Tweener tweener;

    [Header("血条")]
    public ENPCHealthBar enpcHealthBar;

    /// <summary>
    /// aiEndPoint is created once from the scene template and kept across pool reuse; it marks
    /// where the next jump lands.
    /// </summary>
    private void OnEnable() {
        if (aiEndPoint == null) {
            aiEndPoint = Instantiate(ScenesInfo.instance.aiEndPoint).transform;
        }
    }

    /// <summary>
    /// Resets all per-spawn state. It turns second-based props into frame counts by multiplying by
    /// 60; for example, throwTime 2.5 gives 150 frames. It also records the spawn yaw that the
    /// first Test uses to choose a direction.
    /// </summary>
    public void Init(int _index) {
        oldMoveDirection = -1;
        beHitBool = true;
        localEulerAnglesY = this.transform.localEulerAngles.y;
        // With canMove false, Test does raycast roaming instead of returning early.
        aiPath.canMove = false;
        aiDestinationSetter.target = ScenesInfo.instance.endPoint;
        skill_5Time = 0;
        skill_5Bool = false;
        jumpEndStop = false;
        jumpEndStopTime = 0;
        enpcHealthBar.gameObject.SetActive(true);
        myEnemyVision.gameObject.SetActive(false);
        jumpIng = false;
        attackTime = 0;
        attackBool = false;
        moveAttackBool = false;
        // The first direction pick happens about 0.55 s later, after OutTime has rebuilt the rays.
        StartCoroutine(OutTime());
        myEnemyVision.vision_angle = enemyPropItem.vision_angle;
        myEnemyVision.vision_range = enemyPropItem.vision_range;

        efItem = null;
        poisonBool = false;
        ChangeMaterial(Enums.MaterialType.N_Material, (int)aiEnemyItemInfo.aiEnemyId);

        // longRangeAttTime becomes the frame count at which LongRangeAttack fires; a value of 0
        // turns the boss1 ranged attack off.
        longRangeAttTime = (int)(enemyPropItem.longRangeAttTime * 60);
        longRangeAttTime2 = 0;
        stopBool = false;
        stopBoolTime2 = 0;

        PlayBoss01Fire(false);

        if (atkFire2 != null) {
            atkFire2.gameObject.SetActive(false);
        }

        throwTime = (int)(enemyPropItem.throwTime * 60);
        explodeTime = (int)(enemyPropItem.explodeTime * 60);
        throwTimeGo = 0;
        ShowGrenade(true);

        hitAndFlyBool = false;
        flyMoveDirection = 0;
        hitAndFlyEnd = Vector3.zero;

        ShowWeapon(weaponId);

        // For boss17 this value only has to be above zero, because AI17Atk uses it as an enable
        // gate and times its stages with the ai17AtkTime fields.
        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss17) {
            longRangeAttTime = 1800;
        }

        ai17AtkV3 = new List<Vector3>();
        ai17AtkTime2Bool = false;
        moveNum = 0;
        // Saves the configured turn duration and walk speed so that Test can put them back after
        // the boss17 second stage changes them.
        rotateSpeedOld = rotateSpeed;
        moveSpeedOld = enemyPropItem.moveSpeed;


        ai17AtkTime3Num2 = 0;
        ai17AtkTime3Bool = false;


        ai17AtkTime1 = (int)(enemyPropItem.ai17AtkTime1 * 60);
        ai17AtkTime2 = (int)(enemyPropItem.ai17AtkTime2 * 60);
        ai17AtkTime3 = (int)(enemyPropItem.ai17AtkTime3 * 60);
        moveNumAll = enemyPropItem.moveNumAll;
        ai17BombNum = enemyPropItem.ai17BombNum;
        ai17AtkTime3Num = enemyPropItem.ai17AtkTime3Num;

        // Runs last so that the atk and hp labels show the values this spawn starts with.
        RefreshAtkHp();
    }

    /// <summary>
    /// Waits briefly and then resets the detection, idle and alive flags. It builds one ray per
    /// entry of direction from the current position, waits 0.5 s more and makes the first pick.
    /// </summary>
    IEnumerator OutTime() {
        yield return new WaitForSeconds(0.05f);
        rayList = new List<Ray>();
        testPlayerBool = false;
        PlayAnim(idleAnimName, false);
        moveBoolIng = false;
        dieBool = false;
        for (int i = 0; i < 4; i++) {
            Ray ray = new Ray(this.transform.position, direction[i]);
            rayList.Add(ray);
        }
        yield return new WaitForSeconds(0.5f);
        // The first pick uses the fast 0.1 s turn and lets the spawn yaw choose the direction.
        Test(true,true);
    }

    Quaternion qu0 = Quaternion.Euler(0, 0, 0);

    [Header("掉血的Item的父节点")]
    public Transform bloodLossParent;

    /// <summary>
    /// All gates must pass: no video ad playing, in game, the enemy alive and the player neither
    /// stopped nor game over. If any fails, nothing here runs, including the health bar fix-up.
    /// </summary>
    private void LateUpdate() {
        if (aiAnim != null) {
            if (!SDKControl.Instance.videoAdPlayingBool && DynamicData.Instance.inGame) {
                // Sets the health bar to identity rotation every frame, so it does not turn with
                // the enemy.
                enpcHealthBar.transform.rotation = qu0;
                if (!dieBool) {//没死亡
                    if (!PlayerControl.instance.stopBool) {//角色活着
                        if (!PlayerControl.instance.gameOver) {
                            // Roaming logic runs only while no player is detected, no attack is
                            // under way, the pool allows movement and the enemy is neither jumping
                            // nor knocked back.
                            if (!testPlayerBool && !attackBool && EnemyPool.instance.aiMoveBool && !jumpIng && !hitAndFlyBool) {
                                LongRangeAttack();
                                // Inside this branch testPlayerBool is false, so this line always
                                // clears startTimeAttackBool and re-arms StartTimeAttack for the
                                // next detection.
                                startTimeAttackBool = testPlayerBool;
                                MoveIng();
                                StopIng();
                                ThrowTimeIng();
                                AI17Atk();
                            }
                            AiTest();
                            Attack();//反角攻击
                            Skill_5Volume();//技能中毒持续掉血
                            HideVision();

                            HitAndFly();

                            // aiEnemy16 keeps its vision object switched on every frame.
                            if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy16) {
                                myEnemyVision.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks the next walk leg. It casts the four rays, keeps directions with room, chooses one,
    /// sets endPoint and the facing endQu, and then tweens rotateObj to endQu. The tween callback
    /// sets moveBoolIng so that MoveIng walks the leg, and MoveIng calls Test again on arrival.
    /// </summary>
    public void Test(bool _start = false,bool _faceSpawnYaw = false) {
        // While A* movement is active, only the turn tween is stopped and the rotation reset; no
        // leg is planned.
        if (aiPath.canMove) {
            tweener.Kill(false);
            rotateObj.localRotation = qu0;
            return;
        }
        moveBoolIng = false;
        // New collections on each call keep keys from the last pick out of this one and stop Add
        // from throwing on a repeated key.
        indexList = new List<int>();
        obsList = new Dictionary<int, Transform>();
        obsV3List = new Dictionary<int, Vector3>();
        for (int i = 0; i < rayList.Count; i++) {
            // Each ray is rebuilt from the current position, because the stored ones still start
            // where the last leg began.
            rayList[i] = new Ray(this.transform.position, direction[i]);

            RaycastHit hit;
            if (Physics.Raycast(rayList[i], out hit, 100, DatasInfo.instance.layerMask)) {
                Debug.DrawLine(this.transform.position, hit.point, Color.red);
                des = (transform.position - hit.point).magnitude;
                if (des > 1 ) {
                    obsV3List.Add(i, hit.point);
                    obsList.Add(i, hit.transform);
                    indexList.Add(i);
                }
            }
        }
        // If no direction has room, nothing changes after moveBoolIng was cleared, so the enemy
        // stands until AiTest, a landing or another caller runs Test again.
        if (obsList.Count != 0) {
            index = UnityEngine.Random.Range(0, indexList.Count);

            moveDirection = indexList[index];
            // For the first pick, the spawn yaw decides the direction: 0 gives +z, 90 gives +x,
            // 180 gives -z and 270 gives -x. This holds only if the yaw is one of these four
            // values, and only if that way has room; else the random pick stays.
            if (_faceSpawnYaw) {
                if (Math.Abs(localEulerAnglesY - 180) < 0.1f) {
                    moveDirection = 3;
                }
                if (Math.Abs(localEulerAnglesY) < 0.1f || Math.Abs(localEulerAnglesY - 360) < 0.1f) {
                    moveDirection = 2;
                }
                if (Math.Abs(localEulerAnglesY - 270) < 0.1f) {
                    moveDirection = 0;
                }
                if (Math.Abs(localEulerAnglesY - 90) < 0.1f) {
                    moveDirection = 1;
                }
                if (!obsList.ContainsKey(moveDirection)) {
                    moveDirection = indexList[index];
                }
            }else if (indexList.Count > 1) {
                if (oldMoveDirection == 0) {
                    oppositeMoveDirection = 1;
                }
                if (oldMoveDirection == 1) {
                    oppositeMoveDirection = 0;
                }
                if (oldMoveDirection == 2) {
                    oppositeMoveDirection = 3;
                }
                if (oldMoveDirection == 3) {
                    oppositeMoveDirection = 2;
                }
                while (moveDirection == oppositeMoveDirection) {
                    index = UnityEngine.Random.Range(0, indexList.Count);
                    moveDirection = indexList[index];
                }
            }

            // If two rays hit the same Transform, the pick can switch to the first key in the
            // enumeration that maps to it; otherwise it stays.
            foreach (var item in obsList.Keys) {
                if (obsList[moveDirection]==obsList[item]) {
                    moveDirection = item;
                    break;
                }
            }

            oldMoveDirection = moveDirection;

            // For an Obstacle, the leg stops desObst short of the ray's hit point on the moving
            // axis, with y fixed at 0.5. For example, moving +x with a hit at x = 8 and desObst 1
            // gives endPoint.x = 7, with z unchanged.
            if (obsList[moveDirection].gameObject.CompareTag(Enums.Obst.Obstacle.ToString())) {//障碍物
                if (obsList[moveDirection].GetComponentInChildren<ObstaclesBox>() != null) {
                    desObst = obsList[moveDirection].GetComponentInChildren<ObstaclesBox>().desObst;
                }
                if (moveDirection == 0) {
                    endPoint = new Vector3(obsV3List[moveDirection].x + desObst, 0.5f, this.transform.position.z);
                }
                if (moveDirection == 1) {
                    endPoint = new Vector3(obsV3List[moveDirection].x - desObst, 0.5f, this.transform.position.z);
                }
                if (moveDirection == 2) {
                    endPoint = new Vector3(this.transform.position.x, 0.5f, obsV3List[moveDirection].z - desObst);
                }
                if (moveDirection == 3) {
                    endPoint = new Vector3(this.transform.position.x, 0.5f, obsV3List[moveDirection].z + desObst);
                }
            }
            // A Boundary uses the hit object's own position instead of the hit point, with a fixed
            // 0.75 gap. If the hit has neither tag, endPoint keeps its previous value.
            if (obsList[moveDirection].gameObject.CompareTag(Enums.Obst.Boundary.ToString())) {//边界
                if (moveDirection == 0) {
                    endPoint = new Vector3(obsList[moveDirection].position.x + 0.75f, 0.5f, this.transform.position.z);
                }
                if (moveDirection == 1) {
                    endPoint = new Vector3(obsList[moveDirection].position.x - 0.75f, 0.5f, this.transform.position.z);
                }
                if (moveDirection == 2) {
                    endPoint = new Vector3(this.transform.position.x, 0.5f, obsList[moveDirection].position.z - 0.75f);
                }
                if (moveDirection == 3) {
                    endPoint = new Vector3(this.transform.position.x, 0.5f, obsList[moveDirection].position.z + 0.75f);
                }
            }

            // Yaw for each direction: -x is -90, +x is 90, +z is 0 and -z is 180, since Unity yaw
            // 0 faces +z.
            if (moveDirection == 0) {
                endQu = Quaternion.Euler(0, -90, 0);
            }
            if (moveDirection == 1) {
                endQu = Quaternion.Euler(0, 90, 0);
            }
            if (moveDirection == 2) {
                endQu = Quaternion.Euler(0, 0, 0);
            }
            if (moveDirection == 3) {
                endQu = Quaternion.Euler(0, 180, 0);
            }

            // During the boss17 run stage, each Test counts one leg. With moveNumAll 2, the third
            // call resets the counter and restores the saved speed and turn duration.
            if (ai17AtkTime2Bool) {//bosds17随机动画，第二个动画
                moveNum++;
                if (moveNum > moveNumAll) {
                    moveNum = 0;
                    enemyPropItem.moveSpeed = moveSpeedOld;
                    ai17AtkTime2Bool = false;
                    rotateSpeed = rotateSpeedOld;
                }
            }

            // The start and post-landing turns take a fixed 0.1 s; other turns last rotateSpeed
            // seconds, which is 0 during the boss17 run stage.
            if (_start) {
                if (tweener != null && tweener.IsActive() && tweener.IsPlaying()) {
                    tweener.Kill(false);
                    tweener = null;
                }
                tweener = rotateObj.DORotateQuaternion(endQu, 0.1f);
                tweener.OnComplete(() => {
                    if (!dieBool) {

                        // While the enemy holds after landing, the callback leaves moveBoolIng
                        // false, so the enemy does not walk until JumpEndStopIng calls Test(true).
                        if (jumpEndStop) {
                            return;
                        }

                        // aiEnemy16 is never set moving by these callbacks, so it turns but stays
                        // in place.
                        if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                            PlayAnim(walkAnimName, false);
                            moveBoolIng = true;
                            // When the pool disallows movement, idle plays at once even though
                            // moveBoolIng is set. MoveIng is reached only through the roaming
                            // branch, which also requires aiMoveBool.
                            if (!EnemyPool.instance.aiMoveBool) {
                                PlayAnim(idleAnimName, true);
                            }
                        }

                    }
                });
            } else {
                if (tweener != null && tweener.IsActive() && tweener.IsPlaying()) {
                    tweener.Kill(false);
                    tweener = null;
                }
                tweener = rotateObj.DORotateQuaternion(endQu, rotateSpeed);
                tweener.OnComplete(() => {
                    if (!dieBool) {

                        if (jumpEndStop) {
                            return;
                        }

                        if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                            if (!ai17AtkTime2Bool) {
                                PlayAnim(walkAnimName, false);
                            } else {
                                PlayAnim(Enums.AnimName.Run, true);
                            }
                            moveBoolIng = true;
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Steps toward endPoint by moveSpeed units per second. Within 0.01 it snaps to the point and
    /// calls Test, so the legs chain one after another. stopBool pauses it.
    /// </summary>
    public void MoveIng() {
        if (moveBoolIng && !stopBool) {
            // Walking cancels any pending AiTest retry.
            atTestBool = false;
            transform.position = this.transform.position = Vector3.MoveTowards(this.transform.position, endPoint, enemyPropItem.moveSpeed * Time.deltaTime);
            if ((transform.position - endPoint).magnitude <= 0.01f) {
                moveBoolIng = false;
                this.transform.position = endPoint;
                Test();
            }

            // Restores the walk or run clip when another clip, such as the hit animation, is
            // showing. An attack or a grenade throw in progress is left alone.
            if (!dieBool && !attackBool && !moveAttackBool) {
                if (aiAnim.GetCurrentAnimatorClipInfo(0) != null) {
                    if (aiAnim.GetCurrentAnimatorClipInfo(0).Length != 0) {
                        if (aiAnim.GetCurrentAnimatorClipInfo(0)[0].clip.name != Enums.AnimName.AiWalk.ToString() &&
                            aiAnim.GetCurrentAnimatorClipInfo(0)[0].clip.name != Enums.AnimName.AIGrenadeWalk.ToString()
                             && aiAnim.GetCurrentAnimatorClipInfo(0)[0].clip.name != Enums.AnimName.Run.ToString()) {
                            if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                                if (!ai17AtkTime2Bool) {
                                    PlayAnim(walkAnimName, false);
                                } else {
                                    PlayAnim(Enums.AnimName.Run, false);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Also resets speed to 1, which undoes the freeze that Jump applies for skill_7. With nowPlay
    /// the state restarts from time 0 on layer 0; without it, Play does not restart a state that is
    /// already playing.
    /// </summary>
    public void PlayAnim(Enums.AnimName _animName, bool nowPlay = false) {
        if (aiAnim != null) {
            aiAnim.speed = 1;
            if (nowPlay) {
                aiAnim.Play(_animName.ToString(), 0, 0f);
            } else {
                aiAnim.Play(_animName.ToString());
            }
        }
    }

    /// <summary>
    /// Called on detection. It damages the player at once, starts the Attack timer from 0 and
    /// blocks repeats until the roaming branch clears startTimeAttackBool.
    /// </summary>
    public void StartTimeAttack() {
        if (!startTimeAttackBool) {

            if (jumpEndStop) {
                return;
            }

            attackTime = 0;
            PlayAnim(idleAnimName, false);
            attackBool = true;
            startTimeAttackBool = true;
            PlayerReduceBloodVolume();
        }
    }

    public void PlayerReduceBloodVolume() {

        // No damage is dealt while the enemy holds after landing.
        if (jumpEndStop) {
            return;
        }

        PlayerControl.instance.ReduceBloodVolume(enemyPropItem.atk);
    }

    [Header("是否有中毒技能")]
    public bool skill_5Bool;
    [Header("中毒计时")]
    int skill_5Time;
    [Header("中毒了，多久掉一次血")]
    int skill_5AllTime = 60;

    /// <summary>
    /// Frames to hold after landing: skill_7 seconds times 60, or 0, which releases the hold on the
    /// next tick.
    /// </summary>
    [Header("跳跃到某个点后，停留的时间")]
    int stopTime;

    float des2 = 10;



    [Header("是否已经生成了毒雾")]
    bool poisonBool;
    [Header("毒雾特效")]
    EfItem efItem;

    [Header("模型")]
    public SkinnedMeshRenderer meshObj;

    [Header("远程攻击CD")]
    public int longRangeAttTime;
    /// <summary>
    /// Frame counter shared by the boss1 ranged attack and the boss17 stage timing; it advances
    /// only while the enemy walks.
    /// </summary>
    public int longRangeAttTime2 = 0;

    /// <summary>
    /// A movement pause set by the boss attacks. StopIng clears it after 150 frames, and
    /// Ai17AtkTime2 clears it after 2 s.
    /// </summary>
    [Header("停下")]
    bool stopBool = false;
    int stopBoolTime1 = 150;
    int stopBoolTime2 = 0;

    [Header("解冻，生成冰渣的点")]
    public Transform icePoint;

    [Header("A*类")]
    public Pathfinding.AIPath aiPath;
    [Header("目标类")]
    public Pathfinding.AIDestinationSetter aiDestinationSetter;

    float endPointDes;
    public Transform aiEndPoint;

    [Header("攻击的特效")]
    public ParticleSystem boss01Fire;
    [Header("攻击的特效2")]
    public ParticleSystem atkFire2;
    [Header("手榴弹生成的时间间隔")]
    public int throwTime;
    [Header("手榴弹爆炸的倒计时")]
    public int explodeTime;
    [Header("生成手榴弹的倒计时")]
    int throwTimeGo;
    [Header("手榴弹模型")]
    public GameObject grenade;

    /// <summary>
    /// Spawn yaw captured in Init; only the first Test, with _faceSpawnYaw, reads it.
    /// </summary>
    [Header("用角度拍判断一开始的方向")]
    float localEulerAnglesY;

    [Header("反角身上的一些武器道具")]
    public List<GameObject> weaponList;
    [Header("显示的武器ID")]
    public int weaponId;

    Quaternion endQu = Quaternion.Euler(0, 0, 0);

    [Header("被击飞")]
    public bool hitAndFlyBool;

    [Header("击飞方向")]
    public int flyMoveDirection;
    /// <summary>
    /// Knock-back target. It is reset to zero after arrival and is meaningful only while
    /// hitAndFlyBool is set.
    /// </summary>
    [Header("击飞到的目标点")]
    public Vector3 hitAndFlyEnd = Vector3.zero;
    [Header("击飞的距离")]
    float hitAndFlyDes = 3;
    /// <summary>
    /// HitAndFly overwrites this from DatasInfo on every call.
    /// </summary>
    [Header("击飞速度")]
    float hitAndFlySpeed = 30;

    /// <summary>
    /// Frame marks on longRangeAttTime2 that start boss17 stages one, two and three, converted from
    /// seconds in Init.
    /// </summary>
    int ai17AtkTime1 = 0;
    int ai17AtkTime2 = 0;
    int ai17AtkTime3 = 0;

    [Header("面向的点")]
    List<Vector3> ai17AtkV3 = new List<Vector3>();
    [Header("正在第二段攻击")]
    bool ai17AtkTime2Bool = false;
    [Header("连续寻路的次数")]
    int moveNum;
    [Header("需要连续寻路的次数")]
    int moveNumAll = 2;
    [Header("移动速度2")]
    float moveSpeedOld = 1.5f;
    [Header("喷射炸弹的个数")]
    int ai17BombNum = 2;
    [Header("最后一次喷射炸弹的次数总")]
    public int ai17AtkTime3Num = 2;
    [Header("最后一次喷射炸弹的次数2")]
    public int ai17AtkTime3Num2 = 0;
    [Header("正在第三段攻击")]
    public bool ai17AtkTime3Bool;

    int oppositeMoveDirection;
    int randomNum;

    /// <summary>
    /// Reset on landing and otherwise not read here.
    /// </summary>
    int canSearchTime;

    /// <summary>
    /// Set after each shot. AiTest then counts atTestTime while the enemy stands idle and not
    /// attacking, and Attack zeroes the count on every attacking frame.
    /// </summary>
    bool atTestBool;
    int atTestTime;

    /// <summary>
    /// Hides the vision cone when it is shown, cancels walking and any landing hold, then advances
    /// the arc one step.
    /// </summary>
    private void JumpIng() {
        if (jumpIng && !dieBool) {


            if (myEnemyVision != null) {
                if (showVision) {
                    attackBool = false;
                    myEnemyVision.gameObject.SetActive(false);
                }
            }
           
            jumpEndStop = false;
            moveBoolIng = false;
            Jump();
        }
    }

    int showAtkHpFour;

    /// <summary>
    /// Retry timer: 120 idle frames after an attack ends, Test is called so the enemy resumes
    /// roaming.
    /// </summary>
    private void AiTest() {
        if (!dieBool) {
            if (!moveBoolIng) {
                if (!attackBool) {
                    if (atTestBool) {
                        atTestTime++;
                        if (atTestTime >= 120) {
                            atTestBool = false;
                            Test();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once the hold ends, it restores the poisoned or normal material and plays the ice-break
    /// effects if skill_7 froze the enemy. It then calls Test(true) for a fast turn onto a new leg.
    /// </summary>
    private void JumpEndStopIng() {
        if (jumpEndStop) {
            jumpEndStopTime++;
            if (jumpEndStopTime >= stopTime) {

                if (myEnemyVision != null) {
                    if (showVision) {
                        attackBool = false;
                        myEnemyVision.gameObject.SetActive(false);
                    }
                }
                if (poisonBool) {
                    ChangeMaterial(Enums.MaterialType.P_Material, (int)aiEnemyItemInfo.aiEnemyId);
                } else {
                    ChangeMaterial(Enums.MaterialType.N_Material, (int)aiEnemyItemInfo.aiEnemyId);
                }
                if (PlayerControl.instance.skill_7 > 0) {
                    SoundManager.instance.Play(Enums.SoundId.iceBreak);
                    EfPool.instance.CreateItem(11, rotateObj.position, rotateObj);
                    EfPool.instance.CreateItem(10, icePoint.position);
                }
                jumpEndStop = false;
                jumpEndStopTime = 0;

                Test(true);
            }
        }
    }

    /// <summary>
    /// Every skill_5AllTime frames it deals attackNum times skill_5, with no knock-back. For
    /// example, attackNum 2 and skill_5 0.5 remove 1 hp per 60 frames, before ATK_UP.
    /// </summary>
    private void Skill_5Volume() {//技能中毒
        if (skill_5Bool) {
            skill_5Time++;
            if (skill_5Time >= skill_5AllTime) {
                skill_5Time = 0;
                ReduceBloodVolume(PlayerControl.instance.attackNum * PlayerControl.instance.skill_5,false);
            }
        }
    }

    /// <summary>
    /// Applies bonuses and lowers both the health bar and hp, then updates labels, total damage and
    /// the boss bar. By default it starts a knock-back. Death is not checked here; HitAndFly checks
    /// hp once the knock-back ends.
    /// </summary>
    public void ReduceBloodVolume(float _volume, bool _jump = true) {
        if (!dieBool) {

            if (PlayerControl.instance.ATK_UP > 0) {
                // ATK_UP is a fraction added on top, so 10 damage with ATK_UP 0.5 becomes 15.
                _volume = _volume + (_volume * PlayerControl.instance.ATK_UP);
            }

            if (PlayerControl.instance.ATK_HIKE) {
                if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.boss1 && aiEnemyItemInfo.aiEnemyId !=
               Enums.AiEnemyId.boss2 && aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy3 && aiEnemyItemInfo.aiEnemyId !=
               Enums.AiEnemyId.aiEnemy7) {
                    // With ATK_HIKE, enemies other than the four listed ids take damage equal to
                    // their current hp, which drops them to 0.
                    _volume = enemyPropItem.hp;
                }
            }
            // The bar loses the truncated integer amount, while hp loses the full float, so the
            // two can drift apart by fractions.
            enpcHealthBar.Value = enpcHealthBar.Value - (int)_volume;
            enemyPropItem.hp = enemyPropItem.hp - _volume;
            RefreshAtkHp();
            ScenesInfo.instance.totaldamage += (int)_volume;

            if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1 || aiEnemyItemInfo.aiEnemyId ==
                Enums.AiEnemyId.boss2 || aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy3 || aiEnemyItemInfo.aiEnemyId ==
                Enums.AiEnemyId.aiEnemy7) {
                RunDlg.instance.ReduceBossBlood(enemyPropItem.hp);
            }

            // Damage numbers are parented to bloodLossParent; Die returns any still there to the
            // pool.
            EfPool.instance.CreateItem(5, Vector3.zero, bloodLossParent, (int)_volume);

            if (!jumpIng) {
                // Chooses the landing point of the jump that follows knock-back. It is skipped
                // mid-jump so the current target stays fixed.
                aiEndPoint.position = ScenesInfo.instance.JumpPointV(this.transform.position);
            }


            // The knock-back end keeps the enemy's own coordinates except on the player's move
            // axis. Directions 0 and 1 take the player's endPoint.x, and 2 and 3 take its
            // endPoint.z.
            if (_jump) {
                moveBoolIng = false;
                PlayAnim(Enums.AnimName.AIHit,true);
                flyMoveDirection = PlayerControl.instance.moveDirection;
                hitAndFlyEnd = this.transform.position;
                if (flyMoveDirection == 0) {
                    hitAndFlyEnd = new Vector3(PlayerControl.instance.endPoint.x, hitAndFlyEnd.y, hitAndFlyEnd.z);
                }
                if (flyMoveDirection == 1) {
                    hitAndFlyEnd = new Vector3(PlayerControl.instance.endPoint.x, hitAndFlyEnd.y, hitAndFlyEnd.z);
                }
                if (flyMoveDirection == 2) {
                    hitAndFlyEnd = new Vector3(hitAndFlyEnd.x, hitAndFlyEnd.y, PlayerControl.instance.endPoint.z);
                }
                if (flyMoveDirection == 3) {
                    hitAndFlyEnd = new Vector3(hitAndFlyEnd.x, hitAndFlyEnd.y, PlayerControl.instance.endPoint.z);
                }
                hitAndFlyBool = true;
                // Kill(false) stops the turn without running its OnComplete, so the callback
                // cannot set moveBoolIng during the knock-back.
                tweener.Kill(false);
            }
        }
    }

    /// <summary>
    /// While attacking, it acts once every attackSpeed frames. If the player is still detected it
    /// stops the turn tween, arms the AiTest retry and plays the attack animation for this id.
    /// Otherwise it ends the attack.
    /// </summary>
    private void Attack() {
        if (attackBool && !jumpEndStop) {
            atTestTime = 0;
            attackTime++;
            if (attackTime >= enemyPropItem.attackSpeed) {
                attackTime = 0;
                if (testPlayerBool) {
                    if (tweener != null) {
                        if (tweener.IsPlaying()) {
                            tweener.Kill(false);
                            tweener = null;
                        }
                    }

                    atTestBool = true;

                    if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy3) {
                        // The explosion position is stored on the bullet pool before the grenade
                        // animation plays.
                        AiBulletPool.instance.explosionPos = new Vector3(bulletPoint2.position.x, 0.6f, bulletPoint2.position.z);
                        PlayAnim(Enums.AnimName.AIGrenade2, true);
                    } else if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1) {
                        PlayAnim(Enums.AnimName.Boss1AttackFront, true);
                    } else {
                        aiAnim.Play(atkAnimName.ToString(), 0, 0f);
                    }
                } else {
                    attackBool = false;
                }
            }
        }
    }

    /// <summary>
    /// Spawns a pooled bullet of type _index from bulletPoint toward bulletEndPoint with this
    /// enemy's atk; nothing happens without a bulletPoint.
    /// </summary>
    public void CreateBullet(int _index) {
        if (bulletPoint != null) {
            AiBulletPool.instance.CreateBullet(_index, bulletPoint, bulletEndPoint.position, enemyPropItem.atk);
        }
    }

    /// <summary>
    /// Runs at most once per life because of poisonBool. The effect is kept in efItem so that Die
    /// can return it to the pool.
    /// </summary>
    private void Poison() {//技能中毒
        if (!poisonBool && PlayerControl.instance.skill_5 > 0) {
            ChangeMaterial(Enums.MaterialType.P_Material, (int)aiEnemyItemInfo.aiEnemyId);
            poisonBool = true;
            //上毒的粒子效果
            efItem = EfPool.instance.CreateItem(7, rotateObj.position, rotateObj).GetComponent<EfItem>();
        }
    }

    private void Ice() {
        ChangeMaterial(Enums.MaterialType.I_Material, (int)aiEnemyItemInfo.aiEnemyId);
    }

    private void ChangeMaterial(Enums.MaterialType _type, int _id) {
    }

    /// <summary>
    /// Boss1 only: it counts walking frames, and at longRangeAttTime it stops, sets the 150-frame
    /// pause, turns to face the player over 0.3 s and then plays the attack animation.
    /// </summary>
    private void LongRangeAttack() {//boss1的远程技能
        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1) {
            if (moveBoolIng && !PlayerControl.instance.stopBool) {
                if (longRangeAttTime > 0) {
                    if (!jumpEndStop) {
                        if (!PlayerControl.instance.gameOver) {
                            longRangeAttTime2++;
                            if (longRangeAttTime2 >= longRangeAttTime) {
                                moveBoolIng = false;
                                stopBool = true;
                                longRangeAttTime2 = 0;
                                tweener.Kill(false);
                                tweener = rotateObj.DOLookAt(PlayerControl.instance.moveObj.transform.position, 0.3f);
                                tweener.OnComplete(() => {
                                    PlayAnim(atkAnimName, true);
                                });
                            }
                        }
                    }
                }
            }
        }
    }

    private void StopIng() {
        if (stopBool) {
            stopBoolTime2++;
            if (stopBoolTime2 >= stopBoolTime1) {
                stopBoolTime2 = 0;
                stopBool = false;
            }
        }
    }

    /// <summary>
    /// For boss1 it fires one bullet at the player and num - 1 more at random points within 0.7 on
    /// x and z around the player; num 3 gives one aimed and two scattered. For boss17 it fires one
    /// bullet, with an effect, at each point stored by AI17AtkIng.
    /// </summary>
    public void RandomCreateBullet(int num) {
        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1) {
            PlayBoss01Fire(true);
            SoundManager.instance.Play(Enums.SoundId.bomb_launch);
            // Random.Range with float bounds includes both 7 and 12.
            AiBulletPool.instance.CreateBullet(2, bulletPoint, PlayerControl.instance.moveObj.transform.position, enemyPropItem.atk, null, UnityEngine.Random.Range(7f, 12f));
            Vector3 endP = Vector3.zero;
            float x = PlayerControl.instance.moveObj.transform.position.x;
            float y = PlayerControl.instance.moveObj.transform.position.y;
            float z = PlayerControl.instance.moveObj.transform.position.z;
            for (int i = 0; i < num - 1; i++) {
                SoundManager.instance.Play(Enums.SoundId.bomb_launch);
                endP = new Vector3(UnityEngine.Random.Range(x - 0.7f, x + 0.7f), y, UnityEngine.Random.Range(z - 0.7f, z + 0.7f));
                AiBulletPool.instance.CreateBullet(2, bulletPoint, endP, enemyPropItem.atk, null, UnityEngine.Random.Range(7f, 12f));
            }
        }

        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss17) {
            for (int i = 0; i < ai17AtkV3.Count; i++) {
                EfPool.instance.CreateItem(23, ai17AtkV3[i], null);
                AiBulletPool.instance.CreateBullet(5, bulletPoint, ai17AtkV3[i], enemyPropItem.atk, null, UnityEngine.Random.Range(7f, 12f));
            }
        }
    }

    /// <summary>
    /// During the boss17 third stage, each call fires another volley instead of resuming the walk.
    /// Otherwise it turns to endQu over 0.5 s and sets the enemy walking again, with the same
    /// landing-hold guard as Test.
    /// </summary>
    public void PlayTweener() {
        if (ai17AtkTime3Bool) {
            AI17AtkIng();
            return;
        }
        tweener = rotateObj.DORotateQuaternion(endQu, 0.5f);
        tweener.OnComplete(() => {
            if (!dieBool) {

                if (jumpEndStop) {
                    return;
                }

                if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                    PlayAnim(walkAnimName, false);
                }
                moveBoolIng = true;
                if (!EnemyPool.instance.aiMoveBool) {
                    PlayAnim(idleAnimName, true);
                }
            }
        });
    }

    /// <summary>
    /// Without a boss01Fire assigned this does nothing; showing it also restarts the particles.
    /// </summary>
    public void PlayBoss01Fire(bool _show) {
        if (boss01Fire == null) {
            return;
        }
        boss01Fire.gameObject.SetActive(_show);
        if (_show) {
            boss01Fire.Play();
        }
    }

    /// <summary>
    /// A throwTime of 0 turns grenades off. Otherwise, every throwTime walking frames it stores the
    /// explosion position and plays the throw. moveAttackBool keeps MoveIng from switching back to
    /// the walk clip.
    /// </summary>
    private void ThrowTimeIng() {
        if (throwTime != 0) {
            if (!dieBool && moveBoolIng && !PlayerControl.instance.stopBool) {
                throwTimeGo++;
                if (throwTimeGo >= throwTime) {
                    AiBulletPool.instance.explosionPos = new Vector3(bulletPoint.position.x, 0.4f, bulletPoint.position.z);
                    throwTimeGo = 0;
                    moveAttackBool = true;
                    PlayAnim(Enums.AnimName.AIGrenade);
                }
            }
        }
    }

    public void Boss2Atk(float _atk) {
        PlayerControl.instance.ReduceBloodVolume(_atk);
    }

    public void ShowGrenade(bool _show) {
        if (grenade != null) {
            grenade.SetActive(_show);
        }
    }

    /// <summary>
    /// Shows the vision cone while walking. The hide branch is reached only when HitAndFly calls
    /// this after setting dieBool, and only if the enemy was walking.
    /// </summary>
    private void HideVision() {
        if (moveBoolIng) {
            if (myEnemyVision != null) {

                if (showVision) {
                    if (!dieBool) {
                        myEnemyVision.gameObject.SetActive(true);
                    } else {
                        if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                            myEnemyVision.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves toward hitAndFlyEnd by fixedDeltaTime times hitAndFlySpeed per call; with the default
    /// 0.02 and 30, that is 0.6 units. On arrival, an enemy with hp at or below 0 dies, and any
    /// other enemy starts a jump toward aiEndPoint.
    /// </summary>
    private void HitAndFly() {
        hitAndFlySpeed = DatasInfo.instance.hitAndFlySpeed;
        if (hitAndFlyBool) {
            this.transform.position = Vector3.MoveTowards(this.transform.position, hitAndFlyEnd, Time.fixedDeltaTime * hitAndFlySpeed);
            if ((this.transform.position - hitAndFlyEnd).magnitude <= 0.01f) {
                hitAndFlyBool = false;
                this.transform.position = hitAndFlyEnd;
                hitAndFlyEnd = Vector3.zero;
                if (enemyPropItem.hp <= 0) {
                    dieBool = true;
                    HideVision();
                    myEnemyVision.gameObject.SetActive(false);
                    enpcHealthBar.gameObject.SetActive(false);
                    Die();
                } else {
                    JumpInit();
                    //角色打中物体的粒子特效
                    if (PlayerControl.instance.obstacles != null) {
                        PlayerControl.instance.obstacles.PlayHuaPanAnim(flyMoveDirection);
                    }
                }
                flyMoveDirection = 0;
            }
        }
    }

    /// <summary>
    /// Sets up a ballistic jump to aiEndPoint lasting time seconds. It hides EfItem children during
    /// flight and clears localRotation so that Translate steps along the parent-aligned axes.
    /// </summary>
    private void JumpInit() {
        for (int i = 0; i < rotateObj.childCount; i++) {
            if (rotateObj.GetChild(i).GetComponent<EfItem>() != null) {
                rotateObj.GetChild(i).gameObject.SetActive(false);
            }
        }

        target = aiEndPoint.position;
        dTime = 0;
        // These defaults are replaced at once by the DatasInfo values on the next lines.
        time = 0.7f;
        g = -30;
        time = DatasInfo.instance.time;
        g = DatasInfo.instance.g;
        this.transform.localRotation = qu0;
        // The vertical launch speed is dy / t - 0.5 g t, so that the fall under g reaches target.y
        // at time t. With dy 0, t 0.7 and g -30, that is 10.5 up, with the horizontal speed dx /
        // t.
        speed2 = new Vector3((target.x - this.transform.position.x) / time, (target.y - this.transform.position.y) / time - 0.5f * g * time, (target.z - this.transform.position.z) / time);
        Gravity = new Vector3(0, 0, 0);
        jumpIng = true;
    }

    /// <summary>
    /// Takes one arc step per call, adding g times the elapsed time to the vertical velocity. The
    /// landing test passes once y drops to target.y; the enemy then snaps to aiEndPoint at height
    /// 0.5 and applies the poison and ice skills.
    /// </summary>
    private void Jump() {
        #region 匀速 先向上再向下
        Gravity.y = g * (dTime += Time.deltaTime);
        this.transform.Translate(speed2 * Time.deltaTime);
        this.transform.Translate(Gravity * Time.deltaTime);
        #endregion

        if (transform.position.y <= target.y) {
            beHitBool = true;
            canSearchTime = 0;
            jumpIng = false;
            moveBoolIng = false;
            if (aiEnemyItemInfo.aiEnemyId != Enums.AiEnemyId.aiEnemy16) {
                PlayAnim(walkAnimName, true);
            }
            this.transform.position = new Vector3(aiEndPoint.position.x, 0.5f, aiEndPoint.position.z);
            jumpEndStopTime = 0;

            if (PlayerControl.instance.skill_5 > 0) {
                skill_5Bool = true;
            }

            Poison();//技能中毒：1.创建中毒的效果 2.不停的掉血
            if (PlayerControl.instance.skill_7 > 0) {
                // Freezes the animator for the hold. The next PlayAnim sets speed back to 1.
                aiAnim.speed = 0;
                Ice();
                stopTime = (int)(PlayerControl.instance.skill_7 * 60);
            } else {
                stopTime = 0;
            }
            // Starts the landing hold counted by JumpEndStopIng; with stopTime 0 it ends on the
            // next tick.
            jumpEndStop = true;
            for (int i = 0; i < rotateObj.childCount; i++) {
                if (rotateObj.GetChild(i).GetComponent<EfItem>() != null) {
                    rotateObj.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Counts the kill, plays the hit effect, shakes the camera, returns damage numbers and the
    /// poison effect to the pool, checks for game over and then calls restore from the pooled base.
    /// </summary>
    public void Die() {
        // Integer Random.Range excludes the upper bound, so this gives 10 to 12, and 30 to 44 for
        // the listed boss ids.
        randomNum = UnityEngine.Random.Range(10, 13);
        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss1 || aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss2 || aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy3 ||
            aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.aiEnemy7) {
            randomNum = UnityEngine.Random.Range(30, 45);
        }
        enpcHealthBar.gameObject.SetActive(false);
        dieBool = true;
        //播放角色碰到反角的效果
        EfPool.instance.CreateItem(0, this.transform.position);
        ScenesInfo.instance.AddKillEnemy();
        //抖动镜头
        CameraMove.instance.Init(5, 10);
        RunDlg.instance.vibrationAnim.Play("VibrationAnim", 0, 0f);

        for (int i = 0; i < bloodLossParent.childCount; i++) {
            if (bloodLossParent.GetChild(i).GetComponent<EfItem>() != null) {
                // Each damage number is removed from EfPool's itemList before restore is called on
                // it.
                EfPool.instance.itemList.Remove(bloodLossParent.GetChild(i).GetComponent<EfItem>());
                bloodLossParent.GetChild(i).GetComponent<EfItem>().restore();
            }
        }
        PlayerControl.instance.TestGameOver();

        SoundManager.instance.Play(Enums.SoundId.money_fall_2);
        if (efItem != null) {//有中毒效果的时候，把中毒效果删掉
            EfPool.instance.itemList.Remove(efItem);
            efItem.restore();
        }
        restore();
    }

    /// <summary>
    /// Only the entry at _id is shown, so an _id outside the list hides every weapon.
    /// </summary>
    public void ShowWeapon(int _id) {
        for (int i = 0; i < weaponList.Count; i++) {
            if (i == _id) {
                weaponList[i].SetActive(true);
            } else {
                weaponList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// A kill without the health bar, damage-number cleanup or game-over check that Die performs.
    /// </summary>
    public void Blast() {
        ScenesInfo.instance.AddKillEnemy();
        dieBool = true;
        EfPool.instance.CreateItem(22, this.transform.position);
        restore();
    }

    /// <summary>
    /// Boss17 stages run on walking frames: at ai17AtkTime1 a volley, at ai17AtkTime2 a 2 s pause
    /// and then a fast run, and at ai17AtkTime3 a repeated volley that also resets the counter.
    /// Each stage stops the walk.
    /// </summary>
    private void AI17Atk() {
        if (aiEnemyItemInfo.aiEnemyId == Enums.AiEnemyId.boss17) {
            if (longRangeAttTime > 0) {
                if (!jumpEndStop) {
                    if (!PlayerControl.instance.gameOver) {
                        if (moveBoolIng) {
                            longRangeAttTime2++;
                            if (longRangeAttTime2 == ai17AtkTime1 || longRangeAttTime2 == ai17AtkTime3) {
                                if (longRangeAttTime2 == ai17AtkTime1) {
                                    ai17AtkTime3Bool = false;
                                }
                                moveBoolIng = false;
                                stopBool = true;
                                AI17AtkIng();
                            }
                            if (longRangeAttTime2 == ai17AtkTime2) {
                                moveBoolIng = false;
                                stopBool = true;
                                StartCoroutine(Ai17AtkTime2());
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// At the third-stage mark it sets the repeat flag and resets the counter. With ai17AtkTime3Num
    /// 2, the count reaches 1, then 2, then 3, which clears the flag, so three volleys fire. Each
    /// volley picks ai17BombNum landing points and faces the first over 0.3 s before the attack
    /// animation.
    /// </summary>
    void AI17AtkIng() {
        if (longRangeAttTime2 == ai17AtkTime3) {
            ai17AtkTime3Bool = true;
            longRangeAttTime2 = 0;
        }

        if (ai17AtkTime3Bool) {
            ai17AtkTime3Num2++;
            if (ai17AtkTime3Num2 > ai17AtkTime3Num) {
                ai17AtkTime3Bool = false;
                ai17AtkTime3Num2 = 0;
            }
        }

        tweener.Kill(false);
        ai17AtkV3 = new List<Vector3>();
        for (int i = 0; i < ai17BombNum; i++) {
            ai17AtkV3.Add(ScenesInfo.instance.JumpPointV(this.transform.position));
        }
        tweener = rotateObj.DOLookAt(ai17AtkV3[0], 0.3f);
        tweener.OnComplete(() => {
            PlayAnim(atkAnimName2, true);
        });
    }

    /// <summary>
    /// After a 2 s stand, the boss runs at speed 3 with instant turns. Test restores the saved
    /// speed and turn duration after moveNumAll legs.
    /// </summary>
    IEnumerator Ai17AtkTime2() {
        yield return new WaitForSeconds(2f);
        PlayAnim(Enums.AnimName.Run, true);
        enemyPropItem.moveSpeed = 3;
        ai17AtkTime2Bool = true;
        rotateSpeed = 0f;
        moveBoolIng = true;
        stopBool = false;
    }

    /// <summary>
    /// Writes the "x"-prefixed atk and hp labels. At hp 3 or less, icon i shows while i is at most
    /// hp - 1, so hp 2 shows icons 0 and 1. showHpType entry 0 is the icon view and entry 1 the
    /// number view.
    /// </summary>
    public void RefreshAtkHp() {
        aiAtkHPInfo.atkText.text = "x" + enemyPropItem.atk.ToString();//血量和攻击力
        aiAtkHPInfo.hpText.text = "x" + ((int)enemyPropItem.hp).ToString();
        if (enemyPropItem.hp <= 3) {
            showAtkHpFour = 0;
            for (int i = 0; i < aiAtkHPInfo.hpIconList.Count; i++) {
                if (i <= enemyPropItem.hp - 1) {
                    aiAtkHPInfo.hpIconList[i].SetActive(true);
                } else {
                    aiAtkHPInfo.hpIconList[i].SetActive(false);
                }
            }
        } else {
            showAtkHpFour = 1;
        }
        for (int i = 0; i < aiAtkHPInfo.showHpType.Count; i++) {
            if (i == showAtkHpFour) {
                aiAtkHPInfo.showHpType[i].SetActive(true);
            } else {
                aiAtkHPInfo.showHpType[i].SetActive(false);
            }
        }
    }
}
