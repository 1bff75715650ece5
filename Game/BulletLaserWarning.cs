/*
 * Stretches a warning beam to Z scale 40 when enabled, then each frame shortens or lengthens it to
 * reach the first wall or barrier ahead.
 */
using UnityEngine;

public class BulletLaserWarning : MonoBehaviour {
    float mTime;
    float distance = 30f;
    float debug_scale = 1f / 6f;

    void OnEnable() {
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 40);
    }

    void Update() {
        PreUpdate();
    }

    private void PreUpdate() {
        Vector3 startPos = transform.position;
        Vector3 dir = transform.forward;

        int wallLayer = 1 << 10;
        int barrierLayer = 1 << 0;
        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, 200.0F, barrierLayer | wallLayer, QueryTriggerInteraction.Ignore))
        {
            distance = hit.distance;
            // Uses the same 1/6 ratio as the laser, so a 12-unit hit gives a Z scale of 2.
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, distance * debug_scale);
        }
    }
}
