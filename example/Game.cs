// The host's part, as the Unity editor and player would do it: builds the scenes "Title" and "main" out of
// the scripts in src/ with the values an editor would set, loads "Title", then for each line of input holds
// the keys it names (KeyCode names) for the number of frames it ends with (else one) and prints the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public static void Register()
    {
        // The builder is a lambda, so the Title object and its Inicio component are created only
        // when the builder is invoked, not during Register.
        SceneManager.builders["Title"] = () =>
        {
            var title = Make("Title");
            title.AddComponent<Inicio>();
            return new[] { title };
        };
        SceneManager.builders["main"] = MainScene;
    }

    static GameObject[] MainScene()
    {
        var controller = Make("GameController");
        controller.AddComponent<GameEngine>();

        var sound = Make("SoundFX");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<AudioSource>();
        var fx = sound.AddComponent<SoundFX>();
        // Range(1, 7) yields 1 through 7, so this makes seven clips, named shot1 to shot7.
        fx.shoot = Enumerable.Range(1, 7).Select(i => new AudioClip { name = "shot" + i }).ToArray();
        fx.fxs = new[] { new AudioClip { name = "strike" } };

        var bullet = Make("bullet", tag: "bullet");   // the prefab: not in the scene
        bullet.AddComponent<MoveForward>();
        var hole = bullet.AddComponent<CircleCollider2D>();
        hole.isTrigger = true;
        hole.radius = .1f;

        var ship = Make("Player", tag: "player");
        ship.AddComponent<Animator>();
        ship.AddComponent<CircleCollider2D>().radius = .3f;
        ship.AddComponent<HealthDetector>().initialHealth = 3;
        // The Rigidbody2D is added and handed to player.rb in one step; enemies get a Rigidbody2D
        // too, but theirs is not assigned to any field.
        ship.AddComponent<player>().rb = ship.AddComponent<Rigidbody2D>();
        var gun = ship.AddComponent<PlayerShooting>();
        gun.bulletPrefab = bullet;
        gun.fx = fx;

        // The local function captures ship, so every enemy's player field points at the same
        // Player transform; it is only called in the return statement, after ship is assigned.
        GameObject Enemy(string name, float x, float y)
        {
            var enemy = Make(name, x, y, tag: "enemy");
            enemy.AddComponent<Animator>();
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<CircleCollider2D>().radius = .3f;
            enemy.AddComponent<HealthDetector>().initialHealth = 2;
            var move = enemy.AddComponent<MovimientoEnemigo>();
            move.moveSpeed = .1f;
            move.huntSpeed = 2;
            move.walkTime = 2;
            move.waitTime = 1;
            move.distanceToAttack = 3;
            move.player = ship.transform;
            return enemy;
        }

        // At (6, 4), Cell starts with 5 health, more than the enemies' 2 or the player's 3.
        var cell = Make("Cell", 6, 4, tag: "Cell");
        cell.AddComponent<Animator>();
        cell.AddComponent<PolygonCollider2D>().radius = 1;
        cell.AddComponent<HealthDetector>().initialHealth = 5;

        var view = Make("Main Camera", z: -10);
        var follow = view.AddComponent<camera>();
        follow.player = ship;
        follow.mooveSpeed = .3f;

        var stars = Make("Stars", z: 10);
        var scroll = stars.AddComponent<BackgroundController>();
        // The background controller is given its own Stars object as b1.
        scroll.b1 = stars;
        scroll.player = ship;
        scroll.starsSpeed = .01f;

        // The bullet is left out of this array, so it can be reached only through
        // gun.bulletPrefab; Canvas and good are bare objects with no components.
        return new[] { controller, sound, ship, Enemy("Enemy1", -8, 6), Enemy("Enemy2", 8, -6), Enemy("Enemy3", -9, -5),
            cell, view, stars, Make("Canvas"), Make("good") };
    }

    /// <summary>
    /// With no arguments, the object sits at the origin with the tag "Untagged".
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    // Holds the keys that the line names for the number of frames it ends with, else one.
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Enum.IsDefined with a string matches names only, so the frame count "5" is not taken as
        // a key. The set replaces the previous line's keys, so keys not named again are released,
        // and a key named twice is held once.
        Input.held = words.Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToHashSet();
        // For "Space 3" this runs 3 frames; "Space" or an empty line gives 1. A last word of 0 or
        // a negative number runs no frames.
        int frames = words.Length > 0 && int.TryParse(words[^1], out var n) ? n : 1;
        for (int i = 0; i < frames; i++) SceneManager.Frame();
    }

    static void Main()
    {
        Register();
        SceneManager.LoadScene("Title");
        // The loop starts with an empty line, so one frame runs with no keys before any input is
        // read; it stops when ReadLine returns null at end of input.
        for (var line = ""; line != null; line = Console.ReadLine())
        {
            Play(line);
            Console.WriteLine("scene " + SceneManager.scene);
            // Only active objects are printed. A sound that has played nothing prints as "sound"
            // with an empty name, because played?.name is null.
            foreach (var o in SceneManager.objects.Where(o => o.activeSelf))
                Console.WriteLine($"  {o.name} at {o.transform.position} turned {o.transform.rotation.eulerAngles} " + string.Join(" ",
                    o.GetComponents<Animator>().Select(a => $"animator {a.played} {string.Join(" ", a.parameters)}")
                        .Concat(o.GetComponents<AudioSource>().Select(s => "sound " + s.played?.name))));
        }
    }
}
