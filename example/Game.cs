using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static System.FormattableString;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the demo scene as a player would: each command line becomes a tap, a button press or a
/// wait of frames, and the screen is then read back as text.
/// </summary>
public class Game
{
    const float FrameTime = 0.02f;
    const float TapTime = 0.1f;
    readonly DemoScene scene = new DemoScene();
    readonly EventSystem events;

    public Game(int seed = 1)
    {
        PlayerLoop.Reset(seed);
        scene.Build();
        events = new GameObject("EventSystem").AddComponent<EventSystem>();
        PlayerLoop.RunFrame(FrameTime);
    }

    public GameObject Find(string path)
    {
        return scene.Find(path);
    }

    /// <summary>
    /// Plays one command and returns what it says, if anything, and then the screen.
    /// </summary>
    public string Run(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string said = words.Length == 0 ? null : Play(words);
        return (said == null ? "" : said + "\n") + Show();
    }

    string Play(string[] words)
    {
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        switch (words[0])
        {
            case "tap" when numbers.Length == 2 && !numbers.Any(float.IsNaN):
                return Tap(numbers[0], numbers[1]);
            case "press" when words.Length <= 3:
                return Press(words[1], words.Length == 3 ? words[2] : "");
            case "hold" when words.Length == 2:
            case "release" when words.Length == 2:
                return Pointer(words[1], words[0] == "hold");
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                Wait(numbers[0]);
                return null;
        }
        return "unknown command '" + string.Join(" ", words) + "': tap X Z, press NAME, hold NAME, release NAME, wait SECONDS, quit";
    }

    /// <summary>
    /// One touch where the ground point (x, 0, z) shows through the main camera, held for 0.1 s as a
    /// finger's tap is; then the finger lifts and one more frame runs.
    /// </summary>
    string Tap(float x, float z)
    {
        Vector3 point = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
        if (point.z <= 0 || point.x < 0 || point.x > UnityEngine.Screen.width || point.y < 0 || point.y > UnityEngine.Screen.height)
        {
            return Invariant($"({x}, {z}) is not on the screen");
        }
        Input.SetTouches(new Vector2(point.x, point.y));
        Wait(TapTime);
        Input.SetTouches();
        PlayerLoop.RunFrame(FrameTime);
        return null;
    }

