/*
 * Runs an insect enemy as a per-frame state machine. Update checks flag-driven phases in a fixed
 * priority: wall retreat, rush, attack cooldown, flight wind-up, airborne, then poison-bolt
 * charge. Each active phase returns early, so only one runs per frame. When none is active,
 * horizontal distance decides the action: within 5 units a random action is picked, within
 * AggroRadius the insect walks toward the player, and otherwise it stands still. Touching the
 * grounded insect hurts or bounces the player and starts a cooldown that ends in a flight. Player
 * melee hits lower Health; on death the insect pays food and, inside an arena, counts the kill and
 * despawns.
 */
using UnityEngine;

public class InsectAI : MonoBehaviour, ITakeDamage
{
    public float Speed;
    public float AttackRushSpeed;
    public float AggroRadius;
    public bool IsDead { get; private set; }
    public bool IsWalking { get; private set; }
    public int Health;
    public int NormalDamage;
    public int FoodToGive;
    public Projectile    Projectile;
    public GameObject    FireProjectileEffect;
    public Transform     ProjectileFireLocation;
    public Transform     Player;
    public GameObject    DestroyedEffect;
    public GameObject    Effect;
    public Animator      Animator;
    public BoxCollider2D BoxCollider2D;
    public SFXManager    sfx;
    public ResourceCacheAndOverlay Cache;
    public ArenaManager  arena;

    /// <summary>
    /// Armed only on death and only when an arena is assigned; DespawnTimer then counts down from
    /// 15 seconds.
    /// </summary>
    private bool Despawn = false;
    private float DespawnTimer;

    private CharacterController2D  _controller;
    private Vector2 _direction;
    private Vector2 _ChargeDirection;
    private Vector2 _BoltDirection;

    private GameObject FlyAudio;
    private float _DistanceToPlayer;
    private float _RushTimer;
    private float _FlightTimer;
    private float _PoisonBoltTimer;
    private float _AttackCDTimer;
    private float _MoveAwayTimer;

    /// <summary>
    /// Shared by SelectRandomizedAction and RandomizedFlight, so a flight that forces no direction
    /// keeps whatever value the previous roll left.
    /// </summary>
    private int rnd;
    private int rndx;
    private int rndy;

    private bool _HeavyIncoming;
    private bool _Rushing;
    private bool _Airborn;
    private bool _PrepareForFlight;
    private bool _PreparePoisonBolt;
    private bool _ChoiceMade;
    private bool _AttackCD;
    private bool _MoveAwayFromBlockingWall;
    private bool _FlyTowardPlayer;

    private void Start()
    {
        _controller = GetComponent<CharacterController2D>();
        _direction = new Vector2(-1, 0);
    }

