/*
 * Holds the game's shared enumerations: sound, dialog and layer ids, animation names, enemy and
 * obstacle ids, text keys and move directions. Most members use implicit numbering, so each one's
 * value is its position after the last explicit value. Inserting or reordering a member therefore
 * changes the number of every member after it.
 */
using UnityEngine;

namespace Enums
{
    public enum Obst //物品类型
    {
        Obstacle,//障碍物
        Boundary,//边界
        Player,//玩家
    }

    public enum SoundType
    {
        SoundMusic,
        SoundEffect
    }
    /// <summary>
    /// Members are numbered from BGM01 = 0, so UIBtn is 1 and Enemy_dead is 2. Appending new sounds
    /// at the end keeps the existing numbers stable.
    /// </summary>
    public enum SoundId //声音类型
    {
        BGM01,
        UIBtn,//UI点击
        Enemy_dead,

        /// <summary>
        /// Members sharing one line still count one at a time: MoveDown1 is 3 and MoveDown2 is 4.
        /// </summary>
        MoveDown1, MoveDown2, MoveLeft, MoveRight, MoveUp1, MoveUp2, Player_ATK1, Player_ATK2, Player_atked, Player_dead, combo1, combo2, combo3, combo4, DOUBLE_KILL, MEGA_KILL, TRIPLE_KILL, win, lose ,
        choose_pop_appear , choose_pop_element_select ,unlock_skin ,level_fade_in ,level_fade_out ,money_fall_2 ,bomb ,boss_incoming ,iceBreak, LV_up,
        bomb_launch,

        BGM02,
        BGMMain,
        BGM03,
        Coin,
        CountDown,
        PoSui,
        Reward,
        OpenDoor,
        ChooseItem,
        MatchAvatar
    }
    /// <summary>
    /// Every member has an explicit value, so the numbers run from 0 to 22 without gaps and don't
    /// depend on declaration order.
    /// </summary>
    public enum DlgId
    {
        NoneDlg = 0,
        ExitDlg = 1,
        RankDlg = 2,
        NoticeDlg = 3,
        ResultDlg = 4,
        RunDlg = 5,
        SignInDlg = 6,
        RewardDlg = 7,
        SkinDlg = 8,
        TopLevelsDlg=9,
        UpLvDlg=10,
        StopDlg=11,
        TipDlg=12,
        OffLineDlg=13,
        AddMoneyDlg = 14,
        ReviveDlg = 15,
        ReadyDlg = 16,
        RuleDlg = 17,
        MatchDlg = 18,
        FightDlg = 19,
        MatchResultDlg = 20,
        LevelResultDlg = 21,
        LoadingDlg = 22
    }

    /// <summary>
    /// 界面层级优先级,层级数值大的将显示在上面
    /// </summary>
    public enum LayerId
    {
        NoneLayer = 0,//无层级
        SplashLayer = 1,//闪屏页面
        MainLayer = 2,//主页面
        GameLayer = 3,//战斗场景页面
    }

