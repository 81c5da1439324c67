// Does Unity's part for "Let's race!": builds the scene "scene", runs its frames at 60 a second
// and passes on the player's commands from standard input. Commands are listed in README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Program {

    public const float FRAME = 1f / 60f;                            // Seconds a frame
    public const float FINISH_X = 50.5f;                            // A car left to the game gets there about 10 seconds after the countdown
    static readonly FieldInfo[] RefsFields = typeof(Refs).GetFields(BindingFlags.Public | BindingFlags.Instance);   // Every reference in Refs

    /// <summary>
    /// Reads commands until standard input ends or the application quits, and prints the screen
    /// only after a command that ran without quitting.
    /// </summary>
    public static void Main() {
        bool quit = false;
        Application.quitting += () => quit = true;
        Load();
        Show();
        string line;
        while(!quit && (line = Console.ReadLine()) != null) {
            if(Run(line) && !quit) {
                Show();
            }
        }
    }

    // Registers the scene and loads it
    public static void Load() {
        SceneManager.Loaders["scene"] = BuildScene;
        SceneManager.LoadScene("scene");
        // One frame runs each new behaviour's Start and a first Update, so the first Show sees a
        // started scene.
        Frames(FRAME);
    }

    /// <summary>
    /// AddComponent calls Awake at once, so GameController is awake before Refs exists and can
    /// reach Refs.obj only from Start on.
    /// </summary>
    static void BuildScene() {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0f, 0f, -10f);
        var cameraMove = camera.gameObject.AddComponent<CameraMove>();
        new GameObject("GameController").AddComponent<GameController>();

        // An object for each reference, and a label for each control indicator and virtual button
        var refs = new GameObject("Refs").AddComponent<Refs>();
        foreach(var field in RefsFields) {
            var gameObject = new GameObject(field.Name);
            // A GameObject field gets the new object itself, and any other field gets a component
            // of its type: VolumeSlider becomes a Slider on the object VolumeSlider.
            var value = field.FieldType == typeof(GameObject) ? gameObject : (object)gameObject.AddComponent(field.FieldType);
            // Only values whose type has a public field Label, such as ControlIndicator and
            // VirtualButton, get a separate label object; for others GetField gives null.
            value.GetType().GetField("Label")?.SetValue(value, new GameObject(field.Name + " label").AddComponent<TextMeshProUGUI>());
            field.SetValue(refs, value);
        }
        // A 60-second clip, so after Play the stub's isPlaying stays true for 60 seconds of game
        // time.
        refs.MusicAudio.clip = new AudioClip("music", 60f);

        new GameObject("InputController").AddComponent<InputController>();
        var audio = new GameObject("AudioController").AddComponent<AudioController>();
        audio.AvailableSounds = new AudioController.Sound[0];
        audio.AudioSourceContainer = audio.transform;

        // Eight cars at y 0 to 7; the fourth, at index 3, is the player's and the camera's target.
        for(int i = 0; i < 8; i++) {
            var car = new GameObject("Car " + (i + 1)).AddComponent<Car>();
            car.sr = car.gameObject.AddComponent<SpriteRenderer>();
            car.transform.position = new Vector3(0f, i, 0f);
            car.IsPlayerCar = i == 3;
            if(car.IsPlayerCar) {
                cameraMove.CameraTarget = car.transform;
            }
        }
        new GameObject("Checkered").AddComponent<Checkered>().transform.position = new Vector3(FINISH_X, 0f, 0f);
    }

    static void Frames(float seconds) {
        // Seconds become a rounded frame count: 0.5 gives 30 frames, 0.001 gives none, and a
        // negative value runs no frame.
        for(int i = Mathf.RoundToInt(seconds / FRAME); i > 0; i--) {
            Engine.RunFrame(FRAME);
        }
    }

    // Runs one command; false when it can't be read
    public static bool Run(string line) {
        // An empty line leaves no words, so words[0] throws IndexOutOfRangeException and ends at
        // the usage message.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch(words[0]) {
                case "click":
                    // click NAME calls GameController's public INPUT_NAME with the remaining words
                    // as strings; an unknown name or wrong argument count gives the usage message.
                    var method = typeof(GameController).GetMethod("INPUT_" + words[1]);
                    var args = words.Skip(2).ToArray<object>();
                    if(method == null || method.GetParameters().Length != args.Length) {
                        throw new FormatException();
                    }
                    method.Invoke(GameController.obj, args);
                    Frames(FRAME);
                    return true;
                case "slider":
                    // A click runs one frame; slider and toggle run none, so their effect shows in
                    // the next Show without time passing.
                    Refs.obj.VolumeSlider.value = Number(words[1]);
                    GameController.obj.INPUT_SetVolume();
                    return true;
                case "toggle":
                    // Any word but on or off throws and gives the usage message.
                    Refs.obj.TouchInputToggle.isOn = words[1] == "on" ? true : words[1] == "off" ? false : throw new FormatException();
                    GameController.obj.INPUT_ToggleTouchInput();
                    return true;
                case "axis":
                    // Both numbers are parsed before Input.Axes is touched, so a bad number leaves
                    // no axis held; axis Horizontal 1 0.5 holds 1 for 30 frames.
                    float value = Number(words[2]), seconds = Number(words[3]);
                    Input.Axes[words[1]] = value;
                    Frames(seconds);
                    Input.Axes.Remove(words[1]);
                    return true;
                case "drag":
                    var joystick = Refs.obj.VirtualJoystickLeft;
                    // X and Y are in joystick radii: with the default Radius of 100, drag 1 0 2
                    // sets the offset to (100, 0), read by Interpret as (1, 0), for 120 frames.
                    var drag = new PointerEventData() { position = new Vector2(joystick.transform.position.x + Number(words[1]) * joystick.Radius, joystick.transform.position.y + Number(words[2]) * joystick.Radius) };
                    float dragSeconds = Number(words[3]);
                    // Numbers are parsed before this check, so a bad number gives the usage
                    // message even while the joystick is hidden.
                    if(!joystick.gameObject.activeSelf) {
                        Console.WriteLine("The touch joystick is hidden: turn touch input on with \"toggle on\"");
                        return false;
                    }
                    joystick.OnDrag(drag);
                    Frames(dragSeconds);
                    joystick.OnPointerUp(drag);
                    return true;
                case "wait":
                    Frames(Number(words[1]));
                    return true;
            }
        } catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException) {
        }
        Console.WriteLine("Can't read \"" + line + "\": commands are click NAME [ARG], slider VALUE, toggle on|off, axis NAME VALUE SECONDS, drag X Y SECONDS, wait SECONDS");
        return false;
    }

    static float Number(string word) {
        // Invariant culture, so a decimal point is read the same under every system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // Prints what the screen shows
    public static void Show() {
        var game = GameController.obj;
        Console.WriteLine("== " + game.GameState + ", countdown " + game.CountDown.ToString("0.0") + ", volume " + game.Volume.ToString("0.00")
            + ", touch joystick " + (Refs.obj.VirtualJoystickLeft.gameObject.activeSelf ? "shown" : "hidden"));
        var refs = RefsFields.Select(field => (field.Name, Value: field.GetValue(Refs.obj))).ToArray();
        // Shown lists active GameObject fields only, and disabled lists Button fields that aren't
        // interactable.
        Console.WriteLine("   shown: " + string.Join(", ", refs.Where(r => r.Value is GameObject o && o.activeSelf).Select(r => r.Name))
            + "; disabled: " + string.Join(", ", refs.Where(r => r.Value is UnityEngine.UI.Button b && !b.interactable).Select(r => r.Name)));
        foreach(var (name, value) in refs) {
            // Only Refs' own text fields are printed, not labels; empty texts are skipped and line
            // breaks become | to keep one line.
            if(value is TextMeshProUGUI text && text.text != "") {
                Console.WriteLine("   " + name + ": " + text.text.Replace("\n", " | "));
            }
        }
        Console.WriteLine("   cars: " + string.Join(" ", game.Cars.Select(c => (c.IsPlayerCar ? "*" : "") + c.transform.position.x.ToString("0.0")))
            + " (*you, position " + game.position + "); finish " + game.Finish.transform.position.x.ToString("0.0")
            + "; camera " + Camera.main.transform.position.x.ToString("0.0"));
    }
}
