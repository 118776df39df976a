// The Tutorial level, built as its scene file would hold it: the player with its camera, overlay,
// controls and pause menu (PlayerRig, shared with the arena), then from left to right breakables,
// hazards, health packs, the three enemies, a relic, a tripwire and the level's end.
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static class LevelScene
    {
        /// <summary>Set by the start's --debug option: the level then holds the DEBUG object with this weapon.</summary>
        public static string DebugWeapon;

        /// <summary>
        /// Builds the tutorial from left to right. The player starts at x 2, the same spot as
        /// Checkpoint1.
        /// </summary>
        public static void Build()
        {
            var rig = new PlayerRig(2);
            var level = Obj("Level");
            // The ground is centred at 62 and is 134 wide, so it spans x -5 to 129 with its top at
            // y 0. The walls at -4 and 126 both stand on it.
            Solid("Ground", 62, -1, 134, 2, level);
            Solid("LeftWall", -4, 5, 1, 10, level);
            Solid("RightWall", 126, 5, 1, 10, level);
            Obj("LevelManager").Add<LevelManager>(m => m.Player = rig.Player);
            // Every checkpoint uses the same 1×3 trigger at y 1 as the one in the arena.
            foreach (var (name, x) in new[] { ("Checkpoint1", 2), ("Checkpoint2", 53), ("Checkpoint3", 93) })
                Box(Obj(name, level, x, 1), 1, 3, true).gameObject.Add<Checkpoint>();

            // Each loot lambda sets both the amount actually given and the amount shown, and the
            // two values match.
            Breakable(rig, "WoodCrate", 8, c => { c.AmtWood = 5; c.DisplayedResource = "Wood"; c.DisplayedAmount = 5; });
            Breakable(rig, "StoneRock", 11, c => { c.AmtStone = 5; c.DisplayedResource = "Stone"; c.DisplayedAmount = 5; });
            Breakable(rig, "FoodBasket", 14, c => { c.AmtFood = 5; c.DisplayedResource = "Food"; c.DisplayedAmount = 5; });
            // The chest gives a little wood plus the special item "Item2", shown with its own name
            // and art.
            Breakable(rig, "OldChest", 17, c =>
            {
                c.AmtWood = 2;
                c.DisplayedResource = "Wood";
                c.DisplayedAmount = 2;
                c.IncludeSpecial = true;
                c.SpecialName = "Item2";
                c.DisplayName = "Iron Ore";
                c.SpecialImg = Art("IronOre");
            });
            // Hazard boxes are not offset, so a thin hazard is centred at half its height. The
            // spikes, at y 0.25 with a height of 0.5, therefore cover y 0 to 0.5, right on top of
            // the ground.
            Hazard("Spikes", 22, 0.25f, 2, 0.5f).Add<Spikes>(s => s.Damage = 10);
            HealthPack("HealthPack", 26, 0.5f);
            // The object is kept in a variable so the Animator can be added to that same object
            // from inside the setup.
            var rotating = Hazard("RotatingSpikes", 31, 0.5f, 1, 1);
            rotating.Add<RotatingSpikes>(s =>
            {
                s.selection = RotatingSpikes.Rotation.RightAverage;
                s.animator = rotating.Add<Animator>();
                s.Damage = 15;
            });
            Hazard("Saw", 37, 0.5f, 1, 1).Add<GiveDamageToPlayer>(g => g.DamageToGive = 10);
            // The jump pad comes before the ledge at x 47, which is 4 tall and so rises from y 0
            // to 4.
            Hazard("JumpPad", 43, 0.25f, 2, 0.5f).Add<JumpPlatform>(j => j.SoundEffect = Clip("Boing"));
            Solid("Ledge", 47, 2, 1, 4, level);
            HealthPack("HealthPack2", 63, 0.5f);
            // In the level the enemies get the rig's cache, while the arena's templates get null.
            Enemies.Frog(rig, 60, rig.Cache);
            Hazard("Lava", 68, 0.15f, 2, 0.3f).Add<InstaKill>();
            // The low walls at x 72 and 89 are each 1.5 tall and stand on the ground on either
            // side of the bull at x 83.
            Solid("LowWallA", 72, 0.75f, 1, 1.5f, level);
            Enemies.Bull(rig, 83, rig.Cache);
            Solid("LowWallB", 89, 0.75f, 1, 1.5f, level);
            // Obj places each child in local space, so the points end up at world (77,3), (81,4)
            // and (85,3).
            var path = Obj("PatrolPath", level, 81, 3).Add<PathDefinition>();
            path.Points = new[] { Obj("PathPoint1", path.gameObject, -4, 0).transform, Obj("PathPoint2", path.gameObject, 0, 1).transform, Obj("PathPoint3", path.gameObject, 4, 0).transform };
            Enemies.Insect(rig, 103, rig.Cache);
            var relic = Hazard("Relic", 110, 1.5f, 0.8f, 0.8f);
            relic.Add<RelicPickup>(r =>
            {
                r.Cache = rig.Cache;
                r.SpecialName = "Item1";
                r.DisplayName = "Whetstone";
                r.SpecialImg = Art("Whetstone");
                r.CollectSound = Clip("RelicCollect");
                r.CollectEffect = Effect("RelicSparkle");
            });
            // The boulder has to exist before the tripwire, because the tripwire's setup stores it
            // as DestroyMe. The tripwire sits at x 114, ahead of the boulder at 118.
            var boulder = Solid("Boulder", 118, 2, 1, 4, level);
            Hazard("Tripwire", 114, 1.5f, 0.5f, 1).Add<DestroyTrigger>(d => d.DestroyMe = boulder);

            var results = Obj("Results", rig.Canvas);
            // The result labels all start empty, and the special item text starts as "None" with
            // its image disabled.
            var end = Hazard("LevelEnd", 122, 2, 1, 4).Add<LevelCompleted>(l =>
            {
                l.selection = LevelCompleted.LevelToComplete.L1;
                l.Loader = rig.Loader;
                l.Cache = rig.Cache;
                l.Activator = results;
                l.LootWood = Label(results, "GatheredWood", "");
                l.LootStone = Label(results, "GatheredStone", "");
                l.LootFood = Label(results, "GatheredFood", "");
                l.TotalWood = Label(results, "TotalWood", "");
                l.TotalStone = Label(results, "TotalStone", "");
                l.TotalFood = Label(results, "TotalFood", "");
                l.SpecialText = Label(results, "SpecialItem", "None");
                l.SpecialImage = Picture(results, "SpecialImage");
                l.SpecialImage.enabled = false;
                l.ObtainedActivator = Obj("AlreadyObtained", results);
                Label(l.ObtainedActivator, "AlreadyObtainedText", "You already have this item.");
            });
            // The Continue button is set after Add returns so it can bind end.Continue. It starts
            // disabled.
            end.ButtonActivator = Button(results, "Continue", "Continue", end.Continue);
            end.ButtonActivator.interactable = false;

            // The DEBUG object and its hidden panel are built only when DebugWeapon is neither
            // null nor empty.
            if (!string.IsNullOrEmpty(DebugWeapon))
            {
                var debugUi = Obj("DebugPanel", rig.Canvas).Hidden();
                Label(debugUi, "DebugText", "DEBUG");
                Obj("DEBUG").Add<DEBUG>(d => { d.Weapon = DebugWeapon; d.ActivateUI = debugUi; });
            }
        }

        // A trigger area standing on the ground (or floating) with its sprite.
        private static GameObject Hazard(string name, float x, float y, float width, float height)
        {
            // Hazards have no parent, so they are root objects and not children of Level.
            var go = Obj(name, null, x, y);
            go.Add<SpriteRenderer>(r => r.sprite = Art(name));
            Box(go, width, height, true);
            return go;
        }

        /// <summary>
        /// Public because the arena uses it too. Each call builds a new HealSparkle effect
        /// template.
        /// </summary>
        public static GiveHealth HealthPack(string name, float x, float y)
        {
            return Hazard(name, x, y, 1, 1).Add<GiveHealth>(g => g.Effect = Effect("HealSparkle"));
        }

        private static void Breakable(PlayerRig rig, string name, float x, System.Action<ResourceEditLocal> loot)
        {
            // A 1×1 solid at y 0.5, so it covers y 0 to 1 on top of the ground, with no parent.
            var go = Solid(name, x, 0.5f, 1, 1);
            go.Add<ResourceEditLocal>(c =>
            {
                c.Cache = rig.Cache;
                c.DestroyedEffect = Effect("Debris");
                c.DestroyedSound = Clip("Break");
                // The loot lambda runs last, after the shared cache, effect and sound, so it can
                // override any of them.
                loot(c);
            });
        }
    }
}
