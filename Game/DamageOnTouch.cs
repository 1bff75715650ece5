/*
 * Deals one point of damage to the player when a CharControlller touches this object, then blocks
 * further hits for half a second through a coroutine; while enabled, it also listens to the damage
 * event of the Enemy on the same object.
 */
using UnityEngine;
using System.Collections;

public class DamageOnTouch : MonoBehaviour {

    Enemy mEnemy;

    Vector3 direction;
    float damageTime = 1f;

    // Use this for initialization
    void Start () {
        mEnemy = this.GetComponent<Enemy>();
    }

    // Update is called once per frame
    public void Update () {
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.GetComponent<CharControlller>() != null)
        {
            // damageTime works as a flag: 1 lets a hit through, and 0 means the cooldown is still
            // running.
            if (damageTime == 1)
            {
                CharControlller.instance.Damage(1);
                damageTime = 0;
                StartCoroutine(ResetDamageTime());
            }
        }
    }

    IEnumerator ResetDamageTime()
    {
        yield return new WaitForSeconds(0.5f);
        damageTime = 1;
    }

    public void Damaged(int currentLife)
    {
    }

    void OnEnable()
    {
        mEnemy = this.GetComponent<Enemy>();
        // OnEnable runs before Start, so the Enemy is fetched here before subscribing; OnDisable
        // removes the same handler.
        mEnemy.OnEnemyDamaged += Damaged;
    }

    void OnDisable()
    {
        mEnemy = this.GetComponent<Enemy>();
        mEnemy.OnEnemyDamaged -= Damaged;
    }
}
