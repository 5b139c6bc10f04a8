// Stand-in for the host app's user profile: coins, cash, avatar, unlocks, upgrade levels, theme progress, daily upgrade counts and pending rewards, with the JSON that ZenroTroSDK's getters read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AndroidHost
{
    public class HostProfile
    {
        // A new user can pay for the first level of all three upgrades (100 coins each at level 0)
        // and the cheapest coin unlock of the shop tables.
        public const int FirstUpgradesCost = 300;
        public const int DailyUpgradeLimit = 10;
        // Coins that one watched video takes off an upgrade's price (Datas.GameConfig.videoGameCoin).
        public const int VideoGameCoin = 50;

        // Upgrade types as ZenroTroSDK.PropertyUpgrade sends them.
        public const int UpgradeHp = 1;
        public const int UpgradeAtk = 2;
        public const int UpgradeOffline = 3;

        // Item kinds as UnlockSTW sends them.
        public const int KindHero = 1;
        public const int KindWeapon = 2;
        public const int KindTail = 3;

        public string nickname;
        public string headAvatar;
        public int gameCoin;
        public decimal cashBalance;
        public decimal cashLuckmoney;
        public List<int> heroes = new List<int>();
        public List<int> weapons = new List<int>();
        public List<int> tails = new List<int>();
        // Videos watched toward an ad-unlocked item, by "kind:id".
        public Dictionary<string, int> adViews = new Dictionary<string, int>();
        public int atkLevel;
        public int hpLevel;
        public int offlineLevel;
        // Per theme: -1 locked, else the levels done (the game reports each level's result after
        // the hero reached the exit; a report of the theme's next level in order counts it done).
        public List<int> themes = new List<int> { 0, -1, -1, -1 };
        public string upgradeDay = "";
        public int atkUpgradesToday;
        public int hpUpgradesToday;
        public int offlineUpgradesToday;
        public bool hideLoginReward;
        public int excitationSwitch = 1;
        public int racesPlayed;
        public int racesWon;
        public int lastFlowId;
        public List<HostReward> rewards = new List<HostReward>();

        // True for the profile made at this start because none was saved.
        [JsonIgnore]
        public bool isNew;

        internal static HostProfile NewUser()
        {
            HostProfile p = new HostProfile();
            p.isNew = true;
            p.nickname = "玩家";
            p.headAvatar = "0";
            // A new user owns the items that cost no coins.
            int cheapest = 0;
            foreach (ShopItem item in Shop.Items())
            {
                if (item.type != Shop.TypeCoins)
                {
                    continue;
                }
                if (item.price == 0)
                {
                    p.Unlocked(item.kind).Add(item.id);
                }
                else if (cheapest == 0 || item.price < cheapest)
                {
                    cheapest = item.price;
                }
            }
            p.gameCoin = FirstUpgradesCost + cheapest;
            return p;
        }

        internal List<int> Unlocked(int kind)
        {
            switch (kind)
            {
                case KindHero:
                    return heroes;
                case KindWeapon:
                    return weapons;
                case KindTail:
                    return tails;
            }
            return null;
        }

        internal bool UpgradeLimited(int type)
        {
            NewDay();
            switch (type)
            {
                case UpgradeAtk:
                    return atkUpgradesToday >= DailyUpgradeLimit;
                case UpgradeHp:
                    return hpUpgradesToday >= DailyUpgradeLimit;
                case UpgradeOffline:
                    return offlineUpgradesToday >= DailyUpgradeLimit;
            }
            return true;
        }

        internal void Upgrade(int type, int level)
        {
            NewDay();
            switch (type)
            {
                case UpgradeAtk:
                    atkLevel = level;
                    atkUpgradesToday++;
                    break;
                case UpgradeHp:
                    hpLevel = level;
                    hpUpgradesToday++;
                    break;
                case UpgradeOffline:
                    offlineLevel = level;
                    offlineUpgradesToday++;
                    break;
            }
        }

        private void NewDay()
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (upgradeDay != today)
            {
                upgradeDay = today;
                atkUpgradesToday = 0;
                hpUpgradesToday = 0;
                offlineUpgradesToday = 0;
            }
        }

        internal HostReward AddReward(string place, int coins, decimal cash)
        {
            lastFlowId++;
            HostReward reward = new HostReward { flowId = lastFlowId, place = place, coins = coins, cash = cash };
            rewards.Add(reward);
            return reward;
        }

        // Credits a pending reward once; false when there is none with this flow id and place.
        internal bool Receive(string place, int flowId)
        {
            HostReward reward = rewards.Find(r => r.flowId == flowId && r.place == place);
            if (reward == null)
            {
                return false;
            }
            rewards.Remove(reward);
            gameCoin += reward.coins;
            cashBalance += reward.cash;
            return true;
        }

        // Datas.UserConfig
        internal string UserConfigJson()
        {
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "nickname", nickname },
                { "gameCoin", gameCoin },
                { "cashBalance", Money(cashBalance) },
                { "headAvatar", headAvatar },
                { "cashLuckmoney", Money(cashLuckmoney) }
            }, Host.Json);
        }

        // Datas.GameData: every item of the shop tables with its lock, the upgrade levels and the themes.
        internal string GameDataJson()
        {
            Dictionary<string, object> levels = new Dictionary<string, object>();
            for (int i = 0; i < themes.Count; i++)
            {
                levels.Add("theme" + i, themes[i]);
            }
            return JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "LevelData", levels },
                { "SkinData", ItemLocks(Shop.Heroes, heroes) },
                { "TailData", ItemLocks(Shop.Tails, tails) },
                { "WeaponData", ItemLocks(Shop.Weapons, weapons) },
                { "BuffData", new Dictionary<string, int> { { "atk", atkLevel }, { "hp", hpLevel }, { "offline", offlineLevel } } },
                { "money", gameCoin }
            }, Host.Json);
        }

        private static List<Dictionary<string, object>> ItemLocks(string table, List<int> unlocked)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (ShopItem item in Shop.Read(table))
            {
                list.Add(new Dictionary<string, object> { { "id", item.id }, { "unlock", unlocked.Contains(item.id) } });
            }
            return list;
        }

        internal static string Money(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }

    // A reward that QueryResult or QueryOfflineReward offered and that is not credited yet.
    public class HostReward
    {
        public int flowId;
        public string place;
        public int coins;
        public decimal cash;

        // Datas.GameReward
        internal string Json()
        {
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            if (coins > 0)
            {
                list.Add(new Dictionary<string, string> { { "rewardType", "gameCoin" }, { "num", coins.ToString(CultureInfo.InvariantCulture) } });
            }
            if (cash > 0)
            {
                list.Add(new Dictionary<string, string> { { "rewardType", "cash" }, { "num", HostProfile.Money(cash) } });
            }
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "flowId", flowId }, { "rewardDtoList", list } }, Host.Json);
        }
    }
}
