/*
 * Sets up a level, manages the player's picked-up items and drives story hints and screen
 * switching from one scene object. At Start it reads the level number from PlayerPrefs and sets
 * the bot limits and kill and time goals. It gives the starting items and, if the SAVED key
 * exists, restores the position, rotation and weapons that LoadMenu wrote. Looted items pass
 * through LootTheItem into PlayerData.counterGathered, a per-ItemType count array that the
 * inventory layout methods turn into a sorted icon grid; ConsumeItem, Eat, Cook and UseItem lower
 * those counts and then redo the layout. Some items move the story state forward in
 * PlayItemPhrase, and SlowUpdate repeatedly shows a random hint for the current state. Pause,
 * intro, tutorial, shop, map and joystick are switched through Time.timeScale and by turning
 * objects on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Главный управляющий класс. Управляет игроком, лутом, оружием и отрисовывает элементы интерфейса
/// </summary>
[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour 
{
    /// <summary>
    /// Backing field for Instance; it stays null until the getter first runs.
    /// </summary>
    private static GameController _instance;
    public static GameController Instance
    {
        get
        {
            // On first access, an existing GameController in the scene is reused, and one is
            // created on a new object only if none is found; later calls return the cached one.
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("GameController");
                    // RequireComponent makes Unity add a PlayerData next to the new controller as
                    // well.
                    _instance = go.AddComponent<GameController>();
                }
            }
            return _instance;
        }
    }
    public AudioClip eatSound;
    public AudioSource sound;
    public List<Collider> botsInRange;
    /// <summary>
    /// Colliders of loot the player is touching, kept free of duplicates by ProcessLoot;
    /// LootTheItem() takes items from its front.
    /// </summary>
    public List<Collider> lootsInRange;
    public GameObject LootButton;
    /// <summary>
    /// Set from outside this class; UseItem with Matches can light it only while it is not null.
    /// </summary>
    public FireLightScript fireInRange;
    /// <summary>
    /// One entry per item type the player holds, kept in ascending ItemType order; the slot layout
    /// follows this order.
    /// </summary>
    public List<LootItem> itemsList;
    /// <summary>
    /// Icon slots indexed by (int)ItemType; each needs a child named Count for
    /// UpdateInventoryCount.
    /// </summary>
    public RectTransform[] inventoryGUI;
    public RectTransform inventoryStart;
    /// <summary>
    /// Number of icon columns per row; it also sets how far a short row is shifted to the right.
    /// </summary>
    public int maxInventoryWidth = 7;
    /// <summary>
    /// The anchored position of inventoryStart, cached in Awake so every layout is measured from
    /// the same starting point.
    /// </summary>
    private Vector2 inventoryStartPosition;
    public Transform playerTrf;
    public PlayerController playerController;
    public WeaponController playerWeapons;
    public PlayerData playerData;
    //If Need To Manage Bot Spawning
    //-----------------------------------------------------------//
    public bool doMakeBots;
    public int botMax;
    /// <summary>
    /// Reset to 0 by LoadMission; CanMakeBot compares it against botMax.
    /// </summary>
    public int botNum;
    public bool MakeBotArroundPlayer;
    public float botAddDelay;
    public float radius;
    //Levels
    public int currentLevel;

    public GameObject[] missions;
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    public Text MissionInfo;
    public GameObject tutor;
    public GameObject intro;
    bool tutorOpened;
    public GameObject GAME, SHOP;
    public bool shopOpened;
    public GameObject joy2;
    public Image joystickImage;

    public Text miss1, miss2;
    public GameObject miss;

    /// <summary>
    /// One-time story flags: each stops its item's message or state change from repeating after the
    /// first use.
    /// </summary>
    public bool sunglassesUsed;
    public bool townSignUsed;
    public bool newspaperUsed;
    public bool radioUsed;
    public bool antiradUsed;
    public bool portalAreaUsed;
    public bool caveAreaUsed;
    public bool woodTaken;
    public bool stoneTaken;
    public GameObject newspaperObject;
    public GameObject radioObject;
    public GameObject antiradObject;

    public GameObject minimapCamera;
    /// <summary>
    /// Sized to the number of ItemType names so that (int)type can index it; this holds only while
    /// ItemType values run from zero without gaps.
    /// </summary>
    public GameObject[] historyMessages = new GameObject[System.Enum.GetNames(typeof(ItemType)).Length];
    public GameObject portal;
    public GameObject glasses;

    public float slowRepeatRate = 1f;
    /// <summary>
    /// Counts down in SlowUpdate; story events reset it to helpMessageTime so a new hint waits a
    /// full interval.
    /// </summary>
    [SerializeField] float helpMessageTimer;
    public float helpMessageTime = 45f;
    public GameObject[] bornPeriodicallyTexts;
    public GameObject[] townSignPeriodicallyTexts;
    public GameObject[] newspaperPeriodicallyTexts;
    public GameObject[] radioPeriodicallyTexts;

    public GameObject fireplacePrefab;
    /// <summary>
    /// Cast to int and passed to ChangeWeaponTo at the end of Start, after any saved weapons have
    /// been restored.
    /// </summary>
    public ItemType startingWeapon;

    /// <summary>
    /// Both flags are only read in this class; UseItem checks canKindleFire and Cook checks
    /// canCook.
    /// </summary>
    public bool canKindleFire = false;
    public bool canCook = false;

    public GameObject CookButton;
    public AudioSource frySound;

    [Header("DAYZ")]
    public bool bIntro = false;

    [Header("DZSAVEDINVENTORY")]
    public GameObject WEAPON1;
    public GameObject WEAPON2;
    public GameObject WEAPON3;
    public GameObject WEAPON4;
    public GameObject WEAPON5;

    public GameObject resWEAPON1;
    public GameObject resWEAPON2;
    public GameObject resWEAPON3;
    public GameObject resWEAPON4;
    public GameObject resWEAPON5;

    public GameObject FOOD1;
    public GameObject FOOD2;
    public GameObject FOOD3;
    public GameObject FOOD4;
    public GameObject FOOD5;

    void Awake()
    {
        playerData = GetComponent<PlayerData>();
        // playerController must already be assigned in the Inspector, because this hands it the
        // PlayerData found on this object.
        playerController.playerData = playerData;

        //Вычислить Начало Рассположения Элементов Инвентаря в Режиме Игры
        inventoryStartPosition = inventoryStart.anchoredPosition;

        if (sound == null)
        {
            sound = GetComponent<AudioSource>();
        }
        // Starts the countdown full, so the first periodic hint comes helpMessageTime seconds of
        // SlowUpdate calls after Start.
        helpMessageTimer = helpMessageTime;
    }
    //-----------------------------------------------------------//
    void Start () 
    {
        // A missing key means level 1; LoadMission needs currentLevel to be set before it runs.
        currentLevel = PlayerPrefs.HasKey("LevelCurrent") ? PlayerPrefs.GetInt("LevelCurrent") : 1;
        Debug.LogWarning("Loaded Level: " + currentLevel);
        LoadMission();
        //Изначальный Предмет у Игрока
        LootItem fists = gameObject.AddComponent<LootItem>();
        fists.type = ItemType.Fists;
        LootTheItem(fists);

        LootItem club = gameObject.AddComponent<LootItem>();
        club.type = ItemType.Club;
        LootTheItem(club);

        // The SAVED key is written by LoadMenu; it is not touched on Replay.
        if (PlayerPrefs.HasKey("SAVED"))
        {

            joy2.SetActive(true);
            Debug.Log("AAAAAAAAAAAAAAAAAAAAAAIS LOADED");

            // GameObject.Find only returns active objects, so FPSController must be active when
            // Start runs.
            GameObject.Find("FPSController").transform.position = new Vector3(PlayerPrefs.GetFloat("PPX"), PlayerPrefs.GetFloat("PPY"), PlayerPrefs.GetFloat("PPZ"));
            // The rotation is rebuilt from the four quaternion components that LoadMenu saved one
            // by one.
            GameObject.Find("FPSController").transform.rotation = new Quaternion(PlayerPrefs.GetFloat("PRX"), PlayerPrefs.GetFloat("PRY"), PlayerPrefs.GetFloat("PRZ"), PlayerPrefs.GetFloat("PRW"));
            if (PlayerPrefs.GetInt("WEAPON1") > 0)
            {                

                // Each saved weapon is restored by spawning its resWEAPON prefab, which must carry
                // a LootItem, and looting it like a pick-up.
                GameObject gobj = Instantiate(resWEAPON1, Vector3.zero, Quaternion.identity) as GameObject;
                LootItem loot = gobj.GetComponent<LootItem>();
                LootTheItem(loot);
            }
            if (PlayerPrefs.GetInt("WEAPON2") > 0)
            {
                GameObject gobj = Instantiate(resWEAPON2, Vector3.zero, Quaternion.identity) as GameObject;
                LootItem loot = gobj.GetComponent<LootItem>();
                LootTheItem(loot);
            }
            if (PlayerPrefs.GetInt("WEAPON3") > 0)
            {
                GameObject gobj = Instantiate(resWEAPON3, Vector3.zero, Quaternion.identity) as GameObject;
                LootItem loot = gobj.GetComponent<LootItem>();
                LootTheItem(loot);
            }
            if (PlayerPrefs.GetInt("WEAPON4") > 0)
            {
                GameObject gobj = Instantiate(resWEAPON4, Vector3.zero, Quaternion.identity) as GameObject;
                LootItem loot = gobj.GetComponent<LootItem>();
                LootTheItem(loot);
                // LoadMenu stores bulletsMag + 1 so that 0 can mean not owned; subtracting 1 here
                // gives the count back, for example a stored 4 becomes bulletsMag 3, and the
                // magazine is refilled to full size.
                GameObject.Find("PistolW").GetComponent<Weapon>().bulletsMag = PlayerPrefs.GetInt("WEAPON4")-1;
                GameObject.Find("PistolW").GetComponent<Weapon>().bulletsInMag = GameObject.Find("PistolW").GetComponent<Weapon>().bulletsMagSize;
            }
            if (PlayerPrefs.GetInt("WEAPON5") > 0)
            {
                GameObject gobj = Instantiate(resWEAPON5, Vector3.zero, Quaternion.identity) as GameObject;
                LootItem loot = gobj.GetComponent<LootItem>();
                LootTheItem(loot);
                GameObject.Find("SVDW").GetComponent<Weapon>().bulletsMag = PlayerPrefs.GetInt("WEAPON5") - 1;
                GameObject.Find("SVDW").GetComponent<Weapon>().bulletsInMag = GameObject.Find("SVDW").GetComponent<Weapon>().bulletsMagSize;
            }
            UpdateInventory();

            // These objects must still be active here, because Find does not see inactive ones;
            // hiding them and setting timeScale to 1 skips the intro when a save is loaded.
            GameObject.Find("TutorialStoryLoading").SetActive(false);
            GameObject.Find("TutorPhrases").SetActive(false);
            Time.timeScale = 1;
        }
        else
        {
            Debug.Log("NOOOOOOOOOOOOOOOOOOOOOOOO LOADED");
        }

        playerWeapons.ChangeWeaponTo((int)startingWeapon);

        // SlowUpdate runs every slowRepeatRate seconds rather than every frame.
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);
    }

    void SlowUpdate()
    {
        // With the game paused, the hint countdown does not move.
        if (Time.timeScale > 0)
        {
            // With the defaults of 1 and 45, a hint is shown on every 45th call.
            helpMessageTimer -= slowRepeatRate;
            if (helpMessageTimer <= 0f)
            {
                helpMessageTimer = helpMessageTime;
                PlayPeriodicallyPhrase(playerData.historyState);
            }
        }
    }

    public void PlayPeriodicallyPhrase(HistoryState state)
    {
        // The hint pool depends on the story state; AntiRad and any other state pick nothing and
        // return.
        GameObject[] aGameObjects = null;
        switch (state)
        {
            case HistoryState.Born:
                aGameObjects = bornPeriodicallyTexts;
                break;
            case HistoryState.Sign:
                aGameObjects = townSignPeriodicallyTexts;
                break;
            case HistoryState.Newspaper:
                aGameObjects = newspaperPeriodicallyTexts;
                break;
            case HistoryState.Radio:
                // Radio hints only start once the portal area message has been shown.
                if (!portalAreaUsed)
                    return;
                aGameObjects = radioPeriodicallyTexts;
                break;
            default:
                return;
        }
        int aCount = aGameObjects.Length;
        if (aCount > 0)
        {
            // Random.value can be exactly 1, which would give aCount; for example with 4 hints it
            // gives 4, which is then clamped to index 3.
            int ind = (int)(UnityEngine.Random.value * aCount);
            if (ind == aCount)
                ind = aCount - 1;
            aGameObjects[ind].SetActive(true);
        }
    }

    public void ShowHideMap(bool on)
    {
        if (minimapCamera == null)
            return;
        // The game UI and the minimap camera are always switched in opposite directions; closing
        // the map also brings the joystick back.
        GAME.SetActive(!on);
        minimapCamera.SetActive(on);
        if (on) {
        } else {
            ShowJOY();
        }
    }

    public void Cook()
    {
        // Cooking needs at least one raw meat and canCook to be true; otherwise nothing changes.
        bool cook = playerData.counterGathered[(int)ItemType.RawMeat] > 0; // check for raw meat
        if (cook && canCook)
        {
            // Fried meat is a new LootItem with fixed healing and fullness values; it is looted
            // first, then a raw meat is removed, and UpdateInventory drops the raw meat slot if
            // none are left.
            GameObject go = new GameObject("FriedMeat");
            LootItem fm = go.AddComponent<LootItem>();
            fm.type = ItemType.FriedMeat;
            fm.isEventTrigger = false;
            fm.healingAmount = 25;
            fm.fulnessAmount = 75;
            LootTheItem(fm);

            ConsumeItem((int)ItemType.RawMeat);

            UpdateInventory();
            playerWeapons.CloseInventory();

            if (frySound != null)
            {
                frySound.Play();
            }
        }
    }

    public void UseItem(int type)
    {
        // Int overload so that UI events can pass an ItemType value as a number.
        UseItem((ItemType)type);
    }

    public void UseItem(ItemType type)
    {
        switch (type)
        {
            case ItemType.Wood:
            case ItemType.Stone:
                // Using either wood or stone builds a fireplace, and both must be held; one of
                // each is used up only if the raycast hits something.
                bool isWood = playerData.counterGathered[(int)ItemType.Wood] > 0;
                bool isStone = playerData.counterGathered[(int)ItemType.Stone] > 0;
                if (isWood && isStone)
                {
                    RaycastHit hit;
                    // The downward ray from the player finds the ground, and the fireplace is
                    // placed one unit in front of the player along the ground.
                    if (Physics.Raycast(playerController.transform.position, Vector3.down, out hit))
                    {
                        Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
                        ConsumeItem((int)ItemType.Wood);
                        ConsumeItem((int)ItemType.Stone);

                        UpdateInventory();
                        playerWeapons.CloseInventory();
                    }
                }
                break;
            case ItemType.Matches:
                // Matches turn on the nearby fire's script and are not used up.
                if (canKindleFire && fireInRange != null)
                {
                    fireInRange.enabled = true;
                    playerWeapons.CloseInventory();
                }
                break;
            default:
                break;
        }
    }

    public void PlayItemPhrase(int type)
    {
        PlayItemPhrase((ItemType)type);
    }

    public void PlayItemPhrase(ItemType type)
    {
        // Indexed by the type value, so the type must be within the historyMessages array.
        GameObject aGameObjectInfo = historyMessages[(int)type];
        switch (type)
        {
            // The sunglasses message appears only once, but every use switches the portal and
            // glasses objects to the opposite visibility.
            case ItemType.Sunglasses:
                if (aGameObjectInfo != null)
                {
                    if (!sunglassesUsed)
                    {
                        aGameObjectInfo.SetActive(true);
                        sunglassesUsed = true;
                    }
                    portal.SetActive(!portal.activeInHierarchy);
                    glasses.SetActive(!glasses.activeInHierarchy);
                }
                break;
            case ItemType.TownSign:
                // The town sign moves the story to Sign and makes the newspaper object appear,
                // which in turn leads to the radio.
                if ((aGameObjectInfo != null) && (!townSignUsed))
                {
                    aGameObjectInfo.SetActive(true);
                    townSignUsed = true;
                    playerData.historyState = HistoryState.Sign;
                    helpMessageTimer = helpMessageTime;

                    newspaperObject.SetActive(true);
                }
                break;
            case ItemType.Newspaper:
                // The newspaper message shows on every use, while the state change and the radio
                // object appear only the first time.
                if (aGameObjectInfo != null)
                {
                    if (!newspaperUsed)
                    {
                        newspaperUsed = true;
                        playerData.historyState = HistoryState.Newspaper;
                        helpMessageTimer = helpMessageTime;

                        radioObject.SetActive(true);
                    }
                    aGameObjectInfo.SetActive(true);
                }
                break;
            case ItemType.Radio:
                if (aGameObjectInfo != null)
                {
                    // The state moves to Radio only once; the message repeats on every use.
                    if (!radioUsed)
                    {
                        radioUsed = true;
                        playerData.historyState = HistoryState.Radio;
                        helpMessageTimer = helpMessageTime;
                    }
                    aGameObjectInfo.SetActive(true);
                }
                break;
            case ItemType.AntiRadSuit:
                if (aGameObjectInfo != null)
                {
                    // The first use shows the message and moves the state to AntiRad; later uses
                    // only switch the glasses object on or off.
                    if (!antiradUsed)
                    {
                        antiradUsed = true;
                        playerData.historyState = HistoryState.AntiRad;
                        helpMessageTimer = helpMessageTime;
                        aGameObjectInfo.SetActive(true);
                    }
                    else
                    {
                        glasses.SetActive(!glasses.activeInHierarchy);
                    }
                }
                break;
            case ItemType.Portal:
                if ((aGameObjectInfo != null) && (!portalAreaUsed))
                {
                    aGameObjectInfo.SetActive(true);
                    portalAreaUsed = true;
                }
                break;
            case ItemType.Cave:
                if ((aGameObjectInfo != null) && (!caveAreaUsed))
                {
                    aGameObjectInfo.SetActive(true);
                    caveAreaUsed = true;
                }
                break;
            case ItemType.Wood:
                if ((aGameObjectInfo != null) && (!woodTaken))
                {
                    aGameObjectInfo.SetActive(true);
                    woodTaken = true;
                }
                break;
            case ItemType.Stone:
                if ((aGameObjectInfo != null) && (!stoneTaken))
                {
                    aGameObjectInfo.SetActive(true);
                    stoneTaken = true;
                }
                break;
            // Any other type shows its message every time, if it has one.
            default:
                if (aGameObjectInfo != null)
                {
                    aGameObjectInfo.SetActive(true);
                }
                break;
        }
    }

    public void ProcessLoot(Collider other, bool isEnter)
    {
        // The loot button follows the latest enter or exit event.
        LootButton.SetActive(isEnter);
        if (isEnter)
        {
            // Entries are added once and removed on exit, so the same collider is never listed
            // twice.
            if (!lootsInRange.Contains(other))
                lootsInRange.Add(other);
        }
        else
        {

            if (lootsInRange.Contains(other))
                lootsInRange.Remove(other);
        }
    }

    public void LootTheItem()
    {
        // Destroyed colliders compare equal to null under Unity's rules, so only live entries
        // count here.
        if (lootsInRange.Count(l => l != null) > 0)
        {
            LootItem aLootItem = null;
            Collider aLoot = lootsInRange.FirstOrDefault(l => l != null);
            // A collider without a LootItem is still removed and destroyed, but adds nothing to
            // the inventory.
            aLootItem = aLoot.GetComponent<LootItem>();
            if (aLootItem != null)
                LootTheItem(aLootItem);
            if (lootsInRange.Contains(aLoot))
                lootsInRange.Remove(aLoot);
            // Loot with a parentSI object is hidden by switching that object off; other loot has
            // its game object destroyed.
            if (aLootItem != null && aLootItem.parentSI != null)
                aLootItem.parentSI.SetActive(false);
            else
                Destroy(aLoot.gameObject);
            if (lootsInRange.Count <= 0)
                LootButton.SetActive(false);
        }
        else
        {
            LootButton.SetActive(false);
            // When only dead entries are left, the list is cleared.
            lootsInRange.Clear();
        }
    }

    public void LootTheItem(LootItem item)
    {
        // The count array is indexed by item type; the slot is created and the trigger message
        // played only when the count goes from 0 to 1, so duplicates only raise the count.
        playerData.counterGathered[(int)item.type]++;
        if (playerData.counterGathered[(int)item.type] == 1)
        {
            UpdateInventoryWithItem(item);
            if (item.isEventTrigger)
                PlayItemPhrase(item.type);
        }
        // Each pistol or rifle picked up adds spare ammo and fills the current magazine.
        if (item.type == ItemType.Pistol)
        {
            GameObject.Find("FPSController").GetComponent<WeaponController>().wPistol.bulletsMag += 5;
            GameObject.Find("FPSController").GetComponent<WeaponController>().wPistol.bulletsInMag = 12;

        }
        else if (item.type == ItemType.Rifle)
        {
            GameObject.Find("FPSController").GetComponent<WeaponController>().wSvd.bulletsMag += 4;
            GameObject.Find("FPSController").GetComponent<WeaponController>().wSvd.bulletsInMag = 20;
        }

        // The ammo label is rebuilt after every loot, and it is empty unless the current weapon is
        // the pistol or the SVD.
        WeaponController aWC = GameObject.Find("FPSController").GetComponent<WeaponController>();
        if (aWC.currentWeaponId == 8)                   // Weapon Pistol
        {
            aWC.textWeapon.text = aWC.wPistol.bulletsInMag.ToString() + " / " + aWC.wPistol.bulletsMag.ToString();
        }
        else if (aWC.currentWeaponId == 6)              // Weapon SVD
        {
            aWC.textWeapon.text = aWC.wSvd.bulletsInMag.ToString() + " / " + aWC.wSvd.bulletsMag.ToString();
        }
        else
        {
            aWC.textWeapon.text = string.Empty;
        }

        UpdateInventoryCount(item);
    }

    /// <summary>
    /// Inserts the item into itemsList in ascending type order and places every slot again.
    /// </summary>
    public void UpdateInventoryWithItem(LootItem item)
    {
        int i = 0;
        Vector2 itemPosition = new Vector2();
        bool isItemPlaced = false;
        // An empty list, or an item with a higher type than the last entry, is appended before the
        // loop; otherwise the loop inserts it before the first entry with a higher type.
        if (itemsList.Count==0)
        {
            itemsList.Add(item);
            inventoryGUI[(int)item.type].gameObject.SetActive(true);
            isItemPlaced = true;
        } else  if (itemsList[itemsList.Count-1].type<item.type) {
            itemsList.Add(item);
            inventoryGUI[(int)item.type].gameObject.SetActive(true);
            isItemPlaced = true;
        }

        for (; i < itemsList.Count || itemsList.Count==0; i++)
        {
            if (!isItemPlaced && itemsList[i].type > item.type)
            {
                itemsList.Insert(i, item);
                inventoryGUI[(int)item.type].gameObject.SetActive(true);
                isItemPlaced = true;
            }
            // Column is i modulo the width, and row is i divided by the width, with rows stacked
            // downward.
            itemPosition.x = inventoryStartPosition.x + (i % maxInventoryWidth) * inventoryStart.rect.width;
            // While the item is still waiting to be inserted, the list is one short, so free space
            // is reduced by one to match the final count.
            int free_space = maxInventoryWidth - itemsList.Count;
            if (!isItemPlaced)
                free_space--;
            if (free_space > 0)
            {
                // Short lists are pushed right: with width 7 and 3 items the shift is 4 slot
                // widths, so slot 0 sits in column 4 and the items end at the right edge.
                itemPosition.x += free_space * inventoryStart.rect.width;
            }
            itemPosition.y = inventoryStartPosition.y - (i / maxInventoryWidth) * inventoryStart.rect.height;
            inventoryGUI[(int)itemsList[i].type].anchoredPosition = itemPosition;
            
        }

    }

    public void UpdateInventory()
    {
        for (int i = 0; i < itemsList.Count; i++)
        {
            // First pass: types whose count fell below 1 lose their slot; i is moved back so the
            // entry that moves into this index is not skipped.
            if (playerData.counterGathered[(int)itemsList[i].type] < 1)
            {
                inventoryGUI[(int)itemsList[i].type].gameObject.SetActive(false);
                itemsList.RemoveAt(i); //Удаляем из списка
                i--;
            }
        }
        Vector2 itemPosition = new Vector2();
        // Second pass: uses the same right-aligned grid as UpdateInventoryWithItem for the
        // remaining entries.
        for (int i = 0; i < itemsList.Count; i++)
        {
            itemPosition.x = inventoryStartPosition.x + (i % maxInventoryWidth) * inventoryStart.rect.width;
            int free_space = maxInventoryWidth - itemsList.Count;
            if (free_space > 0)
            {
                itemPosition.x += free_space * inventoryStart.rect.width;
            }
            itemPosition.y = inventoryStartPosition.y - (i / maxInventoryWidth) * inventoryStart.rect.height;
            inventoryGUI[(int)itemsList[i].type].anchoredPosition = itemPosition;
            inventoryGUI[(int)itemsList[i].type].gameObject.SetActive(true);
        }
    }

    public bool ConsumeItem(int ind)
    {
        // Finds the item's entry in itemsList; if the type is not held, this gives null and the
        // call returns false.
        LootItem aLootItem = itemsList.FirstOrDefault(f => ((int)(f.type)) == ind);
        return ConsumeItem(aLootItem);
    }

    public bool ConsumeItem(LootItem item)
    {
        // The cast to object skips Unity's null check, so only a truly missing reference is
        // rejected.
        if ((object)item != null && playerData.counterGathered[(int)item.type] > 0)
        {
            // Only the count and its label change; callers run UpdateInventory afterward to remove
            // slots that are now empty.
            playerData.counterGathered[(int)item.type]--;
            UpdateInventoryCount(item);
            Debug.Log("Consume Item: "+item.type);
            return true;
        }
        return false;
    }

    public void Eat(int ind)
    {
        LootItem aLootItem = itemsList.FirstOrDefault(f => ((int)(f.type)) == ind);
        if (ConsumeItem(aLootItem))
        {
            // Stats come from the entry stored in itemsList, meaning the first item of that type
            // that was looted.
            playerData.ChangeStats(aLootItem.healingAmount, aLootItem.energyAmount, aLootItem.fulnessAmount, aLootItem.oxygenAmount, aLootItem.waterAmount);
            UpdateInventory();
            if (sound != null && eatSound != null)
            {
                sound.clip = eatSound;
                sound.Play();
            }
        }
    }

    public void UpdateInventoryCount(LootItem item)
    {
        //_____________________COUNT IN INVENTORY_________________//
        Transform aCounterText = inventoryGUI[(int)item.type].transform.FindChild("Count");       // assuming item icon has a child called counter that has the Text UI component for the counter (for example, an orange square with a number inside) 
        Text aCounterTextText = aCounterText.GetComponent<Text>();
        // The label shows the count even at zero, until a later UpdateInventory hides the slot.
        aCounterTextText.text = playerData.counterGathered[(int)item.type].ToString();
        //_________________________________________________________//
    }

    IEnumerator HideMissionDetails()
    {
        // WaitForSeconds uses game time, so while the game is paused the mission text stays
        // visible.
        yield return new WaitForSeconds(3f);
        miss.SetActive(false);
    }

    public void SwitchIntro(bool on)
    {
        // Opening the intro pauses the game, hides the game UI and makes the joystick's first
        // child image fully clear; closing it does the reverse.
        SetPause(on);
        GAME.SetActive(!on);
        intro.SetActive(on);
        Color aColor = Color.white;
        if (on)
            aColor.a = 0f;
        joy2.transform.GetChild(0).GetComponent<Image>().color = aColor;
        if (!on)
            playerData.historyState = HistoryState.Born;
    }

    public void OpenTutor()
    {
        if (!tutorOpened)
        {
            // The stored counter defaults to 2 and goes down once per scene, so the tutorial
            // appears on the first two scenes that call this; for example 2 then 1 then 0, after
            // which it is skipped.
            int tutor_counter = PlayerPrefs.HasKey("tutor") ? PlayerPrefs.GetInt("tutor") : 2;
            if (tutor_counter > 0)
            {
                tutor.SetActive(true);
                SetPause(true);
            }
            else
            {
                SetPause(false);
            }
            tutor_counter--;
            PlayerPrefs.SetInt("tutor", tutor_counter);
            tutorOpened = true;
        }
        else
        {
            // After the first call in a scene, calling again only unpauses the game.
            SetPause(false);
        }
    }

    public void CloseShop()
    {
        // The first close saves the shop and opens the tutorial; later closes save and then hide
        // the game UI as well.
        if (shopOpened)
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();

            
            GAME.SetActive(false);
        }
        else
        {
            SHOP.SetActive(false);
            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();
            OpenTutor();
            shopOpened = true;
        }
    }
    void StartShop()
    {
        GAME.SetActive(true);
        // The shop is opened before it is shown, and the game is then paused behind it.
        GameObject.Find("Shop").GetComponent<Shop>().Open();
        SHOP.SetActive(true);
        SetPause(true);
    }
    public void HideJOY()
    {
        joy2.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }
    public void ShowJOY()
    {
        joy2.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }
    public void LoadMission()
    {
        // Levels 1 to 6 use a mission object and preset goals; currentLevel must be at least 1 and
        // the missions array must hold at least 6 entries.
        if (currentLevel <= 6)
        {
            missions[currentLevel - 1].SetActive(true);
            switch (currentLevel)
            {
                case 1:
                    botMax = 6;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 10;
                    botAddDelay = 2f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 10;
                    break;
                case 2:
                    botMax = 10;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 10;
                    botAddDelay = 1f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 25;
                    playerController.missionFlag_Timer = true;
                    playerController.mission_Timer = 120f;
                    break;
                case 3:
                    botMax = 15;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 10;
                    botAddDelay = 3f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 50;
                    break;
                case 4:
                    botMax = 12;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 17;
                    botAddDelay = 1f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 50;
                    playerController.missionFlag_Timer = true;
                    // The timer is in seconds: 3 * 60 gives 180, shown as IN 180 SECONDS.
                    playerController.mission_Timer = 3 * 60;
                    break;
                case 5:
                    botMax = 15;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 17;
                    botAddDelay = 0.7f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 100;
                    break;
                case 6:
                    botMax = 18;
                    botNum = 0;
                    MakeBotArroundPlayer = true;
                    radius = 17;
                    botAddDelay = 0.7f;
                    playerController.missionFlag_Kills = true;
                    playerController.missionFlag_KillsNeed = 150;
                    playerController.missionFlag_Timer = true;
                    playerController.mission_Timer = 5 * 60;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Levels above 6 use one fixed spawn setting and set no mission flags, so the text
            // depends on flags already present on playerController.
            botMax = 23;
            botNum = 0;
            MakeBotArroundPlayer = true;
            radius = 19;
            botAddDelay = 0.75f;
        }

        // Builds the goal text, for example level 2 gives KILL 25 ENEMIES IN 120 SECONDS.
        string s = string.Empty;
        if (playerController.missionFlag_Kills == true)
        {
            s += "KILL " + playerController.missionFlag_KillsNeed.ToString() + " ENEMIES";
            if (playerController.missionFlag_Timer == true)
            {
                s += " IN " + playerController.mission_Timer + " SECONDS";
            }
        }
        if (currentLevel == 10)
        {
            // Level 10 replaces any kill text with SURVIVE!.
            s = "SURVIVE!";
        }
        MissionInfo.text = s; 
        miss1.text = s;
        miss2.text = s;
        // The same text goes to three labels; the coroutine hides the mission details after three
        // seconds.
        StartCoroutine("HideMissionDetails");
        GameObject.Find("FPSController").GetComponent<PlayerController>().UpdMissionGUI();
    }
    public void LoadMenu()
    {
        // The spare ammo of the first seven weapons is stored as w1 to w7, so
        // playerWeapons.weapons needs at least seven entries.
        PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("money", playerController.money);

        // Sets the key that makes Start restore this save, then stores the player's position and
        // rotation.
        PlayerPrefs.SetInt("SAVED", 1);
        PlayerPrefs.SetFloat("PPX", GameObject.Find("FPSController").transform.position.x);
        PlayerPrefs.SetFloat("PPY", GameObject.Find("FPSController").transform.position.y);
        PlayerPrefs.SetFloat("PPZ", GameObject.Find("FPSController").transform.position.z);

        PlayerPrefs.SetFloat("PRX", GameObject.Find("FPSController").transform.rotation.x);
        PlayerPrefs.SetFloat("PRY", GameObject.Find("FPSController").transform.rotation.y);
        PlayerPrefs.SetFloat("PRZ", GameObject.Find("FPSController").transform.rotation.z);
        PlayerPrefs.SetFloat("PRW", GameObject.Find("FPSController").transform.rotation.w);

        // Ownership of weapons 1 to 3 is saved as 1 or 0, based on whether their inventory icon
        // object is active.
        if (WEAPON1.activeSelf == true)
        {
            PlayerPrefs.SetInt("WEAPON1", 1);
        }
        else
        {
            PlayerPrefs.SetInt("WEAPON1", 0);
        }        
        if (WEAPON2.activeSelf == true)
        {
            PlayerPrefs.SetInt("WEAPON2", 1);
        }
        else
        {
            PlayerPrefs.SetInt("WEAPON2", 0);
        }        
        if (WEAPON3.activeSelf == true)
        {
            PlayerPrefs.SetInt("WEAPON3", 1);
        }
        else
        {
            PlayerPrefs.SetInt("WEAPON3", 0);
        }

        if (WEAPON4.activeSelf == true)
        {
            // Stored as spare ammo plus one, so that an owned pistol with no spare ammo still
            // saves a value above zero.
            PlayerPrefs.SetInt("WEAPON4", GameObject.Find("PistolW").GetComponent<Weapon>().bulletsMag + 1);
        }
        else
        {
            PlayerPrefs.SetInt("WEAPON4", 0);
        }

        if (WEAPON5.activeSelf == true)
        {
            PlayerPrefs.SetInt("WEAPON5", GameObject.Find("SVDW").GetComponent<Weapon>().bulletsMag + 1);
        }
        else
        {
            PlayerPrefs.SetInt("WEAPON5", 0);
        }

        Application.LoadLevel("menu");
        
        // Resets the time scale so a pause does not carry into the next scene.
        Time.timeScale = 1f;
    }

    public void Replay()
    {
        // Saves ammo and money like LoadMenu but leaves position and weapons alone, then reloads
        // the game scene.
        PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("game");
        Time.timeScale = 1f;
    }

    public void SetPause(bool on)
    {
        if (on)
        {
            // A time scale of 0 stops scaled-time updates, Invoke calls and WaitForSeconds until
            // play resumes.
            Time.timeScale = 0f;
            playerData.gameState = GameState.Pause;
        }
        else
        {
            Time.timeScale = 1f;
            playerData.gameState = GameState.Play;
            // Resuming play always brings the joystick back.
            ShowJOY();
        }
    }

    public void TurnEverythingOn(bool on)
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            // Only living players and animals are switched; dead ones keep their current state.
            if (player.GetComponent<PlayerController>().playerData.healthCurrent > 0)
            {
                player.GetComponent<PlayerController>().SetActive(on);
            }
        }

        GameObject[] animals = GameObject.FindGameObjectsWithTag("Animal");              // Если есть враги
        foreach (GameObject animal in animals)
        {
            if (animal.GetComponent<AnimalBotController>().healthCurrent > 0)
            {
                animal.GetComponent<AnimalBotController>().SetActive(on);
            }
        }

        // Turret and helicopter scripts only get their isActive flag set, whatever their health.
        foreach (fireturrel aFireTurrel in FindObjectsOfType<fireturrel>())
            aFireTurrel.isActive = on;

        foreach (rotateTurrel aRotateTurrel in FindObjectsOfType<rotateTurrel>())
            aRotateTurrel.isActive = on;

        foreach (helicfire aHelicFire in FindObjectsOfType<helicfire>())
            aHelicFire.isActive = on;

        foreach (helicmove aHelicMove in FindObjectsOfType<helicmove>())
            aHelicMove.isActive = on;
    }
    public bool CanMakeBot()
    {
        // For example, level 1 sets botMax to 6, so bots may be made while botNum is between 0 and
        // 5 and doMakeBots is true.
        return doMakeBots && (botNum < botMax);
    }
}
