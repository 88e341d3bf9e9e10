/*
 * Tests drive the game through Program.Run lines, Host.Load and a few direct calls, then read the
 * outcome from the scene through GameObject.Find, the shown texts and the game's static fields.
 * Host, Input, PlayerPrefs and the game's counters are static and shared by every test, so tests
 * run one at a time. The constructor sets the preferences file, seed, held axes and bullet damage
 * anew before Program.Start loads the menu. Host.Load(2) and Host.Load(3) start a test on the end
 * screen or the shop without playing up to it. Waits are in seconds of the 0.02 fixed step, so
 * wait 1 runs 50 frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as example/ does, with its own preferences file and floor seed, and plays
// it with typed commands; the player is put in place where walking there would only make it longer.
public class GameTests
{
    /// <summary>
    /// A new empty temporary file for each test: it exists but holds no lines, so every preference
    /// reads as unset.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();

    public GameTests()
    {
        PlayerPrefs.file = prefs;
        // The same seed for each test, so the floor's random choices repeat.
        UnityEngine.Random.InitState(1);
        Input.axes = default;
        Shooting.bulletDamage = 1;
        Program.Start();
    }

    static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(line);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;
    static Transform Player => Find("Player").transform;
    static Transform Enemy(string tag) => GameObject.FindGameObjectWithTag(tag).transform;

    /// <summary>
    /// Scene objects with a roomList centred within 1 unit of the point; prefabs are not in All, so
    /// they never count.
    /// </summary>
    static GameObject[] RoomsAt(Vector2 place) => Host.All().Where(g => g.GetComponent<roomList>() != null && Vector2.Distance(g.transform.position, place) < 1).ToArray();

    /// <summary>
    /// Each row under the container that is active in the hierarchy becomes its column texts joined
    /// by spaces, as in "1 30 BOB".
    /// </summary>
    static string[] Rows() => Find("HSEntryContainer").transform.Cast<Transform>().Where(row => row.gameObject.activeInHierarchy)
        .Select(row => string.Join(" ", row.Cast<Transform>().Select(column => column.GetComponent<TMP_Text>().text))).ToArray();

    [Fact]
    public void ChosenCharacterIsShownAndReadBackOnTheNextStart()
    {
        Play("click menu PlayGame", "wait 0.1");
        // No character is saved yet in the fresh file, and the player comes up as the scientist.
        Assert.Equal("scientist", Find("Player").GetComponent<SpriteRenderer>().sprite.name);
        Program.Start();
        Play("click menu setPrisoner");
        PlayerPrefs.file = prefs; // the next start reads the file again
        Program.Start();
        Play("click menu PlayGame", "wait 0.1");
        Assert.Equal("prisoner", Find("Player").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void PlayStartsAFreshRunOnTheFloor()
    {
        (Shooting.maxAmmo, PlayerStats.currency, PlayerStats.score, CharacterHealth.currentHealth, PlayerStats.floorNumber, PlayerStats.enemiesDefeated) = (12, 9, 70, 1, 3, 2);
        // Leftovers of an earlier run, which PlayGame must put back to a fresh run's values.
        Play("click menu PlayGame");
        Assert.Equal(1, Host.scene);
        Assert.Equal((10, 0, 0, 4, 1, 0), (Shooting.maxAmmo, PlayerStats.currency, PlayerStats.score, CharacterHealth.currentHealth, PlayerStats.floorNumber, PlayerStats.enemiesDefeated));
    }

    [Fact]
    public void QuitLogsAndEndsTheProgram()
    {
        var output = new StringWriter();
        System.Console.SetOut(output);
        System.Console.SetIn(new StringReader("click menu Quit\nclick menu PlayGame\n"));
        // The flag is static, so one set by an earlier quit would end Main's loop before the first
        // line.
        Application.quitRequested = false;
        Program.Main(new string[0]);
        Assert.Contains("quit", output.ToString());
        Assert.Equal(0, Host.scene); // the line after Quit is never read
    }

    [Fact]
    public void BackToMenuFromTheEndScreen()
    {
        Host.Load(2);
        Play("click menuButton backToMenu");
        Assert.Equal(0, Host.scene);
    }

    [Fact]
    public void EachDoorLeadsToARoomAndTheElevatorIsInTheLast()
    {
        Play("click menu PlayGame", "wait 4");
        var rooms = Find("Rooms").GetComponent<RoomComponents>().spawnedRooms;
        var places = rooms.Concat(Host.All().Where(g => g.name == "Closed Room(Clone)")).Select(g => (Vector2)g.transform.position).ToList();
        Assert.True(rooms.Count > 5);
        foreach (var room in rooms)
        {
            // Doors are read back from the prefab name, so "BR(Clone)" gives B and R; the entry
            // room has all four.
            foreach (char door in room.name == "Entry Room" ? "TBRL" : room.name.Replace("(Clone)", ""))
            {
                int side = "TBRL".IndexOf(door);
                // The place a door leads to is 30 units that way: door R of a room at (0, 0) leads
                // to (30, 0).
                var beyond = (Vector2)room.transform.position + new Vector2(new[] { 0, 0, 30, -30 }[side], new[] { 30, -30, 0, 0 }[side]);
                Assert.Contains(places, p => Vector2.Distance(p, beyond) < 0.01f);
            }
        }
        Assert.Equal(rooms.Last().transform.position, Find("Elevator(Clone)").transform.position);
    }

    [Fact]
    public void SpawnPointsThatMeetMakeAClosedRoomAndThoseReachingTheEntryGo()
    {
        Play("click menu PlayGame");
        var components = Find("Rooms").GetComponent<RoomComponents>();
        Object.Instantiate(components.bottomRooms[2], new Vector3(300, 0, 0), Quaternion.identity); // "BR": a door at (330, 0)
        Object.Instantiate(components.rightRooms[1], new Vector3(360, 0, 0), Quaternion.identity); // "RL": a door at (330, 0)
        Object.Instantiate(components.bottomRooms[1], new Vector3(0, -30, 0), Quaternion.identity); // "BT": a door at the entry
        // Within a second, the two points at (330, 0) meet each other and the one at (0, 0) meets
        // the entry's destroyer.
        Play("wait 1");
        Assert.Equal(new Vector3(330, 0, 0), Find("Closed Room(Clone)").transform.position);
        Assert.Empty(RoomsAt(new Vector2(330, 0)));
        Assert.Equal("Entry Room", Assert.Single(RoomsAt(new Vector2(0, 0))).name);
    }

    [Fact]
    public void MoveAimAndTheCameraFollows()
    {
        // Screen x 800 is (800 - 400) / 20 = 20 units right of the camera, so the player turns to
        // face +x; a second at full axis carries it about 10 units.
        Play("click menu PlayGame", "mouse 800 300", "move 1 0", "wait 1", "move 0 0", "wait 0.1");
        Assert.InRange(Player.position.x, 9.7f, 10.1f);
        Assert.InRange(Player.up.x, 0.99f, 1.01f);
        Assert.Equal(Player.position, Find("Main Camera").transform.position);
    }

    [Fact]
    public void ShootCountsDownAndReloadRefillsWithNoShotBetween()
    {
        // One shot each for Fire1 and F takes ammo from 10 to 8.
        Play("click menu PlayGame", "key Fire1", "key F");
        Assert.Equal("8/10", Text("ammo"));
        Assert.Equal(2, Host.All().Count(g => g.name == "Bullet(Clone)"));
        // F during the reload fires nothing and the count stays 8; the refill comes about 2
        // seconds after R.
        Play("key R", "key F", "wait 1.9");
        Assert.Equal(("Reloading", 8), (Text("ammo"), Player.GetComponent<Shooting>().ammo));
        Play("wait 0.1");
        Assert.Equal("10/10", Text("ammo"));
    }

    [Fact]
    public void MeleeEnemyChasesAndHitsAndRangedEnemyShoots()
    {
        var log = new StringWriter();
        System.Console.SetOut(log);
        Play("click menu PlayGame", "wait 1");
        Assert.DoesNotContain("Exception", log.ToString());
        var melee = Enemy("MeleeEnemy");
        // 12 units is inside the melee enemy's alert range of 15.
        Player.position = melee.position + new Vector3(12, 0, 0);
        Play("wait 0.1");
        Assert.InRange(melee.up.x, 0.99f, 1.01f);
        Play("wait 3");
        Assert.Equal(3, CharacterHealth.currentHealth);
        Player.position = Enemy("RangedEnemy").position + new Vector3(0, -20, 0);
        Play("wait 1");
        Assert.Equal(2, CharacterHealth.currentHealth);
    }

    [Fact]
    public void RangedEnemyBacksAwayInsideTenAndFiresEveryFourSeconds()
    {
        Play("click menu PlayGame", "wait 1");
        var ranged = Enemy("RangedEnemy");
        Player.position = ranged.position + new Vector3(0, -8, 0);
        Play("wait 0.5");
        // Starting 8 units away, the enemy backs off until the gap is 10.
        Assert.InRange(Vector2.Distance(ranged.position, Player.position), 9.9f, 10.1f);
        Play("wait 3");
        // One shot lands within the first 3.5 seconds and the next by 5.5 seconds.
        Assert.Equal(3, CharacterHealth.currentHealth);
        Play("wait 2");
        Assert.Equal(2, CharacterHealth.currentHealth);
    }

    [Fact]
    public void KilledEnemyPaysAndCounts()
    {
        Play("click menu PlayGame", "wait 1");
        var melee = Enemy("MeleeEnemy");
        Player.position = melee.position + new Vector3(0, -12, 0);
        Shooting.bulletDamage = 3; // a floor 1 enemy's health
        // Screen y 600 is (600 - 300) / 20 = 15 units straight up from the camera, so the shot
        // heads for the enemy 12 units above.
        Play("mouse 400 600", "wait 0.1", "key F", "wait 1");
        Assert.DoesNotContain(melee.gameObject, Host.All());
        Assert.DoesNotContain(Host.All(), g => g.name == "Bullet(Clone)");
        Assert.Equal(("2", "Score:10", 1), (Text("currency"), Text("score"), PlayerStats.enemiesDefeated));
    }

    [Fact]
    public void HealthBarShowsHitsAndZeroEndsTheRun()
    {
        Play("click menu PlayGame", "wait 0.1");
        var bar = Find("healthBar").GetComponent<Slider>();
        Assert.Equal((4f, 4f), (bar.value, bar.maxValue));
        Find("Player").GetComponent<CharacterHealth>().Hit(1);
        Assert.Equal(3f, bar.value);
        Find("Player").GetComponent<CharacterHealth>().Hit(3);
        // Health 0 asks for scene 2, which loads at the end of a frame.
        Play("wait 0.1");
        Assert.Equal(2, Host.scene);
    }

    [Fact]
    public void NextFloorShowsTheRunAndItsEnemiesHaveMoreHealth()
    {
        (PlayerStats.floorNumber, PlayerStats.score, PlayerStats.currency, Shooting.maxAmmo) = (1, 40, 6, 12);
        Host.Load(3);
        Play("click shop advance", "wait 1");
        Assert.Equal(("Floor Number:2", "Score 40", "6", "12/12"), (Text("floor"), Text("score"), Text("currency"), Text("ammo")));
        // Floor 2 enemies have 4 health, one more than the 3 of floor 1.
        Assert.Equal((4, 4), (Enemy("MeleeEnemy").GetComponent<MeleeEnemyAI>().enemyHealth, Enemy("RangedEnemy").GetComponent<RangedEnemyAI>().health));
    }

    [Fact]
    public void ElevatorWithinTenLoadsTheShopAndAddsScore()
    {
        Play("click menu PlayGame", "wait 1.5");
        var elevator = Find("Elevator(Clone)").transform.position;
        // 10.5 units is beyond the elevator's reach of 10, so E does nothing; 9.5 is within it.
        Player.position = elevator + new Vector3(10.5f, 0, 0);
        Play("key E");
        Assert.Equal(1, Host.scene);
        Player.position = elevator + new Vector3(9.5f, 0, 0);
        Play("key E");
        Assert.Equal((3, 100), (Host.scene, PlayerStats.score));
    }

    [Fact]
    public void ShopSellsWhileCurrencyLastsAndHealthOnlyUnderFour()
    {
        (PlayerStats.currency, PlayerStats.score, CharacterHealth.currentHealth, Shooting.maxAmmo) = (60, 0, 3, 10);
        Host.Load(3);
        // The second health buy is refused at health 4, and the last damageUp once currency runs
        // out; the three purchases spend all 60 and add 30 score.
        Play("click shop health", "click shop health", "click shop damageUp", "click shop ammoSizeUp", "click shop damageUp");
        Assert.Equal((4, 2, 11, 0, 30), (CharacterHealth.currentHealth, Shooting.bulletDamage, Shooting.maxAmmo, PlayerStats.currency, PlayerStats.score));
        Assert.Equal("Current currency available:0", Text("currency"));
    }

    [Fact]
    public void EndScreenShowsTheRun()
    {
        (PlayerStats.score, PlayerStats.enemiesDefeated, PlayerStats.floorNumber) = (120, 5, 2);
        Host.Load(2);
        Play("wait 0.1");
        Assert.Equal(("Total Score:120", "Total Enemies defteated:5", "Floor reached:2"), (Text("endScore"), Text("endEnemies"), Text("endFloor")));
    }

    [Fact]
    public void HighScoreNeedsANameAndIsKeptForTheNextRun()
    {
        PlayerStats.score = 30;
        Host.Load(2);
        // An empty name shows a warning on the button's label, which goes back to its text after
        // two seconds.
        Play("click submitScore NewEntryPrompt");
        Assert.Equal("Enter a Name!", Text("Text"));
        Play("wait 2");
        Assert.Equal("Submit Score", Text("Text"));
        // A valid name is saved in capitals and the prompt is removed, so Find gives null.
        Play("type nameInput bob", "click submitScore NewEntryPrompt");
        Assert.Null(Find("newEntryPrompt"));
        // Choosing the file again drops the cached values, so the next Load reads the saved list
        // from disk.
        PlayerPrefs.file = prefs;
        Host.Load(2);
        Assert.Equal("1 30 BOB", Rows()[0]);
    }

    [Fact]
    public void NewScoreTakesItsPlaceAndMovesTheRestDown()
    {
        for (int i = 1; i <= 5; i++)
        {
            PlayerPrefs.SetInt("highscore" + i, 60 - 10 * i);
            PlayerPrefs.SetString("highscoreName" + i, "N" + i);
        }
        PlayerStats.score = 5;
        Host.Load(2);
        // 5 is below the lowest kept score, 10, so no prompt appears.
        Assert.Null(Find("newEntryPrompt"));
        PlayerStats.score = 10;
        Host.Load(2);
        // The placeholder's own text counts as no name and leaves the list unchanged; a tying
        // score of 10 then takes fifth place from N5.
        Play("type nameInput Input Name(5 chars max)", "click submitScore NewEntryPrompt");
        Assert.Equal(("Enter a Name!", "5 10 N5"), (Text("Text"), Rows()[4]));
        Play("type nameInput fifth", "click submitScore NewEntryPrompt");
        Assert.Equal("5 10 FIFTH", Rows()[4]);
        PlayerStats.score = 60;
        Host.Load(2);
        Play("type nameInput top", "click submitScore NewEntryPrompt");
        // 60 beats 50 for first place; each old entry moves down one and N5 drops off.
        Assert.Equal(new[] { "1 60 TOP", "2 50 N1", "3 40 N2", "4 30 N3", "5 20 N4" }, Rows());
    }
}
