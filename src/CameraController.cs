/*
 * Fits the orthographic camera to the screen against a 1080x1920 reference.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public GameObject BgRoot;
	void Start () {
		//1080x1920
		float screenRatio = (float)Screen.width / Screen.height;
		if (screenRatio >= 0.5625f) {
			float widthRatio = Screen.width / 1080f;
			float heightRatio = Screen.height / 1920f;

			// The factor works out to 0.5625 divided by the aspect ratio, e.g. 0.75 at 1536x2048;
			// BgRoot is then moved to y equal to minus the new size.
			Camera.main.GetComponent<Camera>().orthographicSize *= heightRatio / widthRatio;
			BgRoot.transform.position = new Vector3 (BgRoot.transform.position.x, -Camera.main.GetComponent<Camera>().orthographicSize, BgRoot.transform.position.z);
		} else {
			Camera.main.GetComponent<Camera>().orthographicSize = 5.488304f;
		}
	}
}
