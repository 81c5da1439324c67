using UnityEngine;
using TMPro;

/// <summary>
/// Registers itself with GameController in Start, which relies on GameController.obj being set in
/// Awake.
/// </summary>
public class Car : MonoBehaviour {

    // --- Variables --- //
    public float Speed, TargetSpeed = 7;
    public bool IsPlayerCar; 
    public SpriteRenderer sr;

    // --- Core methods --- //

    void Awake() {

    }

    void Start() {
        // Each channel stays in 0.2–0.8, so no car is near pure black or white.
        sr.color = new Color(Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f), Random.Range(0.2f, 0.8f));
        if(IsPlayerCar) {
            GameController.obj.PlayerCar = this;
        }
        GameController.obj.Cars.Add(this);

        // Starts far below TargetSpeed (0.8–0.95 against 7). Only non-player cars then ease toward
        // TargetSpeed.
        Speed = Random.Range(0.8f, 0.95f);

    }

    void Update() {
        // Do nothing when not playing
        if(GameController.obj.GameState != GameStates.PLAYING) {
            return;
        }

        // Do nothing when in countdown
        if(GameController.obj.CountDown > 0) {
            return;
        }

        // Move forward
        transform.Translate(Speed * Time.deltaTime, 0f, 0f);

        // Player car may not stay at top speed that you can invoke every time
        if(!IsPlayerCar) {
            // Closes 0.3 * deltaTime of the gap to TargetSpeed each frame. The player car's Speed
            // is not touched here.
            Speed = Mathf.Lerp(Speed, TargetSpeed, 0.3f * Time.deltaTime);
        }

    }

}
