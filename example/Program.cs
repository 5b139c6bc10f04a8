// The start: does Unity's part when the first scene loads. It builds that scene in code, runs the frames, and passes
// the player's typed input to the game. Commands, one a line: click NAME, swipe left|right|up|down, touch,
// wait SECONDS, focus off|on, ad watch|skip, screen, quit. --data DIR chooses the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = null;
            // Because the loop bound is i + 1 < args.Length, args[i + 1] is always in range, and a
            // "--data" given as the very last argument is skipped. When the flag appears twice,
            // the later folder wins, e.g. "--data a --data b" saves to b.
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            // Building the session already runs the first 60 frames, so the game has been running
            // for a second before the command list is printed.
            Session session = new Session(data);
            Console.WriteLine("Commands: click NAME | swipe left|right|up|down | touch | wait SECONDS | focus off|on | ad watch|skip | screen | quit");
            string line;
            // The loop ends at end of input or once QuitRequested is set, whether by the quit
            // command or by game code. The flag is checked before ReadLine, so no further line is
            // read after a quit.
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                session.Run(line);
            }
            // Close returns at once when the quit command has already closed the session, so Quit
            // and stats.Stop are not repeated.
            session.Close();
            return 0;
        }
    }

    /// <summary>
    /// One run of the game: the scene, the frames and the player's commands.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Sixty frames stand for one second here: Run lets the game go on this long after most
        /// commands, and wait turns seconds into frames by the same factor of 60.
        /// </summary>
        public const int FramesPerCommand = 60;
        /// <summary>
        /// Its address is written into the scene's HTTP component, and what it records is read back
        /// through StatsPosts.
        /// </summary>
        readonly StatsServer.Server stats = new StatsServer.Server();
        /// <summary>
        /// Set by the first Close, so later calls do nothing.
        /// </summary>
        bool closed;

        public Session(string dataDir = null)
        {
            // Host state is reset and the quit flag cleared first, so a Session made after an
            // earlier one that quit does not stop at once inside Frames.
            EngineHost.Reset();
            EngineHost.QuitRequested = false;
            if (dataDir != null)
            {
                // The folder is created before its full path is stored, so a relative path given
                // on the command line is resolved against the current directory here, once.
                Directory.CreateDirectory(dataDir);
                EngineHost.PersistentDataPath = Path.GetFullPath(dataDir);
            }
            // The server must be started before Scene.Build, because Build copies stats.Url into
            // the HTTP component.
            stats.Start();
            Scene.Build(stats.Url);
            // Every static method in the game's assembly marked with
            // RuntimeInitializeOnLoadMethodAttribute, public or not, is called with no arguments
            // after the scene exists and before any frame runs. DeclaredOnly keeps an inherited
            // static from being found again through a derived type and called twice.
            foreach (MethodInfo m in typeof(App).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)))
            {
                if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null)
                {
                    m.Invoke(null, null);
                }
            }
            // The first command therefore meets a scene that has already run 60 frames.
            Frames(FramesPerCommand);
        }

        public IReadOnlyList<string> StatsPosts => stats.Posts;

        public void Frames(int count)
        {
            // The loop stops early once quit is requested, so a long wait or a command's trailing
            // second ends together with the game.
            for (int i = 0; i < count && !EngineHost.QuitRequested; i++)
            {
                EngineHost.Step();
            }
        }

        /// <summary>
        /// Runs one typed command, then lets the game run on for a second.
        /// </summary>
        public void Run(string command)
        {
            // Splitting into at most two parts keeps spaces inside the argument: "click Foo Bar"
            // gives the word "click" and the argument "Foo Bar". A blank or all-space line gives
            // no parts and is ignored.
            string[] parts = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return;
            }
            // Trimming drops any spaces left between the command word and its argument; commands
            // given without an argument get an empty string.
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            // The cases that return (a failed click, wait, screen, quit and an unknown word) skip
            // the trailing second of frames; every other case breaks out and falls through to it.
            switch (parts[0])
            {
                case "click":
                    Button button = FindButton(arg);
                    if (button == null)
                    {
                        EngineHost.Print("no active button named " + arg);
                        return;
                    }
                    // The listeners run at once inside this call, with no frame in between; the
                    // game then reacts over the 60 frames run afterwards.
                    button.onClick.Invoke();
                    break;
                case "swipe":
                    Swipe(arg);
                    break;
                case "touch":
                    Tap();
                    break;
                case "wait":
                    // Seconds are parsed in the invariant culture, so "1.5" reads the same under
                    // any locale, and are turned into frames: 1.5 × 60 = 90 frames. These are the
                    // only frames wait runs.
                    Frames((int)Math.Round(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 60f));
                    return;
                case "focus":
                    // Any word other than "on", including "off" or nothing at all, takes focus
                    // away.
                    EngineHost.Focus(arg == "on");
                    break;
                case "ad":
                    // Any word other than "watch" answers by skipping. When AnswerAd returns
                    // false, there was no ad waiting for an answer.
                    if (!AndroidHost.Host.AnswerAd(arg == "watch"))
                    {
                        EngineHost.Print("no ad is playing");
                    }
                    break;
                case "screen":
                    // One frame is stepped first and none afterwards, so each screen command
                    // advances the game by exactly one frame.
                    EngineHost.Step();
                    foreach (string l in Screen())
                    {
                        EngineHost.Print(l);
                    }
                    return;
                case "quit":
                    // Close also sets QuitRequested, which ends Main's read loop after this line.
                    Close();
                    return;
                default:
                    EngineHost.Print("unknown command: " + parts[0]);
                    return;
            }
            Frames(FramesPerCommand);
        }

        public void Close()
        {
            // This guard keeps Quit and stats.Stop to one call each, however many times Close is
            // reached.
            if (closed)
            {
                return;
            }
            closed = true;
            EngineHost.Quit();
            EngineHost.QuitRequested = true;
            // The stats server is stopped last, after the game has been told to quit.
            stats.Stop();
        }

        /// <summary>
        /// The active, enabled button of that name or path end ("ChooseItem1/GetBtn1"); the last in the scene when several match.
        /// </summary>
        public static Button FindButton(string name)
        {
            // Because of the leading "/", a match must cover a whole name or whole trailing path
            // segments. "GetBtn1" or "ChooseItem1/GetBtn1" find a card's button, but "Btn1" finds
            // nothing. Roots are scanned in creation order and the last match is kept, so a
            // later-built button of the same name wins over an earlier one.
            return Scene.Roots.SelectMany(r => r.GetComponentsInChildren<Button>()).LastOrDefault(b => b.enabled && (b.name == name || PathOf(b.transform).EndsWith("/" + name)));
        }

        static string PathOf(Transform t)
        {
            // The path is built by recursion from the root down, e.g. "UIManager/RunDlg/BtnStart"
            // for the run dialog's start button.
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>
        /// Every synthetic tap and swipe starts at this one screen point.
        /// </summary>
        static readonly Vector3 centre = new Vector3(540f, 960f, 0f);

        void Swipe(string direction)
        {
            // Any word other than left, right or up, including a misspelling, gives a downward
            // swipe.
            Vector2 d = direction == "left" ? new Vector2(-1f, 0f) : direction == "right" ? new Vector2(1f, 0f) : direction == "up" ? new Vector2(0f, 1f) : new Vector2(0f, -1f);
            // The pointer ends 200 units from the centre; for example, left ends at (340, 960, 0).
            Vector3 end = centre + (Vector3)(d * 200f);
            // Mouse and touch are set together, so code reading either input sees the same
            // gesture. The sequence is one frame of Began at the centre, then four frames of Moved
            // at the end point with a delta of 50 units a frame along the direction, then one
            // frame of Ended: six frames in all.
            Input.SetMouse(true, centre);
            Input.SetTouches(new Touch { phase = TouchPhase.Began });
            EngineHost.Step();
            Input.SetMouse(true, end);
            Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = d * 50f });
            Frames(4);
            Input.SetMouse(false, end);
            Input.SetTouches(new Touch { phase = TouchPhase.Ended });
            EngineHost.Step();
            // Clearing the touches afterwards keeps the Ended touch from being seen again on later
            // frames.
            Input.SetTouches();
        }

        void Tap()
        {
            // A tap is a press at the centre and a release at the same spot, one frame each, with
            // no movement in between.
            Input.SetMouse(true, centre);
            Input.SetTouches(new Touch { phase = TouchPhase.Began });
            EngineHost.Step();
            Input.SetMouse(false, centre);
            Input.SetTouches(new Touch { phase = TouchPhase.Ended });
            EngineHost.Step();
            Input.SetTouches();
        }

        /// <summary>
        /// The active layers and dialogs with the texts they show, then the labels drawn on screen, then the level's board.
        /// </summary>
        public static List<string> Screen()
        {
            List<string> lines = new List<string>();
            // Only components under UIManager that are BaseDlg or BaseLayer are listed. Each gets
            // one line with its type name and the non-empty texts beneath it, written as name=text
            // and joined by two spaces.
            foreach (MonoBehaviour panel in UIManager.instance.GetComponentsInChildren<MonoBehaviour>().Where(p => p is BaseDlg || p is BaseLayer))
            {
                List<string> texts = panel.GetComponentsInChildren<Text>().Where(t => !string.IsNullOrEmpty(t.text)).Select(t => t.name + "=" + t.text).ToList();
                lines.Add("[" + panel.GetType().Name + "] " + string.Join("  ", texts));
            }
            // Labels come after all panels, one line each, prefixed "[label]".
            foreach (string label in EngineHost.GuiLabels)
            {
                lines.Add("[label] " + label);
            }
            // Board lines come last, and there are none while no level is built.
            lines.AddRange(Board());
            return lines;
        }

        /// <summary>
        /// While a level is built, its board from the live objects, a line each: cells are (x,z), up is +z.
        /// </summary>
        static IEnumerable<string> Board()
        {
            // isResetData is the flag read here to tell that a level is built; while it is false,
            // the board adds no lines at all.
            if (!ScenesInfo.instance.isResetData)
            {
                yield break;
            }
            PlayerControl hero = PlayerControl.instance;
            // The hero's cell is taken from its moving child, not from the Player root. Hit points
            // are cast to int, so 7.9 of 10 prints as "hp 7/10".
            yield return "[board] hero " + Cell(hero.moveObj.transform) + " hp " + (int)hero.bloodVolume + "/" + (int)hero.maxbloodVolume + "  exit " + Cell(ScenesInfo.instance.endPoint);
            // Enemies that are inactive in the pool or marked dead are left out. Those carrying
            // OtherItem print only their id and cell; all others also print their facing and their
            // hit points cast to int.
            foreach (AIEnemy e in EnemyPool.instance.itemList.Where(e => e.gameObject.activeSelf && !e.dieBool))
            {
                yield return "[board] " + e.aiEnemyItemInfo.aiEnemyId + " " + Cell(e.transform) + (e.GetComponent<OtherItem>() != null ? "" : " facing " + Facing(e.rotateObj.forward) + " hp " + (int)e.enemyPropItem.hp);
            }
            // Items and obstacles are listed for every pool entry, with no check on whether the
            // entry is active.
            foreach (ItemObs i in ItemObsPool.instance.itemList)
            {
                yield return "[board] " + i.itemObsType + " " + Cell(i.moveObj);
            }
            foreach (Obstacles o in ObstaclesPool.instance.itemList)
            {
                yield return "[board] " + o.obstaclesInfo.obstaclesId + " " + Cell(o.transform);
            }
        }

        static string Cell(Transform t)
        {
            // Only x and z are used, so height is dropped. Mathf.RoundToInt rounds halves to the
            // even number, so 2.5 gives 2 and 3.5 gives 4, and a position of (2.6, 1, -0.4) prints
            // "(3,0)".
            return "(" + Mathf.RoundToInt(t.position.x) + "," + Mathf.RoundToInt(t.position.z) + ")";
        }

        static string Facing(Vector3 f)
        {
            // The larger of |x| and |z| decides the direction, and a tie goes to z. So (0.7, 0,
            // 0.7) reads "up", and a zero vector reads "down".
            return Mathf.Abs(f.x) > Mathf.Abs(f.z) ? (f.x > 0f ? "right" : "left") : (f.z > 0f ? "up" : "down");
        }
    }
}

