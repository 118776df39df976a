// The MainMenu scene, built as its scene file would hold it: the menu panels with their buttons
// wired to MainMenu, OptionsMenu and LinkButton, the loader and the kept GameInformation.
using UnityEngine;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static class MainMenuScene
    {
        public static void Build()
        {
            // GameInformation gets its own root object, outside the canvas.
            Obj("GameInformation").Add<GameInformation>();
            var canvas = Obj("Canvas");
            // MainMenu and OptionsMenu share the canvas object, and MainMenu holds a reference to
            // OptionsMenu.
            var menu = canvas.Add<MainMenu>();
            var options = canvas.Add<OptionsMenu>();
            menu.OptionsMenuScript = options;
            menu.loader = Loader(canvas);
            Label(canvas, "Title", "Main Menu");

            menu.MenuActivator = Obj("Menu", canvas);
            // New Game opens its menu with true, and the Back button further down calls the same
            // method with false.
            Button(menu.MenuActivator, "NewGame", "New Game", () => menu.ActivateNewGameMenu(true));
            Button(menu.MenuActivator, "LoadGame", "Load Game", menu.LoadGame);
            Button(menu.MenuActivator, "Options", "Options", menu.OpenOptionsMenu);
            Button(menu.MenuActivator, "Quit", "Quit", menu.QuitGame);
            // The Credits button sits directly on the canvas, outside the Menu panel, and is
            // stored as a GameObject.
            menu.CreditsButton = Button(canvas, "Credits", "Credits", menu.OpenCredits).gameObject;

            menu.NewGameMenuActivator = Obj("NewGameMenu", canvas);
            Label(menu.NewGameMenuActivator, "NamePrompt", "Your name:");
            // No listeners are added to the name field here.
            menu.Input = Obj("NameField", menu.NewGameMenuActivator).Add<InputField>();
            menu.ValidChecker = Button(menu.NewGameMenuActivator, "Next", "Next", () => menu.ActivateSlotSelectorMenu(true));
            // The Next button starts disabled, and nothing in this method turns it back on.
            menu.ValidChecker.interactable = false;
            Button(menu.NewGameMenuActivator, "NewGameBack", "Back", () => menu.ActivateNewGameMenu(false));

            menu.SlotSelectorActivator = Obj("SlotSelector", canvas);
            // The three slots pass 1, 2 and 3 to NewSave, and each starts labelled "Empty".
            menu._NewGameSlot1 = Button(menu.SlotSelectorActivator, "Slot1", "Empty", () => menu.NewSave(1));
            menu._NewGameSlot2 = Button(menu.SlotSelectorActivator, "Slot2", "Empty", () => menu.NewSave(2));
            menu._NewGameSlot3 = Button(menu.SlotSelectorActivator, "Slot3", "Empty", () => menu.NewSave(3));
            Button(menu.SlotSelectorActivator, "SlotBack", "Back", () => menu.ActivateSlotSelectorMenu(false));

            menu.DifficultyActivator = Obj("Difficulty", canvas);
            // A foreach loop variable is fresh on each pass, so each difficulty lambda captures
            // its own name.
            foreach (var difficulty in new[] { "Easy", "Normal", "Hard", "Death" })
                Button(menu.DifficultyActivator, difficulty, difficulty, () => menu.SelectDifficulty(difficulty));

            menu.WeaponActivator = Obj("Weapon", canvas);
            // "S", "A" and "D" are the same type letters that PlayerRig.Weapons uses.
            Button(menu.WeaponActivator, "Sword", "S", () => menu.SelectWeaponAndStart("S"));
            Button(menu.WeaponActivator, "Axe", "A", () => menu.SelectWeaponAndStart("A"));
            Button(menu.WeaponActivator, "Dagger", "D", () => menu.SelectWeaponAndStart("D"));

            menu.SaveMenuActivator = Obj("LoadMenu", canvas);
            // Each load slot is bound to its own method rather than to one method with an index.
            menu._Load1 = Button(menu.SaveMenuActivator, "Load1", "Empty", menu.Load1);
            menu._Load2 = Button(menu.SaveMenuActivator, "Load2", "Empty", menu.Load2);
            menu._Load3 = Button(menu.SaveMenuActivator, "Load3", "Empty", menu.Load3);
            Button(menu.SaveMenuActivator, "LoadCancel", "Cancel", menu.LoadCancel);

            menu.OptionsMenuActivator = Obj("OptionsMenu", canvas);
            options.QualityDisplay = Label(menu.OptionsMenuActivator, "Quality", "");
            options.QDecrease = Button(menu.OptionsMenuActivator, "QualityDown", "<", options.DecreaseQuality);
            options.QIncrease = Button(menu.OptionsMenuActivator, "QualityUp", ">", options.IncreaseQuality);
            options.ModeDisplay = Label(menu.OptionsMenuActivator, "CameraMode", "");
            options.MDecrease = Button(menu.OptionsMenuActivator, "ModeDown", "<", options.DecreaseMode);
            options.MIncrease = Button(menu.OptionsMenuActivator, "ModeUp", ">", options.IncreaseMode);
            // The slider's maximum is 255. The listener ignores the new value and simply calls
            // ControlOpacity.
            options.Opacity = Obj("Opacity", menu.OptionsMenuActivator).Add<Slider>(s => s.maxValue = 255);
            options.Opacity.onValueChanged.AddListener(value => options.ControlOpacity());
            options.Arena = Obj("ArenaSound", menu.OptionsMenuActivator).Add<Toggle>();
            // The toggle's on/off value is ignored, and any change calls options.Toggle.
            options.Arena.onValueChanged.AddListener(on => options.Toggle());
            Button(menu.OptionsMenuActivator, "Back", "Back", menu.CloseOptionsMenu);

            menu.CreditsActivator = Obj("CreditsPanel", canvas);
            Label(menu.CreditsActivator, "CreditsText", "Made by the game's developers.");
            // The LinkButton is added to the button's own object, and its GoToLink is then hooked
            // to that same Button's onClick.
            var link = Button(menu.CreditsActivator, "Link", "Website").gameObject.Add<LinkButton>(l => l.Link = "https://example.com/credits");
            link.GetComponent<Button>().onClick.AddListener(link.GoToLink);
            Button(menu.CreditsActivator, "CloseCredits", "Close", menu.CloseCredits);

            // The quit confirmation panel has Yes and No, each bound to its own MainMenu method.
            menu.QuitConfirmMenuActivator = Obj("QuitConfirm", canvas);
            Label(menu.QuitConfirmMenuActivator, "QuitQuestion", "Are you sure?");
            Button(menu.QuitConfirmMenuActivator, "Yes", "Yes", menu.QuitYes);
            Button(menu.QuitConfirmMenuActivator, "No", "No", menu.QuitNo);
        }
    }
}
