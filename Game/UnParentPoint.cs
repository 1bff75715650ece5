/*
 * Detaches from its parent Enemy 0.1 s after start and sits at world point (0, yPos, 0) with no
 * rotation. When that Enemy raises OnEnemyDied it waits one second and destroys itself, since once
 * unparented it is not removed along with the Enemy.
 */
using UnityEngine;
using System.Collections;

public class UnParentPoint : MonoBehaviour
{
    private Enemy mEnemy;
    public float yPos = 0.93f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(_Start());
    }

    IEnumerator _Start()
    {
        mEnemy = GetComponentInParent<Enemy>();

        yield return new WaitForSeconds(0.1f);

        mEnemy.OnEnemyDied += Died;

        transform.parent = null;
        transform.position = new Vector3(0,yPos,0);
        transform.rotation = Quaternion.identity;
    }

    void Died(Enemy enemy)
    {
        StartCoroutine(_Died());
    }

    IEnumerator _Died()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

    void OnDisable()
    {
        if(mEnemy != null)
        {
            mEnemy.OnEnemyDied -= Died;
        }
    }
}
