/*
 * Defines the serializable settings for SDK integration. A shared base holds a name, app id, app
 * key and an enable flag, and is extended for ads, statistics and payment. A root object holds one
 * list of each kind plus an auto-login flag. Fields marked HideInInspector are still serialized
 * but are not shown in the Unity inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SDKs
{
    /// <summary>
    /// 每一个SDK的配置基类
    /// </summary>
    [System.Serializable]
    public class BaseSDKConfig
    {
        public string name;
        public string appId;
        public string appKey;
        public bool enable;
        [HideInInspector] public string className;
        [HideInInspector] public string version;
        [HideInInspector] public string dependency;
    }

    /// <summary>
    /// 广告配置类
    /// </summary>
    [System.Serializable]
    public class AdInfo
    {
        /// <summary>
        /// Both the ad type and its ad id are kept as strings.
        /// </summary>
        public string type;
        public string id;
    }

    /// <summary>
    /// 广告SDK的配置
    /// </summary>
    [System.Serializable]
    public class AdConfig : BaseSDKConfig
    {
        public List<AdInfo> adInfos;
    }

    /// <summary>
    /// 统计SDK的配置
    /// </summary>
    [System.Serializable]
    public class StatisticConfig : BaseSDKConfig
    {
    }

    /// <summary>
    /// 支付SDK的配置
    /// </summary>
    [System.Serializable]
    public class PayConfig : BaseSDKConfig
    {
    }

    /// <summary>
    /// 接入SDK的配置文件
    /// </summary>
    [System.Serializable]
    public class SDKSetting
    {
        /// <summary>
        /// SDK引擎版本，这个不能修改
        /// </summary>
        [HideInInspector] public string engine = "Unity";

        /// <summary>
        /// 是否自动登陆
        /// </summary>
        public bool isAutoLogin;

        /// <summary>
        /// Each list can hold several configs of its kind, each switched on or off by its own
        /// enable flag.
        /// </summary>
        public List<AdConfig> adConfigs;
        public List<StatisticConfig> statisticConfigs;
        public List<PayConfig> payConfigs;
    }
}