namespace Example
{
    /// <summary>
    /// The first scene, built in code as Unity would load it: managers, the UI under UIManager (every dialog
    /// inactive), the level root with the hero, ground, walls and one blank template per id in each pool. Missing
    /// art is a blank placeholder.
    /// </summary>
    public static class Scene
    {
        /// <summary>
        /// Every top-level object made by Root, in creation order. FindButton searches from here,
        /// and Build clears the list first, so a rebuild does not keep the previous scene's roots.
        /// </summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();
        /// <summary>
        /// The same layer number is given to boundary walls and to obstacle templates.
        /// </summary>
        public const int WallLayer = 8;

        /// <summary>
        /// These are the row counts of the skin, weapon and tail configs, set at the start of
        /// Build. They drive both the list lengths in counts and how many hero, weapon and trail
        /// parts are built.
        /// </summary>
        static int heroes, weapons, tails;
        /// <summary>
        /// This inactive root holds one blank template per pooled kind; Build leaves it switched
        /// off when it activates the other roots.
        /// </summary>
        static GameObject templates;
        /// <summary>
        /// BuildUI creates this camera and BuildLevelDialogs hands it to ReadyDlg, so the camera
        /// must exist before BuildLevelDialogs is called.
        /// </summary>
        static Camera uiCamera;

        /// <summary>
        /// List lengths of the serialized lists that the code indexes ("Type.field", or "field" for every type).
        /// </summary>
        static Dictionary<string, int> counts;

