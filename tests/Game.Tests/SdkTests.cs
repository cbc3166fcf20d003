/*
 * Tests the SDK side of the game: analytics sent to Umeng, Firebase and Adjust, and ad loading,
 * showing and cooldowns across the ad backends. It also covers the remote config request and the
 * Android callback handler for shares and purchases. The constructor points GAME_DATA_PATH at an
 * empty temporary directory and resets engine and device state, and Dispose restores the flags and
 * the environment. Tests move time themselves with Engine.Frame or Engine.Run, so anything the
 * code queues for the main thread appears only after frames run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using jalvoLia;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK build (withOutSDK off). The start meets the signature check and quits; every other test works behind
/// it, in this process, on the game's own classes with the device stand-in, as a fresh install.
/// </summary>
public class SdkTests : IDisposable
{
    const string Inter = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    const string Video = "YOUR_VIDEO_AD_UNIT_ID";

    /// <summary>
    /// Each instance gets its own directory, deleted recursively in Dispose, so what the game saves
    /// under GAME_DATA_PATH starts empty for every test.
    /// </summary>
    readonly string _data = Directory.CreateTempSubdirectory("sdk-test-").FullName;
    /// <summary>
    /// Read before the constructor overwrites the variable, so Dispose can put back whatever value,
    /// or null, was there.
    /// </summary>
    readonly string _oldData = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
    readonly List<string> _log = new List<string>();
    // Process-wide flags this class changes, given back afterwards.
    readonly (bool, bool, bool) _flags = (GameGlobalData.WithOutSDK, AnalyzeSdk.Instance.IsTestUm, AdManager.Instance.isTest);

    public SdkTests()
    {
        // Set before the resets and the InitPlayerPrefs calls below, so anything they read through
        // GAME_DATA_PATH comes from the empty directory.
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _data);
        Engine.Reset();
        AndroidDevice.Reset();
        GameGlobalData.WithOutSDK = false;
        AnalyzeSdk.Instance.IsTestUm = false;
        // Init runs after IsTestUm is cleared, so the analytics instance starts with its test mode
        // off.
        AnalyzeSdk.Instance.Init();
        // Statics that a fresh process starts with (InitPlayerPrefs keeps them when nothing is saved).
        GameGlobalData.ShowVideoTimes = 0;
        GameGlobalData.ADSTimestamp = 0;
        GameGlobalData.InitPlayerPrefsNew();
        GameGlobalData.InitPlayerPrefs();
        VipManager.Instance.VipStatus = false;
        Umeng.Analytics.Reset();
        // Subscribed last and unsubscribed first, so the log holds only lines written while a test
        // body runs.
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        AndroidDevice.Reset();
        (GameGlobalData.WithOutSDK, AnalyzeSdk.Instance.IsTestUm, AdManager.Instance.isTest) = _flags;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", _oldData);
        // Removed after the variable is restored; recursive, so files the game wrote go with it.
        Directory.Delete(_data, true);
    }

    /// <summary>
    /// The LogType name comes first, so an error is stored as "Error " plus the message, which
    /// tests match exactly.
    /// </summary>
    void OnLog(string message, string stack, LogType type) => _log.Add(type + " " + message);

    /// <summary>
    /// Advances a fixed number of frames without sleeping, for work that finishes within a known
    /// number of frames.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++) Engine.Frame();
    }

    /// <summary>Runs frames until done, for at most the given wall-clock seconds.</summary>
    static bool FramesUntil(Func<bool> done, double seconds = 10)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < seconds)
        {
            Engine.Frame();
            // The short sleep gives work running on other threads, such as the HTTP server below,
            // time to progress between frames.
            Thread.Sleep(2);
        }
        // Checked once more, so a result that arrived during the final pass still counts.
        return done();
    }

    // ---- the signature check ----

    [Fact]
    public void SdkBuildFailsTheSignatureCheckAndQuits()
    {
        using var game = new GameRun();
        // The run stops before the show command is echoed, which is how the quit is detected.
        var output = game.Run("wait 0.5;show", "--sdk");
        Assert.Contains("[Error] 签名校验错误", output);
        Assert.DoesNotContain("> show", output);
    }

    // ---- analytics ----

    [Fact]
    public void AnalyzeSdkSendsUmengEventsWithTheirKeyValueArguments()
    {
        var sdk = AnalyzeSdk.Instance;
        sdk.OnEvent("10000");
        sdk.OnEventByLabel("GetADSFailed", "type@2");
        // An argument that does not split into exactly key and value is dropped.
        sdk.OnEventByArgs("ADSCheck", "path@home", "result@1", "note@a@b", "bare");
        sdk.OnEventValue("Coins", new[] { "path@shop" }, 30);
        sdk.FailLevel("7");

        var events = Umeng.Analytics.Events;
        // FailLevel goes to Umeng.GA rather than Analytics, so only four event ids appear here.
        Assert.Equal(new[] { "10000", "GetADSFailed", "ADSCheck", "Coins" }, events.Select(e => e.EventId));
        Assert.Equal("type@2", events[1].Label);
        // "note@a@b" splits into three parts and "bare" into one, so only path and result reach
        // the attributes.
        Assert.Equal(new Dictionary<string, string> { { "path", "home" }, { "result", "1" } }, events[2].Attributes);
        Assert.Equal(new Dictionary<string, string> { { "path", "shop" } }, events[3].Attributes);
        Assert.Equal(30, events[3].Value);
        var level = Assert.Single(Umeng.GA.Levels);
        Assert.Equal(("fail", "7"), (level.Action, level.Level));
    }

    [Fact]
    public void FireBaseOnEventReachesTheActivity()
    {
        var parameters = new Dictionary<string, string> { { "SUCCESS", "1" }, { "SCORE", "12" } };
        AnalyzeSdk.Instance.FireBaseOnEvent("LevelEnd", parameters);
        // The dictionary must arrive at AndroidDevice with the same keys and values.
        var sent = Assert.Single(AndroidDevice.FirebaseEvents);
        Assert.Equal("LevelEnd", sent.Name);
        Assert.Equal(parameters, sent.Parameters);
    }

    /// <summary>A rewarded video's bookkeeping (AdVideoAction.OnReward, AdjustConfig's caller) at the given count.</summary>
    static void Reward(AdVideoAction video, int videosBefore)
    {
        // Setting the count first lets a test choose which count the reward lands on; OnReward
        // raises it by one.
        GameGlobalData.SetShowVideoTimes(videosBefore);
        video.OnReward(Video, "video", 0);
        // The frame runs any work the reward queued before the caller reads AndroidDevice.
        Engine.Frame();
    }

    static string[] AdjustTokens() => AndroidDevice.AdjustEvents.Select(e => e.Name).ToArray();

    [Fact]
    public void AdjustTracksAVideoTokenOncePerInstall()
    {
        var video = new AdVideoAction();
        // Count 1 becomes 2, which sends EVENT_TOKEN_VIDEO2 once; the repeat at the same count and
        // the one after prefs are reread send nothing.
        Reward(video, 1);
        Assert.Equal(2, GameGlobalData.ShowVideoTimes);
        Reward(video, 1);
        GameGlobalData.InitPlayerPrefs(); // a restart reads back which tokens went out
        Reward(video, 1);
        Assert.Equal(new[] { "EVENT_TOKEN_VIDEO2" }, AdjustTokens());
    }

    [Theory]
    [InlineData(23, true)]
    [InlineData(25, false)]
    public void AdjustTracksOnlyWithinTheFirstDayOfTheInstall(int hoursSinceInstall, bool tracked)
    {
        // 3600000 ms is one hour, so 23 hours back lies inside the first day and is tracked, while
        // 25 hours lies outside it.
        PlayerPrefs.SetString("AdjustFirstDayTime", (GameGlobalData.GetTimestamp() - hoursSinceInstall * 3600000L).ToString());
        // Runs after the write so the game reads the planted install time.
        GameGlobalData.InitPlayerPrefs();
        // Count 2 becomes 3, so the only possible token is EVENT_TOKEN_VIDEO3.
        Reward(new AdVideoAction(), 2);
        Assert.Equal(tracked ? new[] { "EVENT_TOKEN_VIDEO3" } : new string[0], AdjustTokens());
    }

    // ---- ads ----

    /// <summary>
    /// GameManager's ad setup for the given backend. AdManager is process-wide and its actions call back into
    /// AdManager.Instance, so the instance is kept and its ids and actions are cleared instead (a second InitSdk
    /// would keep the first test's actions).
    /// </summary>
    static AdManager Ads(int backend)
    {
        var ads = AdManager.Instance;
        const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
        // Reflection puts the private fields back to their unconfigured state, and a new empty
        // action dictionary lets the Init calls below register fresh actions.
        typeof(AdManager).GetField("_AdAction", own).SetValue(ads, new Dictionary<string, AdAction>());
        typeof(AdManager).GetField("_adArgs", own).SetValue(ads, null);
        typeof(AdManager).GetField("_advertisement", own).SetValue(ads, null);
        ads.isTest = false;
        ads.isDebug = false;
        // The ids and action types are registered first, then CreateSDK chooses the backend, then
        // the two loads that the tests wait on.
        ads.InitSdk("YOUR_AD_APP_ID", "YOUR_AD_APP_KEY", "releaseAndoird", "YOUR_ANALYTICS_APP_KEY");
        ads.InitInterstitial<AdInterAction>(new[] { Inter });
        ads.InitVideo<AdVideoAction>(new[] { Video });
        ads.CreateSDK(backend);
        ads.LoadInterstitial(Inter);
        ads.LoadVideo(Video);
        return ads;
    }

    // Backend 0 (HippoSdkAndroid) keeps AdBase.IsLoad, which is always false.
    [Theory]
    [InlineData(AdManager.TYPE_HIPPO_ANDROID_SIMPLETON)]
    [InlineData(AdManager.TYPE_HIPPO_ANDROID_IOS_CN)]
    public void IsLoadIsTrueOnceTheServiceReportsLoaded(int backend)
    {
        var ads = Ads(backend);
        // No frame has run yet, so the service has not reported the load.
        Assert.False(ads.IsLoad(Video, "home"));
        Frames(2);
        Assert.True(ads.IsLoad(Video, "home"));
        Assert.True(ads.IsLoad(Inter, "home"));
        Assert.False(ads.IsLoad("OTHER_AD_UNIT_ID", "home"));
        Assert.Contains(_log, l => l == "Error IsLoad is not contain:OTHER_AD_UNIT_ID, path : home");
        // Each IsLoad on a known id records an ADSCheck with result 0 or 1; the unknown id only
        // logs an error, giving 0, 1, 1.
        Assert.Equal(new[] { "0", "1", "1" }, Umeng.Analytics.Events.Where(e => e.EventId == "ADSCheck").Select(e => e.Attributes["result"]));
    }

    static bool? ShowVideo(AdManager ads, bool watchedToEnd)
    {
        // Decides whether AndroidDevice reports a reward before the video closes.
        AndroidDevice.VideoWatchedToEnd = watchedToEnd;
        bool? result = null;
        ads.ShowVideo(Video, "retry", r => result = r);
        // Waits up to ten frames for the completion, then two more so any reload settles before
        // the next show.
        for (int i = 0; i < 10 && result == null; i++) Engine.Frame();
        Frames(2);
        return result;
    }

    [Theory]
    [InlineData(AdManager.TYPE_HIPPO_ANDROID)]
    [InlineData(AdManager.TYPE_HIPPO_ANDROID_SIMPLETON)]
    [InlineData(AdManager.TYPE_HIPPO_ANDROID_IOS_CN)]
    public void ShowVideoCompletesTrueAfterARewardAndFalseWhenClosedWithoutOne(int backend)
    {
        var ads = Ads(backend);
        Frames(2);
        Assert.Equal(true, ShowVideo(ads, true));
        Assert.Equal(false, ShowVideo(ads, false));
        // Only the watched video counts: ShowVideoTimes goes from 0 to 1, and the unfinished one
        // leaves it there.
        Assert.Equal(1, GameGlobalData.ShowVideoTimes);
    }

    // With backends 2 and 3 the service reloads by itself and AdManager's loads do nothing; with 0 the game reloads.
    [Fact]
    public void AnInterstitialsCloseCompletesItReloadsItAndStartsTheCoolDown()
    {
        // At level 20 the cooldown applies; at 19 UpdateADSTimestamp leaves ADSTimestamp at 0, as
        // the theory below shows.
        GameGlobalData.GameSettingPrefas.SetCurLevel(20);
        var ads = Ads(AdManager.TYPE_HIPPO_ANDROID);
        Frames(2);
        Assert.True(AndroidDevice.IsAdLoaded(Inter));
        bool? result = null;
        long before = GameGlobalData.GetTimestamp();
        ads.ShowInterstitial(Inter, "failed", r => result = r);
        // Showing uses up the loaded ad, so the unit stays unloaded until the close reloads it.
        Assert.False(AndroidDevice.IsAdLoaded(Inter));
        Frames(3);
        long after = GameGlobalData.GetTimestamp();
        Assert.Equal(true, result);
        Assert.True(AndroidDevice.IsAdLoaded(Inter));
        // The close starts a 180000 ms (three minute) cooldown, so the timestamp lies between the
        // two clock readings plus that amount.
        Assert.InRange(GameGlobalData.ADSTimestamp, before + 180000, after + 180000);
        Assert.False(GameGlobalData.CanShowADSScreen());

        // a close that the service reports on another thread completes on the main thread
        var actions = (Dictionary<string, AdAction>)typeof(AdManager).GetField("_AdAction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ads);
        int? thread = null;
        actions[Inter].onComplete = r => thread = Environment.CurrentManagedThreadId;
        // OnClose is called from another thread, but the completion is queued, so thread stays
        // null until the next frame runs it on this thread.
        var service = new Thread(() => actions[Inter].OnClose(Inter));
        service.Start();
        service.Join();
        Assert.Null(thread);
        Frames(1);
        Assert.Equal(Environment.CurrentManagedThreadId, thread);
    }

    [Fact]
    public void TheIosTypeGetsTheDefaultBackendWhichLoadsAndShowsNothing()
    {
        // TYPE_HIPPO_IOS gets the default backend, so no load is reported and the callback is
        // never called.
        var ads = Ads(AdManager.TYPE_HIPPO_IOS);
        bool? result = null;
        ads.ShowVideo(Video, "retry", r => result = r);
        Frames(3);
        Assert.False(ads.IsLoad(Video, "home"));
        Assert.Null(result);
    }

    [Fact]
    public void AnInterstitialErrorReloadsItAfterTheReloadTime()
    {
        // The first load fails with no fill; the device fills again once the flag is cleared.
        AndroidDevice.AdNoFill = true;
        Ads(AdManager.TYPE_HIPPO_ANDROID);
        Frames(2);
        Assert.Contains("onAdError(3, no fill)", AndroidDevice.AdReports);
        AndroidDevice.AdNoFill = false;
        // Engine.Run moves time forward: no reload has happened at 9.5 s, and one has by 10.5 s.
        Engine.Run(9.5f);
        Assert.False(AndroidDevice.IsAdLoaded(Inter));
        Engine.Run(1f);
        Assert.True(AndroidDevice.IsAdLoaded(Inter));
    }

    [Fact]
    public void CanShowADSScreenOnlyWhenAStartedCoolDownHasEndedForANonVipFromLevel20()
    {
        var prefs = GameGlobalData.GameSettingPrefas;
        prefs.SetCurLevel(20);
        long now = GameGlobalData.GetTimestamp();
        // ADSTimestamp is still the 0 the constructor set, which means no cooldown has started, so
        // the answer is false even at level 20.
        Assert.False(GameGlobalData.CanShowADSScreen());
        GameGlobalData.ADSTimestamp = now + 60000;
        Assert.False(GameGlobalData.CanShowADSScreen());
        // One minute ahead is a running cooldown, and one second in the past is an ended one, the
        // only true case; level 19 or VIP status then turns it false.
        GameGlobalData.ADSTimestamp = now - 1000;
        Assert.True(GameGlobalData.CanShowADSScreen());
        prefs.SetCurLevel(19);
        Assert.False(GameGlobalData.CanShowADSScreen());
        prefs.SetCurLevel(20);
        VipManager.Instance.VipStatus = true;
        Assert.False(GameGlobalData.CanShowADSScreen());
    }

    [Theory]
    [InlineData(0, true, 20, 300000)]
    [InlineData(15, true, 20, 600000)]
    [InlineData(15, false, 20, 360000)]
    [InlineData(0, true, 19, -1)] // below level 20 a video is counted and the time stays
    public void UpdateADSTimestampStartsTheCoolDownDoubledFrom15Videos(int videos, bool isVideo, int level, long coolDown)
    {
        // Rows: 0 videos plus this one gives 300000 ms; at 15 a video gives 600000, doubled; at 15
        // a non-video gives 360000; at level 19 only the count changes.
        GameGlobalData.GameSettingPrefas.SetCurLevel(level);
        GameGlobalData.SetShowVideoTimes(videos);
        long before = GameGlobalData.GetTimestamp();
        GameGlobalData.UpdateADSTimestamp(isVideo);
        long after = GameGlobalData.GetTimestamp();
        // The count rises only for a video and is written to PlayerPrefs as well as to the static.
        int count = videos + (isVideo ? 1 : 0);
        Assert.Equal(count, GameGlobalData.ShowVideoTimes);
        Assert.Equal(count, PlayerPrefs.GetInt("ShowVideoTimes"));
        // A negative coolDown marks the row where ADSTimestamp keeps the 0 the constructor set.
        if (coolDown < 0) Assert.Equal(0, GameGlobalData.ADSTimestamp);
        else Assert.InRange(GameGlobalData.ADSTimestamp, before + coolDown, after + coolDown);
    }

    [Fact]
    public void AHippoDispatcherMadeAgainLeavesOneRewardPerVideo()
    {
        HippoSDKBase.onReward = null; // as a backend set up by another test left it
        int rewards = 0;
        HippoSDKDispatcher.rewardedCallback = () => rewards++;
        try
        {
            // A second dispatcher must leave the first as Instance and must not add a second
            // reward handler.
            var first = new GameObject("HippoSDKDispatcher").AddComponent<HippoSDKDispatcher>();
            new GameObject("HippoSDKDispatcher").AddComponent<HippoSDKDispatcher>(); // its scene loaded again
            Frames(2);
            Assert.Same(first, HippoSDKDispatcher.Instance);
            HippoSDKAndroid.showVideoAd(first.hippoRewardVideoIds[0]);
            // The reward can take wall-clock time to arrive; the three extra frames give a
            // duplicate time to show up.
            Assert.True(FramesUntil(() => rewards > 0));
            Frames(3);
            Assert.Equal(1, rewards);
        }
        finally
        {
            // The statics are cleared even when an assert fails, so later tests do not receive
            // this test's callbacks.
            HippoSDKDispatcher.rewardedCallback = null;
            HippoSDKBase.onAdload = null;
            HippoSDKBase.onReward = null;
            HippoSDKBase.onError = null;
            HippoSDKBase.onClosed = null;
        }
    }

    // ---- remote config ----

    /// <summary>A config server on this machine answering every request with the status and text given.</summary>
    sealed class ConfigServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly string _oldMap = Environment.GetEnvironmentVariable("GAME_HOST_MAP");
        public readonly List<(string Path, Dictionary<string, string> Form)> Requests = new List<(string, Dictionary<string, string>)>();

        public ConfigServer(int status, string text)
        {
            // Binding port 0 makes the OS choose a free port, which is read and released for
            // HttpListener to take.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            // Maps sdk.example to this listener, so the game's requests to that host arrive here.
            Environment.SetEnvironmentVariable("GAME_HOST_MAP", "sdk.example=127.0.0.1:" + port);
            Task.Run(async () =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = await _listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    // The body is read as a URL-encoded form: pairs split on '&', each split on
                    // its first '=', and a key with no '=' gets an empty value.
                    var form = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                        .ToDictionary(p => WebUtility.UrlDecode(p[0]), p => WebUtility.UrlDecode(p.Length > 1 ? p[1] : ""));
                    // Locked because this loop runs on a thread-pool thread, not the test thread.
                    lock (Requests) Requests.Add((context.Request.Url.AbsolutePath, form));
                    context.Response.StatusCode = status;
                    byte[] bytes = Encoding.UTF8.GetBytes(text);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            // Restored before the listener closes, so the host map stops pointing at the port
            // first.
            Environment.SetEnvironmentVariable("GAME_HOST_MAP", _oldMap);
            _listener.Close();
        }
    }

    static UrlController Controller()
    {
        var controller = new GameObject("GameManager").AddComponent<UrlController>();
        controller.Init();
        return controller;
    }

    [Fact]
    public void GetConfigPostsThePackageToTheServerAndHandsBackItsText()
    {
        using var server = new ConfigServer(200, "{\"interval\":30}");
        var sdk = SdkUtils.Instance;
        string version = sdk.GetVersion(), build = sdk.GetVersionCode(), package = sdk.GetPackName();
        string text = null;
        // The server must receive SdkUtils' version, build and package under ver_name, ver_code
        // and pkg_name, with os as android.
        Controller().GetConfig(version, build, package, t => text = t);
        Assert.True(FramesUntil(() => text != null), "no answer reached the callback");
        Assert.Equal("{\"interval\":30}", text);
        var request = Assert.Single(server.Requests);
        Assert.Equal("/api/v1/getConfig", request.Path);
        Assert.Equal(new Dictionary<string, string> { { "pkg_name", package }, { "ver_code", build }, { "ver_name", version }, { "os", "android" } },
            request.Form);
    }

    [Theory]
    [InlineData(404)]
    [InlineData(201)]
    public void GetConfigHandsNothingBackUnlessTheServerAnswers200(int status)
    {
        using var server = new ConfigServer(status, "{\"interval\":30}");
        bool called = false;
        Controller().GetConfig(t => called = true); // as GameManager calls it
        // The responseCode log line marks the end of the request; two more frames give the
        // callback a chance to run before it is checked.
        Assert.True(FramesUntil(() => _log.Any(l => l.Contains("[UrlController]request.responseCode"))), "the request did not end");
        Frames(2);
        Assert.False(called);
        // The one-argument overload sends os as ios.
        Assert.Equal("ios", Assert.Single(server.Requests).Form["os"]);
    }

    // ---- Android callbacks ----

    /// <summary>A mediator on the game's facade that records the notifications it lists.</summary>
    public sealed class Listener : Mediator, IDisposable
    {
        readonly string[] _names;
        public readonly List<(string Name, object Body)> Got = new List<(string, object)>();

        /// <summary>
        /// Registered on the shared facade at construction, and its fixed name lets Dispose remove
        /// it.
        /// </summary>
        public Listener(params string[] names) : base("SdkTests.Listener")
        {
            _names = names;
            ApplicationFacade.Instance.RegisterMediator(this);
        }

        public override IList<string> ListNotificationInterests() => _names;
        public override void HandleNotification(INotification n) => Got.Add((n.Name, n.Body));
        public void Dispose() => ApplicationFacade.Instance.RemoveMediator(MediatorName);
    }

    /// <summary>
    /// The GameObject must carry the name AndroidDevice sends callbacks to, so device answers reach
    /// this handler.
    /// </summary>
    static CallbackHandler Handler() => new GameObject(AndroidDevice.CallbackObjectName).AddComponent<CallbackHandler>();

    /// <summary>
    /// Assert.Single fails if the named event was sent zero times or more than once.
    /// </summary>
    static Dictionary<string, string> Firebase(string name) =>
        Assert.Single(AndroidDevice.FirebaseEvents, e => e.Name == name).Parameters;

    [Fact]
    public void ShareCallbacksSendTheirNotifications()
    {
        using var listener = new Listener(Mediators.SHARE_SUCCESS, Mediators.SHARE_FAIL);
        var handler = Handler();
        handler.ShareSuc("fb");
        handler.ShareFail("messenger");
        Assert.Equal(new[] { "SHARE_SUCCESS", "SHARE_FAIL" }, listener.Got.Select(n => n.Name));
    }

    [Fact]
    public void GoogleVipSuccessSetsVipStatusAndDate()
    {
        using var listener = new Listener(Mediators.VIP_STATE_UPDATE_SUCCESS);
        var handler = Handler();
        // A success message with no purchase started leaves VIP off.
        handler.GoogleVipSuccess("no_ads|1700000000000");
        Assert.False(VipManager.Instance.VipStatus);

        // With GooglePayPaid set, the device answers with a '|'-separated message: field 1 becomes
        // VipDate and the notification body, and field 2 the Firebase orderId.
        AndroidDevice.GooglePayPaid = true;
        SdkUtils.Instance.GooglePay(GameGlobalData.VIP_SUBS, GameGlobalData.ITEM_TYPE_SUBS);
        Frames(2);
        var answer = Assert.Single(AndroidDevice.Purchases).AnswerMessage.Split('|');
        Assert.True(VipManager.Instance.VipStatus);
        Assert.Equal(answer[1], VipManager.Instance.VipDate);
        Assert.False(VipManager.Instance.VipCanFree);
        Assert.Equal(new[] { ("VIP_STATE_UPDATE_SUCCESS", (object)answer[1]) }, listener.Got);
        // Called only to assert that the start event was sent exactly once.
        Firebase("BuyFromSubscribeStart");
        Assert.Equal(answer[2], Firebase("BuyFromSubscribeEnd")["orderId"]);
    }

    [Fact]
    public void GooglePaySuccessRecordsTheOrderOfTheShopItem()
    {
        Handler();
        AndroidDevice.GooglePayPaid = true;
        SdkUtils.Instance.GooglePay(GameGlobalData.NOADS);
        Frames(2);
        var answer = Assert.Single(AndroidDevice.Purchases).AnswerMessage.Split('|');
        // The shop path records ShopId and OrderId, taken from field 1 of the answer.
        Assert.Equal(GameGlobalData.NOADS, Firebase("BuyFromShopStart")["ShopId"]);
        var end = Firebase("BuyFromShopEnd");
        Assert.Equal((GameGlobalData.NOADS, answer[1]), (end["ShopId"], end["OrderId"]));
        Assert.DoesNotContain(_log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void UnpaidAndUnknownPurchasesRecordNoOrder()
    {
        var handler = Handler();
        SdkUtils.Instance.GooglePay(GameGlobalData.NOADS); // the device answers unpaid
        SdkUtils.Instance.GooglePay("gem_pack_9");          // not a product of the game: never asked for
        Frames(2);
        // no_ads is answered GooglePayFail because GooglePayPaid is off; gem_pack_9 is not in
        // GoogleSkuIdDic, so nothing is recorded for it.
        Assert.Equal(new[] { ("no_ads", "GooglePayFail") }, AndroidDevice.Purchases.Select(p => (p.Sku, p.AnswerMethod)));
        Assert.DoesNotContain(AndroidDevice.FirebaseEvents, e => e.Name == "BuyFromShopEnd");
        Assert.Contains(_log, l => l == "Error GooglePay GoogleSkuIdDic not contain orderId :gem_pack_9");
        // A success message for that unknown product is also rejected, with its own error line.
        handler.GooglePaySuccess("gem_pack_9|order-1");
        Assert.Contains(_log, l => l == "Error GooglePaySuccess msg not contain :gem_pack_9|order-1");
    }
}
