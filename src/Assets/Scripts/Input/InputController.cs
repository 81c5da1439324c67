/*
 * Builds a table of named input actions and runs it every frame. Start creates one
 * InputInterpreter per action name, each given key codes, axis thresholds, raw axes, on-screen
 * joysticks or buttons, callbacks and control indicators. Update then asks every interpreter to
 * interpret its input. Callbacks come back into this class: button actions write debug labels, and
 * axis actions store their latest values in v, h, mv and mh, with the horizontal axis also
 * changing the player car's speed during play. Touch input is chosen from the device type at the
 * end of Start and pushed to every interpreter through TouchInputEnabled, so anything that touches
 * the interpreters must wait until Start has finished.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class InputController : MonoBehaviour {

	/// <summary>
	/// Set in Awake to the most recently awakened instance; it is null before that, and a second
	/// instance in the scene would replace the first.
	/// </summary>
	public static InputController obj;

	/// <summary>
	/// Static table of 17 action names, each with a flag, a display label and a short tag; only
	/// Horizontal has the flag set. Its keys are exactly the keys Start adds to Key2Action, so a
	/// new action has to be added in both places. Being static, it is shared by every instance and
	/// exists before any Awake runs.
	/// </summary>
	public static Dictionary<String, ButtonData> MappingNames = new Dictionary<string, ButtonData>
	{
		{"Horizontal", new ButtonData(true, "Move forward / back", string.Empty)},
		{"Vertical", new ButtonData(false, "Vertical", string.Empty)},
		{"MouseHorizontal", new ButtonData(false, "Mouse Horizontal", string.Empty)},
		{"MouseVertical", new ButtonData(false, "Mouse Vertical", string.Empty)},

		{"PRIMARY", new ButtonData(false, "Primary action", "A")},
		{"SECONDARY", new ButtonData(false, "Secondary action", "B")},
		{"TERTIARY", new ButtonData(false, "Tertiary action", "X")},
		{"QUATERNARY", new ButtonData(false, "Quaternary action", "Y")},

		{"SELECT_1", new ButtonData(false, "Select 1", "1")},
		{"SELECT_2", new ButtonData(false, "Select 2", "2")},
		{"SELECT_3", new ButtonData(false, "Select 3", "3")},
		{"SELECT_4", new ButtonData(false, "Select 4", "4")},

		{"TRIGGER_LEFT", new ButtonData(false, "Trigger Left", "TL")},
		{"TRIGGER_RIGHT", new ButtonData(false, "Trigger Right", "TR")},

		{"SHOULDER_LEFT", new ButtonData(false, "Shoulder Left", "SL")},
		{"SHOULDER_RIGHT", new ButtonData(false, "Shoulder Right", "SR")},

		{"CATCH_ALL", new ButtonData(false, "Catch all", "CA")}

	};

	/// <summary>
	/// Maps each action name to its interpreter. It is null until Start fills it with one entry per
	/// name, and it is iterated by Update and by the TouchInputEnabled setter.
	/// </summary>
	public Dictionary<String, InputInterpreter> Key2Action;

	/// <summary>
	/// Starts as true, so Start's handheld case leaves it unchanged and skips the setter's loop;
	/// the interpreters then keep whatever touch state they were built with.
	/// </summary>
	private bool _touchInputEnabled = true;
	public Boolean TouchInputEnabled
	{
		get
		{
			return _touchInputEnabled;
		}
		set
		{
			// Only a real change is pushed, so writing the same value again does nothing.
			// Key2Action is null before Start, so changing the value earlier would throw when the
			// loop runs.
			if (_touchInputEnabled != value)
			{
				_touchInputEnabled = value;
				// Every interpreter, CATCH_ALL included, gets the same flag; there is no touch
				// setting per action.
				foreach (InputInterpreter interpreter in Key2Action.Values)
				{
					interpreter.SetTouchInput(_touchInputEnabled);
				}
			}
		}
	}

	/// <summary>
	/// Latest value handed to OnVertical; it is written every time that callback runs, whatever the
	/// game state.
	/// </summary>
	public float v;
	/// <summary>
	/// Latest value handed to OnHorizontal, written only after its game-state and countdown checks
	/// pass, so it keeps its old value while the game is not playing.
	/// </summary>
	public float h;
	/// <summary>
	/// Latest value handed to OnMouseVertical, written with no checks.
	/// </summary>
	public float mv;
	/// <summary>
	/// Latest value handed to OnMouseHorizontal, written with no checks.
	/// </summary>
	public float mh;

	private void Awake()
	{
		// Awake runs before any Start in the scene, so other scripts can read obj in their own
		// Start; Key2Action is still null at this point.
		obj = this;
	}

	/// <summary>
	/// Reads many Refs.obj fields, so that reference and its joysticks, buttons, indicators, toggle
	/// and debug texts must be set before this runs; a null field would go straight into an
	/// interpreter's list. SELECT_1 and SELECT_2 share the same axes in two AxisInterpreter lists
	/// with opposite-signed thresholds, as do SELECT_3 and SELECT_4, so one axis serves two
	/// actions.
	/// </summary>
	void Start () {
		// Each Add below passes constructor arguments by position: a name equal to the key, four
		// KeyCode lists, four AxisInterpreter lists, four AxisData lists, on-screen joysticks with
		// the axis to read from them, on-screen buttons, string callbacks, string-and-float
		// callbacks and control indicators. Swapping two lists of the same type still compiles, so
		// keep this order. Button actions leave the float-callback list empty, and axis actions
		// leave the string-callback list empty. Dictionary.Add throws on a repeated key, so each
		// name can be added only once.
		Key2Action = new Dictionary<string, InputInterpreter>();

 // Axis: horizontal vertical, mouse horizontal, mouse vertical


		// vertical

		Key2Action.Add("Vertical", new InputInterpreter("Vertical",
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>() { new AxisData("Vertical") },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { Refs.obj.VirtualJoystickLeft },
					VirtualJoystickAxis.VERTICAL,
					new List<VirtualButton>() {},
					new List<Action<String>>() {},
					new List<Action<string, float>>() {OnVertical},
					new List<ControlIndicator>(){
						Refs.obj.GamepadJoystickLeftVertical,
						Refs.obj.KeyboardVertical,
						Refs.obj.PhoneVertical
					}
				)
		);

		// horizontal

		Key2Action.Add("Horizontal", new InputInterpreter("Horizontal",
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>() { new AxisData("Horizontal") },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() {Refs.obj.VirtualJoystickLeft},
					VirtualJoystickAxis.HORIZONTAL,
					new List<VirtualButton>() { },
					new List<Action<String>>() {},
					new List<Action<string, float>>() {OnHorizontal},
				new List<ControlIndicator>(){
						Refs.obj.GamepadJoystickLeftHorizontal,
						Refs.obj.KeyboardHorizontal,
						Refs.obj.PhoneHorizontal
					}
				)
		);

		// mouse vertical

		Key2Action.Add("MouseVertical", new InputInterpreter("MouseVertical",
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>() { new AxisData("MouseVertical"), new AxisData("Axis5", -1) },
					new List<AxisData>(){ new AxisData("MouseVertical"), new AxisData("Axis4", -1) },
					new List<AxisData>(){ new AxisData("MouseVertical"), new AxisData("Axis5", -1) },
					new List<VirtualJoystick>() { Refs.obj.VirtualJoystickRight },
					VirtualJoystickAxis.VERTICAL,
					new List<VirtualButton>() {},
					new List<Action<String>>() {},
					new List<Action<string, float>>() { OnMouseVertical},
					new List<ControlIndicator>(){
						Refs.obj.GamepadJoystickRightVertical,
						Refs.obj.MouseVertical,
						Refs.obj.PhoneMouseVertical,
					}
				)
		);

		// mouse horizontal

		Key2Action.Add("MouseHorizontal", new InputInterpreter("MouseHorizontal",
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<KeyCode>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>() { new AxisData("MouseHorizontal"), new AxisData("Axis4") },
					new List<AxisData>(){ new AxisData("MouseHorizontal"), new AxisData("Axis3") },
					new List<AxisData>(){ new AxisData("MouseHorizontal"), new AxisData("Axis4") },
					new List<VirtualJoystick>() { Refs.obj.VirtualJoystickRight },
					VirtualJoystickAxis.HORIZONTAL,
					new List<VirtualButton>() { },
					new List<Action<String>>() {},
					new List<Action<string, float>>() {OnMouseHorizontal},
					new List<ControlIndicator>(){
						Refs.obj.GamepadJoystickRightHorizontal,
						Refs.obj.MouseHorizontal,
						Refs.obj.PhoneMouseHorizontal
					}
				)
		);


// Keys: primary, secondary, tertiary, quaternary, n1, n2, n3, n4

		// primary
		Key2Action.Add("PRIMARY", new InputInterpreter("PRIMARY",
					new List<KeyCode>() { KeyCode.LeftControl, KeyCode.RightControl },
					new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton0 },
					new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton16 },
					new List<KeyCode>() { KeyCode.Mouse0, KeyCode.JoystickButton0 },
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonPrimary },
					new List<Action<String>>() {OnActionPrimary},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.MouseLeft,
						Refs.obj.GamepadA,
						Refs.obj.KeyboardCtrl,
						Refs.obj.PhonePrimary
					}
				)
		);




		// secondary
		Key2Action.Add("SECONDARY", new InputInterpreter("SECONDARY",
					new List<KeyCode>() { KeyCode.Mouse1, KeyCode.LeftAlt, KeyCode.RightAlt },
					new List<KeyCode>() { KeyCode.JoystickButton1 },
					new List<KeyCode>() { KeyCode.JoystickButton17 },
					new List<KeyCode>() { KeyCode.JoystickButton1 },
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonSecondary },
					new List<Action<String>>() {OnActionSecondary},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.MouseRight,
						Refs.obj.GamepadB,
						Refs.obj.KeyboardAlt,
						Refs.obj.PhoneSecondary
					}
				)
		);


		// tertiary
		Key2Action.Add("TERTIARY", new InputInterpreter("TERTIARY",
					new List<KeyCode>() { KeyCode.Mouse2, KeyCode.LeftShift, KeyCode.RightShift },
					new List<KeyCode>() { KeyCode.JoystickButton2 },
					new List<KeyCode>() { KeyCode.JoystickButton18 },
					new List<KeyCode>() { KeyCode.JoystickButton2 },
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonTertiary },
					new List<Action<String>>() {OnActionTertiary},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.MouseMiddle,
						Refs.obj.GamepadX,
						Refs.obj.KeyboardShift,
						Refs.obj.PhoneTertiary
					}
				)
		);


		// quaternary
		Key2Action.Add("QUATERNARY", new InputInterpreter("QUATERNARY",
					new List<KeyCode>() { KeyCode.Mouse3, KeyCode.Space },
					new List<KeyCode>() { KeyCode.JoystickButton3 },
					new List<KeyCode>() { KeyCode.JoystickButton19 },
					new List<KeyCode>() { KeyCode.JoystickButton3 },
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisInterpreter>() {},
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonQuaternary },
					new List<Action<String>>() {OnActionQuaternary},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.Mouse4,
						Refs.obj.GamepadY,
						Refs.obj.KeyboardSpace,
						Refs.obj.PhoneQuarternary
					}
				)
		);

		// n1

		Key2Action.Add("SELECT_1", new InputInterpreter("SELECT_1",
					new List<KeyCode>() { KeyCode.Alpha1 },
					new List<KeyCode>() { },
					new List<KeyCode>() { KeyCode.JoystickButton5 },
					new List<KeyCode>() { KeyCode.JoystickButton13 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis7", true, 0.5f) },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis8", true, -0.5f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonAction1 },
					new List<Action<String>>() {OnSelect1},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.KeyboardNumber1,
						Refs.obj.GamepadDPadUp,
						Refs.obj.PhoneButton1
					}
				)
		);

		// n2

		Key2Action.Add("SELECT_2", new InputInterpreter("SELECT_2",
					new List<KeyCode>() { KeyCode.Alpha2 },
					new List<KeyCode>() { },
					new List<KeyCode>() { KeyCode.JoystickButton6 },
					new List<KeyCode>() { KeyCode.JoystickButton14 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis7", false, -0.5f) },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis8", false, 0.5f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonAction2 },
					new List<Action<String>>() {OnSelect2},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.KeyboardNumber2,
						Refs.obj.GamepadDPadDown,
						Refs.obj.PhoneButton2
					}
				)
		);

		// n3

		Key2Action.Add("SELECT_3", new InputInterpreter("SELECT_3",
					new List<KeyCode>() { KeyCode.Alpha3 },
					new List<KeyCode>() { },
					new List<KeyCode>() { KeyCode.JoystickButton8 },
					new List<KeyCode>() { KeyCode.JoystickButton11 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis6", false, -0.5f) },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis7", false, -0.5f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonAction3 },
					new List<Action<String>>() {OnSelect3},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.KeyboardNumber3,
						Refs.obj.GamepadDPadLeft,
						Refs.obj.PhoneButton3
					}
				)
		);

		// n4

		Key2Action.Add("SELECT_4", new InputInterpreter("SELECT_4",
					new List<KeyCode>() { KeyCode.Alpha4 },
					new List<KeyCode>() { },
					new List<KeyCode>() { KeyCode.JoystickButton7 },
					new List<KeyCode>() { KeyCode.JoystickButton12 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis6", true, 0.5f) },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis7", true, 0.5f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonAction4 },
					new List<Action<String>>() {OnSelect4},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.KeyboardNumber4,
						Refs.obj.GamepadDPadRight,
						Refs.obj.PhoneButton4
					}
				)
		);

// Buttons:
// - triggers
// - shoulders

		// trigger left

		Key2Action.Add("TRIGGER_LEFT", new InputInterpreter("TRIGGER_LEFT",
					new List<KeyCode>() { KeyCode.Q },
					new List<KeyCode>() { },
					new List<KeyCode>() { },
					new List<KeyCode>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis9", true, 0.95f) },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis5", true, 0.95f) },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis3", true, 0.95f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonTriggerLeft },
					new List<Action<String>>() {OnTriggerLeft},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.GamepadTriggerLeft,
						Refs.obj.KeyboardQ,
						Refs.obj.PhoneTriggerLeft
					}
				)
		);

		// trigger right
		Key2Action.Add("TRIGGER_RIGHT", new InputInterpreter("TRIGGER_RIGHT",
					new List<KeyCode>() { KeyCode.E},
					new List<KeyCode>() { },
					new List<KeyCode>() { },
					new List<KeyCode>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis10", true, 0.95f) },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis6", true, 0.95f) },
					new List<AxisInterpreter>() { new AxisInterpreter("Axis6", true, 0.95f) },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonTriggerRight },
					new List<Action<String>>() {OnTriggerRight},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.GamepadTriggerRight,
						Refs.obj.KeyboardE,
						Refs.obj.PhoneTriggerRight
					}
				)
		);

		// shoulder left


		Key2Action.Add("SHOULDER_LEFT", new InputInterpreter("SHOULDER_LEFT",
					new List<KeyCode>() { KeyCode.F },
					new List<KeyCode>() { KeyCode.JoystickButton4 },
					new List<KeyCode>() { KeyCode.JoystickButton13 },
					new List<KeyCode>() { KeyCode.JoystickButton4 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderLeft },
					new List<Action<String>>() {OnShoulderLeft},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.GamepadShoulderLeft,
						Refs.obj.KeyboardF,
						Refs.obj.PhoneShoulderLeft
					}
				)
		);



	// shoulder right


		Key2Action.Add("SHOULDER_RIGHT", new InputInterpreter("SHOULDER_RIGHT",
					new List<KeyCode>() { KeyCode.G },
					new List<KeyCode>() { KeyCode.JoystickButton5 },
					new List<KeyCode>() { KeyCode.JoystickButton14 },
					new List<KeyCode>() { KeyCode.JoystickButton5 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderRight },
					new List<Action<String>>() {OnShoulderRight},
					new List<Action<String, float>>() { },
					new List<ControlIndicator>(){
						Refs.obj.GamepadShoulderRight,
						Refs.obj.KeyboardG,
						Refs.obj.PhoneShoulderRight
					}
				)
		);

		// default

		List<KeyCode> allKeyCodes = new List<KeyCode>();
		// Every value of Unity's KeyCode enum goes into CATCH_ALL's first key list, including keys
		// already bound to the named actions.
		foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
		{
			allKeyCodes.Add(key);
		}

		// Axis1 through Axis10 plus the four named axes, 14 entries in all, form CATCH_ALL's first
		// AxisData list, so their values can be shown through PrintAxis.
		List<AxisData> allAxes = new List<AxisData>();
		for(int i = 1; i <= 10; i++)
		{
			// Names are built by concatenation, giving Axis1, Axis2 and so on up to Axis10.
			allAxes.Add(new AxisData("Axis" + i));
		}
		// These four names are the same ones bound to the Vertical, Horizontal and mouse actions,
		// so CATCH_ALL lists them as well.
		allAxes.Add(new AxisData("Horizontal"));
		allAxes.Add(new AxisData("Vertical"));
		allAxes.Add(new AxisData("MouseHorizontal"));
		allAxes.Add(new AxisData("MouseVertical"));

		// CATCH_ALL is added last and has an empty indicator list. Its callbacks write DebugText1
		// and DebugText2, and every named button handler also writes DebugText1, so when both fire
		// in one frame the later call's text is what remains.
		Key2Action.Add("CATCH_ALL", new InputInterpreter("CATCH_ALL",
					allKeyCodes,
					new List<KeyCode>() { KeyCode.JoystickButton5 },
					new List<KeyCode>() { KeyCode.JoystickButton14 },
					new List<KeyCode>() { KeyCode.JoystickButton5 },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					new List<AxisInterpreter>() { },
					allAxes,
					new List<AxisData>(),
					new List<AxisData>(),
					new List<AxisData>(),
					new List<VirtualJoystick>() { },
					VirtualJoystickAxis.NONE,
					new List<VirtualButton>() { Refs.obj.VirtualButtonShoulderRight },
					new List<Action<String>>() {PrintKey},
					new List<Action<String, float>>() {PrintAxis},
					new List<ControlIndicator>(){
				}
				)
		);

		// Chooses touch mode from Unity's device type once all interpreters exist, since the
		// setter loops over Key2Action. Handheld keeps true; Unknown, Console and Desktop switch
		// it to false, which pushes false to every interpreter. These four cases cover every
		// DeviceType value.
		switch (SystemInfo.deviceType)
		{
			case DeviceType.Unknown:
				TouchInputEnabled = false;
				break;
			case DeviceType.Handheld:
				TouchInputEnabled = true;
				break;
			case DeviceType.Console:
			case DeviceType.Desktop:
				TouchInputEnabled = false;
				break;
		}
		// Makes the on-screen toggle match the chosen mode; Unity's Toggle invokes its
		// onValueChanged listeners when isOn changes.
		Refs.obj.TouchInputToggle.isOn = TouchInputEnabled;
	}

	/// <summary>
	/// Runs once per frame after Start, letting each interpreter check its inputs and call back
	/// into this class; nothing here depends on the order in which the actions are visited.
	/// </summary>
	private void Update() {
		foreach (InputInterpreter interpreter in Key2Action.Values)
		{
			interpreter.Interpret();
		}
	}

	/// <summary>
	/// Button handlers like this one only log a fixed label and show it together with the string
	/// the interpreter passes; they change no game state.
	/// </summary>
	public void OnActionPrimary(string key) {
		Debug.Log("LMB");
		Refs.obj.DebugText1.text = "LMB " + key;
	}

	public void OnActionSecondary(string key) {
		Debug.Log("RMB");
		Refs.obj.DebugText1.text = "RMB " + key;
	}

	public void OnActionTertiary(string key) {
		Debug.Log("MMB");
		Refs.obj.DebugText1.text = "MMB " + key;
	}

	public void OnActionQuaternary(string key) {
		Debug.Log("MB4");
		Refs.obj.DebugText1.text = "MB4 " + key;
	}

	public void OnSelect1(string key)
	{
		Debug.Log("ACTION 1");
		Refs.obj.DebugText1.text = "ACTION 1 " + key;
	}

	public void OnSelect2(string key)
	{
		Debug.Log("ACTION 2");
		Refs.obj.DebugText1.text = "ACTION 2 " + key;
	}

	public void OnSelect3(string key)
	{
		Debug.Log("ACTION 3");
		Refs.obj.DebugText1.text = "ACTION 3 " + key;
	}

	public void OnSelect4(string key)
	{
		Debug.Log("ACTION 4");
		Refs.obj.DebugText1.text = "ACTION 4 " + key;
	}

	public void OnTriggerLeft(string key)
	{
		Debug.Log("TRIGGER LEFT");
		Refs.obj.DebugText1.text = "TRIGGER LEFT " + key;
	}

	public void OnTriggerRight(string key)
	{
		Debug.Log("TRIGGER RIGHT");
		Refs.obj.DebugText1.text = "TRIGGER RIGHT " + key;
	}

	public void OnShoulderLeft(string key)
	{
		Debug.Log("SHOULDER LEFT");
		Refs.obj.DebugText1.text = "SHOULDER LEFT " + key;
	}

	public void OnShoulderRight(string key)
	{
		Debug.Log("SHOULDER RIGHT");
		Refs.obj.DebugText1.text = "SHOULDER RIGHT " + key;
	}

	/// <summary>
	/// Adjusts the player car's speed from the horizontal axis, but only while the game is PLAYING
	/// and the countdown has run out.
	/// </summary>
	public void OnHorizontal(String axis, float value)
	{
		if (GameController.obj.GameState != GameStates.PLAYING)
		{
			return;
		}

		// Any positive countdown blocks input; zero or below lets it through.
		if (GameController.obj.CountDown > 0)
		{
			return;
		}

		// Speed changes by value times three per second, scaled by frame time, and is then clamped
		// to the range -10 to 10. Example: value 1 at 0.02 s per frame adds 0.06 per frame, so
		// going from 0 to the limit of 10 takes about 3.3 s; value -0.5 instead removes 0.03 per
		// frame.
		GameController.obj.PlayerCar.Speed += value * Time.deltaTime * 3;
		GameController.obj.PlayerCar.Speed = Mathf.Clamp(GameController.obj.PlayerCar.Speed, -10, 10);
		// Stored only after the guards, so it reflects the last input that actually moved the car.
		h = value;
	}

	public void OnVertical(String axis, float value)
	{
		// Stores the value with no game-state check; nothing else happens here.
		v = value;
	}

	public void OnMouseHorizontal(String axis, float value)
	{
		mh = value;
	}

	public void OnMouseVertical(String axis, float value)
	{
		mv = value;
	}

	/// <summary>
	/// Shows the raw string for any key reported through CATCH_ALL, with no label, replacing the
	/// last button handler's text.
	/// </summary>
	public void PrintKey(String key)
	{
		Refs.obj.DebugText1.text = key;
	}

	public void PrintAxis(String axis, float value)
	{
		// Formats with two decimals, so 0.456 on Axis3 reads "Axis3 = 0.46".
		Refs.obj.DebugText2.text = axis + " = " + value.ToString("0.00");
	}
}
