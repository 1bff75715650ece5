/*
 * Chases the character with a rigidbody and goes around obstacles through waypoints. Speed grows
 * with sector difficulty. FixedUpdate asks CalculateDirection for a velocity and applies it as an
 * impulse. When a sphere cast toward the character hits layer 29 first, CalculateDirection picks a
 * visible layer-30 point and heads there until the character is visible again, the point is
 * reached or the enemy stalls. Update switches between Run and Attack animation through
 * AnimationChanged and deals one damage every 0.5 s while layer 10 is within range. OnEnable
 * subscribes to the Enemy events and reinitialises the script each time a pooled enemy is reused.
 */
using UnityEngine;
using System.Collections;

public class MoveToChar : MonoBehaviour 
{
    Transform mChar;
    private Rigidbody mRigidBody;
    private Enemy mEnemy;
    public float speed = 1f;
    public float currentSpeed = 1f;
    public float distanceDamage = 2f;
    public float speedPercentFactor = 2f;
    public enum ZombieAnimState
    {
        Run,
        Attack
    }
    public event System.Action<ZombieAnimState> AnimationChanged;
    private float initTime;
    private float damageTime;
    private ShowPathGrid mGrid;
    Vector3 direction;
    private bool isGoingToPoint;
    /// <summary>
    /// The last two waypoints chosen are skipped when searching again, which stops the enemy
    /// bouncing between the same pair.
    /// </summary>
    private Collider pointToGo_last;
    private Collider pointToGo_last2;
    private Collider pointToGo_temp;
    private Vector3 pointToGo_pos;
    public float ticknes = 0.5f;
    public ZombieAnimState animState;
    private void _Start()
    {
        mChar = CharControlller.instance.transform;
        mRigidBody = GetComponent<Rigidbody>();
        mEnemy = GetComponent<Enemy>();
        damageTime = 1;
        mGrid = ShowPathGrid.instance;
        float factor = speedPercentFactor;
        float dif = Sector.instance.GetDifficult() * factor;
        // With factor 2 and speed 1, difficulty 3 gives 1 + 6 - 2 = 5. At difficulty 1 it is just
        // speed.
        currentSpeed = speed + dif - 1f * factor;
        animState = ZombieAnimState.Run;
        if (AnimationChanged != null)
        {
            AnimationChanged(animState);
        }
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!mEnemy.reLifeExplossion)
        {
            CalculateDirection();
            // Vertical movement is removed so the chase stays on the ground plane.
            direction.y = 0;
            // initTime starts at 0, or at minus the RepositionY duration, and rises in Update. The
            // enemy is held still and only turned to face the character until it reaches 0.5.
            if (initTime < 0.5f)
            {
                mRigidBody.AddForce(-mRigidBody.velocity, ForceMode.Impulse);
                Vector3 initDir =  CharControlller.instance.transform.position - transform.position;
                initDir.y = 0;
                mRigidBody.rotation = Quaternion.Lerp(
                    mRigidBody.rotation, 
                    Quaternion.LookRotation(initDir, Vector3.up),
                    0.5f);
            }
            else
            {
                // The impulse is the difference between the wanted and the current velocity. With
                // a mass of 1 the velocity becomes exactly direction every physics step.
                mRigidBody.AddForce(direction - mRigidBody.velocity, ForceMode.Impulse);
                if (direction != Vector3.zero)
                {
                    mRigidBody.rotation = Quaternion.Lerp(
                        mRigidBody.rotation, 
                        Quaternion.LookRotation(direction, Vector3.up),
                        0.5f); 
                }
            }
        }
    }
    void CalculateDirection()
    {
        // Without a path grid the enemy just chases the character in a straight line.
        if (mGrid == null)
        {
            direction = (mChar.position - transform.position).normalized * currentSpeed;
            return;
        }
        if (!isGoingToPoint)
        {
            RaycastHit mHitChar;
            bool foundChar = Physics.SphereCast(transform.position, ticknes, mChar.position - transform.position, out mHitChar, 1000f,
                (1 << 10 | 1 << 29), QueryTriggerInteraction.Ignore); 
            // The first thing hit between layers 10 and 29 is on layer 29, so an obstacle stands
            // in the way. direction is not updated this step and keeps its last value.
            if(foundChar && mHitChar.collider.gameObject.layer == 29)
            {
                //obstaculo!!!! busca point + cercano al target

                float dot = -100000f;
                // Only points within 2.2 grid spacings are considered.
                Collider[] mPoints = Physics.OverlapSphere(transform.position, mGrid._distance * 2.2f, 1 << 30, QueryTriggerInteraction.Ignore);

                foreach (Collider mPoint in mPoints)
                {
                    RaycastHit mHitPoint;
                    bool foundPoint = Physics.SphereCast(transform.position, ticknes,mPoint.transform.position - transform.position, out mHitPoint, 1000f, 
                        (1 << 30 | 1 << 29 | 1 << 9), QueryTriggerInteraction.Ignore); 

                    // A candidate is accepted only if it is not one of the last two targets and
                    // the cast toward it reaches the point itself, not a layer-29 or layer-9
                    // collider in front of it.
                    if (pointToGo_last != mPoint && 
                                 pointToGo_last2 != mPoint &&
                                 foundPoint && 
                                 
                                 mHitPoint.collider.gameObject.layer == 30 &&
                                 mHitPoint.collider == mPoint) 
                                //esta el target potencial visible por el personaje?
                    {
                        // The offsets are not normalised, so a point farther along the character's
                        // direction scores higher than a nearer one with the same heading.
                        float currentDot = Vector3.Dot(
													   mPoint.transform.position - transform.position, 
								 					   mChar.position - transform.position);
                        if ( currentDot > dot)
                        {
                            dot = currentDot;
                            pointToGo_temp = mPoint;
                            pointToGo_pos = mPoint.transform.position;
                            isGoingToPoint = true;
                        }
                    }
                }

                // If no point qualifies, the history stays the same and the search runs again next
                // step.
                if (isGoingToPoint)
                {
                    pointToGo_last2 = pointToGo_last;
                    pointToGo_last = pointToGo_temp;
                }
            }
            else
            {
                Debug.DrawLine(transform.position, mChar.position, Color.blue);
                isGoingToPoint = false;
                direction = (mChar.position - transform.position).normalized * currentSpeed;
            }
        }
        else
        {
            Debug.DrawLine(transform.position, pointToGo_pos, Color.red);
            direction = (pointToGo_pos - transform.position).normalized * currentSpeed;
            // The target is dropped within about 1.73 units, since sqrMagnitude 3 is that distance
            // squared. It is also dropped when speed falls below about 3.16, which is the square
            // root of 10.
            if ((pointToGo_pos - transform.position).sqrMagnitude < 3f)
            {
                isGoingToPoint = false;
            }

            if (mRigidBody.velocity.sqrMagnitude < 10)
            {
                isGoingToPoint = false;
            }

            RaycastHit mHitChar;
            bool foundChar = Physics.SphereCast(transform.position, ticknes, mChar.position - transform.position, out mHitChar, 1000f,
                (1 << 10 | 1 << 29), QueryTriggerInteraction.Ignore);
            
            // A clear view of the character ends the detour, and the next step chases the
            // character directly.
            if(foundChar && mHitChar.collider.gameObject.layer == 10)
                //se alcanza a via el char ponemos falso, es decir, por el momento podremos ir entre los pasos
                {
                isGoingToPoint = false;
            }
        }
    }
    
    void OnCollisionEnter(Collision collision)
    {
        // Running into a layer-9 collider drops the current waypoint, forcing a new search.
        if (collision.collider.gameObject.layer == 9)
        {
            isGoingToPoint = false;
        }
    }
    
    // Update is called once per frame
    public void Update()
    {
        Animate();
        // Contact damage waits until initTime reaches 1, so a RepositionY delay also delays the
        // first hit.
        if (initTime < 1f)
        {
            initTime += Time.deltaTime;
            return;
        }

        Collider[] mColliders = Physics.OverlapSphere(transform.position, distanceDamage, 1 << 10, QueryTriggerInteraction.Ignore);
        for (int i = 0; i < mColliders.Length; i++)
        {
            // damageTime equal to 1 means ready. The loop can find several colliders, but only the
            // first can deal damage before the cooldown restores it 0.5 s later.
            if (damageTime == 1)
            {
                CharControlller.instance.Damage(1);
                damageTime = 0f;
                StartCoroutine(ResetDamageTime());
            }
        }
    }

    private void Animate()
    {

        // Attack starts at twice the damage radius. The event fires only when the state actually
        // changes.
        Collider[] hits = Physics.OverlapSphere(transform.position, distanceDamage * 2, 1 << 10, QueryTriggerInteraction.Ignore);
        if (hits.Length >= 1)
        {
            if (animState != ZombieAnimState.Attack)
            {
                animState = ZombieAnimState.Attack;
                if (AnimationChanged != null)
                {
                    AnimationChanged(animState);
                }
            }
        }
        else
        {
            if (animState != ZombieAnimState.Run)
            {
                animState = ZombieAnimState.Run;
                if (AnimationChanged != null)
                {
                    AnimationChanged(animState);
                }
            }
        }
    }
    
    public void Damaged(int currentLife)
    {
    }
    
    IEnumerator ResetDamageTime()
    {
        yield return new WaitForSeconds(0.5f);
        damageTime = 1f;
    }
    
    /// <summary>
    /// Pooled objects are enabled again, so subscription, the start delay and the difficulty-based
    /// speed are all recalculated here each time.
    /// </summary>
    void OnEnable()
    {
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
        // Removing the handlers on disable keeps a reused enemy from receiving each event more
        // than once.
        mEnemy = GetComponent<Enemy>();

        mEnemy.OnEnemyDamaged -= Damaged;
        mEnemy.OnEnemyReLifeExplosion -= ReLifeExplosion;
    }
    
    void ReLifeExplosion()
    {
        mRigidBody.AddExplosionForce(500, CharControlller.instance.transform.position, 30f);
    }
}
