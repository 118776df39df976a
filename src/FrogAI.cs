/*
 * Drives a hopping ground enemy that walks toward the player within AggroRadius and, when in range
 * and off cooldown, winds up briefly and leaps at the player. Update handles one mode per frame in
 * priority order: jump wind-up, a timed retreat from a blocking wall, a knockback flight after a
 * hit, the stun after a jump or stomp, and finally normal chasing. The trigger callback lets the
 * player stomp the frog from above; otherwise the frog damages the player, with AirbornDamage
 * mid-jump. TakeDamage applies player attacks and a knockback, and on death pays food and counts
 * arena kills.
 */
using UnityEngine;

public class FrogAI : MonoBehaviour, ITakeDamage
{
    public float Speed;
    public float AggroRadius;
    public float JumpCooldown;
    public float StunDuration;
    public int AirbornDamage;
    public int BaseDamage;
    public int Health;
    public int FoodToGive;
    public Transform Player;
    public GameObject Effect;
    public GameObject DestroyedEffect;
    public Animator Animator;
    public BoxCollider2D BoxCollider2D;

    public SFXManager sfx;

    public bool IsDead { get; private set; }
    public bool IsWalking { get; private set; }

    public ResourceCacheAndOverlay Cache;

    public CameraShake CamShake;
    public float CamShakeAmt;
    public float CamShakeLenght;

    public ArenaManager arena;

    private CharacterController2D _controller;
    private Vector2 _direction;
    private Vector2 _PositionBeforeJump;

    private float _canAttackIn;
    /// <summary>
    /// Frog x minus player x, positive when the frog is right of the player. It is only refreshed
    /// in the chasing branch of Update, so jumps and retreats use the last chasing value.
    /// </summary>
    private float _DistanceToPlayer;
    /// <summary>
    /// Jump cooldown; it is set to JumpCooldown at each wind-up and counted down only in the
    /// chasing branch.
    /// </summary>
    private float _JumpTimer;
    private float _StunTimer;
    private float _JumpPrepareTimer = 0;
    private float _MoveAwayTimer = 0;

    private bool _Stunned;
    private bool _Airborn;
    private bool _PrepareToJump;

    private bool Despawn;
    private float DespawnTimer;

    public void Start()
    {
        _controller = GetComponent<CharacterController2D>();
        _direction = new Vector2(-1, 0);
        _JumpTimer = 0;
        _Stunned = false;
        _Airborn = false;
        IsDead = false;

    }

