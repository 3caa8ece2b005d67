// The start: it does the engine's part. It builds the scenes (Scenes.cs), loads the first one of the
// game named on the command line and plays it on the commands read from standard input, one a line.
// Game time runs only in `wait`; the other commands act on the frames that follow.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Game time that one frame advances, in seconds. `wait 1` runs Math.Round(1 / 0.02) = 50
    /// frames, and `wait 0.01` gives 0.5, which Math.Round rounds to even, 0, so it runs no frame
    /// at all.
    /// </summary>
    const float Step = 0.02f;
    /// <summary>
    /// Index 0 holds the actions for the next frame. Frame removes that list, so every later list
    /// moves one frame closer. Each action is flagged as input (run before the frame) or as a
    /// message (run inside it).
    /// </summary>
    static readonly List<List<(bool input, Action act)>> pending = new List<List<(bool, Action)>>();
    /// <summary>
    /// Objects pressed by `hold`, keyed by the command's argument. This lets `release` send
    /// OnMouseUp to the same object even after it stops matching that name.
    /// </summary>
    static readonly Dictionary<string, GameObject> held = new Dictionary<string, GameObject>();

    public static int Main(string[] args)
    {
        if (args.Length != 1 || (args[0] != "racer" && args[0] != "runner"))
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- racer|runner < commands");
            // A missing or unknown game name ends with exit code 2 before any scene is built.
            return 2;
        }
        Start(args[0]);
        // Commands run until standard input ends or until Engine.quit is set; any lines still
        // unread after that are ignored.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;) Run(line);
        return 0;
    }

    // Starts a game afresh: input, screen and the saved preferences are read anew.
    public static void Start(string game, int? seed = null)
    {
        // Everything left from an earlier run is cleared here, so Start can be called again for a
        // fresh game.
        Engine.quit = false;
        pending.Clear();
        held.Clear();
        Input.Reset();
        // The 1280x720 resolution is the layout that the scene rectangles and the `tap` y-flip
        // assume.
        Screen.SetResolution(1280, 720, false);
        PlayerPrefs.Reload();
        // Without a seed the random generator is left as it was, so runs are only repeatable when
        // a seed is given.
        if (seed != null) UnityEngine.Random.generator = new System.Random(seed.Value);
        // Registration must come before LoadScene, since the scene index below refers to the order
        // in Scenes.Register: 0 is Preloader and 2 is Splash.
        Scenes.Register();
        Engine.LoadScene(game == "racer" ? 0 : 2);
    }

    public static void Run(string line)
    {
        // Everything after '#' is a comment, and runs of spaces are collapsed. "wait 1  # go"
        // becomes ["wait", "1"], and a comment-only line becomes empty and is skipped.
        string[] w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The argument is "" when absent. Readable has already checked the lengths of the commands
        // that need one.
        string arg = w.Length > 1 ? w[1] : "";
        if (!Readable(w))
        {
            Engine.Print("bad command: " + line.Trim());
            return;
        }
        switch (w[0])
        {
            case "wait":
                // The loop stops early if a frame sets Engine.quit, so no frames run after the
                // game quits.
                for (int i = (int)Math.Round(Number(arg) / Step); i > 0 && !Engine.quit; i--) Frame();
                break;
            case "key":
                // The key stays held across every later frame until a matching `release`.
                Input.held.Add(Key(arg));
                break;
            // The guard is tried first: a KeyCode name releases a key, and any other argument
            // falls through to the object-release case below.
            case "release" when Enum.TryParse(arg, out KeyCode key):
                Input.held.Remove(key);
                break;
            case "release":
                // A name that was never held gives null, and Message ignores null. The entry stays
                // in `held` afterwards.
                At(0, false, () => Message(held.GetValueOrDefault(arg), "OnMouseUp"));
                break;
            case "press":
                Input.held.Add(Key(arg));
                // The key is down for the next frame only; it is removed before the frame after
                // that.
                At(1, true, () => Input.held.Remove(Key(arg)));
                break;
            case "click":
                // Both lambdas share `target`, so OnMouseUp goes to the object found at mouse-down
                // time. If Find failed, both sends are skipped.
                GameObject target = null;
                At(0, false, () => Message(target = Find(arg), "OnMouseDown"));
                At(1, false, () => Message(target, "OnMouseUp"));
                break;
            case "hold":
                // The found object is stored even when it is null, and a later `release` of that
                // name then sends nothing.
                At(0, false, () => Message(held[arg] = Find(arg), "OnMouseDown"));
                break;
            case "tap":
                At(0, true, () =>
                {
                    // Screen y counts from the bottom, so the command's top-based y is flipped.
                    // `tap 100 50` at height 720 puts the mouse at (100, 670).
                    Input.mousePosition = new Vector3(Number(arg), Screen.height - Number(w[2]), 0);
                    Input.held.Add(KeyCode.Mouse0);
                });
                At(1, true, () => Input.held.Remove(KeyCode.Mouse0));
                break;
            case "mouse":
                // Unlike `tap`, this button state persists until the opposite `mouse` command.
                if (arg == "down") Input.held.Add(KeyCode.Mouse0);
                else Input.held.Remove(KeyCode.Mouse0);
                break;
            case "tilt":
                // Only x is set, and it keeps its value until the next `tilt`.
                Input.acceleration = new Vector3(Number(arg), 0, 0);
                break;
            case "swipe":
                // The swipe starts at the screen centre and moves 20 pixels: to y 380 for up, 340
                // for down.
                var from = new Vector2(640, 360);
                var to = new Vector2(640, arg == "up" ? 380 : 340);
                At(0, true, () => Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = from } });
                At(1, true, () => Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = to } });
                At(2, true, () => Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = to } });
                // The fourth frame clears the touches, so the swipe does not repeat.
                At(3, true, () => Input.touches = new Touch[0]);
                break;
            case "touch":
                // The object is looked up when the frame runs, not when the command is read.
                At(0, false, () => Contact(Find(arg), w[2]));
                break;
            case "unseen":
                At(0, false, () => Message(Find(arg), "OnBecameInvisible"));
                break;
            case "show":
                Show();
                break;
            case "prefs":
                // This lists the values PlayerPrefs holds at this moment, including ones set
                // during play.
                foreach (var entry in PlayerPrefs.Values) Engine.Print(entry.Key + " = " + entry.Value);
                break;
            default:
                Engine.Print("unknown command: " + line.Trim());
                break;
        }
    }

    // Whether a known command has the arguments it reads; unknown ones are told apart later.
    static bool Readable(string[] w) => w[0] switch
    {
        "wait" or "tilt" => w.Length > 1 && IsNumber(w[1]),
        "key" or "press" => w.Length > 1 && Enum.IsDefined(typeof(KeyCode), w[1]),
        "tap" => w.Length > 2 && IsNumber(w[1]) && IsNumber(w[2]),
        "mouse" => w.Length > 1 && (w[1] == "down" || w[1] == "up"),
        "swipe" => w.Length > 1 && (w[1] == "up" || w[1] == "down"),
        "touch" => w.Length > 2,
        "release" or "click" or "hold" or "unseen" => w.Length > 1,
        _ => true,
    };

    /// <summary>
    /// Invariant culture keeps "0.5" valid whatever the machine locale. NumberStyles.Float also
    /// accepts a sign and an exponent.
    /// </summary>
    static bool IsNumber(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    /// <summary>
    /// This throws on an unknown name, so callers use it only after Readable has checked the name
    /// with Enum.IsDefined.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

    // Queues an action for the frame `offset` frames after the next one: input before the frame,
    // messages after its FixedUpdate, where Unity sends physics and mouse events.
    static void At(int offset, bool input, Action act)
    {
        while (pending.Count <= offset) pending.Add(new List<(bool, Action)>());
        // `press` queues at offset 1, which grows `pending` to two lists if it was shorter.
        pending[offset].Add((input, act));
    }

    static void Frame()
    {
        // With nothing queued, an empty list is used so the frame still advances.
        var acts = pending.Count > 0 ? pending[0] : new List<(bool input, Action act)>();
        if (pending.Count > 0) pending.RemoveAt(0);
        // Input actions run before Engine.Step, so the frame's scripts see the new input state.
        foreach (var a in acts.Where(a => a.input)) a.act();
        // ToList takes the message actions in the order they were queued and runs them inside the
        // step's callback.
        Engine.Step(Step, () => acts.Where(a => !a.input).ToList().ForEach(a => a.act()));
    }

    /// <summary>
    /// Either the name or the tag may match. Inactive objects, or those under an inactive parent,
    /// never match.
    /// </summary>
    static bool Matches(GameObject g, string name) => g.activeInHierarchy && (g.name == name || g.tag == name);

    static GameObject Find(string name)
    {
        // When several objects match, the first in Engine.objects wins.
        GameObject found = Engine.objects.FirstOrDefault(g => Matches(g, name));
        // The miss is only reported. Callers get null and skip their send.
        if (found == null) Engine.Print("no active object " + name);
        return found;
    }

    static void Message(GameObject target, string message)
    {
        // Plain messages carry no argument.
        if (target != null) Engine.Send(target, message, null);
    }

    // Two objects meet: a trigger side gets OnTriggerEnter with the other's collider, and a
    // CharacterController meeting a solid collider gets OnControllerColliderHit.
    static void Contact(GameObject a, string nameB)
    {
        // Among the other matching objects, the nearest to `a` is chosen. OrderBy is stable, so an
        // equal distance keeps the earlier object. A missing `a` ends up as the "nothing to touch"
        // case.
        GameObject b = a == null ? null : Engine.objects.Where(g => g != a && Matches(g, nameB))
            .OrderBy(g => Vector3.Distance(g.transform.position, a.transform.position)).FirstOrDefault();
        if (b == null)
        {
            Engine.Print("nothing to touch: " + nameB);
            return;
        }
        Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
        // A trigger on either side means both get OnTriggerEnter, and no controller hit is sent.
        if (ca.isTrigger || cb.isTrigger)
        {
            Engine.Send(a, "OnTriggerEnter", cb);
            Engine.Send(b, "OnTriggerEnter", ca);
            return;
        }
        // Only a CharacterController side gets the hit. Two plain colliders produce no message.
        if (ca is CharacterController) Engine.Send(a, "OnControllerColliderHit", new ControllerColliderHit { collider = cb });
        if (cb is CharacterController) Engine.Send(b, "OnControllerColliderHit", new ControllerColliderHit { collider = ca });
    }

    // What a person would see: objects with a renderer, text or GUI texture, the GUI boxes drawn
    // last frame, then the player's position.
    static void Show()
    {
        foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
        {
            var parts = new List<string>();
            MeshRenderer mesh = g.GetComponent<MeshRenderer>();
            TextMesh label = g.GetComponent<TextMesh>();
            GUITexture picture = g.GetComponent<GUITexture>();
            GUIText guiText = g.GetComponent<GUIText>();
            UnityEngine.UI.Text text = g.GetComponent<UnityEngine.UI.Text>();
            if (mesh != null)
                parts.Add("texture " + mesh.material.mainTexture?.name + Alpha(mesh.material.color)
                    + (mesh.material.mainTextureOffset.y != 0 ? " offset " + mesh.material.mainTextureOffset : ""));
            if (label != null) parts.Add("\"" + label.text + "\"");
            if (picture != null && picture.enabled) parts.Add("gui texture " + picture.texture?.name + " " + picture.pixelInset + Alpha(picture.color));
            if (guiText != null && guiText.enabled) parts.Add("gui text \"" + guiText.text + "\"");
            if (text != null && text.enabled) parts.Add("text \"" + text.text + "\"");
            // Objects with nothing visible are skipped, so lights and animators are listed only on
            // objects already shown.
            if (parts.Count == 0) continue;
            Light light = g.GetComponent<Light>();
            Animator animator = g.GetComponent<Animator>();
            if (light != null) parts.Add(light.enabled ? "light on" : "light off");
            if (animator != null && animator.state != "") parts.Add("animation " + animator.state);
            // Only world objects (mesh or text) get a position. GUI elements are placed by their
            // pixel inset instead.
            if (mesh != null || label != null) parts.Add("at " + g.transform.position);
            Engine.Print(g.name + ": " + string.Join(", ", parts));
        }
        // Boxes are listed after the objects, then the player.
        foreach (var box in Engine.boxes) Engine.Print("box " + box.style.name + " " + box.rect);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null) Engine.Print("player at " + player.transform.position);
    }

    /// <summary>
    /// Full opacity is left out. Alpha 0.5 prints as " alpha 0.50".
    /// </summary>
    static string Alpha(Color color) => color.a == 1 ? "" : " alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture);
}
