// The host's part, which Unity's editor scenes and player would do: builds the scenes in code on
// the stand-in engine (stubs/UnityEngine), wires the upgrade buttons and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Each input line is one command whose reply is printed; the loop ends at the end of input or once
// a script has called Application.Quit, which Run reports as quit.
Game.Load();
for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null;)
    Console.WriteLine(Game.Run(line));

public static class Game
{
    /// <summary>
    /// Set by Level1 each time it is built and read by Show and the tests; they keep pointing at
    /// the last Level1 objects while another scene is loaded.
    /// </summary>
    public static GameObject player;
    public static GameObject[] panels, parts;
    /// <summary>The buttons of this scene: the panel that holds each, and what its click calls.</summary>
    static Dictionary<string, (GameObject panel, Action click)> buttons;

    /// <summary>Gives the scene builders to the engine and loads the main menu with no input held.</summary>
    public static void Load()
    {
        // Invariant culture makes float.Parse in Run and the number formats in Show use a dot as
        // decimal separator whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Each builder runs inside Engine.Load after the previous scene's objects are cleared, and
        // replaces buttons with the new scene's own, so a button of an unloaded scene can no
        // longer be pressed.
        SceneManager.builders["MainMenu"] = () =>
        {
            var menu = Make("MainMenu").AddComponent<MainMenu>();
            buttons = new() { ["start"] = (menu.gameObject, menu.StartGame), ["quit"] = (menu.gameObject, menu.QuitGame) };
        };
        SceneManager.builders["Level1"] = Level1;
        // The cutscene has an empty button table, so start, quit and pick all answer that no
        // button is on screen.
        SceneManager.builders["YouWin"] = () =>
        {
            buttons = new();
            Make("Cutscene").AddComponent<End>();
        };
        // Input is static and outlives scenes, so axes held, the mouse and a quit request from an
        // earlier game are reset here; keys pressed are cleared by Engine.Step after each frame
        // instead.
        Input.axes.Clear();
        Input.mousePosition = default;
        Application.quitRequested = false;
        Engine.Load("MainMenu");
    }

    /// <summary>
    /// Parent is set before localPosition because the Transform stores localPosition and derives
    /// position from the parent, so x and y are relative to the parent and z stays 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        var made = new GameObject(name) { tag = tag, activeSelf = active };
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    /// <summary>
    /// A sprite carries only its name, which Show prints to tell the looks of player and bullets
    /// apart.
    /// </summary>
    static Sprite Art(string name) => new() { name = name };

