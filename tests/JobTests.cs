/*
 * Each test drives the game's controller through the stub host, then checks the state it leaves in
 * the scene, the player data, the inventories and PlayerPrefs. The constructor gives every test a
 * fresh PlayerPrefs file and a freshly loaded scene, and takes the controller singleton from that
 * scene. Tests press buttons and trigger enter or exit events through Host.Do, and they step the
 * game loop with Host.Frame or Frames. Parallel runs are turned off because the scene,
 * PlayerPrefs, Time.timeScale and the singletons are static state that every test shares.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/JOBS.md, through GameController in the example's scene, then the
// rules that the jobs rest on.
public class JobTests
{
    GameController gc;

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. PlayerPrefs must
    /// point at a new empty temp file before the scene loads, so that the load finds no save from
    /// an earlier test.
    /// </summary>
    public JobTests()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Host.LoadScene();
        gc = GameController.Instance;
    }

    /// <summary>
    /// Counts how many of a type the player holds, as the recipe window reckons it.
    /// </summary>
    static int Held(ItemType type)
    {
        return RecipeDetails.Held(type);
    }

    /// <summary>
    /// Runs n game frames, for logic that only moves forward in Update.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Host.Frame();
    }

    [Fact]
    public void StartGivesFistsShowsIntroLoadsSaveAndHidesSavedMapParts()
    {
        // The keys are written before the reload so that the scene's start reads them as a save.
        // Setting "Mapa2" hides map part 1 while part 0 stays shown.
        PlayerPrefs.SetInt("scores", 123);
        PlayerPrefs.SetInt("Mapa2", 1);
        Host.LoadScene();
        gc = GameController.Instance;

        Assert.Equal(1, Held(ItemType.Fists));
        Assert.Equal(ItemType.Fists, InventoryEquipped.Instance.item.type);
        Assert.Equal(ItemType.Fists, gc.weaponController.weaponInHand);
        Assert.True(gc.intro.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(123, gc.scores);
        Assert.True(gc.PMapa[0].activeSelf);
        Assert.False(gc.PMapa[1].activeSelf);
    }

    [Fact]
    public void IntroClosesAndTutorialShowsOncePerSave()
    {
        // Closing the intro starts time again. LoadMission then shows the intro once more.
        gc.SwitchIntro(false);
        Assert.False(gc.intro.activeSelf);
        Assert.Equal(1, Time.timeScale);
        gc.LoadMission();
        Assert.True(gc.intro.activeSelf);

        gc.OpenTutor();
        Assert.True(gc.tutor.activeSelf);
        Assert.Equal(0, Time.timeScale);
        gc.tutor.SetActive(false);
        // After the tutor is shown once, a second call leaves it hidden and time running.
        gc.OpenTutor();
        Assert.False(gc.tutor.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTimeAndHidesJoystick()
    {
        gc.SetPause(true);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.Pause, gc.playerData.gameState);
        Assert.False(gc.joy.GetComponent<Canvas>().enabled || gc.joystickImage.enabled);
        gc.SetPause(false);
        Assert.Equal(1, Time.timeScale);
        Assert.True(gc.joy.GetComponent<Canvas>().enabled && gc.joystickImage.enabled);
    }

    [Fact]
    public void LootGoesToBackpackAndJournalAndFiniteLootIsDestroyed()
    {
        // The player enters the Log and then the Tree and leaves the Tree. The loot button stays
        // up for the Log, so the next loot takes the Log, and the Log is removed as finite loot.
        Host.Do("enter Log");
        Host.Do("enter Tree");
        Host.Do("exit Tree");
        Assert.True(gc.btnLoot.activeSelf);
        Host.Do("LootTheItem");
        Assert.Equal(1, Held(ItemType.Wood));
        Assert.Equal(1, InventoryHotPanel.Instance.itemsDictionary[ItemType.Wood].count);
        Assert.EndsWith("You picked up a Wood\n", gc.lootJournal.text.text);
        Assert.Null(GameObject.Find("Log"));
        Assert.False(gc.btnLoot.activeSelf);

        // The Tree is looted again and stays in the scene, so it can give Wood without end.
        Host.Do("enter Tree");
        Host.Do("LootTheItem");
        Assert.Equal(2, Held(ItemType.Wood));
        Assert.NotNull(GameObject.Find("Tree"));
    }

    [Fact]
    public void UsingItemsPlacesThemOrRaisesStatsAndTakesOneEach()
    {
        foreach (ItemType type in new[] { ItemType.Campfire, ItemType.FirstAidAdd, ItemType.Bottle, ItemType.BTorch, ItemType.CornSeed, ItemType.Wood, ItemType.Stone })
            gc.LootTheItem(type);
        gc.playerData.healthCurrent = 50;
        gc.playerData.energyCurrent = 50;

        gc.UseItem(ItemType.Campfire);
        // A used campfire is placed at (0, 0, 1) in front of the player.
        Assert.Equal(new Vector3(0, 0, 1), GameObject.Find("fireplacePrefab(Clone)").transform.position);
        gc.UseItem((int)ItemType.FirstAidAdd);
        gc.UseItem(ItemType.Bottle);
        // Health and energy both start at 50, so the first aid item and the bottle together add 20
        // health and 30 energy.
        Assert.Equal(70, gc.playerData.healthCurrent);
        Assert.Equal(80, gc.playerData.energyCurrent);
        gc.UseItem(ItemType.BTorch);
        Assert.Equal(ItemType.BTorch, GameObject.Find("_BUILDSAVER").GetComponent<BuildSaver>().buildTypes.Single());
        gc.UseItem(ItemType.CornSeed);
        Assert.NotNull(GameObject.Find("bCorn(Clone)"));
        gc.UseItem(ItemType.Wood);
        // Using Wood leaves a second campfire clone in the scene.
        Assert.Equal(2, Object.FindObjectsOfType<Fireplace>().Count(f => f.gameObject.name == "fireplacePrefab(Clone)"));
        // Stone also ends at zero although it is never used directly, so one of the uses above
        // takes it.
        Assert.All(new[] { ItemType.Campfire, ItemType.FirstAidAdd, ItemType.Bottle, ItemType.BTorch, ItemType.CornSeed, ItemType.Wood, ItemType.Stone }, t => Assert.Equal(0, Held(t)));
    }

    [Fact]
    public void BuildingGoesToCreatorAndItsButtonPlacesIt()
    {
        gc.LootTheItem(ItemType.BTable);
        // A building is not placed when it is used. It goes to the creator and its button is
        // shown, and it is still held until Create.
        gc.UseItem(ItemType.BTable);
        Assert.Equal(Vector3.one, gc.btnCreator.transform.localScale);
        Assert.Equal(ItemType.BTable, gc.creator.objtype);
        GameObject table = gc.creator.obj;
        Assert.Equal(1, Held(ItemType.BTable));

        Host.Do("Create");
        Assert.Equal(new Vector3(0, 0, 1), table.transform.position);
        Assert.Equal(0, Held(ItemType.BTable));
        Assert.Same(table.transform, GameObject.Find("_BUILDSAVER").GetComponent<BuildSaver>().builds.Single());
        // After placing, the creator button is hidden by scaling it to zero, and the creator lets
        // go of the object.
        Assert.Equal(0, gc.btnCreator.transform.localScale.x);
        Assert.Null(gc.creator.obj);
    }

    [Fact]
    public void EatingFoodRaisesStatsAndOtherItemsAreIgnored()
    {
        gc.LootTheItem(ItemType.Meat);
        gc.LootTheItem(ItemType.Wood);
        gc.playerData.healthCurrent = 50;
        // Wood is not food, so its count stays and no eating sound plays.
        gc.Eat(ItemType.Wood);
        Assert.Equal(1, Held(ItemType.Wood));
        Assert.False(gc.sndEat.isPlaying);

        gc.Eat(ItemType.Meat);
        // Eating one Meat takes health from 50 to 55.
        Assert.Equal(55, gc.playerData.healthCurrent);
        Assert.Equal(0, Held(ItemType.Meat));
        Assert.True(gc.sndEat.isPlaying);
    }

    [Fact]
    public void CookingByACampfireFriesMeat()
    {
        gc.LootTheItem(ItemType.Meat);
        gc.UseItem(ItemType.Campfire);
        Host.Do("enter fireplacePrefab(Clone)");
        Assert.True(gc.CookButton.activeSelf);

        Host.Do("Cook");
        Assert.Equal(1, Held(ItemType.FriedMeat));
        Assert.Equal(0, Held(ItemType.Meat));
        Assert.False(gc.inventorypanel.activeSelf);
        Assert.True(gc.sndFry.isPlaying);
        // Cooking again with no raw Meat left leaves the FriedMeat count at 1.
        Host.Do("Cook");
        Assert.Equal(1, Held(ItemType.FriedMeat));

        Host.Do("exit fireplacePrefab(Clone)");
        Assert.False(gc.canCook || gc.CookButton.activeSelf);
    }

    [Fact]
    public void CraftingNeedsTheIngredientsAndTakesThem()
    {
        gc.AddItems();
        // Host.Do reports that a greyed-out recipe is refused. The recipe details show held/needed
        // for each ingredient, here Wood 1/3 and Stone 1/2.
        Assert.Equal("the Campfire recipe is greyed out", Host.Do("CraftItem Campfire"));
        Assert.Equal("Wood 1/3\nStone 1/2", RecipeDetails.Instance.text.text);

        Host.Do("CraftItem Axe");
        // AddItems has already given one Axe, so crafting raises it to 2. Crafting uses up all the
        // Wood and Flint, and the recipe at index 1 drops out of the available list.
        Assert.Equal(2, Held(ItemType.Axe));
        Assert.Equal(0, Held(ItemType.Wood));
        Assert.Equal(0, Held(ItemType.Flint));
        Assert.DoesNotContain(RecipesWindow.Instance.recipes[1], RecipesWindow.Instance.availableRecipes);
    }

    [Fact]
    public void EquipPutsACopyInHand()
    {
        gc.LootTheItem(ItemType.Axe);
        gc.Equip(ItemType.Axe);
        InventoryItem equipped = InventoryEquipped.Instance.item;
        Assert.Equal(ItemType.Axe, equipped.type);
        // The equipped item is a separate object from the backpack entry of the same type.
        Assert.NotSame(InventoryBackpack.Instance.itemsDictionary[ItemType.Axe], equipped);
        Assert.Equal(ItemType.Axe, gc.weaponController.weaponInHand);
    }

    [Fact]
    public void XPRaisesTheLevelAtTheThreshold()
    {
        // The numbers trace like this: 74 XP keeps level 1, and one more point makes 75, which
        // gives level 2 with 150 as the next target. A total of 1000 XP lands on level 6, which
        // lies between 825 and 1050.
        gc.PlayerXPAdd(74);
        Assert.Equal(1, gc.playerLVL);
        gc.PlayerXPAdd(1);
        Assert.Equal(2, gc.playerLVL);
        Assert.Equal(150, gc.playerXPtogetLVL);
        gc.PlayerXPAdd(925);
        Assert.Equal(6, gc.playerLVL);
        Assert.Equal(1050, gc.playerXPtogetLVL);
        Assert.Equal(825, gc.playerXPtogetLVLprev);
    }

    [Fact]
    public void SaveKeepsThePlayerInPlayerPrefs()
    {
        gc.LootTheItem(ItemType.Wood);
        gc.pltr.position = new Vector3(5, 2, 7);
        gc.scores = 42;
        gc.playerData.healthCurrent = 60;
        gc.daynight.time = 3.5f;
        gc.SaveAllItems();

        // Fullness is saved at its full 100 and L1PX at 10, though the test sets neither. The X
        // coordinate 5 is stored as an int.
        Assert.Equal(60, PlayerPrefs.GetInt("PHealth"));
        Assert.Equal(100, PlayerPrefs.GetInt("PFulness"));
        Assert.Equal(5, PlayerPrefs.GetInt("PPX"));
        Assert.Equal(10, PlayerPrefs.GetInt("L1PX"));
        Assert.Equal(42, PlayerPrefs.GetInt("scores"));
        Assert.Equal(3.5f, PlayerPrefs.GetFloat("daytime"));
        Assert.Equal(1, PlayerPrefs.GetInt("item" + (int)ItemType.Wood));
        // Every item type gets its own key, so an item the player never got is saved as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("item" + (int)ItemType.Stone));
    }

    [Fact]
    public void NextStartLoadsTheSave()
    {
        gc.LootTheItem(ItemType.Wood);
        gc.LootTheItem(ItemType.Bottle);
        gc.LootTheItem(ItemType.Meat);
        gc.LootTheItem(ItemType.FriedMeat);
        gc.LootTheItem(ItemType.BFloor);
        gc.pltr.position = new Vector3(5, 2, 7);
        gc.PlayerXPAdd(100);
        gc.daynight.time = 3.5f;
        gc.SaveAllItems();
        Host.LoadScene();
        gc = GameController.Instance;

        // The position is saved with y = 2 and loads one unit higher, at y = 3. The boat comes
        // back at its own stored place.
        Assert.Equal(new Vector3(5, 3, 7), gc.pltr.position);
        Assert.Equal(new Vector3(10, -0.4f, 20), GameObject.Find("BOAT1").transform.position);
        // 100 XP loads back as level 2, which is above the 75 threshold.
        Assert.Equal(100, gc.playerXP);
        Assert.Equal(2, gc.playerLVL);
        Assert.Equal(3.5f, gc.daynight.time);
        Assert.Equal(1, Held(ItemType.Wood));
        Assert.Equal(1, Held(ItemType.Bottle));
        Assert.All(new[] { ItemType.Meat, ItemType.FriedMeat, ItemType.BFloor }, t => Assert.Equal(1, Held(t)));
    }

    [Fact]
    public void DeathShowsLoseScreenAndNewLifeSpendsScores()
    {
        gc.SetPause(false);
        gc.playerData.healthCurrent = 0;
        // The death check runs on a frame, and time must not be paused for that frame to count.
        Host.Frame();
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(gc.playerController.isActive || gc.joystickImage.enabled);

        gc.scores = 999;
        // A new life is refused at 999 scores. At 1500 it is granted, costs 1000 to leave 500, and
        // restores health to 100.
        gc.NewLife();
        Assert.True(gc.ScreenLose.activeSelf);
        gc.scores = 1500;
        gc.NewLife();
        Assert.False(gc.ScreenLose.activeSelf);
        Assert.Equal(500, gc.scores);
        Assert.Equal(100, gc.playerData.healthCurrent);
        Assert.Equal(1, Time.timeScale);
        Assert.True(gc.playerController.isActive);
    }

    [Fact]
    public void ColdLowersWarmthThenCostsEnergyAndHealth()
    {
        gc.SetPause(false);
        gc.fTemperTimer = 0;
        gc.fTemper = 0.35f;
        // With fTemperTimer at 0, 101 frames lower warmth once, from 0.35 to 0.25. The check
        // allows three decimal places for float error.
        Frames(101);
        Assert.Equal(0.25f, gc.barTemper.fillAmount, 3);
        Assert.True(gc.goTextDanger.activeSelf);
        Assert.False(gc.faderBlue.activeSelf);

        gc.fTemper = 0.05f;
        // Once warmth reaches 0, the blue fader shows, and the cold costs 5 energy and 1 health.
        Frames(101);
        Assert.Equal(0, gc.barTemper.fillAmount);
        Assert.True(gc.faderBlue.activeSelf);
        Assert.Equal(95, gc.playerData.energyCurrent);
        Assert.Equal(99, gc.playerData.healthCurrent);
    }

    [Fact]
    public void SleepingAdvancesTheClockAndRestoresEnergy()
    {
        gc.playerData.energyCurrent = 10;
        gc.BtnSleep();
        // Sleeping sets the clock to 8 and fills energy to 100.
        Assert.Equal(100, gc.playerData.energyCurrent);
        Assert.Equal(8, gc.daynight.time);
    }

    [Fact]
    public void MenuKeepsTheMoneyAndAsksForTheMenuScene()
    {
        gc.playerController.money = 77;
        // Money is written to PlayerPrefs before the scene request, so the menu can read it.
        gc.LoadMenu();
        Assert.Equal(77, PlayerPrefs.GetInt("money"));
        Assert.Equal("menu", Application.levelRequested);
        Host.Frame();
    }

    [Fact]
    public void ReplayWipesTheSaveButTheTutorMarkAndRestarts()
    {
        gc.SaveAllItems();
        gc.Replay();
        // Replay deletes the save keys but keeps the "tutor" mark, so the tutorial is not shown
        // again.
        Assert.False(PlayerPrefs.HasKey("scores") || PlayerPrefs.HasKey("PPX"));
        Assert.True(PlayerPrefs.HasKey("tutor"));

        // The restart is delayed. After 30 frames the same controller is still in place, and after
        // 10 more frames it has been replaced by a new one.
        Frames(30);
        Assert.Same(gc, GameController.Instance);
        Frames(10);
        // The check uses == rather than Assert.Null, so it goes through UnityEngine.Object
        // equality, where a destroyed object counts as null.
        Assert.True(gc == null);
        Assert.NotNull(GameController.Instance);
    }

    [Fact]
    public void TurnEverythingOnSwitchesTheLivingEnemies()
    {
        // The Wolf is dead, so switching everything off skips it and it stays active. The Bot, the
        // Turret parts and the Helicopter parts are all turned off.
        GameObject.Find("Wolf").GetComponent<AnimalBotController>().healthCurrent = 0;
        gc.TurnEverythingOn(false);
        Assert.False(GameObject.Find("Bot").GetComponent<Player>().isActive);
        Assert.True(GameObject.Find("Wolf").GetComponent<AnimalBotController>().isActive);
        Assert.False(GameObject.Find("Turret").GetComponent<fireturrel>().isActive || GameObject.Find("Turret").GetComponent<rotateTurrel>().isActive);
        Assert.False(GameObject.Find("Helicopter").GetComponent<helicfire>().isActive || GameObject.Find("Helicopter").GetComponent<helicmove>().isActive);
    }

    [Fact]
    public void BotsAreMadeUpToTheMaxAndTheCounterCycles()
    {
        // Four calls bring the counter back around to 0.
        for (int i = 0; i < 4; i++)
            gc.AddBotCounter();
        Assert.Equal(0, gc.botCounter);
        Assert.True(gc.CanMakeBot());
        gc.botNum = gc.botMax;
        Assert.False(gc.CanMakeBot());
    }

    [Fact]
    public void TestAidsGiveItemsScoresAndEnergy()
    {
        gc.AddItems();
        Assert.Equal(1, Held(ItemType.FishingPole));
        gc.SetPause(false);
        // Pressing P counts only on a frame while the game is not paused, and it sets scores to
        // 6000.
        Host.Do("key P");
        Host.Frame();
        Assert.Equal(6000, gc.scores);
        gc.playerData.energyCurrent = 10;
        gc.AddEnergy(5);
        Assert.Equal(15, gc.playerData.energyCurrent);
    }

    [Fact]
    public void ConsumingLootTakesFromTheGatheredCounter()
    {
        LootItem tree = GameObject.Find("Tree").GetComponent<LootItem>();
        // Consuming a loot source lowers the gathered counter of its item type, and the call
        // returns false once that counter is at 0.
        gc.playerData.counterGathered[(int)ItemType.Wood] = 1;
        Assert.True(gc.ConsumeItem(tree));
        Assert.Equal(0, gc.playerData.counterGathered[(int)ItemType.Wood]);
        Assert.False(gc.ConsumeItem(tree));
    }

    [Fact]
    public void EmptiedSlotsStayAtZeroAndAreNotConsumedFurther()
    {
        gc.LootTheItem(ItemType.Stone);
        Assert.True(gc.ConsumeItem(ItemType.Stone));
        Assert.Equal(0, InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        // A slot that is already empty is not driven below 0 in the backpack or the hot panel, and
        // the call returns false.
        Assert.False(gc.ConsumeItem(ItemType.Stone));
        Assert.Equal(0, InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count);
        Assert.Equal(0, InventoryHotPanel.Instance.itemsDictionary[ItemType.Stone].count);
    }

    [Fact]
    public void StatsStayWithinZeroAndTheirMax()
    {
        gc.SetPause(false);
        // Health is capped at its max of 100 and energy stops at 0. The lose screen stays hidden
        // after a frame because health has not reached 0.
        gc.playerData.ChangeStats(50, -150, 0, 0, 0);
        Host.Frame();
        Assert.Equal(100, gc.playerData.healthCurrent);
        Assert.Equal(0, gc.playerData.energyCurrent);
        Assert.False(gc.ScreenLose.activeSelf);
    }
}
