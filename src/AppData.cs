using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's state. The field initialisers are a new player's values. SaveData writes the
/// public fields as JSON to the persistent folder; LoadData reads them back at the start. Coins,
/// unlocks, upgrade levels and theme progress also live in the host's profile, which
/// UpdateUserData and UpdateGameData copy in.
/// </summary>
public class AppData
{
    public static AppData instance = new AppData();

    private const string FileName = "AppData.json";

    #region 升级
    public int atkLv;
    public int hpLv;
    public int offLineLv;
    public int upgradeAtkAdCount;
    public int upgradeHpAdCount;
    public int upgradeOfflineAdCount;
    /// <summary>
    /// Coins that one watched ad takes off an upgrade price; a divisor, so above 0.
    /// </summary>
    public int videoGameCoin = 100;
    /// <summary>
    /// Attack and maximum HP that the menu worked out last; a level starts from them.
    /// </summary>
    public int atk;
    public int maxbloodVolume;
    #endregion

    #region 金币
    public double moneyNum;
    public Datas.UserConfig userConfig = new Datas.UserConfig();
    /// <summary>
    /// Red packet progress in percent; 100 or more is full.
    /// </summary>
    public float rewardNum;
    #endregion

    #region 角色、武器、拖尾 (true = unlocked, indexed by id)
    public int nowPlayerId;
    public int weaponId;
    public int tailId;
    public List<bool> lockPlayerBool = new List<bool> { true };
    public List<bool> unLockWeaponBool = new List<bool> { true };
    public List<bool> unLockTailBool = new List<bool> { true };
    /// <summary>
    /// Ads watched towards each ad unlock; the callers pad them up to the id.
    /// </summary>
    public List<int> unLockHeroRate = new List<int>();
    public List<int> unLockWeaponRate = new List<int>();
    public List<int> unLockTailRate = new List<int>();
    public Enums.TryType tryType = Enums.TryType.No;
    public int tryId;
    public bool useTryBool;
    #endregion

    #region 主题与关卡
    public int lv_Id = 1;
    /// <summary>
    /// Per theme: its number of levels, the levels cleared, whether it is unlocked.
    /// </summary>
    public List<int> scenesLevelAll = new List<int> { 60, 60, 60, 60 };
    public List<int> scenesLevelOK = new List<int> { 0, 0, 0, 0 };
    public List<bool> unLockScenesBool = new List<bool> { true, false, false, false };
    /// <summary>
    /// 1-based positions of the boss levels in each theme.
    /// </summary>
    public List<int> grasslandBoss = new List<int> { 10, 20, 30, 40, 50, 60 };
    public List<int> snowBoss = new List<int> { 10, 20, 30, 40, 50, 60 };
    public List<int> OfficeBoss = new List<int> { 10, 20, 30, 40, 50, 60 };
    /// <summary>
    /// Tutorial stage: 1 to 3 are the teaching levels.
    /// </summary>
    public int teaching = 1;
    public bool teachingBool;
    public bool firstGame;
    public bool firstMain = true;
    public int stopClickNum;
    public int stopClickIn = 3;
    #endregion

    #region 签到
    /// <summary>
    /// Sign-in day of the week, 0 to 6; dayHaveOk marks the days claimed. After the seventh day
    /// maxBool is set and yesDayAll counts the days beyond the week.
    /// </summary>
    public int yesDay;
    public int yesDayAll;
    public List<bool> dayHaveOk = new List<bool> { false, false, false, false, false, false, false };
    public bool maxBool;
    /// <summary>
    /// The date (yyyy-MM-dd) on which DatasInfo.TimeInfo last ran; "" before the first start.
    /// </summary>
    public string signInDate = "";
    #endregion

    #region 离线
    /// <summary>
    /// When the game last lost focus or quit, in invariant culture; "" = unset.
    /// </summary>
    public string beginSwitchTime = "";
    /// <summary>
    /// Seconds away, added up until the offline reward is offered.
    /// </summary>
    public ulong switchTime;
    #endregion

    #region 设置
    public bool isMusicOn = true;
    public bool isEffectOn = true;
    public bool isVibration = true;
    public float volume = 1f;
    public Enums.LanguageType languageType = Enums.LanguageType.Chinese;
    public bool isShowAd = true;
    public bool haveInterBool;
    #endregion

