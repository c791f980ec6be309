/*
 * Builds scene content from code for the scene factories. Node makes a named GameObject, and every
 * other helper starts from it and adds one component. Image gives each piece a blank sprite named
 * after it, and Button puts a Button on such an Image and wires its click to a target's method by
 * name. Clip and Sprites make placeholder assets without any scene object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the editor does when a scene is made: objects, UI pieces and buttons wired to their handlers.
/// Art is a blank placeholder named after the piece.
/// </summary>
public static class Build
{
    public static GameObject Node(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // worldPositionStays is false, so the local position stays at zero under the parent and
        // callers can set localPosition directly.
        if (parent != null) go.transform.SetParent(parent, false);
        // Every helper passes active here, so components are later added to an object that may
        // already be inactive.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Node(name, parent, active).AddComponent<T>();
    }

    public static RectTransform Panel(string name, Transform parent = null, bool active = true)
    {
        return Add<RectTransform>(name, parent, active);
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, bool active = true)
    {
        var image = Add<Image>(name, parent, active);
        // Game.Show prints this sprite name in brackets beside each button.
        image.sprite = new Sprite(name);
        return image;
    }

    public static Button Button(string name, Transform parent, Object target, string method, object argument = null, bool active = true)
    {
        var button = Image(name, parent, active).gameObject.AddComponent<Button>();
        // With a null target the button has no listener, and the caller wires it afterwards, as
        // GameScene does for tool buttons.
        if (target != null) button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    public static AudioClip Clip(string name, float seconds)
    {
        // The clip is mono at 44100 samples a second, so 0.5 seconds gives 22050 samples; the cast
        // truncates any fraction.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static Sprite[] Sprites(params string[] names)
    {
        return System.Array.ConvertAll(names, n => new Sprite(n));
    }
}
