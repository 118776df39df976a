/*
 * Drives the player character: movement through the CharacterController2D, attack timing from the
 * equipped weapon, health with a difficulty-based maximum, and a short window after each hit in
 * which its sprites blink and no damage is taken. Awake sets MaxHealth from the loaded slot's
 * difficulty before Start loads the weapon named in GameInformation. Update then counts down the
 * attack cooldown, advances the blink timers and applies movement every frame. Input scripts call
 * the move, jump and attack methods, while LevelManager and pickups call Kill, RespawnAt,
 * TakeDamage and GiveHealth.
 */
using UnityEngine;

/// <summary>
/// This is the main player class.
/// Note that you can replace the controller with whatever you want, as long as you keep the same public API
/// (basically, TakeDamage, Kill and Respawn functions) so that the rest of the gameplay logic still works with your new controller.
/// </summary>
public class Player : MonoBehaviour, ITakeDamage
{
    public float MaxSpeed = 8f;
    public float SpeedAccelerationOnGround = 10f;
    public float SpeedAccelerationInAir = 5f;
    public int MaxHealth = 100;

    private bool _isFacingRight;
    private CharacterController2D _controller;
    /// <summary>
    /// Holds -1, 0 or 1 from the move methods; Update multiplies it by MaxSpeed to get the target
    /// speed.
    /// </summary>
    private float _normalizedHorizontalSpeed;
    /// <summary>
    /// Seconds of invulnerability after a hit; FlashInterval is the number of seconds between blink
    /// toggles.
    /// </summary>
    public float InvisTime;
    public float FlashInterval;
    public bool StopPoison;
    /// <summary>
    /// When set, the next accepted hit plays the poison sound instead of the normal hit sound and
    /// clears the flag.
    /// </summary>
    public bool NextAudioIsPoison;
    //This is where the identifier weapon model is sent to
    public GameObject WeaponParent;

    //Weapon Parts
    public string _WeaponType;
    public int _Damage;
    public float _Speed;
    private float _AnimationMultiplier;
    /// <summary>
    /// Seconds left before another attack is allowed; it keeps falling below zero between attacks.
    /// </summary>
    private float CanAttackIn;
    public bool DaggerRotationAllowed;

    //Effects
    public GameObject OuchEffect;
    public AudioClip PlayerHitSound;
    public AudioClip PlayerHealthSound;

    public Animator Animator;
    public int Health { get; private set; }
    public bool IsDead { get; private set; }

    public TouchControls touch;
    public SFXManager sfx;
    public ColorFlasher flasher;
    public CameraShake CamShake;
    public float CamShakeAmt;
    public float CamShakeLenght;
    private float InvisTimer;
    private bool Invis;
    private Component[] sprites;
    private GameObject Weapon;
    private bool FlashState;
    private float FlashTimer;

    public void Awake()
    {
        _controller = GetComponent<CharacterController2D>();
        _isFacingRight = transform.localScale.x > 0f;

        //Difficulty Modfications
        string diff = PlayerPrefs.GetString(GameInformation.LoadedSave + "DIFFICULTY");
        if (diff == "Easy")
        {
            Debug.LogError("Easy Difficulty Loaded");
            MaxHealth = 200;
        }

        else if (diff == "Normal")
        {
            Debug.LogError("Normal Difficulty Loaded");
            MaxHealth = 150;
        }

        else if (diff == "Death")
        {
            Debug.LogError("Death Difficulty Loaded");
            MaxHealth = 50;
        }

        else
        {
            Debug.LogError("Hard Difficulty Loaded");
            MaxHealth = 100;
        }

        Health = MaxHealth;
    }

    public void Start()
    {
        // Gathered once, so only sprite renderers present at Start take part in blinking.
        sprites = GetComponentsInChildren<SpriteRenderer>();
        NextAudioIsPoison = false;

        LoadWeapon();
    }

    public void Update()
    {
        CanAttackIn -= Time.deltaTime;

        // The N key also triggers an attack, alongside any other caller of PreAttack.
        if (Input.GetKeyDown(KeyCode.N))
        {
            PreAttack();
        }

        if (Invis == true)
        {
            InvisTimer += Time.deltaTime;

            // When the window ends, one extra toggle runs if FlashState is false, so the player is
            // always left visible.
            if (InvisTimer >= InvisTime)
            {
                if (FlashState == false)
                {
                    FlashPlayer();
                }

                Invis = false;
            }

            else
            {
                // Toggles every FlashInterval; with 0.1 and a 1 second window, about ten toggles
                // happen.
                FlashTimer += Time.deltaTime;

                if (FlashTimer >= FlashInterval)
                {
                    FlashPlayer();
                }
            }
        }

        // Lerp closes part of the gap to the target speed each frame. At 60 fps on the ground that
        // is 10/60, about 0.17 of the gap, and half that in the air.
        var acceleration = _controller.State.IsGrounded ? SpeedAccelerationOnGround : SpeedAccelerationInAir;

        if (IsDead)
        {
            _controller.SetHorizontalForce(0);
        }

        else
        {
            _controller.SetHorizontalForce(Mathf.Lerp(_controller.Velocity.x, _normalizedHorizontalSpeed * MaxSpeed,
              Time.deltaTime * acceleration));
        }

        // These animator parameters are refreshed every frame, including while dead.
        Animator.SetBool("IsGrounded", _controller.State.IsGrounded);
        Animator.SetBool("IsDead", IsDead);
        Animator.SetFloat("Speed", Mathf.Abs(_controller.Velocity.x) / MaxSpeed);
    }

