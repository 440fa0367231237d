/*
 * Plays the game end to end: each test loads a scene through Open, drives it with text commands
 * through Program.Run, and checks the status line a command returns or objects found by name in
 * Engine.Objects. The engine state is static and shared, so Open registers the scenes and clears
 * Engine.Quit before every load, and the assembly attribute turns off parallel runs so no two
 * tests work on the same scene at once. Game opens the first-person scene and lets one frame run
 * before a test looks at it. The returned text starts with the active scene's name in brackets,
 * which is how scene changes are checked.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through play/'s scenes and commands: what each part of it does, with the
/// branches and error paths that it rests on.
/// </summary>
public class GameTests
{
    private static string Run(string command)
    {
        return Program.Run(command);
    }

    private static void Open(string scene)
    {
        // Every test opens its own scene, and any of them may run first, so the scenes are
        // registered each time rather than once.
        Scenes.Register();
        // The quit test leaves this flag set, so it is cleared before each load.
        Engine.Quit = false;
        Engine.Load(scene);
    }

    private static void Game()
    {
        Open("GameFirstPerson");
        // A zero wait lets one frame run, so the scene's start-up code has run before a test reads
        // the scene.
        Run("wait 0");
    }

    private static GameObject[] Named(string prefix)
    {
        // Matching is by prefix, so "Fruit" also finds clones such as "Fruit(Clone)", and
        // "Generator" finds "Generator 1" but not "Main Generator".
        return Engine.Objects.Where(o => o.name.StartsWith(prefix)).ToArray();
    }

    private static GameObject Player()
    {
        return GameObject.FindWithTag("Player");
    }

    /// <summary>
    /// Callers expect the enemy to be gone once this returns, so the one second of waiting must
    /// cover the bullet's flight.
    /// </summary>
    private static void Kill()
    {
        Run("aim Enemy");
        Run("fire");
        Run("wait 1");
    }

    /// <summary>
    /// Drops coins where the player stands; the player picks them up in the next frame.
    /// </summary>
    private static string GiveCoins(int count)
    {
        // The coin prefab is reached through the player's gun and bullet prefab: it is the same
        // coin that a shot enemy turns into.
        GameObject coin = Player().GetComponentInChildren<BulletScript>().Bullet.GetComponent<BulletBehavior>().Coin;
        for (int i = 0; i < count; i++)
        {
            UnityEngine.Object.Instantiate(coin, Player().transform.position, Quaternion.identity);
        }
        return Run("wait 0");
    }

    [Fact]
    public void MenusStartTheGamesQuitEndsAndTheCursorIsFreed()
    {
        // The cursor is locked first, so the later check shows that the menu frees it rather than
        // that it was never locked.
        Cursor.lockState = CursorLockMode.Locked;
        Open("Main Menu");
        Assert.StartsWith("[Mode Select] FPS | TPS", Run("tap Start"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.StartsWith("[GameFirstPerson] Health: 100", Run("tap FPS"));
        // The FPS tap left the game scene active, so Mode Select is opened again for the TPS tap.
        Open("Mode Select");
        Assert.StartsWith("[GameThirdPerson]", Run("tap TPS"));
        Open("GameOver");
        Run("tap Quit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void ATapOnATransparentCornerDoesNothing()
    {
        Open("Main Menu");
        // Both taps hit the Start button: the first point leaves the Main Menu open, and the
        // second opens Mode Select.
        Assert.StartsWith("[Main Menu]", Run("tap Start 78 28"));
        Assert.StartsWith("[Mode Select]", Run("tap Start 70 20"));
    }

    [Fact]
    public void AnUnreadableButtonTextureLogsTheError()
    {
        Open("Main Menu");
        // The texture is made unreadable only after the scene has loaded, so the error comes from
        // the check in the next frame.
        Named("Start")[0].GetComponent<Image>().sprite.texture.isReadable = false;
        TextWriter standardError = Console.Error;
        StringWriter log = new StringWriter();
        // Standard error is swapped for a StringWriter and put back in finally, so a failing run
        // does not leave later tests writing into this log.
        Console.SetError(log);
        try
        {
            Run("wait 0");
        }
        finally
        {
            Console.SetError(standardError);
        }
        Assert.Contains("not readable", log.ToString());
        // The message is matched character for character, spelling included.
        Assert.Contains("This script need an Image with a readbale Texture2D to work.", log.ToString());
    }

    [Fact]
    public void EveryMenuGetsOneEventSystem()
    {
        Open("GameWin");
        // look lists one object per line, and exactly one line may start with "EventSystem ".
        Assert.Single(Run("look").Split('\n'), line => line.StartsWith("EventSystem "));
        // The scene already has an EventSystem, so adding a checker must not create a second one.
        new GameObject("Canvas").AddComponent<EventSystemChecker>();
        Assert.Single(Named("EventSystem"));
    }

    [Fact]
    public void HealthDropsEveryOneAndAHalfSecondsUntilGameOver()
    {
        Game();
        // Health drops one point every 1.5 s, so two drops take it from 100 to 98 in 3 s.
        Assert.Contains("Health: 98", Run("wait 3"));
        // At one point per 1.5 s, 100 points last 150 s, and this wait reaches the GameOver scene.
        Assert.StartsWith("[GameOver]", Run("wait 150"));
    }

    [Fact]
    public void FruitHealsJunkHurtsAndEatenFoodGoes()
    {
        Game();
        // Standing on a fruit adds one point of health, 100 to 101.
        Assert.Contains("Health: 101", Run("goto Fruit"));
        // goto puts the player on the fruit, so the eaten fruit is the one within 0.1 of the
        // player's position.
        GameObject fruit = Named("Fruit").Single(f => Vector3.Distance(f.transform.position, Player().transform.position) < 0.1f);
        Assert.Equal("eat", fruit.GetComponent<AudioSource>().clip.name);
        Assert.True(fruit.GetComponent<AudioSource>().isPlaying);
        Run("wait 0.3");
        Assert.False(fruit);
        // Junk takes the point back, 101 to 100.
        Assert.Contains("Health: 100", Run("goto Junk"));
    }

    [Fact]
    public void CollectModeTurnsEveryContactIntoAmmoAndJunkStillHurts()
    {
        Game();
        Assert.Contains("Current mode: Collect", Run("press Q"));
        string line = Run("goto Fruit");
        // In Collect mode a fruit gives one ammo instead of health: ammo goes from 25 to 26 and
        // health stays at 100.
        Assert.Contains("Health: 100 | Ammo: 26", line);
        Assert.Equal("suck", Named("Fruit").OrderBy(f => Vector3.Distance(f.transform.position, Player().transform.position)).First().GetComponent<AudioSource>().clip.name);
        // Junk still costs health (100 to 99) and also gives ammo (26 to 27).
        Assert.Contains("Health: 99 | Ammo: 27", Run("goto Junk"));
        Assert.Contains("Current mode: Shoot", Run("press Q"));
    }

    [Fact]
    public void AShotCostsOneAmmoAndThereIsNoShotAtZero()
    {
        Game();
        // The first shot takes ammo from 25 to 24 and leaves exactly one bullet clone.
        Assert.Contains("Ammo: 24", Run("fire"));
        GameObject bullet = Named("Bullet(Clone)").Single();
        Assert.True(bullet.GetComponent<Rigidbody>().velocity.z > 0);
        // These 24 shots use up the rest of the ammo.
        for (int i = 0; i < 24; i++)
        {
            Run("fire");
        }
        Assert.Contains("Ammo: 0", Run("wait 3"));
        // The first bullet is gone within the 3 s wait.
        Assert.False(bullet);
        Run("fire");
        // With ammo at zero, firing spawns no bullet.
        Assert.Empty(Named("Bullet("));
    }

    [Fact]
    public void AShotEnemyTurnsIntoACoinOneUnitHigher()
    {
        Game();
        GameObject enemy = Named("Enemy")[0];
        float ground = enemy.transform.position.y;
        Kill();
        Assert.False(enemy);
        GameObject coin = Named("Coin(Clone)").Single();
        // The coin stands one unit above the enemy's starting height, within half a unit either
        // way.
        Assert.InRange(coin.transform.position.y, ground + 0.5f, ground + 1.5f);
        // The destroyed enemy's transform is still read here, because the stub only flags a
        // destroyed object, so its last position stays available.
        Assert.InRange(coin.transform.position.z, enemy.transform.position.z - 0.1f, enemy.transform.position.z + 0.1f);
    }

    [Fact]
    public void ACoinAddsItsValueAndIsGoneASecondLater()
    {
        Game();
        Kill();
        // Kill leaves one coin, and picking it up takes the count from 10 to 11.
        Assert.Contains("Coins: 11", Run("goto Coin"));
        GameObject coin = Named("Coin(Clone)").Single();
        // On pickup the coin and its first child are hidden at once, and the object itself is
        // destroyed a second later.
        Assert.False(coin.GetComponent<Renderer>().enabled);
        Assert.False(coin.transform.GetChild(0).GetComponent<Renderer>().enabled);
        Run("wait 1");
        Assert.False(coin);
    }

    [Fact]
    public void EatenFoodComesBackInItsPlace()
    {
        Game();
        Run("goto Fruit");
        Vector3 spot = Player().transform.position;
        Run("goto Generator");
        Run("wait 0.3");
        // Two fruit are left once the eaten one has gone.
        Assert.Equal(2, Named("Fruit").Length);
        Run("wait 7");
        // Within 7 more seconds exactly one fruit stands where the eaten one was; only x and z are
        // compared, since fruit bob up and down.
        Assert.Single(Named("Fruit"), f => Math.Abs(f.transform.position.x - spot.x) < 0.01f && Math.Abs(f.transform.position.z - spot.z) < 0.01f);
    }

    [Fact]
    public void TheEnemyChasesANearPlayerAndDropsJunkBehindIt()
    {
        Game();
        Run("wait 0.1");
        GameObject enemy = Named("Enemy")[0];
        float before = Vector3.Distance(enemy.transform.position, Player().transform.position);
        GameObject[] junk = Named("Junk");
        Run("wait 1");
        Assert.True(Vector3.Distance(enemy.transform.position, Player().transform.position) < before - 3);
        Run("wait 7");
        // Junk that was already there is set aside, so Except leaves only the piece dropped during
        // the wait, which must lie one unit behind the enemy.
        GameObject dropped = Named("Junk").Except(junk).Single();
        Vector3 behind = enemy.transform.position - enemy.transform.forward;
        Assert.True(Math.Abs(dropped.transform.position.x - behind.x) < 0.01f && Math.Abs(dropped.transform.position.z - behind.z) < 0.01f);
    }

    [Fact]
    public void AKilledEnemyIsReplaced()
    {
        Game();
        Kill();
        Assert.Empty(Named("Enemy"));
        Run("wait 10");
        // Within 10 s a new enemy takes the place of the killed one.
        Assert.Single(Named("Enemy"));
    }

    [Fact]
    public void ASupportGeneratorTakesItsCostToSwitchOff()
    {
        Game();
        Assert.Contains("Press F to Turn Off: 10 coins", Run("goto Generator 1"));
        // Switching off costs 10 coins, which takes the starting 10 down to 0.
        Assert.Contains("Coins: 0", Run("press F"));
        Assert.All(Named("Generator 1")[0].GetComponentsInChildren<Renderer>(), light => Assert.Equal("off", light.material.name));
        Assert.False(Named("Noise")[0].GetComponent<AudioSource>().isPlaying);

        Run("goto Generator 2");
        Run("press F");
        // With no coins left, Generator 2 stays on: its status is still true and its Noise keeps
        // playing.
        Assert.True(Named("Generator 2")[0].GetComponent<GeneratorController>().getGeneratorStatus());
        Assert.True(Named("Noise")[1].GetComponent<AudioSource>().isPlaying);
        // The spawner offers no switch-off prompt.
        Assert.DoesNotContain("Press F", Run("goto Spawner"));
    }

    [Fact]
    public void AMegaFruitBoostsForFiveSeconds()
    {
        Game();
        Run("goto Generator 1");
        Run("press F");
        string line = Run("goto Mega");
        Assert.Contains("Health: 125", line);
        Assert.Contains("MEGA FRUIT ACTIVE", line);
        // While the boost is active, junk raises health, 125 to 126, instead of lowering it.
        Assert.Contains("Health: 126", Run("goto Junk"));
        Run("goto Generator 2");
        // During the boost, one dropped coin takes the count to 2, and after it ends one more coin
        // takes it only to 3.
        Assert.Contains("Coins: 2", GiveCoins(1));
        // Health holds at 126 through 3 s of the boost, where it would otherwise drop two points.
        Assert.Contains("Health: 126 | Ammo: 25 | Coins: 2 | Current mode: Shoot | MEGA FRUIT ACTIVE", Run("wait 3"));
        Assert.DoesNotContain("MEGA FRUIT ACTIVE", Run("wait 2"));
        Assert.Contains("Coins: 3", GiveCoins(1));
        // Once the boost is over, the 1.5 s drop starts again: 126 to 125.
        Assert.Contains("Health: 125", Run("wait 1.5"));
    }

    [Fact]
    public void TheMainGeneratorWinsOnlyWithAllSupportGeneratorsOffAndEnoughCoins()
    {
        Game();
        // 110 coins on top of the starting 10 make 120.
        GiveCoins(110);
        Assert.Contains("You must deactivate all supporting generators to deactivate this one...", Run("goto Main"));
        // While any support generator is on, pressing F keeps the game running.
        Assert.StartsWith("[GameFirstPerson]", Run("press F"));
        for (int i = 1; i <= 3; i++)
        {
            Run("goto Generator " + i);
            Run("press F");
        }
        Renderer[] lights = Named("Main Generator")[0].GetComponentsInChildren<Renderer>();
        // After all three support generators are off, the first three of the main generator's four
        // lights are off and the last is still on.
        Assert.Equal(new[] { "off", "off", "off", "on" }, lights.Select(light => light.material.name));
        // The three switch-offs at 10 coins each leave 90, short of the 100 the main generator
        // costs.
        Assert.Contains("Coins: 90 | Current mode: Shoot | Press F to Turn Off Main Generator: 100 coins *Note: This ends the game!", Run("goto Main"));
        Assert.StartsWith("[GameFirstPerson]", Run("press F"));
        GiveCoins(10);
        // Ten more coins make the 100 needed, and pressing F now opens GameWin.
        Assert.StartsWith("[GameWin] Start | Quit", Run("press F"));
    }

    [Fact]
    public void TheTimerShowsMinutesAndSeconds()
    {
        Game();
        // 61 seconds show as one minute and one second.
        Assert.Contains("Timer: 01:01", Run("wait 61"));
    }

    [Fact]
    public void ResetsReloadTheScene()
    {
        // The status line of a freshly loaded game scene, which both reset keys must bring back.
        const string fresh = "[GameFirstPerson] Health: 100 | Ammo: 25 | Coins: 10 | Current mode: Shoot | Timer: 00:00";
        Game();
        Run("fire");
        Run("goto Fruit");
        Run("wait 2");
        // R undoes the shot and the eaten fruit by reloading the scene.
        Assert.Equal(fresh, Run("press R"));
        Run("fire");
        Assert.Equal(fresh, Run("press ResetObject"));
    }

    [Fact]
    public void TheBallStaysUntilClickedThenIsPushedForwardAndFalls()
    {
        Game();
        Transform ball = Named("Ball")[0].transform;
        Run("wait 1");
        // Without a click the ball keeps its starting z of -10 for a whole second.
        Assert.Equal(-10, ball.position.z);
        Run("click Ball");
        Run("wait 1");
        // In the second after the click the ball passes z = -5 and falls below y = -2.
        Assert.True(ball.position.z > -5 && ball.position.y < -2);
    }

    [Fact]
    public void CoinsAndFruitSpinAndBob()
    {
        Game();
        Kill();
        foreach (Transform floater in new[] { Named("Coin")[0].transform, Named("Fruit")[0].transform })
        {
            Vector3 position = floater.position;
            Quaternion rotation = floater.rotation;
            Run("wait 0.5");
            Assert.NotEqual(position.y, floater.position.y);
            // Within half a second both the coin and the fruit change height and turn; only the y
            // part of the rotation is compared.
            Assert.NotEqual(rotation.y, floater.rotation.y);
        }
    }
}
