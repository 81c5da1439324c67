using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's jobs, through the scene as the example loads it and the frames it runs
public class GameTests : IDisposable {
    readonly StringWriter output = new StringWriter();
    GameController Game => GameController.obj;
    Refs Refs => Refs.obj;

    /// <summary>
    /// Order matters: the settings file and console capture are set before Program.Load, so the
    /// load reads an empty settings file and anything it prints is captured.
    /// </summary>
    public GameTests() {
        PlayerPrefs.FilePath = Path.GetTempFileName();
        Console.SetOut(output);
        Program.Load();
    }

    /// <summary>
    /// PlayerPrefs.SetFloat writes to this temporary file, so deleting it keeps saved volumes from
    /// reaching later tests.
    /// </summary>
    public void Dispose() {
        File.Delete(PlayerPrefs.FilePath);
    }

    float[] CarsX() {
        return Game.Cars.Select(car => car.transform.position.x).ToArray();
    }

    /// <summary>
    /// Every command must be accepted; the line is the assertion message, so a failure names the
    /// command that was refused.
    /// </summary>
    void Run(params string[] lines) {
        foreach(var line in lines) {
            Assert.True(Program.Run(line), line);
        }
    }

    [Fact]
    public void StartShowsInstructionsAndReadsSavedVolume() {
        // The constructor's load saw no saved volume, so the value is saved first and the scene is
        // loaded again to read it.
        PlayerPrefs.SetFloat("Volume", 0.3f);
        Program.Load();
        Assert.Equal(GameStates.INSTRUCTIONS, Game.GameState);
        Assert.True(Refs.InstructionsScreen.activeSelf);
        Assert.Equal("Let's race!", Refs.TitleText.text);
        Assert.Equal(GameController.INSTRUCTIONS, Refs.InstructionsText.text);
        Assert.Equal("This game was made by Jamie Rowan\n15 April 2017 for 1 hour game jam 103. Theme \"10 seconds\"", Refs.CreditsText.text);
        Assert.True(Refs.HelpInstructionsPanel.activeSelf);
        Assert.False(Refs.HelpInstructionsButton.interactable);
        Assert.Equal(Color.blue, Camera.main.backgroundColor);
        Assert.Equal(0.3f, Refs.VolumeSlider.value);
        Assert.Equal(0.3f, Refs.MusicAudio.volume);
    }

    [Fact]
    public void EachHelpPanelOpensAloneAndAnUnknownOneLogsAnError() {
        var panels = new[] { Refs.HelpInstructionsPanel, Refs.HelpCreditsPanel, Refs.HelpSettingsPanel, Refs.HelpControlsPanel };
        var buttons = new[] { Refs.HelpInstructionsButton, Refs.HelpCreditsButton, Refs.HelpSettingsButton, Refs.HelpControlsButton };
        var names = new[] { "INSTRUCTIONS", "CREDITS", "SETTINGS", "CONTROLS" };
        // Counting down from CONTROLS means every click opens a panel other than the one already
        // open, starting with the instructions panel that opens at start.
        for(int i = 3; i >= 0; i--) {
            Run("click OpenHelpPanel " + names[i]);
            // Exactly panel i is shown, and every help button except its own stays clickable.
            Assert.Equal(panels.Select((panel, j) => j == i), panels.Select(panel => panel.activeSelf));
            Assert.Equal(buttons.Select((button, j) => j != i), buttons.Select(button => button.interactable));
        }
        Run("click OpenHelpPanel SCORES");
        Assert.Contains("Error: Unknown help panel identifier: SCORES", output.ToString());
    }

    [Fact]
    public void NothingMovesWhileInstructionsAreOpen() {
        // Seven seconds with the instructions open leaves every car at x = 0.
        Run("wait 7");
        Assert.All(CarsX(), x => Assert.Equal(0f, x));
        Run("click CloseInstructions", "wait 6");
        Assert.True(Refs.GameButtons.activeSelf);
        Run("click OpenInstructions");
        var cars = CarsX();
        Run("wait 2");
        Assert.Equal(GameStates.INSTRUCTIONS, Game.GameState);
        Assert.True(Refs.InstructionsScreen.activeSelf);
        Assert.Equal(cars, CarsX());
    }

