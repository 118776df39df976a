/*
 * Drives a ground enemy that backs away from a nearby player, winds up, then charges sideways
 * until it hits a wall, after which it is stunned. Update runs one state per frame in priority
 * order: stunned, winding up, charging, and then distance bands that choose retreat or wind-up.
 * PrepareToCharge and Charge set the flags that Update reads. The trigger callback hurts and
 * knocks back the player. TakeDamage applies player attacks and a small hop, and on death pays the
 * food reward, counts arena kills and schedules a despawn.
 */
using UnityEngine;

public class BullAIOverhaul : MonoBehaviour, ITakeDamage
{
    public float Speed;
    public float ChargeSpeed;
    public float AggroRadius;
    public float StunDuration;
    public int ChargeDamage;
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

    private bool Despawn;
    private float DespawnTimer;

    public CameraShake CamShake;
    public float CamShakeAmt;
    public float CamShakeLenght;

    public GameObject EffectLocation;
    public GameObject CollisionEffect;
    public ArenaManager arena;

    private CharacterController2D _controller;
    private Vector2 _direction;
    /// <summary>
    /// Fixed when the wind-up starts, so the charge keeps its heading even if the player moves past
    /// the bull.
    /// </summary>
    private Vector2 _ChargeDirection;
    /// <summary>
    /// Child object that plays the gallop sound for the current charge; it is created when the
    /// wind-up ends and destroyed on wall impact.
    /// </summary>
    private GameObject GallopAudio;

    /// <summary>
    /// Bull x minus player x, so a positive value means the bull is to the player's right; it is
    /// refreshed each live frame and read by every behaviour method.
    /// </summary>
    private float _DistanceToPlayer;
    private float _StunTimer;
    private float _ChargePrepareTimer = 0;

    private bool _Stunned;
    private bool _PrepareToCharge;
    private bool _Charging;

    
    void Start()
    {
        _controller = GetComponent<CharacterController2D>();
        _direction = new Vector2(-1, 0);
        _Charging = false;
        _Stunned = false;
        _PrepareToCharge = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Animator flags are pushed before the dead check so the death state still reaches the
        // animator after IsDead is set.
        Animator.SetBool("IsDead", IsDead);
        Animator.SetBool("IsWalking", IsWalking);
        Animator.SetBool("Stunned", _Stunned);

        // Despawn is only set on death, and this countdown runs before the dead return so the body
        // is removed 15 seconds later.
        if(Despawn){
            DespawnTimer -= Time.deltaTime;
            if(DespawnTimer < 0)
                UnityEngine.Object.Destroy(this.gameObject);
        }

        if (IsDead)
            return;

        _DistanceToPlayer = this.transform.position.x - Player.transform.position.x;

        // The first true flag wins, so only one behaviour runs per frame; a gap of exactly 0, or
        // of 25 or more, matches no branch.
        if (_Stunned) {
            _StunTimer -= Time.deltaTime;
            if(_StunTimer <= 0)
                _Stunned = false;
            _controller.SetForce(new Vector2(0,0));
        }else if (_PrepareToCharge){
            _ChargePrepareTimer -= Time.deltaTime;
            if(_ChargePrepareTimer <= 0){
                _PrepareToCharge = false;
                _Charging = true;
                InstantiateGallopAudio();
            }
                
        } else if (_Charging) {
            Charge();
        } else if((_DistanceToPlayer < 0 && _DistanceToPlayer > -15) || (_DistanceToPlayer > 0 && _DistanceToPlayer < 15)) {
            MoveAwayFromPlayer();
        } else if((_DistanceToPlayer < 0 && _DistanceToPlayer > -25) || (_DistanceToPlayer > 0 && _DistanceToPlayer < 25)){
            PrepareToCharge();
        }
    }

    /// <summary>
    /// Parenting at local origin with spatialBlend 1 makes the gallop a fully 3D sound that follows
    /// the bull while it charges.
    /// </summary>
    void InstantiateGallopAudio(){
        GallopAudio = new GameObject("TempGallopAudio");
        GallopAudio.transform.SetParent(gameObject.transform);
        GallopAudio.transform.localPosition = Vector3.zero;
        AudioSource GallopAudioSourceComponent = GallopAudio.AddComponent<AudioSource>();
        
        GallopAudioSourceComponent.clip = sfx.BullGallop;
        
        GallopAudioSourceComponent.spatialBlend = 1;
        GallopAudioSourceComponent.Play();
    }

    /// <summary>
    /// Pops the bull up and away from the player's side; nothing happens when the gap is exactly 0.
    /// </summary>
    void Interrupt(){
        if(_DistanceToPlayer > 0){
            _controller.SetForce(new Vector2(5, 6));
        }else if(_DistanceToPlayer < 0){
            _controller.SetForce(new Vector2(-5, 6));
        }
    }


    /// <summary>
    /// Walks in the direction that widens the gap. Negative x scale means facing right here and in
    /// PrepareToCharge, so the sprite is flipped only when it faces the wrong way. When the bull is
    /// backed against a wall, retreating turns into a wind-up.
    /// </summary>
    public void MoveAwayFromPlayer() 
    {
        IsWalking = true;
        if(_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight){
            _controller.SetForce(new Vector2(0,0));
            PrepareToCharge();
        }else if(_DistanceToPlayer > 0){
            _direction = new Vector2(1, 0);
            if (transform.localScale.x > 0) 
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }else if(_DistanceToPlayer < 0){
            _direction = new Vector2(-1, 0);
            if (transform.localScale.x < 0) 
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
            _controller.SetHorizontalForce(_direction.x * Speed);
        }
    }