    private void Update()
    {
        // These are pushed every frame, even after death, so the animator always matches the
        // current flags.
        Animator.SetBool("IsDead", IsDead);
        Animator.SetBool("IsWalking", IsWalking);
        Animator.SetBool("Airborn", _Airborn);

        // This sits before the IsDead return because despawning is only ever armed at death.
        if (Despawn)
        {
            DespawnTimer -= Time.deltaTime;
            if (DespawnTimer < 0f)
                Destroy(gameObject);
        }

        if (IsDead)
            return;


        // Wall retreat walks away from the player for 1.2 seconds, then always flies toward them.
        // MoveAway only moves while the player is more than 2 units away horizontally.
        if (_MoveAwayFromBlockingWall)
        {
            _MoveAwayTimer -= Time.deltaTime;

            if (_MoveAwayTimer > 0f)
            {
                MoveAway();
            }
            else
            {
                _MoveAwayFromBlockingWall = false;
                _FlyTowardPlayer = true;
                PrepareFlight();
            }
            return;
        }

        // A rush keeps the 10-unit horizontal force set by Attack for 0.3 seconds, then halts.
        // _ChoiceMade stays set, so no new action is picked yet.
        if (_Rushing)
        {
            _RushTimer -= Time.deltaTime;

            if (_RushTimer <= 0f)
            {
                _Rushing = false;
                _controller.SetHorizontalForce(0f);
                IsWalking = false;
            }            
            return;
        }

        // Set by contact with the player: the insect is held still for 0.5 seconds, and every
        // cooldown ends in a flight.
        if (_AttackCD)
        {
            _AttackCDTimer -= Time.deltaTime;

            if (_AttackCDTimer <= 0f)
            {
                _AttackCD = false;
                PrepareFlight();

            }
            else
            {
                IsWalking = false;
                _controller.SetForce(new Vector2(0f, 0f));
            }

            return;
        }

        // Flight wind-up lasts 0.52 seconds, giving the FlightStart animation time to play before
        // RandomizedFlight applies the jump force.
        if (_PrepareForFlight)
        {
            _FlightTimer -= Time.deltaTime;

            if (_FlightTimer <= 0f)
            {
                _PrepareForFlight = false;
                RandomizedFlight();
            }

            return;
        }

        // While airborne nothing else runs. Landing stops the fly sound and either starts the
        // 1.46-second bolt charge or clears _ChoiceMade so a new action can be picked.
        if (_Airborn)
        {
            if (_controller.State.IsGrounded)
            {
                _Airborn = false;
                IsWalking = true;
                Destroy(FlyAudio);

                if (_PreparePoisonBolt)
                {
                    Animator.SetTrigger("FirePoisonBolt");
                    _PoisonBoltTimer = 1.46f;
                    return;
                }
                else
                    _ChoiceMade = false;
            }
            else
                return;
        }

        // The insect stays frozen while charging but re-aims every frame. A positive localScale.x
        // faces left, the same convention MoveToPlayer uses.
        if (_PreparePoisonBolt)
        {
            _PoisonBoltTimer -= Time.deltaTime;

            _controller.SetForce(new Vector2(0f, 0f));
            IsWalking = false;

            //Face towards the player before shooting: incase the player is behind the insect
            _DistanceToPlayer = transform.position.x - Player.transform.position.x;

            // Example: insect at x=10, player at x=7 gives 3, so the bolt goes left and the scale
            // is made positive. A distance of exactly 0 leaves the previous _BoltDirection.
            if (_DistanceToPlayer > 0)
            {
                _BoltDirection = -Vector2.right;

                if (transform.localScale.x < 0f)
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            else if(_DistanceToPlayer < 0)
            {
                _BoltDirection = Vector2.right;

                if (transform.localScale.x > 0f)
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            //Call attack function
            if (_PoisonBoltTimer <= 0)
            {
                PoisonBolt();
            }
            else
            {
                _controller.SetForce(new Vector2(0f, 0f));
                IsWalking = false;
            }

            return;
        }

        // Positive means the player is to the left; only x counts, so height differences never
        // affect the choice.
        _DistanceToPlayer = transform.position.x - Player.transform.position.x;

        // Example: -3 falls within 5, so a random action is picked. 8 with an AggroRadius of 12
        // walks toward the player. Exactly 0 matches neither band and the insect stops.
        if ((_DistanceToPlayer < 0f && _DistanceToPlayer > -5f) || (_DistanceToPlayer > 0f && _DistanceToPlayer < 5f))
        {
            SelectRandomizedAction();

        }
        else if ((_DistanceToPlayer < AggroRadius && _DistanceToPlayer > 0f) || (_DistanceToPlayer > -AggroRadius && _DistanceToPlayer < 0f))
        {
            MoveToPlayer();
        }
        else
        {
            _controller.SetForce(new Vector2(0f, 0f));
            IsWalking = false;
        }
    }

    /// <summary>
    /// Cancels a rush and the current choice, then throws the insect away from the player. With the
    /// player to the left (positive distance) that is +5 in x and 6 upward.
    /// </summary>
    private void Interrupt()
    {
        _controller.SetForce(new Vector2(0f, 0f));
        _Rushing = false;
        _ChoiceMade = false;

        if (_DistanceToPlayer > 0f)
            _controller.SetForce(new Vector2(5f, 6f));
        else if (_DistanceToPlayer < 0f)
            _controller.SetForce(new Vector2(-5f, 6f));
    }

    private void InstantiateFlyAudio()
    {
        // GameObject.Find searches the whole scene, so while any insect's fly sound exists no
        // other insect creates one, and FlyAudio keeps its earlier reference.
        GameObject existingFlyAudio = GameObject.Find("TempFlyAudio");

        if (existingFlyAudio != null)
            return;


        FlyAudio = new GameObject("TempFlyAudio");
        FlyAudio.transform.SetParent(gameObject.transform);
        FlyAudio.transform.localPosition = new Vector3(0, 0, -14.01563f);
        AudioSource     source = FlyAudio.AddComponent<AudioSource>();
        source.clip = sfx.InsectFly;
        // A spatialBlend of 1 makes the sound fully positional, so it fades with distance from the
        // listener.
        source.spatialBlend = 1f;
        source.Play();
    }

    public void MoveToPlayer()
    {
        //first check: if you cannot fly, but collding with a wall with right or left basis, then prepare for flight in a moment.
        if ((_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight))
        {
            // Hitting a wall hands control to the retreat phase in Update, which ends in a flight
            // toward the player.
            _controller.SetHorizontalForce(0f);
            _MoveAwayFromBlockingWall = true;
            _MoveAwayTimer = 1.2f;
            return;
        }

        // Movement only starts while grounded, and there is a 2-unit dead zone. Example: a
        // distance of 6 walks left with a positive scale.
        if (_DistanceToPlayer > 2f && _controller.State.IsGrounded)
        {
            _direction = new Vector2(-1, 0);

            if (transform.localScale.x < 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

            _controller.SetHorizontalForce(_direction.x * Speed);
            IsWalking = true;
        }
        else if (_DistanceToPlayer < -2f && _controller.State.IsGrounded)
        {
            _direction = new Vector2(1, 0);

            if (transform.localScale.x > 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

            _controller.SetHorizontalForce(_direction.x * Speed);
            IsWalking = true;
        }
    }

    
    public void MoveAway()
    {
        // Mirrors MoveToPlayer: with the player to the left it walks right. It has no ground
        // check, so it also steers during the retreat.
        if (_DistanceToPlayer > 2f)
        {
            _direction = new Vector2(1, 0);

            if (transform.localScale.x > 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

            _controller.SetHorizontalForce(_direction.x * Speed);
            IsWalking = true;
        }
        else if (_DistanceToPlayer < -2f)
        {
            _direction = new Vector2(-1, 0);

            if (transform.localScale.x < 0f)
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);

            _controller.SetHorizontalForce(_direction.x * Speed);
            IsWalking = true;
        }
    }

    public void SelectRandomizedAction()
    {
        if (_ChoiceMade)
            return;

        // The roll gives an int from 0 to 20: 14 of 21 values rush, and 7 of 21 start a flight
        // that ends in a poison bolt.
        rnd = Random.Range(0, 21);

        if (rnd <= 13)
            Attack();
        else
        {
            _PreparePoisonBolt = true;
            PrepareFlight();
        }

        // The flag is cleared by landing without a bolt, by Interrupt, by a stomp, or by firing a
        // bolt, and a new roll waits until then.
        _ChoiceMade = true;
    }

    public void Attack()
    {
        // The rush moves toward the player at a fixed speed of 10, whatever Speed is set to.
        if (_DistanceToPlayer > 0f)
        {
            _controller.SetHorizontalForce(-10);
            IsWalking = true;
        }
        else if (_DistanceToPlayer < 0f)
        {
            _controller.SetHorizontalForce(10);
            IsWalking = true;
        }

        Animator.SetTrigger("Attack");
        _Rushing = true;
        _RushTimer = 0.3f;
    }

    public void PoisonBolt()
    {
        _PreparePoisonBolt = false;
        Destroy(FlyAudio);

        if (FireProjectileEffect != null)
        {
            GameObject effect = Instantiate(FireProjectileEffect, ProjectileFireLocation.position, ProjectileFireLocation.rotation);
            // Parenting the muzzle effect to the insect makes it follow the insect's movement.
            effect.transform.parent = transform;
        }
        AudioSource.PlayClipAtPoint(sfx.InsectFire, transform.position);
        var instance = Instantiate(Projectile, ProjectileFireLocation.position, ProjectileFireLocation.rotation);
        instance.Initialize(gameObject, _BoltDirection, _controller.Velocity);
        // Clearing the flag lets the next close-range frame roll a new action.
        _ChoiceMade = false;
    }

    public void PrepareFlight()
    {
        _controller.SetHorizontalForce(0f);
        // Called for poison bolts, at the end of an attack cooldown, and after a wall retreat.
        // Update counts this timer down before calling RandomizedFlight.
        _FlightTimer = 0.52f;
        InstantiateFlyAudio();
        Animator.SetTrigger("FlightStart");
        _PrepareForFlight = true;
        
        IsWalking = false;
    }

    public void RandomizedFlight()
    {
        // Set only after a wall retreat, to force a flight toward the player. A distance of
        // exactly 2 matches neither branch and keeps the old rnd.
        if (_FlyTowardPlayer)
        {
            if (_DistanceToPlayer > 2f)
                rnd = 1;
            else if (_DistanceToPlayer < 2f)
                rnd = 0;

            _FlyTowardPlayer = false;
        }
        else
            rnd = Random.Range(0, 2);

        // Integer Random.Range excludes the upper bound, so the upward force is 18 to 24.
        rndy = Random.Range(18, 25);

        if (rnd == 0)
        {
            // A rightward hop of 7 to 15 units of horizontal force.
            rndx = Random.Range(7, 16);
            _controller.SetForce(new Vector2(rndx, rndy));
            _Airborn = true;
        }
        else if(rnd == 1)
        {
            rndx = Random.Range(-7, -16);
            _controller.SetForce(new Vector2(rndx, rndy));
            _Airborn = true;
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();

        if (player == null)
            return;

        // An airborne insect ignores contact entirely, so no damage or cooldown happens
        // mid-flight.
        if (_Airborn)
            return;

        var CC = player.GetComponent<CharacterController2D>();
        var knockbackvelocity = CC.Velocity;

        // A player more than 2.22 units above the insect counts as landing on it: no damage, only
        // a bounce.
        if (player.transform.position.y - 2.22f > gameObject.transform.position.y)
        {
            _ChoiceMade = false;
            IsWalking = false;

            // In y, a falling player (negative vy) is pushed upward by between 5 and 25.
            CC.SetForce(new Vector2(-1 * Mathf.Sign(knockbackvelocity.x) * Mathf.Clamp((Mathf.Abs(knockbackvelocity.x) * 6f), 5f, 10f), -1 * Mathf.Sign(knockbackvelocity.y) * Mathf.Clamp(Mathf.Abs(knockbackvelocity.y) * 2f, 5f, 25f)));
        }
        else
        {
            player.TakeDamage(NormalDamage, gameObject);
            // Example: player velocity (3, -8) gives x = -clamp(18, 10, 40) = -18 and y =
            // +clamp(16, 5, 30) = +16.
            CC.SetForce(new Vector2(-1 * Mathf.Sign(knockbackvelocity.x) * Mathf.Clamp((Mathf.Abs(knockbackvelocity.x) * 6f), 10f, 40f), -1 * Mathf.Sign(knockbackvelocity.y) * Mathf.Clamp(Mathf.Abs(knockbackvelocity.y) * 2f, 5f, 30f)));
        }

        // Both outcomes freeze the insect for 0.5 seconds; Update then launches a flight.
        _AttackCDTimer = 0.5f;
        _AttackCD = true;    

    }

    public void TakeDamage(int damage, GameObject instigator)
    {
        var projectile = instigator.GetComponent<Projectile>();

        // Only an instigator carrying both Projectile and PlayerAttackCollider (the player's
        // melee) costs health. Any other instigator goes straight to the death check.
        if (projectile != null && projectile.GetComponent<PlayerAttackCollider>() != null)
        {
            AudioSource.PlayClipAtPoint(sfx.InsectScreech, transform.position);
            Instantiate(Effect, transform.position, transform.rotation);
            Health -= damage;
            Interrupt();
        }

        // Death comes once Health reaches zero.
        if (Health <= 0)
        {
            Destroy(FlyAudio);
            AudioSource.PlayClipAtPoint(sfx.InsectBreath, transform.position);
            Instantiate(DestroyedEffect, transform.position, transform.rotation);

            // Food is paid, and the floating text shown, only when a cache is assigned.
            if (Cache != null)
            {
                Cache.GatheredFood += FoodToGive;
                Cache.UpdateOverlay();
                
                FloatingText.Show("+" + FoodToGive.ToString() + " Food!", "CheckpointText", new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));
            }

            IsDead = true;
            // Without an arena the insect is marked dead but stays in the scene.
            if (arena != null)
            {
                arena.InsectKillCount++;
                arena.ControlKillCount++;
                Despawn = true;
                DespawnTimer = 15f;
            }            
            IsWalking = false;
            _controller.SetForce(new Vector2(0f, 0f));
            // Disabling the collider stops further contact and further hits on the corpse.
            GetComponent<Collider2D>().enabled = false;
        }
    }

}
