using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the first scene and runs the frames on typed commands, each followed by at
/// least one frame (60 a second).
/// </summary>
public static class Game
{
    /// <summary>How far a held pointer goes in one frame of a move, in pixels.</summary>
    public const float MoveStep = 3;

    static Vector2 pointer;
    static bool held;

    public static void Boot()
    {
        pointer = Vector2.zero;
        held = false;
        Scenes.Register();
        SceneManager.LoadScene(Utility.MAIN_MENU);
        // The first frame loads the menu, the second starts it.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < Math.Max(1, count) && !Engine.quit; i++) Engine.Frame();
    }

    public static void Run(string line)
    {
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try { Command(words); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Engine.output.WriteLine("cannot read: " + line);
        }
    }

    static void Command(string[] words)
    {
        float Number(int i) { return float.Parse(words[i], CultureInfo.InvariantCulture); }
        switch (words[0])
        {
            case "click": Click(words[1]); break;
            case "key": Input.PressKey(Enum.Parse<KeyCode>(words[1], true)); break;
            case "down": Pointer(Number(1), Number(2), true); break;
            case "up": Pointer(pointer.x, pointer.y, false); break;
            case "move": Move(new Vector2(Number(1), Number(2))); return;
            case "tap":
                Pointer(Number(1), Number(2), true);
                Engine.Frame();
                Pointer(pointer.x, pointer.y, false);
                break;
            case "wait": Frames((int)Math.Round(Number(1) * 60)); return;
            case "send": Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            case "show": Show(); break;
            case "quit": Engine.quit = true; return;
            default:
                Engine.output.WriteLine("commands: click NAME | key NAME | down X Y | move X Y | up | tap X Y | wait SECONDS | send OBJECT METHOD [ARG] | show | quit");
                return;
        }
        Engine.Frame();
    }

    static void Pointer(float x, float y, bool button)
    {
        pointer = new Vector2(x, y);
        held = button;
        Input.SetMouse(x, y, button);
    }

    /// <summary>Moves the held pointer to the target a few pixels a frame.</summary>
    static void Move(Vector2 target)
    {
        do
        {
            var next = Vector2.MoveTowards(pointer, target, MoveStep);
            Pointer(next.x, next.y, held);
            Engine.Frame();
        } while (Vector2.Distance(pointer, target) > 0 && !Engine.quit);
    }

    /// <summary>Clicks the named button as the EventSystem would: only an active, interactable one, and
    /// only while an EventSystem is on. Of several, the last made (the scene on top) is taken.</summary>
    static void Click(string name)
    {
        var buttons = UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.name == name).ToArray();
        if (EventSystem.current == null) Engine.output.WriteLine("no input: there is no active EventSystem");
        else if (buttons.Length == 0) Engine.output.WriteLine("no active button " + name);
        else if (!buttons.Any(b => b.interactable)) Engine.output.WriteLine(name + " is not interactable");
        else buttons.Last(b => b.interactable).onClick.Invoke();
    }

    static void Send(string objectName, string method, string argument)
    {
        var target = GameObject.Find(objectName);
        if (target == null) Engine.output.WriteLine("no active object " + objectName);
        else Engine.Guard(() => target.SendMessage(method, argument));
    }

    /// <summary>The loaded scenes, then every active Text and every active Button.</summary>
    public static void Show()
    {
        var scenes = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
        Engine.output.WriteLine("scenes: " + string.Join(", ", scenes));
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>()) Engine.output.WriteLine(text.name + ": " + text.text);
        foreach (var button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            var sprite = button.image != null && button.image.sprite != null ? button.image.sprite.name : "";
            Engine.output.WriteLine("Button " + button.name + " [" + sprite + "] " + (button.interactable ? "interactable" : "not interactable"));
        }
    }
}
