// The parts that the game uses, in the example's scene, and the rules they rest on.
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Tests the game's parts one by one inside the example's scene. They cover the spawner's timing
/// and placement, the arrow that points toward enemies, enemy flight and arrival, which colliders
/// score or destroy, the shooter's range and ring scoring, the target's level move and the
/// explosion's lifetime. Like GameTests, the tests drive time with Game.Wait and Engine.Frame. They
/// often reach into GUIScript's spawner, arrow, shoot and scheibe transforms to place or fire
/// things directly.
/// </summary>
public class PartsTests
{
    [Fact]
    public void SpawnerSendsEnemiesFromItsHeadingAndTheArrowFindsThem()
    {
        GUIScript gui = Open("play");
        var spawner = gui.spawner.GetComponent<EnemieSpawner>();
        Game.Wait(9.9f);
        Assert.False(Shows("Enemy"));
        Game.Wait(0.2f);
        Transform enemy = Find("Enemy").transform;
        // A new enemy appears 49 to 50 units from the spawner, facing it, with a heading between
        // 100 and 220 degrees, within 60 of the spawner's 160.
        Assert.InRange(Vector3.Distance(enemy.position, gui.spawner.position), 49, 50);
        Assert.Equal(1, Vector3.Dot(enemy.forward, (gui.spawner.position - enemy.position) / Vector3.Distance(enemy.position, gui.spawner.position)), 3);
        Assert.InRange(enemy.eulerAngles.y, 100, 220);
        // After the first spawn, the interval to the next enemy is between 9.5 and 10.25 s.
        Assert.InRange(spawner.nextenemy, 9.5f, 10.25f);
        Vector3 arrow = gui.arrow.forward, toEnemy = enemy.position - gui.arrow.position;
        Assert.Equal(0, arrow.y, 3);
        // The arrow stays level, and its yaw matches the direction to the enemy to within 0.01
        // radians.
        Assert.Equal(System.Math.Atan2(toEnemy.x, toEnemy.z), System.Math.Atan2(arrow.x, arrow.z), 2);
        spawner.DestroyAll();
        Engine.Frame();
        Assert.False(Shows("Enemy"));
    }

    [Fact]
    public void SpawnerIntervalStaysAtThreeAndTheArrowIgnoresNearEnemies()
    {
        GUIScript gui = Open("play");
        var spawner = gui.spawner.GetComponent<EnemieSpawner>();
        spawner.nextenemy = 2.9f;
        Game.Wait(3);
        // Starting from 2.9, the interval reads 3 after a spawn, so it does not shrink below 3.
        Assert.Equal(3, spawner.nextenemy);
        Game.Wait(3);
        GameObject[] enemies = Engine.Live.Where(o => o.name == "Enemy").ToArray();
        enemies[0].transform.position = new Vector3(0, 0, 5);
        // One enemy is 5 units away and the other 30 along +x; the arrow points along +x, so the
        // near one is skipped.
        enemies[1].transform.position = new Vector3(30, 0, 0);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1, gui.arrow.forward.x, 2);
    }

    [Fact]
    public void EnemyFliesSoundsAndCostsALifeWhenItArrives()
    {
        GUIScript gui = Open("play");
        Game.Wait(10.1f);
        Transform enemy = Find("Enemy").transform;
        Vector3 start = enemy.position;
        Game.Wait(1);
        // An enemy flies 5 units a second straight along its forward.
        Assert.Equal(5, Vector3.Distance(start, enemy.position), 2);
        Assert.Equal(1, Vector3.Dot(enemy.forward, (enemy.position - start) / 5), 3);
        Game.Wait(7);
        // Its sound plays between 2 and 8 times in its first 8 seconds.
        Assert.InRange(enemy.GetComponent<AudioSource>().plays, 2, 8);
        Game.Wait(1.5f);
        Assert.True(enemy.gameObject == null);
        // About 9.6 s after spawning, the enemy is destroyed on arrival and costs a heart.
        Assert.Equal(4, gui.lifes);
    }

    [Fact]
    public void OnlyABulletHitsAnEnemyAndAStoneScoresOnlyOnRings()
    {
        GUIScript gui = Open("play");
        Game.Wait(10.1f);
        GameObject enemy = Find("Enemy");
        GameObject rock = new GameObject("Rock");
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<Collider>().size = new Vector3(9, 9, 9);
        rock.transform.position = enemy.transform.position;
        Game.Wait(0.1f);
        // A large rock overlapping the enemy neither destroys it nor scores.
        Assert.True(enemy && gui.score == 0);
        gui.scheibe.gameObject.active = true;
        rock.transform.position = gui.shoot.position + gui.shoot.forward * 10;
        gui.shoot.GetComponent<Shooter>().Shoot(8);
        Game.Wait(3.1f);
        // A stone that meets a rock placed 10 units along the shooter's heading scores nothing,
        // and the rock survives.
        Assert.True(rock && gui.score4 == 0);
    }

    [Fact]
    public void ShooterFiresAStoneThatScoresTheFirstRingOnceAndGoes()
    {
        GUIScript gui = Build();
        gui.scheibe.gameObject.active = true;
        Game.Wait(2);
        Game.Look("Target");
        Transform shooter = gui.shoot;
        shooter.GetComponent<Shooter>().Shoot(8);
        Transform stone = Find("Bullet").transform;
        Vector3 from = shooter.position, heading = shooter.forward;
        Game.Wait(0.25f);
        // At power 8 the stone covers 10 units in a quarter second.
        Assert.Equal(0, Vector3.Distance(from + heading * 10, stone.position), 1);
        Game.Wait(0.5f);
        Assert.Equal(12, gui.score4);
        Assert.Equal(1, gui.scheibe.GetComponent<AudioSource>().plays);
        // One ring hit scores 12 once, plays the target's sound once and removes the stone.
        Assert.True(stone.gameObject == null);

        // A ring that the weak stone reaches in the last frame of its three seconds.
        GameObject ring = new GameObject("Ring") { tag = "2" };
        // A thin 1 x 1 x 0.01 ring tagged "2", just inside the range of a power 1 shot.
        ring.AddComponent<Collider>().size = new Vector3(1, 1, 0.01f);
        ring.transform.position = from + heading * 14.96f;
        gui.shoot.GetComponent<Shooter>().Shoot(1);
        stone = Find("Bullet").transform;
        Game.Wait(2.9f);
        Assert.True(stone.gameObject && gui.score4 == 12);
        Game.Wait(0.2f);
        // The stone still flies at 2.9 s; by 3.1 s it has hit the ring, the score has risen from
        // 12 to 14, and the stone is gone.
        Assert.True(stone.gameObject == null && gui.score4 == 14);
    }

    [Fact]
    public void LevelUpMovesTheTarget15UnitsBack()
    {
        GUIScript gui = Build();
        gui.scheibe.GetComponent<ScoreKeeper>().LevelUp();
        // From the scene's starting place at z = -20, LevelUp moves the target to (0, 3, -35).
        Assert.Equal(new Vector3(0, 3, -35), gui.scheibe.position);
    }

    [Fact]
    public void ExplosionGoesOneSecondAfterItAppears()
    {
        GUIScript gui = Build();
        // Creates the enemy's explosion directly; it still exists at 0.95 s and is gone by 1.05 s.
        Object.Instantiate(gui.spawner.GetComponent<EnemieSpawner>().prefab.GetComponent<Enemy>().prefab, Vector3.zero, Quaternion.identity);
        Game.Wait(0.95f);
        Assert.True(Shows("Explosion"));
        Game.Wait(0.1f);
        Assert.False(Shows("Explosion"));
    }
}
