// The Arena, built as its scene file would hold it: a walled floor, the player as in the level, a
// checkpoint with two health packs, the enemy prefabs and ArenaManager with its HUD and end screen.
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static class ArenaScene
    {
        /// <summary>
        /// Builds the arena around x 40: the player, the checkpoint and the spawn point all stand
        /// there, and the two health packs sit 20 units to either side. The floor is centred at
        /// 41.5 and is 85 wide, so it spans x -1 to 84 and its top is at y 0. The walls stand on
        /// those two ends and rise from y 0 to 10.
        /// </summary>
        public static void Build()
        {
            var rig = new PlayerRig(40);
            var arena = Obj("Arena");
            Solid("Floor", 41.5f, -1, 85, 2, arena);
            Solid("WestWall", -1, 5, 1, 10, arena);
            Solid("EastWall", 84, 5, 1, 10, arena);
            // The checkpoint is a 1×3 trigger centred at y 1, so it covers y -0.5 to 2.5, the
            // height where the player stands.
            Box(Obj("Checkpoint", arena, 40, 1), 1, 3, true).gameObject.Add<Checkpoint>();
            Obj("LevelManager").Add<LevelManager>(m => m.Player = rig.Player);

            var hud = Obj("ArenaHud", rig.Canvas);
            // The end screen starts inactive, while the HUD beside it stays visible.
            var end = Obj("EndScreen", rig.Canvas).Hidden();
            // Add runs this setup right after AddComponent, so every field is set before Build
            // returns. Because the component already exists, a.Continue can also be bound here as
            // the Continue button's handler.
            Obj("ArenaManager").Add<ArenaManager>(a =>
            {
                a.OverlayKillCount = Label(hud, "Kills", "0");
                a.OverlayWaveCount = Label(hud, "Wave", "0");
                a.OverlayEndKillCount = Label(end, "TotalKills", "");
                a.OverlayEndWaveCount = Label(end, "WaveReached", "");
                a.OverlayFrog = Label(end, "FrogKills", "");
                a.OverlayBull = Label(end, "BullKills", "");
                a.OverlayInsect = Label(end, "InsectKills", "");
                a.Wood = Label(end, "RewardWood", "");
                a.Stone = Label(end, "RewardStone", "");
                a.Food = Label(end, "RewardFood", "");
                a.EndScreen = end;
                a.NewRecord = Label(end, "NewRecord", "New record!").gameObject.Hidden();
                a.ContinueButton = Button(end, "Continue", "Continue", a.Continue);
                a.Loader = rig.Loader;
                a.SpawnHeight = Obj("SpawnHeight", arena, 40, 6).transform;
                a.Player = rig.Player.transform;
                a.sfx = rig.Sfx;
                a.cam = rig.Camera;
                // The health packs are created with no parent, so they are root objects and not
                // children of Arena.
                a.Hpack1 = LevelScene.HealthPack("HealthPack1", 20, 0.5f);
                a.Hpack2 = LevelScene.HealthPack("HealthPack2", 60, 0.5f);
                // Each enemy is first built as a live object at x 0 with no resource cache, and
                // then turned into a template by MakePrefab.
                a.FrogPrefab = Engine.MakePrefab(Enemies.Frog(rig, 0, null));
                a.BullPrefab = Engine.MakePrefab(Enemies.Bull(rig, 0, null));
                a.InsectPrefab = Engine.MakePrefab(Enemies.Insect(rig, 0, null));
                a.WelcomeSound = Clip("AnnouncerWelcome", 2);
                a.PrepareSound = Clip("AnnouncerPrepare", 2);
                a.FightSound = Clip("AnnouncerFight", 1);
                a.DeadSound = Clip("AnnouncerDead", 2);
                a.MLGSound = Clip("AnnouncerWave20", 3);
            });
        }
    }
}
