using System.Collections;
using System.Collections.Generic;
using LitJson;
using Managers;
using UnityEngine;

/// <summary>
/// Builds the level and keeps its counts. A theme's levels 1 to 60 (or a race level number) map
/// onto the theme's levels in LevelData.json in turn, e.g. with 4 levels there, level 6 plays the
/// second one; the tables key each level as "theme_level", e.g. "0_2".
/// </summary>
public class ScenesInfo : MonoBehaviour
{
    public static ScenesInfo instance;

    [Header("关卡里的敌人ID")]
    public List<int> aIEnemyIdList = new List<int>();

    [Header("敌人被击飞后落点的模板")]
    public GameObject aiEndPoint;

    [Header("出口")]
    public Transform endPoint;

    [Header("关卡类型")]
    public Enums.GameType gameType;

    [Header("关卡数据已经准备好")]
    public bool isResetData;

    [Header("解锁场景")]
    public bool unLockScenes;

    [Header("需要击杀的敌人数")]
    public int allKillEnemyNum;

    [Header("已经击杀的敌人数")]
    public int killEnemyNum;

    [Header("该主题有多少关")]
    public int allLv;

    [Header("关卡时间")]
    public int allTime;

    [Header("关卡步数")]
    public int steps;

    [Header("一次滑动的连杀数")]
    public int killContinuity;

    [Header("击杀总数")]
    public int killNum;

    public int scenesId;

    public int themeIndex;

    [Header("总伤害")]
    public int totaldamage;

    LevelData levelData;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Started 0.1 s after PlayerControl.Init; the pools were emptied there. Outside the run
    /// screen (a return to the menu also calls Init) nothing is built.
    /// </summary>
    public IEnumerator OutTime()
    {
        isResetData = false;
        killEnemyNum = 0;
        killContinuity = 0;
        if (RunDlg.instance == null || !RunDlg.instance.gameObject.activeSelf)
        {
            yield break;
        }

        int _lv = DatasInfo.instance.matchBool ? DatasInfo.instance.mtachNun[0] : AppData.instance.lv_Id % 60;
        if (_lv == 0)
        {
            _lv = 60;
        }
        string _group = themeIndex.ToString();
        _lv = (_lv - 1) % LevelDataManager.Instance.GetCount(_group) + 1;
        string _id = _group + "_" + _lv;
        levelData = LevelDataManager.Instance.GetLevel(_group, _lv);

        for (int i = 0; i < levelData.obstacles.Count; i++)
        {
            ObstacleData _data = levelData.obstacles[i];
            Obstacles _obstacles = ObstaclesPool.instance.CreateItem((int)_data.obstaclesId, _data.pos, _data.angle, _data.scale).GetComponent<Obstacles>();
            _obstacles.obstaclesInfo.obstaclesId = _data.obstaclesId;
            _obstacles.obstaclesInfo.des = (float)_data.dis;
        }

        // Row i of the level's enemy props belongs to enemy i; each enemy gets its own copy,
        // since a fight lowers its hp.
        EnemyPropInfo _prop = MonoSingleton<ConfigManager>.instance.enemyPropConfig.GetInfo(_id);
        aIEnemyIdList = new List<int>();
        allKillEnemyNum = 0;
        for (int i = 0; i < levelData.enemies.Count; i++)
        {
            EnemyData _data = levelData.enemies[i];
            GameObject _obj = EnemyPool.instance.CreateItem((int)_data.id, _data.pos, _data.angle, _data.scale);
            aIEnemyIdList.Add((int)_data.id);
            // A chest only opens; every other unit, props included, counts toward the win.
            if (_data.id != Enums.AiEnemyId.XiangZi)
            {
                allKillEnemyNum++;
            }
            if (_obj.GetComponent<OtherItem>() != null)
            {
                _obj.GetComponent<OtherItem>().Init(i);
                continue;
            }
            AIEnemy _aiEnemy = _obj.GetComponent<AIEnemy>();
            _aiEnemy.enemyPropItem = JsonMapper.ToObject<EnemyPropItem>(JsonMapper.ToJson(_prop.nemyPropItemList[i]));
            _aiEnemy.allHp = _aiEnemy.enemyPropItem.hp;
            _aiEnemy.enpcHealthBar.MaxValue = (int)_aiEnemy.allHp;
            _aiEnemy.enpcHealthBar.Value = (int)_aiEnemy.allHp;
            _aiEnemy.Init(i);
            // The kinds whose hits AIEnemy reports to the boss bar show it, full, from the start.
            if (_data.id == Enums.AiEnemyId.boss1 || _data.id == Enums.AiEnemyId.boss2 || _data.id == Enums.AiEnemyId.aiEnemy3 || _data.id == Enums.AiEnemyId.aiEnemy7)
            {
                RunDlg.instance.ShowBossBlood(_aiEnemy.allHp);
            }
        }

        for (int i = 0; i < levelData.items.Count; i++)
        {
            ItemData _data = levelData.items[i];
            ItemObs _itemObs = ItemObsPool.instance.CreateItem((int)_data.type, _data.pos, _data.angle, _data.scale).GetComponent<ItemObs>();
            _itemObs.endPos = _itemObs.transform.position;
            if (_data.itemObs0 != null)
            {
                _itemObs.itemObs0.moveBool = _data.itemObs0.moveBool;
                _itemObs.itemObs0.moveSpeed = (float)_data.itemObs0.moveSpeed;
                _itemObs.itemObs0.rotateSpeed = (float)_data.itemObs0.rotateSpeed;
                _itemObs.itemObs0.direction = _data.itemObs0.direction;
                if (_data.itemObs0.endPos != null)
                {
                    _itemObs.endPos = _data.itemObs0.endPos.ToVector3();
                }
            }
            if (_data.itemObs1 != null)
            {
                _itemObs.itemObs1.upDownBool = _data.itemObs1.upDownBool;
                _itemObs.itemObs1.topStopTime = (float)_data.itemObs1.topStopTime;
                _itemObs.itemObs1.downStopTime = (float)_data.itemObs1.downStopTime;
                _itemObs.itemObs1.speed = (float)_data.itemObs1.speed;
            }
            _itemObs.Init();
        }

        LevelInfo _info = MonoSingleton<ConfigManager>.instance.levelInfoConfig.GetInfo(_id);
        allTime = _info.allTime;
        steps = _info.steps;
        // A level with a step budget counts steps; every other level counts time.
        gameType = steps > 0 ? Enums.GameType.steps : Enums.GameType.time;

        GroundInfo.instance.Init(_prop.groundTpye);
        GroundInfo.instance.OpenDoor(true);

        // The briefing's close starts play; a race starts at once, and the tutorial stages are
        // started by their own panel.
        if (!DatasInfo.instance.matchBool && AppData.instance.teaching > 3)
        {
            MonoSingleton<UIManager>.instance.ShowDlg<ReadyDlg>();
        }
        isResetData = true;
    }