        public static void Build(string statsUrl)
        {
            // Clearing Roots first means only this build's roots are activated at the end and
            // searched by FindButton.
            Roots.Clear();
            // The configs are loaded first because the row counts read just below, and the counts
            // table built from them, depend on them.
            ConfigManager configs = Root("ConfigManager").AddComponent<ConfigManager>();
            configs.SignInConfig = SheetConfig.TableImport.Load<SignInConfig>("SignInConfig");
            configs.SkinConfig = SheetConfig.TableImport.Load<SkinConfig>("SkinConfig");
            configs.skillConfig = SheetConfig.TableImport.Load<SkillConfig>("SkillConfig");
            configs.skillDetailedConfig = SheetConfig.TableImport.Load<SkillDetailedConfig>("SkillDetailedConfig");
            configs.tailConfig = SheetConfig.TableImport.Load<TailConfig>("TailConfig");
            configs.weaponConfig = SheetConfig.TableImport.Load<WeaponConfig>("WeaponConfig");
            configs.levelInfoConfig = SheetConfig.TableImport.Load<LevelInfoConfig>("LevelInfoConfig");
            configs.enemyPropConfig = SheetConfig.TableImport.Load<EnemyPropConfig>("EnemyPropConfig");
            heroes = configs.SkinConfig.infos.Count;
            weapons = configs.weaponConfig.infos.Count;
            tails = configs.tailConfig.infos.Count;
            // A key with a type prefix applies only to that type's field and is looked up before
            // the plain field name. For example, RunDlg.spriteList gets 8 entries while
            // StepsCountDown.spriteList gets 2.
            counts = new Dictionary<string, int>
            {
                { "soundType", 2 }, { "vibrationType", 2 }, { "upAndBuyInfo", 3 }, { "buyType", 3 }, { "heroEffectList", 3 },
                { "btnBg1", 2 }, { "btnBg2", 2 }, { "atkHpobjList", 2 }, { "atkHpFourList", 4 },
                { "SkinDlg.weapIconList", heroes }, { "RunDlg.spriteList", 8 }, { "bgSpriteList", 5 }, { "icon2SpriteList", 3 },
                { "bgMaskList", 5 }, { "killSpriteList", 3 }, { "textList", 1 }, { "ChooseItem.bg", 2 }, { "ChooseItem.icon", 2 },
                { "skillName", 2 }, { "icon2", 2 }, { "RunCountDown.spriteList", 2 }, { "StepsCountDown.spriteList", 2 },
                { "timeSpriteList", 2 }, { "iconSprite", 19 }, { "gameTypeSprite", 2 }, { "titleSprite", 2 }, { "iconList", 2 },
                { "bgSprite_G", 4 }, { "bgSprite_S", 4 }, { "bgSprite_O", 4 }, { "heroList", heroes }, { "UIManager.weaponIcon", weapons },
                { "headList", 20 }, { "playerList", heroes }, { "playerList2", heroes }, { "typeList", 2 }, { "trialList", tails },
                { "RewardPlayer.weaponList", weapons }, { "weaponList2", weapons }, { "weaponList3", weapons },
            };
            // Created before the pools, the level and the UI, which all place templates under it.
            templates = Root("Templates");

            Root("ResourceManager").AddComponent<ResourceManager>();
            Root("MessageManager").AddComponent<Events.MessageManager>();
            Root("EventManager").AddComponent<EventManager>();
            Root("ZenroTroSDK").AddComponent<ZenroTroSDK>();
            Net.HTTP http = Root("HTTP").AddComponent<Net.HTTP>();
            // The HTTP component's url field is set by name to the stats server's address.
            Set(http, "url", statsUrl);
            Fill(Root("DatasInfo").AddComponent<DatasInfo>());
            Root("FPS").AddComponent<FPS>();
            SoundManager sound = Root("SoundManager").AddComponent<SoundManager>();
            foreach (Enums.SoundId id in Enum.GetValues(typeof(Enums.SoundId)))
            {
                // Each sound id gets one entry: names starting with "BGM" are music, all others
                // are effects, and each clip is an empty AudioClip named after its id. The
                // component's soundInfos list must already exist for the Add to work.
                Enums.SoundType type = id.ToString().StartsWith("BGM") ? Enums.SoundType.SoundMusic : Enums.SoundType.SoundEffect;
                ((List<SoundInfo>)Get(sound, "soundInfos")).Add(new SoundInfo { id = id, type = type, clip = new AudioClip { name = id.ToString() } });
            }
            Fill(Root("App").AddComponent<App>());
            BuildPools();
            BuildLevel();
            BuildUI();
            // Root made every root inactive; they are switched on only now, after every field has
            // been set and filled by hand or by Fill. Templates stays off, so its objects remain
            // templates held by the pools.
            foreach (GameObject root in Roots)
            {
                if (root != templates)
                {
                    root.SetActive(true);
                }
            }
        }

        // ---- the UI: UIManager with the main layer and every dialog under it ----

        static void BuildUI()
        {
            GameObject root = Root("UIManager");
            UIManager ui = root.AddComponent<UIManager>();
            Transform u = root.transform;
            // The UI camera is kept in the static field as well, for BuildLevelDialogs.
            uiCamera = Add<Camera>(u, "UICamera");
            ui.uiCamera = uiCamera;
            ui.moveTips = Child(u, "MoveTips");
            // TopMoney starts inactive. Because ui.topMoney is set before Fill(ui), Fill keeps it,
            // since Fill fills only empty references and empty lists.
            ui.topMoney = Add<TopMoney>(u, "TopMoney", false);
            Child(ui.topMoney.transform, "Top").AddComponent<RectTransform>();
            Fill(ui.topMoney);
            Fill(ui);
            // The reward preview is a root of its own, not a child of UIManager.
            GameObject preview = Root("RewardPlayer");
            ui.rewardPlayer = preview;
            Fill(preview.AddComponent<RewardPlayer>());

            BuildMainLayer(u);

            // SkinDlg, like every Dialog, starts inactive and is named after its type, so its
            // buttons are found by paths such as "SkinDlg/BuyBtn".
            SkinDlg skin = Dialog<SkinDlg>(u);
            Transform s = skin.transform;
            skin.buyBtn = Btn(s, "BuyBtn", skin.BtnClickList).gameObject;
            skin.butPricet = Add<Text>(skin.buyBtn.transform, "butPricet");
            skin.selectBtn = Btn(s, "SelectBtn", skin.BtnClickList).gameObject;
            skin.playBtn = Btn(s, "PlayBtn", skin.BtnClickList).gameObject;
            Btn(s, "ClostBtn", skin.BtnClickList);
            // There is one SkinItem per skin config row, with id matching the row. Its button is a
            // child of the same name, so "click Skin2" presses the button of the third item. The
            // list is filled before Fill(skin), which then leaves it alone because it is not
            // empty.
            for (int i = 0; i < heroes; i++)
            {
                SkinItem item = Add<SkinItem>(s, "Skin" + i);
                item.id = i;
                Fill(item);
                Btn(item.transform, "Skin" + i, item.BtnClickList);
                skin.skinItemList.Add(item);
            }
            Fill(skin);

            OffLineDlg offLine = Dialog<OffLineDlg>(u);
            offLine.getBtn = Btn(offLine.transform, "GetBtn", offLine.BtnClickList);
            offLine.getBtnX = Btn(offLine.transform, "GetBtnX", offLine.BtnClickList);
            Fill(offLine);

            RuleDlg rule = Dialog<RuleDlg>(u);
            // The lambda ignores the button passed in and calls OnClick with no argument.
            Btn(rule.transform, "CloseBtn", b => rule.OnClick());
            Fill(rule);
            Fill(Dialog<TipDlg>(u));
            Dialog<LoadingDlg>(u);

            // The level header starts shown, so it has woken before a race's cards fade it; the menu hides it.
            TopLevelsDlg top = Add<TopLevelsDlg>(u, "TopLevelsDlg");
            Fill(top);
            // The UI pool's three templates are parked under the inactive Templates root, in this
            // order.
            UIPool pool = Root("UIPool").AddComponent<UIPool>();
            foreach (string name in new[] { "LvCap", "LvItem", "LvBoss" })
            {
                GameObject template = Child(templates.transform, name);
                template.AddComponent<UIPoolItem>();
                // LvCap gets only a UIPoolItem. LvItem and LvBoss also get an LvItme, typed Boss
                // for LvBoss and Natural for LvItem.
                if (name != "LvCap")
                {
                    LvItme lv = template.AddComponent<LvItme>();
                    Fill(lv);
                    lv.lvItmeType = name == "LvBoss" ? Enums.LvItmeType.Boss : Enums.LvItmeType.Natural;
                }
                pool.itemPrefab.Add(template);
            }

            BuildRunDlg(u);
            BuildLevelDialogs(u);

            // These nine dialogs get no hand-built parts: each is an inactive child named after
            // its type, and Fill supplies all of its serialized fields.
            foreach (Type t in new[] { typeof(ResultDlg), typeof(SignInDlg), typeof(AddMoneyDlg), typeof(RewardDlg), typeof(ExitDlg), typeof(UpLvDlg), typeof(NoticeDlg), typeof(RankDlg), typeof(FightDlg) })
            {
                GameObject go = Child(u, t.Name, Vector3.zero, false);
                Fill(go.AddComponent(t));
            }
        }

