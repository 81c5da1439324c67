/*
 * Describes one input binding, either an axis name or a key code, together with the on-screen
 * indicator for it. The binding is given once for all platforms or separately for Windows, Mac and
 * Linux. Each constructor fills only one of these four forms, and the other fields keep their
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class Control {
    // --- Variables --- //
    public string AxisName = string.Empty;                                                          // Axis name
    public string AxisNameWin;                                                                      // Axis name on Windows
    public string AxisNameMac;                                                                      // Axis name on Mac
    public string AxisNameLinux;                                                                    // Axis name on Linux
    /// <summary>
    /// KeyCode.Help marks no shared key; it stays so after any constructor except the single-key
    /// one.
    /// </summary>
    public KeyCode KeyCode = KeyCode.Help;                                                          // Button name
    public KeyCode KeyCodeWin;                                                                      // Button name on Windows
    public KeyCode KeyCodeMac;                                                                      // Button name on Mac
    public KeyCode KeyCodeLinux;                                                                    // Button name on Linux

    public ControlIndicator Indicator;                                                              // Virtual button or joystick

    public Control(string axisName, ControlIndicator indicator) {
        AxisName = axisName;
        Indicator = indicator;
    }

    /// <summary>
    /// Leaves AxisName at string.Empty and KeyCode at KeyCode.Help.
    /// </summary>
    public Control(string axisNameWin, string axisNameMac, string axisNameLinux, ControlIndicator indicator) {
        AxisNameWin = axisNameWin;
        AxisNameMac = axisNameMac;
        AxisNameLinux = axisNameLinux;
        Indicator = indicator;
    }

    public Control(KeyCode keyCode, ControlIndicator indicator) {
        KeyCode = keyCode;
        Indicator = indicator;
    }

    public Control(KeyCode keyCodeWin, KeyCode keyCodeMac, KeyCode keyCodeLinux, ControlIndicator indicator) {
        KeyCodeWin = keyCodeWin;
        KeyCodeMac = keyCodeMac;
        KeyCodeLinux = keyCodeLinux;
        Indicator = indicator;
    }

    // Get axis name
    public string GetAxis() {
        // A null AxisName passes this test and is returned as null, not string.Empty.
        if(AxisName != string.Empty) {
            return AxisName;
        }else {
            return string.Empty;
        }
    }

    // Get key name
    public KeyCode GetKey() {
        if(KeyCode != KeyCode.Help) {
            return KeyCode;
        } else {
            return KeyCode.Help;
        }
    }
}
