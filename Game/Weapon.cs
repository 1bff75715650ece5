/*
 * Holds a weapon's fire rate and bullet speed, keeps their starting values for difficulty scaling,
 * and passes firing on through events. Setting shouldFire raises StartFire or StopFire only when
 * the value changes. Enabling raises StartFire again if firing is already on. Enabling and
 * disabling subscribe and unsubscribe EnemyDied on a parent Enemy.
 */
using UnityEngine;

public class Weapon : PixelBehaviour {

    public float cadenciaPercentFactor;
    public float bulletSpeedPercentFactor;

    public float cadencia;
    public float original_cadencia;

    public float bulletSpeed;
    public float original_bulletSpeed;

    public float OnFirePreTime;

    public bool _shouldFire = true;

    public event System.Action OnFire;

    public event System.Action StartFire;
    public event System.Action StopFire;

    public bool shouldFire
    {
        get
        {
            return _shouldFire;
        }

        set
        {
            //empezar a disparar con true
            if ( (_shouldFire != value) && value == true && StartFire != null)
            {
                StartFire();
            }
            //parar de disparar estaba disparando y pasa a false
            if ((_shouldFire != value) && value == false && StopFire != null)
            {
                StopFire();
            }
            _shouldFire = value;
        }
    }

    protected virtual void Start()
    {
        // AdjustSectorDifficult scales from these copies, so repeated calls do not compound.
        original_cadencia = cadencia;
        original_bulletSpeed = bulletSpeed;
    }

    public virtual void ManualFire()
    {
    }
    public virtual void AutoFire()
    {
        if (OnFire != null)
        {
            OnFire();
        }
    }

    public virtual void OnEnable()
    {
        if (GetComponentInParent<Enemy>())
        {
            GetComponentInParent<Enemy>().OnEnemyDied += EnemyDied;
        }
        if(_shouldFire && StartFire != null) { StartFire(); }
    }

    public virtual void OnDisable()
    {
        if (GetComponentInParent<Enemy>())
        {
            GetComponentInParent<Enemy>().OnEnemyDied -= EnemyDied;
        }
    }
    protected virtual void AdjustSectorDifficult()
    {
        // Difficulty 1 leaves the base value. Each level above it adds one factor. For example,
        // base 1, factor 0.2 and difficulty 3 give 1.4, which is then clamped to the range 0.1 to
        // 10.
        cadencia = original_cadencia + (Sector.instance.GetDifficult() * cadenciaPercentFactor) - 1 * cadenciaPercentFactor;
        cadencia = Mathf.Clamp(cadencia, 0.1f, 10);
        // Unlike cadencia, bullet speed has no clamp.
        bulletSpeed = original_bulletSpeed + (Sector.instance.GetDifficult() * bulletSpeedPercentFactor) - 1 * bulletSpeedPercentFactor;
    }

    protected virtual void WeaponUpgrade(int level)
    {
    }
    void Update()
    {
    }

    protected virtual void EnemyDied(Enemy mEnemy)
    {
    }
}
