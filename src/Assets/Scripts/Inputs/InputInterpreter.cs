using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One named input mapping. It polls keys, axes used as buttons, analog axes and virtual joysticks,
/// and passes results to listeners. Polling reads only the platform-independent lists.
/// </summary>
public class InputInterpreter {
    public string ID;

    // --- Variables --- //
    public bool WasButtonDownLastFrame;                                                             // Did any button was down last frame
    public bool IsControlActive;                                                                    // Is control mapping set to in use

    public List<KeyCode> Buttons;                                                                   // Buttons to look for
    public List<KeyCode> ButtonsWin;                                                                // Buttons to look for on Windows
    public List<KeyCode> ButtonsMac;                                                                // Buttons to look for on Mac
    public List<KeyCode> ButtonsLinux;                                                              // Buttons to look for on Linux
    public List<AxisInterpreter> ButtonAxis;                                                        // Axis that can represent buttons to look for
    public List<AxisInterpreter> ButtonAxisWin;                                                     // Axis that can represent buttons to look for on Windows
    public List<AxisInterpreter> ButtonAxisMac;                                                     // Axis that can represent buttons to look for on Mac
    public List<AxisInterpreter> ButtonAxisLinux;                                                   // Axis that can represent buttons to look for on Linux
    public List<AxisData> Axis;                                                                     // Axis to look for if they have any significant values
    public List<AxisData> AxisWin;                                                                  // Axis to look for if they have any significant values on Windows
    public List<AxisData> AxisMac;                                                                  // Axis to look for if they have any significant values on Mac
    public List<AxisData> AxisLinux;                                                                // Axis to look for if they have any significant values on Linux
    public List<VirtualJoystick> VirtualJoysticks;                                                  // List of virtual joystick games objects
    public VirtualJoystickAxis VirtualJoystickAxis;                                                 // Which axis to use from virtual joystick
    public List<VirtualButton> VirtualButtons;                                                      // List of virtual button game objects

    public List<System.Action<string>> ButtonListeners;                                             // Methods to invoke when button was pressed
    public List<System.Action<string, float>> AxisListeners;                                        // Methods to invoke when control has a value

    /// <summary>
    /// Lists that get iterated (buttons, button axes, axes, virtual joysticks, virtual buttons,
    /// listeners, mappingDisplays) must not be null. The per-platform lists are only stored.
    /// </summary>
    public InputInterpreter(
        string id,
        List<KeyCode> buttons,
        List<KeyCode> buttonsWin,
        List<KeyCode> buttonsMac,
        List<KeyCode> buttonsLinux,
        List<AxisInterpreter> buttonAxis,
        List<AxisInterpreter> buttonAxisWin,
        List<AxisInterpreter> buttonAxisMac,
        List<AxisInterpreter> buttonAxisLinux,
        List<AxisData> axis,
        List<AxisData> axisWin,
        List<AxisData> axisMac,
        List<AxisData> axisLinux,
        List<VirtualJoystick> virtualJoysticks,
        VirtualJoystickAxis virtualJoystickAxis,
        List<VirtualButton> virtualButtons,
        List<System.Action<string>> buttonListeners,
        List<System.Action<string, float>> axisListeners,
        List<ControlIndicator> mappingDisplays) {

        ID = id;
        Buttons = buttons;
        ButtonsWin = buttonsWin;
        ButtonsMac = buttonsMac;
        ButtonsLinux = buttonsLinux;
        ButtonAxis = buttonAxis;
        ButtonAxisWin = buttonAxisWin;
        ButtonAxisMac = buttonAxisMac;
        ButtonAxisLinux = buttonAxisLinux;
        Axis = axis;
        AxisWin = axisWin;
        AxisMac = axisMac;
        AxisLinux = axisLinux;
        VirtualJoysticks = virtualJoysticks;
        VirtualJoystickAxis = virtualJoystickAxis;
        VirtualButtons = virtualButtons;
        ButtonListeners = buttonListeners;
        AxisListeners = axisListeners;

        // Check if control mapping set as active
        IsControlActive = InputController.MappingNames[id].MappingInUse;

        foreach(var mappingDisplay in mappingDisplays) {
            mappingDisplay.SetActive(IsControlActive);

            mappingDisplay.Setup(InputController.MappingNames[id].MappingName);
        }

        foreach(var virtualButton in VirtualButtons) {
            virtualButton.SetUp(ButtonListeners, InputController.MappingNames[id].ButtonName, InputController.MappingNames[id].MappingInUse);
        }

        // Needs InputController.obj to be set. Applies the current touch setting so virtual
        // controls start hidden when touch is off or the mapping is unused.
        SetTouchInput(InputController.obj.TouchInputEnabled);
    }

