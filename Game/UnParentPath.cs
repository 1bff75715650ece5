/*
 * Detaches this object from its parent Enemy 0.1 s after start and moves it to a fixed world point
 * at height yPos with no rotation. It then calls PreparePoints on any SetPathWithChildren here,
 * and destroys itself one second after the Enemy raises OnEnemyDied.
 */
using UnityEngine;
using System.Collections;

public class UnParentPath : MonoBehaviour
{
    public float yPos;

    private Enemy mEnemy;

    public string debug_x = "-17.5";
    public string debug_y = "0";
    public string debug_z = "-2.5";

    // Use this for initialization
    void Start()
    {
        StartCoroutine(_Start());
    }

    IEnumerator _Start()
    {
        // Must run before transform.parent is cleared, because once detached the Enemy is no
        // longer an ancestor.
        mEnemy = GetComponentInParent<Enemy>();

        yield return new WaitForSeconds(0.1f);

        mEnemy.OnEnemyDied += Died;

        transform.parent = null;
        transform.position = new Vector3(-17.5f,yPos,-2.5f);
        transform.rotation = Quaternion.identity;

        if(GetComponent<SetPathWithChildren>())
        {
            GetComponent<SetPathWithChildren>().PreparePoints();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Died(Enemy mEnemy)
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