    [Fact]
    public void NoCarMovesDuringTheCountdown() {
        // Full throttle for 4.9 seconds after closing the instructions still leaves every car at
        // 0, and by 5.1 seconds all have moved, so the countdown ends between those two times.
        Run("click CloseInstructions", "axis Horizontal 1 4.9");
        Assert.All(CarsX(), x => Assert.Equal(0f, x));
        Run("wait 0.2");
        Assert.All(CarsX(), x => Assert.True(x > 0f));
    }

    [Fact]
    public void FinishingFirstWins() {
        // A 5-second countdown followed by 8 seconds of full throttle brings the player home
        // first.
        Run("click CloseInstructions", "wait 5", "axis Horizontal 1 8");
        Assert.Equal(GameStates.WIN, Game.GameState);
        Assert.Equal(1, Game.position);
        Assert.Equal("You win!", Refs.GameOverHeader.text);
        Assert.True(Refs.GameOverScreen.activeSelf);
    }

    [Fact]
    public void FinishingLastLoses() {
        // Without input the race is still running at 50 seconds and has ended by 70, with the
        // player last.
        Run("click CloseInstructions", "wait 50");
        Assert.Equal(GameStates.PLAYING, Game.GameState);
        Run("wait 20");
        Assert.Equal(GameStates.GAME_OVER, Game.GameState);
        Assert.Equal("Game Over", Refs.GameOverHeader.text);
    }