        static void BuildRunDlg(Transform u)
        {
            RunDlg run = Dialog<RunDlg>(u);
            Transform r = run.transform;
            Child(r, "Top").AddComponent<RectTransform>();
            // The start and stop buttons both go to BtnClick, which receives the pressed button.
            run.btnStartObj = Btn(r, "BtnStart", run.BtnClick).gameObject;
            run.stopBtn = Btn(r, "StopBtn", run.BtnClick).gameObject;
            run.killAnim = Add<Animator>(r, "killAnim", false);
            run.chooseItem = Add<Animation>(r, "ChooseItem", false);
            // Three cards are placed under the inactive ChooseItem holder, each with two get
            // buttons. Since all cards share their button names, a single card is picked by path,
            // e.g. "ChooseItem1/GetBtn2".
            for (int i = 0; i < 3; i++)
            {
                ChooseItem card = Add<ChooseItem>(run.chooseItem.transform, "ChooseItem" + i);
                card.getBtn1 = Btn(card.transform, "GetBtn1", card.BtnClick).gameObject;
                card.getBtn2 = Btn(card.transform, "GetBtn2", card.BtnClick).gameObject;
                card.ok = Child(card.transform, "ok");
                card.ok.AddComponent<Image>();
                Fill(card);
                run.chooseItemList.Add(card);
            }
            // The teaching panel starts hidden, and its close button calls ClickBtn.
            Teach teach = Add<Teach>(r, "Teach", false);
            teach.closeBtn = Btn(teach.transform, "TeachBtn", b => teach.ClickBtn()).gameObject;
            Fill(teach);
            run.teach = teach.gameObject;
            // Both countdowns are active, each with an inactive "over" animation beneath it.
            run.runCountDown = Add<RunCountDown>(r, "RunCountDown");
            run.runCountDown.timeOverAnim = Add<Animation>(run.runCountDown.transform, "timeOverAnim", false);
            Fill(run.runCountDown);
            run.stepsCountDown = Add<StepsCountDown>(r, "StepsCountDown");
            run.stepsCountDown.stepsOverAnim = Add<Animation>(run.stepsCountDown.transform, "stepsOverAnim", false);
            Fill(run.stepsCountDown);
            run.runMatch = Add<RunMatch>(r, "RunMatch");
            Fill(run.runMatch);
            // Fill(run) comes after every field set by hand, so it keeps them. It must come before
            // the two moves below, because it supplies the boss bar objects when those fields are
            // empty.
            Fill(run);
            // The boss bar's fill and number lie on the bar, so they show only while it does.
            run.bossFillAm.transform.SetParent(run.bossBlood.transform, false);
            run.bossBloodNolume.transform.SetParent(run.bossBlood.transform, false);
        }

        static void BuildLevelDialogs(Transform u)
        {
            // ReadyDlg shares the UI camera made in BuildUI, and its single ReadyItem sits under
            // itemParent.
            ReadyDlg ready = Dialog<ReadyDlg>(u);
            ready.uiCamera = uiCamera;
            ready.itemParent = Child(ready.transform, "itemParent").transform;
            ReadyItem readyItem = Add<ReadyItem>(ready.itemParent, "ReadyItem");
            Fill(readyItem);
            ready.item = readyItem.gameObject;
            Fill(ready);

            ReviveDlg revive = Dialog<ReviveDlg>(u);
            // Normal and Match each get their own ReviveBtn and CloseBtn. "ReviveBtn" alone
            // therefore finds Match's, which is built later, while the normal one needs
            // "Normal/ReviveBtn".
            Transform normal = Child(revive.transform, "Normal").transform;
            Transform match = Child(revive.transform, "Match").transform;
            revive.normal = normal.gameObject;
            revive.match = match.gameObject;
            revive.reviveBtn = Btn(normal, "ReviveBtn", revive.OnClickBtnList);
            revive.closeBtn = Btn(normal, "CloseBtn", revive.OnClickBtnList);
            revive.continueBtn = Btn(normal, "ContinueBtn", revive.OnClickBtnList);
            revive.quickenBtn = Btn(normal, "QuickenBtn", revive.OnClickBtnList).gameObject;
            revive.stepsObj = Child(normal, "stepsObj");
            revive.stepsText = Add<Text>(revive.stepsObj.transform, "stepsText");
            revive.timeObj = Child(normal, "timeObj");
            revive.timeText = Add<Text>(revive.timeObj.transform, "timeText");
            revive.matchReviveBtn = Btn(match, "ReviveBtn", revive.OnClickBtnList);
            revive.matchCloseBtn = Btn(match, "CloseBtn", revive.OnClickBtnList);
            revive.matchTime = Add<Text>(match, "matchTime");
            revive.matchCountDownText = Add<Text>(match, "matchCountDownText");
            Fill(revive);

            LevelResultDlg result = Dialog<LevelResultDlg>(u);
            // Each pair maps a field name to a button name, e.g. the field closedBtn gets the
            // CloseBtn object. Every button reports its own GameObject to OnClick.
            foreach (string[] b in new[] { new[] { "getBtn", "GetBtn" }, new[] { "closedBtn", "CloseBtn" }, new[] { "nextBtn", "NextBtn" }, new[] { "againBtn", "AgainBtn" } })
            {
                Set(result, b[0], Btn(result.transform, b[1], button => result.OnClick(button.gameObject)).gameObject);
            }
            // rewardSps gets two blank sprites in this order, named as listed.
            Set(result, "rewardSps", new List<Sprite> { Art("btn_hongbao"), Art("daxiangqian") });
            Fill(result);

            StopDlg stop = Dialog<StopDlg>(u);
            Btn(stop.transform, "CloseBtn", stop.BtnClick);
            Btn(stop.transform, "GiveUpBtn", stop.BtnClick);
            // StopItems are made for ids 0 to 3 and 5 to 7, seven in all, each with its id set
            // before Fill.
            foreach (int id in new[] { 0, 1, 2, 3, 5, 6, 7 })
            {
                StopItem item = Add<StopItem>(stop.transform, "StopItem" + id);
                item.id = id;
                Fill(item);
            }
            Fill(stop);

            UIs.Dlgs.MatchDlg matchDlg = Dialog<UIs.Dlgs.MatchDlg>(u);
            // Both sides share one Content child: the first pass creates it and the second finds
            // it, giving the paths MatchDlg/Content/SelfContainer and
            // MatchDlg/Content/OtherContainer.
            foreach (string side in new[] { "Content/SelfContainer", "Content/OtherContainer" })
            {
                Transform container = matchDlg.transform;
                foreach (string part in side.Split('/'))
                {
                    container = container.Find(part) ?? Child(container, part).transform;
                }
                // Each side gets a Mask child holding an Avatar image, plus a Name text.
                Add<Image>(Child(container, "Mask").transform, "Avatar");
                Add<Text>(container, "Name");
            }
            // The match dialog's avatar is typed Other, while the main layer's is typed My.
            matchDlg.avatarRoot = Add<AvatarRoot>(matchDlg.transform, "AvatarRoot");
            matchDlg.avatarRoot.peopleType = Enums.PeopleType.Other;
            Fill(matchDlg.avatarRoot);
            Fill(matchDlg);

            MatchResultDlg matchResult = Dialog<MatchResultDlg>(u);
            // Both of the result dialog's buttons go to BtnClickList.
            matchResult.doubleBtn = Btn(matchResult.transform, "DoubleBtn", matchResult.BtnClickList).gameObject;
            Btn(matchResult.transform, "CloseBtn", matchResult.BtnClickList);
            Set(matchResult, "rewardSps", new List<Sprite> { Art("btn_hongbao"), Art("daxiangqian") });
            Fill(matchResult);
        }

        /// <summary>
        /// The shop's items of one kind: item i keys config row i and is clicked as NAME{i}. Each has its three ways to
        /// get it (sign-in day, coins, ads) as panels, each panel with its own text.
        /// </summary>
        static List<T> ShopItems<T>(Transform parent, string name, int count, Func<T, Action> click) where T : MonoBehaviour
        {
            List<T> items = new List<T>();
            string[] texts = { "signDay", "buyNum", "adLockText" };
            for (int i = 0; i < count; i++)
            {
                // Items are named NAME + "Item" + i, e.g. HeroItem2, and their buttons NAME + i,
                // e.g. Hero2, which is the name to click.
                T item = Add<T>(parent, name + "Item" + i);
                // The private index field is set by name and matches the config row that the item
                // keys.
                Set(item, "index", i);
                for (int j = 0; j < texts.Length; j++)
                {
                    // Panel j holds the text named texts[j]: objType0 holds signDay, objType1
                    // buyNum and objType2 adLockText. They are appended to the item's objType list
                    // in that order, and that list must already exist on the item.
                    GameObject panel = Child(item.transform, "objType" + j);
                    ((List<GameObject>)Get(item, "objType")).Add(panel);
                    Set(item, texts[j], Add<Text>(panel.transform, texts[j]));
                }
                // Fill runs after the panels are added, so it keeps the three-entry objType list
                // and the texts already set.
                Fill(item);
                // click(item) is evaluated on each press, giving for instance that item's
                // BtnClick, which is then invoked; the button passed in is ignored.
                Btn(item.transform, name + i, b => click(item)());
                items.Add(item);
            }
            return items;
        }

