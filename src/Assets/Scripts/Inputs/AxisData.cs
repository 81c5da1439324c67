public class AxisData {
    // --- Variables --- //
    public string AxisName;                                                                         // Axis name
    public float MultiplyFactor;                                                                    // Factor to multiply axis value with

    public AxisData(string axisName, float multiplyFactor = 1) {
        AxisName = axisName;
        MultiplyFactor = multiplyFactor;
    }
}
