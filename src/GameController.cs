/*
 * Acts as the scene-wide coordinator for a survival game: it tracks score, XP and level, counts
 * inventory items, places buildable objects, runs a body-temperature timer, and saves and restores
 * progress in PlayerPrefs. Every inventory change goes through LootTheItem(ItemType) or
 * ConsumeItem(ItemType), which keep the backpack, hot panel and recipe windows in step. Awake
 * resolves scene references by object name. Start then gives the fists, opens the intro (which
 * pauses time) and replays the saved state. Replay wipes PlayerPrefs and sets a flag; Update
 * reloads the "game" scene once 0.7 unscaled seconds have passed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour
{
    #region All Values

    /// <summary>
    /// Backing field for the lazy Instance property; it stays null until Instance is first read.
    /// </summary>
    private static GameController _instance;
    [Header("Звуки")]
    public AudioSource sndEat;
    public AudioSource sndFry;

    [Header("Список ботов")]
    public List<Collider> botsInRange;

    [Header("Список объектов")]
    public List<Collider> lootsInRange;

    [Header("Параметры игрока")]
    public int scores = 0;
    /// <summary>
    /// Cumulative XP. It is never reduced on level-up; it is compared against playerXPtogetLVL,
    /// which grows with level.
    /// </summary>
    public int playerXP;
    public int playerLVL;
    /// <summary>
    /// XP total needed to reach the next level; PlayerXPAdd and LoadAllItems recompute it.
    /// </summary>
    public int playerXPtogetLVL;
    /// <summary>
    /// XP total at which the current level began; level 1 gives 0.
    /// </summary>
    public int playerXPtogetLVLprev;
    /// <summary>
    /// Score that NewLife deducts to revive the player; a revive is refused when scores is lower.
    /// </summary>
    public int scoresToNewLife;
    public PlayerController playerController;
    public WeaponController weaponController;
    public PlayerData playerData;
    public Transform pltr;

    [Header("Параметры ботов")]
    public int botMax;
    public int botNum;
    public int botCounter;

    [Header("GUI")]
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public GameObject ScreenGameGUI;

    public GameObject tutor;
    public GameObject intro;
    public GameObject joy;
    public UnityEngine.UI.Image joystickImage;
    public GameObject btnCreator;
    public GameObject btnLoot;
    bool tutorOpened = false;

    public GameObject CookButton;
    /// <summary>
    /// Checked by Cook; meat is fried only while this is true.
    /// </summary>
    public bool canCook = false;

    public Text textToNewLife;

    /// <summary>
    /// Map sections, one per index. LoadPartsOfMap deactivates section i when the key "Mapa"+(i+1)
    /// exists, so saved keys count from 1.
    /// </summary>
    public GameObject[] PMapa;

    public GameObject inventorypanel;
    public GameObject plaingpanel;


    [Header("Объекты для крафта")]
    public GameObject fireplacePrefab;
    public GameObject bTable;
    public GameObject bTableM;
    public GameObject bTableS;
    public GameObject bFloor;
    public GameObject bWall;
    public GameObject bWallWW;
    public GameObject bWallWD;
    public GameObject bStair;
    public GameObject bSunflower;
    public GameObject bCarrot;
    public GameObject bCorn;
    public GameObject bBed;
    public GameObject bBox;
    public GameObject bRoof;
    public GameObject bTorch;
    public GameObject bTableW;
    public GameObject bTableA;
    public GameObject bTableB;
    public GameObject bMetalTrap;
    public Creator creator;
    /// <summary>
    /// Transform of the scene object "Creator", found in Awake; CreateObject shrinks it to 0.3
    /// scale when it hands a build object over.
    /// </summary>
    Transform creatorTr;

    [Header("Сообщения")]
    public LootJournal lootJournal;
    /// <summary>
    /// Format string for loot journal messages; {0} receives the item's display name from
    /// ItemsSetup.
    /// </summary>
    public string lootPhraseFormat = "You picked up a {0}";

    [Header("Сон")]
    public DayNightSurvival daynight;
    public GameObject textSleeping;
    public Image faderBlack1;
    public Image faderBlack2;
    public GameObject btnSleep;
    public Sleeping bbed;

    [Header("Холод")]
    public Image barTemper;
    /// <summary>
    /// Warmth level. Update lowers it every two seconds, clamps it to 0..1 and uses it as the bar
    /// fill amount.
    /// </summary>
    public float fTemper;
    /// <summary>
    /// Warmth lost per second, scaled by the two-second tick in Update.
    /// </summary>
    public float fTempedReg;
    /// <summary>
    /// Accumulates scaled delta time until it passes 2 seconds, then resets to 0 for the next
    /// temperature tick.
    /// </summary>
    public float fTemperTimer = 0.0f;
    public GameObject goTextDanger;
    public GameObject faderBlue;

    /// <summary>
    /// Together with botNum &lt; botMax, decides the answer of CanMakeBot.
    /// </summary>
    public bool doMakeBots;

    private GameObject go;
    /// <summary>
    /// Filled by the downward raycasts in UseItem and read by CreateObject for the spawn point.
    /// UseItem must raycast before it calls CreateObject.
    /// </summary>
    private RaycastHit hitInfo;

    #endregion

    /// <summary>
    /// Lazy accessor. It returns the cached instance, else the first GameController in the scene.
    /// If none is found, it creates a new GameObject and adds the component, and RequireComponent
    /// then also adds a PlayerData.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GameController>();

                if (_instance == null)
                {
                    GameObject container = new GameObject("GameController");
                    _instance = container.AddComponent<GameController>();
                }
            }

            return _instance;
        }
    }

    #region NotSeted

    /// <summary>
    /// Cycles the counter through 0, 1, 2, 3: the increment to 4 resets it to 0.
    /// </summary>
    public  void AddBotCounter()
    {
        botCounter++;
        if (botCounter > 3)
        {
            botCounter = 0;
        }
    }

    public void BtnSleep()
    {
        bbed.Sleep();
    }



    /// <summary>
    /// Adds XP and raises the level as many times as the new total allows. Example at level 1
    /// (threshold 75), adding 200 XP: 200 ≥ 75 gives level 2 with threshold 150; 200 ≥ 150 gives
    /// level 3 with threshold 375; the loop stops there.
    /// </summary>
    public void PlayerXPAdd(int x)
    {
        playerXP += x;

        while (playerXP >= playerXPtogetLVL)
        {
            playerLVL++;
            // Level threshold is level·√level·75, truncated before the multiply: level 2 needs
            // (int)(2·1.414)=2, times 75 = 150 XP; level 3 needs (int)5.196=5, times 75 = 375.
            playerXPtogetLVL = (int)(playerLVL * Mathf.Sqrt(playerLVL)) * 75;
            // Threshold of the level just reached, using the same truncated formula one level
            // lower; for level 2 this is (int)(1·1)·75 = 75.
            playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;
        }
    }

    /// <summary>
    /// Grants one of each listed item through the normal loot path, so every grant also updates the
    /// UI panels and writes a journal line. Bottle appears twice and is granted twice.
    /// </summary>
    public void AddItems()
    {
        LootTheItem(ItemType.Wood);
        LootTheItem(ItemType.Stone);
        LootTheItem(ItemType.Iron);
        LootTheItem(ItemType.Flower);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Campfire);
        LootTheItem(ItemType.AnimalSkin);
        LootTheItem(ItemType.Charcoal);
        LootTheItem(ItemType.Flint);
        LootTheItem(ItemType.Fiber);
        LootTheItem(ItemType.CornSeed);
        LootTheItem(ItemType.SunflowerSeed);
        LootTheItem(ItemType.CarrotSeed);
        LootTheItem(ItemType.Oil);
        LootTheItem(ItemType.FirstAidAdd);
        LootTheItem(ItemType.BWall);
        LootTheItem(ItemType.BWallWD);
        LootTheItem(ItemType.BWallWW);
        LootTheItem(ItemType.BTable);
        LootTheItem(ItemType.BTableM);
        LootTheItem(ItemType.BTableS);
        LootTheItem(ItemType.BStair);
        LootTheItem(ItemType.Bottle);
        LootTheItem(ItemType.Axe);
        LootTheItem(ItemType.Knife);
        LootTheItem(ItemType.Bow);
        LootTheItem(ItemType.Sword);
        LootTheItem(ItemType.Arrow);
        LootTheItem(ItemType.BRoof);
        LootTheItem(ItemType.BTorch);
        LootTheItem(ItemType.BMetalTrap);
        LootTheItem(ItemType.FishingPole);
        Debug.Log("<color=green>AddItems Ok...</color>");
    }
    /// <summary>
    /// Restores saved progress. Missing keys fall back to defaults: level 1, 0 XP, 100 health and
    /// fullness, 5000 score, time 0. Items are restored by re-looting them one by one, so the
    /// inventory UI and journal update as each unit is added.
    /// </summary>
    public void LoadAllItems()
    {

        #region PLAYER STATS
        playerXP = PlayerPrefs.HasKey("playerXP") ? PlayerPrefs.GetInt("playerXP") : 0;
        playerLVL = PlayerPrefs.HasKey("playerLVL") ? PlayerPrefs.GetInt("playerLVL") : 1;
        // At the default level 1 this gives (int)(1·1)·75 = 75 for the next level and 0 for the
        // previous one.
        playerXPtogetLVL = (int)(playerLVL * Mathf.Sqrt(playerLVL)) * 75;
        playerXPtogetLVLprev = (int)((playerLVL - 1) * Mathf.Sqrt(playerLVL - 1)) * 75;

        playerData.healthCurrent = PlayerPrefs.HasKey("PHealth") ? PlayerPrefs.GetInt("PHealth") : 100;
        playerData.fulnessCurrent = PlayerPrefs.HasKey("PFulness") ? PlayerPrefs.GetInt("PFulness") : 100;

        scores = PlayerPrefs.HasKey("scores") ? PlayerPrefs.GetInt("scores") : 5000;

        float daytime = PlayerPrefs.HasKey("daytime") ? PlayerPrefs.GetFloat("daytime") : 0.0f;
        // Passes the saved time to AddTime on the scene object named "DayNightSurvival", which
        // must exist by name.
        GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().AddTime(daytime);
        #endregion

        #region INVENTORY

        LoadItem(ItemType.Wood);
        LoadItem(ItemType.Stone);
        LoadItem(ItemType.Iron);
        LoadItem(ItemType.Flower);
        LoadItem(ItemType.Bottle);
        LoadItem(ItemType.Campfire);
        LoadItem(ItemType.AnimalSkin);

        LoadItem(ItemType.Charcoal);
        LoadItem(ItemType.Flint);
        LoadItem(ItemType.Fiber);
        LoadItem(ItemType.CornSeed);
        LoadItem(ItemType.SunflowerSeed);
        LoadItem(ItemType.CarrotSeed);
        LoadItem(ItemType.Oil);

        LoadItem(ItemType.BBed);
        LoadItem(ItemType.BBox);
        LoadItem(ItemType.FirstAidAdd);

        LoadItem(ItemType.BWall);
        LoadItem(ItemType.BWallWD);
        LoadItem(ItemType.BWallWW);
        LoadItem(ItemType.BTable);
        LoadItem(ItemType.BTableM);
        LoadItem(ItemType.BTableS);
        LoadItem(ItemType.BStair);
        LoadItem(ItemType.Axe);
        LoadItem(ItemType.Knife);
        LoadItem(ItemType.Bow);
        LoadItem(ItemType.Sword);
        LoadItem(ItemType.Arrow);

        LoadItem(ItemType.BRoof);
        LoadItem(ItemType.BTorch);

        LoadItem(ItemType.BTableW);
        LoadItem(ItemType.BTableA);
        LoadItem(ItemType.BTableB);

        LoadItem(ItemType.BMetalTrap);
        LoadItem(ItemType.FishingPole);
        LoadItem(ItemType.BFloor);
        LoadItem(ItemType.Meat);
        LoadItem(ItemType.FriedMeat);
        #endregion
        {
            // The player transform is restored only when all six keys exist, so a partly written
            // save leaves the scene placement as it is.
            if (PlayerPrefs.HasKey("PPX") &&
            PlayerPrefs.HasKey("PPY") &&
            PlayerPrefs.HasKey("PPZ") &&
            PlayerPrefs.HasKey("PRX") &&
            PlayerPrefs.HasKey("PRY") &&
            PlayerPrefs.HasKey("PRZ")
            )
            {
                // Values are whole numbers because SaveAllItems truncates them to int, so
                // positions come back up to a unit off. Adding Vector3.up lifts the player one
                // unit above the saved spot.
                Vector3 pos = new Vector3(PlayerPrefs.GetInt("PPX"), PlayerPrefs.GetInt("PPY"), PlayerPrefs.GetInt("PPZ"));
                Vector3 rot = new Vector3(PlayerPrefs.GetInt("PRX"), PlayerPrefs.GetInt("PRY"), PlayerPrefs.GetInt("PRZ"));
                GameObject.Find("FPSController").transform.position = pos + Vector3.up;
                GameObject.Find("FPSController").transform.rotation = Quaternion.Euler(rot);

            }


            // Boats BOAT1 to BOAT5 are restored one by one, each only when its own six keys exist.
            for (int i = 1; i <= 5; i++)
            {
                if (PlayerPrefs.HasKey("L" + i + "PX") &&
                    PlayerPrefs.HasKey("L" + i + "PY") &&
                    PlayerPrefs.HasKey("L" + i + "PZ") &&
                    PlayerPrefs.HasKey("L" + i + "RX") &&
                    PlayerPrefs.HasKey("L" + i + "RY") &&
                    PlayerPrefs.HasKey("L" + i + "RZ"))
                {

                    // The saved height PY is not read; every restored boat is placed at y = -0.4.
                    Vector3 pos = new Vector3(PlayerPrefs.GetInt("L" + i + "PX"), -0.4f, PlayerPrefs.GetInt("L" + i + "PZ"));
                    Vector3 rot = new Vector3(PlayerPrefs.GetInt("L" + i + "RX"), PlayerPrefs.GetInt("L" + i + "RY"), PlayerPrefs.GetInt("L" + i + "RZ"));
                    GameObject.Find("BOAT" + i).transform.position = pos;
                    GameObject.Find("BOAT" + i).transform.rotation = Quaternion.Euler(rot);
                }
            }
        }

        Debug.Log("<color=green>LoadAllItems Ok...</color>");
    }
    #region LOAD

    /// <summary>
    /// Reads the saved count for this type under the key "item" plus the enum's integer value, and
    /// loots that many units; a missing key means 0 and adds nothing.
    /// </summary>
    void LoadItem(ItemType it)
    {
        int count = PlayerPrefs.HasKey("item" + (int)it) ? PlayerPrefs.GetInt("item" + (int)it) : 0;
        for (int i = 0; i < count; i++)
        {
            LootTheItem(it);
        }
    }
    #endregion
    #region SAVE ALL
    /// <summary>
    /// Writes the player and boat transforms, stats, score, XP, level, time of day and per-item
    /// counts to PlayerPrefs. The key names must match those read in LoadAllItems and deleted in
    /// Replay.
    /// </summary>
    public void SaveAllItems()
    {
        Vector3 pos = GameObject.Find("FPSController").transform.position;
        Vector3 rot = GameObject.Find("FPSController").transform.rotation.eulerAngles;
        // Each coordinate is cast to int, which truncates toward zero; 3.9 is stored as 3 and -3.9
        // as -3.
        PlayerPrefs.SetInt("PPX", (int)pos.x);
        PlayerPrefs.SetInt("PPY", (int)pos.y);
        PlayerPrefs.SetInt("PPZ", (int)pos.z);
        // eulerAngles gives angles from 0 to 360, so the stored rotation is always a non-negative
        // whole number of degrees.
        PlayerPrefs.SetInt("PRX", (int)rot.x);
        PlayerPrefs.SetInt("PRY", (int)rot.y);
        PlayerPrefs.SetInt("PRZ", (int)rot.z);

        #region PLAYER STATS
        PlayerPrefs.SetInt("PHealth", (int)playerData.healthCurrent);
        PlayerPrefs.SetInt("PFulness", (int)playerData.fulnessCurrent);


        // Expects scene objects named BOAT1 to BOAT5. GameObject.Find returns null for a missing
        // name, and the transform access then throws before the remaining keys are written.
        for (int i = 1; i <= 5; i++)
        {
            pos = GameObject.Find("BOAT" + i).transform.position;
            rot = GameObject.Find("BOAT" + i).transform.rotation.eulerAngles;
            PlayerPrefs.SetInt("L" + i + "PX", (int)pos.x);
            PlayerPrefs.SetInt("L" + i + "PY", (int)pos.y);
            PlayerPrefs.SetInt("L" + i + "PZ", (int)pos.z);
            PlayerPrefs.SetInt("L" + i + "RX", (int)rot.x);
            PlayerPrefs.SetInt("L" + i + "RY", (int)rot.y);
            PlayerPrefs.SetInt("L" + i + "RZ", (int)rot.z);
        }




        PlayerPrefs.SetInt("scores", scores);
        PlayerPrefs.SetInt("playerXP", playerXP);
        PlayerPrefs.SetInt("playerLVL", playerLVL);

        // Reads time from the "DayNightSurvival" object, the value LoadAllItems later passes to
        // AddTime.
        PlayerPrefs.SetFloat("daytime", GameObject.Find("DayNightSurvival").GetComponent<DayNightSurvival>().time);
        #endregion
        #region INVENTORY
        SaveItem(ItemType.Wood);
        SaveItem(ItemType.Stone);
        SaveItem(ItemType.Iron);
        SaveItem(ItemType.Flower);
        SaveItem(ItemType.Bottle);
        SaveItem(ItemType.Campfire);
        SaveItem(ItemType.AnimalSkin);

        SaveItem(ItemType.Charcoal);
        SaveItem(ItemType.Flint);
        SaveItem(ItemType.Fiber);
        SaveItem(ItemType.CornSeed);
        SaveItem(ItemType.SunflowerSeed);
        SaveItem(ItemType.CarrotSeed);
        SaveItem(ItemType.Oil);
        SaveItem(ItemType.FirstAidAdd);

        SaveItem(ItemType.BWall);
        SaveItem(ItemType.BWallWD);
        SaveItem(ItemType.BWallWW);
        SaveItem(ItemType.BTable);
        SaveItem(ItemType.BTableM);
        SaveItem(ItemType.BTableS);
        SaveItem(ItemType.BStair);
        SaveItem(ItemType.Bottle);
        SaveItem(ItemType.Axe);
        SaveItem(ItemType.Knife);
        SaveItem(ItemType.Bow);
        SaveItem(ItemType.Sword);
        SaveItem(ItemType.Arrow);

        SaveItem(ItemType.FishingPole);
        SaveItem(ItemType.BBed);
        SaveItem(ItemType.BBox);
        SaveItem(ItemType.BRoof);
        SaveItem(ItemType.BTorch);

        SaveItem(ItemType.BTableW);
        SaveItem(ItemType.BTableA);
        SaveItem(ItemType.BTableB);

        SaveItem(ItemType.BMetalTrap);
        SaveItem(ItemType.BFloor);
        SaveItem(ItemType.Meat);
        SaveItem(ItemType.FriedMeat);
        #endregion

        Debug.Log("<color=green>SaveAllItems Ok...</color>");
    }

    /// <summary>
    /// Writes the current stack size, or 0 when the type is absent or empty, so a stale count from
    /// an earlier save is overwritten.
    /// </summary>
    void SaveItem(ItemType it)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(it) && InventoryBackpack.Instance.itemsDictionary[it].count > 0)
        {
            PlayerPrefs.SetInt("item" + (int)it, InventoryBackpack.Instance.itemsDictionary[it].count);
        }
        else
        {
            PlayerPrefs.SetInt("item" + (int)it, 0);
        }
    }
    #endregion
    /// <summary>
    /// Revives only when scores covers scoresToNewLife; otherwise nothing changes. It restores
    /// health to maximum, shows the joystick, resumes time, hides the lose screen and reactivates
    /// the player controller.
    /// </summary>
    public void NewLife()//потратить очки на возрождение
    {
        Debug.Log("QWE");
        if (scores >= scoresToNewLife){
            scores -= scoresToNewLife;
            playerController.playerData.healthCurrent = playerController.playerData.healthMax;
            ShowJOY();
            Time.timeScale = 1f;
            ScreenLose.SetActive(false);
            Debug.Log("RELOAD");
            
            playerController.isActive = true;
        }
	}

    /// <summary>
    /// Adds x to current energy as given; no clamp is applied here.
    /// </summary>
    public void AddEnergy(int x)
    {
        playerData.energyCurrent += x;
    }





    #endregion Энергия и "охотка"



    #region Готовка еды с помощью костра

    /// <summary>
    /// Fries one meat only when the backpack holds meat and canCook is set. The fried meat is added
    /// before the raw meat is removed, and the inventory is closed afterwards.
    /// </summary>
    public void Cook()
    {
        bool itemFound = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat) && InventoryBackpack.Instance.itemsDictionary[ItemType.Meat].count > 0;
        if ((itemFound) && (canCook == true))
        {
            LootTheItem(ItemType.FriedMeat);
            ConsumeItem(ItemType.Meat);
            weaponController.CloseInventory();
            sndFry.Play();
        }
    }

    #endregion

    #region CRAFTING

    /// <summary>
    /// Adds one unit of the result, then removes each ingredient ci.count times. This method does
    /// not check ingredient counts itself; ConsumeItem returns false and changes nothing for an
    /// empty stack.
    /// </summary>
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        LootTheItem(craftingRecipe.result);
        foreach (CraftingIngredient ci in craftingRecipe.ingredients)
        {
            for (int i = 0; i < ci.count; i++)
            {
                ConsumeItem(ci.type);
            }
        }
    }

    #endregion

    #region USE ITEMS

    #region using
    /// <summary>
    /// Entry point taking an int (such as from a UI event); the int is cast to ItemType and
    /// forwarded.
    /// </summary>
    public void UseItem(int type)
    {
        UseItem((ItemType)type);
    }
    #endregion
    #region creatableObjects
    /// <summary>
    /// Spawns go at the last raycast hit point plus one unit along the player's forward, then
    /// applies q. When isBuild is true, the object is parked at y = -1000 and no item is consumed
    /// here. If type ≥ 0, the object and item type also go to the creator, and the creator button
    /// is shown at full scale. When isBuild is false, one unit of the item is consumed at once. The
    /// inventory is closed in every case.
    /// </summary>
    GameObject CreateObject(ItemType it, GameObject go, Quaternion q, Vector3 voffset, bool isBuild = false, int type = -1)
    {
        GameObject building = Instantiate(go, hitInfo.point + playerController.transform.forward, Quaternion.identity);
        building.transform.rotation = q;
        if (isBuild)
        {
            building.transform.position = new Vector3(0, -1000, 0);
            if (type >= 0)
            {
                creator.obj = building;
                creatorTr.transform.localScale = 0.3f * Vector3.one;

                btnCreator.transform.localScale = Vector3.one;
                creator.objtype = it;
            }
        }
        else
        {
            ConsumeItem(it);
        }

        weaponController.CloseInventory();
        return building;
    }
    #endregion

    #region sets
    
    /// <summary>
    /// Grid size read by UseItem; the default 2.72 gives a half size of 1.36.
    /// </summary>
    public float fbGridSize = 2.72f;
    float gridSize;
    float halfGridSize;
    #endregion

    #region operator
    /// <summary>
    /// Applies the effect of using one unit of an item. Every placement case first raycasts
    /// straight down from the player. When the ray hits nothing, nothing is spawned or consumed.
    /// Types with no case fall to default and do nothing.
    /// </summary>
    public void UseItem(ItemType type)
    {
        gridSize = fbGridSize;
        halfGridSize = gridSize / 2;
        switch (type)
        {
            // Spawns the campfire directly, without the build flow, and consumes one campfire.
            case ItemType.Campfire:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    Instantiate(fireplacePrefab, hitInfo.point + playerController.transform.forward, Quaternion.identity);
                    ConsumeItem(ItemType.Campfire);
                }
                break;

                
            // Applies +20 to each of the five stats passed to ChangeStats, then removes one kit.
            case ItemType.FirstAidAdd:
                playerData.ChangeStats(20, 20, 20, 20, 20);
                ConsumeItem(ItemType.FirstAidAdd);
                break;

            case ItemType.Bottle:
                playerData.ChangeStats(0, 10, 5, 10, 10);
                ConsumeItem(ItemType.Bottle);
                break;
            case ItemType.BTorch:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    // A torch goes through the non-build path: it is consumed right away, and its
                    // transform is registered with the BuildSaver on the "_BUILDSAVER" object.
                    GameObject cobj = CreateObject(ItemType.BTorch, bTorch, Quaternion.identity, Vector3.zero);
                    GameObject.Find("_BUILDSAVER").GetComponent<BuildSaver>().AddBuild(ItemType.BTorch, cobj.transform);
                }
                break;
            case ItemType.CornSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    // Seeds are placed at once and consumed in CreateObject. They use a fixed
                    // Euler(0, 90, 90) rotation, shared by all three seed types.
                    CreateObject(ItemType.CornSeed, bCorn, Quaternion.Euler(0, 90, 90), Vector3.zero);
                }
                break;

           
            case ItemType.SunflowerSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.SunflowerSeed, bSunflower, Quaternion.Euler(0, 90, 90), Vector3.zero);
                }
                break;
            case ItemType.CarrotSeed:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.CarrotSeed, bCarrot, Quaternion.Euler(0, 90, 90), Vector3.zero);
                }
                break;
            case ItemType.BMetalTrap:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    // The metal trap is handed to the creator under the Table object type.
                    CreateObject(ItemType.BMetalTrap, bMetalTrap, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Table);
                }
                break;
            case ItemType.BTable:
               
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTable, bTable, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Table);
                }
                break;
            case ItemType.BTableW:
               
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTableW, bTableW, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Table);
                }
                break;
            case ItemType.BTableA:
               
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTableA, bTableA, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Table);
                }
                break;
            case ItemType.BTableB:
               
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTableB, bTableB, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Table);
                }
                break;
            case ItemType.BTableM:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTableM, bTableM, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.TableMetal);
                }
                break;
            case ItemType.BTableS:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BTableS, bTableS, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Stone);
                }
                break;
            case ItemType.BFloor:
                
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BFloor, bFloor, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Floor);
                }
                break;
            case ItemType.BWall:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BWall, bWall, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Wall);
                }
                break;
            case ItemType.BWallWD:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BWallWD, bWallWD, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.WoodDoor);
                }
                break;
            case ItemType.BWallWW:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BWallWW, bWallWW, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.WoodWall);
                }
                break;
            case ItemType.BRoof:
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BRoof, bRoof, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.WoodRoof);
                }
                break;
            case ItemType.BStair:
                
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BStair, bStair, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Stair);
                }
                break;
            case ItemType.BBox:
                
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BBox, bBox, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Box);
                }
                break;
            case ItemType.BBed:
                
                if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                {
                    CreateObject(ItemType.BBed, bBed, Quaternion.identity, Vector3.zero, true, (int)CreatableObject.CObjType.Bed);
                }
                break;
            // Using either wood or stone builds a fireplace, but only when the backpack holds at
            // least one of each. It then consumes one wood and one stone.
            case ItemType.Wood:
            case ItemType.Stone:
                {
                    bool woodFound = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Wood) && InventoryBackpack.Instance.itemsDictionary[ItemType.Wood].count > 0;
                    bool stoneFound = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Stone) && InventoryBackpack.Instance.itemsDictionary[ItemType.Stone].count > 0;
                    if (woodFound && stoneFound)
                    {
                        if (Physics.Raycast(playerController.transform.position, Vector3.down, out hitInfo))
                        {
                            Instantiate(fireplacePrefab, hitInfo.point +
                            playerController.transform.forward, Quaternion.identity);
                            ConsumeItem(ItemType.Wood);
                            ConsumeItem(ItemType.Stone);

                            weaponController.CloseInventory();
                        }
                    }
                }
                break;

            default:
                break;
        }
    }
    #endregion

    #endregion

    #region LOOT

    /// <summary>
    /// Keeps lootsInRange free of duplicates as colliders enter and leave. The loot button shows
    /// while any non-null entry remains.
    /// </summary>
    public void ProcessLoot(Collider other, bool isEnter)
    {
        if (isEnter)
        {
            if (!lootsInRange.Contains(other))
                lootsInRange.Add(other);
        }
        else
        {
            if (lootsInRange.Contains(other))
                lootsInRange.Remove(other);
        }
        btnLoot.SetActive(lootsInRange.Count(l => l != null) > 0);
    }

    /// <summary>
    /// Loots the first non-null collider in range. An object whose LootItem is infinite stays in
    /// the world and can be looted again. An object with no LootItem, or a finite one, is removed
    /// from the list and destroyed. When nothing non-null remains, the list is cleared and the
    /// button hidden.
    /// </summary>
    public void LootTheItem()
    {
        if (lootsInRange.Count(l => l != null) > 0)
        {
            LootItem li;
            Collider c = lootsInRange.FirstOrDefault(l => l != null);
            li = c.GetComponent<LootItem>();
            
            if(li!=null)
                LootTheItem(li);
            if (li == null || li.isFinite)
            {
                if (lootsInRange.Contains(c))
                    lootsInRange.Remove(c);
                GameObject.Destroy(c.gameObject);
            }
            
            
            // This count includes null entries, so the button can stay visible while only
            // destroyed entries remain; the else branch below hides it on the next call.
            if (lootsInRange.Count <= 0)
            {
                btnLoot.SetActive(false);
            }
        }
        else
        {
            btnLoot.SetActive(false);
            lootsInRange.Clear();
        }
    }

    public void LootTheItem(LootItem item)
    {
        LootTheItem(item.type);
    }

    /// <summary>
    /// Adds one unit of type, starting from 1 when the type has no entry yet. It pushes the new
    /// count to the backpack and hot panel, refreshes recipe availability and logs a journal line.
    /// All other grants, including loading and crafting, go through this method.
    /// </summary>
    public void LootTheItem(ItemType type)
    {
        InventoryBackpack.Instance.gridLayoutGroup.enabled = true;
        int count;
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type))
            count = InventoryBackpack.Instance.itemsDictionary[type].count + 1;
        else
            count = 1;

        InventoryBackpack.Instance.UpdateItemCount(type, count);
        InventoryHotPanel.Instance.UpdateItemCount(type, count);
        RecipeDetails.Instance.UpdateCount();
        RecipesWindow.Instance.UpdateAvailability();
        lootJournal.AddText(string.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
    }

    public void UpdateItems()
    {
    }

    /// <summary>
    /// Removes one unit and returns true, or returns false without side effects when the type is
    /// absent or its count is 0. The hot panel gets count − 1, computed before the backpack removes
    /// the item.
    /// </summary>
    public bool ConsumeItem(ItemType type)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && InventoryBackpack.Instance.itemsDictionary[type].count > 0)
        {
            int count = InventoryBackpack.Instance.itemsDictionary[type].count;
            count--;
            InventoryBackpack.Instance.RemoveItem(type);
            InventoryHotPanel.Instance.UpdateItemCount(type, count);
            RecipeDetails.Instance.UpdateCount();
            RecipesWindow.Instance.UpdateAvailability();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Decrements the per-type gathered counter in playerData, indexed by the enum's integer value,
    /// and never touches the backpack. It returns false when that counter is already 0.
    /// </summary>
    public bool ConsumeItem(LootItem item)
    {
        if (playerData.counterGathered[(int)item.type] > 0)
        {
            playerData.counterGathered[(int)item.type]--;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Requires the type to be in the backpack, since the dictionary is indexed directly. A copy of
    /// that inventory item is placed in the equipped panel, and the weapon controller switches to
    /// the type.
    /// </summary>
    public void Equip(ItemType type)
    {
        InventoryItem fromInventory = InventoryBackpack.Instance.itemsDictionary[type];
        InventoryItem newObject = Instantiate(fromInventory);

        newObject.parentInventory = InventoryBackpack.Instance;
        InventoryEquipped.Instance.AddItem(newObject);

        weaponController.ChangeWeaponTo(type);
    }

    /// <summary>
    /// Only items whose stats are FoodStats can be eaten. The food's stat changes and sound apply
    /// only if a unit was actually consumed.
    /// </summary>
    public void Eat(ItemType type)
    {
        ItemStats itemStats = ItemsSetup.Instance.itemsDictionary[type];
        if (itemStats is FoodStats)
        {
            FoodStats fs = itemStats as FoodStats;
            if (ConsumeItem(type))
            {
                playerData.ChangeStats(fs.healingAmount, fs.energyAmount, fs.fulnessAmount, fs.oxygenAmount, fs.waterAmount);
                sndEat.Play();
            }
        }
    }

    #endregion
    /// <summary>
    /// Pauses while the intro is shown and hides the game GUI. It sets the joystick's first child
    /// image to alpha 0 while on, and back to opaque white when off.
    /// </summary>
    public void SwitchIntro(bool on)
    {
        SetPause(on);
        ScreenGameGUI.SetActive(!on);
        intro.SetActive(on);
        Color c = Color.white;
        if (on)
            c.a = 0;
        joy.transform.GetChild(0).GetComponent<Image>().color = c;
    }
    /// <summary>
    /// The "tutor" key marks the tutorial as seen. The first call shows it, pauses and sets the
    /// key; later calls only unpause.
    /// </summary>
    public void OpenTutor()
    {
        tutorOpened = PlayerPrefs.HasKey("tutor");
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            // Put on tutor page
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }
    public void HideJOY()
    {
        joy.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }
    public void ShowJOY()
    {
        joy.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;

    }
    public void LoadMission()
    {
        SwitchIntro(true);
    }
    /// <summary>
    /// Saves the player's money, then loads the "menu" scene. Time.timeScale is global and survives
    /// scene loads, so it is reset to 1 in case the game was paused.
    /// </summary>
    public void LoadMenu()
    {
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("menu");
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Wipes all saved progress, then writes back the tutorial flag so a restarted game skips the
    /// tutorial. The scene reload is left to Update through restartPending, and it runs even while
    /// paused because it uses unscaled time.
    /// </summary>
    public void Replay()
    {
        PlayerPrefs.DeleteAll();

        PlayerPrefs.DeleteKey("PPX");
        PlayerPrefs.DeleteKey("PPY");
        PlayerPrefs.DeleteKey("PPZ");
        PlayerPrefs.DeleteKey("PRX");
        PlayerPrefs.DeleteKey("PRY");
        PlayerPrefs.DeleteKey("PRZ");

        PlayerPrefs.DeleteKey("L1PX");
        PlayerPrefs.DeleteKey("L1PY");
        PlayerPrefs.DeleteKey("L1PZ");
        PlayerPrefs.DeleteKey("L1RX");
        PlayerPrefs.DeleteKey("L1RY");
        PlayerPrefs.DeleteKey("L1RZ");

        PlayerPrefs.DeleteKey("L2PX");
        PlayerPrefs.DeleteKey("L2PY");
        PlayerPrefs.DeleteKey("L2PZ");
        PlayerPrefs.DeleteKey("L2RX");
        PlayerPrefs.DeleteKey("L2RY");
        PlayerPrefs.DeleteKey("L2RZ");

        PlayerPrefs.DeleteKey("L3PX");
        PlayerPrefs.DeleteKey("L3PY");
        PlayerPrefs.DeleteKey("L3PZ");
        PlayerPrefs.DeleteKey("L3RX");
        PlayerPrefs.DeleteKey("L3RY");
        PlayerPrefs.DeleteKey("L3RZ");

        PlayerPrefs.DeleteKey("L4PX");
        PlayerPrefs.DeleteKey("L4PY");
        PlayerPrefs.DeleteKey("L4PZ");
        PlayerPrefs.DeleteKey("L4RX");
        PlayerPrefs.DeleteKey("L4RY");
        PlayerPrefs.DeleteKey("L4RZ");

        PlayerPrefs.DeleteKey("L5PX");
        PlayerPrefs.DeleteKey("L5PY");
        PlayerPrefs.DeleteKey("L5PZ");
        PlayerPrefs.DeleteKey("L5RX");
        PlayerPrefs.DeleteKey("L5RY");
        PlayerPrefs.DeleteKey("L5RZ");

        PlayerPrefs.DeleteKey("scores");
        PlayerPrefs.DeleteKey("playerXP");
        PlayerPrefs.DeleteKey("playerLVL");


        ClearItem(ItemType.Wood);
        ClearItem(ItemType.Stone);
        ClearItem(ItemType.Iron);
        ClearItem(ItemType.Flower);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Campfire);
        ClearItem(ItemType.AnimalSkin);
        ClearItem(ItemType.Charcoal);
        ClearItem(ItemType.Flint);
        ClearItem(ItemType.Fiber);
        ClearItem(ItemType.CornSeed);
        ClearItem(ItemType.SunflowerSeed);
        ClearItem(ItemType.CarrotSeed);
        ClearItem(ItemType.Oil);
        ClearItem(ItemType.FirstAidAdd);
        ClearItem(ItemType.BWall);
        ClearItem(ItemType.BWallWD);
        ClearItem(ItemType.BWallWW);
        ClearItem(ItemType.BTable);
        ClearItem(ItemType.BTableM);
        ClearItem(ItemType.BTableS);
        ClearItem(ItemType.BStair);
        ClearItem(ItemType.Bottle);
        ClearItem(ItemType.Axe);
        ClearItem(ItemType.Knife);
        ClearItem(ItemType.Bow);
        ClearItem(ItemType.Sword);
        ClearItem(ItemType.Arrow);
        ClearItem(ItemType.FishingPole);
        ClearItem(ItemType.BBed);
        ClearItem(ItemType.BBox);
        ClearItem(ItemType.BRoof);
        ClearItem(ItemType.BTableW);
        ClearItem(ItemType.BTableA);
        ClearItem(ItemType.BTableB);
        ClearItem(ItemType.BTorch);
        ClearItem(ItemType.BMetalTrap);

        PlayerPrefs.SetString("tutor", "true");
        



        Debug.Log("DELETOOL");
        // After DeleteAll, "tutor" and "t" are the only keys this method writes back.
        PlayerPrefs.SetInt("t", 1);
        restartPending = true;
       

    }
    /// <summary>
    /// Unscaled seconds since Replay set restartPending; Update reloads the scene when this passes
    /// 0.7.
    /// </summary>
    float restartTimer = 0;
    bool restartPending = false;
    void ClearItem(ItemType it)
    {
        PlayerPrefs.DeleteKey("item" + (int)it);
    }
    /// <summary>
    /// Pauses by setting timeScale to 0, which also stops FixedUpdate and the temperature timer,
    /// and hides the joystick. Resuming restores scale 1 and the joystick. The game state in
    /// playerData follows in both cases.
    /// </summary>
    public void SetPause(bool on)
    {

        if (on)
        {
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;
            HideJOY();
        }
        else
        {
            Time.timeScale = 1.0f;
            playerData.gameState = GameState.Play;
            ShowJOY();
        }
    }


    /// <summary>
    /// Enables or disables live actors and turrets. Players and animals are toggled only while
    /// their health is above 0, and each tagged object must carry the matching component. Turret
    /// and helicopter components are toggled unconditionally.
    /// </summary>
    public void TurnEverythingOn(bool on)
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject g in players)
        {
            if (g.GetComponent<Player>().health > 0)
                g.GetComponent<Player>().SetActive(on);
        }

        GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");
        foreach (GameObject g in animals)
        {
            if (g.GetComponent<AnimalBotController>().healthCurrent > 0)
                g.GetComponent<AnimalBotController>().SetActive(on);
        }

        fireturrel[] fireturrels = FindObjectsOfType<fireturrel>();
        foreach (fireturrel c in fireturrels)
        {
            c.isActive = on;
        }
        rotateTurrel[] rotateTurrels = FindObjectsOfType<rotateTurrel>();
        foreach (rotateTurrel c in rotateTurrels)
        {
            c.isActive = on;
        }
        helicfire[] helicfires = FindObjectsOfType<helicfire>();
        foreach (helicfire c in helicfires)
        {
            c.isActive = on;
        }
        helicmove[] helicmoves = FindObjectsOfType<helicmove>();
        foreach (helicmove c in helicmoves)
        {
            c.isActive = on;
        }
    }
    public bool CanMakeBot()
    {
        return (doMakeBots && (botNum < botMax));
    }
    /// <summary>
    /// Hides each map section whose "Mapa" key, counted from 1, exists in PlayerPrefs.
    /// </summary>
    void LoadPartsOfMap()
    {
        for (int i = 0; i < PMapa.Length; i++)
        {
            if (PlayerPrefs.HasKey("Mapa" + (i + 1)))
            {
                PMapa[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Fists are looted before being equipped because Equip reads the item straight from the
    /// backpack dictionary.
    /// </summary>
    void LoadStartingLoots()
    {
        LootTheItem(ItemType.Fists);
        Equip(ItemType.Fists);
    }


    #region Base
    /// <summary>
    /// Runs before Start. It needs playerController assigned in the Inspector, and scene objects
    /// named "FPSController" and "Creator".
    /// </summary>
    void Awake()
    {
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;
        pltr = GameObject.Find("FPSController").GetComponent<Transform>();
        creator = GameObject.Find("Creator").GetComponent<Creator>();
        creatorTr = GameObject.Find("Creator").GetComponent<Transform>();
    }


    /// <summary>
    /// Order matters. The fists are equipped first. The intro opens next and pauses time. Saved
    /// items and state are then re-looted on top, and saved map sections are hidden last.
    /// </summary>
    void Start()
    {
        LoadStartingLoots();
        LoadMission();
        LoadAllItems();

        LoadPartsOfMap();
    }



    void FixedUpdate()
    {
        // Updates player stats on every physics step; this does not run while timeScale is 0.
        playerData.UpdateStats();
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Each press of P adds 1000 score.
            scores += 1000;
        }
        // The temperature timer runs only at normal time scale, so it stops during pauses.
        // Example: with fTempedReg 0.05, each tick takes fTemper from 0.5 to 0.4.
        if (Time.timeScale == 1.0f)
        {

            fTemperTimer += Time.deltaTime;
            if (fTemperTimer > 2.00f)
            {
                fTemperTimer = 0.0f;
                // fTempedReg is the warmth lost per second, so each tick takes two seconds' worth.
                fTemper -= fTempedReg*2.00f;
                // Below zero, warmth is clamped to 0 and the blue overlay is shown. Each tick then
                // costs 5 energy and 1 health, neither dropping below 0.
                if (fTemper < 0)
                {
                    faderBlue.SetActive(true);
                    fTemper = 0.0f;
                    playerData.energyCurrent -= 5;
                    if (playerData.energyCurrent < 0)
                    {
                        playerData.energyCurrent = 0;
                    }
                    playerData.healthCurrent--;
                    if (playerData.healthCurrent < 0)
                    {
                        playerData.healthCurrent = 0;
                    }
                }
                // The danger text is shown below 0.3 and hidden otherwise; the active checks avoid
                // redundant SetActive calls.
                if (fTemper < 0.3f)
                {
                    if (!goTextDanger.activeSelf)
                    {
                        goTextDanger.SetActive(true);
                    }
                }
                else
                {
                    if (goTextDanger.activeSelf)
                    {
                        goTextDanger.SetActive(false);
                    }
                }

                // Caps warmth at 1 after the decrease, so a value raised above 1 elsewhere is
                // brought back into the bar's 0..1 range on the next tick.
                if (fTemper > 1.0f)
                {
                    fTemper = 1.0f;

                }
                barTemper.fillAmount = fTemper;
            }
        }

        
        if (restartPending)
        {
            // Time counter for the restart scheduled by Replay; the level reload resets this
            // component, so restartTimer is not cleared here.
            restartTimer += Time.unscaledDeltaTime;
            // Time.timeScale is reset to 1 because a scene reload keeps the global time scale,
            // which Replay may have left at 0.
            if (restartTimer > 0.7f)
            {
                Application.LoadLevel("game");
                Time.timeScale = 1.0f;
                restartPending = false;
            }
        }
    }
    #endregion
}