    /// <summary>
    /// Set when a jump launches, so the first grounded frame of the stun plays the landing shake
    /// and sound once.
    /// </summary>
    private bool _ShakeControl = false;
    /// <summary>
    /// True from a hit knockback until the frog is grounded again.
    /// </summary>
    private bool _Interrupted = false;
    /// <summary>
    /// Timed retreat started when MoveToPlayer bumps a wall; it lasts _MoveAwayTimer seconds.
    /// </summary>
    private bool _MoveAwayFromBlockingWall = false;
    public void Update()
    {
        Animator.SetBool("IsDead", IsDead);
        Animator.SetBool("IsWalking", IsWalking);
        Animator.SetBool("_Stunned", _Stunned);
        Animator.SetBool("_Airborn", _Airborn);

        if(Despawn){
            DespawnTimer -= Time.deltaTime;
            if(DespawnTimer < 0)
                UnityEngine.Object.Destroy(this.gameObject);
        }

        if (IsDead)
            return;

        // The wind-up blocks all other logic. After 0.37 seconds the leap launches and the landing
        // shake is armed.
        if(_PrepareToJump){
            _JumpPrepareTimer -= Time.deltaTime;
            if(_JumpPrepareTimer <= 0){
                JumpToPlayer();
                _PrepareToJump = false;
                _ShakeControl = true;
            }
            return;
        }

        if(_MoveAwayFromBlockingWall){
            _MoveAwayTimer -= Time.deltaTime;
            if(_MoveAwayTimer> 0){
                MoveAway();
                return;
            }else{
                _MoveAwayFromBlockingWall = false;
                // Clearing the cooldown lets the frog try a jump as soon as the retreat ends.
                _JumpTimer = 0;
                MoveToPlayer();
                return;
            }
        }

        // During a knockback flight everything else is skipped until the frog lands.
        if(_Interrupted){
            if(_controller.State.IsGrounded)
                _Interrupted = false;
            else
                return;
        }

        // PrepareToJump sets _Stunned, so this branch also covers the jump flight, timed by
        // StunDuration from the launch.
        if (_Stunned)
        {
            _StunTimer -= Time.deltaTime;

            if (_StunTimer <= 0)
                _Stunned = false;
            
            if (_controller.State.IsGrounded)
            {
                _controller.SetForce(new Vector2(0, 0));
                _Airborn = false;
                if(_ShakeControl){
                    CamShake.Shake(CamShakeAmt, CamShakeLenght);
                    AudioSource.PlayClipAtPoint(sfx.FrogImpact, transform.position);
                    _ShakeControl = false;
                }
            }
        }
        else
        {
            _JumpTimer -= Time.deltaTime;

            _DistanceToPlayer = this.transform.position.x - Player.position.x;
            // Chases only when the gap is under AggroRadius on either side; a gap of exactly 0
            // matches neither side.
            if((_DistanceToPlayer < AggroRadius && _DistanceToPlayer > 0) || (_DistanceToPlayer > -AggroRadius && _DistanceToPlayer < 0))
                MoveToPlayer();

            if(_controller.State.IsGrounded){
                // The jump window is asymmetric: 4 to 14 units when the frog is right of the
                // player, 2.5 to 14 when it is left. For example, a gap of -3 jumps but +3 does
                // not.
                if (_PrepareToJump == false && _JumpTimer <= 0
                    && ((_DistanceToPlayer < 14 && _DistanceToPlayer > 4) || (_DistanceToPlayer > -14 && _DistanceToPlayer < -2.5)))
                {
                    PrepareToJump();
                } else if (_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight){
                    _controller.SetHorizontalForce(0);
                    IsWalking = false;
                }
            }
        }
    }

    /// <summary>
    /// Knocks the frog up and away, (16, 20) when it is right of the player, and marks it
    /// interrupted so Update waits for landing.
    /// </summary>
    void Interrupt(){
        if(_DistanceToPlayer > 0){
            _controller.SetForce(new Vector2(16, 20));
        }else if(_DistanceToPlayer < 0){
            _controller.SetForce(new Vector2(-16, 20));
        }

        _Interrupted = true;
    }

    /// <summary>
    /// Launches toward the player using the last recorded gap and starts the stun timer that covers
    /// the flight.
    /// </summary>
    public void JumpToPlayer()
    {
        IsWalking = false;
        if(_DistanceToPlayer > 0){
            _controller.SetForce(new Vector2(-16, 30));
        }else if(_DistanceToPlayer < 0){
            _controller.SetForce(new Vector2(16, 30));
        }
        _StunTimer = StunDuration;
    }

    /// <summary>
    /// Zeroes motion and sets the stun, airborne and wind-up flags together; Update launches the
    /// leap 0.37 seconds later. The cooldown starts here, not at landing.
    /// </summary>
    public void PrepareToJump()
    {
        Animator.SetTrigger("Jump");
        _controller.SetForce(new Vector2(0, 0));
        IsWalking = false;
        _Stunned = true;
        _Airborn = true;
        _PrepareToJump = true;
        _JumpPrepareTimer = 0.37f;
        _JumpTimer = JumpCooldown;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        Player otherPlayer = other.GetComponent<Player>();
        if (otherPlayer == null)
            return;

        var otherController = otherPlayer.GetComponent<CharacterController2D>();
        var velocity = otherController.Velocity;

        // A player more than 2.22 units higher counts as a stomp. The frog is stunned for 0.3
        // seconds, and the player bounces with smaller clamps (x 5 to 10, y 5 to 25) and takes no
        // damage.
        if(otherPlayer.transform.position.y - 2.22f > gameObject.transform.position.y){
            _Stunned = true;
            _StunTimer = 0.3f;
            IsWalking = false;
            otherController.SetForce(new Vector2(-1 * Mathf.Sign(velocity.x) * Mathf.Clamp(Mathf.Abs(velocity.x) * 6, 5, 10),
            -1 * Mathf.Sign(velocity.y) * Mathf.Clamp(Mathf.Abs(velocity.y) * 2, 5, 25)));
            return;
        }

        // A grounded frog plays its attack animation only if not stunned, but deals BaseDamage
        // either way. A mid-jump hit deals AirbornDamage once, because _Airborn is cleared.
        if (_Airborn == false && _Stunned == false)
        {
            Animator.SetTrigger("Attack");
            otherPlayer.TakeDamage(BaseDamage, this.gameObject);
        }
        else if (_Airborn == false && _Stunned == true)
        {
            otherPlayer.TakeDamage(BaseDamage, this.gameObject);
        }
        else if (_Airborn == true)
        {
            _Airborn = false;
            otherPlayer.TakeDamage(AirbornDamage, this.gameObject);
        }
        // Applies the same reversed, clamped knockback as the other enemy's contacts: x from 10 to
        // 40, y from 5 to 30.
        otherController.SetForce(new Vector2(-1 * Mathf.Sign(velocity.x) * Mathf.Clamp(Mathf.Abs(velocity.x) * 6, 10, 40),
        -1 * Mathf.Sign(velocity.y) * Mathf.Clamp(Mathf.Abs(velocity.y) * 2, 5, 30)));
    }

