// Stand-in for Java's com.yc.BridgeKit: ads, upgrades, unlocks and rewards against the host's user profile, each answered to ZenroTroSDK.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AndroidHost
{
    public static class BridgeKit
    {
        public static string getUserConfig()
        {
            return Host.Profile.UserConfigJson();
        }

        public static void hideSplash()
        {
            EngineHost.Print("[host] hides the splash");
        }

        // A video shows nothing and waits for the person's answer (Host.AnswerAd); other ads end at once.
        public static void ShowAd(string type, string place)
        {
            if (type == "VIDEO")
            {
                Host.WaitForAd("[ad] video for " + place, "OnAdCallBack");
                return;
            }
            EngineHost.Print("[ad] " + type.ToLowerInvariant() + " for " + place);
        }

        public static void Resurrection(string place)
        {
            Host.WaitForAd("[ad] revive video for " + place, "OnResurrection");
        }

        // type: 2 attack, 1 HP, 3 offline. Refused when the day's limit is reached or coins are short.
        public static void PropertyUpgrade(int level, int cost, int type)
        {
            HostProfile p = Host.Profile;
            bool ok = !p.UpgradeLimited(type) && cost >= 0 && p.gameCoin >= cost;
            if (ok)
            {
                p.gameCoin -= cost;
                p.Upgrade(type, level);
                Host.Save();
            }
            Host.Reply("OnPropertyUpgrade", ok ? "true" : "false");
            if (ok)
            {
                Host.UserDataChanged("BuffData");
            }
        }

        // way: 1 a watched video (unlocks once the item's video count is reached), 2 coins, 3 sign-in
        // reward; type: 1 hero, 2 weapon, 3 trail. An item already unlocked answers true.
        public static void UnlockSTW(int id, int way, int type, int money, string name)
        {
            HostProfile p = Host.Profile;
            List<int> unlocked = p.Unlocked(type);
            bool ok = false;
            bool changed = false;
            if (unlocked != null && unlocked.Contains(id))
            {
                ok = true;
            }
            else if (unlocked != null)
            {
                switch (way)
                {
                    case 1:
                        string key = type + ":" + id;
                        int views;
                        p.adViews.TryGetValue(key, out views);
                        p.adViews[key] = ++views;
                        changed = true;
                        ShopItem item = Shop.Find(type, id);
                        ok = item != null && item.type == Shop.TypeVideos && views >= item.price;
                        break;
                    case 2:
                        ok = money >= 0 && p.gameCoin >= money;
                        if (ok)
                        {
                            p.gameCoin -= money;
                        }
                        break;
                    case 3:
                        ok = true;
                        break;
                }
                if (ok)
                {
                    unlocked.Add(id);
                    changed = true;
                }
            }
            if (changed)
            {
                Host.Save();
            }
            Host.Reply("OnUnlockSTW", ok ? "true" : "false");
            if (ok && changed)
            {
                Host.UserDataChanged(type == HostProfile.KindHero ? "SkinData" : type == HostProfile.KindWeapon ? "WeaponData" : "TailData");
            }
        }

        // BreakThrough: (map 1-based, level, -1): 50 coins + 10 a level, and a red packet of
        // level/100 yuan on every fifth level; the theme's progress follows the highest level reported.
        // Racing: (levels cleared, seconds, 1 win / 0 loss): 20 coins a level cleared + 100 for a
        // win (20 for a loss), and a red packet of 0.50 yuan for a win (0.10 for a loss).
        public static void QueryResult(string place, int val1, int val2, int val3)
        {
            HostProfile p = Host.Profile;
            int coins;
            decimal cash;
            if (place == "Racing")
            {
                coins = 20 * Math.Max(0, val1) + (val3 == 1 ? 100 : 20);
                cash = val3 == 1 ? 0.5m : 0.1m;
            }
            else
            {
                int level = Math.Max(0, val2);
                coins = 50 + 10 * level;
                cash = level > 0 && level % 5 == 0 ? level / 100m : 0m;
                if (val1 >= 1 && val1 <= p.themes.Count && p.themes[val1 - 1] >= 0 && level > p.themes[val1 - 1])
                {
                    p.themes[val1 - 1] = level;
                }
            }
            HostReward reward = p.AddReward(place, coins, cash);
            Host.Save();
            Host.Reply("OnQueryResult", reward.Json());
        }

        public static void ReceiveReward(string place, int flowId)
        {
            bool ok = Host.Profile.Receive(place, flowId);
            if (ok)
            {
                Host.Save();
            }
            Host.Reply("OnReceiveResultReward", ok ? "true" : "false");
            if (ok)
            {
                Host.UserDataChanged("gameCoin");
            }
        }

        // The game names the coins (offline earnings from its offline level, a sign-in day's coins); the host offers that many.
        public static void QueryOfflineReward(int coin)
        {
            HostReward reward = Host.Profile.AddReward("Offline", Math.Max(0, coin), 0m);
            Host.Save();
            Host.Reply("OnQueryOfflineReward", reward.Json());
        }

        public static void ReceiveOfflineReward(int flowId)
        {
            if (Host.Profile.Receive("Offline", flowId))
            {
                Host.Save();
                Host.UserDataChanged("gameCoin");
            }
        }
    }
}