    /// <summary>
    /// Freezes the bull for a 3-second wind-up, which Update counts down before switching to
    /// charging. The charge direction points toward the player, the opposite of
    /// MoveAwayFromPlayer's heading.
    /// </summary>
    public void PrepareToCharge() 
    {
        _controller.SetForce(new Vector2(0,0));
        IsWalking = false;
        _PrepareToCharge = true;
        _ChargePrepareTimer = 3f;
        Animator.SetTrigger("PrepareToCharge");
        AudioSource.PlayClipAtPoint(sfx.BullBreath, transform.position);
        if(_DistanceToPlayer < 0){
            _ChargeDirection = new Vector2(1, 0);
            if (transform.localScale.x > 0) 
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
        }else if(_DistanceToPlayer > 0){
            _ChargeDirection = new Vector2(-1, 0);
            if (transform.localScale.x < 0) 
            {
                transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Called every charging frame. The charge ends only on a side collision, which stuns the bull
    /// for StunDuration, removes the gallop sound and shakes the camera.
    /// </summary>
    public void Charge() 
    {
        IsWalking = false;
        _controller.SetHorizontalForce(_ChargeDirection.x * ChargeSpeed);
        if(_controller.State.IsCollidingLeft || _controller.State.IsCollidingRight){
            Instantiate(CollisionEffect, EffectLocation.transform.position, transform.rotation);
            Destroy(GallopAudio);
            AudioSource.PlayClipAtPoint(sfx.BullImpact, transform.position);
            _Charging = false;
            _Stunned = true;
            _StunTimer = StunDuration;
            CamShake.Shake(CamShakeAmt, CamShakeLenght);
        }
    }

    /// <summary>
    /// Only player contacts matter. Outside a charge the bull turns to face the player and attacks
    /// for BaseDamage; during a charge it deals ChargeDamage without turning and keeps charging.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        Player otherPlayer = other.GetComponent<Player>();
        if (otherPlayer == null)
            return;
        
        if(!_Charging){
            if(_DistanceToPlayer < 0){
                if (transform.localScale.x > 0) 
                {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                }
            }else if(_DistanceToPlayer > 0){
                if (transform.localScale.x < 0) 
                {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                }
            }

            Animator.SetTrigger("Attack");
            otherPlayer.TakeDamage(BaseDamage, this.gameObject);
        } else if (_Charging) {
            otherPlayer.TakeDamage(ChargeDamage, this.gameObject);
        }

        var otherController = otherPlayer.GetComponent<CharacterController2D>();
		var velocity = otherController.Velocity;

        // Knockback reverses the player's velocity with clamped magnitudes. For example, velocity
        // (3, -1) gives x = -clamp(18, 10, 40) = -18 and y = +clamp(2, 5, 30) = 5. Mathf.Sign
        // returns 1 for zero, so a still player is pushed by (-10, -5).
        otherController.SetForce(new Vector2(-1 * Mathf.Sign(velocity.x) * Mathf.Clamp(Mathf.Abs(velocity.x) * 6, 10, 40),
        -1 * Mathf.Sign(velocity.y) * Mathf.Clamp(Mathf.Abs(velocity.y) * 2, 5, 30)));

    }

    
    /// <summary>
    /// Health drops only when the instigator carries both Projectile and PlayerAttackCollider;
    /// other instigators still reach the death check and growl below.
    /// </summary>
    public void TakeDamage(int damage, GameObject instigator)
    {
        var projectile = instigator.GetComponent<Projectile>();
        if (projectile != null && projectile.GetComponent<PlayerAttackCollider>() != null)
        {
            Instantiate(Effect, transform.position, transform.rotation);
            Health -= damage;
            // The hop is skipped during a charge or stun so those states carry on.
            if(!_Charging && !_Stunned)
                Interrupt();
        }

        if (Health <= 0)
        {
            Instantiate(DestroyedEffect, transform.position, transform.rotation);
            AudioSource.PlayClipAtPoint(sfx.BullGrowl1, transform.position);
            // The food reward and its floating text both require a cache.
            if (Cache != null){ 
                Cache.GatheredFood += FoodToGive;
                Cache.UpdateOverlay();

                FloatingText.Show(
                    "+" + FoodToGive.ToString() + " Food!",
                    "CheckpointText",
                    new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));
            }
            IsDead = true;
            // Without an arena, no kill is counted and the body is never despawned.
            if (arena != null)
            {
                arena.BullKillCount += 1;
                arena.ControlKillCount += 1;
                Despawn = true;
                DespawnTimer = 15f;
            }
            _controller.SetForce(new Vector2(0,0));
            // Disabling the collider stops further trigger contacts with the dead bull.
            GetComponent<Collider2D>().enabled = false;
        }else{
            AudioSource.PlayClipAtPoint(sfx.BullGrowl2, transform.position);
        }
    }
}
