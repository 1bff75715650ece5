/*
 * Spawns the character prefab picked in saved progress under parentPJ with the configured local
 * scale and position. It then waits for a scene named GUI and subscribes to
 * PJGUIManager.SelectedPJ. Each selection destroys parentPJ's children and spawns the new prefab
 * the same way, with FindRenders called after every spawn.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class UpdatePJ : MonoBehaviour
{
    public Transform parentPJ;
    public Vector3 localPosition;
    public Vector3 localScale;
    public string[] charPrefabNames;

    void Start() 
    {
        // currentPJ is 1-based: a value of 1 picks charPrefabNames[0], while 0 or a value above
        // the array length throws.
        string charImLoading = charPrefabNames[GameGlobal.Instance.gameProgress.myProgress.currentPJ-1];

        GameObject myGO = Instantiate(Resources.Load("BathedPJ/"+charImLoading,typeof(GameObject))) as GameObject;
        myGO.transform.parent = parentPJ;
        myGO.transform.localScale = localScale;
        myGO.transform.localRotation = Quaternion.identity;
        myGO.transform.localPosition = localPosition;

        CharControlller.instance.FindRenders();

        StartCoroutine(WaitForGUI());
    }

    IEnumerator WaitForGUI() 
    {
        bool GUILoaded = false;

        // Polls every 0.1 s; the wait also runs after the GUI scene is found, so subscribing
        // happens at least 0.1 s after start.
        while(!GUILoaded) 
        {
            foreach(Scene valueScene in SceneManager.GetAllScenes()) 
            {
                if(valueScene.name.Equals("GUI"))
                {
                    GUILoaded = true;
                }
            }

            yield return new WaitForSeconds(0.1f);
        }

        PJGUIManager.instance.SelectedPJ += OnSelectedPJ;
    }

    void OnSelectedPJ(int pjSelected) 
    {
        Debug.Log("OnSelectedPJ");
        // Destroy is deferred to the end of the frame, so the old children still exist when
        // FindRenders runs below.
        foreach(Transform parentsChildTransform in parentPJ)
        {
            Destroy(parentsChildTransform.gameObject);
        }

        string charImLoading = charPrefabNames[pjSelected-1];

        GameObject myGO = Instantiate(Resources.Load("BathedPJ/"+charImLoading,typeof(GameObject))) as GameObject;
        myGO.transform.parent = parentPJ;
        myGO.transform.localScale = localScale;
        myGO.transform.localRotation = Quaternion.identity;
        myGO.transform.localPosition = localPosition;

        CharControlller.instance.FindRenders();
    }
}
