/*
 * Runs a boss version of the approach, spin and dash cycle that also fires every child Weapon.
 * ChangeState fires the weapons, waits a time based on difficulty, fires again with extra sounds,
 * spins the separate mesh for a second, then sets a dash direction that keeps its height
 * component. FixedUpdate applies the velocity for the current state, and a dash into layer 0 or 10
 * returns it to state 0 and restarts the cycle, including the opening volley. Setup is in Start,
 * so it happens once per instance. OnEnable repeats the collision exclusions and event
 * subscriptions. Contact damage in a 3-unit radius has no start delay.
 */
using UnityEngine;
using System.Collections;

public class MoveToCharMisil_Boss : MonoBehaviour 
{
    Transform mChar;
    private Rigidbody mRigidBody;
    private Enemy mEnemy;
    public float speed = 1f;
    private int state;
    private Vector3 atackDirection;
    private float damageTime;
    private float changeStateTime;
    public float manualStateTime;
    public Transform mesh;
    Vector3 direction;

    private int _id = -1;
    void Start()
    {
        if (GetComponentInParent<MasterAudioID>())
        {
            _id = GetComponentInParent<MasterAudioID>().ma_ID;
        }
        damageTime = 1f;
        mChar = CharControlller.instance.transform;
        mRigidBody = GetComponent<Rigidbody>();
        mEnemy = GetComponent<Enemy>();
        float factor = -1f;
        float dif = Sector.instance.GetDifficult() * factor;
        // Same formula as the regular missile: 5 minus the difficulty, clamped to between 1 and 10
        // s, unless manualStateTime is positive.
        changeStateTime = 4f + dif - 1f * factor;
        changeStateTime = Mathf.Clamp(changeStateTime, 1f, 10f);
        if (manualStateTime > 0)
        {
            changeStateTime = manualStateTime;
        }

        state = 0;
        StartCoroutine(ChangeState());
        
    }
    
    IEnumerator ChangeState()
    {
        // The first volley goes off as soon as the cycle starts, and again after every dash that
        // ends in a collision.
        foreach (Weapon mWeapon in GetComponentsInChildren<Weapon>())
        {
            mWeapon.ManualFire();
        }
        PixelSound.FireEvent("bigshot", transform.position, _id);
        yield return new WaitForSeconds(changeStateTime);

        foreach (Weapon mWeapon in GetComponentsInChildren<Weapon>())
        {
            mWeapon.ManualFire();
        }

        PixelSound.FireEvent("bigshot", transform.position, _id);
        PixelSound.FireEvent("miniboss1attack", transform.position, _id);

        state = 1;
        float mTime = 0f;
        while (mTime < 1f)
        {
            // Only the mesh child spins, so the rigidbody's own rotation stays unchanged during
            // the spin.
            mesh.Rotate(Vector3.up * Time.deltaTime * 2000f * mTime, Space.Self);
            mTime += Time.deltaTime;
            yield return null;
        }
        // Unlike the regular missile, the height difference is kept, so the dash can climb or
        // dive.
        atackDirection = (mChar.position - transform.position).normalized * speed * 6f;
        state = 2;
        mesh.transform.forward = atackDirection;
    }
    #region movimiento base para bosses
    // Update is called once per frame
    void FixedUpdate()
    {
        if (!mEnemy.reLifeExplossion)
        {

            if (state == 0)
            {
                // Beyond 10 units (sqrMagnitude 100) it approaches at full speed, and closer at a
                // tenth.
                if ((mChar.position - transform.position).sqrMagnitude > 100f)
                {
                    direction = (mChar.position - transform.position).normalized * speed;
                    mRigidBody.AddForce(direction - mRigidBody.velocity, ForceMode.Impulse);
                }
                else
                {
                    direction = (mChar.position - transform.position).normalized * speed;
                    mRigidBody.AddForce(direction * 0.1f - mRigidBody.velocity, ForceMode.Impulse);
                }
            }

            if (state == 1)
            {
                mRigidBody.AddForce(-mRigidBody.velocity, ForceMode.Impulse);
            }

            if (state == 2)
            {
                mRigidBody.AddForce(atackDirection - mRigidBody.velocity, ForceMode.Impulse);
            }
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        if (state == 2)
        {
            if (collision.gameObject.layer == 0 || collision.gameObject.layer == 10)
            {
                state = 0;
                StartCoroutine(ChangeState());
            }
        }
    }
    
    // Update is called once per frame
    public void Update()
    {
        if (state == 0)
        {
            Vector3 toChar = mChar.position - transform.position;
            toChar.y = 0;
            Quaternion targetRotation = Quaternion.LookRotation(toChar, Vector3.up);

            // The mesh turns toward the character's horizontal position, while the root rotation
            // is left to physics.
            mesh.rotation = Quaternion.Lerp(mesh.rotation, targetRotation, Time.deltaTime * 5f);
        }

        Collider[] mColliders = Physics.OverlapSphere(transform.position, 3f, 1 << 10, QueryTriggerInteraction.Ignore);
        for (int i = 0; i < mColliders.Length; i++)
        {
            // One damage per 0.5 s while the character's layer is within 3 units.
            if (damageTime == 1)
            {
                CharControlller.instance.Damage(1);
                damageTime = 0f;
                StartCoroutine(ResetDamageTime());
            }
        }
    }
    
    IEnumerator ResetDamageTime()
    {
        yield return new WaitForSeconds(0.5f);
        damageTime = 1f;
    }
    #endregion
    public void Damaged(int currentLife)
    {
    }
    
    void OnEnable()
    {
        // FindObjectsOfType returns only active objects, so only enemies that are active at this
        // moment stop colliding with the boss.
        foreach (Enemy item in FindObjectsOfType<Enemy>())
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), item.GetComponent<Collider>(), true);
            Physics.IgnoreCollision(item.GetComponent<Collider>(), GetComponent<Collider>(), true);
        }
        
        Physics.IgnoreCollision(GetComponent<Collider>(), CharControlller.instance.transform.GetComponent<Collider>(), true);
        Physics.IgnoreCollision(CharControlller.instance.transform.GetComponent<Collider>(), GetComponent<Collider>(), true);
        mEnemy = GetComponent<Enemy>();

        // mRigidBody, which ReLifeExplosion uses, is only assigned in Start.
        mEnemy.OnEnemyDamaged += Damaged;
        mEnemy.OnEnemyReLifeExplosion += ReLifeExplosion;
    }
    void OnDisable()
    {
        mEnemy = GetComponent<Enemy>();

        mEnemy.OnEnemyDamaged -= Damaged;
        mEnemy.OnEnemyReLifeExplosion -= ReLifeExplosion;
    }
    
    void ReLifeExplosion()
    {
        mRigidBody.AddExplosionForce(500, CharControlller.instance.transform.position, 30f);
    }
}
