/*
 * Drives the game's components through the engine loop, then checks the pure helpers they rely on
 * (the Umeng JSON nodes, GameUtils, DateUtil) without the loop. Each component test starts with
 * Engine.Reset. It builds objects in code and advances time with Engine.Frame or Engine.Run,
 * because most behaviour is only seen once the loop has run. Singletons such as EffectManager,
 * ResLoadManager and ProtocolHandle are reached through Singleton<T>.Instance. Logs records log
 * output only while it is open, and some tests assert on exact log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using jalvoLia;
using jalvoLia.Protocol;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

/// <summary>The components made for other callers, built in code and run on the loop, then the rules they rest on.</summary>
public class ComponentTests
{
    /// <summary>
    /// The texture is 100 px high and takes the glyph's name. The given width becomes the sprite's
    /// rect width, which the text test reads back as each glyph's size.
    /// </summary>
    static Sprite SpriteOf(string name, float width) =>
        Sprite.Create(new Texture2D((int)width, 100) { name = name }, new Rect(0, 0, width, 100), new Vector2(0.5f, 0.5f));

    /// <summary>The log lines ("Type: text") while it is open.</summary>
    sealed class Logs : List<string>, IDisposable
    {
        /// <summary>
        /// Subscribes on construction and unsubscribes in Dispose. The tests open it with using var
        /// so the handler is removed when the test ends and later tests' logs do not collect here.
        /// </summary>
        public Logs() { Application.logMessageReceived += Add; }
        /// <summary>
        /// This overload of Add has the log-callback signature and forwards to List.Add, so each
        /// entry reads like "Error: PreLoad Key is exist:…".
        /// </summary>
        void Add(string text, string stack, LogType type) => Add(type + ": " + text);
        public void Dispose() => Application.logMessageReceived -= Add;
    }

    [Fact]
    public void TextMeshLaysOutDigitsFromTheAtlasAndScalesByLength()
    {
        Engine.Reset();
        // Holds the digits 1, 2, 5 and 7 and a dot, with different pixel widths so that positions
        // depend on which glyph sits where.
        var atlas = new SpriteAtlas(new[] { SpriteOf("bingdu_1", 40), SpriteOf("bingdu_2", 60), SpriteOf("bingdu_5", 80), SpriteOf("bingdu_.", 30), SpriteOf("bingdu_7", 60) });
        var root = new GameObject("number");
        var glyphs = new GameObject("glyphs").transform;
        glyphs.SetParent(root.transform);
        var target = new GameObject("glyph").AddComponent<SpriteRenderer>();
        target.transform.SetParent(root.transform);
        var text = root.AddComponent<global::TextMesh>();
        text.atlas = atlas; text.target = target; text.parent = glyphs;

        // Three digits give three glyph objects under glyphs, read back in child order as the
        // slots.
        text.Parse("125");
        Assert.Equal(3, glyphs.childCount);
        var slots = new SpriteRenderer[3];
        for (int i = 0; i < 3; i++) slots[i] = glyphs.GetChild(i).GetComponent<SpriteRenderer>();
        Assert.Equal(new[] { 40f, 60f, 80f }, Array.ConvertAll(slots, s => s.sprite.rect.width));
        // widths 0.4, 0.6, 0.8 less the padding 0.3: each glyph half its own and half its neighbour's width on
        Assert.Equal(0.2f, slots[1].transform.localPosition.x, 4);
        Assert.Equal(0.6f, slots[2].transform.localPosition.x, 4);
        Assert.Equal(-0.3f, glyphs.localPosition.x, 4);
        Assert.Equal(0.3f, root.transform.localScale.x, 4);

        text.Parse("7");
        Assert.Same(atlas.GetSprite("bingdu_7"), slots[0].sprite);
        Assert.False(slots[1].gameObject.activeSelf);
        Assert.Equal(0.5f, root.transform.localScale.x, 4);
        Assert.Equal(0f, glyphs.localPosition.x, 4);

        text.Parse("12.5");
        // "12.5" needs four slots, so one more child is added and the hidden slots are switched on
        // again.
        Assert.Equal(4, glyphs.childCount);
        Assert.True(slots[1].gameObject.activeSelf);
        Assert.Same(atlas.GetSprite("bingdu_."), slots[2].sprite);
        Assert.Equal(0.3f, root.transform.localScale.x, 4); // the dot does not count
    }

    [Fact]
    public void LineSpriteSpansItsTwoPointsUnderAScaledParent()
    {
        Engine.Reset();
        var parent = new GameObject("lines").transform;
        // The negative x scale mirrors the parent and the y scale of 2 doubles it, so the line
        // must cancel both in its own local scale.
        parent.localScale = new Vector3(-1, 2, 1);
        var go = new GameObject("line");
        // worldPositionStays false keeps the line's local values as they are, so the scaled parent
        // applies to it directly.
        go.transform.SetParent(parent, false);
        go.AddComponent<SpriteRenderer>().sprite = SpriteOf("line", 200);
        var line = go.AddComponent<LineSprite>();

        // The points are given in world space. The checks below read world position and rotation
        // but local scale.
        line.SetPosition(0, new Vector3(1, 1, 0));
        line.SetPosition(1, new Vector3(1, 5, 0));
        // The transform is only checked after a frame, so the line is laid out during the loop and
        // not inside SetPosition.
        Engine.Frame();
        Assert.Equal(new Vector3(1, 3, 0), go.transform.position);
        Assert.Equal(new Vector3(-2, 0.5f, 1), go.transform.localScale); // 4 units of a 200 px sprite, mirrored, thickness kept
        // The two points run straight up, from (1,1) to (1,5), so the line points along +y, which
        // is 90 degrees about z.
        Assert.Equal(90f, go.transform.rotation.eulerAngles.z, 3);

        // From x = 3 to x = -1 the direction is -x, and the rotation follows the order of the two
        // points.
        line.SetPosition(0, new Vector3(3, 0, 0));
        line.SetPosition(1, new Vector3(-1, 0, 0));
        Engine.Frame();
        Assert.Equal(180f, go.transform.rotation.eulerAngles.z, 3); // pointing left
    }

    [Fact]
    public void AnimatorWidgetCallsBackOnceWhenTheStateEndsAndHoldsWhilePaused()
    {
        Engine.Reset();
        var go = new GameObject("anim");
        // "show" lasts 0.5 s, the length the callback timing below is measured against.
        go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip("idle", 1f), new AnimationClip("show", 0.5f));
        var widget = go.AddComponent<AnimatorWidget>();
        int calls = 0;

        widget.Play("show", () => calls++);
        // 0.3 s played, then 1 s paused. The clip would have ended by then if the pause were
        // ignored, so no callback proves the pause holds.
        Engine.Run(0.3f);
        widget.Pause();
        Engine.Run(1f);
        Assert.Equal(0, calls);
        // After Recover, 0.3 s more brings the played time to 0.6 s, past the 0.5 s length, and
        // the callback fires once.
        widget.Recover();
        Engine.Run(0.3f);
        Assert.Equal(1, calls);
        // A further second with no new call shows the callback is not repeated while the state
        // keeps looping or holding.
        Engine.Run(1f);
        Assert.Equal(1, calls);

        // With IsDestory set, the end of "idle" (1 s, checked after 1.1 s) both calls back and
        // destroys the object.
        widget.IsDestory = true;
        widget.Play("idle", () => calls++);
        Engine.Run(1.1f);
        Assert.Equal(2, calls);
        // go == null uses Unity's overloaded equality, which is true for a destroyed object even
        // though the reference is still held.
        Assert.True(go == null);
    }

    [Fact]
    public void ParticleSystemWidgetColoursPlaysAndStopsEverySystemUnderIt()
    {
        Engine.Reset();
        var root = new GameObject("fx");
        var a = root.AddComponent<ParticleSystem>();
        var child = new GameObject("sparks");
        child.transform.SetParent(root.transform);
        var b = child.AddComponent<ParticleSystem>();
        // The child is switched off before the widget is added, to show that the widget's list
        // still includes systems on inactive objects.
        child.SetActive(false);
        var widget = root.AddComponent<ParticleSystemWidget>();
        Assert.Equal(2, widget.particleSystems.Length); // the inactive one too
        // Half a second of play so that particles exist for the colour check on living particles
        // below.
        Engine.Run(0.5f);
        Assert.True(a.particleCount > 0);

        widget.SetColor(Color.red);
        foreach (var ps in widget.particleSystems) Assert.Equal(Color.red, ps.main.startColor.color);
        var alive = new ParticleSystem.Particle[a.particleCount];
        // SetColor changes the start colour of particles already alive as well as the main
        // module's, compared here as Color32.
        a.GetParticles(alive);
        Assert.All(alive, p => Assert.Equal((Color32)Color.red, p.startColor));

        widget.SetOrderInLayer(3);
        // Two calls add up to 5 rather than leaving 2, so each call adds to the current order
        // instead of setting it.
        widget.SetOrderInLayer(2);
        Assert.Equal(5, child.GetComponent<ParticleSystemRenderer>().sortingOrder);

        // Stop and Play reach the inactive child's system too, as both systems are checked.
        widget.Stop();
        Assert.True(a.isStopped && b.isStopped);
        widget.Play();
        Assert.True(a.isPlaying && b.isPlaying);
    }

    static EffectBehaviour Effect(string order, bool destroy, float life, bool withSprite = false)
    {
        var go = new GameObject("effect");
        // The object stays inactive until order, destroy flag and lifetime are set, so whatever
        // runs on activation already sees them.
        go.SetActive(false);
        go.AddComponent<ParticleSystem>();
        if (withSprite) new GameObject("flash").AddComponent<SpriteRenderer>().transform.SetParent(go.transform);
        var effect = go.AddComponent<EffectBehaviour>();
        // deathtimer is the lifetime in seconds, and isDestroy chooses between destroying the
        // effect and returning it to the pool when that time is up.
        effect.effectOrder = order; effect.isDestroy = destroy; effect.deathtimer = life;
        go.SetActive(true);
        return effect;
    }

    [Fact]
    public void EffectManagerPausesPlaysAndCleansThePooledEffectsOfAnOrder()
    {
        Engine.Reset();
        // A fresh order per run keeps effects left in the shared EffectManager singleton by other
        // tests out of this pool.
        string order = Guid.NewGuid().ToString();
        var manager = Singleton<EffectManager>.Instance;
        var first = Effect(order, false, 10);
        var second = Effect(order, false, 10);
        var other = Effect(order + "-other", false, 10);
        var ps = first.GetComponent<ParticleSystem>();
        Engine.Run(0.2f);

        // Pause and Play act only on effects of the named order, as the effect under the "-other"
        // order keeps playing.
        manager.Pause(order);
        Assert.True(ps.isPaused && second.GetComponent<ParticleSystem>().isPaused);
        Assert.True(other.GetComponent<ParticleSystem>().isPlaying);
        // GetEffect returns only an effect that is not in use, and both effects of the order are
        // still active here.
        manager.Play(order);
        Assert.True(ps.isPlaying);
        Assert.Null(manager.GetEffect(order)); // both busy

        // Clean switches the order's effects off and stops their systems, which makes them
        // available from GetEffect again.
        manager.Clean(order);
        Assert.False(first.gameObject.activeSelf || second.gameObject.activeSelf);
        Assert.True(ps.isStopped);
        Assert.Same(first, manager.GetEffect(order));

        // a reused effect plays again and goes back to the pool after its lifetime; a self-destroying one is destroyed
        first.gameObject.SetActive(true);
        // Activating a pooled effect starts its systems again without any call to the manager.
        Assert.True(ps.isPlaying);
        // This effect destroys itself after 0.5 s, while first, now with a 0.5 s lifetime, only
        // goes back to the pool. After 0.6 s one is inactive and the other destroyed.
        var once = Effect(order, true, 0.5f);
        first.deathtimer = 0.5f;
        Engine.Run(0.6f);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(once == null);

        // Destroy takes effect after a frame. Afterwards both pooled effects are gone and the
        // order has nothing left to hand out.
        manager.Destroy(new[] { order });
        Engine.Frame();
        Assert.True(first == null && second == null);
        Assert.Null(manager.GetEffect(order));
    }

    [Fact]
    public void EffectBehaviourTakesItsParentsDepthAsSortingOffset()
    {
        Engine.Reset();
        var effect = Effect(null, true, 10, withSprite: true);
        var layer = new GameObject("layer").transform;
        // A depth of 5.7 becomes sorting order 5, so the fraction is dropped.
        layer.localPosition = new Vector3(0, 0, 5.7f);
        effect.SetParent(layer);
        Assert.Same(layer, effect.transform.parent);
        // The offset is applied both to the particle renderer and to the sprite renderer on the
        // child added by withSprite.
        Assert.Equal(5, effect.GetComponent<ParticleSystemRenderer>().sortingOrder);
        Assert.Equal(5, effect.GetSpriteRenderer(0).GetComponent<SpriteRenderer>().sortingOrder);
    }

    [Fact]
    public void ResLoadManagerClonesAPreloadedTemplate()
    {
        Engine.Reset();
        using var logs = new Logs();
        const string path = "GameUI/SkinView/ui_skinitem";
        var manager = Singleton<ResLoadManager>.Instance;
        // The second PreLoad of the same path only logs an error, with the path appended to the
        // message.
        manager.PreLoad(path);
        manager.PreLoad(path);
        Assert.Contains("Error: PreLoad Key is exist:" + path, logs);
        Assert.Null(GameObject.Find("ui_skinitem(Clone)")); // the template waits in an inactive container

        // With true the template is cloned once more, so the name carries two "(Clone)" suffixes.
        // The copy has no parent, is active and gets the UISkinViewItem component with its imgBg
        // bound to the img_bg child.
        var item = manager.ResLoad<UISkinViewItem>(path, true);
        Assert.Equal("ui_skinitem(Clone)(Clone)", item.name);
        Assert.Null(item.transform.parent);
        Assert.True(item.gameObject.activeInHierarchy);
        Assert.Same(item.transform.Find("img_bg").GetComponent<Image>(), item.imgBg);
        Assert.Equal("ui_skinitem(Clone)(Clone)", manager.ResLoad(path, true).name);
        // With false the object returned carries the template's own single-clone name, unlike the
        // copies made with true.
        Assert.Equal("ui_skinitem(Clone)", manager.ResLoad(path, false).name);
    }

    class Probe : IProtocol<string>
    {
        /// <summary>
        /// Static so the test can read what the handle passed in. Only this test reads it.
        /// </summary>
        public static string Last;
        public void Request(string param) { Last = param; }
        public void Response() { }
    }

    [Fact]
    public void ProtocolHandleCallsTheRegisteredProtocolAndLogsAKeyOfAnotherType()
    {
        Engine.Reset();
        using var logs = new Logs();
        var handle = Singleton<ProtocolHandle>.Instance;
        handle.Register<GameBaseLoadProtocol, GameBaseLoadVO>(9001);
        handle.Register<Probe, string>(9002);
        // A second registration under 9001 does not replace the first and logs nothing, since the
        // final log count is two.
        handle.Register<Probe, string>(9001);

        handle.Request(9001, new GameBaseLoadVO { proptocolName = "load" });
        Assert.Contains("Log: @@@@", logs);
        handle.Request(9002, "hello");
        Assert.Equal("hello", Probe.Last);
        // A string sent to 9001, which is still bound to GameBaseLoadVO, is not delivered. It only
        // logs the mismatch error.
        handle.Request(9001, "hello again");
        Assert.Equal("hello", Probe.Last);
        Assert.Contains("Error: Key:9001 does not match T:System.String", logs);
        handle.Request(9003, "nobody");
        // An unregistered key is ignored silently, leaving only the "@@@@" line and the mismatch
        // error.
        Assert.Equal(2, logs.Count);
    }

    [Fact]
    public void ParticleSystemMaskClipsItsSystemsToTheMasksWorldRectangle()
    {
        Engine.Reset();
        var mask = new GameObject("mask").AddComponent<RectTransform>();
        mask.sizeDelta = new Vector2(200, 100);
        // With no parent the 200×100 rect is centred on its pivot, spanning -100..100 and -50..50,
        // so it sits at 10 and 20 in world space.
        mask.position = new Vector3(10, 20, 0);
        var fx = new GameObject("fx");
        var ps = fx.AddComponent<ParticleSystem>();
        fx.GetComponent<Renderer>().sharedMaterial = new Material(Shader.Find("UI/Particle"));
        var clip = fx.AddComponent<ParticleSystemMask>();
        // its serialised private fields, as a prefab would set them before Start
        void Serialize(string field, object value) =>
            typeof(ParticleSystemMask).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(clip, value);
        // Private fields set by reflection, since the component only reads them and they must be
        // in place before its first frame.
        Serialize("_maskRectTran", mask);
        Serialize("_particlesSystems", new[] { ps });
        Engine.Frame();
        var m = fx.GetComponent<Renderer>().sharedMaterial;
        // The traced corners: x from 10 − 100 = −90 to 10 + 100 = 110, and y from 20 − 50 = −30 to
        // 20 + 50 = 70.
        Assert.Equal(new[] { -90f, -30f, 110f, 70f }, new[] { m.GetFloat("_MinX"), m.GetFloat("_MinY"), m.GetFloat("_MaxX"), m.GetFloat("_MaxY") });
    }

    [Fact]
    public void UIScreenSetScalesTheCanvasToA1920PixelHighScreen()
    {
        Engine.Reset();
        var go = new GameObject("MainCanvas");
        // Components are added while inactive, so UIScreenSet only runs on activation, when the
        // CanvasScaler already exists.
        go.SetActive(false);
        var canvas = go.AddComponent<Canvas>();
        var scaler = go.AddComponent<CanvasScaler>();
        // A starting value of 2 proves the factor is overwritten rather than left as it was.
        scaler.scaleFactor = 2;
        go.AddComponent<UIScreenSet>();
        go.SetActive(true);
        // The factor is the screen height over 1920, and the canvas gets the same value.
        Assert.Equal(Screen.height / 1920f, scaler.scaleFactor);
        Assert.Equal(scaler.scaleFactor, canvas.scaleFactor);
    }

    /// <summary>
    /// Exposes the count of the static workerMesh, which every rebuild writes into. Each count is
    /// therefore read straight after the rebuild it belongs to.
    /// </summary>
    class EmptyProbe : EmptyImage { public static int Vertices => workerMesh.vertexCount; }

    [Fact]
    public void EmptyImageBuildsNoGeometryButStaysARaycastTarget()
    {
        Engine.Reset();
        var image = new GameObject("image").AddComponent<Image>();
        // A plain Image gives one quad, four vertices, which shows the mesh is filled for ordinary
        // graphics.
        image.Rebuild(CanvasUpdate.PreRender);
        Assert.Equal(4, EmptyProbe.Vertices);
        var empty = new GameObject("hit area").AddComponent<EmptyProbe>();
        empty.Rebuild(CanvasUpdate.PreRender);
        // The empty image leaves the mesh with no vertices but is still hit by raycasts.
        Assert.Equal(0, EmptyProbe.Vertices);
        Assert.True(empty.raycastTarget);
    }

    [Fact]
    public void BugFixRewritesTheMeshesOfActiveSkinnedRenderersOnPauseAndResume()
    {
        Engine.Reset();
        Mesh MeshOf(GameObject go)
        {
            var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, uv = new[] { Vector2.zero, Vector2.up, Vector2.right } };
            // 0.3 in the first colour is a value that does not survive exactly through 8-bit
            // channels, which the checks below rely on.
            mesh.colors = new[] { new Color(0.3f, 0.5f, 0.7f, 1), Color.red, Color.white };
            go.AddComponent<SkinnedMeshRenderer>().sharedMesh = mesh;
            return mesh;
        }
        var shown = MeshOf(new GameObject("shown"));
        var hiddenGo = new GameObject("hidden");
        var hidden = MeshOf(hiddenGo);
        hiddenGo.SetActive(false);
        new GameObject("fix").AddComponent<bugFix>();
        // One frame so bugFix has started before the pause and resume it reacts to.
        Engine.Frame();

        // Pausing and resuming is what triggers the rewrite. No exception may escape it, and
        // vertices and UVs must come back unchanged.
        Engine.Pause(true);
        Engine.Pause(false);
        Assert.Equal(0, Engine.ExceptionCount);
        Assert.Equal(new[] { Vector3.zero, Vector3.up, Vector3.right }, shown.vertices);
        Assert.Equal(new[] { Vector2.zero, Vector2.up, Vector2.right }, shown.uv);
        Assert.NotEqual(0.3f, shown.colors[0].r); // written back through 8-bit colours
        Assert.Equal(0.3f, shown.colors[0].r, 2);
        Assert.Equal(0.3f, hidden.colors[0].r); // an inactive renderer is not found
    }

    [Fact]
    public void ReporterGuiDrawsTheReporterEveryFrame()
    {
        Engine.Reset();
        var go = new GameObject("Reporter");
        var reporter = go.AddComponent<Reporter>();
        go.AddComponent<ReporterGUI>();
        go.AddComponent<LayerBase>();
        Engine.Run(0.5f);
        // Half a second of running must give exactly 30 draws, and no exception may escape a
        // frame.
        Assert.Equal(30, reporter.drawCount);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    // ---- the rules they rest on ----

    [Fact]
    public void UmengJsonParsesReadsLazilyCreatesAndWritesBack()
    {
        // The helper tests below need no engine loop or reset.
        var root = Umeng.JSON.Parse("{\"name\": \"ball\", \"level\": 12, \"skins\": [1, 2, 3], \"vip\": true, \"ad\": null, \"cfg\": {\"rate\": 0.5}}");
        Assert.True(root.IsObject);
        Assert.Equal("ball", root["name"].Value);
        Assert.Equal(12, root["level"].AsInt);
        Assert.Equal(2, root["skins"][1].AsInt);
        Assert.True(root["vip"].AsBool);
        // A JSON null and a missing key both compare equal to null.
        Assert.True(root["ad"] == null && root["missing"] == null);
        Assert.Equal(0.5f, root["cfg"]["rate"].AsFloat);
        // An object can also be indexed by position, in insertion order, so index 0 is "name".
        Assert.Equal("ball", root[0].Value);
        Assert.Equal(6, root.Count);

        var obj = root.AsObject;
        obj["extra"]["depth"] = new Umeng.JSONNumber(3); // a missing key becomes an object once written through
        Assert.Equal(3, root["extra"]["depth"].AsInt);
        // Removing a key returns the removed node, here the JSON null. A second removal of the
        // same key returns null.
        Assert.True(obj.Remove("ad").IsNull);
        Assert.Null(obj.Remove("ad"));
        // Removing by node returns that very node.
        Assert.Same(root["vip"], obj.Remove(root["vip"]));
        obj.Add("", new Umeng.JSONString("kept"));
        // The count traced: 6 keys, plus "extra" makes 7, minus "ad" and "vip" makes 5, plus the
        // empty-key entry makes 6.
        Assert.Equal(6, obj.Count);
        string made = null; // an empty key is given a new unique one
        foreach (KeyValuePair<string, Umeng.JSONNode> entry in obj) if (entry.Value.Value == "kept") made = entry.Key;
        Assert.True(Guid.TryParse(made, out _));
        obj.Remove(made);
        const string text = "{\"name\":\"ball\", \"level\":12, \"skins\":[1, 2, 3], \"cfg\":{\"rate\":0.5}, \"extra\":{\"depth\":3}}";
        // Compact output puts no space after colons but ", " between entries, in insertion order.
        Assert.Equal(text, obj.ToString());
        // The indented form parses back to the same compact text.
        Assert.Equal(text, Umeng.JSON.Parse(obj.ToString("  ")).ToString());
        Assert.Throws<FormatException>(() => Umeng.JSON.Parse("{\"a\":}"));

        var bytes = new MemoryStream();
        new Umeng.JSONObject { ["k"] = new Umeng.JSONBool(true) }.Serialize(new BinaryWriter(bytes));
        var read = new BinaryReader(new MemoryStream(bytes.ToArray()));
        // The binary form is the node type as a byte, then for an object the entry count as an
        // Int32, then each key string followed by its child's type byte.
        Assert.Equal((byte)Umeng.JSONNodeType.Object, read.ReadByte());
        Assert.Equal(1, read.ReadInt32());
        Assert.Equal("k", read.ReadString());
        Assert.Equal((byte)Umeng.JSONNodeType.Boolean, read.ReadByte());
    }

    [Fact]
    public void GameUtilsWritesAndReadsNumbersWithUnits()
    {
        Assert.Equal("999", GameUtils.FloatToUnit(999));
        Assert.Equal("1K", GameUtils.FloatToUnit(1000));
        Assert.Equal("12.3K", GameUtils.FloatToUnit(12345));
        // One decimal is kept by truncation, and a trailing ".0" is dropped, as in "1K", "15M" and
        // "10B".
        Assert.Equal("1.9K", GameUtils.FloatToUnit(1999)); // truncated, not rounded
        Assert.Equal("15M", GameUtils.FloatToUnit(15000000));
        Assert.Equal("10B", GameUtils.FloatToUnit(1e10f));
        Assert.Equal(1500f, GameUtils.UnitToFloat("1.5K"));
        Assert.Equal(1e7f, GameUtils.UnitToFloat("10M"));
        Assert.Equal(250f, GameUtils.UnitToFloat("250"));
        Assert.Equal("12.3K", GameUtils.FloatToUnit(GameUtils.UnitToFloat("12.3K")));
        // Only the upper-case unit letters are recognised, so "12k" throws.
        Assert.ThrowsAny<FormatException>(() => GameUtils.UnitToFloat("12k"));

        // CoinParse leaves 1000 as it is but shortens 1500, so its threshold lies above 1000.
        Assert.Equal("1000", GameUtils.CoinParse(1000));
        Assert.Equal("1.5K", GameUtils.CoinParse(1500));
        Assert.Equal("2.5M", GameUtils.CoinParse(2500000));
        // 25 000 000 gives 2.5 of a 10 000 000 step named Y, a different unit set from
        // FloatToUnit.
        Assert.Equal("2.5Y", GameUtils.CoinParse(25000000));
    }

    [Fact]
    public void GameUtilsSubtractsUnitsAndFormatsTimes()
    {
        var k5 = new Unit { Value = 5, Number = 3, Name = "K" };
        var u300 = new Unit { Value = 300, Number = 0, Name = "" };
        // Number is the power of ten of the unit, so 5 K is 5000. 5000 − 300 = 4700 is written
        // back as "4.7K", and the reverse order gives the negative.
        Assert.Equal("4.7K", GameUtils.UnitSub(k5, u300).ToString());
        Assert.Equal("-4.7K", GameUtils.UnitSub(u300, k5).ToString());
        // 1000 − 999 = 1 drops to the bare unit. 1.3 − 1 = 0.3 prints as "0", so the text of a
        // unitless result keeps no fraction.
        Assert.Equal("1", GameUtils.UnitSub(new Unit { Value = 1, Number = 3, Name = "K" }, new Unit { Value = 999, Number = 0, Name = "" }).ToString());
        Assert.Equal(0, GameUtils.UnitSub(k5, k5).Value);
        Assert.Equal("0", GameUtils.UnitSub(new Unit { Value = 1.3f, Number = 0, Name = "" }, new Unit { Value = 1, Number = 0, Name = "" }).ToString());
        Assert.Equal(1, GameUtils.Compare(k5, u300));

        // Milliseconds become seconds and hundredths: 12345 is 12 s and 34 hundredths, and 5050 is
        // 5 s and 5 hundredths, both zero-padded.
        Assert.Equal("12:34", GameUtils.ParseMillisecond(12345));
        Assert.Equal("05:05", GameUtils.ParseMillisecond(5050));
        // 3725 s is 1 h 2 min 5 s. One form drops the seconds and the other keeps them.
        Assert.Equal("01:02", GameUtils.ParseSecondToHHMM(3725));
        Assert.Equal("01:02:05", GameUtils.ParseSecondToHHMMSS(3725));
        // Rounds up, and a negative input gives 0.
        Assert.Equal(3, GameUtils.HitCountParse(2.1f));
        Assert.Equal(0, GameUtils.HitCountParse(-0.5f));
        Assert.Equal(new[] { 1, -1 }, new[] { GameUtils.GetDir(0), GameUtils.GetDir(1) });
        Assert.Equal(1500, GameUtils.GetTimestamp(new DateTime(1970, 1, 1, 0, 0, 1, 500, DateTimeKind.Utc)));
        // Timestamps are milliseconds since the Unix epoch, so 1 s and 500 ms gives 1500.
        // GetTargetTime counts days and hours from today's local midnight.
        Assert.Equal(DateTime.Today.AddDays(2).AddHours(9), GameUtils.GetTargetTime(2, 9));
    }

    [Fact]
    public void DateUtilComparesDaysAndBuildsTimesOfToday()
    {
        // IsSameDay compares calendar days only, ignoring the time of day.
        var util = Singleton<DateUtil>.Instance;
        Assert.True(util.IsSameDay(new DateTime(2024, 3, 5, 0, 1, 0), new DateTime(2024, 3, 5, 23, 59, 0)));
        Assert.False(util.IsSameDay(new DateTime(2024, 3, 5), new DateTime(2024, 4, 5)));
        Assert.Equal(DateTime.Today.AddHours(13), util.parseDateTimeByHour(13));
        // Hours outside 0..23 are not rejected: -1 gives today's midnight and 24 gives tomorrow's.
        Assert.Equal(DateTime.Today, util.parseDateTimeByHour(-1));
        Assert.Equal(DateTime.Today.AddDays(1), util.parseDateTimeByHour(24));
        // Days are added as calendar days, so the leap day is counted.
        Assert.Equal(new DateTime(2024, 3, 1), util.parseDateTimeByDay(new DateTime(2024, 2, 28), 2));
    }
}
