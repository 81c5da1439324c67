using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/**
* On-screen touch button
*/
public class VirtualButton : MonoBehaviour, IPointerDownHandler {

    // --- Variables --- //
    public TextMeshProUGUI Label;                                   // Label showing button's name
    public List<System.Action<string>> ButtonListeners;             // Methods to invoke when button is pressed
    public string ButtonName;                                       // Name given to listeners

    public void SetUp(List<System.Action<string>> buttonListeners, string buttonName, bool mappingInUse) {
        ButtonListeners = buttonListeners;
        ButtonName = buttonName;
        Label.text = buttonName;
    }

    // Button was pressed
    public void OnPointerDown(PointerEventData eventData) {
        foreach(var buttonListener in ButtonListeners) {
            buttonListener.Invoke(ButtonName);
        }
    }
}
