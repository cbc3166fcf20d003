/*
 * Plays levels through GameRun command scripts (tap, down, up, wait, show) and checks the screens
 * that each show prints; PlayRuleTests then checks the rules behind those runs in-process on
 * hand-built scenes. Levels are random, so Until retries a script on a fresh GameRun up to eight
 * times and returns the first run whose screens satisfy a predicate, leaving disposal of that run
 * to the caller's using. Score and BallY read the current score and the ball's height out of a
 * printed screen by regex. PlayRuleTests snapshots every process-wide value in field initializers,
 * sets test values in its constructor and restores them all in Dispose. Its Tower builds the 3D
 * scene by hand, the way the start wires it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using jalvoLia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Playing a level through the start as a player would: hold, die, continue, restart, pass. Levels are random, so a
/// run that ends otherwise than the test needs (a wall met too soon, a level passed) is tried again.
/// </summary>
public class PlayTests
{
    /// <summary>
    /// Path prefix of the battle view's top panel in printed screens, shared by the score, level,
    /// coin and pass texts.
    /// </summary>
    const string Battle = "ui_battleview(Clone)/root_top/";
    /// <summary>
    /// Prefix of the fail view; when it appears in a screen, the run is on the fail screen.
    /// </summary>
    const string Fail = "ui_failview(Clone)/";

    /// <summary>What each `show` printed.</summary>
    static List<string> Shows(string output) => output.Split("\n> ").Where(s => s.StartsWith("show")).ToList();

    /// <summary>
    /// A screen without the score line makes int.Parse throw, which fails the test.
    /// </summary>
    static int Score(string screen) => int.Parse(Regex.Match(screen, Regex.Escape(Battle) + @"root_content/txt_curScore = (\d+)").Groups[1].Value);

    /// <summary>
    /// Takes the middle coordinate of the printed ball position; the invariant culture keeps the
    /// dot as the decimal separator on any machine locale.
    /// </summary>
    static float BallY(string screen) =>
        float.Parse(Regex.Match(screen, @"ball \([-0-9.]+, ([-0-9.]+), [-0-9.]+\)").Groups[1].Value, CultureInfo.InvariantCulture);

    /// <summary>Runs the commands on a fresh save (with the values given) until its screens show what is wanted.</summary>
    static (GameRun game, List<string> screens) Until(Func<List<string>, bool> wanted, string commands, Dictionary<string, object> save = null)
    {
        // Eight fresh runs at most; each one that ends otherwise is disposed before the next is
        // tried.
        for (int attempt = 0; attempt < 8; attempt++)
        {
            var game = new GameRun();
            try
            {
                // The save is written before Run, so the game starts from those values.
                if (save != null) game.Save(save);
                var output = game.Run(commands);
                // An exception fails the test at once and is not retried.
                Assert.DoesNotContain("[Exception]", output);
                var screens = Shows(output);
                // The wanted run is returned undisposed, and the caller owns it from here.
                if (wanted(screens)) return (game, screens);
            }
            catch
            {
                // Disposed before rethrowing, so a failing attempt still releases its GameRun.
                game.Dispose();
                throw;
            }
            game.Dispose();
        }
        throw new Xunit.Sdk.XunitException("no run ended as wanted in 8 tries");
    }

    /// <summary>
    /// The first show comes right after the hold; the fail view's start button on that screen means
    /// the ball died.
    /// </summary>
    static bool Died(List<string> s) => s[0].Contains(Fail + "btn_start");

    [Fact]
    public void HoldingSmashesARingAPointAndReleasingBouncesTheBallOnTheNextRing()
    {
        // Any run not on the fail screen after a 0.3 s hold and 0.6 s of rest is accepted.
        var (game, screens) = Until(s => !s[0].Contains(Fail), "tap btn_start;down;wait 0.3;up;wait 0.6;show;wait 0.5;show");
        using (game)
        {
            int score = Score(screens[0]);
            // Level 1 starts with three empty rings; 0.3 s of fall reaches no further than ring 7.
            Assert.InRange(score, 3, 8);
            // The score is unchanged half a second later: once released, the ball only bounces and
            // smashes nothing.
            Assert.Equal(score, Score(screens[1]));
            // Released, the ball rests on the last ring smashed, one step above the next, and bounces up to 1.1 over it.
            float rest = -0.3f * (score - 1);
            // Example: score 5 gives rest -1.2, so y must lie between -1.21 and -0.09; the 0.01
            // absorbs float error and the 1.11 the bounce height.
            Assert.InRange(BallY(screens[0]), rest - 0.01f, rest + 1.11f);
            Assert.InRange(BallY(screens[1]), rest - 0.01f, rest + 1.11f);
        }
    }

    [Fact]
    public void AWallMetEndsTheRunOnTheFailScreenWithTheContinueButtonForTenSecondsFromLevel5()
    {
        // Level index 19 has walls and shows the continue button; the best of 500 is expected to
        // survive the run unchanged.
        var save = new Dictionary<string, object> { { "CurLevel", 19 }, { "BestScore", 500 } };
        // A 3 s hold meets a wall in most attempts, and Until keeps only the runs that died.
        var (game, screens) = Until(Died, "tap btn_start;down;wait 3;up;wait 1;show;wait 10;show", save);
        using (game)
        {
            int score = Score(screens[0]);
            // The trailing newline anchors the whole number, so a score of 12 cannot match a
            // printed 120.
            Assert.Contains(Fail + "txt_curScore = " + score + "\n", screens[0]);
            Assert.Contains(Fail + "txt_bsetScore = 最佳纪录:500", screens[0]);
            Assert.Contains("button MainCanvas/LayerUI_50/" + Fail + "btn_contineAd", screens[0]);
            // Ten seconds on, the continue button is gone and only start remains.
            Assert.DoesNotContain("btn_contineAd", screens[1]);
            Assert.Contains(Fail + "btn_start", screens[1]);
            Assert.Equal(score, game.Pref("CurCoin")); // the level's coins are banked on failing too
            // Still 500, so this run's score did not pass the best.
            Assert.Equal(500, game.Pref("BestScore"));
        }
    }

    [Fact]
    public void ContinueAfterTheVideoPutsTheBallBackOnTheTopRingInvincible()
    {
        // After dying: tap continue, show at once, then hold for half a second and show again.
        var (game, screens) = Until(Died,
            "tap btn_start;down;wait 3;up;wait 1;show;tap btn_contineAd;show;down;wait 0.5;up;wait 0.5;show",
            new Dictionary<string, object> { { "CurLevel", 19 } });
        using (game)
        {
            int score = Score(screens[0]);
            // The fail view is gone straight after the continue.
            Assert.DoesNotContain(Fail, screens[1]);
            // The dead ball lies on the wall ring, its centre 0.05 under the ring's origin; that ring is now the top one,
            // and the ball comes back 0.3 over its origin (one frame into its bounce).
            float rest = BallY(screens[0]) + 0.35f;
            // Example: a ball dead at y -3.05 gives rest -2.70, so the window is -2.71 to -2.58,
            // which allows for float error and the first bounce frame.
            Assert.InRange(BallY(screens[1]), rest - 0.01f, rest + 0.12f);
            // Invincible, the ball smashes walls too: half a second of holding goes through a dozen rings.
            Assert.DoesNotContain(Fail, screens[2]);
            // The screen is passed as the assert's message, so it is printed when the check fails.
            Assert.True(Score(screens[2]) >= score + 10, screens[2]);
        }
    }

    [Fact]
    public void StartOnTheFailScreenShowsTheStartScreenWithTheScoreAtZeroAndTheLevelRebuilt()
    {
        // Three shows: after dying, after tapping start on the fail view, and after a 0.2 s hold
        // in the rebuilt level.
        var (game, screens) = Until(Died, "tap btn_start;down;wait 3;up;wait 1;show;tap btn_start;wait 0.5;show;tap btn_start;down;wait 0.2;up;wait 0.5;show",
            new Dictionary<string, object> { { "CurLevel", 19 } });
        using (game)
        {
            Assert.True(Score(screens[0]) > 0);
            Assert.Contains("ui_startview(Clone)/btn_start/txt_start = 点击开始", screens[1]);
            Assert.Equal(0, Score(screens[1]));
            Assert.DoesNotContain(Fail, screens[1]);
            // Between 0.29 and 1.41, the ball is back over the top ring, whose origin is at 0,
            // resting 0.3 above it and bouncing up to about 1.1 more.
            Assert.InRange(BallY(screens[1]), 0.29f, 1.41f);
            // The rings are back at the top: level 20 starts with five empty rings, and a short hold smashes them.
            Assert.InRange(Score(screens[2]), 3, 6);
            Assert.DoesNotContain(Fail, screens[2]);
        }
    }

    [Fact]
    public void ThePlatformPassesTheLevelBanksTheCoinsAndRestartGoesOnToTheNextLevel()
    {
        // If a wall ends the first hold, a continue (invincible for longer than the rest of the level takes) passes it.
        var (game, screens) = Until(s => s[1].Contains("root_pass/tet_passNum"),
            "tap btn_start;down;wait 3;up;wait 1.5;show;tap btn_contineAd;down;wait 1.6;up;wait 1.5;show;tap btn_Restart;wait 0.5;show",
            new Dictionary<string, object> { { "CurLevel", 4 }, { "CurCoin", 100 } });
        using (game)
        {
            // The score is read from the second show, the pass screen.
            int score = Score(screens[1]);
            Assert.Contains(Battle + "root_pass/tet_passNum = 第 5 关", screens[1]);
            Assert.Contains("button MainCanvas/LayerUI_20/" + Battle + "root_pass/btn_Restart", screens[1]);
            // Passing saves the next level index at once, before restart is tapped.
            Assert.Equal(5, game.Pref("CurLevel"));
            int coins = game.Pref("CurCoin");
            // The coins must be at least 100 plus the level's score; on failure, the message
            // prints both numbers.
            Assert.True(coins >= 100 + score, coins + " coins after a level of " + score);
            Assert.Contains("ui_startview(Clone)/btn_start/txt_start", screens[2]);
            // The battle view prints the index plus one, so index 5 shows as 6.
            Assert.Contains(Battle + "root_content/txt_curLevel = 6", screens[2]);
            // The coin text shows the same total as the save.
            Assert.Contains(Battle + "root_content/txt_curGold = " + coins, screens[2]);
        }
    }
}

/// <summary>
/// The rules these runs rest on, in-process: the fire meter, the obstacle mask, the ball's death and the revive, the
/// continue button's countdown, the background. Each test starts the engine afresh on its own saved-data folder and
/// puts back the game's process-wide values.
/// </summary>
public sealed class PlayRuleTests : IDisposable
{
    readonly string _data = Directory.CreateTempSubdirectory("game-play-").FullName;
    readonly string _before = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
    /// <summary>
    /// Like the other snapshots here, read before the constructor replaces it and put back in
    /// Dispose.
    /// </summary>
    readonly GameSettingPrefsData _prefs = GameGlobalData.GameSettingPrefas;
    readonly GameState _state = GameGlobalData.GameState;
    readonly int _revives = GameGlobalData.ReviveCount;
    readonly bool _testUm = Singleton<AnalyzeSdk>.Instance.IsTestUm;
    readonly bool _managerTest = GameGlobalData.IsGameManagerTest;

    public PlayRuleTests()
    {
        // Reset before the path and globals are set and GameJson is initialised for this test.
        Engine.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _data);
        // Music and vibration off; the audio test turns music on itself.
        GameGlobalData.GameSettingPrefas = new GameSettingPrefsData { IsMusic = false, IsShake = false };
        GameGlobalData.IsGameManagerTest = false;
        Singleton<AnalyzeSdk>.Instance.IsTestUm = true; // the game's own build, without the SDK
        Singleton<GameJson>.Instance.Init();
    }

    public void Dispose()
    {
        // Reset again on the way out, before the snapshotted globals are restored.
        Engine.Reset();
        GameGlobalData.GameSettingPrefas = _prefs;
        GameGlobalData.GameState = _state;
        GameGlobalData.ReviveCount = _revives;
        GameGlobalData.IsGameManagerTest = _managerTest;
        Singleton<AnalyzeSdk>.Instance.IsTestUm = _testUm;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _before);
        Directory.Delete(_data, true);
    }

    /// <summary>
    /// Sets a field by name through reflection, public or not; a wrong name makes GetField return
    /// null, and SetValue then throws NullReferenceException.
    /// </summary>
    static void Set(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>The 3D part of the scene as the start wires it, with a ball; the ball's Start builds the level.</summary>
    sealed class Tower
    {
        public GameLogicControl Logic;
        public BeadBallControllerByJalvoLia Ball;
        public BeadBallByJalvoLia Bead;
        public Transform Core;
        public Transform Layer;

        public Tower(int level, int seed)
        {
            // Set first, because the ball's Start builds the level from this index.
            GameGlobalData.GameSettingPrefas.CurLevel = level;
            var main = new GameObject("MainGameObjParent");
            // Kept inactive while it is wired, so Unity runs the components' Awake and OnEnable
            // only after the private fields below are set.
            main.SetActive(false);
            main.AddComponent<InvincibleBeadComponent>();
            Logic = main.AddComponent<GameLogicControl>();
            var levelRoot = new GameObject("LevelRoot");
            levelRoot.transform.SetParent(main.transform, false);
            levelRoot.transform.localScale = Vector3.one * (0.3f / 0.0033f);
            var core = new GameObject("CoreMesh");
            core.transform.SetParent(levelRoot.transform, false);
            Core = core.transform;
            var cylinderCore = new GameObject("CylinderCore");
            cylinderCore.transform.SetParent(levelRoot.transform, false);
            var cylinder = new GameObject("Cylinder", typeof(MeshFilter), typeof(MeshRenderer));
            cylinder.transform.SetParent(cylinderCore.transform, false);
            var builder = levelRoot.AddComponent<LevelComponentBuilder>();
            builder.CoreMesh = core;
            builder.PagodaControl = core.AddComponent<PagodaControl>();
            builder.MObjCylinder = cylinder;
            // The finish platform prefab; Resources.Load returns null if the path is missing from
            // the game's assets.
            builder.PassPrefab = Resources.Load<GameObject>("GameObject/Model/FinishLevel");
            builder.SettingList = new List<LevelSettings>();
            builder.SetingsLoopList = new List<LevelSettings>();
            Logic.MLevelComponentBuilder = builder;
            var background = new GameObject("Background", typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<MeshRenderer>();
            // The background gets a material of its own, which SetBgTexture later changes.
            background.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));
            // These private fields are normally filled by the scene; here they get empty objects,
            // set by name.
            Set(Logic, "m_camera", new GameObject("CameraRoot"));
            Set(Logic, "SceneGameObject", new GameObject("Scene"));
            Set(Logic, "_officialParent", new GameObject("Official"));
            Set(Logic, "_dandelionParent", new GameObject("Dandelion"));
            Set(Logic, "CYLINDER", new GameObject("CYLINDER"));
            Set(Logic, "CYLINDERCore", cylinderCore.transform);
            Set(Logic, "_bgRenderer", background);
            // Activation wakes the main object's components with every field above in place.
            main.SetActive(true);
            // The three ring models the level builder can choose from.
            new GameObject("ModelManager").AddComponent<ModelManager>().MList = new List<GameObject>
            {
                Resources.Load<GameObject>("GameObject/Model/Circle_8"),
                Resources.Load<GameObject>("GameObject/Model/Circle_10"),
                Resources.Load<GameObject>("GameObject/Model/Circle_6"),
            };
            new GameObject("PainterUtil").AddComponent<PainterUtil>();
            Layer = new GameObject("Layer3D_1").transform;
            Layer.SetParent(main.transform, false);
            var ball = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GameObject/NewBall/ball_dragon01"), Layer);
            Ball = ball.GetComponent<BeadBallControllerByJalvoLia>();
            Bead = ball.GetComponent<BeadBallByJalvoLia>();
            // Seeded just before the first frame, so the same seed builds the same level.
            UnityEngine.Random.InitState(seed);
            // One frame runs the ball's Start, which builds the level under CoreMesh.
            Engine.Frame();
        }

        /// <summary>
        /// Rings are the core's children in build order, with ring 0 at the top at y 0.
        /// </summary>
        public Transform Ring(int i) => Core.GetChild(i);

        /// <summary>
        /// Includes inactive parts, so rings not yet in view are counted too.
        /// </summary>
        public List<ModulePart> Parts(int i) => Ring(i).GetComponentsInChildren<ModulePart>(true).ToList();

        /// <summary>Turns every part of ring i into a wall.</summary>
        public void Walls(int i)
        {
            var ring = Ring(i).GetComponent<ModuleComponent>();
            // A mask of all 1s, one per part, makes every part an obstacle.
            ring.SetMoudleMask(Enumerable.Repeat(1, ring.m_numParts).ToList());
        }

        /// <summary>Runs the game until the condition holds, at most the seconds given.</summary>
        public void RunUntil(Func<bool> done, float seconds)
        {
            // Steps 1/60 s per frame and checks the condition before each one, so a one-second
            // limit runs at most 60 frames.
            for (float t = 0; t < seconds && !done(); t += 1f / 60) Engine.Frame();
        }
    }

    [Fact]
    public void TheFireMeterFillsAfterMoreThanFiveSmashesTurnsInvincibleWhenFullAndDrains()
    {
        // Records every TIP_ZHICHAYIDIAN notification sent during the test; Got must end empty.
        using var nearMiss = new SdkTests.Listener("TIP_ZHICHAYIDIAN");
        var meter = new GameObject("MainGameObjParent").AddComponent<InvincibleBeadComponent>();
        // Five smashes in a row leave the meter at zero.
        for (int i = 0; i < 5; i++) meter.OnSmashPiles();
        Assert.Equal(0f, meter.GetInvincibleFill());
        meter.OnSmashPiles(); // the sixth smash in a row starts the meter with two steps
        // Two steps of 0.05 make 0.10.
        Assert.Equal(0.10f, meter.GetInvincibleFill(), 3);
        Assert.True(meter.IsProessFire());
        // 17 more steps of 0.05 reach 0.95, one step short of full.
        for (int i = 0; i < 17; i++) meter.OnSmashPiles();
        Assert.False(meter.IsInvincible());
        // The 24th smash fills the meter to 1, the ball turns invincible, and IsProessFire goes
        // false.
        meter.OnSmashPiles();
        Assert.Equal(1f, meter.GetInvincibleFill());
        Assert.True(meter.IsInvincible());
        Assert.False(meter.IsProessFire());

        Engine.Run(1f); // invincible, it drains at 0.5 a second
        // Checked to one decimal: 1 - 0.5 × 1 s = 0.5.
        Assert.Equal(0.5f, meter.GetInvincibleFill(), 1);
        Assert.True(meter.IsInvincible());
        // A further 1.1 s drains the other 0.5, and the meter stops at exactly 0.
        Engine.Run(1.1f);
        Assert.Equal(0f, meter.GetInvincibleFill());
        Assert.False(meter.IsInvincible());

        for (int i = 0; i < 5; i++) meter.OnSmashPiles(); // emptied, it counts the smashes afresh
        Assert.Equal(0f, meter.GetInvincibleFill());
        meter.OnSmashPiles();
        Engine.Run(0.2f); // not full, it drains at 0.3 a second
        // Example: 0.10 - 0.3 × 0.2 s = 0.04.
        Assert.Equal(0.04f, meter.GetInvincibleFill(), 2);
        Assert.Empty(nearMiss.Got); // the meter that turned invincible was no near miss

        // SetContinue fills the meter outright and makes the ball invincible, as a continue does.
        meter.SetContinue();
        Assert.Equal(1f, meter.GetInvincibleFill());
        Assert.True(meter.IsInvincible());
    }

    [Fact]
    public void TextAndImageTipsFloatOrSlideAwayAndLeaveNoTweenBehind()
    {
        var root = new GameObject("root_animtip");
        Transform Child(string name) { var go = new GameObject(name); go.transform.SetParent(root.transform, false); return go.transform; }
        var view = new TipView
        {
            tranAnimTip = root.transform,
            txtAnimTip = Child("txt_content").gameObject.AddComponent<Text>(),
            tranImgs = Enumerable.Range(0, 3).Select(i => Child("img_tip_" + i).gameObject.AddComponent<Image>().rectTransform).ToArray(),
        };
        view.txtAnimTip.gameObject.SetActive(false);
        // Registered under the name TIP so that the TIP_ notifications reach this view; removed in
        // finally so later tests don't get it.
        ApplicationFacade.Instance.RegisterMediator(new TipViewMediator("TIP", view));
        try
        {
            // DOTween's private list of active tweens, read live by reflection, so it can be
            // checked for leftovers at the end.
            var tweens = (System.Collections.IList)typeof(DG.Tweening.DOTween).GetField("s_Active", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            ApplicationFacade.Instance.SendNotification("TIP_TEXT", "+2");
            ApplicationFacade.Instance.SendNotification("TIP_SUOXIANGPIMI");
            // A quarter second in, the text tip has risen between -600 and -530 and the third
            // image tip is showing.
            Engine.Run(0.25f);
            // The shown tip is a new Text, not the template txtAnimTip, which stays inactive.
            var tip = root.GetComponentsInChildren<Text>().Single(t => t != view.txtAnimTip);
            Assert.Equal("+2", tip.text);
            Assert.InRange(((RectTransform)tip.transform).anchoredPosition.y, -600f, -530f);
            Assert.True(view.tranImgs[2].gameObject.activeSelf);
            // Two more seconds end both animations: the tips are hidden and no tween is left
            // active.
            Engine.Run(2f);
            Assert.False(tip.gameObject.activeSelf);
            Assert.False(view.tranImgs[2].gameObject.activeSelf);
            Assert.Empty(tweens);
        }
        finally
        {
            ApplicationFacade.Instance.RemoveMediator("TIP");
        }
    }

    [Fact]
    public void TheBallTakesTheColourItIsGiven()
    {
        var tower = new Tower(0, 1);
        var colour = new Color(0.2f, 0.4f, 0.9f, 1f);
        tower.Bead.SetMainColor(colour);
        Assert.Equal(colour, tower.Bead.GetMainColor());
        // .material gives the renderer's own instance, which must carry the colour set.
        Assert.Equal(colour, tower.Bead.GetComponentInChildren<MeshRenderer>().material.color);
    }

    [Fact]
    public void NewMusicReplacesTheTrackPlayingAndAPitchedSoundPlaysItsOwnClip()
    {
        // Music on, as the asserts below expect the music track to play.
        GameGlobalData.GameSettingPrefas.IsMusic = true;
        // Created with nonPublic true, so a non-public constructor is reached as well.
        var audio = (AudioManager)Activator.CreateInstance(typeof(AudioManager), true);
        audio.Init("brick", "pass", "jump");
        var obj = (GameObject)typeof(AudioManager).GetField("_obj", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(audio);
        audio.PlayBgm("brick");
        audio.PlayBgm("pass");
        // Exactly one source plays after the second PlayBgm: the new track replaced the first and
        // loops.
        var music = Assert.Single(obj.GetComponents<AudioSource>(), a => a.isPlaying);
        Assert.Equal(("pass", true), (music.clip.name, music.loop));

        audio.PlaySpeciSound("jump", 1.2f, 1f);
        // Repitches the object that PlaySpeciSound made: 1.2 × 1.5 = 1.8.
        audio.PlayPitch("jump", 1.5f);
        var pitched = GameObject.Find("jump").GetComponent<AudioSource>();
        Assert.Equal("jump", pitched.clip.name);
        Assert.Equal(1.8f, pitched.pitch, 3);
        Assert.True(pitched.isPlaying);
        Engine.Run(2.1f);
        // After 2.1 s the jump object is gone from the scene.
        Assert.Null(GameObject.Find("jump"));
    }

    [Fact]
    public void TheObstacleMaskKeepsAGapInAFullRingAndASecondOnTheRingInTheUpperHalf()
    {
        var builder = new GameObject("LevelRoot").AddComponent<LevelComponentBuilder>();
        // The builder's private mask list, which RandomObstacle fills in place.
        var mask = (List<int>)typeof(LevelComponentBuilder).GetField("_maskList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(builder);
        var roll = typeof(LevelComponentBuilder).GetMethod("RandomObstacle", BindingFlags.Instance | BindingFlags.NonPublic);
        // Rolls one mask for the given part count, fill and depth and returns its first parts
        // entries, where 1 is a wall and 0 a gap.
        List<int> Roll(int parts, int fill, float depth)
        {
            roll.Invoke(builder, new object[] { mask, parts, fill, depth });
            return mask.Take(parts).ToList();
        }

        UnityEngine.Random.InitState(5);
        // With fill 0, none of 20 rolls gives a wall.
        Assert.All(Enumerable.Range(0, 20), _ => Assert.DoesNotContain(1, Roll(8, 0, 0.2f)));
        foreach (int parts in new[] { 6, 8, 10 })
            for (int i = 0; i < 40; i++)
            {
                Assert.Equal(1, Roll(parts, 100, 0.7f).Count(m => m == 0)); // lower half: one gap
                var upper = Roll(parts, 100, 0.2f);
                // Gap indices come out ascending because the range is walked in order; with 8
                // parts and gaps at 0 and 7, min(7, 8 - 7 + 0) = 1, so they count as neighbours.
                var gaps = Enumerable.Range(0, parts).Where(p => upper[p] == 0).ToList();
                Assert.Equal(2, gaps.Count); // upper half: a second gap on the ring itself
                Assert.NotEqual(1, Math.Min(gaps[1] - gaps[0], parts - gaps[1] + gaps[0])); // not next to the first, the last part touching the first
            }
    }

    [Fact]
    public void ABuiltLevelStartsWithEmptyRingsKeepsAGapInEveryRingAndEndsOnThePlatformOneStepBelow()
    {
        var tower = new Tower(12, 3); // level 13: 60 rings, the first 5 empty
        // 60 rings plus the finish platform as the 61st child.
        Assert.Equal(61, tower.Core.childCount);
        for (int i = 0; i < 60; i++)
        {
            // Each ring sits one 0.3 step below the last, so ring 10 is at -3.0.
            Assert.Equal(-0.3f * i, tower.Ring(i).position.y, 3);
            var parts = tower.Parts(i);
            // Every ring keeps at least one part that is not an obstacle.
            Assert.Contains(parts, p => !p.MObstacle);
            if (i < 5) Assert.DoesNotContain(parts, p => p.MObstacle);
            Assert.Equal(i < 30, tower.Ring(i).gameObject.activeSelf); // the rest come into view as rings are smashed
        }
        // The last child carries the finish component.
        Assert.NotNull(tower.Ring(60).GetComponent<FinishLevelComponentByJalvoLia>());
        // At -18, one step below ring 59 at -17.7.
        Assert.Equal(-18f, tower.Ring(60).position.y, 3);
        // No exception was counted while the level was built.
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void AWallEndsAHoldThatSmashedNothingAfterASmashReleasingWithinTheMissWindowSavesTheBall()
    {
        var tower = new Tower(12, 4);
        // Ring 3 is all walls, so the hold smashes rings 0 to 2 and stops on it.
        tower.Walls(3);
        GameGlobalData.GameState = GameState.Gaming;
        tower.Ball.MoveUp(true);
        // Runs at most a second of frames, until the ball stops on the wall.
        tower.RunUntil(() => tower.Ball.IsMissed, 1f);
        Assert.True(tower.Ball.IsMissed); // stopped on the wall ring after smashing three
        Assert.Equal(3, GameGlobalData.GameSettingPrefas.CurScore);
        // 0.1 s later, within the window noted below.
        Engine.Run(0.1f);
        tower.Ball.MoveUp(false); // let go within 0.15 s
        Engine.Run(0.5f);
        Assert.Equal(GameState.Gaming, GameGlobalData.GameState);
        Assert.False(tower.Bead.IsDeaded);

        tower.Ball.MoveUp(true); // a new hold meets the wall before any smash
        tower.RunUntil(() => GameGlobalData.GameState == GameState.Fail, 1f);
        Assert.Equal(GameState.Fail, GameGlobalData.GameState);
        Assert.True(tower.Bead.IsDeaded);
        // The failed hold adds no points.
        Assert.Equal(3, GameGlobalData.GameSettingPrefas.CurScore);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void EachContinueCountsARevivePutsTheBallOnTheTopRingInvincibleAndANewRunCountsAfresh()
    {
        var tower = new Tower(12, 6);
        // GAME_START starts the run and puts ReviveCount at 0.
        ApplicationFacade.Instance.SendNotification(GameConstant.GAME_START);
        Assert.Equal(0, GameGlobalData.ReviveCount);
        for (int revive = 1; revive <= 2; revive++)
        {
            // The top ring becomes all walls, so a hold with no smash dies on it.
            tower.Walls(0);
            tower.Ball.MoveUp(true);
            tower.RunUntil(() => GameGlobalData.GameState == GameState.Fail, 1f);
            Assert.True(tower.Bead.IsDeaded);
            Engine.Run(0.6f); // GAME_FAIL
            ApplicationFacade.Instance.SendNotification(GameConstant.GAME_CONTINUE);
            Assert.Equal(revive, GameGlobalData.ReviveCount);
            Assert.Equal(GameState.Gaming, GameGlobalData.GameState);
            // The ball comes back 0.3 above the top ring's origin.
            Assert.Equal(0.3f, tower.Ball.transform.position.y - tower.Ring(0).position.y, 3);
            Assert.True(tower.Bead.IsInvincibleMode);
            Assert.False(tower.Bead.IsDeaded);
            Engine.Frame();
            Assert.DoesNotContain(tower.Layer.Cast<Transform>(), t => t.name.StartsWith("Die")); // the dead ball's burst is cleared

            tower.Ball.MoveUp(true); // invincible, the ball smashes the wall ring, for 2 points
            tower.RunUntil(() => GameGlobalData.GameSettingPrefas.CurScore > 0, 0.3f);
            Assert.Equal(2, GameGlobalData.GameSettingPrefas.CurScore);
            tower.Ball.MoveUp(false);
            Engine.Run(2.5f); // the meter runs out
            Assert.False(tower.Bead.IsInvincibleMode);
            // Zeroed so that the next round's rise in score can be told apart.
            GameGlobalData.GameSettingPrefas.CurScore = 0;
            tower.Logic.Resume(); // a fresh level for the next death
            Engine.Frame();
        }
        ApplicationFacade.Instance.SendNotification(GameConstant.GAME_START);
        // A new GAME_START after two revives counts from 0 again.
        Assert.Equal(0, GameGlobalData.ReviveCount);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void TheContinueButtonShowsFromLevel5WithItsFillDrainingOverTenSeconds()
    {
        var root = new GameObject("ui_failview");
        GameObject Child(string name) { var go = new GameObject(name); go.transform.SetParent(root.transform, false); return go; }
        var view = new FailView
        {
            BtnContinueAd = Child("btn_contineAd").AddComponent<Button>(),
            BtnStart = Child("btn_start").AddComponent<Button>(),
            FillImage = Child("fill_bg").AddComponent<Image>(),
            mTxt_curScore = Child("txt_curScore").AddComponent<Text>(),
            mTxt_bsetScore = Child("txt_bsetScore").AddComponent<Text>(),
        };
        // Registered under FAIL so that FAIL_INIT reaches this view; removed in finally.
        ApplicationFacade.Instance.RegisterMediator(new FailViewMediator(GameConstant.FAIL, view));
        try
        {
            GameGlobalData.GameSettingPrefas.CurLevel = 4; // level 5
            // At level index 4, FAIL_INIT shows the button and fills the countdown.
            ApplicationFacade.Instance.SendNotification(GameConstant.FAIL_INIT);
            Assert.True(view.BtnContinueAd.gameObject.activeSelf);
            Assert.Equal(1f, view.FillImage.fillAmount);
            Engine.Run(2.5f);
            // Example: ten-second countdown with 2.5 s gone gives 1 - 2.5 / 10 = 0.75.
            Assert.Equal(0.75f, view.FillImage.fillAmount, 1);
            Assert.True(view.BtnContinueAd.gameObject.activeSelf);

            GameGlobalData.GameSettingPrefas.CurLevel = 3; // level 4
            ApplicationFacade.Instance.SendNotification(GameConstant.FAIL_INIT);
            // Index 3 hides the button; only index 4 and above show it.
            Assert.False(view.BtnContinueAd.gameObject.activeSelf);
            Assert.Equal(1f, view.FillImage.fillAmount); // each fail starts the countdown afresh
        }
        finally
        {
            ApplicationFacade.Instance.RemoveMediator(GameConstant.FAIL);
        }
    }

    [Fact]
    public void TheBackgroundChangesEveryFiveLevelsThroughItsThreeTextures()
    {
        var tower = new Tower(0, 1);
        var background = (MeshRenderer)tower.Logic.GetType().GetField("_bgRenderer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tower.Logic);
        // The texture steps on every five levels and wraps after three: index 15 gives (15 / 5)
        // mod 3 = 0, which is sky_tex1.
        foreach (var (level, texture) in new[] { (0, "sky_tex1"), (4, "sky_tex1"), (5, "sky_tex2"), (10, "sky_tex3"), (15, "sky_tex1") })
        {
            GameGlobalData.GameSettingPrefas.CurLevel = level;
            tower.Logic.SetBgTexture();
            // Read through .material, the renderer's instance, after SetBgTexture has run.
            Assert.Equal(texture, background.material.mainTexture.name);
        }
    }
}
