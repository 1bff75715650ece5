/*
 * Stretches a laser beam forward to the first non-trigger collider on layer 0 or 10, and while
 * running damages a CharControlller it touches. OnEnable sizes the beam once, and Update repeats
 * the cast every frame.
 */
using UnityEngine;

public class BulletLaser : Bullet {
    private float mTimeDamage;
    private float distance = 30f;
    /// <summary>
    /// Turns hit distance into Z scale, so a 30-unit hit gives a Z scale of 5.
    /// </summary>
    float lengthScale = 1f / 6f;

    public override void Show()
    {
        base.Show();
        running = true;
        stop = false;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Vector3 startPos = transform.position;
        Vector3 dir = transform.forward;

        int wallLayer = 1 << 10;
        int barrierLayer = 1 << 0;
        RaycastHit hit;
        if ((Physics.Raycast(startPos, dir, out hit, 200.0F, barrierLayer | wallLayer, QueryTriggerInteraction.Ignore)))
        {
            distance = hit.distance;
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, distance * lengthScale);
        }
    }

    void Update() {
        PostUpdate();
    }

    private void PostUpdate() {
        if (!running) { return; }
        Vector3 startPos = transform.position;
        Vector3 dir = transform.forward;

        int wallLayer = 1 << 10;
        int barrierLayer = 1 << 0;
        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, 200.0F, wallLayer | barrierLayer, QueryTriggerInteraction.Ignore))
        {
            distance = hit.distance;
            transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, distance * lengthScale);

            // A hit lands only once the cooldown has run out, then the cooldown restarts at 0.2
            // seconds, so a target held in the beam takes 2 damage about five times a second.
            if (hit.collider.GetComponent<CharControlller>() && mTimeDamage <= 0 && !isDesactive)
            {
                 hit.collider.GetComponent<CharControlller>().Damage(2);
                mTimeDamage = 0.2F;
            }
        }

        // The countdown runs whether or not anything was hit.
        if(mTimeDamage >= 0)
            mTimeDamage -= Time.deltaTime;
    }
}
