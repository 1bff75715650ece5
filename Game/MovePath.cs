/*
 * Each frame moves the object along the point array of a SetPathWithChildren, restarting progress
 * at zero once it reaches 1 and keeping the object's own height.
 */
using UnityEngine;

public class MovePath : MonoBehaviour {

    float mTime = 0;

    public float speed;

    public SetPathWithChildren mPath;

    // Use this for initialization
    void Start() {
        mTime = 0;
    }

    void OnEnable() {
    }

    // Update is called once per frame
    void Update() {
        if (mTime >= 1)
            mTime = 0;

        float height = transform.position.y;

        Vector3 pos = Spline.MoveOnPath(mPath.mPoins, transform.position, ref mTime, speed, 100f, EasingType.Linear, true, true);
        // Restoring the saved y keeps motion horizontal.
        pos.y = height;
        transform.position = pos;
    }
}