    //开关门动画名字
    public enum ShuAnimName
    {
        Left = 0,
        Right,
        Up,
        Down
    }
    public enum ChangeAnimType
    {
        open = 0,
        close,        
    }
    /// <summary>
    /// Only Idle is numbered explicitly, and each later name takes the next integer, so Walk is 3
    /// and Attack is 5.
    /// </summary>
    public enum AnimName
    {
        Idle = 0,
        Wound,
        Win,
        Walk,
        Die,
        Attack,
        AiWalk,
        AiAttack,
        Walk_end,
        Left_Win,
        Right_Win,
        Up_Win,
        Down_Win,
        StartAiAttack,
        Run ,
        AIGrenade ,
        AIGrenadeWalk,
        Boss02Atk,
        AIEnemy7Atk,
        AIEnemy7Walk,
        atk01,atk02,atk03,atk04,atk05,atk06,AIGrenade2,Boss1AttackFront, AIHit , AIDie , Lose,
        AiAttack_Gun1 , AiAttack_Gun1_Dun ,AIWalk_Dun ,AIIdle_Dun ,AI17_ATK, AI17_Idle, AI17_Walk, AI17_ATK_Shooting 
    }
    public enum ShowPlayerAnimName
    {
        Show01 = 0,
        Show02,
        Show03,
        Show04,
        Show05,
        Show06
    }
    //敌人ID
    public enum AiEnemyId
    {
        /// <summary>
        /// Unnumbered members take the previous value plus one. boss1 lands on 4, just before
        /// aiEnemy4 = 5. boss2, banzi, XiangZi and Tong take 9 to 12, right before aiEnemy13 = 13,
        /// and boss17 and boss18 follow aiEnemy16 as 17 and 18.
        /// </summary>
        aiEnemy0 =0, aiEnemy1 =1, aiEnemy2 =2, aiEnemy3 =3, boss1, aiEnemy4 =5 ,aiEnemy5 =6, aiEnemy6 =7, aiEnemy7 =8, boss2 ,banzi , XiangZi , Tong , aiEnemy13 =13 ,aiEnemy14 =14,aiEnemy15 =15 ,aiEnemy16 =16 ,boss17 ,boss18
    }
    //障碍物ID
    public enum ObstaclesId
    {
        /// <summary>
        /// Each member carries an EnumLabel attribute with a Chinese label string. The numbers
        /// follow declaration order from 0, so Obstacles25 is 25.
        /// </summary>
        [EnumLabel("花瓶")]Obstacles0 = 0,
        [EnumLabel("绿色草垛")]Obstacles1 ,
        [EnumLabel("塔尖树")]Obstacles2 ,
        [EnumLabel("红色垛子")]Obstacles3 ,
        [EnumLabel("蓝色垛子")]Obstacles4 ,
        [EnumLabel("黄色礼盒")]Obstacles5 ,
        [EnumLabel("红色礼盒")]Obstacles6 ,
        [EnumLabel("绿色礼盒")]Obstacles7 ,
        [EnumLabel("圣诞树")]Obstacles8 ,
        [EnumLabel("雪人")]Obstacles9 ,
        [EnumLabel("花盆")]Obstacles10 ,
        [EnumLabel("沙发")]Obstacles11 ,
        [EnumLabel("木箱子")]Obstacles12 ,
        [EnumLabel("黄色抽屉2")]Obstacles13 ,
        [EnumLabel("黄色抽屉1")]Obstacles14 ,
        [EnumLabel("蘑菇")]Obstacles15 ,
        [EnumLabel("石头1")]Obstacles16 ,
        [EnumLabel("石头2")]Obstacles17 ,
        [EnumLabel("水池")]Obstacles18 ,
        [EnumLabel("树桩")]Obstacles19 ,
        [EnumLabel("箱子")]Obstacles20 ,
        [EnumLabel("房子")]Obstacles21 ,
        [EnumLabel("蜡烛")]Obstacles22 ,
        [EnumLabel("木头")]Obstacles23 ,
        [EnumLabel("圣诞帽")]Obstacles24 ,
        [EnumLabel("石头雪")]Obstacles25 ,
    }
    //障碍物ID
    public enum ItemObsType
    {
        ItemObs0 = 0,
        ItemObs1 ,
        ItemObs2 ,
    }
    /// <summary>
    /// 加载执行动画
    /// </summary>
    public enum LoadIngAnimName
    {
        LoadIngIn = 0,
        LoadIngOut
    }
    /// <summary>
    /// 摄像头跟随状态
    /// </summary>
    public enum CameraState
    {
        NO = 0,
        Start,
        End
    }
    public enum TryType
    {
        No ,Hero ,Weapon ,Effect ,Money
    }

    public enum BuyBtnType
    {
        signIn, ad, buy
    }
    /// <summary>
    /// Skill_0 through Skill_7 take the values 0 to 7, so each numeric value equals its suffix.
    /// </summary>
    public enum BuyITemType
    {
        Skill_0, Skill_1, Skill_2, Skill_3, Skill_4, Skill_5, Skill_6, Skill_7
    }
    public enum LvItmeType
    {
        No, Natural, Boss
    }

    public enum MainBtnType 
    {
        up,buy, tryIng,None
    }
    public enum MaterialType
    { 
        N_Material,P_Material ,I_Material
    }
    public enum PeopleType
    {
        My,Other
    }
    public enum GameType
    {
        time, steps
    }
    public enum LanguageType
    {
        Chinese, English
    }
    /// <summary>
    /// 文本配置
    /// </summary>
    public enum TextKey
    {
        /// <summary>
        /// Numbering starts at NO = 0 and continues by position across the wrapped lines, so Exit
        /// is 1, OK is 3 and PLAY is 12.
        /// </summary>
        NO = 0 , Exit ,Cancel ,OK  , SIGN_IN , NO_AD, HERO , EFFECT , DENSE_FORESTS, SNOWY_CHRISTMAS, MINI_OFFICE, WILD_DESERT ,
        PLAY , currency_shortage , GET, CHOOSE_SKILL, PAUSED, UNIQUE_STATS, CONTINUE, QUIT , LOSE_PROGRESS,REVIVE , Total_Kill , Total_damage , Max_HP , Tap_Continue , GET_x_2,
        /// <summary>
        /// MAX_HP here and Max_HP on the line above are separate members, because C# names are case
        /// sensitive.
        /// </summary>
        RECEIVED, ATK, MAX_HP, DEF, HEAL_HP, BURST_ATK, POISON, DRAIN_HP, FREEZE, Reward , ClickStart , mUnlock ,
    
       DYA_Q , DYA_W , DYA_E , DYA_R , DYA_T , DYA_Y , FREE , WEAPON , OFF_Line , ATK_1 , HP_1 ,Home , Next , HP ,
       Free_Trial , NEW_HREO , Again ,No_thanks , Complete ,Move ,Immobile
    }

    public enum UpType
    {
        atk , hp , offLine
    }
    /// <summary>
    /// Indexes of the move direction lists (PlayerControl, ItemObs): Up = 0 is -X, Left = 1 is +X,
    /// Down = 2 is +Z, Right = 3 is -Z.
    /// </summary>
    public enum MoveDirection
    {
        Up = 0,
        Left,
        Down,
        Right
    }
}