    /// <summary>
    /// Runs the frames of that many seconds.
    /// </summary>
    void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            PlayerLoop.RunFrame(FrameTime);
        }
    }

    /// <summary>
    /// A click on a shown button calls the methods the scene wires to it, in order, as Button.onClick
    /// would.
    /// </summary>
    string Press(string name, string number)
    {
        GameObject openPanel = DemoScene.Heroes.Select(h => Find("Canvas/" + h + "Panel")).FirstOrDefault(p => p.activeInHierarchy);
        string panel = "Canvas/" + (openPanel == null ? "CarrPanel" : openPanel.name) + "/";
        TutorialVoids tutorial = Find("Canvas/Tutorial").GetComponent<TutorialVoids>();
        string path = null;
        Action<GameObject> click = null;
        switch (name + number)
        {
            case "switch":
                path = "Canvas/SwitchButton";
                click = b => b.GetComponent<SwitchCharButton>().switchMainVoid();
                break;
            case "lock":
                path = "Canvas/LockButton";
                click = b => { b.GetComponent<LockSelecktion>().lockTarget(); tutorial.Lock(); };
                break;
            case "stopfollow":
                path = "Canvas/StopFollowButton";
                click = b => b.GetComponent<StopFollowMainChar>().disableFollowMain();
                break;
            case "ignore":
                path = "Canvas/IgnoreButton";
                click = b => b.GetComponent<IgnoreEnemysButton>().EnemyIgnoring();
                break;
            case "menu":
            case "inventory":
                path = name == "menu" ? "Canvas/MenuButton" : "Canvas/InventoryButton";
                click = b => b.GetComponent<OpenCloseControlls>().openClose();
                break;
            case "close":
                path = panel + "CloseButton";
                click = b => b.GetComponent<CloseInv>().CloseInvVoid();
                break;
            case "drop":
                path = panel + "DropButton";
                click = b => b.GetComponent<InstantiateItemButton>().activateSpawner();
                break;
            case "left":
            case "right":
                path = name == "left" ? "Canvas/RotateLeft" : "Canvas/RotateRight";
                click = b =>
                {
                    if (name == "left") b.GetComponent<CameraRotate>().RotateLeft(); else b.GetComponent<CameraRotate>().RotateRight();
                    b.GetComponent<NotMoveToButton>().dontRunToButton();
                };
                break;
        }
        if (name == "slot" && number.Length == 1 && number[0] >= '0' && number[0] <= '8')
        {
            path = panel + "Slot" + number;
            click = b => { b.GetComponent<ItemSwap>().swap(); b.GetComponent<ItemSwap>().setFuckingTrue(); tutorial.Swap(); };
        }
        if (name == "quick" && (number == "1" || number == "2" || number == "3"))
        {
            path = "Canvas/Quick" + number;
            click = b => { b.GetComponent<QuickbarAction>().Action(); tutorial.Potion(); };
        }
        if (path == null)
        {
            return "there is no button '" + (name + " " + number).Trim() + "': switch, lock, stopfollow, ignore, menu, inventory, close, drop, slot 0-8, quick 1-3, left, right";
        }
        GameObject button = Find(path);
        if (!button.activeInHierarchy)
        {
            return (name + " " + number).Trim() + " is not shown, so it can't be pressed";
        }
        Click(() => click(button));
        return null;
    }

    /// <summary>
    /// Pointer down or up on a rotate button.
    /// </summary>
    string Pointer(string name, bool down)
    {
        GameObject button = new[] { "left", "right", "up", "down" }.Contains(name) ? Find("Canvas/Rotate" + char.ToUpper(name[0]) + name.Substring(1)) : null;
        if (button == null)
        {
            return "there is no rotate button '" + name + "': left, right, up, down";
        }
        CameraRotate rotate = button.GetComponent<CameraRotate>();
        Click(() => { if (down) rotate.OnPointerDown(new PointerEventData()); else rotate.OnPointerUp(new PointerEventData()); });
        return null;
    }

    /// <summary>
    /// The event system delivers the click in its Update, last of the frame; then one frame runs.
    /// </summary>
    void Click(Action click)
    {
        events.click = click;
        PlayerLoop.RunFrame(FrameTime);
        PlayerLoop.RunFrame(FrameTime);
    }

    /// <summary>
    /// The screen as text: time, leader and selection; the units with their health and markers; the
    /// items lying in the world; what the UI canvas shows; the camera and the sounds that are on.
    /// </summary>
    public string Show()
    {
        var screen = new StringBuilder();
        MouseManager mouse = Object.FindObjectsOfType<MouseManager>().FirstOrDefault();
        GameObject leader = Find("Canvas/SwitchButton").GetComponent<SwitchCharButton>().CurrentMain;
        screen.AppendLine(Invariant($"time {Time.time:F2}  leader {Name(leader)}  selected {Name(mouse?.selectedObject)}  enemy {Name(mouse?.selectedEnemy)}"));
        foreach (Transform unit in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null && IsUnit(t.gameObject)))
        {
            Text hp = unit.GetComponentsInChildren<Text>().FirstOrDefault();
            var markers = Enumerable.Range(0, unit.childCount).Select(unit.GetChild)
                                    .Where(c => c.gameObject.activeSelf && c.name != "BarCanvas" && c.name != "AttackCD").Select(c => c.name);
            screen.AppendLine(Invariant($"{unit.name,-10} x {unit.position.x,6:F1} z {unit.position.z,6:F1}  {hp?.text,-13}  {string.Join(" ", markers)}").TrimEnd());
        }
        foreach (ItemHolder item in Object.FindObjectsOfType<ItemHolder>())
        {
            screen.AppendLine(Invariant($"item {item.name} x {item.transform.position.x:F1} z {item.transform.position.z:F1}"));
        }
        ShowLeaves(Find("Canvas").transform, screen);
        Vector3 camera = Camera.main.transform.position;
        string sounds = string.Concat(Object.FindObjectsOfType<AudioSource>().Select(s => " sound " + s.name));
        screen.AppendLine(Invariant($"camera x {camera.x:F1} y {camera.y:F1} z {camera.z:F1}{sounds}"));
        return screen.ToString();
    }

    static bool IsUnit(GameObject go)
    {
        return go.GetComponent<UnitAI>() || go.GetComponent<EnemyAI>() || go.GetComponent<FriendlyNPC_AI>() || go.GetComponent<FollowUnits>();
    }

    static string Name(GameObject go)
    {
        return go == null ? "-" : go.name;
    }

    /// <summary>
    /// Every active object under the canvas with no active children, unless its Image is disabled,
    /// with its text or its sprite's name.
    /// </summary>
    static void ShowLeaves(Transform ui, StringBuilder screen)
    {
        Transform[] shown = Enumerable.Range(0, ui.childCount).Select(ui.GetChild).Where(c => c.gameObject.activeSelf).ToArray();
        foreach (Transform child in shown)
        {
            ShowLeaves(child, screen);
        }
        Image image = ui.GetComponent<Image>();
        Text text = ui.GetComponent<Text>();
        if (shown.Length > 0 || ui.name == "Canvas" || (image != null && !image.enabled))
        {
            return;
        }
        screen.Append("ui ").Append(ui.name);
        if (text != null)
        {
            screen.Append(": ").Append(string.Join(" / ", (text.text ?? "").Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)));
        }
        if (image != null && image.sprite != null)
        {
            screen.Append(" [").Append(image.sprite.name).Append(']');
        }
        screen.AppendLine();
    }
}

/// <summary>
/// The host's event system: the last object in the scene, so a click reaches its button in the
/// Update after the buttons' own, as Unity's event system does. What a listener throws is logged.
/// </summary>
public class EventSystem : MonoBehaviour
{
    public Action click;

    void Update()
    {
        Action pending = click;
        click = null;
        pending?.Invoke();
    }
}
