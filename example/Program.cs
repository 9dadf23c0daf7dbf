// The host: does Unity's part for the game in src/. It builds the boot scene, answers scene loads
// with the scenes of Scenes.cs, reads the player's input lines, runs frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Live2D.Cubism.Core;
using Live2D.Cubism.Framework.Expression;
using Live2D.Cubism.Framework.Motion;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public const float Frame = 1f / 60f;

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Boot();
        Console.WriteLine(Screen());
        string line;
        while (!Engine.QuitAsked && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Handle(line);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// The engine's start: the boot scene, then frames until nothing is pending.
    /// </summary>
    public static void Boot()
    {
        Scenes.Install();
        Settle();
    }

    /// <summary>
    /// Runs frames until nothing is pending, at most 30 seconds of game time.
    /// </summary>
    public static void Settle()
    {
        for (float time = 0f; time < 30f && (Engine.Pending || time == 0f); time += Frame)
        {
            Engine.Step(Frame);
        }
    }

    public static void Wait(float seconds)
    {
        for (float time = 0f; time < seconds; time += Frame)
        {
            Engine.Step(Frame);
        }
    }

    /// <summary>
    /// One input line, then frames until nothing is pending; returns false when the line was not
    /// understood or could not act.
    /// </summary>
    public static bool Handle(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        bool done = true;
        try
        {
            switch (words[0])
            {
                case "click":
                    done = Click(arg);
                    break;
                case "hover":
                    done = Send<IPointerEnterHandler>(arg, h => h.OnPointerEnter(new PointerEventData()));
                    break;
                case "select":
                    done = Send<ISelectHandler>(arg, h => h.OnSelect(new BaseEventData()));
                    break;
                case "slider":
                    string[] slider = arg.Split(' ');
                    done = Send<Slider>(slider[0], s => s.value = float.Parse(slider[1], CultureInfo.InvariantCulture));
                    break;
                case "toggle":
                    string[] toggle = arg.Split(' ');
                    done = Send<Toggle>(toggle[0], t => t.isOn = toggle[1] == "on");
                    break;
                case "key":
                    Engine.Press(Enum.Parse<KeyCode>(arg));
                    break;
                case "event":
                    done = Send<Live2DMotionEventReceiver>(Object.FindObjectsOfType<Live2DMotionEventReceiver>().FirstOrDefault()?.name ?? "", r => r.UserDataEventListener(arg));
                    break;
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.WriteLine("Unknown input : " + line);
                    return false;
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }

        Settle();
        return done;
    }

    /// <summary>
    /// A click as the event system would deliver it: the button must be active and interactable,
    /// no canvas group above it may block it, and the fade overlay must not be catching input.
    /// </summary>
    private static bool Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        bool blocked = button == null || !button.interactable
            || Parents<CanvasGroup>(button.transform).Any(g => !g.interactable || !g.blocksRaycasts)
            || GameObject.Find("FadeOverlay")?.GetComponent<Image>().raycastTarget == true;
        if (blocked)
        {
            Console.WriteLine($"No clickable button : {name}");
            return false;
        }

        button.onClick.Invoke();
        return true;
    }

    private static T[] Parents<T>(Transform transform)
    {
        var found = new System.Collections.Generic.List<T>();
        for (Transform t = transform; t != null; t = t.parent)
        {
            found.AddRange(t.gameObject.GetComponents<T>());
        }

        return found.ToArray();
    }

    private static bool Send<T>(string name, Action<T> action)
    {
        T[] targets = GameObject.Find(name)?.GetComponents<T>() ?? new T[0];
        if (targets.Length == 0)
        {
            Console.WriteLine($"Nothing to take that input : {name}");
            return false;
        }

        foreach (T target in targets)
        {
            action(target);
        }

        return true;
    }

    /// <summary>
    /// What the player sees and hears: active texts, playing audio, the model, cameras and the fade.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder("----\n");
        foreach (TMP_Text text in Object.FindObjectsOfType<TMP_Text>().Where(t => t.text.Length > 0))
        {
            screen.AppendLine($"{text.name}: {text.text}");
        }

        string buttons = string.Join(", ", Object.FindObjectsOfType<Button>().Where(b => b.interactable).Select(b => b.name));
        screen.AppendLine($"[buttons] {buttons}");
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            foreach (var (clip, volume) in source.Playing)
            {
                screen.AppendLine($"[audio] {source.name}: {clip.name} volume {volume:0.00}");
            }
        }

        foreach (CubismModel model in Object.FindObjectsOfType<CubismModel>())
        {
            var view = GameObject.Find("ModelView")?.GetComponent<RawImage>();
            string parameters = string.Join(", ", model.Parameters.Select(p => $"{p.Id}={p.Value:0.##}"));
            screen.AppendLine($"[model] {model.name} expression {model.GetComponent<CubismExpressionController>().CurrentExpressionIndex}"
                + $" motion {model.GetComponent<CubismMotionController>().LastClip?.name ?? "-"} {parameters}{(view != null && !view.enabled ? " hidden" : "")}");
        }

        foreach (Camera camera in Object.FindObjectsOfType<Camera>())
        {
            screen.AppendLine($"[camera] {camera.name} {camera.transform.position} size {camera.orthographicSize:0.00}");
        }

        Image fade = GameObject.Find("FadeOverlay")?.GetComponent<Image>();
        if (fade != null)
        {
            screen.AppendLine($"[fade] {fade.color.a:0.00}");
        }

        return screen.ToString();
    }
}
