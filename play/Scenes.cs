/*
 * Fills Engine.Builders so that Engine.Load can make each scene from its name: the four menu
 * scenes all call Menu with different labels, and both game scenes use Game. A menu button's
 * object name is also its key in Buttons, through which Program.Tap picks the MainMenu method to
 * send. Game first makes templates (coin, bullet, foods, enemy, mega fruit) and takes them out of
 * the scene with Engine.Prefab. It then makes the live objects whose scripts point at those
 * templates and at each other. Engine.Frame starts and updates behaviours in Engine.Objects order,
 * which follows the order of creation here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, as a designer would in the inspector; the scripts keep their own
/// default values. Art is blank: a material is a name, a sound a named clip.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The MainMenu method that each menu button calls.
    /// </summary>
    public static readonly Dictionary<string, string> Buttons = new Dictionary<string, string>
    {
        ["Start"] = "StartGameButton",
        ["Quit"] = "QuitGameButton",
        ["FPS"] = "FPSButton",
        ["TPS"] = "TPSButton"
    };

    /// <summary>
    /// Must run before the first Engine.Load. A scene name with no entry here loads as an empty
    /// scene, since Engine.Load builds only when it finds a builder.
    /// </summary>
    public static void Register()
    {
        Engine.Builders["Main Menu"] = () => Menu("Start", "Quit");
        Engine.Builders["Mode Select"] = () => Menu("FPS", "TPS");
        Engine.Builders["GameOver"] = () => Menu("Start", "Quit");
        Engine.Builders["GameWin"] = () => Menu("Start", "Quit");
        Engine.Builders["GameFirstPerson"] = Game;
        Engine.Builders["GameThirdPerson"] = Game;
    }

    /// <summary>
    /// Each label becomes a button centred on (400, 300 - 100 × i), so two labels sit at y 300 and
    /// 200. Every label must be a key of Buttons, or a tap on it fails at the lookup in
    /// Program.Tap.
    /// </summary>
    private static void Menu(params string[] labels)
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<MainMenu>();
        canvas.AddComponent<EventSystemChecker>();
        for (int i = 0; i < labels.Length; i++)
        {
            GameObject button = Child(canvas, labels[i], new Vector3(400, 300 - 100 * i, 0));
            // The rect is relative to the button's centre. Program.Tap accepts x offsets from -80
            // to just under 80 and y offsets from -30 to just under 30, as Rect.Contains excludes
            // the far edges.
            button.AddComponent<RectTransform>().rect = new Rect(-80, -30, 160, 60);
            // The sprite spans the whole 16 by 6 texture, so each texel covers 10 by 10 units of
            // the 160 by 60 rect.
            button.AddComponent<Image>().sprite = new Sprite { texture = ButtonTexture(), rect = new Rect(0, 0, 16, 6) };
            button.AddComponent<AlphaButtonClickMask>();
            Child(button, "Label", new Vector3()).AddComponent<Text>().text = labels[i];
        }
    }

    /// <summary>
    /// Opaque inside a rounded shape, transparent in its corners.
    /// </summary>
    private static Texture2D ButtonTexture()
    {
        Texture2D texture = new Texture2D(16, 6) { name = "button" };
        for (int x = 0; x < 16; x++)
        {
            for (int y = 0; y < 6; y++)
            {
                // dx and dy measure how far a pixel lies beyond a core around the middle (7.5,
                // 2.5); only x 0, 1, 14, 15 and y 0, 1, 4, 5 lie outside it. A pixel is clear when
                // that distance squared exceeds 4: (0, 0) gives 1.5² + 1.5² = 4.5 and is clear,
                // while (1, 0) gives 0.5² + 1.5² = 2.5 and stays opaque. So only the four corner
                // pixels are clear.
                float dx = Math.Max(0, Math.Abs(x - 7.5f) - 6), dy = Math.Max(0, Math.Abs(y - 2.5f) - 1);
                texture.SetPixel(x, y, new Color(1, 1, 1, dx * dx + dy * dy > 4 ? 0 : 1));
            }
        }
        return texture;
    }

    /// <summary>
    /// Templates must exist before the objects that point at them. A template's children must be
    /// attached before its Engine.Prefab call, which takes out only the children it has at that
    /// moment.
    /// </summary>
    private static void Game()
    {
        Text health = Hud("Health"), ammo = Hud("Ammo"), coins = Hud("Coins"), mode = Hud("Gun Mode");
        Text mega = Hud("Mega Fruit"), context = Hud("Generator"), timer = Hud("Timer");
        Material on = new Material { name = "on" }, off = new Material { name = "off" };

        GameObject coin = Body("Coin", "Coin", new Vector3(), "gold");
        coin.AddComponent<CoinScript>();
        coin.AddComponent<Floater>();
        // The edge shares the coin's Material instance, and is made before Engine.Prefab so it
        // leaves the scene with the coin.
        Child(coin, "Coin Edge", new Vector3()).AddComponent<MeshRenderer>().material = coin.GetComponent<Renderer>().material;
        Engine.Prefab(coin);

        GameObject bullet = Engine.Prefab(Body("Bullet", "Untagged", new Vector3(), "bullet"));
        bullet.AddComponent<BulletBehavior>().Coin = coin;
        Rigidbody bulletBody = bullet.AddComponent<Rigidbody>();
        // With mass 0.05, the stub Rigidbody.AddForce adds force × 0.02 / 0.05 = 0.4 × force to
        // the velocity per call. With no gravity, the stub physics leaves that velocity as it is.
        bulletBody.mass = 0.05f;
        bulletBody.useGravity = false;

        GameObject[] fruits = Array.ConvertAll(new[] { "Apple", "Banana", "Cherry", "Grape", "Pear" }, n => Eatable("Fruit " + n, "Fruit"));
        GameObject[] junk = Array.ConvertAll(new[] { "Burger", "Fries", "Donut" }, n => Eatable("Junk " + n, "Junk Food"));

        GameObject enemy = Engine.Prefab(Body("Enemy", "Enemy", new Vector3(), "enemy"));
        // With the default sphere radius 0.5, this scale gives the stub collider a reach of 0.5 ×
        // 2 = 1, twice that of an unscaled body.
        enemy.transform.localScale = new Vector3(1, 2, 1);
        enemy.AddComponent<EnemyAI>().food.AddRange(junk);

        GameObject megaFruit = new GameObject("Mega Fruit");
        megaFruit.AddComponent<BoxCollider>();
        megaFruit.AddComponent<MeshRenderer>().material = new Material { name = "mega" };
        Child(megaFruit, "Leaf", new Vector3(0, 0.5f, 0)).AddComponent<MeshRenderer>().material = new Material { name = "leaf" };
        MegaFruit megaScript = megaFruit.AddComponent<MegaFruit>();
        megaScript.coin = coin;
        megaScript.halo = megaFruit.AddComponent<Behaviour>();
        megaScript.collectSound = new AudioClip { name = "power up" };
        megaFruit.AddComponent<AudioSource>();
        Engine.Prefab(megaFruit);

        GameObject player = Body("Player", "Player", new Vector3(), "player");
        player.AddComponent<Rigidbody>().useGravity = false;
        GameObject emitter = Child(player, "BulletEmitter", new Vector3());
        // Euler(90, 0, 0) turns the emitter's local up (0, 1, 0) onto the player's forward (0, 0,
        // 1), and its forward onto (0, -1, 0).
        emitter.transform.localRotation = Quaternion.Euler(90, 0, 0);
        BulletScript gun = emitter.AddComponent<BulletScript>();
        gun.Bullet = bullet;
        gun.ammoDisplay = ammo;
        Health life = player.AddComponent<Health>();
        life.countText = health;
        life.GunMode = mode;
        life.megaFruitContext = mega;
        life.BulletEmitter = emitter;
        player.AddComponent<CoinCollect>().coinDisplay = coins;

        FoodSpawner(new Vector3(5, 0, 0), CreateFood.FoodType.Fruit, fruits, junk);
        FoodSpawner(new Vector3(-5, 0, 0), CreateFood.FoodType.Fruit, fruits, junk);
        FoodSpawner(new Vector3(0, 0, -5), CreateFood.FoodType.Fruit, fruits, junk);
        FoodSpawner(new Vector3(5, 0, -5), CreateFood.FoodType.Junk, fruits, junk);
        FoodSpawner(new Vector3(-5, 0, -5), CreateFood.FoodType.Junk, fruits, junk);

        GameObject enemySpawner = new GameObject("Spawner (Enemy)");
        enemySpawner.transform.position = new Vector3(0, 0, 15);
        EnemySpawner spawn = enemySpawner.AddComponent<EnemySpawner>();
        spawn.Enemy = enemy;
        spawn.Enemyspawner = enemySpawner;

        List<GameObject> generators = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Rotating (40, 0, 0) by 0, 90 and 180 degrees about up places the generators at about
            // (40, 0, 0), (0, 0, -40) and (-40, 0, 0).
            Vector3 at = Quaternion.AngleAxis(90 * i, Vector3.up) * new Vector3(40, 0, 0);
            GameObject generator = Generator("Generator " + (i + 1), at, 2, on);
            GameObject noise = Child(generator, "Noise", new Vector3());
            AudioSource hum = noise.AddComponent<AudioSource>();
            hum.clip = new AudioClip { name = "hum" };
            hum.loop = true;
            hum.Play();
            GeneratorController controller = generator.AddComponent<GeneratorController>();
            controller.generator = generator;
            controller.generatorContext = context;
            controller.generatorOff = off;
            controller.generatorNoise = noise;
            controller.player = player;
            generators.Add(generator);

            GameObject drop = new GameObject("Drop Point " + (i + 1));
            // Each drop point lies 5 along z from its generator: (40, 0, 5), (0, 0, -35) and (-40,
            // 0, 5).
            drop.transform.position = at + new Vector3(0, 0, 5);
            MegaFruitSpawnController dropper = drop.AddComponent<MegaFruitSpawnController>();
            dropper.generator = generator;
            dropper.megaFruit = megaFruit;
        }
        GameObject main = Generator("Main Generator", new Vector3(0, 0, 60), 4, on);
        MainGenController mainController = main.AddComponent<MainGenController>();
        mainController.generator = main;
        mainController.generatorContext = context;
        mainController.generatorOff = off;
        mainController.generators = generators;
        mainController.player = player;

        new GameObject("Timer").AddComponent<Timer>().timerText = timer;
        new GameObject("Reset").AddComponent<Reset>();
        new GameObject("ForcedReset").AddComponent<ForcedReset>();
        GameObject ball = new GameObject("Ball");
        ball.transform.position = new Vector3(0, 1, -10);
        ball.AddComponent<MeshRenderer>().material = new Material { name = "ball" };
        ball.AddComponent<AddForce>();
        // No Rigidbody is added in this method, so this line needs one to be on the ball once
        // AddForce has been added.
        ball.GetComponent<Rigidbody>().useGravity = false;
    }

    private static Text Hud(string name)
    {
        // The HUD prefix keeps these names from matching a prefix search such as
        // Program.Nearest("Generator").
        return new GameObject("HUD " + name).AddComponent<Text>();
    }

    private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// An object with a sphere collider and a renderer.
    /// </summary>
    private static GameObject Body(string name, string tag, Vector3 position, string material)
    {
        GameObject body = new GameObject(name) { tag = tag };
        body.transform.position = position;
        body.AddComponent<SphereCollider>();
        body.AddComponent<MeshRenderer>().material = new Material { name = material };
        return body;
    }

    private static GameObject Eatable(string name, string tag)
    {
        // The material is named after the lowercased name, so "Fruit Apple" gives "fruit apple".
        // Body makes no children, so Engine.Prefab takes out just this object.
        GameObject food = Engine.Prefab(Body(name, tag, new Vector3(), name.ToLowerInvariant()));
        Food script = food.AddComponent<Food>();
        script.FruitEatSound = new AudioClip { name = "eat" };
        script.SuckFruitSound = new AudioClip { name = "suck" };
        food.AddComponent<Floater>();
        return food;
    }

    private static void FoodSpawner(Vector3 position, CreateFood.FoodType type, GameObject[] fruits, GameObject[] junk)
    {
        GameObject spawner = new GameObject("Spawner (" + type + ")");
        spawner.transform.position = position;
        CreateFood create = spawner.AddComponent<CreateFood>();
        create.food = type;
        create.fruits = fruits;
        create.junk = junk;
        create.FoodObject = spawner;
    }

    /// <summary>
    /// A generator with a zone around it and its lights as children tagged GeneratorLight.
    /// </summary>
    private static GameObject Generator(string name, Vector3 position, int lights, Material on)
    {
        GameObject generator = new GameObject(name);
        generator.transform.position = position;
        // Radius 3 gives an unscaled generator a reach of 3, so a body of reach 0.5 touches it
        // within 3.5 of its centre.
        generator.AddComponent<SphereCollider>().radius = 3;
        for (int i = 0; i < lights; i++)
        {
            // Lights form a row 2 above the centre at local x = i - 1: -1 and 0 for two lights, -1
            // to 2 for four.
            GameObject light = Child(generator, "Light " + (i + 1), new Vector3(i - 1, 2, 0));
            light.tag = "GeneratorLight";
            light.AddComponent<MeshRenderer>().material = on;
        }
        return generator;
    }
}
