/*
 * Mutes or unmutes all audio through AudioListener.volume and saves the choice as Sound (1 on by
 * default, 0 off). noSound flips with each change, and also at Start if sound was saved as off.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
	public GameObject noSound;
	// Use this for initialization
	void Start ()
	{
		if (SaveSystem.GetInt ("Sound", 1) == 0) {
			noSound.SetActive (!noSound.activeSelf);
			AudioListener.volume = 0;
			
		}
	}
	
	public void OnClick ()
	{
		if (SaveSystem.GetInt ("Sound", 1) == 1) {
			noSound.SetActive (!noSound.activeSelf);
			AudioListener.volume = 0;

			SaveSystem.SetInt ("Sound", 0);

		} else {
			noSound.SetActive (!noSound.activeSelf);
			AudioListener.volume = 1;

			SaveSystem.SetInt ("Sound", 1);
			
		}
	}
}