    /// <summary>
    /// Writes the public fields to the persistent folder. LitJson would write the static instance
    /// as well, nested in itself without end, so the instance fields are written one by one.
    /// </summary>
    public void SaveData()
    {
        JsonWriter writer = new JsonWriter();
        writer.WriteObjectStart();
        foreach (FieldInfo field in typeof(AppData).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            writer.WritePropertyName(field.Name);
            JsonMapper.ToJson(field.GetValue(this), writer);
        }
        writer.WriteObjectEnd();
        MonoSingleton<ResourceManager>.instance.SaveDataToPersistent(FileName, writer.ToString());
    }

    /// <summary>
    /// Starts from a new player's values and reads the save over them when there is one (a saved
    /// file is read at once). Without a save, the host tells whether the tutorial is done.
    /// </summary>
    public static void LoadData()
    {
        instance = new AppData();
        if (!File.Exists(Path.Combine(Application.persistentDataPath, FileName)))
        {
            MonoSingleton<ZenroTroSDK>.instance.GetIsNewUser();
        }
        MonoSingleton<ResourceManager>.instance.GetDataFromPersistentOrStream(FileName, (string json) =>
        {
            if (!string.IsNullOrEmpty(json))
            {
                instance = JsonMapper.ToObject<AppData>(json);
            }
        });
    }

    public void UpdateUserData()
    {
        userConfig = JsonMapper.ToObject<Datas.UserConfig>(MonoSingleton<ZenroTroSDK>.instance.GetUserConfig());
    }

    /// <summary>
    /// Copies the host's coins, theme progress, unlocks and upgrade levels. A -1 in the host's
    /// data means not set and keeps the value here, and theme progress never goes back (the last
    /// tutorial stage is reported as the tutorial, not as a level). The host's shop lists give the
    /// number of skins, tails and weapons; a selection that the host doesn't count as unlocked
    /// goes back to 0.
    /// </summary>
    public void UpdateGameData()
    {
        Datas.GameData data = JsonMapper.ToObject<Datas.GameData>(MonoSingleton<ZenroTroSDK>.instance.GetGameData());
        Datas.GameConfig config = JsonMapper.ToObject<Datas.GameConfig>(MonoSingleton<ZenroTroSDK>.instance.GetGameConfig());
        videoGameCoin = config.videoGameCoin;
        moneyNum = data.money;
        if (data.LevelData != null)
        {
            int[] themes = { data.LevelData.theme0, data.LevelData.theme1, data.LevelData.theme2, data.LevelData.theme3 };
            for (int i = 0; i < themes.Length; i++)
            {
                if (themes[i] > scenesLevelOK[i])
                {
                    scenesLevelOK[i] = themes[i];
                }
            }
        }
        if (data.BuffData != null)
        {
            if (data.BuffData.atk >= 0) atkLv = data.BuffData.atk;
            if (data.BuffData.hp >= 0) hpLv = data.BuffData.hp;
            if (data.BuffData.offline >= 0) offLineLv = data.BuffData.offline;
        }
        if (config.SkinConfig != null) config.SkinConfig.ForEach(item => Pad(lockPlayerBool, item.ID));
        if (config.TailConfig != null) config.TailConfig.ForEach(item => Pad(unLockTailBool, item.ID));
        if (config.WeaponConfig != null) config.WeaponConfig.ForEach(item => Pad(unLockWeaponBool, item.ID));
        if (data.SkinData != null) data.SkinData.ForEach(item => Pad(lockPlayerBool, item.id)[item.id] = item.unlock);
        if (data.TailData != null) data.TailData.ForEach(item => Pad(unLockTailBool, item.id)[item.id] = item.unlock);
        if (data.WeaponData != null) data.WeaponData.ForEach(item => Pad(unLockWeaponBool, item.id)[item.id] = item.unlock);
        if (!lockPlayerBool[nowPlayerId]) nowPlayerId = 0;
        if (!unLockTailBool[tailId]) tailId = 0;
        if (!unLockWeaponBool[weaponId]) weaponId = 0;
    }

    /// <summary>
    /// Adds locked entries until id is an index of the list.
    /// </summary>
    private static List<bool> Pad(List<bool> list, int id)
    {
        while (list.Count <= id)
        {
            list.Add(false);
        }
        return list;
    }
}
