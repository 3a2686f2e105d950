using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the position within the current chapter as "level/levels in chapter".
/// </summary>
public class LevelNumber : MonoBehaviour
{
	public Text levelNumberText;
	string[] languageChapters;
	int currentChapterLevels;
	int currentIndex;
	void Start ()
	{
		TextAsset languageChapterList = Resources.Load(SaveSystem.Instance.GetCurrentLanguage() + "Chapter") as TextAsset;
		// Each line of "<language>Chapter" holds the cumulative count of levels up to the end of
		// that chapter. Every line must be a number, because an empty line, such as one left by a
		// final newline, makes int.Parse throw.
		languageChapters = languageChapterList.text.Split(System.Convert.ToChar(10));
	}

	public void UpdateText ()
	{
		currentIndex = SaveSystem.Instance.GetCurrentIndex();
		currentIndex--;
		for (int i = 0; i < languageChapters.Length; i++)
		{
			// Example: lines "25" and "50", and a saved index of 31, which becomes 30. The first
			// line above 30 is 50, so the chapter has 25 levels and the text reads "5/25". If no
			// line is larger, the values from the last call stay.
			if (int.Parse(languageChapters[i]) > currentIndex)
			{
				currentChapterLevels = int.Parse(languageChapters [i]) - (i == 0 ? 0 : int.Parse(languageChapters [i - 1]));
				currentIndex -= (i == 0 ? 0 : int.Parse (languageChapters [i - 1]));
				break;
			}
		}
		levelNumberText.text = currentIndex + "/" + currentChapterLevels;
	}

	public void IncrementText ()
	{
		// Shows the next position without reading the chapter file again.
		levelNumberText.text = (currentIndex + 1) + "/" + currentChapterLevels;
	}
}
