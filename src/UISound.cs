using UnityEngine;

public class UISound : MonoBehaviour
{
   
    // Use this for initialization
	void Start ()
    {
	
	}

    /// <summary>
    /// Uses a separate object so the sound outlives scene loads and plays while the listener is
    /// paused. The object is removed one second after the clip ends.
    /// </summary>
    public void PlaySound(AudioClip inClip)
    {
        //Check if we actually have an AudioClip to play
        if (inClip != null)
        {
            GameObject oneshotAudio = new GameObject("OneShotAudio"); // create the temp object
            AudioSource aSource = oneshotAudio.AddComponent<AudioSource>(); // add an audio source
            aSource.clip = inClip; // define the clip
            aSource.ignoreListenerPause = true;

            aSource.Play(); // start the sound
            DontDestroyOnLoad(oneshotAudio);

            Destroy(oneshotAudio, inClip.length + 1f); // destroy object after clip duration
        }
    }
		
}
