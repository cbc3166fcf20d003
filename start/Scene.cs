// What the game's scene would hold, made in code: GameManager with UrlController, MainCanvas, MainGameObjParent
// with the level and its camera, ModelManager's ring shapes, PainterUtil, CallbackHandler and UmengManager.
using System.Collections.Generic;
using System.Reflection;
using jalvoLia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build must run before any host command, because Host reads these two fields: Canvas is the root
/// whose active RectTransform descendants tap, type and show search, and Camera is the rig whose
/// position show prints.
/// </summary>
public static class Scene
{
    public static GameObject Canvas;
    public static GameObject Camera;

    /// <summary>
    /// Sets an instance field by name on the object's runtime type, private or public; a misspelled
    /// name makes GetField return null, so Build stops with an exception here.
    /// </summary>
    static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    public static void Build(Options options)
    {
        // The canvas: Screen Space - Camera at 0.01 world units a pixel.
        Canvas = new GameObject("MainCanvas");
        // The canvas is sized in pixels and then scaled, so a 1080-pixel-wide screen spans 1080 ×
        // 0.01 = 10.8 world units.
        Canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        Canvas.transform.localScale = Vector3.one * 0.01f;
        Canvas.AddComponent<Canvas>();
        Canvas.AddComponent<CanvasScaler>();
        Canvas.AddComponent<UIScreenSet>();

        // MainGameObjParent: the ball's grandparent, at the origin. Inactive until its fields are set.
        var main = new GameObject("MainGameObjParent");
        // Unity defers Awake and OnEnable of components added to an inactive object, so
        // GameLogicControl's start-up runs only on the SetActive(true) below, after every SetField
        // call.
        main.SetActive(false);
        main.AddComponent<InvincibleBeadComponent>();
        var logic = main.AddComponent<GameLogicControl>();

        // The camera rig that GameLogicControl moves, looking at the tower from the front.
        Camera = new GameObject("CameraRoot");
        var cam = new GameObject("Main Camera", typeof(Camera));
        cam.transform.SetParent(Camera.transform, false);
        cam.transform.localPosition = new Vector3(0, 2.5f, -8f);
        cam.transform.localEulerAngles = new Vector3(12, 0, 0);
        // As a child of the camera, the background follows the rig 40 units ahead of the lens; its
        // renderer is what GameLogicControl receives as _bgRenderer.
        var bg = new GameObject("Background", typeof(MeshFilter), typeof(MeshRenderer));
        bg.transform.SetParent(cam.transform, false);
        bg.transform.localPosition = new Vector3(0, 0, 40);
        var bgRenderer = bg.GetComponent<MeshRenderer>();
        bgRenderer.sharedMaterial = new Material(Shader.Find("Unlit/Texture"));

        var scene = new GameObject("Scene");
        scene.transform.SetParent(main.transform, false);
        var official = new GameObject("Official");
        official.transform.SetParent(main.transform, false);
        var dandelion = new GameObject("Dandelion");
        dandelion.transform.SetParent(main.transform, false);

        // The level: rings stand 0.0033 apart in CoreMesh space while the ball steps 0.3, so the root scales by the ratio.
        var levelRoot = new GameObject("LevelRoot");
        levelRoot.transform.SetParent(main.transform, false);
        // 0.3 / 0.0033 ≈ 90.9, so two rings 0.0033 apart in CoreMesh space end up 0.0033 × 90.9 ≈
        // 0.3 world units apart, one ball step.
        levelRoot.transform.localScale = Vector3.one * (0.3f / 0.0033f);
        var coreMesh = new GameObject("CoreMesh");
        coreMesh.transform.SetParent(levelRoot.transform, false);
        var pagoda = coreMesh.AddComponent<PagodaControl>();
        var cylinderCore = new GameObject("CylinderCore");
        cylinderCore.transform.SetParent(levelRoot.transform, false);
        var cylinder = new GameObject("Cylinder", typeof(MeshFilter), typeof(MeshRenderer));
        cylinder.transform.SetParent(cylinderCore.transform, false);
        cylinder.GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        // This second child of CylinderCore is the pole handed to GameLogicControl as CYLINDER,
        // while CylinderCore's transform goes in as CYLINDERCore.
        var dandelionPole = new GameObject("CYLINDER");
        dandelionPole.transform.SetParent(cylinderCore.transform, false);

        var builder = levelRoot.AddComponent<LevelComponentBuilder>();
        builder.CoreMesh = coreMesh;
        builder.PagodaControl = pagoda;
        builder.MObjCylinder = cylinder;
        builder.PassPrefab = Resources.Load<GameObject>("GameObject/Model/FinishLevel");
        builder.SettingList = new List<LevelSettings>();
        builder.SetingsLoopList = new List<LevelSettings>();

        logic.MLevelComponentBuilder = builder;
        // Each string must match a field name declared on GameLogicControl exactly; these fields
        // receive the objects built above.
        SetField(logic, "m_camera", Camera);
        SetField(logic, "SceneGameObject", scene);
        SetField(logic, "_officialParent", official);
        SetField(logic, "_dandelionParent", dandelion);
        SetField(logic, "CYLINDER", dandelionPole);
        SetField(logic, "CYLINDERCore", cylinderCore.transform);
        SetField(logic, "_bgRenderer", bgRenderer);

        var models = new GameObject("ModelManager").AddComponent<ModelManager>();
        models.MList = new List<GameObject>
        {
            Resources.Load<GameObject>("GameObject/Model/Circle_8"),
            Resources.Load<GameObject>("GameObject/Model/Circle_10"),
            Resources.Load<GameObject>("GameObject/Model/Circle_6"),
        };
        new GameObject("PainterUtil").AddComponent<PainterUtil>();
        new GameObject("CallbackHandler").AddComponent<CallbackHandler>();
        new GameObject("UmengManager").AddComponent<UmengManager>();
        // Activated only after ModelManager, PainterUtil, CallbackHandler and UmengManager exist,
        // so start-up code on MainGameObjParent's components runs with them already in the scene.
        main.SetActive(true);

        // GameManager last, as the scene's entry point: its Awake sets up data, SDKs and views.
        var managerObject = new GameObject("GameManager");
        // Kept inactive so GameManager's Awake sees isTest, testState, withOutSDK and controller
        // already set; withOutSDK is true unless --sdk was given.
        managerObject.SetActive(false);
        var manager = managerObject.AddComponent<GameManager>();
        manager.isTest = options.Test;
        manager.testState = options.TestState;
        manager.withOutSDK = !options.Sdk;
        manager.controller = managerObject.AddComponent<UrlController>();
        // Activation runs GameManager's Awake inside Build, before Program's first Engine.Frame.
        managerObject.SetActive(true);
    }
}
