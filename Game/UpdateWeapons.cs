/*
 * Shows at most one of six weapon objects by a 1-based index. The index comes first from
 * currentShotgun in saved progress, then from each ArmasGUIManager.SelectedWeapon event once a
 * scene named GUI is loaded. Both paths hide all six, activate the match, and then call
 * CharControlller.FindWeapons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class UpdateWeapons : MonoBehaviour
{
    public GameObject Weapon01;
    public GameObject Weapon02;
    public GameObject Weapon03;
    public GameObject Weapon04;
    public GameObject Weapon05;
    public GameObject Weapon06;

    void Start()
    {
        // All six are hidden first, so an index outside 1–6 leaves no weapon shown.
        Weapon01.SetActive(false);
        Weapon02.SetActive(false);
        Weapon03.SetActive(false);
        Weapon04.SetActive(false);
        Weapon05.SetActive(false);
        Weapon06.SetActive(false);

        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 1)
        {
            Weapon01.SetActive(true);
        }
        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 2)
        {
            Weapon02.SetActive(true);
        }
        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 3)
        {
            Weapon03.SetActive(true);
        }
        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 4)
        {
            Weapon04.SetActive(true);
        }
        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 5)
        {
            Weapon05.SetActive(true);
        }
        if (GameGlobal.Instance.gameProgress.myProgress.currentShotgun == 6)
        {
            Weapon06.SetActive(true);
        }

        CharControlller.instance.FindWeapons();

        StartCoroutine(WaitForGUI());
    }

    IEnumerator WaitForGUI() 
    {
        bool GUILoaded = false;

        // Checks the loaded scenes every 0.1 s and subscribes only after one named GUI appears;
        // the wait follows even the successful check, so this is at least 0.1 s after start.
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

        ArmasGUIManager.instance.SelectedWeapon += OnSelectedWeapon;
    }

    /// <summary>
    /// Handler for the GUI's weapon choice; weapon uses the same 1-based numbering as
    /// currentShotgun, so for example 3 shows only Weapon03.
    /// </summary>
    void OnSelectedWeapon(int weapon) 
    {
        Weapon01.SetActive(false);
        Weapon02.SetActive(false);
        Weapon03.SetActive(false);
        Weapon04.SetActive(false);
        Weapon05.SetActive(false);
        Weapon06.SetActive(false);

        if(weapon == 1)
        {
            Weapon01.SetActive(true);
        }
        if(weapon == 2)
        {
            Weapon02.SetActive(true);
        }
        if(weapon == 3)
        {
            Weapon03.SetActive(true);
        }
        if(weapon == 4)
        {
            Weapon04.SetActive(true);
        }
        if(weapon == 5)
        {
            Weapon05.SetActive(true);
        }
        if(weapon == 6)
        {
            Weapon06.SetActive(true);
        }

        // Called after the switch, so it runs with only the chosen weapon active.
        CharControlller.instance.FindWeapons();
    }
}
