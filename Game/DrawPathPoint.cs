using UnityEngine;

public class DrawPathPoint : MonoBehaviour {
    public bool draw = true;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Editor-only marker, drawn as a sphere of radius 1.
    /// </summary>
    void OnDrawGizmos() {
        if (draw) {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(this.transform.position, 1);
        }
    }
}
