/*
 * On Start, becomes GameController's finish, whose x position ends the race.
 */
using UnityEngine;
using TMPro;

public class Checkered : MonoBehaviour {
    
    void Start() {
        GameController.obj.Finish = this;
    }

    void Update() {
       
    }

}
