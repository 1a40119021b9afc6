/*
 * Runs the game's scenes through the stub engine's frame loop and checks the game from the
 * player's side: the title start, steering, firing, hits, enemy movement, health, winning, losing,
 * the restart, the camera and the stars. Register and Play come from the static Game class, and
 * Play takes key names with an optional count, as the calls here show; Shoot, NewGame and Touch
 * are built from Play. All engine state is static and shared between tests, so each test registers
 * the scenes and loads one before it acts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

// A test a job of ../shared/jobs.md, through the scenes that the example builds, with keys typed as there.
public class JobTests
{
    static Transform Find(string name) => GameObject.Find(name)?.transform;
    static Transform Ship => Find("Player");
    /// <summary>
    /// Reads SceneManager.objects directly, so an inactive bullet still counts, and only bullets
    /// past their destroy time are gone.
    /// </summary>
    static GameObject[] Bullets() => SceneManager.objects.Where(o => o.name == "bullet").ToArray();
    /// <summary>
    /// The keyless run of 40 gives the bullet time to reach its target before the caller asserts.
    /// </summary>
    static void Shoot() { Play("Space"); Play(" 40"); }

    // From the title screen, as a player starts; ends after the first frame of "main".
    static void NewGame()
    {
        Register();
        SceneManager.LoadScene("Title");
        // LoadScene only takes effect at the end of a Frame, so this keyless Play is needed before
        // Title exists.
        Play("");
        Play("Space");
        // Space asks for main, which loads at the end of that frame, and this Play runs main's
        // first frame, where Start is sent.
        Play("");
    }

    // An enemy touches the Ship for a while, then leaves.
    static void Touch()
    {
        // With the default radius of 0.5 each, a gap of 0.5 is inside the pair's combined reach of
        // 1, so Overlaps reports the contact.
        Find("Enemy1").position = Ship.position + new Vector3(.5f, 0, 0);
        Play(" 20");
        // Moving the enemy away drops the pair from the touching set, so the next Touch counts as
        // a new contact and not a continuing one.
        Find("Enemy1").position = Ship.position + new Vector3(5, 0, 0);
        Play("");
    }

    [Fact]
    public void TitleStartsOnAnyKey()
    {
        Register();
        SceneManager.LoadScene("Title");
        Play(" 10");
        Assert.Equal("Title", SceneManager.scene);
        // UpArrow rather than Space shows that any held key starts the game.
        Play("UpArrow");
        Assert.Equal("main", SceneManager.scene);
    }

    [Fact]
    public void ShipTurnsThrustsAndIdles()
    {
        NewGame();
        var animator = GameObject.Find("Player").GetComponent<Animator>();
        Play("UpArrow 200");
        // This is 1f and not 1 because parameters holds boxed values, and a boxed int would not
        // equal the stored float.
        Assert.Equal(1f, animator.parameters["walk"]);
        Assert.Null(animator.played);
        Play(" 150");
        Assert.Equal("player", animator.played);
        Play("RightArrow 25");
        // The angle comes back wrapped into 0 to 360 by Degrees.
        Assert.Equal(220, Ship.rotation.eulerAngles.z, .01);
        var from = Ship.position;
        Play("UpArrow 10");
        Assert.Equal(0, Vector3.Distance(from + Ship.up * 2, Ship.position), .01);
    }

    [Fact]
    public void FreshSpaceOffCooldownFiresAlongTheHeading()
    {
        NewGame();
        var sound = GameObject.Find("SoundFX");
        Play("Space");
        Play("");
        // Two presses leave one bullet, so one of them does not fire; the keyless Play between
        // them releases Space, so GetKeyDown sees the second press as new.
        Play("Space 20");
        Assert.Equal(2.1, Assert.Single(Bullets()).transform.position.y, .01);
        Assert.Contains(sound.GetComponent<AudioSource>().played, sound.GetComponent<SoundFX>().shoot);
        Play(" 124");
        Assert.Single(Bullets());
        // The bullet is still present after 124 more and gone after 10 more, which brackets its
        // lifetime.
        Play(" 10");
        Assert.Empty(Bullets());
        Play("LeftArrow 25");
        Play("Space");
        Play(" 10");
        var bullet = Assert.Single(Bullets()).transform;
        Assert.Equal(Ship.rotation, bullet.rotation);
        Assert.Equal(0, Vector3.Distance(Ship.position + Ship.up, bullet.position), .01);
    }

    [Fact]
    public void BulletsHurtTargetsUntilDeadButNeverTheShip()
    {
        NewGame();
        Ship.position = new Vector3(6, 0, 0);
        Shoot();
        // No bullet is left after the hit on Cell, so the bullet is removed on contact.
        Assert.Empty(Bullets());
        Assert.Equal("cellRecive", GameObject.Find("Cell").GetComponent<Animator>().played);
        Assert.Equal("strike", GameObject.Find("SoundFX").GetComponents<AudioSource>()[1].played.name);
        var enemy = GameObject.Find("Enemy1");
        enemy.GetComponent<MovimientoEnemigo>().moveSpeed = 0;
        Ship.position = enemy.transform.position - new Vector3(0, 4, 0);
        Shoot();
        // The first hit sets no animator parameter; the second sets dead and disables the
        // collider.
        Assert.Empty(enemy.GetComponent<Animator>().parameters);
        Shoot();
        Assert.Equal(true, enemy.GetComponent<Animator>().parameters["dead"]);
        Assert.False(enemy.GetComponent<CircleCollider2D>().enabled);
        Shoot();
        // Overlaps skips disabled colliders, so this bullet passes through the dead enemy and is
        // still present.
        Assert.Single(Bullets());
        Assert.False(GameObject.Find("Player").GetComponent<player>().dead);
    }

    [Fact]
    public void EnemiesWanderHuntAndHoldOnTouch()
    {
        NewGame();
        var enemy = Find("Enemy1");
        Assert.Equal(-1, (enemy.rotation * new Vector3(1, 0, 0)).x, .01);
        Play(" 105");
        var from = enemy.position;
        Play(" 45");
        Assert.Equal(from, enemy.position);
        Play(" 10");
        Assert.Equal(1, (enemy.rotation * new Vector3(1, 0, 0)).x, .01);
        Ship.position = enemy.position + new Vector3(2, 0, 0);
        Play(" 10");
        // The ship started 2 away, so the enemy has closed to about 1.6.
        Assert.Equal(1.6, Vector3.Distance(enemy.position, Ship.position), .05);
        Play(" 40");
        from = enemy.position;
        Play(" 20");
        Assert.Equal(from, enemy.position);
    }

    [Fact]
    public void EachNewTouchCostsOneHealth()
    {
        NewGame();
        var health = GameObject.Find("Player").GetComponent<HealthDetector>();
        Touch();
        Touch();
        Assert.True(health.isLive);
        Touch();
        // Two new touches leave the player alive and the third kills, so three touches use up the
        // health.
        Assert.False(health.isLive);
    }

    [Fact]
    public void KillingTheCellWins()
    {
        NewGame();
        Assert.Null(Find("good"));
        Ship.position = new Vector3(6, 0, 0);
        for (int i = 0; i < 5; i++) Shoot();
        Assert.True(GameObject.Find("GameController").GetComponent<GameEngine>().won);
        Assert.NotNull(Find("good"));
        var at = (Ship.position, Find("Enemy1").position);
        Play("UpArrow 10");
        Assert.Equal(at, (Ship.position, Find("Enemy1").position));
    }

    [Fact]
    public void DeathEndsTheGame()
    {
        NewGame();
        Assert.Null(Find("Canvas"));
        Touch();
        Touch();
        Touch();
        Assert.NotNull(Find("Canvas"));
        // With timeScale 0, Frame sets deltaTime to 0 and skips FixedUpdate and Overlaps, and
        // SmoothDamp returns the current position, so nothing below moves.
        Assert.Equal(0, Time.timeScale);
        var at = (Ship.position, Find("Main Camera").position);
        Play("UpArrow Space 10");
        Assert.Equal(at, (Ship.position, Find("Main Camera").position));
        Assert.Empty(Bullets());
    }

    [Fact]
    public void RPlaysAgainThroughTheTitleAfterAGameOver()
    {
        NewGame();
        Touch();
        Touch();
        Touch();
        Play("R");
        Assert.Equal("Title", SceneManager.scene);
        Play("Space");
        Play("");
        Play("UpArrow 10");
        // Reaching y 2, as in a fresh game, shows that movement runs again after the restart.
        Assert.Equal(2, Ship.position.y, .01);
    }

    [Fact]
    public void CameraFollowsSmoothlyAtItsDepth()
    {
        NewGame();
        Play("UpArrow 10");
        // SmoothDamp makes the camera trail the ship, which is at y 2 by now, so the camera is
        // partway there.
        Assert.InRange(Find("Main Camera").position.y, .1, 1.9);
        Play(" 100");
        Assert.Equal(0, Vector3.Distance(new Vector3(0, 2, -10), Find("Main Camera").position), .01);
    }

    [Fact]
    public void StarsScrollOnlyWhileTheShipIsRightOfTheOrigin()
    {
        NewGame();
        Play(" 10");
        // While the ship sits at the origin, the stars do not move.
        Assert.Equal(0, Find("Stars").position.x);
        Ship.position = new Vector3(1, 0, 0);
        Play(" 10");
        Assert.Equal(-.1, Find("Stars").position.x, .001);
    }
}
