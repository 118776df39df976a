// The frog, the bull and the insect as the level holds them and the arena spawns them: each with
// its controller, trigger box, animator, effects and sounds, wired to the player and the cache.
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static class Enemies
    {
        /// <summary>
        /// Gives every enemy the same base: a sprite named after it, a trigger box, and a
        /// CharacterController2D with the gravity passed in.
        /// </summary>
        private static GameObject Body(string name, float x, float width, float height, float gravity)
        {
            // The transform stands at the feet, as the sprite's pivot would, and the box above it.
            var go = Obj(name, null, x, 0);
            go.Add<SpriteRenderer>(r => r.sprite = Art(name));
            // Shifting the box up by half its height makes it span y 0 to height from the
            // transform. For the frog that is 0 to 1.5.
            Box(go, width, height, true).offset = new Vector2(0, height / 2);
            go.Add<CharacterController2D>(c => c.Gravity = gravity);
            return go;
        }

        /// <summary>
        /// The cache may be null, as it is when the arena builds its templates. The level passes
        /// the rig's cache instead.
        /// </summary>
        public static GameObject Frog(PlayerRig rig, float x, ResourceCacheAndOverlay cache)
        {
            // The frog's gravity is -100, twice that of the bull and the insect.
            var go = Body("Frog", x, 1.5f, 1.5f, -100);
            go.Add<FrogAI>(f =>
            {
                f.Speed = 3;
                f.AggroRadius = 12;
                f.JumpCooldown = 3;
                f.StunDuration = 1;
                f.AirbornDamage = 20;
                f.BaseDamage = 10;
                f.Health = 2;
                f.FoodToGive = 10;
                f.Player = rig.Player.transform;
                f.Effect = Effect("Hit");
                f.DestroyedEffect = Effect("FrogDeath");
                // The Animator is added inside this setup, so it sits on the frog's own object.
                // GetComponent then finds the single BoxCollider2D that Body added.
                f.Animator = go.Add<Animator>();
                f.BoxCollider2D = go.GetComponent<BoxCollider2D>();
                f.sfx = rig.Sfx;
                f.Cache = cache;
                // Every enemy gets its own CameraShake component, pointed at the rig's one camera.
                f.CamShake = go.Add<CameraShake>(c => c.MainCamera = rig.Camera);
                f.CamShakeAmt = 0.2f;
                f.CamShakeLenght = 0.3f;
            });
            return go;
        }

        public static GameObject Bull(PlayerRig rig, float x, ResourceCacheAndOverlay cache)
        {
            // The bull is the widest body, 2.5 by 1.8. Its charge speed of 14 is the highest speed
            // set on any enemy here.
            var go = Body("Bull", x, 2.5f, 1.8f, -50);
            go.Add<BullAIOverhaul>(b =>
            {
                b.Speed = 3;
                b.ChargeSpeed = 14;
                b.AggroRadius = 20;
                b.StunDuration = 2;
                b.ChargeDamage = 25;
                b.BaseDamage = 10;
                b.Health = 3;
                b.FoodToGive = 15;
                b.Player = rig.Player.transform;
                b.Effect = Effect("Hit");
                b.DestroyedEffect = Effect("BullDeath");
                b.Animator = go.Add<Animator>();
                b.BoxCollider2D = go.GetComponent<BoxCollider2D>();
                b.sfx = rig.Sfx;
                b.Cache = cache;
                b.CamShake = go.Add<CameraShake>(c => c.MainCamera = rig.Camera);
                b.CamShakeAmt = 0.3f;
                b.CamShakeLenght = 0.4f;
                // The box is 2.5 wide, so its half-width is 1.25. A local x of -1.3 therefore puts
                // the horn point just past its left edge, at y 0.9, which is half the box's
                // height.
                b.EffectLocation = Obj("Horns", go, -1.3f, 0.9f);
                b.CollisionEffect = Effect("WallImpact");
            });
            return go;
        }

        public static GameObject Insect(PlayerRig rig, float x, ResourceCacheAndOverlay cache)
        {
            var go = Body("Insect", x, 1.5f, 1.5f, -50);
            // The poison bolt template is built again on every Insect call, so each insect gets
            // its own template. Prefab runs this build lambda before handing the object to
            // MakePrefab.
            var bolt = Prefab("PoisonBolt", p =>
            {
                p.Add<SpriteRenderer>(r => r.sprite = Art("PoisonBolt"));
                Box(p, 0.5f, 0.5f, true);
                p.Add<PoisonProjectile>(b =>
                {
                    b.Speed = 10;
                    b.Damage = 5;
                    b.PDamage = 2;
                    b.PInterval = 1.5f;
                    b.PTickAmount = 3;
                    b.TimeToLive = 3;
                    b.DestroyedEffect = Effect("PoisonSplash");
                    b.DestroySound = Clip("BoltBurst");
                });
            });
            go.Add<InsectAI>(i =>
            {
                i.Speed = 3;
                i.AttackRushSpeed = 10;
                i.AggroRadius = 12;
                i.Health = 2;
                i.NormalDamage = 10;
                i.FoodToGive = 10;
                // The insect holds the PoisonProjectile component found on the template that
                // Prefab returned, not the template GameObject itself.
                i.Projectile = bolt.GetComponent<PoisonProjectile>();
                i.FireProjectileEffect = Effect("BoltMuzzle");
                // The box is 1.5 wide, so the stinger's local x of -0.9 puts it just past the left
                // edge (half-width 0.75), at y 0.8, near mid-height.
                i.ProjectileFireLocation = Obj("Stinger", go, -0.9f, 0.8f).transform;
                i.Player = rig.Player.transform;
                i.DestroyedEffect = Effect("InsectDeath");
                i.Effect = Effect("Hit");
                i.Animator = go.Add<Animator>();
                i.BoxCollider2D = go.GetComponent<BoxCollider2D>();
                i.sfx = rig.Sfx;
                i.Cache = cache;
            });
            return go;
        }
    }
}