    /// <summary>
    /// Walks toward the player; positive x scale means facing left here. A gap of 2 or less, or
    /// being off the ground, leaves the current force unchanged. A wall contact instead starts a
    /// 2-second retreat that Update runs.
    /// </summary>
    public void MoveToPlayer()
    {
        IsWalking = true;
        if (_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight){
            _controller.SetHorizontalForce(0);
            _MoveAwayFromBlockingWall = true;
            _MoveAwayTimer = 2;
        }else if (_DistanceToPlayer > 2 && _controller.State.IsGrounded)
        {
            _direction = new Vector2(-1, 0);
            if (transform.localScale.x < 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }
        else if (_DistanceToPlayer < -2 && _controller.State.IsGrounded)
        {
            _direction = new Vector2(1, 0);
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }
    }

    /// <summary>
    /// Mirror of MoveToPlayer that walks away from the player, with the same 2-unit dead zone and
    /// grounded check but no wall check.
    /// </summary>
    public void MoveAway()
    {
        IsWalking = true;
        if (_DistanceToPlayer > 2 && _controller.State.IsGrounded)
        {
            _direction = new Vector2(1, 0);
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }
        else if (_DistanceToPlayer < -2 && _controller.State.IsGrounded)
        {
            _direction = new Vector2(-1, 0);
            if (transform.localScale.x < 0)
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }
    }

    /// <summary>
    /// Any valid player attack knocks the frog back through Interrupt before health drops, even on
    /// the killing blow.
    /// </summary>
    public void TakeDamage(int damage, GameObject instigator)
    {
        var projectile = instigator.GetComponent<Projectile>();
        if (projectile != null && projectile.GetComponent<PlayerAttackCollider>() != null)
        {
            Instantiate(Effect, transform.position, transform.rotation);
            Interrupt();
            Health -= damage;
        }

        // Reached for every caller, so non-player instigators still run the death check and growl.
        if (Health <= 0)
        {
            AudioSource.PlayClipAtPoint(sfx.FrogGrowl1, transform.position);
            Instantiate(DestroyedEffect, transform.position, transform.rotation);
            if (Cache != null){ 
                Cache.GatheredFood += FoodToGive;
                Cache.UpdateOverlay();

                FloatingText.Show(
                    "+" + FoodToGive.ToString() + " Food!",
                    "CheckpointText",
                    new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));
            }
            IsDead = true;
            // Kill counts and the 15-second despawn happen only when an arena is assigned.
            if (arena != null)
            {
                arena.FrogKillCount += 1;
                arena.ControlKillCount += 1;
                Despawn = true;
                DespawnTimer = 15f;
            }
            _controller.SetForce(new Vector2(0,0));
            // Disabling the collider stops further trigger contacts with the dead frog.
            GetComponent<Collider2D>().enabled = false;
        }else{
            AudioSource.PlayClipAtPoint(sfx.FrogGrowl2, transform.position);
        }
    }
}
