using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Central game state: UI screens, volume, race position and the win/lose check. Other scripts
/// reach it through obj.
/// </summary>
public class GameController : MonoBehaviour {

    // --- Static variables --- //
    public static GameController obj;                                                               // Static reference

    public const string TITLE = "Let's race!";                                                      // Set title name
    public const string INSTRUCTIONS = "It's a race. Try to get to the finish line ahead of everyone else.";// Set instructions
    public const string AUTHOR = "Jamie Rowan";                                                     // Author name to display in credits
    public const string DATE = "15 April 2017";                                                     // Date to display in credits
    public const string JAM = "1 hour game jam 103";                                                // Jam name
    public const string THEME = "10 seconds";                                                       // Theme name
    public const string CREDITS = @"<b>Game Developer</b>
Jamie Rowan

<b>One Hour Game Jam Theme Song</b>
Rivetbeat, Tumblewick

<b>One Hour Game Jam Logo</b>
Rivetbeat

";
    // --- Variables --- //
    public List<UIColor> UIColors = new List<UIColor>() {
        new UIColor(ColorCategory.BACKGROUND, Color.blue),
        new UIColor(ColorCategory.BUTTON, Color.blue),
        new UIColor(ColorCategory.PANEL, Color.black),
        new UIColor(ColorCategory.TEXT, Color.white),
        new UIColor(ColorCategory.TEXT_HIGHLIGHT, Color.yellow),
        new UIColor(ColorCategory.DANGER, Color.red),
        new UIColor(ColorCategory.WARNING, Color.yellow),
        new UIColor(ColorCategory.INFO, Color.cyan),
        new UIColor(ColorCategory.SUCCESS, Color.green),
    };
    /// <summary>
    /// Empty by default, so the screenshot and resize steps in Update do nothing.
    /// </summary>
    public List<Vector2> ScreenshotResolutions = new List<Vector2>() {
    };
    public int LastScreenshotCapturedIndex = 0, LastScreenResizeIndex = 0;                          // Which resolution was last captured in screenshot

    /// <summary>
    /// Race position, where 1 means leading. It is recomputed every frame while playing.
    /// </summary>
    public int position = 8;
    public Car PlayerCar;
    public List<Car> Cars;
    public Checkered Finish;
    /// <summary>
    /// Seconds before cars may move. Car.Update waits while this is above 0.
    /// </summary>
    public float CountDown = 5;
    [Header("Variables")]
    public GameStates GameState;                                                                    // Is game in instructions, playing, paused or over state
    public bool SkipInstructionsInEditor = true;                                                    // Skip instructions when running in editor
    public bool UsesScore;                                                                          // Does the game have score
    public float Score;                                                                             // Score
    public string ScoreFormat = "0";                                                                // Score format
    private float _volume = 1f;                                                                     // Volume
    /// <summary>
    /// Setting Volume pushes the value onto every AudioSource found in the scene, including pooled
    /// and music sources.
    /// </summary>
    public float Volume {
        get {
            return _volume;
        } set {
            _volume = value;

            // Set volume to all audio sources
            var allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach(var audio in allAudioSources) {
                audio.volume = _volume;
            }
        }
    }

    // --- Core methods --- //

    // Use this for initialization
    void Awake() {
        // Make sure timescale is normal speed
        Time.timeScale = 1f;

        // Set state to instructions
        GameState = GameStates.INSTRUCTIONS;

        // Set up static reference
        obj = this;

        // Created in Awake so Car.Start, which adds to it, always finds a list.
        Cars = new List<Car>();
    }

    void Start() {

        Refs.obj.GameStartFader.gameObject.SetActive(true);

        // Set credits text
        Refs.obj.CreditsText.text = "This game was made by " + AUTHOR + "\n" + DATE + " for " + JAM + ". Theme \"" + THEME +"\"";

        // Set title
        Refs.obj.TitleText.text = TITLE;

        // Set instructions
        Refs.obj.InstructionsText.text = INSTRUCTIONS;

        // Load settings
        Volume = PlayerPrefs.GetFloat("Volume", 1f);
        Refs.obj.VolumeSlider.value = Volume;

        // Set up colors
        Camera.main.backgroundColor = GetCategoryColor(ColorCategory.BACKGROUND);

        // Validate
        Validate();

        // The credits rect is then resized to the text's preferred height so the whole text fits.
        Refs.obj.FullCreditsText.text = GameController.CREDITS;

        // Adjust rect height
        Refs.obj.FullCreditsRT.sizeDelta = new Vector2(Refs.obj.FullCreditsRT.rect.width, Refs.obj.FullCreditsText.preferredHeight);

        // Open instructions by default
        CloseAllHelpPanels();
        // The game opens on the instructions panel, matching the INSTRUCTIONS state set in Awake.
        OpenHelpPanel("INSTRUCTIONS");

        // Update UI
        UpdateUI();
    }

