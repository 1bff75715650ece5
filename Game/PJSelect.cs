/*
 * Per-character data: 1-based number indexing saved progress, and display name.
 */
using UnityEngine;

public class PJSelect : MonoBehaviour {
    public int numPJ;
    public string pjName;
    public string description;
    public GameObject view3DObject;
}
