/*
 * Keeps one persistent object that turns the screen to follow the device between landscape left
 * and right, recording the side in s_orientation.
 */
using UnityEngine;

public class CheckingDeviceRotation : MonoBehaviour {

    public const string LEFT = "LEFT";
    public const string RIGHT = "RIGHT";
    
    private static bool b_isFirst;
    public static string s_orientation = LEFT;

    void Awake() {
        // The static flag lets only the first instance survive scene loads; later copies destroy
        // themselves at once.
        if (!b_isFirst) {
            b_isFirst = true;

            s_orientation = LEFT;
            DontDestroyOnLoad(gameObject);
        }
        else {
            DestroyImmediate(gameObject);
        }
    }

    void Update() {
		// Other device orientations, such as portrait or face up, leave the screen unchanged.
		if ((int)Screen.orientation != (int)Input.deviceOrientation) {
			if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) {
                s_orientation = RIGHT;
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) {
                s_orientation = LEFT;
				Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
			}
		}
	}
}
