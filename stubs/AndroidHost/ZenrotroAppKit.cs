// Stand-in for Java's cn.huidukeji.applibrary.init.ZenrotroAppKit: shop config and user data, host windows, the daily upgrade limits and switches, and the starts of levels and races.
using System;
using System.Globalization;
using UnityEngine;

namespace AndroidHost
{
    public static class ZenrotroAppKit
    {
        public static string getGameConfig()
        {
            return Shop.GameConfigJson();
        }

        public static string getGameUserData()
        {
            return Host.Profile.GameDataJson();
        }

        public static bool isNewUser()
        {
            return Host.Profile.isNew;
        }

        public static bool isHideLoginReward()
        {
            return Host.Profile.hideLoginReward;
        }

        public static int isExcitationSwitch()
        {
            return Host.Profile.excitationSwitch;
        }

        public static bool isAttackUpgradeLimited()
        {
            return Host.Profile.UpgradeLimited(HostProfile.UpgradeAtk);
        }

        public static bool isBloodUpgradeLimited()
        {
            return Host.Profile.UpgradeLimited(HostProfile.UpgradeHp);
        }

        public static bool isOfflineUpgradeLimited()
        {
            return Host.Profile.UpgradeLimited(HostProfile.UpgradeOffline);
        }

        public static void initMainActivity(Activity activity)
        {
        }

        public static void removeBanner()
        {
            EngineHost.Print("[ad] banner removed");
        }

        public static void showPersonalDialog(Activity activity)
        {
            Open("personal dialog");
        }

        public static void showRankDialog(Activity activity)
        {
            Open("rank dialog");
        }

        public static void startInviteFriendsActivity(Activity activity)
        {
            Open("invite friends");
        }

        public static void showTaskDialog(Activity activity)
        {
            Open("task dialog");
        }

        public static void withDrawLuckMoney(Activity activity)
        {
            Open("luck money withdrawal");
        }

        public static void withdrawCash(Activity activity)
        {
            Open("cash withdrawal");
        }

        public static void receiveCash(Activity activity)
        {
            Open("receive cash");
        }

        public static void startTurntableActivity(Activity activity)
        {
            Open("turntable");
        }

        public static void showSigninDialog(Activity activity)
        {
            Open("sign-in dialog");
        }

        // mapIndex is 1-based; a locked map does not start.
        public static void joinBreakThroughGame(Activity activity, int mapIndex)
        {
            if (!MapUnlocked(mapIndex))
            {
                EngineHost.Print("[host] map " + mapIndex + " is locked");
                return;
            }
            Host.Call("StartBreakThroughGame", mapIndex.ToString(CultureInfo.InvariantCulture));
        }

        public static void unlockMap(Activity activity, int mapIndex)
        {
            HostProfile p = Host.Profile;
            if (mapIndex < 1 || mapIndex > p.themes.Count || MapUnlocked(mapIndex))
            {
                return;
            }
            p.themes[mapIndex - 1] = 0;
            Host.Save();
            Host.UserDataChanged("LevelData");
        }

        // The host matches the player so that he wins while his upgrade levels keep up with his
        // wins; each win adds a level to the next race, up to 10.
        public static void joinRacingGame(Activity activity)
        {
            HostProfile p = Host.Profile;
            int levels = Math.Min(3 + p.racesWon, 10);
            bool win = p.atkLevel + p.hpLevel >= p.racesWon;
            p.racesPlayed++;
            if (win)
            {
                p.racesWon++;
            }
            Host.Save();
            Host.Call("StartRacingGame", levels.ToString(CultureInfo.InvariantCulture) + "," + (win ? "1" : "0"));
        }

        private static bool MapUnlocked(int mapIndex)
        {
            HostProfile p = Host.Profile;
            return mapIndex >= 1 && mapIndex <= p.themes.Count && p.themes[mapIndex - 1] >= 0;
        }

        private static void Open(string window)
        {
            EngineHost.Print("[host] opens " + window);
        }
    }
}