    /// <summary>
    /// Only logs a reminder when no music clip is set. Startup continues either way.
    /// </summary>
    public void Validate() {
        if(Refs.obj.MusicAudio.clip == null) {
            Debug.Log("Select Music");
            return;
        }
    }

    void Update() {

        // Capture screenshots in all different resolutions and one resolution per frame
        if(LastScreenshotCapturedIndex < ScreenshotResolutions.Count) {
            // Captures before resizing, so each shot uses the size requested on an earlier frame
            // and the first uses the starting size. File names come from the current Screen size,
            // not from the list.
            int screenWidth = Screen.width;
            int screenHeight = Screen.height;
            Application.CaptureScreenshot("screenshot_" + screenWidth + "x" + screenHeight + ".png");
            LastScreenshotCapturedIndex++;
        }

        if(LastScreenResizeIndex < ScreenshotResolutions.Count) {
            int w = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].x);
            int h = Mathf.RoundToInt(ScreenshotResolutions[LastScreenResizeIndex].y);
            Screen.SetResolution(w, h, fullscreen: false);
            LastScreenResizeIndex++;
        }

        // Do all this when in playing state
        if(GameState != GameStates.PLAYING) {
            return;
        }


        // Position is 1 plus the number of other cars further along x. For example, two cars ahead
        // gives 3. This needs PlayerCar and Finish already registered by their Start methods.
        float x = PlayerCar.transform.position.x;
        position = 1;
        foreach(var car in Cars) {
            if(car.IsPlayerCar) continue;

            if(car.transform.position.x > x) {
                position++;
            }
        }

        // Player finished the race
        if(PlayerCar.transform.position.x > Finish.transform.position.x) {

            // Win and GameOver leave the PLAYING state, so the early return above stops this check
            // from running again.
            if(position == 1) {
                Win();
            } else {
                GameOver();
            }           
        }

        // Only decremented while PLAYING. It is never clamped and keeps falling below zero, since
        // Car only tests > 0.
        CountDown -= Time.deltaTime;
    }

    // Change game state to paused
    public void PauseGame() {
        // Set game state to paused
        GameState = GameStates.PAUSED;

        // Pause game
        Time.timeScale = 0;

        // A time scale of 0 makes deltaTime 0, which freezes car movement and the countdown.
        UpdateUI();
    }

    // Resume game
    public void UnpauseGame() {
        // Set game state to playing
        GameState = GameStates.PLAYING;

        // Resume game
        Time.timeScale = 1;

        UpdateUI();
    }

    // INPUT - Pause game
    public void INPUT_PauseGame() {
        PauseGame();
    }

    // INPUT - Unpause game
    public void INPUT_UnpauseGame() {
        UnpauseGame();
    }

    // INPUT - Open twitter page in default browser
    public void INPUT_OpenTwitter() {
        Application.OpenURL("https://twitter.com/ExampleStudioGames");
    }

    // INPUT - Open developer site in default browser
    public void INPUT_OpenRenvaVel() {
        Application.OpenURL("http://studio.example/");
    }

    // INPUT - Open game jam site
    public void INPUT_OpenJam() {
        Application.OpenURL("http://onehourgamejam.com/");
    }

    // INPUT - Open instructions
    public void INPUT_OpenInstructions() {
        // Pause game
        GameState = GameStates.INSTRUCTIONS;

        // Open instructions by default
        CloseAllHelpPanels();
        OpenHelpPanel("INSTRUCTIONS");

        // The INSTRUCTIONS state halts cars and race checks through their state tests. The time
        // scale is left unchanged.
        UpdateUI();
    }

    // INPUT - Close instructions
    public void INPUT_CloseInstructions() {
        // Resume game
        GameState = GameStates.PLAYING;

        // Sets PLAYING directly, so closing the first instructions screen is what starts the race.
        UpdateUI();
    }

    // INPUT - Set volume
    public void INPUT_SetVolume() {
        Volume = Refs.obj.VolumeSlider.value;

        // Stored under the same "Volume" key that Start reads on the next launch.
        PlayerPrefs.SetFloat("Volume", Volume);
    }

    // INPUT - Restart
    public void INPUT_Restart() {
        // Reloading rebuilds the scene. Awake resets timeScale to 1, which matters when restarting
        // from pause.
        SceneManager.LoadScene("scene");
    }

    // INPUT - Quit
    public void INPUT_QuitGame() {
        Application.Quit();
    }

    // INPUT - Open one help panel
    public void INPUT_OpenHelpPanel(string panel) {
        CloseAllHelpPanels();
        OpenHelpPanel(panel);
    }

    // Close all panels
    void CloseAllHelpPanels() {
        Refs.obj.HelpInstructionsButton.interactable = true;
        Refs.obj.HelpCreditsButton.interactable = true;
        Refs.obj.HelpSettingsButton.interactable = true;
        Refs.obj.HelpControlsButton.interactable = true;

        Refs.obj.HelpInstructionsPanel.SetActive(false);
        Refs.obj.HelpCreditsPanel.SetActive(false);
        Refs.obj.HelpSettingsPanel.SetActive(false);
        Refs.obj.HelpControlsPanel.SetActive(false);
    }

    // Open one help panel
    void OpenHelpPanel(string panel) {
        CloseAllHelpPanels();

        // An unknown name leaves every panel closed and every tab button clickable, and logs an
        // error.
        switch(panel) {
            case "INSTRUCTIONS":
                Refs.obj.HelpInstructionsPanel.SetActive(true);
                Refs.obj.HelpInstructionsButton.interactable = false;
                break;
            case "CREDITS":
                Refs.obj.HelpCreditsPanel.SetActive(true);
                Refs.obj.HelpCreditsButton.interactable = false;
                break;
            case "SETTINGS":
                Refs.obj.HelpSettingsPanel.SetActive(true);
                Refs.obj.HelpSettingsButton.interactable = false;
                break;
            case "CONTROLS":
                Refs.obj.HelpControlsPanel.SetActive(true);
                Refs.obj.HelpControlsButton.interactable = false;
                break;
            default:
                Debug.LogError("Unknown help panel identifier: " + panel);
                break;
        }
    }

    // Game is won
    public void Win() {
        GameState = GameStates.WIN;

        UpdateUI();
    }

    // Game is lost
    public void GameOver() {
        GameState = GameStates.GAME_OVER;

        UpdateUI();
    }

    // Update UI
    public void UpdateUI() {
        // Everything is hidden first so only the screens for the current state end up shown.
        Refs.obj.InstructionsScreen.SetActive(false);
        Refs.obj.GameButtons.SetActive(false);
        Refs.obj.ScoreDisplay.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.GameOverScreen.SetActive(false);
        Refs.obj.PauseScreen.SetActive(false);

        switch(GameState) {
            case GameStates.INSTRUCTIONS:
                Refs.obj.InstructionsScreen.SetActive(true);
                // The score display appears only when UsesScore is set.
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PLAYING:
                Refs.obj.GameButtons.SetActive(true);
                Refs.obj.ScoreDisplay.SetActive(UsesScore);
                break;
            case GameStates.PAUSED:
                Refs.obj.PauseScreen.SetActive(true);
                break;
            case GameStates.WIN:
                Refs.obj.GameOverHeader.text = "You win!";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
            case GameStates.GAME_OVER:
                Refs.obj.GameOverHeader.text = "Game Over";
                Refs.obj.GameOverScreen.SetActive(true);
                break;
        }
    }

    // Get category colour
    public Color GetCategoryColor(ColorCategory colorCategory) {
        // The first matching entry wins. A missing category logs an error and falls back to
        // magenta.
        foreach(var uiColor in UIColors) {
            if(uiColor.Category == colorCategory) {
                return uiColor.Color;
            }
        }

        Debug.LogError("Missing colour for colour category " + colorCategory);
        return Color.magenta;
    }

    // TOUCH BUTTON - Toggle touch input
    public void INPUT_ToggleTouchInput() {
        InputController.obj.TouchInputEnabled = Refs.obj.TouchInputToggle.isOn;
    }
    
    /// <summary>
    /// Logs each joystick name Unity reports and returns how many there are.
    /// </summary>
    public int GetGamepadNumber() {
        foreach(var device in Input.GetJoystickNames()) {
            Debug.Log(device);
        }

        return Input.GetJoystickNames().Length;
    }
}