    /// <summary>
    /// Shows the child of WeaponParent named after the active weapon and copies its WeaponCache
    /// stats. A name with no matching child throws here, because FindChild returns null.
    /// </summary>
    private void LoadWeapon()
    {
        string WeaponName = GameInformation.ActiveWeapon;
        Weapon = WeaponParent.transform.FindChild(WeaponName).gameObject;
        Weapon.gameObject.SetActive(true);
        _WeaponType = Weapon.GetComponent<WeaponCache>().WeaponType;
        _Damage = Weapon.GetComponent<WeaponCache>().Damage;
        _Speed = Weapon.GetComponent<WeaponCache>().Speed;
        _AnimationMultiplier = Weapon.GetComponent<WeaponCache>().AnimationMultiplier;
        Animator.SetFloat("AttackSpeedMultiplier", _AnimationMultiplier);
    }

    /// <summary>
    /// Ignored while the cooldown runs. Otherwise it fires the trigger for weapon type S, A or D
    /// and restarts the cooldown at the weapon's Speed, so Speed 0.5 allows two attacks a second.
    /// An unmatched type still restarts the cooldown.
    /// </summary>
    public void PreAttack()
    {
        if (CanAttackIn > 0)
            return;

        if (_WeaponType == "S")
        {
            Animator.SetTrigger("AttackSword");
        }

        else if (_WeaponType == "A")
        {
            Animator.SetTrigger("AttackAxe");
        }

        else if (_WeaponType == "D")
        {
            Animator.SetTrigger("AttackDagger");
            Animator.SetTrigger("AttackDagger");
        }

        CanAttackIn = _Speed;
    }

    /// <summary>
    /// Hides every captured sprite and the weapon sprite when FlashState is true and shows them
    /// when it is false, then inverts FlashState and restarts the blink timer.
    /// </summary>
    public void FlashPlayer()
    {
        FlashTimer = 0;

        foreach (SpriteRenderer renderer in sprites)
        {
            var weapon = Weapon.GetComponent<SpriteRenderer>();

            if (FlashState == true)
            {
                renderer.enabled = false;
                weapon.enabled = false;
            }

            else if (FlashState == false)
            {
                renderer.enabled = true;
                weapon.enabled = true;
            }
        }

        if (FlashState == true)
        {
            FlashState = false;
        }

        else if (FlashState == false)
        {
            FlashState = true;
        }
    }

    /// <summary>
    /// Disabling this component stops Update, so no movement, attacks or blinking follow.
    /// </summary>
    public void FinishLevel()
    {
        enabled = false;
        _controller.enabled = false;
        GetComponent<Collider2D>().enabled = false;
    }

    /// <summary>
    /// Turning the collider off stops further hits and triggers; Update keeps the dead player's
    /// horizontal force at zero.
    /// </summary>
    public void Kill()
    {
        GetComponent<Collider2D>().enabled = false;
        IsDead = true;
        Health = 0;
        flasher.Reset();
    }

    /// <summary>
    /// Always faces right after respawn, and restores collisions and full health before moving to
    /// the spawn point.
    /// </summary>
    public void RespawnAt(Transform spawnPoint)
    {
        if (!_isFacingRight)
            Flip();

        IsDead = false;
        GetComponent<Collider2D>().enabled = true;

        _controller.HandleCollisions = true;
        Health = MaxHealth;

        transform.position = spawnPoint.position;
    }

    /// <summary>
    /// Hits during invulnerability are dropped entirely, and every accepted hit starts a fresh
    /// window.
    /// </summary>
    public void TakeDamage(int damage, GameObject instagator)
    {
        //Should not make the player able to take damage while invis
        if (Invis == true)
        {
            return;
        }

        Invis = true;
        InvisTimer = 0;
        FlashTimer = 0;

        CamShake.Shake(CamShakeAmt, CamShakeLenght);

        FloatingText.Show(string.Format("-{0}", damage), "PlayerTakeDamageText",
            new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));
        
        Instantiate(OuchEffect, transform.position, transform.rotation);

        // Health can go below zero; the death check below uses <= 0.
        Health -= damage;

        flasher.StartTakeDamageEffect();

        if (NextAudioIsPoison)
        {
            AudioSource.PlayClipAtPoint(sfx.PoisonSplat, transform.position);
            NextAudioIsPoison = false;
        }

        else if (Health > 0)
        {
            AudioSource.PlayClipAtPoint(PlayerHitSound, transform.position);
        }
        
        if (Health <= 0)
        {
            LevelManager.Instance.KillPlayer();
            AudioSource.PlayClipAtPoint(sfx.PlayerDeath, transform.position);
        }
    }

    public void GiveHealth(int health, GameObject instagator)
    {
        StopPoison = true;

        AudioSource.PlayClipAtPoint(PlayerHealthSound, transform.position);

        FloatingText.Show(string.Format("+{0}", health), "PlayerGotHealthText",
            new FromWorldPointTextPositioner(Camera.main, transform.position, 2f, 60f));

        // Capped at MaxHealth: 130 + 75 with a maximum of 150 gives 150.
        Health = Mathf.Min(Health + health, MaxHealth);
    }

    /// <summary>
    /// The move methods only set the target direction and turn to face it; Update applies the
    /// speed.
    /// </summary>
    public void MoveLeft()
    {
        _normalizedHorizontalSpeed = -1;
        if (_isFacingRight)
            Flip();
    }

    public void MoveRight()
    {
        _normalizedHorizontalSpeed = 1;

        if (!_isFacingRight)
            Flip();
    }

    public void NoMovement()
    {
        _normalizedHorizontalSpeed = 0;
    }

    public void PlayerJump()
    {
        if (_controller.CanJump)
            _controller.Jump();
    }

    /// <summary>
    /// Negating the x scale mirrors the whole object, including the child sprites and the weapon.
    /// </summary>
    private void Flip()
    {
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        _isFacingRight = transform.localScale.x > 0;
    }
}