    // Tries to find any key and any control input
    public void Interpret() {
        // Inactive mappings skip all polling, so their listeners never fire.
        if(!IsControlActive) {
            return;
        }

        // Buttons are polled before axes, so within one frame the button event reaches listeners
        // first.
        InterpretButton();
        InterpretAxis();
    }

    // Find button
    public void InterpretButton() {
        // Find any key that was pressed down
        string key = GetKeyDown();
        // Axes used as buttons are checked only when no key went down this frame.
        if(string.IsNullOrEmpty(key)) {
            key = GetAxisDown();
        }

        // If some key was pressed down
        if(!string.IsNullOrEmpty(key)) {

            // Key was pressed only first frame
            if(!WasButtonDownLastFrame) {
                // Input.GetKeyDown is true for one frame only, but an axis used as a button stays
                // down while held. This flag makes a held axis fire once until it is released.
                WasButtonDownLastFrame = true;

                foreach(var buttonListener in ButtonListeners) {
                    buttonListener.Invoke(key);
                }
            }

        } else {
            // Cleared on any frame without a press, which re-arms the next press.
            WasButtonDownLastFrame = false;
        }

    }

    // Find axis
    public void InterpretAxis() {
        // Find the strongest larger than "zero point" axis value
        float largest = 0f;
        // Stays null unless some input beats zero. In that case listeners are not called.
        string axisName = null;

        // Check which axis has the largest input
        foreach(var axis in Axis) {
            // MultiplyFactor can scale or flip an axis. Values are compared by magnitude but keep
            // their sign, so -0.8 beats 0.5 and -0.8 is reported.
            float value = Input.GetAxis(axis.AxisName) * axis.MultiplyFactor;
            // The comparison is strict, so a tie keeps the earlier axis, and a joystick must
            // exceed every axis to win.
            if(Mathf.Abs(value) > Mathf.Abs(largest)) {
                largest = value;
                axisName = axis.AxisName;
            }
        }

        // Check which virtual joystick has the largest input
        foreach(var virtualJoystick in VirtualJoysticks) {
            var vectorValue = virtualJoystick.Interpret();
            switch(VirtualJoystickAxis) {
                case VirtualJoystickAxis.HORIZONTAL:
                    if(Mathf.Abs(vectorValue.x) > Mathf.Abs(largest)) {
                        largest = vectorValue.x;
                        // The joystick's GameObject name is reported as the axis name.
                        axisName = virtualJoystick.name;
                    }
                    break;
                case VirtualJoystickAxis.VERTICAL:
                    if(Mathf.Abs(vectorValue.y) > Mathf.Abs(largest)) {
                        largest = vectorValue.y;
                        axisName = virtualJoystick.name;
                    }
                    break;
            }
        }

        // If any axis or virtual stick has any non zero value
        if(Mathf.Abs(largest) >= 0.0001f) {

            // Magnitudes below 0.0001 count as rest and send nothing, not a zero. While input
            // persists, listeners are called every frame.
            foreach(var axisListener in AxisListeners) {
                axisListener.Invoke(axisName, largest);
            }

        }

    }

    // Find any button that was pressed down
    public string GetKeyDown() {
        foreach(var key in Buttons) {
            if(Input.GetKeyDown(key)) {
                // The first key in list order wins, reported by its KeyCode enum name.
                return key.ToString();
            }
        }

        return null;
    }

    // Find any axis that has a certain value which counts as button pressed
    public string GetAxisDown() {
        foreach(var axis in ButtonAxis) {
            if(axis.IsDown()) {
                // Reports the axis name, so button listeners may receive either a key name or an
                // axis name.
                return axis.AxisName;
            }
        }

        return null;
    }

    // Enable/disable touch input objects
    public void SetTouchInput(bool touch) {
        foreach(var virtualButton in VirtualButtons) {
            // Shown only when touch is enabled and this mapping is in use.
            virtualButton.gameObject.SetActive(touch && InputController.MappingNames[ID].MappingInUse);
        }

        foreach(var virtualJoystick in VirtualJoysticks) {
            virtualJoystick.gameObject.SetActive( touch && InputController.MappingNames[ID].MappingInUse);
        }
    }

}
