// The scenes' saved contents, built in code: build index 0 = LogoScene, 1 = MainScene (2.. DevScenes). Objects are made
// inactive, given their components and inspector fields, then activated, so Awake sees the fields set.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static readonly string[] names = { "LogoScene", "MainScene", "ServerTest", "BezierTest", "Opening" };
    static readonly List<GameObject> pending = new List<GameObject>();

    public static void Register()
    {
        EngineHost.RegisterScene(0, names[0], BuildLogoScene);
        EngineHost.RegisterScene(1, names[1], BuildMainScene);
        RegisterDevScenes();
    }

    public static int IndexOf(string name)
    {
        int i = Array.IndexOf(names, name);
        if (i < 0) throw new ArgumentException("no scene named " + name);
        return i;
    }

    /// <summary>A new object under parent (a root where null), inactive until Activate.</summary>
    public static GameObject Make(string name, GameObject parent = null, int layer = 0)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        if (parent == null) { go.SetActive(false); pending.Add(go); }
        else go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>Activates the roots made since the last call, in the order they were made.</summary>
    public static void Activate()
    {
        foreach (GameObject go in pending) go.SetActive(true);
        pending.Clear();
    }

    static void BuildLogoScene()
    {
        GameObject uiRoot = Make("UI Root", null, 15);
        uiRoot.AddComponent<UIRoot>();
        Make("Camera", uiRoot, 15).AddComponent<Camera>().gameObject.AddComponent<UICamera>();
        LogoScene logo = Make("LogoScene", uiRoot, 15).AddComponent<LogoScene>();
        logo.galnovia = Make("Sprite_Galnovia", uiRoot, 15).AddComponent<UI2DSprite>();
        logo.hema = Make("Sprite_Hema", uiRoot, 15).AddComponent<UI2DSprite>();
        logo.galdavel = Make("Sprite_Galdavel", uiRoot, 15).AddComponent<UI2DSprite>();
        logo.loadingText = Make("Label_Loading", uiRoot, 15).AddComponent<UILabel>();
        logo.loadingText.gameObject.SetActive(false);
        Activate();
    }
}
