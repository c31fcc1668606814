// The start's standard-input commands: what a person would do on the screen, and `show` to read it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1] : "";
        switch (parts[0])
        {
            case "click": Click(arg, parts.Length > 2 ? int.Parse(parts[2]) : -1); EngineHost.Step(); break;
            case "type": Type(arg, parts.Length > 2 ? parts[2] : ""); EngineHost.Step(); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); EngineHost.Step(); break;
            case "wait": EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "press": GUILayout.Press(arg + (parts.Length > 2 ? " " + parts[2] : "")); EngineHost.Step(); break;
            case "swipe": Swipe(arg); break;
            case "show": Show(output); break;
            case "pause": EngineHost.Pause(true); break;
            case "resume": EngineHost.Pause(false); break;
            case "quit": EngineHost.Quit(); break;
            default: output.WriteLine("unknown command: " + parts[0]); break;
        }
    }

    /// <summary>Taps the active object of that name, as NGUI's camera would (the last one shown, or the index-th).</summary>
    public static void Click(string name, int index = -1)
    {
        // A tap reaches only what its collider lets it reach: a switched-off collider refuses it.
        List<GameObject> found = FindActive(name).FindAll(go =>
            (go.GetComponent<Collider>() == null || go.GetComponent<Collider>().enabled)
            && (go.GetComponent<Collider2D>() == null || go.GetComponent<Collider2D>().enabled));
        if (found.Count == 0) throw new ArgumentException("no active item named " + name);
        UICamera.Notify(found[index < 0 ? found.Count - 1 : index], "OnClick", null);
        Input.SetMouse(Input.mousePosition, true); // the finger's press, seen by Input in the next frame
    }

    /// <summary>A finger drawn a quarter of the screen left, right, up or down over four frames, as the touch screen reports it.</summary>
    public static void Swipe(string direction)
    {
        Vector2 step = new Vector2(Screen.width, Screen.height) / 16f;
        switch (direction)
        {
            case "left": step = new Vector2(-step.x, 0); break;
            case "right": step = new Vector2(step.x, 0); break;
            case "up": step = new Vector2(0, step.y); break;
            case "down": step = new Vector2(0, -step.y); break;
            default: throw new ArgumentException("swipe left, right, up or down");
        }
        Vector2 at = new Vector2(Screen.width, Screen.height) / 2f;
        for (int i = 0; i <= 4; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : i < 4 ? TouchPhase.Moved : TouchPhase.Ended;
            Input.SetTouches(new Touch { position = at + step * i, deltaPosition = i == 0 ? Vector2.zero : step, phase = phase });
            EngineHost.Step();
        }
    }

    /// <summary>Writes text into a label (an input's text), or into the index-th field of a developer panel (#N).</summary>
    public static void Type(string name, string text)
    {
        if (name.StartsWith("#")) { GUILayout.Fill(int.Parse(name.Substring(1)), text); return; }
        List<GameObject> found = FindActive(name);
        if (found.Count == 0) throw new ArgumentException("no active item named " + name);
        UILabel label = found[found.Count - 1].GetComponentInChildren<UILabel>();
        label.text = text;
    }

    public static List<GameObject> FindActive(string name)
    {
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in EngineHost.RootObjects()) Collect(root.transform, name, found);
        return found;
    }

    static void Collect(Transform t, string name, List<GameObject> found)
    {
        if (!t.gameObject.activeSelf) return;
        if (t.name == name) found.Add(t.gameObject);
        foreach (Transform child in t) Collect(child, name, found);
    }

    /// <summary>Prints the loaded scene and each active named item under "UI Root" with its text, sprite or fill.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        GameObject root = GameObject.Find("UI Root");
        if (root != null) foreach (Transform child in root.transform) ShowItem(child, 1, output);
        if (GUILayout.Drawn.Count > 0) output.WriteLine("panel: " + string.Join(" | ", GUILayout.Drawn));
    }

    static void ShowItem(Transform t, int depth, TextWriter output)
    {
        if (!t.gameObject.activeSelf) return;
        string detail = "";
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UI2DSprite sprite2D = t.GetComponent<UI2DSprite>();
        if (label != null) detail = " \"" + label.text + "\"";
        else if (sprite2D != null) detail = sprite2D.enabled ? " [on]" : " [off]";
        else if (sprite != null) detail = " [" + sprite.spriteName + (sprite.fillAmount < 1f ? " " + sprite.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + "]";
        if (detail.Length > 0 || t.name.Contains("_") || depth == 1)
            output.WriteLine(new string(' ', depth * 2) + t.name + detail);
        foreach (Transform child in t) ShowItem(child, depth + 1, output);
    }
}
