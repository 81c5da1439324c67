public class ButtonData {
    // --- Variables --- //
    public bool MappingInUse;                                                                       // Is control mapping in use
    public string MappingName;                                                                      // Name shown on control indicators
    public string ButtonName;                                                                       // Name shown on virtual buttons

    public ButtonData(bool mappingInUse, string mappingName, string buttonName) {
        MappingInUse = mappingInUse;
        MappingName = mappingName;
        ButtonName = buttonName;
    }
}
