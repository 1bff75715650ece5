/*
 * Casts three parallel rays each frame, one at the centre and one offset by radius to each side,
 * so the shot covers a width of twice radius. A layer 0 hit ends the shot first. Otherwise any
 * enemy cast that hits damages an Enemy and hides the shot.
 */
using UnityEngine;

public class BulletVolumen : Bullet {
    protected Collider[] hitColliders;
    public float radius = 2;
    private void Start()
    {
        isDesactive = false;
        originalScale = transform.localScale;
        inited = true;
    }

    void Update () {
        if (isDesactive ) { return; }
        if (!running || stop) { return; }

        // Starts one frame of travel behind the shot, so each ray covers the path since the last
        // frame plus one unit ahead of the shot.
        Vector3 startPos = transform.position - transform.forward * (Time.deltaTime * bulletSpeed);
        Vector3 dir = transform.forward;

        int wallLayer   = 1 << 0;
        int enemyLayer  = 1 << 9;
        RaycastHit hit;
        if (Physics.Raycast(startPos, dir, out hit, (Time.deltaTime * bulletSpeed) + 1.0F, wallLayer, QueryTriggerInteraction.Ignore))
        {
            running = false;
            UnShow();
            // The wall stops the shot, so nothing behind it is hit.
            return;
        }
        if (Physics.Raycast(startPos, dir, out hit, (Time.deltaTime * bulletSpeed) + 1.0F, enemyLayer, QueryTriggerInteraction.Collide))
        {
            running = false;
            if (hit.collider.GetComponent<Enemy>())
            {
                hit.collider.GetComponent<Enemy>().Damage(this.damage);
            }
            UnShow();
        }

        // The side casts still run after the centre cast has hit, so in one frame one shot can
        // damage up to three enemies, or the same enemy more than once.
        if (Physics.Raycast(startPos + this.transform.right * radius, dir, out hit, (Time.deltaTime * bulletSpeed) + 1.0F, enemyLayer, QueryTriggerInteraction.Collide))
        {
            running = false;
            if (hit.collider.GetComponent<Enemy>())
            {
                hit.collider.GetComponent<Enemy>().Damage(this.damage);
            }
            UnShow();
        }

        if (Physics.Raycast(startPos - this.transform.right*radius , dir, out hit, (Time.deltaTime * bulletSpeed) + 1.0F, enemyLayer, QueryTriggerInteraction.Collide))
        {
            running = false;
            if (hit.collider.GetComponent<Enemy>())
            {
                hit.collider.GetComponent<Enemy>().Damage(this.damage);
            }
            UnShow();
        }
        
    }
}
