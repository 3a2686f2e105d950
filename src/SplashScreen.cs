/*
 * Shows a loading screen while the label animates. Half a second after Start, the scene at build
 * index 1 begins loading asynchronously, and its progress fills progressImage each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SplashScreen : MonoBehaviour
{

	public Image progressImage;
	public Text loadingText;
	public Text progrresPercent;
	AsyncOperation async; 
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (LoadingAnim ());
		Invoke ("LoadLevel", 0.5f);
	}
	void LoadLevel(){

		async = Application.LoadLevelAsync (1);
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (async == null)
			return;
		// Until LoadLevel runs, async is null, so the bar stays unchanged for the first half
		// second.
		progressImage.fillAmount = async.progress;

	}

	IEnumerator LoadingAnim(){

		while (true) {
			// The label cycles through four fixed strings that add one dot at a time, each shown
			// for 0.2 s, until the scene changes.
			loadingText.text = " يراﺬﮔرﺎﺑ لﺎﺣ رد";
			yield return new WaitForSeconds (0.2f);
			loadingText.text = ". يراﺬﮔرﺎﺑ لﺎﺣ رد";

			yield return new WaitForSeconds (0.2f);
			loadingText.text = ".. يراﺬﮔرﺎﺑ لﺎﺣ رد";
			yield return new WaitForSeconds (0.2f);
			loadingText.text = "... يراﺬﮔرﺎﺑ لﺎﺣ رد";


			yield return new WaitForSeconds (0.2f);
		}
	}

}
