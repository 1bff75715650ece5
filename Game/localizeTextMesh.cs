/*
 * Translates this TextMesh's text once, on enable. A null result means Translate is not loaded
 * yet, so it tries again the next time the object is enabled.
 */
using UnityEngine;

public class localizeTextMesh : MonoBehaviour {

	bool isLocalized;

	void OnEnable ()
	{
		if (!isLocalized)
		{


			string translatedString = GameGlobal.Instance.mTranslate.Localize (GetComponent<TextMesh> ().text);

			if (translatedString != null) 
			{
				GetComponent<TextMesh>().text = translatedString;
				isLocalized = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
}
