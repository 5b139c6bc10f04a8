using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The match (race) jobs R1 and R2 and the level statistics S2, played from a new user's start through the
    /// start's commands. A new user races in tutorial stage 1, so each race level starts on an upward swipe. The
    /// host makes the first race 3 levels and a win, the next one (no upgrades since) 4 levels and a loss; the
    /// first race plays theme 0's levels 4, 4 and 1.
    /// </summary>
    public class RaceJobTests : IDisposable
    {
        readonly Action<string> output = EngineHost.Output;
        readonly List<string> printed = new List<string>();
        readonly Example.Session session;

        public RaceJobTests()
        {
            EngineHost.Output = printed.Add;
            session = new Example.Session(Directory.CreateTempSubdirectory().FullName);
        }

        public void Dispose()
        {
            session.Close();
            EngineHost.Output = output;
        }

        void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                session.Run(command);
            }
        }

        static string Shown(string panel)
        {
            return Example.Session.Screen().FirstOrDefault(l => l.StartsWith("[" + panel + "] ")) ?? "";
        }

        static int Coins => AndroidHost.Host.Profile.gameCoin;

        [Fact]
        public void R1_MatchPicksAnOpponentThenRacesTheLevelsOnATimer()
        {
            Run("click MatchBtn");
            Assert.Contains("countdown=9s", Shown("MatchDlg"));
            Run("wait 5");
            Assert.Equal("", Shown("MatchDlg"));
            Assert.Equal(DatasInfo.instance.nickName, UIManager.instance.GetComponentInChildren<UIs.Dlgs.MatchDlg>(true).avatarRoot.nameText.text);
            Assert.Equal(3, DatasInfo.instance.matchLevelCount);
            Assert.Equal(3, DatasInfo.instance.mtachNun.Distinct().Count());
            Assert.Equal(3, ScenesInfo.instance.allKillEnemyNum);
            Assert.Contains("matchTime=当前用时:0", Shown("RunDlg"));

            Run("swipe up", "wait 2");
            Assert.Equal(1, ScenesInfo.instance.killEnemyNum);
            Assert.Contains("matchTime=当前用时:3", Shown("RunDlg"));
        }

        [Fact]
        public void R2_RaceEndShowsTheResultAndTheDoubleBtnClaimsTheRewardBeforeHome()
        {
            Run("click MatchBtn", "wait 6");
            // Levels 1 and 2: the enemy above, back down, the bench on the left, the barrel above it; in level 1
            // also the chest to the right, whose free card closes the cards and goes on with the race.
            Run("swipe up", "swipe down", "swipe left", "swipe up", "swipe right", "click ChooseItem0/GetBtn1");
            Assert.DoesNotContain("skillName", Shown("RunDlg"));
            Run("wait 5");
            Run("swipe up", "swipe down", "swipe left", "swipe up", "wait 5");
            Run("swipe up", "wait 3");
            string result = Shown("MatchResultDlg");
            Assert.Contains("allAime=15s", result);
            Assert.Contains("stateText=成功", result);
            // 3 levels cleared and a win: 3 x 20 + 100 coins and a 0.50 red packet.
            Assert.Contains("moneyText=+160", result);
            Assert.Contains("hongBaoMoneyText=现金:0.50元", result);

            int coins = Coins;
            Run("click DoubleBtn");
            Assert.Equal(coins + 160, Coins);
            Assert.Null(Example.Session.FindButton("DoubleBtn"));
            Run("click CloseBtn");
            Assert.Equal("", Shown("MatchResultDlg"));
            Assert.Contains("moneyText=" + (coins + 160), Shown("MainLayer"));
            Assert.False(DatasInfo.instance.matchBool);
            // The next race counts from 0.
            Run("click MatchBtn", "wait 6");
            Assert.Contains("matchTime=当前用时:0", Shown("RunDlg"));
        }

        [Fact]
        public void S2_LevelStatisticsArePostedAtTheStart()
        {
            Run("wait 1");
            string post = Assert.Single(session.StatsPosts);
            Assert.Contains("\"rpc\":1001", post);
            Assert.Contains("{\"deviceId\":\"" + SystemInfo.deviceUniqueIdentifier + "\",", post);
            Assert.Contains("\"deviceType\":\"android\",\"startLevel\":\"1\"", post);
            Assert.Equal(new[] { "[stats] post " + post, "[stats] reply {\"msgs\":{\"deviceID\":\"" + SystemInfo.deviceUniqueIdentifier + "\"}}" }, printed.Where(l => l.StartsWith("[stats]")));
            Assert.DoesNotContain(printed, l => l.Contains("Exception"));
        }

        // ---- the rules that the race result rests on ----

        [Fact]
        public void GivingUpShowsTheHostsOutcomeWithAWinOrALossReward()
        {
            Run("click MatchBtn", "wait 6", "click StopBtn", "click GiveUpBtn");
            string win = Shown("MatchResultDlg");
            Assert.Contains("stateText=成功", win);
            Assert.Contains("moneyText=+100", win);
            Assert.Contains("hongBaoMoneyText=现金:0.50元", win);

            Run("click CloseBtn", "click MatchBtn", "wait 6", "click StopBtn", "click GiveUpBtn");
            Assert.Equal(4, DatasInfo.instance.matchLevelCount);
            string loss = Shown("MatchResultDlg");
            Assert.Contains("stateText=失败", loss);
            Assert.Contains("moneyText=+20", loss);
            Assert.Contains("hongBaoMoneyText=现金:0.10元", loss);
        }

        [Fact]
        public void ARaceDeathOffersARevivalThenTheResultCreditsNothingUnlessClaimed()
        {
            int coins = Coins;
            // The spike right of the start kills at once.
            Run("click MatchBtn", "wait 6", "swipe up", "swipe down", "swipe right", "wait 1");
            Assert.Contains("[ad] interstitial for Racing", printed);
            // The ad ends a frame before the revival's countdown would run out; it stops there and play goes on.
            Run("click ReviveBtn");
            ReviveDlg revive = UIManager.instance.GetComponentInChildren<ReviveDlg>();
            while (revive.matchCountDownText.text != "1")
            {
                Run("wait 0.0167");
            }
            Run("wait 0.98", "ad watch");
            Assert.Equal("1", revive.matchCountDownText.text);
            Assert.True(PlayerControl.instance.gameStart);

            Run("wait 2", "swipe left", "swipe right", "wait 2", "click CloseBtn", "wait 1");
            Assert.Contains("stateText=成功", Shown("MatchResultDlg"));
            Run("click CloseBtn");
            Assert.Equal(coins, Coins);
            Assert.Single(AndroidHost.Host.Profile.rewards);
        }
    }
}