        static T Dialog<T>(Transform parent) where T : Component
        {
            // Every dialog built this way starts inactive and takes its type's name, and that name
            // becomes part of the paths FindButton matches.
            return Add<T>(parent, typeof(T).Name, false);
        }

        static void BuildMainLayer(Transform u)
        {
            MainLayer main = Dialog<MainLayer>(u);
            Transform m = main.transform;
            Child(m, "Top").AddComponent<RectTransform>();
            // These six buttons go to OnClick, and most of the later ones to OnBtnListener; each
            // handler receives the pressed button.
            foreach (string name in new[] { "RankBtn", "InvateBtn", "TaskBtn", "GetMoneyBtn", "TurntableBtn", "BigGetBtn" })
            {
                Btn(m, name, main.OnClick);
            }
            AvatarRoot avatar = Add<AvatarRoot>(m, "AvatarRoot");
            avatar.peopleType = Enums.PeopleType.My;
            Fill(avatar);
            Set(main, "avatarImg", avatar.headImg);
            // Btn finds the AvatarRoot child made above, so the button is added to the avatar's
            // own object rather than to a new child.
            Btn(m, "AvatarRoot", main.OnClick);
            Set(main, "redBtn", Btn(m, "RedRoot", main.OnClick).transform);
            Set(main, "signBtn", Btn(m, "SignInBtn", main.OnBtnListener).gameObject);
            foreach (string name in new[] { "StarBtn", "SetBtn", "SoundBtn", "VibrationBtn", "ExitGameBtn", "SkinBtn", "RuleBtn" })
            {
                Btn(m, name, main.OnBtnListener);
            }

            // upInfo and heroEffectInfo are used before Fill(main), so they must already exist on
            // the new MainLayer.
            UpInfo up = main.upInfo;
            string[][] upButtons = { new[] { "AddAtkBtn", "AtkNo" }, new[] { "AddHPBtn", "HpNo" }, new[] { "AddOffLineBtn", "OffLineNo" } };
            List<GameObject>[] upLists = { up.upAtkBtnList, up.upHpBtnList, up.upOffLineBtnList };
            // For each of attack, HP and offline, the list gets the upgrade button first and the
            // ad button, with its Rate text, second.
            for (int i = 0; i < 3; i++)
            {
                upLists[i].Add(Btn(m, upButtons[i][0], main.OnBtnListener).gameObject);
                GameObject ad = Btn(m, upButtons[i][1], main.OnBtnListener).gameObject;
                Add<Text>(ad.transform, "Rate");
                upLists[i].Add(ad);
            }

            HeroEffectInfo info = main.heroEffectInfo;
            // The tab fields hold Images, each added to the same object as its Button.
            info.heroBtn = Btn(m, "HeroBtn", main.OnBtnListener).gameObject.AddComponent<Image>();
            info.tailBtn = Btn(m, "EffectBtn", main.OnBtnListener).gameObject.AddComponent<Image>();
            info.weaponBtn = Btn(m, "WeaponBtn", main.OnBtnListener).gameObject.AddComponent<Image>();
            // Four theme cards get index 0 to 3 and are clicked as Theme0 to Theme3, all calling
            // BtnClick on their own card.
            for (int i = 0; i < 4; i++)
            {
                SceneItem item = Add<SceneItem>(m, "SceneItem" + i);
                item.index = i;
                item.playBtn = Btn(item.transform, "Theme" + i, b => item.BtnClick()).gameObject;
                Fill(item);
                main.sceneItemList.Add(item);
            }
            SceneItemMatch match = Add<SceneItemMatch>(m, "SceneItemMatch");
            Btn(match.transform, "MatchBtn", b => match.OnClick());
            // Fill(main) must come before the code below, which indexes heroEffectList, buyType
            // and upAndBuyInfo. counts gives each of these 3 entries, so indexes 0 to 2 exist.
            Fill(main);
            // Each kind's items lie on its tab's panel (hero, weapon, trail), which ShowHeroEffectList shows alone.
            info.heroItemList.AddRange(ShopItems<HeroItem>(info.heroEffectList[0].transform, "Hero", heroes, item => item.BtnClick));
            // Item counts follow the config rows: one HeroItem per skin row, one WeaponItem per
            // weapon row and one EffectItem per tail row.
            info.weaponItemList.AddRange(ShopItems<WeaponItem>(info.heroEffectList[1].transform, "Weapon", weapons, item => item.BtnClick));
            info.effectItemList.AddRange(ShopItems<EffectItem>(info.heroEffectList[2].transform, "Effect", tails, item => item.BtnClick));
            // The buy panel holds one part per Enums.BuyBtnType, each with its text, so they show only while it does.
            Text[] buyTexts = { main.signDay, main.adRate, main.buyNum };
            // The loop runs three times. buyType[0] receives signDay, buyType[1] adRate and
            // buyType[2] buyNum, and all three parts move under upAndBuyInfo[1].
            for (int i = 0; i < buyTexts.Length; i++)
            {
                main.buyType[i].transform.SetParent(main.upAndBuyInfo[1].transform, false);
                buyTexts[i].transform.SetParent(main.buyType[i].transform, false);
            }
            // The buy button lies on the buy panel, shown only while a locked item is chosen.
            Btn(main.upAndBuyInfo[1].transform, "BuyBtn", main.OnBtnListener);
        }

        // ---- the level root: exit, hero, ground, walls and the pools' templates ----