    [Fact]
    public void PauseStopsTheRaceUntilUnpaused() {
        // Pausing at 6 seconds sets the time scale to 0, so the next 2 seconds move nothing; after
        // unpausing, one second moves every car past its paused position.
        Run("click CloseInstructions", "wait 6", "click PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Refs.PauseScreen.activeSelf);
        var cars = CarsX();
        Run("wait 2");
        Assert.Equal(cars, CarsX());
        Run("click UnpauseGame", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.All(CarsX().Zip(cars), pair => Assert.True(pair.First > pair.Second));
    }

    [Fact]
    public void VolumeGoesToEveryAudioSourceAndIsSaved() {
        Run("slider 0.4");
        // All 17 audio sources in the scene take the slider's value, and the value is saved under
        // "Volume".
        var sources = (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
        Assert.Equal(17, sources.Length);
        Assert.All(sources, source => Assert.Equal(0.4f, source.volume));
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("Volume", 1f));
    }

    [Fact]
    public void RestartBuildsAFreshScene() {
        var game = Game;
        // Restart yields a new GameController instance back at the instructions, with all 8 cars
        // reset to x = 0.
        Run("click CloseInstructions", "wait 7", "click Restart");
        Assert.NotSame(game, Game);
        Assert.Equal(GameStates.INSTRUCTIONS, Game.GameState);
        Assert.Equal(8, Game.Cars.Count);
        Assert.All(CarsX(), x => Assert.Equal(0f, x));
    }

    [Fact]
    public void QuitStopsTheExample() {
        // Main reads commands from standard input; the output ends with "Quit", so the wait after
        // the quit produces nothing.
        Console.SetIn(new StringReader("click QuitGame\nwait 1\n"));
        Program.Main();
        Assert.EndsWith("\nQuit\n", output.ToString().Replace(Environment.NewLine, "\n"));
    }

    [Fact]
    public void LinksOpenTheirAddresses() {
        Run("click OpenTwitter", "click OpenRenvaVel", "click OpenJam");
        Assert.Contains("Open URL https://twitter.com/ExampleStudioGames\nOpen URL http://studio.example/\nOpen URL http://onehourgamejam.com/\n", output.ToString().Replace(Environment.NewLine, "\n"));
    }

    [Fact]
    public void TouchStickShownByToggleSpeedsTheCarUp() {
        Run("click CloseInstructions", "wait 5.1");
        // A drag is refused while the touch stick is hidden, and the toggle shows only the left
        // stick.
        Assert.False(Program.Run("drag 1 0 1"));
        Assert.False(Refs.VirtualJoystickLeft.gameObject.activeSelf);
        Run("toggle on");
        Assert.True(Refs.VirtualJoystickLeft.gameObject.activeSelf);
        Assert.False(Refs.VirtualJoystickRight.gameObject.activeSelf);
        var speed = Game.PlayerCar.Speed;
        Run("drag 1 0 1");
        // One drag raises the player's speed by about 3, and the speed then holds for the
        // following second.
        Assert.InRange(Game.PlayerCar.Speed, speed + 2.9f, speed + 3.1f);
        speed = Game.PlayerCar.Speed;
        Run("wait 1");
        Assert.Equal(speed, Game.PlayerCar.Speed);
        Run("toggle off");
        Assert.False(Refs.VirtualJoystickLeft.gameObject.activeSelf);
        // The device type is static, so it is set back right after the reload; a handheld device
        // switches touch input on at load.
        SystemInfo.deviceType = DeviceType.Handheld;
        Program.Load();
        SystemInfo.deviceType = DeviceType.Desktop;
        Assert.True(Refs.TouchInputToggle.isOn);
        Assert.True(Refs.VirtualJoystickLeft.gameObject.activeSelf);
    }

    [Fact]
    public void OnlyTheHorizontalMappingsIndicatorsAreShown() {
        var horizontal = new[] { Refs.GamepadJoystickLeftHorizontal, Refs.KeyboardHorizontal, Refs.PhoneHorizontal };
        // Reflection walks every ControlIndicator field of Refs; only the three horizontal
        // indicators may be shown.
        foreach(var field in typeof(Refs).GetFields().Where(f => f.FieldType == typeof(ControlIndicator))) {
            var indicator = (ControlIndicator)field.GetValue(Refs);
            Assert.Equal(horizontal.Contains(indicator), indicator.gameObject.activeSelf);
        }
        Assert.Equal("Move forward / back", Refs.KeyboardHorizontal.Label.text);
        Assert.Equal("Primary action", Refs.GamepadA.Label.text);
    }

    [Fact]
    public void CameraFollowsThePlayer() {
        Run("click CloseInstructions", "wait 5", "axis Horizontal 1 4");
        var camera = Camera.main.transform.position;
        var player = Game.PlayerCar.transform.position;
        // After 4 seconds of driving, the camera sits up to 3 units behind the player on x, level
        // with it on y, at z = -10.
        Assert.InRange(camera.x, player.x - 3f, player.x);
        Assert.InRange(camera.y, player.y - 0.1f, player.y + 0.1f);
        Assert.Equal(-10f, camera.z);
    }

    [Fact]
    public void PlaySoundUsesAFreeSourceAtTheGamesVolume() {
        var audio = AudioController.obj;
        var clips = new List<AudioClip>() { new AudioClip("a", 1f), new AudioClip("b", 1f) };
        audio.Sounds[default(SoundCategory)] = clips;
        Run("slider 0.5");
        // The first source is set loud on purpose, so the check below shows that PlaySound sets
        // each source to the game's volume of 0.5.
        audio.AudioSources[0].volume = 1f;
        audio.PlaySound(default(SoundCategory));
        audio.PlaySound(default(SoundCategory));
        // Category 1 has no clips, so only two sources play: the first two free ones, in order.
        audio.PlaySound((SoundCategory)1);
        var playing = audio.AudioSources.Where(source => source.isPlaying).ToArray();
        Assert.Equal(new[] { audio.AudioSources[0], audio.AudioSources[1] }, playing);
        Assert.All(playing, source => Assert.Contains(source.clip, clips));
        Assert.All(playing, source => Assert.Equal(0.5f, source.volume));
        // After 1.1 seconds no source is still playing.
        Run("wait 1.1");
        Assert.DoesNotContain(audio.AudioSources, source => source.isPlaying);
    }

    [Fact]
    public void OneScreenshotPerListedResolution() {
        // Three resolutions give three screenshots within one second, each named by its size, and
        // the screen ends at the last size listed.
        Game.ScreenshotResolutions.AddRange(new[] { new Vector2(800, 600), new Vector2(1024, 768), new Vector2(640, 480) });
        Run("wait 1");
        Assert.Equal(3, output.ToString().Split("Screenshot screenshot_").Length - 1);
        Assert.Contains("Screenshot screenshot_1024x768.png", output.ToString());
        Assert.Equal(640, Screen.width);
    }

    [Fact]
    public void GamepadNumberCountsTheHostsJoysticks() {
        Input.JoystickNames = new[] { "Pad one", "Pad two" };
        Assert.Equal(2, Game.GetGamepadNumber());
        Assert.Contains("Pad two", output.ToString());
        // JoystickNames is static, so it is emptied again to keep the two pads out of other tests.
        Input.JoystickNames = new string[0];
    }
}
