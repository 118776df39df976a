// The player as the level and the arena hold it: the character with its weapons, attack hitbox,
// footsteps and sounds, the camera that follows it, and the overlay (health bar, resources, damage
// flash, on-screen controls, pause menu, loader).
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    /// <summary>
    /// Each scene builds one rig, in the order set by the constructor. Its public fields give the
    /// scene's own objects the player, sounds, camera, cache, loader and canvas.
    /// </summary>
    public sealed class PlayerRig
    {
        public readonly Player Player;
        public readonly SFXManager Sfx;
        public readonly Camera Camera;
        public readonly ResourceCacheAndOverlay Cache;
        public readonly LoadScene Loader;
        public readonly GameObject Canvas;

        // Weapon stats by name: type, damage, seconds between attacks, animation speed. The blacksmith's
        // recipes show the same strength and speed.
        internal static readonly (string name, string type, int damage, float speed, float animation)[] Weapons =
        {
            ("S1", "S", 1, 0.5f, 1f), ("S2", "S", 2, 0.45f, 1.1f), ("S3", "S", 3, 0.4f, 1.2f),
            ("A1", "A", 1, 0.8f, 0.8f), ("A2", "A", 2, 0.75f, 0.85f), ("A3", "A", 3, 0.7f, 0.9f),
            ("D1", "D", 1, 0.3f, 1.5f), ("D2", "D", 2, 0.25f, 1.6f), ("D3", "D", 3, 0.2f, 1.7f),
        };

        /// <summary>
        /// x is the player's starting x, and the player is placed at y 1.
        /// </summary>
        public PlayerRig(float x)
        {
            Sfx = Obj("SFX").Add<SFXManager>(s =>
            {
                // Uses reflection to fill each public field of SFXManager with a clip named after
                // that field. FieldInfo.SetValue throws ArgumentException if any of those fields
                // cannot hold an AudioClip.
                foreach (var field in typeof(SFXManager).GetFields())
                    field.SetValue(s, Clip(field.Name));
            });
            var cameraRig = Obj("CameraRig");
            // FollowObject is put on CameraRig, not on the camera itself. The camera sits at the
            // rig's origin and follows the player 2 units above it.
            Camera = Obj("Main Camera", cameraRig).Add<Camera>(c => c.orthographicSize = 6);
            var go = Obj("Player", null, x, 1);
            Player = go.Add<Player>();
            cameraRig.Add<FollowObject>(f => { f.Following = go.transform; f.Offset = new Vector2(0, 2); });
            // The health bar is a child of the camera, so it moves with the camera. An
            // orthographic size of 6 gives a half-height of 6, so y 5 is 1 unit below the top of
            // the view.
            var healthBar = Obj("HealthBar", Camera.gameObject, -9, 5);
            var foreground = Obj("HealthBarForeground", healthBar);
            healthBar.Add<HealthBar>(h =>
            {
                h.Player = Player;
                h.ForegroundSprite = foreground.transform;
                h.ForeGroundRenderer = foreground.Add<SpriteRenderer>(r => r.sprite = Art("HealthBar"));
            });

            Canvas = Obj("Canvas");
            Loader = Loader(Canvas);
            // The resource overlay starts hidden.
            var overlay = Obj("Overlay", Canvas).Hidden();
            Cache = Canvas.Add<ResourceCacheAndOverlay>(c =>
            {
                c.Activator = overlay;
                c.OverlayWood = Label(overlay, "Wood", "");
                c.OverlayStone = Label(overlay, "Stone", "");
                c.OverlayFood = Label(overlay, "Food", "");
                c.OverlayItem = Picture(overlay, "Item");
                c.OverlayItem.enabled = false;
            });
            var flasher = Picture(Canvas, "DamageFlash").gameObject.Add<ColorFlasher>();
            var controls = Obj("Controls", Canvas);
            var touch = controls.Add<TouchControls>(t => t.Player = Player);
            // The controls array is in the order Left, Right, Jump, Attack, the same names used as
            // keys in Kit.Controls.
            touch.Controls = new[] { Picture(controls, "Left"), Picture(controls, "Right"), Picture(controls, "Jump"), Picture(controls, "Attack") };
            // Left and Right share MoveReleased, while Jump and Attack do nothing on release.
            // Assigning through the indexer replaces any entry already stored under the same key.
            Kit.Controls["Left"] = (touch.LeftPressed, touch.MoveReleased);
            Kit.Controls["Right"] = (touch.RightPressed, touch.MoveReleased);
            Kit.Controls["Jump"] = (touch.JumpPressed, () => { });
            Kit.Controls["Attack"] = (touch.AttackPressed, () => { });
            PauseMenu(Canvas, Loader);

            go.Add<SpriteRenderer>(r => r.sprite = Art("Player"));
            // The box is 2 tall and centred on the player at y 1, so it covers y 0 to 2 on top of
            // the ground.
            Box(go, 1, 2, true);
            go.Add<CharacterController2D>();
            var animator = go.Add<Animator>();
            // Each attack trigger gets two keyed entries naming the AttackCollider object: true at
            // its start time and false at its end. For AttackSword those times are 0.1 and 0.3.
            foreach (var (trigger, start, end) in new[] { ("AttackSword", 0.1f, 0.3f), ("AttackAxe", 0.15f, 0.4f), ("AttackDagger", 0.05f, 0.2f) })
                animator.Clips[trigger] = new[] { (start, "AttackCollider", true), (end, "AttackCollider", false) };
            var weapons = Obj("WeaponParent", go, 0.6f, 0);
            // Creates one hidden child per row of Weapons under WeaponParent, so no weapon is
            // active when the rig is built.
            foreach (var w in Weapons)
            {
                var weapon = Obj(w.name, weapons).Hidden();
                weapon.Add<SpriteRenderer>(r => r.sprite = Art("Weapon" + w.name));
                weapon.Add<WeaponCache>(c => { c.WeaponType = w.type; c.Damage = w.damage; c.Speed = w.speed; c.AnimationMultiplier = w.animation; });
            }
            // The hitbox is centred 1.2 units in front and is 1.6 wide, so it covers local x 0.4
            // to 2.0. It starts hidden, and its name must match the one in the animator entries
            // above.
            var hitbox = Obj("AttackCollider", go, 1.2f, 0).Hidden();
            Box(hitbox, 1.6f, 2, true);
            hitbox.Add<PlayerAttackCollider>(a => a.player = Player);
            // The feet sit at local y -1, the bottom of the player's 2-tall box, with one foot 0.2
            // units to either side.
            var feet = Obj("Feet", go, 0, -1);
            feet.Add<PlayerFootstepSpawner>(f =>
            {
                f.Footstep1 = Clip("Footstep1");
                f.Footstep2 = Clip("Footstep2");
                f.Location1 = Obj("LeftFoot", feet, -0.2f, 0).transform;
                f.Location2 = Obj("RightFoot", feet, 0.2f, 0).transform;
                f.FootstepEffect = Effect("Dust");
                f.yOffset = 0.25f;
            });
            // The Player's fields are set last, after the weapons, animator, controls, flasher and
            // camera they refer to all exist.
            Player.InvisTime = 1;
            Player.FlashInterval = 0.1f;
            Player.WeaponParent = weapons;
            Player.OuchEffect = Effect("Ouch");
            Player.PlayerHitSound = Clip("PlayerHit");
            Player.PlayerHealthSound = Clip("PlayerHeal");
            Player.Animator = animator;
            Player.touch = touch;
            Player.sfx = Sfx;
            Player.flasher = flasher;
            Player.CamShake = go.Add<CameraShake>(c => c.MainCamera = Camera);
            Player.CamShakeAmt = 0.1f;
            Player.CamShakeLenght = 0.2f;
            go.Add<PoisonDamage>(p => { p.player = Player; p.flasher = flasher; });
        }

        private static void PauseMenu(GameObject canvas, LoadScene loader)
        {
            // The Pause button sits directly on the canvas. The pause panel holds a button group
            // and a confirm panel, and each one is a separate activator.
            var pause = canvas.Add<PauseMenu>(p => p.loader = loader);
            Button(canvas, "Pause", "Pause", pause.ActivatePauseMenu);
            pause.Activator = Obj("PauseMenu", canvas);
            pause.PlayerName = Label(pause.Activator, "PlayingAs", "");
            pause.MenuActivator = Obj("PauseButtons", pause.Activator);
            Button(pause.MenuActivator, "Resume", "Resume", pause.ResumeGame);
            Button(pause.MenuActivator, "Restart", "Restart level", pause.RestartLevel);
            Button(pause.MenuActivator, "ToMainMenu", "Main menu", pause.LoadMainMenu);
            Button(pause.MenuActivator, "Town", "Return to town", pause.ReturnToTown);
            pause.ConfirmActivator = Obj("ConfirmPanel", pause.Activator);
            pause.QuitWarning = Label(pause.ConfirmActivator, "Warning", "");
            Button(pause.ConfirmActivator, "Confirm", "Yes", pause.Confirm);
            Button(pause.ConfirmActivator, "Decline", "No", pause.Decline);
        }
    }
}