        static void BuildLevel()
        {
            // The exit stands at z 8.5 on the centre line, and the hero's AIDestinationSetter
            // targets it.
            Transform exit = Root("Exit").transform;
            exit.position = new Vector3(0f, 0f, 8.5f);
            ScenesInfo scenes = Root("ScenesInfo").AddComponent<ScenesInfo>();
            scenes.endPoint = exit;
            // AiEndPoint is parked under the inactive templates root.
            scenes.aiEndPoint = Child(templates.transform, "AiEndPoint");

            GameObject player = Root("Player");
            // The hero starts at (0, -3), the bottom row of cells inside the walls.
            player.transform.position = new Vector3(0f, 0f, -3f);
            PlayerControl hero = player.AddComponent<PlayerControl>();
            Transform p = player.transform;
            hero.moveObj = Child(p, "MoveObj");
            Transform move = hero.moveObj.transform;
            hero.aiPath = hero.moveObj.AddComponent<Pathfinding.AIPath>();
            // canMove starts off, so the path component does not move the hero on its own from the
            // first frame.
            hero.aiPath.canMove = false;
            hero.aiPath.maxSpeed = 5f;
            hero.moveObj.AddComponent<Pathfinding.AIDestinationSetter>().target = exit;
            hero.rayPoint = Child(move, "RayPoint", new Vector3(0f, 0.5f, 0f)).transform;
            // The hero's tag is the Player enum value's name, so tag checks and the enum stay in
            // step.
            hero.moveObj.tag = Enums.Obst.Player.ToString();
            // The body box is solid, while the attack box is a trigger that starts disabled.
            Box(hero.moveObj, new Vector3(0f, 0.5f, 0f), new Vector3(0.8f, 1f, 0.8f), false);
            GameObject attack = Child(move, "AttackHit");
            hero.attackHit = Box(attack, new Vector3(0f, 0.5f, 0f), new Vector3(0.8f, 1f, 0.8f), true);
            hero.attackHit.enabled = false;
            attack.AddComponent<PlayerTrigger>().playerControl = hero;
            attack.AddComponent<AttackHit>().playerControl = hero;
            GameObject model = Child(move, "Model");
            hero.playerAnim = model.AddComponent<Animator>();
            model.AddComponent<PlayerFrameEvent>();
            // The six integer values starting at atk01 each get a 0.3-second clip that calls
            // CreateItemEfPool at its start and AttackBack at its end.
            hero.playerAnim.runtimeAnimatorController = new RuntimeAnimatorController
            {
                animationClips = Enumerable.Range((int)Enums.AnimName.atk01, 6)
                    .Select(a => Clip(((Enums.AnimName)a).ToString(), 0.3f, (0f, "CreateItemEfPool"), (0.3f, "AttackBack"))).ToArray(),
            };
            hero.ghostEffect = model.AddComponent<GhostEffect>();
            model.AddComponent<Ghost>();
            // The part lists follow config rows: entry i of playerList, weaponList and tailList
            // belongs to row i of the skin, weapon and tail configs.
            for (int i = 0; i < heroes; i++)
            {
                hero.playerList.Add(Add<SkinnedMeshRenderer>(model.transform, "Hero" + i).gameObject);
            }
            for (int i = 0; i < weapons; i++)
            {
                hero.weaponList.Add(Child(model.transform, "Weapon" + i));
            }
            for (int i = 0; i < tails; i++)
            {
                // Each trail is listed twice: as an object in tailList and as a renderer in
                // trailRendererList, at the same index.
                TrailRenderer trail = Add<TrailRenderer>(model.transform, "Tail" + i);
                hero.tailList.Add(trail.gameObject);
                hero.trailRendererList.Add(trail);
            }
            hero.hitPoint = Child(move, "HitPoint", new Vector3(0f, 1f, 0f)).transform;
            hero.attackHitPoint = Child(move, "AttackHitPoint", new Vector3(0f, 0.5f, 0.5f)).transform;
            hero.baohuzhao = Child(move, "Baohuzhao", Vector3.zero, false);
            hero.myEnemyVision = Add<MyEnemyVision>(move, "Vision");
            hero.hpPoint2 = Child(p, "HpPoint2").transform;
            hero.enpcHealthBar = Add<SnazzlebotTools.ENPCHealthBars.ENPCHealthBar>(hero.hpPoint2, "HealthBar");
            hero.bloodLossParent = Child(hero.hpPoint2, "BloodLoss").transform;
            GameObject showHp0 = Child(hero.hpPoint2, "ShowHp0");
            GameObject showHp1 = Child(hero.hpPoint2, "ShowHp1");
            hero.showHpType.Add(showHp0);
            hero.showHpType.Add(showHp1);
            for (int i = 0; i < 3; i++)
            {
                hero.hpIconList.Add(Child(showHp0.transform, "HpIcon" + i));
            }
            hero.hpNumText = Add<Text>(showHp1.transform, "HpNum");
            hero.hpImg = Add<Image>(hero.hpPoint2, "HpImg");
            // DamageReduce starts hidden, unlike the other health bar parts.
            hero.DAMAGE_REDUCESlider = Add<Image>(hero.hpPoint2, "DamageReduce", false);
            hero.MCPoint0 = Child(p, "MCPoint0").transform;
            hero.mcPoint = Child(p, "MCPoint").transform;
            hero.mCamera = Add<Camera>(p, "MainCamera");
            hero.mCamera.gameObject.AddComponent<CameraMove>();
            hero.mcV3 = new Vector3(0f, 13.24f, 0f);
            hero.uiPlayerCamera = Add<Camera>(p, "UIPlayerCamera", false).gameObject;
            hero.uiBGCamera = Add<Camera>(p, "UIBGCamera");
            hero.teachCamera = Add<Camera>(p, "TeachCamera", false).gameObject;

            GroundInfo ground = Root("Ground").AddComponent<GroundInfo>();
            ground.glowLines = Add<ParticleSystem>(ground.transform, "GlowLines", false);
            // Four ground tiles each get one door at local z 7.9, whose 1-second DoorOpen clip
            // calls PlayLock_1 at 0 s and Guang at 1 s. Each tile also adds one door info, one
            // door number, three white colours and an opaque black camera colour, keeping every
            // list at one entry per tile.
            for (int t = 0; t < 4; t++)
            {
                GameObject floor = Child(ground.transform, "Ground" + t);
                ground.groundList.Add(floor);
                OpenDoor door = Child(floor.transform, "Door" + t, new Vector3(0f, 0f, 7.9f)).AddComponent<OpenDoor>();
                door.anim = door.gameObject.AddComponent<Animation>();
                door.anim.AddClip(Clip("DoorOpen", 1f, (0f, "PlayLock_1"), (1f, "Guang")), "DoorOpen");
                door.lock_1 = Add<ParticleSystem>(door.transform, "Lock_1");
                ground.doorInfoList.Add(new DoorInfo { openDoorList = new List<OpenDoor> { door } });
                ground.nowLvList.Add(Add<TMPro.TextMeshPro>(door.transform, "DoorNum"));
                ground.colorInfo.Add(new ColorInfo { color = new List<Color> { Color.white, Color.white, Color.white } });
                ground.cameraColor.Add(new Color(0f, 0f, 0f, 1f));
            }

            Transform walls = Root("Boundary").transform;
            // The walls enclose cells x -3 to 3 and z -3 to 7: rows at z 7.75 and -3.75, columns
            // at x ±3.75, each box offset half a unit outward. For example, the top wall at z 7.75
            // has its box centred at 8.25, spanning 7.75 to 8.75, which leaves cell z 7 free.
            for (int x = -3; x <= 3; x++)
            {
                Wall(walls, new Vector3(x, 0f, 7.75f), new Vector3(0f, 0.5f, 0.5f));
                Wall(walls, new Vector3(x, 0f, -3.75f), new Vector3(0f, 0.5f, -0.5f));
            }
            for (int z = -3; z <= 7; z++)
            {
                Wall(walls, new Vector3(-3.75f, 0f, z), new Vector3(-0.5f, 0.5f, 0f));
                Wall(walls, new Vector3(3.75f, 0f, z), new Vector3(0.5f, 0.5f, 0f));
            }
        }

        static void Wall(Transform parent, Vector3 position, Vector3 center)
        {
            GameObject wall = Child(parent, "Wall", position);
            wall.tag = "Boundary";
            wall.layer = WallLayer;
            // Every wall segment is a solid box 3 units tall, tagged Boundary and placed on
            // WallLayer.
            Box(wall, center, new Vector3(1f, 3f, 1f), false);
        }

