// The host's part: builds the game's four scenes in code, as Unity's scene files would hold them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scenes
{
    const float RoomSpacing = 30; // beyond a ranged enemy's reach, so the entry room is safe
    static readonly Sprite prisoner = new Sprite("prisoner"), scientist = new Sprite("scientist");

    public static void Register()
    {
        // The array order is the build index that Host.Load and scene changes use: menu 0, floor
        // 1, end 2, shop 3.
        Host.scenes = new System.Action[] { Menu, Floor, End, Shop };
    }

    static void Menu()
    {
        Buttons("menu");
    }

    static void Floor()
    {
        // Host.Load holds every Awake until this builder returns, so fields set after AddComponent
        // are already in place when the behaviours wake.
        var player = Body("Player", 1, "Player");
        var bullet = Asset(Body("Bullet", 0.3f));
        bullet.AddComponent<bulletRemoval>();
        var camera = Make("Main Camera");
        camera.AddComponent<CameraTracker>().player = player;
        var movement = player.AddComponent<Movement>();
        movement.rigidBody2d = player.GetComponent<Rigidbody2D>();
        movement.camera = camera.AddComponent<Camera>();
        var shooting = player.AddComponent<Shooting>();
        // 1.2 units up keeps a 0.3 bullet clear of the 1-unit body: the bullet's box reaches down
        // to 1.05, past the body's top edge at 0.5.
        shooting.Projectile = Make("firePoint", player.transform, 0, 1.2f).transform;
        shooting.bulletPrefab = bullet;
        shooting.forceBullet = 20;
        shooting.ammoUI = Text("ammo");
        var bar = Make("healthBar");
        var health = bar.AddComponent<PlayerHealth>();
        health.slider = bar.AddComponent<Slider>();
        player.AddComponent<CharacterHealth>().playerHealth = health;
        player.AddComponent<SpriteRenderer>();
        var stats = player.AddComponent<PlayerStats>();
        stats.floorUI = Text("floor");
        stats.scoreUI = Text("score");
        stats.currencyUI = Text("currency");

        var melee = Asset(Body("Melee Enemy", 1, "MeleeEnemy"));
        melee.AddComponent<MeleeEnemyAI>().alertRange = 15;
        var ranged = Asset(Body("Ranged Enemy", 1, "RangedEnemy"));
        var rangedAI = ranged.AddComponent<RangedEnemyAI>();
        rangedAI.launchPoint = Make("launchPoint", ranged.transform, 0, 1.2f).transform;
        rangedAI.bulletprefab = Asset(Body("Enemy Bullet", 0.3f));
        rangedAI.bulletprefab.AddComponent<enemyBullet>();

        // A room's name lists its doors, the needed one first; spawn points stand at the others.
        GameObject[] Rooms(params string[] names) => names.Select(doors =>
        {
            // Each room prefab gets one spawn point for every door but its first, so "BR" gets one
            // at its right door only, plus its own enemy spawner at its centre.
            var room = Asset(Make(doors));
            room.AddComponent<roomList>();
            foreach (char door in doors.Substring(1))
            {
                SpawnPoint(room, door);
            }
            var spawner = Make("enemySpawner", room.transform).AddComponent<enemySpawner>();
            spawner.meleeEnemy = melee;
            spawner.rangedEnemy = ranged;
            return room;
        }).ToArray();

        var components = Make("Rooms", tag: "Rooms").AddComponent<RoomComponents>();
        components.spawnedRooms = new List<GameObject>();
        // Rooms are grouped by their needed door: each bottomRooms entry starts with B, so any of
        // them can fill the space above a top door.
        components.bottomRooms = Rooms("B", "BT", "BR");
        components.topRooms = Rooms("T", "TB", "TL");
        components.leftRooms = Rooms("L", "LR", "LB");
        components.rightRooms = Rooms("R", "RL", "RT");
        components.closedRoom = Asset(Make("Closed Room"));
        components.elevator = Asset(Make("Elevator"));
        components.elevator.AddComponent<ElevatorAsc>();

        var entry = Make("Entry Room");
        entry.AddComponent<roomList>();
        // The entry room has all four doors and is a scene object rather than a prefab, so rooms
        // can be added on every side of the origin.
        foreach (char door in "TBRL")
        {
            SpawnPoint(entry, door);
        }
        // The destroyer's 1 x 1 trigger at the entry's centre is reached only by a spawn point
        // whose door opens onto the entry, such as the top door of a room at (0, -30), whose point
        // sits at (0, 0).
        var destroyer = Make("destroyer", entry.transform);
        destroyer.AddComponent<Collider2D>().isTrigger = true;
        destroyer.AddComponent<SpawnDestroyer>();
    }

    // A door at the top needs a room with a bottom door (1), bottom a top door (2), right a left door (3), left a right door (4).
    static void SpawnPoint(GameObject room, char door)
    {
        // T, B, R and L give side 0 to 3: R gives 2, so the point sits 30 units right of the room
        // and asks for doorDirection 3, a room with a left door; any other letter gives -1 and the
        // array lookup throws.
        int side = "TBRL".IndexOf(door);
        var point = Make("spawnPoint", room.transform, new[] { 0, 0, 1, -1 }[side] * RoomSpacing, new[] { 1, -1, 0, 0 }[side] * RoomSpacing, "roomSpawnPoint");
        point.AddComponent<Collider2D>().isTrigger = true;
        point.AddComponent<RoomsSpawning>().doorDirection = side + 1;
    }

    static void End()
    {
        var presenter = Make("statPresenter").AddComponent<statPresenter>();
        presenter.endscore = Text("endScore");
        presenter.endEnemiesDef = Text("endEnemies");
        presenter.endFloorNum = Text("endFloor");
        var prompt = Make("newEntryPrompt");
        var logic = Make("hsLogic");
        logic.AddComponent<HighScoresV2>().entryPrompt = prompt;
        // Passing true gives the template a RectTransform, which Make cannot.
        var template = new GameObject("HSEntryTemplate", true);
        template.transform.parent = Make("HSEntryContainer", logic.transform).transform;
        foreach (var column in new[] { "posEntry", "scoreEntry", "nameEntry" })
        {
            Text(column, "", template.transform).enabled = false;
        }
        var input = Make("nameInput", prompt.transform);
        input.AddComponent<TMP_InputField>();
        Text("Placeholder", "Input Name(5 chars max)", input.transform);
        Text("Text", "Submit Score", Buttons("submitScore", prompt.transform).transform);
        // The prompt is hidden before Load wakes the scene, so its button's behaviour gets no
        // Awake until SetActive(true) wakes it.
        prompt.SetActive(false);
        Buttons("menuButton");
    }

    static void Shop()
    {
        Make("shop").AddComponent<ShopButtons>().currencyNow = Text("currency");
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        // The parent is set before the position because the position setter takes world
        // coordinates and stores them relative to the parent; every parent here sits at the
        // origin, so x and y are also the offsets that copies keep.
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    // A prefab: kept out of the scene, only copied.
    static GameObject Asset(GameObject go)
    {
        // Outside Host.roots the object is not in All, so it gets no Awake, frames or collisions;
        // its children still hang under it for Instantiate to copy.
        Host.roots.Remove(go.transform);
        return go;
    }

    static GameObject Body(string name, float size, string tag = "Untagged")
    {
        var go = Make(name, tag: tag);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Collider2D>().size = new Vector2(size, size);
        return go;
    }

    static TMP_Text Text(string name, string text = "", Transform parent = null)
    {
        var label = Make(name, parent).AddComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    static GameObject Buttons(string name, Transform parent = null)
    {
        var buttons = Make(name, parent).AddComponent<ButtonPressed>();
        buttons.prisoner = prisoner;
        buttons.scientist = scientist;
        return buttons.gameObject;
    }
}
