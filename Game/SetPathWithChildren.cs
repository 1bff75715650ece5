/*
 * Copies the world positions of the object's children, in hierarchy order, into mPoins at start,
 * or whenever PreparePoints is called again.
 */
using UnityEngine;

public class SetPathWithChildren : MonoBehaviour {
    public bool loop;

    [HideInInspector]
    public Vector3[] mPoins;

    public bool draw = true;

    // Use this for initialization
    void Start() {
        PreparePoints();
    }

    // Update is called once per frame
    void Update() {
    }

    public void PreparePoints() {
        if (!loop) {
            mPoins = new Vector3[transform.childCount];
        }
        else {
            // With loop set, one extra slot holds the first child's position again to close the
            // path, so loop needs at least one child.
            mPoins = new Vector3[transform.childCount + 1];
        }

        int _i = 0;

        foreach (Transform _t in transform) {
            mPoins[_i++] = _t.position;
        }

        if (loop) {
            mPoins[transform.childCount] = transform.GetChild(0).position;
        }
    }
}
