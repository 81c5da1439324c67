using UnityEngine;
using TMPro;

/**
* This class moves camera with smooth transition
*/
public class CameraMove : MonoBehaviour {

    // --- Variables --- //
    public Transform CameraTarget;                                  // Target object
    /// <summary>
    /// The fraction of the remaining distance covered per second. At 60 fps each frame closes about
    /// 4/60 ≈ 6.7% of the gap, so the camera eases in.
    /// </summary>
    public const float CAMERA_LERP_SPEED = 4f;                      // Speed of the transition

    void Start() {

    }

    /// <summary>
    /// Vector2.Lerp drops z, so z is set back to -10 every frame to keep the camera at a fixed
    /// depth.
    /// </summary>
    void Update() {
        // Don't do anything if there is no target
        if(CameraTarget != null) {
            // Lerp from current position towards target position
            Vector3 pos = Vector2.Lerp(transform.position, CameraTarget.transform.position, CAMERA_LERP_SPEED * Time.deltaTime);

            // Set camera distance a bit further
            pos.z = -10f;

            // Set new position of the camera towards the target position
            transform.position = pos;
        }
    }

}
