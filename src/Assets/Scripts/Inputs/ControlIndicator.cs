using UnityEngine;
using TMPro;

/**
* Control shown in the controls help panel
*/
public class ControlIndicator : MonoBehaviour {

    // --- Variables --- //
    public TextMeshProUGUI Label;                                   // Label showing mapping's name

    // Show or hide indicator
    public void SetActive(bool active) {
        gameObject.SetActive(active);
    }

    // Show mapping's name
    public void Setup(string mappingName) {
        Label.text = mappingName;
    }
}
