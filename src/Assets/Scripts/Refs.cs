using UnityEngine;
using UnityEngine.UI;
using TMPro;

/**
* References to the scene's objects that the scripts use
*/
public class Refs : MonoBehaviour {

    // --- Static variables --- //
    public static Refs obj;                                                                         // Static reference

    // --- Variables --- //
    [Header("Screens")]
    public GameObject InstructionsScreen, GameButtons, ScoreDisplay, GameOverScreen, PauseScreen;   // Screens shown by game state
    public RectTransform GameStartFader;                                                            // Fader shown when game starts

    [Header("Texts")]
    public TextMeshProUGUI TitleText, InstructionsText, CreditsText, GameOverHeader;                // Texts set by game
    public TextMeshProUGUI FullCreditsText;                                                         // Credits in credits panel
    public RectTransform FullCreditsRT;                                                             // Rect of credits, sized to its text
    public TextMeshProUGUI DebugText1, DebugText2;                                                  // Last button and axis read by input

    [Header("Help")]
    public GameObject HelpInstructionsPanel, HelpCreditsPanel, HelpSettingsPanel, HelpControlsPanel;// Help panels
    public Button HelpInstructionsButton, HelpCreditsButton, HelpSettingsButton, HelpControlsButton;// Buttons opening help panels

    [Header("Settings")]
    public Slider VolumeSlider;                                                                     // Volume
    public Toggle TouchInputToggle;                                                                 // Is touch input enabled
    public AudioSource MusicAudio;                                                                  // Music

    [Header("Touch input")]
    public VirtualJoystick VirtualJoystickLeft, VirtualJoystickRight;                               // Touch sticks
    public VirtualButton VirtualButtonPrimary, VirtualButtonSecondary, VirtualButtonTertiary, VirtualButtonQuaternary;// Touch action buttons
    public VirtualButton VirtualButtonAction1, VirtualButtonAction2, VirtualButtonAction3, VirtualButtonAction4;// Touch select buttons
    public VirtualButton VirtualButtonTriggerLeft, VirtualButtonTriggerRight, VirtualButtonShoulderLeft, VirtualButtonShoulderRight;// Touch trigger and shoulder buttons

    [Header("Control indicators")]
    public ControlIndicator GamepadJoystickLeftHorizontal, GamepadJoystickLeftVertical, GamepadJoystickRightHorizontal, GamepadJoystickRightVertical;// Gamepad sticks
    public ControlIndicator GamepadA, GamepadB, GamepadX, GamepadY;                                 // Gamepad buttons
    public ControlIndicator GamepadDPadUp, GamepadDPadDown, GamepadDPadLeft, GamepadDPadRight;      // Gamepad directional pad
    public ControlIndicator GamepadTriggerLeft, GamepadTriggerRight, GamepadShoulderLeft, GamepadShoulderRight;// Gamepad triggers and shoulders
    public ControlIndicator KeyboardHorizontal, KeyboardVertical, KeyboardCtrl, KeyboardAlt, KeyboardShift, KeyboardSpace;// Keyboard
    public ControlIndicator KeyboardNumber1, KeyboardNumber2, KeyboardNumber3, KeyboardNumber4;      // Keyboard numbers
    public ControlIndicator KeyboardQ, KeyboardE, KeyboardF, KeyboardG;                             // Keyboard letters
    public ControlIndicator MouseHorizontal, MouseVertical, MouseLeft, MouseRight, MouseMiddle, Mouse4;// Mouse
    public ControlIndicator PhoneHorizontal, PhoneVertical, PhoneMouseHorizontal, PhoneMouseVertical;// Touch sticks
    public ControlIndicator PhonePrimary, PhoneSecondary, PhoneTertiary, PhoneQuarternary;          // Touch action buttons
    public ControlIndicator PhoneButton1, PhoneButton2, PhoneButton3, PhoneButton4;                 // Touch select buttons
    public ControlIndicator PhoneTriggerLeft, PhoneTriggerRight, PhoneShoulderLeft, PhoneShoulderRight;// Touch trigger and shoulder buttons

    void Awake() {
        // Set up static reference
        obj = this;
    }
}
