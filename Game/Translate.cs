using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class Translate : MonoBehaviour {
	/// <summary>
	/// The whole raw file text, kept after parsing.
	/// </summary>
	private string mCSV;
	/// <summary>
	/// Maps a language name to that language's table of key to translated text.
	/// </summary>
	private Hashtable mHasTable;

	
	private Hashtable englishNotRevisedHashTable;
	private Hashtable englishhHashTable;
	private Hashtable spanishHashTable;
	private Hashtable frenchHashTable;
	private Hashtable germanHashTable;
	private Hashtable italianHashTable;
	private Hashtable dutchHashTable;
	private Hashtable portugueseHashTable;
	private Hashtable chineseHashTable;
	private Hashtable japaneseHashTable;
	private Hashtable koreanHashTable;
	private Hashtable polishHashTable;
	private Hashtable russianhHashTable;
	private Hashtable chineseTradHashTable;
	private Hashtable masterHashTable;

	private StreamReader mLanguageFile;

	/// <summary>
	/// Set only at the end of Start, once every table is filled and registered.
	/// </summary>
	public bool isInit;
	
	// Use this for initialization
	private IEnumerator Start () {

		DontDestroyOnLoad(this);

			string filePath = Path.Combine(Application.streamingAssetsPath, "languages_tsv.txt");

			// A path containing a scheme is read as a URL through WWW; any other path is read
			// directly from disk.
			if (filePath.Contains("://"))
			{
				WWW www = new WWW(filePath);
				yield return www;
				mCSV = www.text;
			}
			else
			{
				mCSV = File.ReadAllText(filePath);
			}

		
		mHasTable = new Hashtable();

		
		englishNotRevisedHashTable = new Hashtable();

		englishhHashTable = new Hashtable();

		spanishHashTable = new Hashtable();

		frenchHashTable = new Hashtable();

		italianHashTable = new Hashtable();

		dutchHashTable = new Hashtable();

		portugueseHashTable = new Hashtable();

		germanHashTable = new Hashtable();

		chineseHashTable = new Hashtable();

		japaneseHashTable = new Hashtable();

		koreanHashTable = new Hashtable();

		polishHashTable = new Hashtable();

		russianhHashTable = new Hashtable();

		chineseTradHashTable = new Hashtable();


		// Lines are split on '\n' only, so a '\r' from CRLF line endings stays at the end of each
		// line's last column.
		string[] lines = mCSV.Split('\n');

		foreach (string line in lines) 
		{
			string[] line2 = line.Split ('\t');
			for (int i = 0; i < line2.Length; i++) 
			{
				string currentString = line2 [i];

				// Column i goes to table i, always keyed by column 0. When a key appears on
				// several lines, the first line wins. A line with fewer columns simply leaves its
				// key out of the later tables.
				if (i == 0 && !englishNotRevisedHashTable.ContainsKey(line2 [0]))
				{
					englishNotRevisedHashTable.Add (line2 [0], currentString);
				}
				if (i == 1 && !englishhHashTable.ContainsKey(line2 [0]))
				{
					englishhHashTable.Add (line2 [0], currentString);
				}
				if (i == 2 && !spanishHashTable.ContainsKey(line2 [0]))
				{
					spanishHashTable.Add (line2 [0], currentString);
				}
				if (i == 3 && !frenchHashTable.ContainsKey(line2 [0]))
				{
					frenchHashTable.Add (line2 [0], currentString);
				}

				if (i == 4 && !italianHashTable.ContainsKey(line2 [0]))
				{
					italianHashTable.Add (line2 [0], currentString);
				}
				if (i == 5 && !dutchHashTable.ContainsKey(line2 [0]))
				{
					dutchHashTable.Add (line2 [0], currentString);
				}
				if (i == 6 && !portugueseHashTable.ContainsKey(line2 [0]))
				{
					portugueseHashTable.Add (line2 [0], currentString);
				}
				if (i == 7 && !germanHashTable.ContainsKey(line2 [0]))
				{
					germanHashTable.Add (line2 [0], currentString);
				}

				if (i == 8 && !chineseHashTable.ContainsKey(line2 [0]))
				{
					chineseHashTable.Add (line2 [0], currentString);
				}
				if (i == 9 && !japaneseHashTable.ContainsKey(line2 [0]))
				{
					japaneseHashTable.Add (line2 [0], currentString);
				}
				if (i == 10 && !koreanHashTable.ContainsKey(line2 [0]))
				{
					koreanHashTable.Add (line2 [0], currentString);
				}
				if (i == 11 && !polishHashTable.ContainsKey(line2 [0]))
				{
					polishHashTable.Add (line2 [0], currentString);
				}

				if (i == 12 && !russianhHashTable.ContainsKey(line2 [0]))
				{
					russianhHashTable.Add (line2 [0], currentString);
				}
				if (i == 13 && !chineseTradHashTable.ContainsKey(line2 [0]))
				{
					chineseTradHashTable.Add (line2 [0], currentString);
				}
			}
		}
		
		mHasTable.Add("English_noRevision", englishNotRevisedHashTable);
		mHasTable.Add("English", englishhHashTable);
		mHasTable.Add("Spanish", spanishHashTable);
		mHasTable.Add("French", frenchHashTable);
		mHasTable.Add("Italian", italianHashTable);
		mHasTable.Add("Dutch", dutchHashTable);
		mHasTable.Add("Portuguese", portugueseHashTable);
		mHasTable.Add("German", germanHashTable);
		mHasTable.Add("ChineseSimplified", chineseHashTable);
		mHasTable.Add("Japanese", japaneseHashTable);
		mHasTable.Add("Korean", koreanHashTable);
		// The "Turkish" name is served from column 11, which is the table filled into
		// polishHashTable.
		mHasTable.Add("Turkish", polishHashTable);
		mHasTable.Add("Russian", russianhHashTable);
		mHasTable.Add("ChineseTraditional", chineseTradHashTable);

		masterHashTable = englishNotRevisedHashTable;

		isInit = true;
	}

	public string Localize(string mString)
	{
		if (!isInit)
		{
			return null; // no se ha creado el translate, no puede leer de un textaset vacio
		}

		string key = mString;
		
		if (key == null)
			return null;

		Hashtable currentHashTable;

		string currentLanguge;

		// Any system language not in this list, Polish included, falls back to "English".
		// "Chinese" is mapped to "ChineseSimplified" first.
		currentLanguge = Application.systemLanguage.ToString ();

		if(currentLanguge.Equals("Chinese"))
		{
			currentLanguge = "ChineseSimplified";
		}
		
		if(currentLanguge != "English" && currentLanguge != "Spanish" && currentLanguge != "French" && currentLanguge != "German" &&  currentLanguge != "ChineseSimplified" && currentLanguge != "ChineseTraditional" && currentLanguge != "Italian" &&
			currentLanguge != "Dutch" && currentLanguge != "Portuguese"  && currentLanguge != "Chinese" && currentLanguge != "Japanese" && currentLanguge != "Korean" && currentLanguge != "Russian" && currentLanguge != "Turkish" )
		{
			currentLanguge = "English";
		}
			
		currentHashTable = mHasTable [currentLanguge] as Hashtable;

		// Normalises line breaks: strips '\r' and drops single spaces around '\n'. For example,
		// "Hello \nWorld" becomes "Hello\nWorld".
		key = key.Replace("\r", string.Empty);
		key = key.Replace(" \n ", "\n");
		key = key.Replace(" \n", "\n");
		key = key.Replace("\n ", "\n");

		// The file stores line breaks as "*_*". Four spacings of the marker are tried in order, so
		// "Hello\nWorld" matches a key of "Hello*_*World", "Hello*_* World", "Hello *_*World" or
		// "Hello *_* World".
		string Key2 = key.Replace("\n", "*_*");
		string Key2_1 = key.Replace("\n", "*_* ");
		string Key2_2 = key.Replace("\n", " *_*");
		string Key2_3 = key.Replace("\n", " *_* ");

		if (currentHashTable.ContainsKey(Key2))
		{
			string translated = currentHashTable [Key2] as string;
			
			// The spaced marker forms are replaced before the bare "*_*", so the surrounding
			// spaces are removed along with the marker.
			translated = translated.Replace(" *_* ", "\n");
			translated = translated.Replace(" *_*", "\n");
			translated = translated.Replace("*_* ", "\n");
			translated = translated.Replace("*_*", "\n");
			return translated;
		}
		else if (currentHashTable.ContainsKey(Key2_1))
		{
			string translated = currentHashTable [Key2_1] as string;
			
			translated = translated.Replace(" *_* ", "\n");
			translated = translated.Replace(" *_*", "\n");
			translated = translated.Replace("*_* ", "\n");
			translated = translated.Replace("*_*", "\n");
			return translated;
		}
		else if (currentHashTable.ContainsKey(Key2_2))
		{
			string translated = currentHashTable [Key2_2] as string;
			
			translated = translated.Replace(" *_* ", "\n");
			translated = translated.Replace(" *_*", "\n");
			translated = translated.Replace("*_* ", "\n");
			translated = translated.Replace("*_*", "\n");
			return translated;
		}
		else if (currentHashTable.ContainsKey(Key2_3))
		{
			string translated = currentHashTable [Key2_3] as string;
			
			translated = translated.Replace(" *_* ", "\n");
			translated = translated.Replace(" *_*", "\n");
			translated = translated.Replace("*_* ", "\n");
			translated = translated.Replace("*_*", "\n");
			return translated;
		}
		else
		{
			// When no key matches, the input is returned unchanged, without the line-break
			// normalisation.
			return mString;
		}
	}

	void write()
	{
	}
}