    /// <summary>
    /// After a death: the revive offer.
    /// </summary>
    public IEnumerator OutTime2()
    {
        yield return new WaitForSeconds(1f);
        MonoSingleton<UIManager>.instance.ShowDlg<ReviveDlg>();
    }

    /// <summary>
    /// Won once every enemy but the chests is down; the doors then open.
    /// </summary>
    public bool TestGameOver()
    {
        if (killEnemyNum < allKillEnemyNum)
        {
            return false;
        }
        PlayerControl.instance.gameResult = true;
        GroundInfo.instance.OpenDoor(false);
        return true;
    }

    public void AddKillEnemy()
    {
        killEnemyNum++;
        killNum++;
        killContinuity++;
        RunDlg.instance.StartCombo();
    }

    /// <summary>
    /// The hero reached the exit. In a race the next race level follows, and the result comes
    /// after the last one; otherwise the level result shows first (it reads the progress before
    /// this level), then the progress is stored.
    /// </summary>
    public void LoadIngAnimBack1()
    {
        if (DatasInfo.instance.matchBool)
        {
            DatasInfo.instance.mtachNun.RemoveAt(0);
            if (DatasInfo.instance.mtachNun.Count == 0)
            {
                MonoSingleton<UIManager>.instance.ShowDlg<MatchResultDlg>();
                return;
            }
            MonoSingleton<UIManager>.instance.ShowDlg<RunDlg>();
            PlayerControl.instance.Init();
            RunDlg.instance.Init();
            return;
        }

        AppData.instance.teaching++;
        // From the sixth level a revive gives time or steps back (ReviveDlg), as MainLayer marks on its next show.
        AppData.instance.teachingBool |= AppData.instance.teaching >= 6;
        MonoSingleton<UIManager>.instance.ShowDlg<LevelResultDlg>();
        if (PlayerControl.instance.gameResult && AppData.instance.scenesLevelOK[themeIndex] < AppData.instance.scenesLevelAll[themeIndex])
        {
            AppData.instance.scenesLevelOK[themeIndex]++;
        }
        AppData.instance.SaveData();
    }

    /// <summary>
    /// A free cell of the level (LevelData.boxes, keyed "z_x" from 1 with an offset of 4) other
    /// than the one at _pos, at _pos's height.
    /// </summary>
    public Vector3 JumpPointV(Vector3 _pos)
    {
        string _now = Mathf.RoundToInt(_pos.z + 4) + "_" + Mathf.RoundToInt(_pos.x + 4);
        string _box = _now;
        while (_box == _now && levelData.boxes.Count > 1)
        {
            _box = levelData.boxes[Random.Range(0, levelData.boxes.Count)];
        }
        string[] _zx = _box.Split('_');
        return new Vector3(int.Parse(_zx[1]) - 4, _pos.y, int.Parse(_zx[0]) - 4);
    }
}
