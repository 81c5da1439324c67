using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Treats an analog axis as a button that is down once the value reaches Threshold from the chosen
/// side.
/// </summary>
public class AxisInterpreter {
    // --- Variables --- //
    public string AxisName;
    public bool GreaterThan;                                                                        // Is value above or below being down
    public float Threshold;                                                                         // Threshold for consideration being down

    public AxisInterpreter(string axisName, bool greaterThan, float threshold) {
        AxisName = axisName;
        GreaterThan = greaterThan;
        Threshold = threshold;
    }

    // Check if value is above or below threshold and return if down
    public bool IsDown() {
        // Both comparisons are inclusive. For example, with GreaterThan and 0.5, the button is
        // down at 0.5 and above. Without GreaterThan and with -0.5, it is down at -0.5 and below.
        if(GreaterThan) {
            if(Input.GetAxis(AxisName) >= Threshold) {
                return true;
            }
        } else {
            if(Input.GetAxis(AxisName) <= Threshold) {
                return true;
            }
        }

        return false;
    }
}
