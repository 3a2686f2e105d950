/*
 * Holds the language word files and serves their lines. ParseCurrentLanguageText must run first:
 * it loads the file named after the current language into WordInFile, which the other readers
 * index. Lines hold tab-separated fields, and OriginWord returns the first one.
 */
using UnityEngine;

public class DataParser : MonoBehaviour {

	private string[] WordInFile;

	public TextAsset[] textFiles;


	static DataParser instance = null;
	public static DataParser Instance {

		get
		{	
			if(instance == null)
			{
				// Creates a bare DataParser when none has woken yet.
				GameObject go = new GameObject("DataParser");
				instance = go.AddComponent<DataParser>();
			}


			return instance;
		}
	}

	void Awake()
	{

		// A later copy is destroyed at once, so only the first instance survives scene loads.
		if(instance)
			DestroyImmediate(gameObject);
		else
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

	}
		
	void Start () {


		print (textFiles [0].name);
	}

	public string[] GetListOfLanguages () {
		string[] languageNames = new string[textFiles.Length];
		for (int i = 0; i < textFiles.Length; i++) {
			languageNames [i] = textFiles [i].name;
		}
		return languageNames;
	}

	public int ParseCurrentLanguageText () {
		
		string currentLanguage = SaveSystem.Instance.GetCurrentLanguage ();
		foreach (var file in textFiles) {
			// If no file matches, WordInFile keeps its previous lines.
			if (file.name == currentLanguage) {
				string fileData = file.text.Trim ();

				WordInFile = fileData.Split ('\n');
			}
		}

		return WordInFile.Length;
	}

	public string[] GetNameAndTranslation () {
		
		return WordInFile [SaveSystem.Instance.GetCurrentIndex() + 1].Split ('\t');


	}

	public int  GetNumberOfCurrentLanguageLevels () {
		if (WordInFile.Length==0) {
			print (">>>>>>>>>>>NO levels!!!!");
		}
		return WordInFile.Length;
	}

	public string OriginWord(int index)
	{
		string[] splitData = WordInFile[index].Split('\t');
		return splitData[0];
	}

}