        static void BuildPools()
        {
            Transform holder = templates.transform;
            ObstaclesPool obstacles = Root("ObstaclesPool").AddComponent<ObstaclesPool>();
            // There is one template per ObstaclesId: a solid 1×1×1 box lifted half a unit so its
            // base sits at ground level, on WallLayer like the walls. Only Obstacles2 and
            // Obstacles8 get an Animator.
            foreach (Enums.ObstaclesId id in Enum.GetValues(typeof(Enums.ObstaclesId)))
            {
                GameObject go = Child(holder, id.ToString());
                go.tag = "Obstacle";
                go.layer = WallLayer;
                Box(go, new Vector3(0f, 0.5f, 0f), Vector3.one, false);
                Obstacles unit = go.AddComponent<Obstacles>();
                unit.obstaclesInfo.obstaclesId = id;
                unit.obstaclesInfo.des = 0.5f;
                if (id == Enums.ObstaclesId.Obstacles2 || id == Enums.ObstaclesId.Obstacles8)
                {
                    unit.shuAnim = go.AddComponent<Animator>();
                }
                ObstaclesBox box = go.AddComponent<ObstaclesBox>();
                box.obstacles = unit;
                box.desObst = 0.5f;
                obstacles.itemPrefab.Add(go);
            }

            EnemyPool enemies = Root("EnemyPool").AddComponent<EnemyPool>();
            foreach (Enums.AiEnemyId id in Enum.GetValues(typeof(Enums.AiEnemyId)))
            {
                // banzi, XiangZi and Tong are props: named Prop plus their number, tagged on the
                // root, with a trigger box, an OtherItem and an Animation. Every other id is built
                // by Fighter under the name AIEnemy plus its number.
                bool prop = id == Enums.AiEnemyId.banzi || id == Enums.AiEnemyId.XiangZi || id == Enums.AiEnemyId.Tong;
                GameObject go = Child(holder, (prop ? "Prop" : "AIEnemy") + (int)id);
                AIEnemy enemy = go.AddComponent<AIEnemy>();
                enemy.aiEnemyItemInfo.aiEnemyId = id;
                if (prop)
                {
                    go.tag = "AIEnemy";
                    Box(go, Vector3.zero, new Vector3(0.8f, 1f, 0.8f), true);
                    OtherItem item = go.AddComponent<OtherItem>();
                    item.aiEnemyItemInfo.aiEnemyId = id;
                    item.anim = go.AddComponent<Animation>();
                }
                else
                {
                    Fighter(enemy, id);
                }
                enemies.itemPrefab.Add(go);
            }

            ItemObsPool items = Root("ItemObsPool").AddComponent<ItemObsPool>();
            foreach (Enums.ItemObsType type in Enum.GetValues(typeof(Enums.ItemObsType)))
            {
                GameObject go = Child(holder, type.ToString());
                ItemObs item = go.AddComponent<ItemObs>();
                item.itemObsType = type;
                item.moveObj = Child(go.transform, "Move").transform;
                // The gear's box is on the part that moves; the others' on the item.
                GameObject boxed = type == Enums.ItemObsType.ItemObs0 ? item.moveObj.gameObject : go;
                boxed.tag = "ItemObs";
                item.mCollider = Box(boxed, new Vector3(0f, 0.25f, 0f), new Vector3(0.8f, 0.5f, 0.8f), true);
                item.rotateObj = Child(item.moveObj, "Rotate").transform;
                items.itemPrefab.Add(go);
            }

            EfPool effects = Root("EfPool").AddComponent<EfPool>();
            // There are 25 effect templates, Ef0 to Ef24; only Ef4 and Ef5 get a Num text.
            for (int i = 0; i < 25; i++)
            {
                GameObject go = Child(holder, "Ef" + i);
                EfItem ef = go.AddComponent<EfItem>();
                if (i == 4 || i == 5)
                {
                    ef.numText = Add<Text>(go.transform, "Num");
                }
                effects.itemPrefab.Add(go);
            }

            AiBulletPool bullets = Root("AiBulletPool").AddComponent<AiBulletPool>();
            // Six bullet templates with index 0 to 5. Bullets 2 and 5 get a Parabola linked back
            // to the bullet. Bullet 3 carries its trigger box and Grenade tag on a child. The rest
            // carry a 0.3-unit trigger box on the bullet itself.
            for (int i = 0; i < 6; i++)
            {
                GameObject go = Child(holder, "Bullet" + i);
                AiBullet bullet = go.AddComponent<AiBullet>();
                bullet.index = i;
                if (i == 2 || i == 5)
                {
                    bullet.parabola = go.AddComponent<Parabola>();
                    bullet.parabola.aiBullet = bullet;
                }
                if (i == 3)
                {
                    GameObject grenade = Child(go.transform, "Grenade");
                    grenade.tag = "Grenade";
                    Box(grenade, Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), true);
                }
                else
                {
                    Box(go, Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f), true);
                }
                bullets.itemPrefab.Add(go);
            }
        }

        static void Fighter(AIEnemy enemy, Enums.AiEnemyId id)
        {
            Transform e = enemy.transform;
            enemy.enemyId = (int)id;
            bool boss1 = id == Enums.AiEnemyId.boss1;
            // boss2 and aiEnemy7 share the blow attack; boss1 is told apart separately below.
            bool blows = id == Enums.AiEnemyId.boss2 || id == Enums.AiEnemyId.aiEnemy7;
            enemy.idleAnimName = Enums.AnimName.Idle;
            // The attack animation is Boss02Atk for boss2 and AIEnemy7Atk for aiEnemy7, and
            // AiAttack for every other fighter.
            enemy.atkAnimName = id == Enums.AiEnemyId.boss2 ? Enums.AnimName.Boss02Atk : id == Enums.AiEnemyId.aiEnemy7 ? Enums.AnimName.AIEnemy7Atk : Enums.AnimName.AiAttack;
            enemy.atkAnimName2 = Enums.AnimName.AI17_ATK_Shooting;
            enemy.walkAnimName = id == Enums.AiEnemyId.aiEnemy7 ? Enums.AnimName.AIEnemy7Walk : Enums.AnimName.AiWalk;
            enemy.rotateObj = Child(e, "Rotate").transform;
            GameObject model = Child(enemy.rotateObj, "Model");
            enemy.aiAnim = model.AddComponent<Animator>();
            model.AddComponent<AIFrameEvent>().aiEnemy = enemy;
            // The attack clip shoots for the ids that AIFrameEvent gives bullets, strikes blows for boss2 and
            // aiEnemy7, and hits for the others; boss1's is its long-range attack, which launches the shells and
            // turns back to the walk, as boss17's volley does. The throws let the grenade go, then show the next
            // one in hand.
            bool shooter = id <= Enums.AiEnemyId.aiEnemy2 || id >= Enums.AiEnemyId.aiEnemy4 && id <= Enums.AiEnemyId.aiEnemy6;
            (float, string)[] shells = { (0.2f, "CreatBoss1Bullet"), (0.5f, "PlayTweener") };
            // The checks run in order, so a shooter never takes the blow or shell events. Every
            // clip is 0.5 seconds long, with AttackBack at its end except in the shell clip.
            AnimationClip attack = Clip(enemy.atkAnimName.ToString(), 0.5f, shooter ? new[] { (0.1f, "StartCreatBullet"), (0.3f, "CreatBullet"), (0.5f, "AttackBack") }
                : blows ? new[] { (0.2f, "Atk"), (0.5f, "AttackBack") } : boss1 ? shells : new[] { (0.2f, "PlayerHit"), (0.5f, "AttackBack") });
            // The controller holds the chosen attack clip plus the same four further clips for
            // every fighter.
            enemy.aiAnim.runtimeAnimatorController = new RuntimeAnimatorController
            {
                animationClips = new[]
                {
                    attack,
                    Clip(Enums.AnimName.Boss1AttackFront.ToString(), 0.5f, (0.2f, "Boss1AttackFront"), (0.5f, "AttackBack")),
                    Clip(enemy.atkAnimName2.ToString(), 0.5f, shells),
                    Clip(Enums.AnimName.AIGrenade.ToString(), 0.6f, (0.3f, "CreatGrenade"), (0.6f, "ShowGrenade")),
                    Clip(Enums.AnimName.AIGrenade2.ToString(), 0.6f, (0.3f, "CreatGrenade2"), (0.5f, "ShowGrenade2"), (0.6f, "AttackBack")),
                },
            };
            // boss1, boss2 and aiEnemy7 get a hidden Boss01Fire effect; only boss2 also gets
            // AtkFire2.
            if (boss1 || blows)
            {
                enemy.boss01Fire = Add<ParticleSystem>(enemy.rotateObj, "Boss01Fire", false);
            }
            if (id == Enums.AiEnemyId.boss2)
            {
                enemy.atkFire2 = Add<ParticleSystem>(enemy.rotateObj, "AtkFire2", false);
            }
            enemy.myEnemyVision = Add<MyEnemyVision>(enemy.rotateObj, "Vision", false);
            enemy.myEnemyVision.aiEnemy = enemy;
            // bulletPoint and bulletPoint2 refer to the same object, and the bullet end lies 3
            // units ahead of it along the facing.
            enemy.bulletPoint = enemy.bulletPoint2 = Child(enemy.rotateObj, "BulletPoint").transform;
            enemy.bulletEndPoint = Child(enemy.rotateObj, "BulletEnd", new Vector3(0f, 0f, 3f)).transform;
            enemy.icePoint = Child(e, "IcePoint").transform;
            // The health display sits 1.2 units above the enemy, with its atk and hp texts and its
            // two display modes beneath it.
            enemy.hpPoint = Child(e, "HpPoint", new Vector3(0f, 1.2f, 0f)).transform;
            enemy.enpcHealthBar = Add<SnazzlebotTools.ENPCHealthBars.ENPCHealthBar>(enemy.hpPoint, "HealthBar");
            enemy.bloodLossParent = Child(enemy.hpPoint, "BloodLoss").transform;
            enemy.aiAtkHPInfo.atkText = Add<Text>(enemy.hpPoint, "Atk");
            enemy.aiAtkHPInfo.hpText = Add<Text>(enemy.hpPoint, "Hp");
            GameObject showHp0 = Child(enemy.hpPoint, "ShowHp0");
            enemy.aiAtkHPInfo.showHpType.Add(showHp0);
            enemy.aiAtkHPInfo.showHpType.Add(Child(enemy.hpPoint, "ShowHp1"));
            for (int i = 0; i < 3; i++)
            {
                enemy.aiAtkHPInfo.hpIconList.Add(Child(showHp0.transform, "HpIcon" + i));
            }
            enemy.aiPath = enemy.gameObject.AddComponent<Pathfinding.AIPath>();
            // Movement starts off, as it does for the hero.
            enemy.aiPath.canMove = false;
            enemy.aiDestinationSetter = enemy.gameObject.AddComponent<Pathfinding.AIDestinationSetter>();
            GameObject body = Child(e, "Body");
            body.tag = "AIEnemy";
            // The hit box is a trigger on the Body child, tagged AIEnemy, rather than on the
            // enemy's root.
            Box(body, Vector3.zero, new Vector3(0.8f, 1f, 0.8f), true);
        }

        // ---- building blocks ----

        static GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            // Every root starts inactive and is recorded in Roots; Build switches all but
            // Templates on at its end.
            go.SetActive(false);
            Roots.Add(go);
            return go;
        }

        public static GameObject Child(Transform parent, string name, Vector3 position = default, bool active = true)
        {
            GameObject go = new GameObject(name);
            go.SetActive(active);
            // Parenting with worldPositionStays false, then setting localPosition, places the
            // child relative to its parent, e.g. the door at z 7.9 within its tile.
            go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            return go;
        }

        static T Add<T>(Transform parent, string name, bool active = true) where T : Component
        {
            // The child is created with the given active state before the component is added.
            return Child(parent, name, Vector3.zero, active).AddComponent<T>();
        }

        static Button Btn(Transform parent, string name, Action<Button> handler)
        {
            // Btn reuses an existing direct child of that name and its existing Button. Calling it
            // twice for one name therefore adds a second listener to the same button rather than
            // making a new one.
            Transform t = parent.Find(name);
            GameObject go = t != null ? t.gameObject : Child(parent, name);
            Button button = go.GetComponent<Button>() ?? go.AddComponent<Button>();
            // The listener passes its own button to the handler, so one handler can serve several
            // buttons.
            button.onClick.AddListener(() => handler(button));
            return button;
        }

        static Sprite Art(string name)
        {
            // Every sprite made here is a 1×1 texture with its pivot at the centre; only the name
            // tells sprites apart.
            Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        /// <summary>
        /// A clip of that name and length whose events call the receivers named, at the times given.
        /// </summary>
        static AnimationClip Clip(string name, float length, params (float time, string function)[] events)
        {
            AnimationClip clip = new AnimationClip { name = name, length = length };
            foreach ((float time, string function) e in events)
            {
                // Each event fires at its time in seconds from the clip's start and calls the
                // function of that name.
                clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
            }
            return clip;
        }

        static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            // The trigger flag decides whether the box blocks movement or only reports overlaps.
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// A private serialized field, set as the scene file would.
        /// </summary>
        static void Set(object target, string field, object value)
        {
            // GetField looks up the name on the object's runtime type, so a private field declared
            // only on a base class is not found. A missing name gives null and the call then
            // throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static bool Serialized(FieldInfo f)
        {
            // Static, readonly and NonSerialized fields are never filled, and a private field is
            // filled only when marked SerializeField.
            return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            // The walk goes from the type up to, but not including, MonoBehaviour or object.
            // DeclaredOnly at each level yields each base class's private fields once, which
            // GetFields on the derived type alone would not return.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f))
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>
        /// Fills each empty serialized reference of a component, and of the plain classes it holds, with a child named
        /// after the field (a blank placeholder for art); lists get the length that the code indexes them by.
        /// </summary>
        public static void Fill(Component c)
        {
            // The component's type name becomes the owner for the counts lookup, and new children
            // are placed under the component's own transform.
            Fill(c, c.GetType().Name, c.transform);
        }

        static void Fill(object target, string owner, Transform parent)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                // A Unity object reference is filled only while it is null, so anything set before
                // Fill is kept.
                if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                {
                    if ((UnityEngine.Object)value == null)
                    {
                        f.SetValue(target, Make(t, f.Name, parent));
                    }
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    Type e = t.GetGenericArguments()[0];
                    System.Collections.IList list = (System.Collections.IList)value;
                    int n;
                    // A list is left as it is when it is null, already has entries, or has no
                    // count under "Owner.field" or under the plain field name. For example,
                    // SkinDlg.weapIconList gets one entry per skin row.
                    if (list == null || list.Count > 0 || !(counts.TryGetValue(owner + "." + f.Name, out n) || counts.TryGetValue(f.Name, out n)))
                    {
                        continue;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        // Unity object elements are named after the field plus their index, e.g.
                        // bgSpriteList0 to bgSpriteList4. Plain class elements are created and
                        // filled in turn.
                        list.Add(typeof(UnityEngine.Object).IsAssignableFrom(e) ? Make(e, f.Name + i, parent) : Plain(e, owner, parent));
                    }
                }
                else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.Assembly == typeof(App).Assembly)
                {
                    // Only serializable classes from the game's assembly are entered. A null one
                    // is created, then filled with its class name as owner and the same parent
                    // transform.
                    if (value == null)
                    {
                        f.SetValue(target, value = Activator.CreateInstance(t));
                    }
                    Fill(value, t.Name, parent);
                }
            }
        }

        static object Plain(Type t, string owner, Transform parent)
        {
            // The new element's own class name is the owner for the counts lookup of its fields.
            object o = Activator.CreateInstance(t);
            Fill(o, t.Name, parent);
            return o;
        }

        static UnityEngine.Object Make(Type t, string name, Transform parent)
        {
            if (t == typeof(Sprite))
            {
                // Sprites become 1×1 blank sprites named after the field.
                return Art(name);
            }
            if (t == typeof(AudioClip) || t == typeof(Material) || t == typeof(AnimationClip))
            {
                // These assets are created bare and only named; no child object is made for them.
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = name;
                return asset;
            }
            if (t == typeof(GameObject))
            {
                return Child(parent, name);
            }
            // Any other type that is not a concrete Component yields null, so the field stays
            // empty.
            if (!typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
            {
                return null;
            }
            GameObject go = Child(parent, name);
            if (t == typeof(Transform))
            {
                // A Transform field gets the transform of a new child named after the field.
                return go.transform;
            }
            Component c = go.AddComponent(t);
            // Only the game's own components are filled in turn, which is how nested parts get
            // their own placeholders; library components stay as AddComponent made them.
            if (t.Assembly == typeof(App).Assembly)
            {
                Fill(c);
            }
            return c;
        }
    }
}
