/*
 * Drives an enemy that approaches the character, stops and spins up, then dashes at it, with an
 * integer state: 0 approach, 1 spin, 2 dash. The ChangeState coroutine moves the state forward: it
 * waits a time that shrinks as difficulty rises, then waits for a clear line to the character,
 * then spins for a second and fixes a horizontal dash direction. FixedUpdate sets velocity through
 * impulses according to the state. Hitting layer 0 or 10 while dashing sends it back to state 0
 * and restarts the coroutine. Update turns it toward the character while approaching and deals
 * contact damage after a start delay.
 */
using UnityEngine;
using System.Collections;

public class MoveToCharMisil : MonoBehaviour 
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
    Vector3 direction;
    float initTime;
    public float ticknes = 1f;
    private int _id = -1;
    void _Start()
    {
        if (GetComponentInParent<MasterAudioID>())
        {
            _id = GetComponentInParent<MasterAudioID>().ma_ID;
        }
        damageTime = 1f;
        mChar = CharControlller.instance.transform;

        // Its collider passes through the character's, so damage comes only from the overlap check
        // in Update.
        Physics.IgnoreCollision(GetComponent<Collider>(), mChar.GetComponent<Collider>(), true);

        mRigidBody = GetComponent<Rigidbody>();
        mEnemy = GetComponent<Enemy>();
        float factor = -1f;
        float dif = Sector.instance.GetDifficult() * factor;
        // With factor -1 this works out to 5 minus the difficulty: difficulty 1 gives 4 s,
        // difficulty 3 gives 2 s, and difficulty 6 gives -1, which the clamp raises to 1. A
        // positive manualStateTime replaces the result.
        changeStateTime = 4f + dif - 1f * factor;
        changeStateTime = Mathf.Clamp(changeStateTime, 1f, 10f);
        if (manualStateTime > 0)
        {
            changeStateTime = manualStateTime;
        }

        state = 0;
        // Deactivating the object stops its coroutines, so OnEnable calling _Start restarts the
        // cycle for each reuse.
        StartCoroutine(ChangeState());
    }
    
    IEnumerator ChangeState()
    {
        yield return new WaitForSeconds(changeStateTime);
        
        RaycastHit mHit;
        bool found = Physics.Raycast(transform.position, mChar.position - transform.position, out mHit, 100, (1 << 0 | 1 << 10), QueryTriggerInteraction.Ignore);
        // While the first hit toward the character is on layer 0, the check repeats every half
        // second before the dash can begin.
        while(found && mHit.collider.gameObject.layer == 0)
        {
            yield return new WaitForSeconds(0.5f);
            found = Physics.Raycast(transform.position, mChar.position - transform.position, out mHit, 100, (1 << 0 | 1 << 10), QueryTriggerInteraction.Ignore);
        }
        
        PixelSound.FireEvent("misil", transform.position, _id);
        state = 1;
        float mTime = 0f;
        while (mTime < 1f)
        {
            // The spin speed rises with mTime, adding up to roughly 1000 degrees over the second.
            transform.Rotate(Vector3.up * Time.deltaTime * 2000f * mTime, Space.World);
            mTime += Time.deltaTime;
            yield return null;
        }
        atackDirection = (mChar.position - transform.position).normalized;
        // y is removed after normalising, so a height difference makes the dash slower than 6
        // times speed.
        atackDirection.y = 0;
        atackDirection *=   speed * 6f;
        state = 2;
        transform.forward = atackDirection;
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!mEnemy.reLifeExplossion)
        {

            if (state == 0)
            {
                direction = CheckDiretion();
                mRigidBody.AddForce(direction - mRigidBody.velocity, ForceMode.Impulse);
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

    Vector3 CheckDiretion()
    {
        RaycastHit mHitChar;
        bool foundChar = Physics.SphereCast(transform.position, ticknes, mChar.position - transform.position, out mHitChar, 100f,
                                       (1 << 0 | 1 << 10), QueryTriggerInteraction.Ignore);
        // When layer 0 blocks the view, the cross product with up gives a sideways direction, so
        // the enemy circles instead of pushing into the obstacle.
        if (foundChar && mHitChar.collider.gameObject.layer == 0)
        {
            return Vector3.Cross((mChar.position - transform.position).normalized, Vector3.up) * speed ;
        }
        else
        {
            // sqrMagnitude 100 is a distance of 10 units. Closer than that, it creeps at a tenth
            // of speed.
            if ((mChar.position - transform.position).sqrMagnitude > 100)
            {
                return (mChar.position - transform.position).normalized * speed;
            }
            else
            {
                return (mChar.position - transform.position).normalized * speed *0.1f;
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
            
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 5f);
        }

        // There is no contact damage for 3 s after enable, longer when RepositionY made initTime
        // negative.
        if (initTime < 3f)
        {
            initTime += Time.deltaTime;
            return;
        }
        
        Collider[] mColliders = Physics.OverlapSphere(transform.position, 0.5f, 1 << 10, QueryTriggerInteraction.Ignore);
        for (int i = 0; i < mColliders.Length; i++)
        {
            // One damage at most per 0.5 s cooldown, however many layer-10 colliders overlap.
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
    
    #region funciones base para las enemigas vivas
    public void Damaged(int currentLife)
    {
    }
    
    void OnEnable()
    {
        Physics.IgnoreCollision(GetComponent<Collider>(), CharControlller.instance.transform.GetComponent<Collider>(), true);
        
        mEnemy = GetComponent<Enemy>();

        mEnemy.OnEnemyDamaged += Damaged;
        mEnemy.OnEnemyReLifeExplosion += ReLifeExplosion;

        if (GetComponent<RepositionY>())
        {
            initTime = -GetComponent<RepositionY>().duration;
        }
        else
        {
            initTime = 0;
        }

        _Start();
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
    #endregion
}
