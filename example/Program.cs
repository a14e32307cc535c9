// The host's part that Unity plays for the game: builds the scene, runs frames at 60 a second with
// the keys typed on standard input, and prints the game's state after each line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main registers BuildScene as scene 0's builder and loads it, then turns each line of standard
/// input into a restart, a quit or a run of frames through Play, and prints the state after every
/// line. BuildScene fills the static hub, slots and prompts that PrintState reads, so a scene must
/// be loaded before the first print. Components are wired by setting their fields through Set. The
/// enemies are prefabs whose hitboxes share one set of coin prefabs, and PlayBatClips fires bat
/// attacks after each frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// One name per hub item: BuildScene puts item i at x = 1.5 + i, so Water is at 1.5 and Phone
    /// at 13.5, just inside the player's 13.8 bound, and makes one HUD slot per name.
    /// </summary>
    private static readonly string[] itemTypes = { "Water", "FuzzyDice", "Ring", "Jack", "Queen", "King", "SunGlasses", "Necklace", "PoolStick", "Ace", "GlassDiamond", "DeckOfCards", "Phone" };
    private static readonly Dictionary<BatAttack, float> batClips = new Dictionary<BatAttack, float>();
    /// <summary>
    /// PrintState reports "shown" while any prompt made by Prompt is active in the hierarchy.
    /// </summary>
    private static readonly List<GameObject> prompts = new List<GameObject>();
    private static GameObject hub;
    private static Image[] slots;

    /// <summary>
    /// Each line names the keys to hold (d, a, w, e, shift, fire, or wait for none) and a number of
    /// frames; restart and quit press the game's buttons.
    /// </summary>
    public static void Main()
    {
        SceneManager.builders.Add(BuildScene);
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A line holding restart or quit runs no frames, and restart wins if both appear.
            if (words.Contains("restart"))
            {
                GameManager.gameManager.RestartGame();
            }
            else if (words.Contains("quit"))
            {
                GameManager.gameManager.Quit();
            }
            else
            {
                Play(words);
            }
            PrintState();
        }
    }

    private static void Play(string[] words)
    {
        // One frame unless the line has a number; with several numbers the last wins, so "d 5 10"
        // holds d for 10 frames.
        int frames = 1;
        var held = new List<string>();
        // wait holds nothing, so "wait 60" runs 60 frames with no keys.
        foreach (var word in words.Where(w => w != "wait"))
        {
            if (int.TryParse(word, out int count))
            {
                frames = count;
            }
            else
            {
                held.Add(word == "shift" ? "left shift" : word == "fire" ? "Fire1" : word);
            }
        }
        // Every frame holds the same keys, and the stub's GetKeyDown needs the key unheld the
        // frame before, so "fire 10" presses Fire1 once, on the first frame only.
        for (int i = 0; i < frames; i++)
        {
            // The frame's deltaTime is 1/60 times Time.timeScale, so once timeScale is 0 frames
            // still run but no time passes.
            Host.Frame(1 / 60f, held.ToArray());
            PlayBatClips();
        }
    }

    /// <summary>
    /// The event of a bat's attack clip: BatAttack.Attack once a second while batCanAttack is on.
    /// </summary>
    private static void PlayBatClips()
    {
        foreach (var bat in UnityEngine.Object.FindObjectsOfType<BatAttack>())
        {
            // While the bool is on, each frame's deltaTime adds up, reaching 1 after about 60
            // frames at 1/60 each; turning it off resets the total to 0.
            batClips[bat] = bat.GetComponent<Animator>().GetBool("batCanAttack") ? batClips.GetValueOrDefault(bat) + Time.deltaTime : 0;
            if (batClips[bat] >= 1)
            {
                // Subtracting 1 rather than zeroing keeps the leftover, so the attacks stay one
                // second apart.
                batClips[bat] -= 1;
                bat.Attack();
            }
        }
    }

    private static void PrintState()
    {
        var position = GameManager.player.transform.position;
        // Only filled slots appear, each as its sprite's name and the count text on the same slot
        // object, such as "Water x2".
        var hud = slots.Where(s => s.sprite != null).Select(s => s.sprite.name + " x" + s.GetComponent<Text>().text);
        Console.WriteLine($"{(hub.activeSelf ? "hub" : "stage")} | player {position.x:0.##}, {position.y:0.##} | health {PlayerStats.currentPlayerHealth:0.#}/{PlayerStats.maxPlayerHealth:0.#}"
            + $" | dashes {PlayerStats.dashes} | stage {GameManager.stage} | timer {GameManager.stageTimer} | alive {GameManager.count} | kills {GameManager.kills}"
            + $" | coins {PlayerStats.commonCoins}/{PlayerStats.rareCoins}/{PlayerStats.legendaryCoins} | prompt {(prompts.Any(p => p.activeInHierarchy) ? "shown" : "hidden")}"
            + $" | hud [{string.Join(", ", hud)}] | damage {PlayerStats.playerDamage:0.##} speed {PlayerStats.playerSpeed:0.##} crit {PlayerStats.playerCritChance:0.##}% x{PlayerStats.playerCritMultiplier:0.##}"
            + $" block {PlayerStats.playerBlockChance:0.##} healing {PlayerStats.playerHealingFactor:0.##} aoe {PlayerStats.playerAOEDamage:0.##} luck {PlayerStats.playerLuck:0.##}");
        // EnemyScript sits on the Hitbox child, so its parent is the enemy's root; prefabs are not
        // active, so they never appear.
        var enemies = UnityEngine.Object.FindObjectsOfType<EnemyScript>().Select(e => e.transform.parent.gameObject)
            .Concat(UnityEngine.Object.FindObjectsOfType<Card>().Select(c => c.gameObject));
        Console.WriteLine("enemies: " + string.Join(", ", enemies.Select(Describe)));
    }

    private static string Describe(GameObject enemy)
    {
        var position = enemy.transform.position;
        var body = enemy.GetComponent<Rigidbody2D>();
        // The bool conversion is false for a missing body, which leaves the force out; totalForce
        // is the sum of every force added.
        return $"{enemy.name} at {position.x:0.##}, {position.y:0.##}" + (body ? $" force {body.totalForce.x:0.##}, {body.totalForce.y:0.##}" : "");
    }

    /// <summary>
    /// Scene 0: the hub with its items, the stage with its spawner, elevators and bat points, the
    /// player, the camera, the GameManager and the HUD.
    /// </summary>
    public static void BuildScene()
    {
        prompts.Clear();
        hub = Make("MainHub", 0, 0);
        var stage = Make("Stage", 0, 0);
        stage.SetActive(false);
        Box(Make("HubFloor", 0, -1, hub, "Ground"), 30, 1);
        // Boxes are centred on their objects: the hub floor spans x -15 to 15, the stage floor -19
        // to 71 under the spawn points, the upper floor 10 to 30.
        Box(Make("StageFloor", 26, -1, stage, "Ground"), 90, 1);
        Box(Make("UpperFloor", 20, 7, stage, "Ground"), 20, 1);
        Doors(hub, stage, -12);
        Elevator(stage, 20, 0, 8);
        Elevator(stage, 20, 8, 0);
        Make("BatUpperPoint", 20, 8, stage);
        Make("BatLowerPoint", 20, 0, stage);
        for (int i = 0; i < itemTypes.Length; i++)
        {
            Item(Make(itemTypes[i], 1.5f + i, 0, hub), itemTypes[i]);
        }
        // The player is made at the root, not in a room, so it stays active as the rooms are
        // switched.
        Player(stage);
        MainCamera();
        // AddComponent sends Awake at once here, so GameManager's Awake sees the rooms, player and
        // camera but not the HUD or spawner.
        Make("GameManager", 0, 0).AddComponent<GameManager>();
        slots = Hud(itemTypes.Length);
        var coins = Coins();
        var spawner = Make("EnemySpawner", 0, 0, stage).AddComponent<EnemySpawner>();
        Set(spawner, "spawns", new[] { Dice(coins), CardLauncher(coins), Bat(coins) });
        spawner.spawnPoints = new[] { 5f, 25f, 45f, 62f }.Select(x => Make("SpawnPoint", x, 0, stage)).ToArray();
    }

    public static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    public static GameObject Box(GameObject owner, float width, float height, bool trigger = false)
    {
        var box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return owner;
    }

    /// <summary>
    /// Sets a serialized field, as Unity's inspector does.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        // A private field inherited from a base class is not found; GetField then returns null and
        // SetValue throws, as for a misspelt name.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static GameObject Prompt(GameObject owner)
    {
        var prompt = Make("Prompt", 0, 0, owner);
        prompt.SetActive(false);
        prompts.Add(prompt);
        return prompt;
    }

    public static GameObject Player(GameObject stage)
    {
        var player = Make("Player", 0, 0, null, "Player");
        player.AddComponent<PlayerStats>();
        var movement = player.AddComponent<PlayerMovment>();
        Set(movement, "stage", stage);
        Set(movement, "leftBound", -13.8f);
        Set(movement, "rightBound", 13.8f);
        player.AddComponent<PlayerAnimation>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Box(player, 1, 1);
        Box(Make("AttackRange", 0, 0, player), 3, 1, true).AddComponent<PlayerAttack>();
        return player;
    }

    public static CameraMovment MainCamera()
    {
        var camera = Make("MainCamera", 0, 0, null, "MainCamera");
        camera.AddComponent<Camera>();
        var movement = camera.AddComponent<CameraMovment>();
        movement.HubSettings();
        return movement;
    }

    /// <summary>
    /// A door in each room at the same x, so that the player steps through from one to the other.
    /// </summary>
    public static DoorScript Doors(GameObject hub, GameObject stage, float x)
    {
        var hubDoor = Box(Make("HubDoor", x, 0, hub), 1, 1, true);
        var stageDoor = Box(Make("StageDoor", x, 0, stage), 1, 1, true);
        stageDoor.GetComponent<BoxCollider2D>().enabled = false;
        foreach (var door in new[] { hubDoor, stageDoor })
        {
            var script = door.AddComponent<DoorScript>();
            script.mainHub = hub;
            script.stage = stage;
            script.mainHubDoor = hubDoor;
            script.stageDoor = stageDoor;
            script.Text = Prompt(door);
        }
        return hubDoor.GetComponent<DoorScript>();
    }

    public static void Elevator(GameObject room, float x, float y, float destinationY)
    {
        var elevator = Box(Make("Elevator", x, y, room), 1, 1, true);
        var script = elevator.AddComponent<ElevatorScript>();
        Set(script, "thisElevator", elevator);
        Set(script, "destination", new Vector3(x, destinationY, 0));
        Set(script, "text", Prompt(elevator));
    }

    public static GameObject Item(GameObject item, string itemType)
    {
        Set(item.AddComponent<ItemScript>(), "itemType", itemType);
        item.AddComponent<SpriteRenderer>().sprite = new Sprite { name = itemType };
        return Box(item, 1, 1, true);
    }

    public static Image[] Hud(int size)
    {
        var hud = Make("Hud", 0, 0, null, "UI");
        var itemSlots = new Image[size];
        var itemCounts = new Text[size];
        for (int i = 0; i < size; i++)
        {
            var slot = Make("Slot", 0, 0, hud);
            itemSlots[i] = slot.AddComponent<Image>();
            // Image and Text share each slot object, which is how PrintState finds a slot's count
            // with GetComponent<Text>().
            itemCounts[i] = slot.AddComponent<Text>();
        }
        var ui = hud.AddComponent<Ui>();
        Set(ui, "itemSlots", itemSlots);
        Set(ui, "itemCounts", itemCounts);
        return itemSlots;
    }

    public static GameObject[] Coins()
    {
        // The coins are prefabs, so they stay out of the scene until copied, and Enemy reads them
        // by index in this order: common, rare, legendary.
        return new[] { "CommonCoin", "RareCoin", "LegendaryCoin" }.Select(type => Item(Host.Prefab(type), type)).ToArray();
    }

    /// <summary>
    /// An enemy's prefab: child 0 is its trigger hitbox, whose EnemyScript holds the root, the
    /// enemy's data and the three coins.
    /// </summary>
    public static GameObject Enemy(string name, float health, float damage, GameObject[] coins)
    {
        var enemy = Host.Prefab(name);
        enemy.AddComponent<SpriteRenderer>();
        // The Hitbox is made first, so it is child 0, which Bat relies on.
        var script = Box(Make("Hitbox", 0, 0, enemy), 1, 1, true).AddComponent<EnemyScript>();
        // The EnemyData is outside the prefab's hierarchy, so Instantiate does not copy it and
        // every copy of this enemy shares one instance.
        script.enemyData = ScriptableObject.CreateInstance<EnemyData>();
        script.enemyData.enemyHealth = health;
        script.enemyData.enemyDamage = damage;
        Set(script, "parent", enemy);
        Set(script, "commonCoin", coins[0]);
        Set(script, "rareCoin", coins[1]);
        Set(script, "legendaryCoin", coins[2]);
        return enemy;
    }

    public static GameObject Dice(GameObject[] coins)
    {
        var dice = Box(Enemy("Dice", 10, 2, coins), 1, 1);
        dice.AddComponent<DiceController>();
        dice.AddComponent<Rigidbody2D>();
        return dice;
    }

    public static GameObject CardLauncher(GameObject[] coins)
    {
        // Nothing falls here, so the card's box is tall enough to reach the player from 4 units
        // below the launcher.
        var card = Box(Host.Prefab("Card"), 1, 9, true);
        card.AddComponent<Card>();
        card.AddComponent<Rigidbody2D>();
        var launcher = Enemy("CardLauncher", 8, 3, coins);
        // The card prefab is not under the launcher, so a copied launcher still refers to the same
        // card prefab.
        Set(launcher.AddComponent<CardLauncherScript>(), "card", card);
        return launcher;
    }

    public static GameObject Bat(GameObject[] coins)
    {
        // The bat's own trigger box, as wide as its attack area, turns its Animator's
        // batCanAttack on.
        var bat = Box(Enemy("Bat", 6, 2, coins), 3, 3, true);
        var attackArea = Box(Make("AttackArea", 0, 0, bat), 3, 3, true);
        // This BatController is disabled, so it gets no Start or Update, yet the stub's Tell still
        // sends it trigger messages.
        attackArea.AddComponent<BatController>().enabled = false;
        bat.AddComponent<Animator>();
        var controller = bat.AddComponent<BatController>();
        Set(controller, "bat", bat);
        Set(controller, "attackArea", attackArea);
        Set(bat.AddComponent<BatAttack>(), "child", bat.transform.GetChild(0).gameObject);
        return bat;
    }
}
