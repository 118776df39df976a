// The HomeInstance scene, built as its scene file would hold it: the hub and its panels wired to
// HIMain, the blacksmith with its weapon recipes (HIBlacksmith, RecipeHolder), the inventory and the loader.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static class HomeScene
    {
        /// <summary>
        /// The order matters here. DBName divides a recipe index by 3 to pick from this array, and
        /// the recipes below are grouped three per category in this same order.
        /// </summary>
        private static readonly string[] Categories = { "Sword", "Axe", "Dagger" };
        /// <summary>
        /// Recipe entries point into this array by their item index. Item2 is not in it; the
        /// tutorial level hands that one out from its chest.
        /// </summary>
        private static readonly (string db, string name)[] Items = { ("Item1", "Whetstone"), ("Item3", "Dragon Scale"), ("Item4", "Shadow Gem") };
        /// <summary>
        /// Each entry holds a blacksmith level, wood, stone and food costs, and an index into Items
        /// (-1 means no item is needed). Index k also reads PlayerRig.Weapons[k], so both tables
        /// must keep the order S1..S3, A1..A3, D1..D3.
        /// </summary>
        private static readonly (string name, int level, int wood, int stone, int food, int item)[] Recipes =
        {
            ("Short Sword", 1, 30, 40, 10, -1), ("Long Sword", 2, 80, 90, 30, -1), ("Great Sword", 3, 200, 250, 120, 0),
            ("Hand Axe", 1, 70, 30, 20, -1), ("Battle Axe", 2, 140, 80, 50, -1), ("War Axe", 3, 260, 180, 130, 1),
            ("Knife", 1, 40, 30, 30, -1), ("Dirk", 2, 70, 80, 60, -1), ("Stiletto", 3, 160, 170, 140, 2),
        };

        /// <summary>
        /// The name is the category's first letter plus the tier. For k 4: 4/3 = 1 gives "Axe" and
        /// "A", and 4%3+1 = 2, so the result is "A2", the same as Weapons[4].name. Any k of 9 or
        /// more throws on the Categories index.
        /// </summary>
        private static string DBName(int k) { return Categories[k / 3].Substring(0, 1) + (k % 3 + 1); }

        public static void Build()
        {
            var canvas = Obj("Canvas");
            var main = canvas.Add<HIMain>();
            main.loader = Loader(canvas);
            main.Wololo = canvas.Add<AudioSource>(a => a.clip = Clip("Wololo"));
            main.PlayerName = Label(canvas, "PlayerName", "");
            main.Difficulty = Label(canvas, "Difficulty", "");
            main.Wood = Label(canvas, "Wood", "");
            main.Stone = Label(canvas, "Stone", "");
            main.Food = Label(canvas, "Food", "");
            main.Return = Button(canvas, "Return", "Return", main.ReturnToMain);

            // The hub is both a local variable and main.MainActivator, because the Arena listeners
            // below hide it.
            var hub = main.MainActivator = Obj("Hub", canvas);
            Button(hub, "Tutorial", "Tutorial", main.ActivateTutorial);
            Button(hub, "Blacksmith", "Blacksmith", main.ActivateBlacksmith);
            Button(hub, "Inventory", "Inventory", main.ActivateInventory);
            Button(hub, "Upgrades", "Upgrades", main.ActivateUpgrades);
            Button(hub, "Tasks", "Tasks", main.ActivateTasks);
            Button(hub, "WorldMap", "World Map", main.ActivateWorldMap);
            // The Arena button has no single handler. Three listeners are added instead: one hides
            // the hub, one shows the arena panel and one shows the Return button.
            var arena = Button(hub, "Arena", "Arena").onClick;
            arena.AddListener(() => hub.SetActive(false));
            // The lambda reads main.ArenaActivator only when it runs. That field is assigned
            // further down, so reading it here at build time would get null.
            arena.AddListener(() => main.ArenaActivator.SetActive(true));
            arena.AddListener(() => main.Return.gameObject.SetActive(true));
            Button(hub, "Save", "Save", main.ForceSave);
            Button(hub, "Quit", "Quit", main.QuitGame);

            main.TutorialActivator = Obj("TutorialPanel", canvas);
            Label(main.TutorialActivator, "TutorialText", "Learn to move, fight and gather.");
            // The loader is read from main on each click. The world map buttons below load the
            // same two scenes as the Tutorial and Arena panels.
            Button(main.TutorialActivator, "PlayTutorial", "Play", () => main.loader.StartLoadingRemote("Tutorial"));
            main.ArenaActivator = Obj("ArenaPanel", canvas);
            Label(main.ArenaActivator, "ArenaText", "Survive waves of beasts for resources.");
            Button(main.ArenaActivator, "EnterArena", "Enter", () => main.loader.StartLoadingRemote("Arena"));
            main.UpgradesActivator = Obj("UpgradesPanel", canvas);
            Label(main.UpgradesActivator, "UpgradesText", "No upgrades yet.");
            main.TasksActivator = Obj("TasksPanel", canvas);
            Label(main.TasksActivator, "TasksText", "No tasks yet.");
            main.WorldMapActivator = Obj("WorldMapPanel", canvas);
            Button(main.WorldMapActivator, "MapTutorial", "Tutorial", () => main.loader.StartLoadingRemote("Tutorial"));
            Button(main.WorldMapActivator, "MapArena", "Arena", () => main.loader.StartLoadingRemote("Arena"));

            var forge = main.BlacksmithActivator = Obj("BlacksmithPanel", canvas);
            var smith = forge.Add<HIBlacksmith>();
            smith.MainScript = main;
            smith.CraftSound = forge.Add<AudioSource>(a => a.clip = Clip("Anvil"));
            smith.BlacksmithLevel = Label(forge, "BlacksmithLevel", "");
            smith.Category = Dropdown(forge, "Category", Categories);
            // The dropdown's selected index is ignored. Any change simply calls CategoryUpdater.
            smith.Category.onValueChanged.AddListener(value => smith.CategoryUpdater());
            // Builds one dropdown per category, named "Swords", "Axes" and "Daggers". Each holds
            // the three recipe names of its group. For i 1, Skip(3) and Take(3) give Hand Axe,
            // Battle Axe and War Axe.
            var lists = Enumerable.Range(0, 3).Select(i => Dropdown(forge, Categories[i] + "s", Recipes.Skip(3 * i).Take(3).Select(r => r.name).ToArray())).ToArray();
            foreach (var list in lists)
                list.onValueChanged.AddListener(value => smith.StatsUpdater());
            smith.Sword = lists[0];
            smith.Axe = lists[1];
            smith.Dagger = lists[2];
            smith._BLevel = Label(forge, "LevelNeeded", "");
            smith._WCost = Label(forge, "WoodCost", "");
            smith._SCost = Label(forge, "StoneCost", "");
            smith._FCost = Label(forge, "FoodCost", "");
            smith._Strenght = Label(forge, "Strength", "");
            smith._Speed = Label(forge, "Speed", "");
            smith._ItemName = Label(forge, "ItemNeeded", "");
            smith._ItemImage = Picture(forge, "ItemImage");
            smith.NotObtained = Label(forge, "NotObtained", "Not obtained");
            smith.PreviousRequired = Label(forge, "PreviousRequired", "Craft the previous weapon first");
            smith.CraftButton = Button(forge, "Craft", "Craft", smith.Craft);
            // The recipe holders live under their own root object, outside the canvas.
            smith.WeaponRecipes = Obj("WeaponRecipes");
            for (int k = 0; k < Recipes.Length; k++)
            {
                // The setup lambda reads the loop variable k. This gives each holder its own k
                // only because Add runs the lambda right away, during the same pass of the loop.
                var r = Recipes[k];
                Obj(r.name, smith.WeaponRecipes).Add<RecipeHolder>(h =>
                {
                    (h.DBName, h.Blevel, h.Wcost, h.Scost, h.Fcost) = (DBName(k), r.level, r.wood, r.stone, r.food);
                    (h.Strenght, h.Speed) = (PlayerRig.Weapons[k].damage, PlayerRig.Weapons[k].speed);
                    // The first weapon of each category has an empty previous name. Any other
                    // weapon names the tier before it; for k 5 that is "A2".
                    h.DBNamePreviousWeapon = k % 3 == 0 ? "" : DBName(k - 1);
                    // An item index of -1 means no item is needed. Great Sword's index 0, for
                    // example, requires "Item1", the Whetstone, and shows its art.
                    h.ItemRequired = r.item >= 0;
                    if (h.ItemRequired)
                        (h.ItemDBName, h.ItemName, h.ItemImage) = (Items[r.item].db, Items[r.item].name, Art(Items[r.item].name));
                });
            }

            var bag = main.InventoryActivator = Obj("InventoryPanel", canvas);
            var inventory = bag.Add<HIInventory>();
            var grey = new Color(0.3f, 0.3f, 0.3f);
            // Each relic image is named "Inv" plus its database name, carries its art and starts
            // tinted grey.
            Image Relic(int n) { var image = Picture(bag, "Inv" + Items[n].db, Art(Items[n].name)); image.color = grey; return image; }
            // Each weapon slot is a grey button that cannot be clicked, labelled with its recipe
            // name and named "Inv" plus its database name, such as "InvS1".
            Button Weapon(int k)
            {
                var button = Button(bag, "Inv" + DBName(k), Recipes[k].name);
                button.interactable = false;
                button.GetComponent<Image>().color = grey;
                return button;
            }
            (inventory.Item1, inventory.Item3, inventory.Item4) = (Relic(0), Relic(1), Relic(2));
            (inventory.S1, inventory.S2, inventory.S3) = (Weapon(0), Weapon(1), Weapon(2));
            (inventory.A1, inventory.A2, inventory.A3) = (Weapon(3), Weapon(4), Weapon(5));
            (inventory.D1, inventory.D2, inventory.D3) = (Weapon(6), Weapon(7), Weapon(8));
        }
    }
}
