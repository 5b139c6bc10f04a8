/*
 * Drives the game through an Example.Session by replaying the command strings a player would type
 * ("click", "swipe", "wait", "ad watch"), then reads the live singletons (PlayerControl,
 * ScenesInfo, the pools and dialogs) to check each level job. Every line the engine prints goes
 * into the printed list, so sounds, ads and host calls can be asserted as text. Command arrays
 * build on each other: the tutorial stages lead to level 4, and level 4's winning route leads on
 * to level 6. A test plays from a fresh session it creates on first use, or from a prepared
 * profile made by PlayThemeLevel, and Dispose closes that session and restores the engine's
 * output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The level jobs (L1-L13), played from the start as a player would; then the rules they rest on.
    /// The first theme's levels: 1-3 the tutorial stages, 4 the first normal level (ReadyDlg, props,
    /// chests, hazards, 90 s), 5 plays level 1's map again, 6 level 2's (10 steps), 7 level 3's (60 s).
    /// Levels 3-6 of the second and third themes hold one of the other enemy kinds each.
    /// </summary>
    public class LevelJobTests : IDisposable
    {
        /// <summary>
        /// The three tutorial stages in order. Take(9) stops at stage 3's teaching card, and
        /// Take(10) also clicks TeachBtn so stage 3's patrols start moving.
        /// </summary>
        static readonly string[] Tutorials =
        {
            "click Theme0", "swipe up", "wait 3", "click NextBtn",
            "swipe up", "swipe left", "swipe down", "wait 5", "click NextBtn",
            "click TeachBtn", "swipe up", "wait 2",
        };

        /// <summary>
        /// CloseBtn dismisses the last tutorial result and Theme0 then opens the theme's next
        /// level, which is level 4.
        /// </summary>
        static readonly string[] ToLevel4 = Tutorials.Concat(new[] { "click CloseBtn", "click Theme0" }).ToArray();

        // Level 4's route: banzi, Tong, chest 1 (free card), turn pad up, chest 2 (card by ad), the enemy.
        static readonly string[] Level4Win =
        {
            "wait 4", "swipe left", "swipe up", "swipe right", "click ChooseItem1/GetBtn1", "wait 1",
            "swipe right", "swipe left", "click ChooseItem0/GetBtn1", "ad watch", "click BtnStart", "swipe left", "wait 4",
        };

        /// <summary>
        /// After level 4's win: NextBtn opens level 5, its briefing ends, one swipe up clears it,
        /// and NextBtn opens level 6, whose briefing also closes before play.
        /// </summary>
        static readonly string[] ToLevel6 = ToLevel4.Concat(Level4Win)
            .Concat(new[] { "click NextBtn", "wait 4", "swipe up", "wait 4", "click NextBtn", "wait 4" }).ToArray();

        /// <summary>
        /// Every line sent to EngineHost.Output while this test runs, such as "[sound] play bomb".
        /// </summary>
        readonly List<string> printed = new List<string>();
        /// <summary>
        /// EngineHost.Output is static, so the previous sink is kept here and put back in Dispose;
        /// without that, later tests would keep writing into this list.
        /// </summary>
        readonly Action<string> output = EngineHost.Output;
        /// <summary>
        /// Null until the first Play or PlayThemeLevel; only the session held here at the end is
        /// closed by Dispose.
        /// </summary>
        Example.Session session;

        public LevelJobTests()
        {
            EngineHost.Output = printed.Add;
        }

        public void Dispose()
        {
            session?.Close();
            EngineHost.Output = output;
        }

        void Play(params string[] commands)
        {
            if (session == null)
            {
                // Each lazily made session gets its own new temporary directory, so saves from
                // other tests never reach it.
                session = new Example.Session(Directory.CreateTempSubdirectory().FullName);
            }
            foreach (string command in commands)
            {
                session.Run(command);
            }
        }

        /// <summary>
        /// Runs the commands while watching each frame.
        /// </summary>
        void Watch(Action frame, params string[] commands)
        {
            // The handler is added to a static event, so it must come off again in the finally
            // block even if a command throws, or it would keep running in later tests.
            EngineHost.BeforeUpdate += frame;
            try
            {
                Play(commands);
            }
            finally
            {
                EngineHost.BeforeUpdate -= frame;
            }
        }

        static PlayerControl Hero => PlayerControl.instance;
        static Vector3 HeroAt => Hero.moveObj.transform.position;
        static ScenesInfo Level => ScenesInfo.instance;

        /// <summary>
        /// Passes true so inactive children are searched too; the answer is then whether that
        /// dialog's own GameObject is active.
        /// </summary>
        static bool Shown<T>() where T : Component => UIManager.instance.GetComponentInChildren<T>(true).gameObject.activeSelf;

        static void Near(float x, float z, Vector3 at)
        {
            // Compares only x and z within 0.1 and ignores y, so small rounding from sliding and
            // jump height do not fail the check.
            Assert.True(Mathf.Abs(at.x - x) <= 0.1f && Mathf.Abs(at.z - z) <= 0.1f, "at " + at);
        }

        /// <summary>
        /// Reads the on-screen countdown and strips a trailing 's'; for example "87s" gives 87.
        /// </summary>
        static int Seconds() => int.Parse(RunDlg.instance.runCountDown.countDownText.text.TrimEnd('s'));

        [Fact]
        public void L1_ThemeCardBuildsTheLevelBriefsThenPlays()
        {
            Play(ToLevel4);
            Assert.True(Shown<RunDlg>());
            Assert.Equal("Lv:4/60", RunDlg.instance.nowLv.text);
            Assert.True(Shown<ReadyDlg>());
            Assert.Equal("关卡:4", ReadyDlg.instance.lv.text);
            Assert.Equal("90", ReadyDlg.instance.timeText.text);
            // The five enemy ids of level 4, with positions checked in the same order on the next
            // line.
            Assert.Equal(new[] { 10, 12, 11, 0, 11 }, Level.aIEnemyIdList);
            Assert.Equal(new[] { -2f, -3f, -1f, 0f, 2f }, EnemyPool.instance.itemList.Select(e => e.transform.position.x));
            Assert.Equal(3, ObstaclesPool.instance.itemList.Count);
            Assert.Equal(3, ItemObsPool.instance.itemList.Count);
            Assert.Equal(3, Level.allKillEnemyNum);
            Assert.False(Hero.gameStart);

            // The ReadyDlg briefing closes on its own after a few seconds, and only then do the
            // hero and the enemies start.
            Play("wait 4");
            Assert.False(Shown<ReadyDlg>());
            Assert.True(Hero.gameStart && EnemyPool.instance.aiMoveBool);
        }

        [Fact]
        public void L2_SwipeSlidesToTheWallThenUnderThePot()
        {
            Play(ToLevel4);
            Play("wait 4", "swipe left");
            Near(-3f, -3f, HeroAt);
            Play("swipe up");
            Near(-3f, 1f, HeroAt);
            Play("swipe left");
            // A second swipe left against the wall leaves him where he was.
            Near(-3f, 1f, HeroAt);
        }

        [Fact]
        public void L3_OneSlideKillsBothPatrolsWithACombo()
        {
            // Stops at stage 3's teaching card, so the enemies exist but have not moved yet.
            Play(Tutorials.Take(9).ToArray());
            List<AIEnemy> enemies = EnemyPool.instance.itemList.ToList();
            // The thrower shows the boss bar, which hides once he is down.
            Assert.True(RunDlg.instance.bossBlood.activeSelf);
            Assert.Equal("1", RunDlg.instance.bossBloodNolume.text);
            Play("click TeachBtn", "swipe up");
            // Checked through the list taken before the kill, since killed enemies end up
            // inactive.
            Assert.All(enemies, e => Assert.True(e.dieBool && e.enemyPropItem.hp <= 0 && !e.gameObject.activeSelf));
            // Each was knocked along the slide to where the hero stopped.
            Assert.All(enemies, e => Assert.Equal(7f, e.transform.position.z, 0.01f));
            Assert.Equal(2, Level.killEnemyNum);
            Assert.Equal("2", RunDlg.instance.comboText.text);
            Assert.Contains("[sound] play DOUBLE_KILL", printed);
            Play("wait 1");
            Assert.False(RunDlg.instance.bossBlood.activeSelf);
        }

        [Fact]
        public void L4_PatrolsWalkAndOneThatSpotsTheHeroHurtsHim()
        {
            Play(Tutorials.Take(10).ToArray());
            List<AIEnemy> enemies = EnemyPool.instance.itemList.ToList();
            Vector3[] start = enemies.Select(e => e.transform.position).ToArray();
            Play("wait 1");
            Assert.All(enemies, e => Assert.NotEqual(start[enemies.IndexOf(e)], e.transform.position));
            // Waits at most 55 more seconds for a hit, which stays inside the stage's 60 s clock.
            for (int i = 0; i < 55 && Hero.bloodVolume == Hero.maxbloodVolume; i++)
            {
                Play("wait 1");
            }
            // Hurt by a sighting (the clock would only run out at 60 s, silently).
            Assert.True(Hero.bloodVolume < Hero.maxbloodVolume);
            Assert.Contains(printed, l => l == "[sound] play Player_atked" || l == "[sound] play Player_dead");
        }

        [Fact]
        public void L4_APatrolFacingTheWallAtItsFirstPickWalksAnotherWay()
        {
            Play(Tutorials.Take(10).ToArray());
            // The patrol that spawned facing -x, its first pick made again against the left wall.
            AIEnemy patrol = EnemyPool.instance.itemList.Single(e => Mathf.Abs(e.transform.localEulerAngles.y - 270f) < 0.1f);
            patrol.transform.position = new Vector3(-3f, 0.5f, -1f);
            patrol.Test(true, true);
            Play("wait 1");
            // Any change of position shows the patrol went somewhere other than into the wall.
            Assert.NotEqual(new Vector3(-3f, 0.5f, -1f), patrol.transform.position);
        }

        [Fact]
        public void L4_AnEnemyThatKeepsTheHeroInSightShootsHimAgainUntilHeDies()
        {
            // With an HP upgrade the hero outlives a shot; the patrol that spots him in stage 3 keeps shooting.
            Play(new[] { "click AddHPBtn" }.Concat(Tutorials.Take(10)).ToArray());
            List<float> hp = new List<float>();
            // Samples HP every half second for up to 30 s and stops as soon as he dies.
            for (int i = 0; i < 60 && !Hero.dieBool; i++)
            {
                Play("wait 0.5");
                hp.Add(Hero.bloodVolume);
            }
            Assert.True(Hero.dieBool);
            // At least three different HP values between 0 and full means at least three separate
            // hits landed before death; the message lists all samples for diagnosis.
            Assert.True(hp.Where(v => v > 0f && v < Hero.maxbloodVolume).Distinct().Count() >= 3, string.Join(",", hp));
            Assert.Contains("[sound] play bomb", printed);
        }

        [Fact]
        public void L5_TheSpikeDrainsTheHeroAndTheGearMoves()
        {
            Play(ToLevel4);
            Play("wait 4");
            // The gear is the first prop of type ItemObs0; its moveObj is the part that moves.
            Transform gear = ItemObsPool.instance.itemList.First(i => i.itemObsType == Enums.ItemObsType.ItemObs0).moveObj;
            Vector3 was = gear.position;
            Play("swipe right");
            Assert.NotEqual(was, gear.position);
            Assert.Equal(0f, Hero.bloodVolume);
            Assert.True(Hero.dieBool);
            // He stopped on the spike before reaching x = 1.5, so the slide ended early.
            Assert.True(HeroAt.x < 1.5f);
        }

        [Fact]
        public void L6_ChestsOfferCardsAndTheChosenSkillTakesHold()
        {
            Play(ToLevel4);
            Play("wait 4", "swipe left", "swipe up", "swipe right");
            // Opening a chest pauses play until a card is picked.
            Assert.False(Hero.gameStart);
            Assert.True(RunDlg.instance.chooseItem.gameObject.activeSelf);
            // Index 1 is the free card chosen below with ChooseItem1.
            ChooseItem card = RunDlg.instance.chooseItemList[1];
            Assert.Equal(Enums.BuyITemType.Skill_1, card.buyITemType);
            Assert.Equal("+10%", card.textList[0].text);
            Play("click ChooseItem1/GetBtn1", "wait 1");
            // 10% more HP, rounded up.
            Assert.Equal(2f, Hero.maxbloodVolume);
            Assert.True(Hero.gameStart);

            // The turn pad at (3,1) sends the slide up to the pot at (3,6).
            Play("swipe right");
            Near(3f, 5f, HeroAt);
            Play("swipe left");
            Assert.False(Hero.gameStart);
            Play("click ChooseItem0/GetBtn1");
            // The second card goes through an ad: clicking it only asks for a video, and the skill
            // applies after "ad watch".
            Assert.Contains(printed, l => l.StartsWith("[ad] video for BreakThrough"));
            Play("ad watch");
            Assert.True(RunDlg.instance.chooseItemList[0].ok.activeSelf);
            Assert.Equal(0.15f, Hero.DAMAGE_REDUCE, 0.001f);
            Assert.True(Hero.otherHp > 0f);
            Play("click BtnStart", "swipe left");
            // A slide to the enemy now wins the level, which holds only because the damage
            // reduction and extra HP taken above let him survive it.
            Assert.True(Hero.gameResult);
        }

        [Fact]
        public void L7_PauseStopsPlayResumeGoesOnGiveUpGoesHome()
        {
            Play(ToLevel4);
            Play("wait 4");
            // Attack cards of +10% and +30%: past grade A's 30, short of S's 50, the card shows A.
            Hero.ATK_UP = 0.4f;
            Play("click StopBtn");
            Assert.True(Shown<StopDlg>());
            Assert.True(Hero.stopBool);
            int left = Seconds();
            Play("wait 2");
            // A paused clock does not move during two seconds of waiting.
            Assert.Equal(left, Seconds());
            StopItem shield = UIManager.instance.GetComponentsInChildren<StopItem>().Single(i => i.id == 2);
            // The shield entry's background must be the sprite that its own bgId selects.
            Assert.Same(RunDlg.instance.bgSpriteList[shield.bgId], shield.bg.sprite);
            StopItem attack = UIManager.instance.GetComponentsInChildren<StopItem>().Single(i => i.id == 0);
            Assert.Same(RunDlg.instance.bgSpriteList[2], attack.bg.sprite);

            Play("click CloseBtn", "wait 2");
            Assert.False(Shown<StopDlg>());
            // After CloseBtn the clock runs again, so two more seconds lower it.
            Assert.True(Seconds() < left);
            Play("click StopBtn", "click GiveUpBtn");
            Assert.False(Shown<RunDlg>());
            Assert.True(Shown<MainLayer>());
        }

        [Fact]
        public void L8_ReviveGivesFullHpAndPlayCloseGoesHome()
        {
            Play(ToLevel4);
            // This swipe kills him on the spike, which opens ReviveDlg.
            Play("wait 4", "swipe right");
            Assert.True(Shown<ReviveDlg>());
            Play("click ReviveBtn", "ad watch");
            Assert.False(Shown<ReviveDlg>());
            Assert.False(Hero.dieBool);
            // A revive restores full HP, not just part of it.
            Assert.Equal(Hero.maxbloodVolume, Hero.bloodVolume);
            Assert.True(Hero.gameStart);

            // The second death after a revive offers CloseBtn, which leaves the run for the main
            // menu.
            Play("wait 3", "swipe right");
            Assert.True(Hero.dieBool);
            Play("click CloseBtn");
            Assert.False(Shown<RunDlg>());
            Assert.True(Shown<MainLayer>());
        }

        [Theory]
        [InlineData(4, 64)]
        [InlineData(61, 120)]
        public void L1_TheSecondThemesCardPlaysItsNextLevelOrItsLastOnceCleared(int level, int id)
        {
            // Level 4 of theme 1 is id 60 + 4 = 64; with theme 1 fully cleared (level 61 means 60
            // done) its card replays the last, id 120.
            PlayThemeLevel(1, level);
            Assert.Equal(id, AppData.instance.lv_Id);
            // The level header marks that level in the theme's own row.
            Assert.Equal(1.3f, TopLevelsDlg.instance.lvItmeList[(id - 1) % 60].transform.localScale.x);
        }

        [Fact]
        public void L9_AWinRunsToTheExitShowsTheResultAndGoesOn()
        {
            // The first tutorial stage: a single swipe up reaches the exit.
            Play("click Theme0", "swipe up");
            Assert.False(Shown<LevelResultDlg>());
            Play("wait 3");
            // The hero is hidden once he runs out through the exit, and only then does the result
            // dialog show.
            Assert.False(Hero.moveObj.activeSelf);
            Assert.True(Shown<LevelResultDlg>());
            Assert.Equal(1, AppData.instance.scenesLevelOK[0]);
            // The save file on disk already holds the cleared stage before the reward is claimed.
            Assert.Contains("\"scenesLevelOK\":[1,", File.ReadAllText(Path.Combine(Application.persistentDataPath, "AppData.json")));
            int coins = AndroidHost.Host.Profile.gameCoin;
            Play("click GetBtn");
            // Claiming adds 60 coins both in the host's profile and in the game's own userConfig.
            Assert.Equal(coins + 60, AndroidHost.Host.Profile.gameCoin);
            Assert.Equal(coins + 60, AppData.instance.userConfig.gameCoin);
            Play("click NextBtn");
            Assert.False(Shown<LevelResultDlg>());
            Assert.Equal(2, AppData.instance.lv_Id);
            // NextBtn goes straight to the second tutorial stage with its two enemy ids.
            Assert.Equal(new[] { 1, 0 }, Level.aIEnemyIdList);
        }

        [Fact]
        public void L10_TutorialStagesTeachThenPlay()
        {
            Play("click Theme0");
            Teach teach = RunDlg.instance.teach.GetComponent<Teach>();
            Assert.True(teach.gameObject.activeSelf);
            Assert.Equal("滑屏移动              靠近目标自动攻击", teach.teachText.text);
            Assert.Equal("教学:1", RunDlg.instance.nowLv.text);
            Assert.False(Hero.gameStart);
            // Stage 1 ends by itself after a swipe and three seconds, and the teaching step
            // becomes 2.
            Play("swipe up", "wait 3");
            Assert.False(teach.gameObject.activeSelf);
            Assert.Equal(2, AppData.instance.teaching);

            Play("click NextBtn");
            Assert.False(teach.gameObject.activeSelf);
            Assert.True(Hero.gameStart);
            // Stage 2 hides the pause button.
            Assert.False(RunDlg.instance.stopBtn.activeSelf);
            Play("swipe up", "swipe left", "swipe down", "wait 5", "click NextBtn", "wait 2");
            Assert.Equal(3, AppData.instance.teaching);
            Assert.True(teach.gameObject.activeSelf);
            Assert.Equal("击杀敌人同时，注意剩余时间", teach.teachText.text);
            // Stage 3 starts with a full 60 s clock that only runs once TeachBtn is clicked.
            Assert.Equal(60, Seconds());
            Play("click TeachBtn");
            Assert.True(Hero.gameStart && EnemyPool.instance.aiMoveBool);
            Assert.True(Seconds() < 60);
            // The last stage is reported to the host as the tutorial; claiming its reward keeps the progress.
            Play("swipe up", "wait 2", "click GetBtn", "wait 2");
            Assert.Equal(4, AppData.instance.teaching);
            Assert.Equal(3, AppData.instance.scenesLevelOK[0]);
        }

        [Fact]
        public void L11_TheClockCountsDownWarnsAndLosesAtZero()
        {
            Play(ToLevel4);
            Assert.Equal(90, Seconds());
            Play("wait 4");
            // Waits one second at a time until 11 s or fewer remain, with at most 90 waits.
            for (int i = 0; i < 90 && Seconds() > 11; i++)
            {
                Play("wait 1");
            }
            Assert.True(Seconds() < 90);
            // At 11 s there is no warning yet; two seconds later both the red warning and the
            // CountDown sound have started.
            Assert.False(RunDlg.instance.redWarning.gameObject.activeSelf);
            Assert.DoesNotContain("[sound] play CountDown", printed);
            Play("wait 2");
            Assert.True(RunDlg.instance.redWarning.gameObject.activeSelf);
            Assert.Contains("[sound] play CountDown", printed);
            // Up to 12 more waits, enough for the remaining seconds to reach zero.
            for (int i = 0; i < 12 && !Hero.dieBool; i++)
            {
                Play("wait 1");
            }
            Assert.Equal(0, Seconds());
            Assert.True(Hero.dieBool);
            Play("wait 1");
            // ReviveDlg appears one second after the clock's death, not at once.
            Assert.True(Shown<ReviveDlg>());
        }

        [Fact]
        public void L12_TheLevelShowsItsGroundAndItsDoorOpensOnTheWin()
        {
            Play("click Theme0");
            GroundInfo ground = GroundInfo.instance;
            // Only the first of the four grounds is active for the first theme, and the camera
            // uses that ground's colour.
            Assert.Equal(new[] { true, false, false, false }, ground.groundList.Select(g => g.activeSelf));
            Assert.Equal(ground.cameraColor[0], Hero.mCamera.backgroundColor);
            Assert.Equal("2", ground.nowLvList[0].text);
            Animation door = ground.doorInfoList[0].openDoorList[0].anim;
            bool opened = false;
            // The door animation may start and end within one command, so each frame is checked
            // and any sighting is kept with |=.
            Watch(() => opened |= door.IsPlaying("DoorOpen"), "swipe up");
            Assert.True(opened);
            // Exactly one OpenDoor sound shows the door opens only once per win.
            Assert.Single(printed, "[sound] play OpenDoor");
        }

        /// <summary>
        /// As the README reaches a later level: a first start makes the host's profile, which is given the themes'
        /// progress; without the game's save the host answers that the user is not new. Then, after an HP
        /// upgrade, the theme's card plays its next level, and the briefing closes.
        /// </summary>
        void PlayThemeLevel(int theme, int level)
        {
            // The first session here only creates host-profile.json in a new directory and is
            // closed at once.
            string dir = Directory.CreateTempSubdirectory().FullName;
            new Example.Session(dir).Close();
            string path = Path.Combine(dir, "host-profile.json");
            JsonNode profile = JsonNode.Parse(File.ReadAllText(path));
            // Four theme entries: 60 marks a cleared theme and -1 a locked one; the chosen theme
            // gets level - 1 cleared levels. For example PlayThemeLevel(2, 3) writes [60, 60, 2,
            // -1].
            profile["themes"] = new JsonArray(60, theme == 1 ? level - 1 : 60, theme == 2 ? level - 1 : -1, -1);
            File.WriteAllText(path, profile.ToJsonString());
            // Deleting the game's own save makes the second session rebuild progress from the
            // edited host profile.
            File.Delete(Path.Combine(dir, "AppData.json"));
            session = new Example.Session(dir);
            // Assigned to the field so later Play calls and Dispose use this session; the HP
            // upgrade gives the hero 100 HP in these levels.
            Play("click AddHPBtn", "click Theme" + theme, "wait 3");
        }

        /// <summary>
        /// Single() fails when the level holds more or fewer than one enemy, so it is only used in
        /// the one-enemy theme levels.
        /// </summary>
        static AIEnemy Enemy => EnemyPool.instance.itemList.Single();

        [Fact]
        public void L13_TheBossBarFollowsBoss2sHpWhileItsBlowsHurtTheHero()
        {
            PlayThemeLevel(1, 4);
            Assert.Equal(Enums.AiEnemyId.boss2, Enemy.aiEnemyItemInfo.aiEnemyId);
            Assert.Equal("20", RunDlg.instance.bossBloodNolume.text);
            Assert.True(RunDlg.instance.bossBlood.activeSelf);
            // Spotted, he loses its attack, then half of it each blow.
            Assert.Equal(100f, Hero.bloodVolume);
            Play("wait 2");
            // Spotting him costs 10 HP, from 100 to 90, within two seconds.
            Assert.Equal(90f, Hero.bloodVolume);
            Assert.True(Enemy.atkFire2.gameObject.activeSelf);

            Play("swipe up", "wait 1");
            Assert.Equal("10", RunDlg.instance.bossBloodNolume.text);
            // The bar fills in proportion to HP: 10 of 20 gives 0.5.
            Assert.Equal(0.5f, RunDlg.instance.bossFillAm.fillAmount, 0.01f);
            // Thrown, it landed at (3,-3).
            Play("wait 1", "swipe right", "swipe down", "wait 1");
            Assert.False(RunDlg.instance.bossBlood.activeSelf);
            Assert.True(Hero.gameResult);
        }

        [Fact]
        public void L13_Boss1StrikesInFrontThenStopsTurnsAndShellsTheHeroOnAnArc()
        {
            PlayThemeLevel(1, 3);
            Play("wait 2");
            // Spotted, then struck from the front.
            Assert.Equal(80f, Hero.bloodVolume);
            Play("swipe left");
            Vector3 was = Enemy.transform.position;
            float hp = Hero.bloodVolume;
            float top = 0f;
            // Keeps the highest y of any index-2 bullet seen in any frame; DefaultIfEmpty makes
            // frames with no such bullet count as 0 instead of throwing.
            Watch(() => top = Math.Max(top, AiBulletPool.instance.itemList.Where(b => b.index == 2).Select(b => b.transform.position.y).DefaultIfEmpty().Max()), "wait 4");
            Assert.Contains("[sound] play bomb_launch", printed);
            Assert.Contains("[sound] play bomb", printed);
            // A top above 2 shows the shell flew on an arc and not along the ground.
            Assert.True(top > 2f, "top " + top);
            Assert.True(Hero.bloodVolume < hp);
            // Out of sight it walked on before it stopped to shell him.
            Assert.True(Enemy.transform.position.z < was.z);
        }

        [Fact]
        public void L13_Boss17ShellsFreeCellsThenRunsItsLegsThenWalks()
        {
            PlayThemeLevel(1, 5);
            HashSet<Vector3> targets = new HashSet<Vector3>();
            float fastest = 0f;
            Watch(() =>
            {
                // Collects every target of the index-5 bullets seen in any frame; as a set,
                // repeated targets count once.
                targets.UnionWith(AiBulletPool.instance.itemList.Where(b => b.index == 5).Select(b => b.parabola.target));
                fastest = Math.Max(fastest, Enemy.enemyPropItem.moveSpeed);
            }, "wait 12");
            Assert.True(targets.Count >= 3);
            // Each target must be a whole cell inside the board, x from -3 to 3 and z from -3 to
            // 7.
            Assert.All(targets, t => Assert.True(t.x == MathF.Round(t.x) && t.z == MathF.Round(t.z) && t.x >= -3 && t.x <= 3 && t.z >= -3 && t.z <= 7, "at " + t));
            Assert.Contains("[sound] play bomb", printed);
            // Its top speed during the run was 3, and afterwards it walks at 1.
            Assert.Equal(3f, fastest);
            Assert.Equal(1f, Enemy.enemyPropItem.moveSpeed);
        }

        [Fact]
        public void L13_AShooterInSightShootsTheHero()
        {
            PlayThemeLevel(2, 3);
            Assert.Equal(Enums.AiEnemyId.aiEnemy4, Enemy.aiEnemyItemInfo.aiEnemyId);
            Assert.False(RunDlg.instance.bossBlood.activeSelf);
            // Cleared so only bombs from the next two seconds are counted.
            printed.Clear();
            Play("wait 2");
            Assert.Equal(4, printed.Count(l => l == "[sound] play bomb"));
            // Four bombs in two seconds took him from 100 to 60.
            Assert.Equal(60f, Hero.bloodVolume);
        }

        [Fact]
        public void L13_AiEnemy7sBlowsHurtTheHeroInSight()
        {
            PlayThemeLevel(2, 6);
            Assert.Equal("20", RunDlg.instance.bossBloodNolume.text);
            Play("wait 2");
            Assert.Equal(80f, Hero.bloodVolume);
            // This enemy hurts him without firing any bomb.
            Assert.DoesNotContain("[sound] play bomb", printed);
        }

        // ---- the rules the level jobs rest on ----

        [Fact]
        public void StepsRunOutLosesAndAReviveAddsItsSteps()
        {
            Play(ToLevel6);
            // Level 6 counts steps instead of seconds.
            Assert.Equal(Enums.GameType.steps, Level.gameType);
            // A swipe into the wall next to him is no move and uses no step.
            Play("swipe down");
            Assert.Equal(10, RunDlg.instance.stepsCountDown.steps);
            for (int i = 0; i < 10; i++)
            {
                // Alternating left and right moves him each time, so each swipe uses exactly one
                // step.
                Play(i % 2 == 0 ? "swipe left" : "swipe right");
            }
            Assert.Equal(0, RunDlg.instance.stepsCountDown.steps);
            Assert.True(Hero.dieBool);
            // ReviveDlg shows one second after the death, offering five more steps.
            Play("wait 1");
            Assert.Equal("+5", UIManager.instance.GetComponentInChildren<ReviveDlg>().stepsText.text);
            Play("click ReviveBtn", "ad watch");
            Assert.False(Hero.dieBool);
            Assert.Equal(5, RunDlg.instance.stepsCountDown.steps);
            // With the five added steps and no swipes, he stays alive while waiting.
            Play("wait 2");
            Assert.False(Hero.dieBool);
        }

        [Fact]
        public void AReviveAddsItsSecondsToTheTimeLeft()
        {
            Play(ToLevel6);
            Play("swipe up", "swipe left", "swipe down", "wait 5", "click NextBtn", "wait 4");
            Assert.Equal(Enums.GameType.time, Level.gameType);
            // Into the corner, where the patrols spot him only after 10 s.
            Play("swipe right", "swipe up");
            for (int i = 0; i < 70 && !Hero.dieBool; i++)
            {
                Play("wait 1");
            }
            int left = Seconds();
            Assert.True(Hero.dieBool && left < 50);
            Play("wait 1", "click ReviveBtn", "ad watch");
            // The range allows one second of the clock ticking during the revive.
            Assert.InRange(Seconds(), left + DatasInfo.instance.reviveTimes - 1, left + DatasInfo.instance.reviveTimes);
        }

        [Fact]
        public void TheLevelLabelShowsAgainAfterALaterCardPicksStart()
        {
            Play(ToLevel4);
            // Eleven commands stop right after BtnStart, the point where the second card's pick
            // resumes play.
            Play(Level4Win.Take(11).ToArray());
            Assert.True(RunDlg.instance.nowLv.gameObject.activeSelf);
        }

        [Fact]
        public void ScreenShowsTheBoardFromTheLiveLevel()
        {
            Play(Tutorials.Take(10).ToArray());
            // The patrol's line is read before the swipe so the line after it can be compared.
            string patrol = Example.Session.Screen().Single(l => l.StartsWith("[board] aiEnemy1 ("));
            Play("swipe left");
            List<string> board = Example.Session.Screen();
            // The board reports the hero at the cell the swipe left took him to, with hp 1/1 and
            // the exit at (0,8).
            Assert.Contains("[board] hero (-3,-3) hp 1/1  exit (0,8)", board);
            Assert.Contains(board, l => l.StartsWith("[board] aiEnemy1 (") && l != patrol);
        }
    }
}