    /// <summary>
    /// Runs on every load of Level1, so the player, parts, levels and buttons are all new objects
    /// each time.
    /// </summary>
    static void Level1()
    {
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        // Sitting at z = -10 leaves x and y at the origin, where ScreenToWorldPoint measures
        // screen offsets from.
        camera.AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        player = Make("Player", tag: "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>().sprite = Art("player");
        var movement = player.AddComponent<PlayerMovement>();
        movement.maxHealth = 100;
        player.AddComponent<Aiming>();
        var shooting = player.AddComponent<Shooting>();
        var evolution = player.AddComponent<MonsterEvolution>();
        var ui = player.AddComponent<LevelsAndUI>();
        (ui.player, ui.mainCamera, ui.stripePlayer, ui.circlePlayer) = (player, camera, Art("stripes"), Art("circle"));

        // One unit ahead of the player in its local frame, so it turns with the player's rotation.
        shooting.firePoint = Make("FirePoint", 0, 1, player.transform).transform;
        // Starts inactive and tagged Melee, the tag the enemies check in OnCollisionEnter2D; it
        // can only touch them while active, since the frame tests only colliders on active
        // objects.
        shooting.meleeAttackObject = Make("MeleeHit", 0, 1.5f, player.transform, "Melee", false);
        shooting.meleeAttackObject.AddComponent<CircleCollider2D>().radius = 1.5f;
        shooting.cone = Make("Cone", 0, 1.5f, player.transform);
        shooting.cone.AddComponent<SpriteRenderer>().enabled = false;
        // The ten upgrade parts, each in the MonsterEvolution field of its name.
        var upgrades = typeof(MonsterEvolution).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        // parts[i] is made from upgrades[i], so the index pairs each object with its own field
        // whatever order GetFields returns; every part starts inactive under the player, and Show
        // lists the active ones.
        parts = upgrades.Select(f => Make(f.Name, 0, 0, player.transform, active: false)).ToArray();
        for (int i = 0; i < parts.Length; i++) upgrades[i].SetValue(evolution, parts[i]);
        // Push and pull start with the same settings; the mask 1 << 8 holds only layer 8, the
        // layer each enemy gets below.
        foreach (var pull in new[] { evolution.push.AddComponent<Pull>(), evolution.pull.AddComponent<Pull>() })
            (pull.PullRadius, pull.MinRadius, pull.DistanceMultiplier, pull.LayersToPull) = (10, 1, 0.1f, 1 << 8);

        movement.healthbar = Make("HealthBar").AddComponent<HealthBar>();
        movement.healthbar.healthbar = movement.healthbar.gameObject.AddComponent<Image>();
        ui.transitionAnim = Make("Transition").AddComponent<Animator>();
        ui.transitionAnim.gameObject.AddComponent<Fade>().transition = ui.transitionAnim;

        // The bullet sits under an inactive Prefabs object, so the frame and FindObjectsOfType
        // skip it and its scripts never start; a copy made by Object.Instantiate loses that parent
        // and becomes active.
        var bullet = Make("Bullet", 0, 0, Make("Prefabs", active: false).transform);
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<CircleCollider2D>().radius = 0.25f;
        bullet.AddComponent<SpriteRenderer>().sprite = Art("bullet");
        var script = bullet.AddComponent<Bullet>();
        (script.fireSprite, script.iceSprite) = (Art("fire"), Art("ice"));
        script.fireParticle = Make("FireParticle", 0, 0, bullet.transform, active: false);
        script.iceParticle = Make("IceParticle", 0, 0, bullet.transform, active: false);
        shooting.bulletPrefab = bullet;

        // Six levels far apart, each with a spawn point, a wall and five enemies out of reach of the spawn point.
        panels = new GameObject[6];
        // Level n is centred at x = 100·(n−1), e.g. Level2 at 100 and Level6 at 500; only Level1
        // starts active.
        for (int n = 1; n <= 6; n++)
        {
            var level = Make("Level" + n, 100 * (n - 1), 0, active: n == 1);
            // The ?. lets a missing Level field be skipped, while a missing spawn-point or
            // choice-UI field makes the SetValue calls below throw.
            typeof(LevelsAndUI).GetField("Level" + n)?.SetValue(ui, level);
            typeof(LevelsAndUI).GetField($"level{n}spawnpoint").SetValue(ui, Make("Spawn", 0, 0, level.transform));
            // The choice panels are top-level, not inside their level, and hidden until something
            // activates them.
            typeof(LevelsAndUI).GetField($"choice{n}UI").SetValue(ui, panels[n - 1] = Make($"choice{n}UI", active: false));
            Make("Wall", -8, -8, level.transform, "Wall").AddComponent<CircleCollider2D>().radius = 1;
            // Each enemy is at least 10 units from the level's spawn point, e.g. (10,10) is about
            // 14.1 away, beyond MageAi's 6-unit attack range and runaway's 5-unit flee range.
            foreach (var (x, y) in new[] { (10, 0), (0, 10), (-10, 0), (0, -10), (10, 10) })
            {
                var enemy = Make("Enemy", x, y, level.transform, "Enemy");
                enemy.layer = 8;
                enemy.AddComponent<Rigidbody2D>();
                enemy.AddComponent<CircleCollider2D>();
                // The two enemies on the x axis flee; the other three are mages.
                if (y == 0) enemy.AddComponent<runaway>();
                else enemy.AddComponent<MageAi>();
            }
        }

        Action[] openLevel = { ui.openLevel1, ui.openLevel2, ui.openLevel3, ui.openLevel4, ui.openLevel5, ui.openLevel6 };
        buttons = new();
        // Delegate.Combine runs the calls in order and then the level's openLevel, e.g. melee
        // calls enableMelee, enableMeleeAttack, then openLevel1; the button only works while
        // panels[choice - 1] is active in the hierarchy.
        void Button(string name, int choice, params Action[] calls) => buttons[name] = (panels[choice - 1], (Action)Delegate.Combine([.. calls, openLevel[choice - 1]]));
        Button("melee", 1, evolution.enableMelee, shooting.enableMeleeAttack);
        Button("ranged", 1, evolution.enableRanged, shooting.enableShooting);
        Button("slow", 2, evolution.enableSlow, movement.halfSpeed);
        Button("fast", 2, evolution.enableFast, movement.doubleSpeed);
        // Both parts carry the same Pull set up above; which one pushes is decided only by the
        // setter bound here.
        Button("push", 3, evolution.enablePush, evolution.push.GetComponent<Pull>().setPush);
        Button("pull", 3, evolution.enablePull, evolution.pull.GetComponent<Pull>().setPull);
        Button("fire", 4, evolution.enableFire, shooting.enableFire);
        Button("ice", 4, evolution.enableIce, shooting.enableIce);
        Button("offence", 5, evolution.enableOffence);
        Button("defence", 5, evolution.enableDefence);
        Button("stripes", 6, ui.setBlackStripes);
        Button("circle", 6, ui.setWhiteCircle);
    }

    /// <summary>Carries out one command, runs its frames and says what a player would see.</summary>
    public static string Run(string line)
    {
        // Repeated spaces are dropped; an empty line leaves no words, so words[0] throws
        // IndexOutOfRangeException and is reported as a bad command.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i]);
        // Every command except wait runs exactly one frame, so a key press is seen by one Update
        // before Engine.Step clears it.
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "start" or "quit" or "pick":
                    var name = words[0] == "pick" ? words[1] : words[0];
                    // A name with no button in this scene, or whose panel is hidden, is refused
                    // without running a frame.
                    if (!buttons.TryGetValue(name, out var button) || !button.panel.activeInHierarchy) return $"no button {name} on screen";
                    button.click();
                    break;
                // An unknown key name makes Enum.Parse throw ArgumentException, caught below.
                case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(words[1])); break;
                // The axes stay held over later commands until another move changes them.
                case "move": (Input.axes["Horizontal"], Input.axes["Vertical"]) = (Number(1), Number(2)); break;
                case "mouse": Input.mousePosition = new Vector3(Number(1), Number(2)); break;
                // wait 0 or a negative count runs no frame.
                case "wait": frames = int.Parse(words[1]); break;
                default: return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException or FormatException or ArgumentException)
        {
            // Only parse and index errors become a bad command; an exception from a click or a
            // frame reaches the caller.
            return "bad command: " + line;
        }
        // Once Quit is called the remaining frames of a wait are skipped.
        for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Step();
        // A scene asked for during a frame is loaded at the end of Engine.Step, so the name
        // reported is the scene now current; only Level1 gets the full status line.
        return Application.quitRequested ? "quit" : SceneManager.loaded == "Level1" ? Show() : SceneManager.loaded;
    }

    static string Show()
    {
        string At(Component c) => $"({c.transform.position.x:0.0},{c.transform.position.y:0.0})";
        string On(bool on) => on ? "on" : "off";
        var (movement, ui, shooting) = (player.GetComponent<PlayerMovement>(), player.GetComponent<LevelsAndUI>(), player.GetComponent<Shooting>());
        // currentHealth is non-public, so it is read by reflection; if the field is renamed,
        // GetField returns null and this line throws.
        var health = typeof(PlayerMovement).GetField("currentHealth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(movement);
        var up = player.transform.up;
        return $"Level1 t={Time.time:0.00} pos={At(player.transform)} up=({up.x:0.0},{up.y:0.0}) health={health}/{movement.maxHealth}"
            + $" bar={movement.healthbar.healthbar.fillAmount:0.00} speed={movement.playerSpeed} sprite={player.GetComponent<SpriteRenderer>().sprite.name}"
            + $" score={ui.Score} panel={panels.FirstOrDefault(p => p.activeSelf)?.name ?? "none"} cursor={(Cursor.visible ? "shown" : "hidden")}"
            + $" parts=[{string.Join(",", parts.Where(p => p.activeSelf).Select(p => p.name))}]"
            + $" cone={On(shooting.cone.GetComponent<SpriteRenderer>().enabled)} hit={On(shooting.meleeAttackObject.activeSelf)}"
            + $" transition=Start:{On(ui.transitionAnim.GetBool("Start"))},End:{On(ui.transitionAnim.GetBool("End"))},{(ui.transitionAnim.enabled ? "playing" : "stopped")}"
            + $" enemies=[{string.Join(" ", Object.FindObjectsOfType<runaway>().Select(e => $"runaway{At(e)}:{e.currentHealth}")
                .Concat(Object.FindObjectsOfType<MageAi>().Select(e => $"mage{At(e)}:{e.currentHealth}")))}]"
            + $" bullets=[{string.Join(" ", Object.FindObjectsOfType<Bullet>().Select(b => b.GetComponent<SpriteRenderer>().sprite.name + At(b)))}]";
    }
}
