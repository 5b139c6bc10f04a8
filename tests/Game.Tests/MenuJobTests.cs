/*
 * Exercises the main menu and its host-facing services by starting a fresh Example.Session in a
 * new temporary directory for each test and typing commands at it, then reading AppData, the
 * host's HostProfile and the rendered screen text. HostChanges edits the host profile and sends
 * the same OnUserDataChanged message the host sends, so the menu refreshes from it; AwayFor fakes
 * time spent in the background by rewriting the recorded leave time between focus off and focus
 * on. Tests that check a second start reuse the same directory with a new session, so saves
 * written by the first run are read back. Engine output is captured into a list for the whole test
 * and restored in Dispose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using AndroidHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The main-menu and service jobs (JOBS.md M1-M14, S1, S3, S4), each played from a new start as
    /// a person at the prompt would, then a few rules those jobs rest on.
    /// </summary>
    public class MenuJobTests : IDisposable
    {
        private readonly List<string> printed = new List<string>();
        private readonly Action<string> output = EngineHost.Output;
        /// <summary>
        /// One directory per test instance; tests that start a second session reuse it so the saves
        /// of the first run are read back.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;
        private Example.Session session;

        public MenuJobTests()
        {
            EngineHost.Output = printed.Add;
            // Starting the session in the constructor means every test begins at the main menu
            // with the host's default profile of 1300 coins.
            session = new Example.Session(dir);
        }

        public void Dispose()
        {
            // Closes only the session held at the end; tests that replace it first end the older
            // one with "quit".
            session.Close();
            EngineHost.Output = output;
        }

        private void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                session.Run(command);
            }
        }

        private static string Screen()
        {
            // The whole screen joined into one string, so a test can look for "key=value" pairs in
            // any dialog.
            return string.Join("\n", Example.Session.Screen());
        }

        private static T Dlg<T>() where T : Component
        {
            // Passes true so inactive dialogs are found as well, letting a test show or check a
            // hidden one.
            return UIManager.instance.GetComponentInChildren<T>(true);
        }

        /// <summary>
        /// The host changes its profile and tells the game, as it does after its own windows.
        /// </summary>
        private void HostChanges(Action<HostProfile> change)
        {
            change(Host.Profile);
            // The same message the host sends after changing the profile; the half-second wait
            // gives the game time to reload from it.
            UnityPlayer.UnitySendMessage("ZenroTroSDK", "OnSDKCall", "{\"method\":\"OnUserDataChanged\",\"args\":\"gameCoin\"}");
            Run("wait 0.5");
        }

        private void AwayFor(int seconds)
        {
            Run("focus off");
            // Rewritten in between the two focus events, so focus on sees the app as gone for that
            // many seconds; for example AwayFor(61) counts 61 s away.
            AppData.instance.beginSwitchTime = DateTime.Now.AddSeconds(-seconds).ToString(CultureInfo.InvariantCulture);
            Run("focus on");
        }

        [Fact]
        public void M1_StartShowsTheMenuFromTheHostProfile()
        {
            string screen = Screen();
            // The defaults of a new host profile as drawn by the menu: 1300 coins, attack 10, HP
            // 100 and no theme levels cleared.
            foreach (string shown in new[] { "moneyText=1300", "cashBalanceText=0.00元", "upAtkMoneyText=100", "nowAtk=10", "nowHp=100", "nowOffLine=+100", "leveNum=0/60" })
            {
                Assert.Contains(shown, screen);
            }
            Assert.Equal(1300, AppData.instance.moneyNum);
            Assert.Same(UIManager.instance.heroList[0], MainLayer.instance.heroIcon.sprite);
            Assert.Same(UIManager.instance.weaponIcon[0], MainLayer.instance.weaponIcon.sprite);
            Assert.True(MainLayer.instance.sceneItemList[0].playBtn.activeSelf);
            // Only the first theme's card can be played at the start.
            Assert.False(MainLayer.instance.sceneItemList[1].playBtn.activeSelf);
        }

        [Fact]
        public void M2_MenuFollowsTheHostsChangedProfile()
        {
            HostChanges(p =>
            {
                p.gameCoin = 4321;
                p.cashBalance = 1.5m;
                p.hpLevel = 2;
            });
            string screen = Screen();
            Assert.Contains("moneyText=4321", screen);
            Assert.Contains("cashBalanceText=1.50元", screen);
            // HP level 2 shows 120 HP and a next upgrade price of 200, against 100 HP and 100 at
            // level 0.
            Assert.Contains("nowHp=120", screen);
            Assert.Contains("upHpMoneyText=200", screen);
        }

        [Fact]
        public void M3_CoinUpgradeRaisesLevelPriceAndValue()
        {
            Run("click AddAtkBtn");
            Assert.Equal(1, AppData.instance.atkLv);
            Assert.Equal(1, Host.Profile.atkLevel);
            // The upgrade paid 100 of the 1300 coins through the host profile.
            Assert.Equal(1200, Host.Profile.gameCoin);
            string screen = Screen();
            Assert.Contains("nowAtk=11", screen);
            Assert.Contains("upAtkMoneyText=150", screen);
            Assert.Contains("moneyText=1200", screen);
        }

        [Fact]
        public void M4_EachAdTakesOffThePriceUntilTheUpgradeIsCovered()
        {
            HostChanges(p => p.gameCoin = 20);
            // With 20 coins the 100-coin upgrade can only be paid by ads, and the rate shows two
            // are needed.
            Assert.Contains("Rate=<color=#E48930>0</color>/2", Screen());
            Run("click AtkNo", "ad watch");
            Assert.Equal(0, AppData.instance.atkLv);
            Assert.Contains("Rate=<color=#E48930>1</color>/2", Screen());
            // One ad took 50 off the price without raising the level yet.
            Assert.Contains("upAtkMoneyText=50", Screen());
            Run("click AtkNo", "ad watch");
            Assert.Equal(1, AppData.instance.atkLv);
            Assert.Equal(0, AppData.instance.upgradeAtkAdCount);
            // The second ad covers the rest, so the level rises, the ad count resets to 0 and the
            // coins stay at 20.
            Assert.Equal(20, Host.Profile.gameCoin);
        }

        [Fact]
        public void M5_HeroUnlocksByAdsAndIsChosen()
        {
            Run("click HeroBtn", "click Hero2", "click BuyBtn");
            // Hero 2 is sold for coins that 1300 do not cover, so nothing is paid.
            Assert.Contains("[TipDlg] mText=游戏币不足!", Screen());
            Assert.Equal(1300, Host.Profile.gameCoin);
            Run("click Hero3", "click BuyBtn", "ad watch");
            Assert.Contains("adRate=<color=#E48930>1</color>/3", Screen());
            // Hero 3 needs three ads; the first was watched above and these are the second and
            // third.
            Run("click BuyBtn", "ad watch", "click BuyBtn", "ad watch");
            Assert.Contains(3, Host.Profile.heroes);
            Assert.Equal(3, AppData.instance.nowPlayerId);
            Assert.True(MainLayer.instance.heroEffectInfo.heroItemList[3].select.activeSelf);
            // Picking another hero moves the selection mark off hero 3.
            Run("click Hero0");
            Assert.Equal(0, AppData.instance.nowPlayerId);
            Assert.False(MainLayer.instance.heroEffectInfo.heroItemList[3].select.activeSelf);
        }

        [Fact]
        public void M6_WeaponUnlocksWithCoinsAndIsChosen()
        {
            Run("click WeaponBtn", "click Weapon2");
            Assert.Contains("buyNum=1000", Screen());
            Run("click BuyBtn");
            Assert.Contains(2, Host.Profile.weapons);
            // Weapon 2 costs 1000, taking 1300 down to 300, and is chosen at once.
            Assert.Equal(300, Host.Profile.gameCoin);
            Assert.Equal(2, AppData.instance.weaponId);
            Assert.Contains("moneyText=300", Screen());
        }

        [Fact]
        public void M7_TrailUnlocksWithCoinsOnceThereAreEnough()
        {
            Run("click EffectBtn", "click Effect2", "click BuyBtn");
            Assert.Contains("[TipDlg] mText=游戏币不足!", Screen());
            HostChanges(p => p.gameCoin = 2000);
            Run("click Effect2", "click BuyBtn");
            Assert.Contains(2, Host.Profile.tails);
            // Trail 2 costs 1500, taking 2000 down to 500.
            Assert.Equal(500, Host.Profile.gameCoin);
            Assert.Equal(2, AppData.instance.tailId);
            Assert.True(MainLayer.instance.heroEffectInfo.effectItemList[2].select.activeSelf);
        }

        [Fact]
        public void M8_ClearedThemeUnlocksTheNext()
        {
            // 60 cleared levels complete the first theme, which unlocks the second at level 0 but
            // not the third.
            HostChanges(p => p.themes[0] = 60);
            Run("wait 0.5");
            Assert.True(AppData.instance.unLockScenesBool[1]);
            Assert.Equal(0, Host.Profile.themes[1]);
            Assert.True(MainLayer.instance.sceneItemList[1].playBtn.activeSelf);
            Assert.False(AppData.instance.unLockScenesBool[2]);
            Assert.Contains("leveNum=60/60", Screen());
        }

        [Fact]
        public void M9_SkinDialogShowsPriceAndBuysWithCoins()
        {
            Run("click SkinBtn");
            Assert.Contains("[SkinDlg] playerName=Ninja", Screen());
            Run("click Skin2", "click BuyBtn");
            Assert.Contains("butPricet=2000  playerName=Knight", Screen());
            Assert.Contains("[TipDlg] mText=游戏币不足!", Screen());
            Run("click Skin3", "click BuyBtn");
            // Skin 3 costs 3 coins, so 1300 becomes 1297, and it is chosen at once.
            Assert.Equal(1297, AppData.instance.moneyNum);
            Assert.True(AppData.instance.lockPlayerBool[3]);
            Assert.Equal(3, AppData.instance.nowPlayerId);
            Assert.DoesNotContain("butPricet", string.Join("\n", Screen()));
            Run("click ClostBtn");
            Assert.False(Dlg<SkinDlg>().gameObject.activeSelf);
        }

        [Fact]
        public void M10_SettingsToggleSoundAndVibrationThenExit()
        {
            AudioSource music = SoundManager.instance.GetComponentInChildren<AudioSource>();
            Assert.True(music.isPlaying);
            // SoundBtn turns music and effects off together.
            Run("click SetBtn", "click SoundBtn", "click VibrationBtn");
            Assert.False(music.isPlaying);
            Assert.False(AppData.instance.isEffectOn);
            Assert.False(AppData.instance.isMusicOn);
            Assert.False(AppData.instance.isVibration);
            Assert.True(MainLayer.instance.soundType[1].activeSelf);
            Assert.True(MainLayer.instance.vibrationType[1].activeSelf);
            // Cleared so the BGMMain line can only come from turning sound back on.
            printed.Clear();
            Run("click SoundBtn");
            Assert.Contains("[sound] play BGMMain", printed);
            Assert.True(music.isPlaying);
            Assert.True(MainLayer.instance.soundType[0].activeSelf);
            Run("click ExitGameBtn");
            Assert.True(EngineHost.QuitRequested);
        }

        [Fact]
        public void M11_MenuButtonsOpenTheHostsWindows()
        {
            printed.Clear();
            // Each button is expected to make the host open one window, in the order clicked.
            Run("click AvatarRoot", "click RankBtn", "click InvateBtn", "click RedRoot", "click TaskBtn", "click GetMoneyBtn", "click TurntableBtn", "click BigGetBtn", "click SignInBtn");
            Assert.Equal(new[] { "personal dialog", "rank dialog", "invite friends", "luck money withdrawal", "task dialog", "receive cash", "turntable", "cash withdrawal", "sign-in dialog" },
                printed.FindAll(l => l.StartsWith("[host] opens ")).ConvertAll(l => l.Substring(13)));
        }

        [Fact]
        public void M12_RulesDialogOpensAndCloses()
        {
            Run("click RuleBtn");
            Assert.Contains("[RuleDlg]", Screen());
            Run("click CloseBtn");
            Assert.DoesNotContain("[RuleDlg]", Screen());
        }

        [Fact]
        public void M13_OfflineCoinsAreOfferedOnReturnAndClaimedThroughTheHost()
        {
            // The offline upgrade pays 100 coins, leaving 1200, and raises the offline reward from
            // 100 to 110.
            Run("click AddOffLineBtn");
            AwayFor(61);
            Assert.Contains("[OffLineDlg] moneyText=110", Screen());
            Run("click GetBtnX", "wait 1");
            // Claiming pays through the host: 1200 + 110 = 1310.
            Assert.Equal(1200 + 110, Host.Profile.gameCoin);
            Assert.Contains("moneyText=1310", Screen());
            Assert.DoesNotContain("[OffLineDlg]", Screen());
        }

        [Fact]
        public void M14_SecondStartShowsTheFirstOnesProgress()
        {
            // "quit" ends the first session after it has saved the attack level, the bought weapon
            // and sound off.
            Run("click AddAtkBtn", "click WeaponBtn", "click Weapon2", "click BuyBtn", "click SoundBtn", "quit");
            printed.Clear();
            session = new Example.Session(dir);
            Assert.Equal(1, AppData.instance.atkLv);
            Assert.Equal(2, AppData.instance.weaponId);
            Assert.False(AppData.instance.isMusicOn);
            Assert.Contains("nowAtk=11", Screen());
            // With music saved as off, the second start plays no menu music.
            Assert.DoesNotContain("[sound] play BGMMain", printed);
            // The chosen weapon's attack goes to the hero.
            Assert.Equal(2, AppData.instance.atk);
            Assert.Equal(2f, PlayerControl.instance.attackNum);
        }

        [Fact]
        public void M14_AnAppClosedFromTheBackgroundSavedTheTimeItLeft()
        {
            AwayFor(40);
            // Losing focus again writes the save, which must hold the same leave time as memory.
            Run("focus off");
            LitJson.JsonData saved = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(dir, "AppData.json")));
            Assert.Equal(AppData.instance.beginSwitchTime, (string)saved["beginSwitchTime"]);
        }

        [Fact]
        public void S1_SoundsPlayByIdOnlyWhileOn()
        {
            // Menu music starts with the session, before any command.
            Assert.Contains("[sound] play BGMMain", printed);
            printed.Clear();
            SoundManager.instance.volume = 0.4f;
            Run("click AddAtkBtn");
            // A button press plays the native UI click first, then the upgrade sound.
            Assert.Equal(new[] { "[sound] native play SoundsEffect/UIBtn.wav", "[sound] play LV_up" }, printed.FindAll(l => l.StartsWith("[sound]")));
            // The volume set on SoundManager reaches the effects AudioSource.
            Assert.Equal(0.4f, SoundManager.instance.transform.Find("EffectRoot").GetComponent<AudioSource>().volume);
            Run("click SoundBtn");
            printed.Clear();
            Run("click AddHPBtn");
            Assert.Equal(1, AppData.instance.hpLv);
            // With sound off the HP upgrade still happens but plays nothing.
            Assert.DoesNotContain(printed, l => l.StartsWith("[sound]"));
        }

        [Fact]
        public void S3_AvatarIsTheHostProfilesHead()
        {
            Image head = MainLayer.instance.GetComponentInChildren<AvatarRoot>().headImg;
            Assert.Equal(Host.Profile.headAvatar, head.sprite.name);
            // The avatar is the sprite that ResourceManager returns for the name held in the host
            // profile.
            Assert.Same(ResourceManager.instance.GetResource<Sprite>("0"), head.sprite);
        }

        [Fact]
        public void S3_ABundleThatFailsToLoadEndsItsLoad()
        {
            bool ended = false;
            IEnumerator Load()
            {
                // Starts the bundle coroutine by name with a bundle that does not exist; ended is
                // only set if it finishes.
                yield return ResourceManager.instance.StartCoroutine("LoadAssetBundle", "missing");
                ended = true;
            }
            ResourceManager.instance.StartCoroutine(Load());
            Run("wait 1");
            Assert.True(ended);
        }

        [Fact]
        public void S4_ScreenShowsTheFrameRate()
        {
            // A substring match, so any frame rate whose text starts with 6 passes.
            Assert.Contains("[label] FPS: 6", Screen());
        }

        // ---- rules the jobs rest on ----

        [Fact]
        public void UpgradesStopAtTheDaysLimitWithAToast()
        {
            // Today's date in the same yyyy-MM-dd invariant form, with today's attack upgrades
            // already at the limit.
            Host.Profile.upgradeDay = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            Host.Profile.atkUpgradesToday = HostProfile.DailyUpgradeLimit;
            Run("click AddAtkBtn");
            Assert.Contains("[toast] 升级已经达到当日上限,明天再来哦！", printed);
            Assert.Equal(0, AppData.instance.atkLv);
            // The refused upgrade charges nothing.
            Assert.Equal(1300, Host.Profile.gameCoin);
            HostChanges(p => p.gameCoin = 20);
            printed.Clear();
            Run("click AtkNo");
            Assert.Contains("[toast] 升级已经达到当日上限,明天再来哦！", printed);
            // The ad route is refused the same way, before any ad is asked for.
            Assert.DoesNotContain(printed, l => l.StartsWith("[ad]"));
        }

        [Fact]
        public void ShortCoinsOfferOnlyTheAdAndASkippedAdCountsNothing()
        {
            HostChanges(p => p.gameCoin = 99);
            Run("click AddAtkBtn");
            // With 99 coins, one short of the 100 price, the coin button is not active.
            Assert.Contains("no active button named AddAtkBtn", printed);
            Run("click AtkNo", "ad skip");
            // A skipped ad neither counts toward the upgrade nor lowers the price.
            Assert.Equal(0, AppData.instance.upgradeAtkAdCount);
            Assert.Equal(0, AppData.instance.atkLv);
            Assert.Contains("upAtkMoneyText=100", Screen());
        }

        [Fact]
        public void OfflineRewardWaitsUntilAMinuteAwayHasAddedUp()
        {
            AwayFor(40);
            // 40 s away is under a minute, so no reward yet.
            Assert.DoesNotContain("[OffLineDlg]", Screen());
            AwayFor(25);
            // A further 25 s adds up to 65 s, which offers the reward and resets the stored away
            // time to 0.
            Assert.Contains("[OffLineDlg] moneyText=100", Screen());
            Assert.Equal(0UL, AppData.instance.switchTime);
        }

        [Fact]
        public void NextThemeStaysLockedUntilThePreviousIsCleared()
        {
            HostChanges(p => p.themes[0] = 59);
            Run("click Theme1");
            Assert.False(AppData.instance.unLockScenesBool[1]);
            // 59 of 60 levels leave the second theme locked and its button inactive.
            Assert.Contains("no active button named Theme1", printed);
            Assert.Contains("leveNum=59/60", Screen());
        }

        [Fact]
        public void TheSplashIsHiddenOnceWhenTheMenuFirstShows()
        {
            // Plays a match, gives up and closes back to the menu, so the menu shows a second
            // time.
            Run("click MatchBtn", "wait 6", "click StopBtn", "click GiveUpBtn", "click CloseBtn");
            Assert.True(MainLayer.instance.gameObject.activeSelf);
            Assert.Single(printed, "[host] hides the splash");
        }

        [Fact]
        public void AKnownUserWithoutASaveSkipsTheTutorial()
        {
            Run("quit");
            // The host profile stays, so the host reports a known user and the first level opens
            // instead of the tutorial.
            File.Delete(Path.Combine(dir, "AppData.json"));
            session = new Example.Session(dir);
            Run("click Theme0");
            Assert.Equal("Lv:1/60", RunDlg.instance.nowLv.text);
        }

        [Fact]
        public void ASkinBoughtInTheSkinDialogStaysBoughtAfterASecondStart()
        {
            Run("click SkinBtn", "click Skin3", "click BuyBtn", "quit");
            session = new Example.Session(dir);
            Assert.True(AppData.instance.lockPlayerBool[3]);
            Assert.Equal(1297, AppData.instance.moneyNum);
            // The chosen hero's HP goes to the hero.
            Assert.Equal(4, AppData.instance.maxbloodVolume);
            Assert.Equal(4f, PlayerControl.instance.bloodVolume);
        }

        [Fact]
        public void ASignInCoinDayPaysItsCoinsThroughTheHost()
        {
            // No button opens the game's own sign-in dialog (SignInBtn opens the host's), so its day is claimed directly.
            SignInDlg dlg = Dlg<SignInDlg>();
            dlg.gameObject.SetActive(true);
            // The day item is made by hand on the dialog's signInItem object.
            SignInItem day = dlg.signInItem.AddComponent<SignInItem>();
            Example.Scene.Fill(day);
            day.Init(0, ConfigManager.instance.SignInConfig);
            day.Reward(true);
            Run("wait 2");
            // Day 0 pays 200 coins through the host: 1300 + 200 = 1500.
            Assert.Equal(1300 + 200, Host.Profile.gameCoin);
            Assert.Contains("moneyText=1500", Screen());
            Assert.False(dlg.gameObject.activeSelf);
        }

        [Fact]
        public void EachShopTabShowsOnlyItsKindsItems()
        {
            string[] kinds = { "Hero", "Weapon", "Effect" };
            foreach (string tab in kinds)
            {
                Run("click " + tab + "Btn");
                // Item 1 of each kind has a button only while its own tab is open.
                Assert.Equal(new[] { tab }, Array.FindAll(kinds, k => Example.Session.FindButton(k + "1") != null));
            }
        }
    }
}
